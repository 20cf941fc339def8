/*
 * Holds a combo box entry that pairs a search criterion with its display text, and a borderless
 * form at 40% opacity that shows one selected row's DisplayName. Setting SelectedItem on the form
 * restyles its label, casts the value to DataRowView, measures the text and resizes the form to
 * that measured size.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace MELTAZA.ELNOREN.Forms
{
	// kleine Helferklasse, für Anzeige und Suchen Eigenschaft
	internal class ComboBoxItem
	{

		#region Members
		private ProdSearch	prodSearch;
		private string			infoText;
		#endregion

		#region Public Implementation
		
		public ComboBoxItem()
		{
			// Starts on JobReference with empty text, so ToString shows nothing until InfoText is
			// set.
			prodSearch	= ProdSearch.JobReference;
			infoText		= string.Empty;
		}

		public ComboBoxItem(string info, ProdSearch search)
		{
			prodSearch	= search;
			infoText	= info;
		}

		public override string ToString()
		{
			return infoText;
		}

		public	ProdSearch Search
		{
			get { return prodSearch; }
			set { prodSearch = value; }
		}

		public string InfoText
		{
			get { return infoText; }
			set { infoText = value; }
		}

		#endregion
		
	}

	public class TranspForm : System.Windows.Forms.Form
	{

		// MemberVariable
		private object selectedItem;
		
		private System.Windows.Forms.Label lblShowText;

		private System.ComponentModel.Container components	= null;

		//Konstruktor
		public TranspForm()
		{

			InitializeComponent();

			lblShowText.Text	= string.Empty;
			selectedItem		= null;
		}

		// Ressourcen rausschmeissen
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		// Properties
		public System.Drawing.Font MyFont
		{
			get { return  this.Font; }
			set { this.Font = value; }
		}
		
		public object SelectedItem
		{
			get{ return selectedItem; }
			set
			{
				selectedItem		= value;
				// Each set redraws at once. The value must be a DataRowView, or the cast in
				// ShowSelectedItems throws; null passes the cast but fails when the row is read.
				ShowSelectedItems(selectedItem);
			}
		}

		//Methoden
		private void ShowSelectedItems(object items)
		{
			lblShowText.BackColor	= System.Drawing.Color.Transparent;
			lblShowText.Dock		= DockStyle.Fill;
			lblShowText.Text		= string.Empty;
			lblShowText.Font		= this.Font;

			ShowText((DataRowView)items);
		}

		private void ShowText(DataRowView drv)
		{
			string	myString;
			// The row needs a DisplayName column, and the text is measured before it is shown.
			myString	= drv["DisplayName"].ToString();

			CalcStringSize(myString);
			lblShowText.Text		= myString;
		}
		
		// Größenberechnung vom Text
		private void CalcStringSize(string txt)
		{
			Graphics		graphics;
			SizeF			stringSize;
			int				tmpWidth;
			int				tmpHeight;

			graphics		= lblShowText.CreateGraphics();
			stringSize		= graphics.MeasureString(txt, lblShowText.Font);

			tmpWidth		= Convert.ToInt32(stringSize.Width);
			tmpHeight		= Convert.ToInt32(stringSize.Height);
			// The form takes the text's measured size, rounded to whole pixels, so 80.6 by 13.2
			// becomes 81 by 13, and the docked label fills it.
			this.Size		= new System.Drawing.Size(tmpWidth, tmpHeight);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblShowText = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblShowText
			// 
			this.lblShowText.Location = new System.Drawing.Point(24, 32);
			this.lblShowText.Name = "lblShowText";
			this.lblShowText.Size = new System.Drawing.Size(144, 144);
			this.lblShowText.TabIndex = 0;
			// 
			// TranspForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 262);
			this.Controls.Add(this.lblShowText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "TranspForm";
			this.Opacity = 0.4;
			this.Text = "TranspForm";
			this.ResumeLayout(false);

		}
		#endregion

    }
}
