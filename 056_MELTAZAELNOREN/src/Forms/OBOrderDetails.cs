/*
 * A WinForms user control that lists a job's orders and shows one order's details as RTF text.
 * Setting Job clears the view; in production mode it then fills a combo box with the job's orders
 * and renders the first one. Picking another entry in the combo box renders that order the same
 * way. Labels come from the optional translation object. The contact person is looked up through
 * the data layer, which must be set before an order with a non-negative technician id is shown.
 * The combo box is hidden while it holds fewer than two orders, and the text view then fills the
 * control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Tools;
using System.ComponentModel;

namespace MELTAZA.ELNOREN.Forms
{
	/// <summary>
	/// This control displays details about an order.
	/// </summary>
	public class OBOrderDetails : System.Windows.Forms.UserControl
	{
		// Flag indicating if we are running in production or standalone for test purposes
		private bool productionVersion = false;

		// The data layer used to look up details
		private IAlveRix dsdl = null;

		// A user defined place to operate the translation API from
		private OBTranslation translation = null;

        // The job index containing all details to be displayed
		private IJobIndex job = null;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox comboBoxOrderSelect;
		private System.Windows.Forms.ToolTip ttOrderDetails;
		private System.Windows.Forms.RichTextBox textViewOrderDetails;
		
		/// <summary>
		/// Default constructor to OBOrderDetails
		/// </summary>
		public OBOrderDetails()
		{
			InitializeComponent();
			// While this stays false, Job only stores the job and nothing is displayed; a host
			// sets ProductionVersion to true to get the order list and details.
			productionVersion = false;
			// The combo box starts empty, so Clear hides it and docks the text view to fill the
			// control.
			Clear();
		}

        /// <summary>
        /// Gets or sets the font used in this control
        /// </summary>
        public Font CIFont
        {
            set
            {
                // The font is set on the control itself and also pushed to both child controls
                // explicitly.
                Font = value;
                comboBoxOrderSelect.Font = Font;
                textViewOrderDetails.Font = Font;
            }
            get { return Font; }
        }

		/// <summary>
		/// Gets or sets the version of this plugin
		/// </summary>
		public bool ProductionVersion
		{
			get { return productionVersion; }
			set { productionVersion = value; }
		}

		/// <summary>
		/// Gets or sets the current job
		/// </summary>
		public IJobIndex Job
		{
			get { return job; }
			set
			{
				comboBoxOrderSelect.SuspendLayout();
				textViewOrderDetails.SuspendLayout();
				// With null the job is stored before clearing; otherwise the view is cleared
				// first, so no text or items from the previous job remain.
				if (value == null)
				{
					job = value;
					Clear();
				}
				else
				{
					Clear();
					job = value;
					if (productionVersion && job != null)
					{
						DisplayCustomerOrderRef();
						if (job.Orders != null && job.Orders.Length > 0)
						{
							// On the first job the selection handler is not yet attached when
							// index 0 is selected, so the first order is rendered here explicitly.
							DisplayOrderInfo(job.Orders [ 0 ]);
						}
					}
				}
				comboBoxOrderSelect.ResumeLayout();
				textViewOrderDetails.ResumeLayout();
			}
		}

		/// <summary>
		/// Gets or sets the translation API unit
		/// </summary>
		public OBTranslation Translation
		{
			get { return translation; }
			set { translation = value; }
		}

		/// <summary>
		/// Gets or sets the datalayer
		/// </summary>
		public IAlveRix DataLayer
		{
			get { return dsdl; }
			set { dsdl = value; }
		}
	
		private void ShowComboBox()
		{
			// With zero or one order there is nothing to choose, so the combo box is hidden and
			// the text view fills the whole control.
			if (comboBoxOrderSelect.Items.Count < 2)
			{
				comboBoxOrderSelect.Visible = false;
				textViewOrderDetails.Anchor = AnchorStyles.None;
				textViewOrderDetails.Dock = DockStyle.Fill;
			}
			else
			{
				textViewOrderDetails.Dock = DockStyle.None;
				textViewOrderDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				// With the designer layout (combo top 0, height 21) the text view starts at 26,
				// and its height is the control height minus that, e.g. 253 - 26 = 227.
				int tvTop = comboBoxOrderSelect.Top + comboBoxOrderSelect.Height + 5;
				textViewOrderDetails.Location = new System.Drawing.Point(comboBoxOrderSelect.Left, tvTop);
				textViewOrderDetails.Size = new System.Drawing.Size(this.Width, this.Height - textViewOrderDetails.Top);
				comboBoxOrderSelect.Visible = true;
			}
		}
		
        private void Clear()
        {
            comboBoxOrderSelect.Items.Clear();
            comboBoxOrderSelect.Text = string.Empty;
            textViewOrderDetails.Text = string.Empty;
            ShowComboBox();
        }

		private string GetTranslation(int id, string defaultValue)
		{
			// Fallback without a translation object: the default text with the id appended, e.g.
			// "Order reference(12001)". The invariant culture keeps the digits plain.
			string translationEntry = defaultValue + "(" + id.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";
			if (translation != null)
			{
				translationEntry = translation.GetTranslation(id, defaultValue);
			}
			return translationEntry;
		}
		
		private void DisplayCustomerOrderRef()
		{
			if ((job.Orders != null) && (job.Orders.Length > 0))
			{
				//Add the contents of the array to the ComboBox.
				comboBoxOrderSelect.Items.AddRange(job.Orders);
				// The combo box shows each order's CustomerOrderRef property as its entry text.
				comboBoxOrderSelect.DisplayMember = "CustomerOrderRef";
				comboBoxOrderSelect.SelectedIndex = 0;
				if (job.Orders.Length > 1)
				{
					comboBoxOrderSelect.Enabled = true;
				}
				// Removing before adding keeps exactly one handler attached even though this
				// method runs for every new job.
				comboBoxOrderSelect.SelectedIndexChanged -= new EventHandler(this.comboBoxOrderSelect_SelectedIndexChanged);
				comboBoxOrderSelect.SelectedIndexChanged += new EventHandler(this.comboBoxOrderSelect_SelectedIndexChanged);
			}
			ShowComboBox();
		}

		private void comboBoxOrderSelect_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Items are the job's IOrders objects added above, so the selected item casts back to
			// IOrders.
			IOrders selectedOrder = (IOrders) comboBoxOrderSelect.SelectedItem;
			DisplayOrderInfo ( selectedOrder );
		}
		
		private void DisplayOrderInfo(IOrders order)
		{
			textViewOrderDetails.Text = string.Empty;
			if (order != null)
			{
				string infoString = string.Empty;
				StringBuilder sb = new StringBuilder();
				
				if (order.OrderNote.Length > 0)
				{
					// The note comes first, and the two paragraph breaks leave a blank line before
					// the labelled fields.
					infoString = RtfEscape(order.OrderNote) + @"\par\par ";
					sb.AppendLine(infoString);
				}
				if (!string.IsNullOrEmpty(order.CustomerOrderRef))
				{
					// \b and \b0 switch bold on and off, so only the translated label is bold.
					infoString = @"\b " + GetTranslation(12001, "Order reference") + @":\b0  " + RtfEscape(order.CustomerOrderRef) + @"\par ";
					sb.AppendLine(infoString);
				}
				if (order.TechnicianID >= 0)
				{
					// Only the first technician returned is used for the contact person line.
					ITechnicianDetails[] technicians = dsdl.TechnicianGet(order.TechnicianID);
					if (technicians != null && technicians. Length > 0)
					{
						infoString = @"\b " + GetTranslation(12002, "Contact person") + @":\b0  " + RtfEscape(technicians [ 0 ].DisplayName) + @"\par ";
						sb.AppendLine(infoString);
					}
				}
                if (!string.IsNullOrEmpty(order.FileType))
                {
                    infoString = @"\b " + GetTranslation ( 21121, "FileType" ) + @":\b0  " + RtfEscape(order.FileType) + @"\par ";
                    sb.AppendLine(infoString);
                }
                if (!string.IsNullOrEmpty(order.FileName))
                {
                    infoString = @"\b " + GetTranslation ( 21122, "FileName" ) + @":\b0  " + RtfEscape(order.FileName) + @"\par ";
                    sb.AppendLine(infoString);
                }
				// Dates equal to or earlier than DBUtilities.MinDate are skipped; later dates are
				// formatted in the current culture.
				if (order.DateSent.CompareTo(DBUtilities.MinDate) > 0)
				{
					infoString = @"\b " + GetTranslation(21123, "Order sent") + @":\b0  " + order.DateSent.ToString(System.Globalization.CultureInfo.CurrentCulture) + @"\par ";
					sb.AppendLine(infoString);
				}
				if (order.DateRequired.CompareTo(DBUtilities.MinDate) > 0)
				{
					infoString = @"\b " + GetTranslation(12004, "Shipping date") + @":\b0  " + order.DateRequired.ToString(System.Globalization.CultureInfo.CurrentCulture) + @"\par ";
					sb.AppendLine(infoString);
				}
				textViewOrderDetails.Rtf.Remove(0);
				// The header opens an RTF group that the trailing brace closes.
				textViewOrderDetails.Rtf = RtfHeader() + sb.ToString () + @"}";
			}
		}
		private static string RtfHeader()
		{
			string info;
			// The header declares ANSI code page 1252, an Arial font table and one colour entry.
			// \fs18 sets 9-point text, since RTF font sizes are in half-points.
			info = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1031";
			info = info + @"{\fonttbl{\f0\fswiss\fcharset0 Arial;}";
			info = info + @"{\f1\fswiss\fprq2\fcharset0 Arial;}}";
			info = info + @"{\colortbl ;\red0\green0\blue255;}";
			info = info + @"\viewkind4\uc1\pard\f0\fs18 ";
			
			return (info);
		}

		private static string RtfEscape(string text)
		{
			if (text == null)
			{
				return string.Empty;
			}
			// Backslashes are escaped first so the backslashes added before braces are not
			// doubled, e.g. "a{b}" becomes "a\{b\}".
			return text.Replace(@"\", @"\\").Replace("{", @"\{").Replace("}", @"\}");
		}


		private void OBOrderDetails_Resize(object sender, EventArgs e)
		{
			// Resizing only adjusts sizes when the control sits directly in a Panel.
			if (this.Parent as Panel != null)
			{
				Panel pnl = this.Parent as Panel;
				if (pnl.Height > 0)
				{
					// For a 300-pixel panel the control becomes 290 high and the text view 258.
					this.Size = new System.Drawing.Size(this.Size.Width, pnl.Height - 10);
					if (pnl.Height - 42 > 0)
                    {	textViewOrderDetails.Size = new System.Drawing.Size(this.Size.Width, pnl.Height - 42);
                    }
                }
            }
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container owns the tooltip and is released only on explicit disposal.
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.comboBoxOrderSelect = new System.Windows.Forms.ComboBox();
            this.ttOrderDetails = new System.Windows.Forms.ToolTip( this.components );
            this.textViewOrderDetails = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // comboBoxOrderSelect
            // 
            this.comboBoxOrderSelect.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.comboBoxOrderSelect.FormattingEnabled = true;
            this.comboBoxOrderSelect.Location = new System.Drawing.Point( 0, 0 );
            this.comboBoxOrderSelect.Name = "comboBoxOrderSelect";
            this.comboBoxOrderSelect.Size = new System.Drawing.Size( 264, 21 );
            this.comboBoxOrderSelect.TabIndex = 1;
            // 
            // textViewOrderDetails
            // 
            this.textViewOrderDetails.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textViewOrderDetails.DetectUrls = false;
            this.textViewOrderDetails.Location = new System.Drawing.Point( 0, 40 );
            this.textViewOrderDetails.Name = "textViewOrderDetails";
            this.textViewOrderDetails.Size = new System.Drawing.Size( 249, 194 );
            this.textViewOrderDetails.TabIndex = 4;
            this.textViewOrderDetails.Text = "";
            // 
            // OBOrderDetails
            // 
            this.Controls.Add( this.textViewOrderDetails );
            this.Controls.Add( this.comboBoxOrderSelect );
            this.Name = "OBOrderDetails";
            this.Size = new System.Drawing.Size( 264, 253 );
            this.Resize += new System.EventHandler( this.OBOrderDetails_Resize );
            this.ResumeLayout( false );
        }
		#endregion
	}
}
