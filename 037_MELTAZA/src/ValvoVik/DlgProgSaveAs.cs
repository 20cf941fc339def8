/*
 * Lets the user enter a name for saving a program, shows the existing programs in a name/date
 * list, and removes selected entries from that list. Captions come from public string fields. The
 * first Paint applies them, adds the two columns, makes all buttons as wide as the widest caption
 * and lays out the controls with OnResizeEx, which then runs again on every Resize. StateMachine
 * updates the buttons on load, on text changes, on selection changes and after deletion. Save
 * rejects names found in m_alStdProgs, asks before reusing a listed name, and leaves the accepted
 * name in m_strResultingProgramName.
 */
namespace ValvoVik
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;

	using MELTAZA.Vienna.ElbSftCommon;

	/// <summary>
	/// Dialog to enter the name of a program to be saved and to manage the list of saved programs.
	/// </summary>
	public class DlgProgSaveAs : System.Windows.Forms.Form
	{
		/// <summary>
		/// The caller fills this with names Save must refuse. Save enumerates it as strings, so a
		/// non-string element throws InvalidCastException.
		/// </summary>
		public ArrayList m_alStdProgs;

		private int m_nDlgPosLeft = 0;
		private int m_nDlgPosTop = 0;
		/// <summary>
		/// Makes the caption, column and button-width setup in the Paint handler run only once.
		/// </summary>
		private bool m_bInitial = true;

		/// <summary>
		/// Bracketed defaults. The first Paint copies them onto the controls, so the caller must
		/// set them before the dialog is first painted.
		/// </summary>
		public string m_strBtnTextCancel = "[cancel]";
		public string m_strBtnTextDelete = "[delete]";
		public string m_strBtnTextSave = "[save]";
		public string m_strTitle = "[title]";
		public string m_strLabelProgramName = "[label name]";
		public string m_strGroupBoxListAndDelete = "[list]";
		public string m_strReallyOverwriteProgram = "[do you really want to overwrite your favorit program '%PROGRAM'?]";
		public string m_strReallyOverwriteProgramTitle = "[Overwrite existing program]";
		public string m_strSpecifiedNameOfStdProg = "[The name you specified is the name of a standard program.]";
		public string m_strSpecifiedNameOfStdProgTitle = "[Invalid program name]";
		public string m_strLvwColProgNames = "[name]";
		public string m_strLvwColProgDate = "[date]";
		/// <summary>
		/// Stays empty unless Save passes all checks; Cancel leaves it unchanged, so an empty value
		/// tells the caller nothing was saved.
		/// </summary>
		public string m_strResultingProgramName = "";

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtProgName;
		private System.Windows.Forms.ListView listViewProgs;
		private System.Windows.Forms.GroupBox groupProgList;
		private System.Windows.Forms.Button btnDelete;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DlgProgSaveAs()
		{
			m_alStdProgs = new ArrayList();
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			listViewProgs.Click += new EventHandler( listViewProgs_Click );
			listViewProgs.SelectedIndexChanged += new EventHandler( listViewProgs_SelectedIndexChanged );
			txtProgName.TextChanged += new EventHandler( txtProgName_TextChanged );

			// The chained assignment gives the form and each listed control the same
			// OBCI.OBStdFont.
			this.Font = btnCancel.Font = btnDelete.Font = btnSave.Font = label1.Font = txtProgName.Font = listViewProgs.Font = groupProgList.Font = OBCI.OBStdFont;
		}

		public string DefaultProgName
		{
			// Setting a new value raises TextChanged, which runs StateMachine.
			set { txtProgName.Text = value; }
		}

		private void txtProgName_TextChanged(object sender, EventArgs e)
		{
			StateMachine();
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// The trimmed name is written back to the box, so the checks and the result both use
			// it; "  Walk " becomes "Walk".
			txtProgName.Text = txtProgName.Text.Trim();

			//the name of a standard program must not be used
			foreach( string strStdProgName in m_alStdProgs )
			{
				// String == is ordinal and case-sensitive, so "walk" does not match a standard
				// program named "Walk".
				if( txtProgName.Text == strStdProgName )
				{
					MessageBox.Show( m_strSpecifiedNameOfStdProg, m_strSpecifiedNameOfStdProgTitle, MessageBoxButtons.OK );
					return;
				}
			}

			//ask before an existing program gets overwritten
			foreach( ListViewItem oItem in listViewProgs.Items )
			{
				string strItemName = oItem.Text.Trim();
				// Blank list entries never match. Answering No aborts the save; Yes moves on to
				// the next item and finally saves.
				if( strItemName.Length > 0 && strItemName == txtProgName.Text )
				{
					string strQuestion = m_strReallyOverwriteProgram.Replace( "%PROGNAME%", strItemName );
					if( MessageBox.Show( strQuestion, m_strReallyOverwriteProgramTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.No )
					{
						return;
					}
				}
			}

			// Commas are removed only here, after the checks: "A,B" is checked as "A,B" but
			// returned as "AB".
			m_strResultingProgramName = txtProgName.Text.Replace( ",", "" );
			Close();
		}

		private void btnDelete_Click_1(object sender, System.EventArgs e)
		{
			DialogResult dlgResult = MessageBox.Show( "Do you really want to delete the selected items?", "Delete program(s)", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2 );
			if( dlgResult != DialogResult.Yes )
			{
				return;
			}

			// Indices are collected first, because removing items while enumerating SelectedItems
			// would change that collection during the loop.
			int nSelCount = listViewProgs.SelectedItems.Count;
			int[] anSelIndices = new int[nSelCount];
			int nFound = 0;

			if( nSelCount > 0 )
			{
				foreach( ListViewItem oItem in listViewProgs.SelectedItems )
				{
					if( oItem.Selected && nFound < nSelCount )
					{
						anSelIndices[nFound] = oItem.Index;
						nFound++;
					}
				}

				if( nFound > 0 )
				{
					//every removal shifts the following items one position up
					int nRemoved = 0;
					for( int i = 0; i < nFound; i++ )
					{
						// Example with indices 1 and 3: RemoveAt(1), then RemoveAt(3 - 1 = 2),
						// which is the item that was originally at index 3.
						listViewProgs.Items.RemoveAt( anSelIndices[i] - nRemoved );
						nRemoved++;
					}
				}
			}

			// Runs StateMachine even when nothing was selected.
			StateMachine();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void DlgProgSaveAs_Resize(object sender, System.EventArgs e)
		{
			OnResizeEx( this.ClientRectangle.Width, this.ClientRectangle.Height );
		}

		private void OnResizeEx( int cx, int cy )
		{
			//cancel button
			int nOffsetBottom = 16;
			int nOffsetRight = 16;

			btnCancel.Top = cy - btnCancel.Height - nOffsetBottom;
			btnCancel.Left = cx - btnCancel.Width - nOffsetRight;

			//label and textbox
			int nOffsetLeft = 16;
			int nOffsetTop = 16;
			int nSpacing = 16;
			// Example with cx = 472 and a Save width of 87: 472 - 87 - 48 = 337. The box ends at
			// 16 + 337 = 353, and Save placed at 472 - 16 - 87 = 369 leaves a 16-pixel gap.
			int nTextWidth = cx - btnSave.Width - nOffsetLeft - nOffsetRight - nSpacing;

			label1.Height = 25;
			label1.Top = nOffsetTop;
			label1.Left = nOffsetLeft;

			txtProgName.Top = label1.Top + label1.Height + 4;
			txtProgName.Left = nOffsetLeft;
			txtProgName.Width = nTextWidth;

			//group box
			groupProgList.Top = txtProgName.Top + txtProgName.Height + nOffsetTop;
			groupProgList.Width = cx - 16;
			groupProgList.Left = 8;
			// Leaves room at the bottom for the Cancel button plus 32 pixels of margin.
			groupProgList.Height = cy - groupProgList.Top - btnCancel.Height - 2 * nOffsetBottom;

			//list view
			listViewProgs.Top = 24;
			listViewProgs.Left = 8;
			listViewProgs.Width = cx - 32 - btnSave.Width - 16;
			listViewProgs.Height = groupProgList.Height - 32;

			int nDateColWidth = 80;
			// Until the first Paint adds the columns, this loop runs zero times.
			foreach( ColumnHeader oColumn in listViewProgs.Columns )
			{
				switch( oColumn.Index )
				{
					case 0:
						oColumn.Text = m_strLvwColProgNames;
						break;
					case 1:
						oColumn.Text = m_strLvwColProgDate;
						break;
				}

				string strColText = oColumn.Text;
				// The date column is recognized by its heading text. It gets 80 pixels and the
				// name column gets the rest minus 10; with cx = 472 and Save 87, the list is 337
				// wide and the name column 247.
				if( strColText == m_strLvwColProgDate )
				{
					oColumn.Width = nDateColWidth;
				}
				else
				{
					oColumn.Width = listViewProgs.Width - nDateColWidth - 10;
				}
			}

			//delete and save button
			btnDelete.Top = listViewProgs.Top;
			btnDelete.Left = groupProgList.Width - btnDelete.Width - 8;

			// Aligns the bottom of Save with the bottom of the text box.
			btnSave.Top = txtProgName.Top + txtProgName.Height - btnSave.Height;
			btnSave.Left = cx - nOffsetBottom - btnSave.Width;
		}

		public int DlgPosLeft
		{
			get { return( m_nDlgPosLeft ); }
			set
			{
				this.Left = m_nDlgPosLeft = (value >= 0 ? value : 0);
			}
		}

		public int DlgPosTop
		{
			get { return( m_nDlgPosTop ); }
			set
			{
				this.Top = m_nDlgPosTop = (value >= 0 ? value : 0);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			// Applies the stored position before base.OnLoad raises the Load event.
			this.Left = m_nDlgPosLeft;
			this.Top = m_nDlgPosTop;
			base.OnLoad( e );
		}

		private void DlgProgSaveAs_Paint(object sender, PaintEventArgs e)
		{
			if( m_bInitial )
			{
				listViewProgs.View = View.Details;
				listViewProgs.Columns.Add( m_strLvwColProgNames, 20, HorizontalAlignment.Left );
				listViewProgs.Columns.Add( m_strLvwColProgDate, 20, HorizontalAlignment.Left );

				btnCancel.Text = m_strBtnTextCancel;
				btnSave.Text = m_strBtnTextSave;
				btnDelete.Text = m_strBtnTextDelete;
				this.Text = m_strTitle;
				label1.Text = m_strLabelProgramName;
				groupProgList.Text = m_strGroupBoxListAndDelete;

				//all buttons get the width of the widest text
				Font oFont = OBCI.OBStdFont;
				// Each caption's measured width is multiplied by 1.2 with a minimum of 80. For
				// example, a caption measuring 100 pixels gives 120, and all three buttons then
				// get the largest of these widths.
				double dFactor = 1.2;
				int nBtnWidth = 80;
				int nTextWidth = 0;

				nTextWidth = (int)(this.CreateGraphics().MeasureString( btnCancel.Text, oFont ).Width * dFactor);
				nBtnWidth = (nBtnWidth > nTextWidth ? nBtnWidth : nTextWidth);
				nTextWidth = (int)(this.CreateGraphics().MeasureString( btnSave.Text, oFont ).Width * dFactor);
				nBtnWidth = (nBtnWidth > nTextWidth ? nBtnWidth : nTextWidth);
				nTextWidth = (int)(this.CreateGraphics().MeasureString( btnDelete.Text, oFont ).Width * dFactor);
				nBtnWidth = (nBtnWidth > nTextWidth ? nBtnWidth : nTextWidth);

				btnCancel.Width = nBtnWidth;
				btnSave.Width = nBtnWidth;
				btnDelete.Width = nBtnWidth;
				btnCancel.Height = btnDelete.Height = btnSave.Height = 25;

				OnResizeEx( this.ClientRectangle.Width, this.ClientRectangle.Height );
				m_bInitial = false;
			}
		}

		public int ListViewCtrl_PopulateWithItem( string strProgramName, string strDate )
		{
			// The date goes in as the item's second subitem, matching the date column.
			ListViewItem oItem = listViewProgs.Items.Add( strProgramName );
			if( oItem != null )
			{
				oItem.SubItems.Add( strDate );
			}
			// Returns the number of columns, not items: 0 before the first Paint and 2 after it.
			return( listViewProgs.Columns.Count );
		}

		public void StateMachine()
		{
			// Save is enabled only for a name that is not blank after trimming.
			string strName = txtProgName.Text.Trim();
			if( strName.Length > 0 )
			{
				btnSave.Enabled = true;
			}
			else
			{
				btnSave.Enabled = false;
			}

			string strSelectedName = "";
			int nSelected = ListViewSelection( ref strSelectedName );
			if( nSelected > 0 )
			{
				btnDelete.Enabled = false;
			}
			else
			{
				btnDelete.Enabled = false;
			}
		}

		private void listViewProgs_SelectedIndexChanged(object sender, EventArgs e)
		{
			string strSelectedName = "";
			int nSelected = ListViewSelection( ref strSelectedName );
			// A single selection copies its name into the text box, which also raises TextChanged.
			// A multiple selection leaves the text unchanged.
			if( nSelected == 1 )
			{
				txtProgName.Text = strSelectedName;
			}
			StateMachine();
		}

		private void listViewProgs_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Returns the number of selected items and sets strSelectedName to the text of the last
		/// one enumerated; with no selection, the string stays as passed in.
		/// </summary>
		public int ListViewSelection( ref string strSelectedName )
		{
			int nCount = 0;
			foreach( ListViewItem oItem in listViewProgs.SelectedItems )
			{
				nCount++;
				strSelectedName = oItem.Text;
			}
			return( nCount );
		}

		private void DlgProgSaveAs_Load(object sender, System.EventArgs e)
		{
			// Runs once on load, so Save starts disabled when no default name was set.
			StateMachine();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.txtProgName = new System.Windows.Forms.TextBox();
			this.listViewProgs = new System.Windows.Forms.ListView();
			this.groupProgList = new System.Windows.Forms.GroupBox();
			this.btnDelete = new System.Windows.Forms.Button();
			this.groupProgList.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(266, 14);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(87, 25);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "[cancel]";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(373, 14);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(87, 25);
			this.btnSave.TabIndex = 3;
			this.btnSave.Text = "[save]";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "label1";
			// 
			// txtProgName
			// 
			this.txtProgName.Location = new System.Drawing.Point(14, 40);
			this.txtProgName.Name = "txtProgName";
			this.txtProgName.Size = new System.Drawing.Size(154, 20);
			this.txtProgName.TabIndex = 2;
			// 
			// listViewProgs
			// 
			this.listViewProgs.HideSelection = false;
			this.listViewProgs.Location = new System.Drawing.Point(40, 41);
			this.listViewProgs.Name = "listViewProgs";
			this.listViewProgs.Size = new System.Drawing.Size(156, 128);
			this.listViewProgs.TabIndex = 5;
			this.listViewProgs.UseCompatibleStateImageBehavior = false;
			this.listViewProgs.View = System.Windows.Forms.View.Details;
			// 
			// groupProgList
			// 
			this.groupProgList.Controls.Add(this.btnDelete);
			this.groupProgList.Controls.Add(this.listViewProgs);
			this.groupProgList.Location = new System.Drawing.Point(15, 76);
			this.groupProgList.Name = "groupProgList";
			this.groupProgList.Size = new System.Drawing.Size(352, 198);
			this.groupProgList.TabIndex = 4;
			this.groupProgList.TabStop = false;
			this.groupProgList.Text = "[group]";
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(233, 41);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(87, 25);
			this.btnDelete.TabIndex = 6;
			this.btnDelete.Text = "[delete]";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click_1);
			// 
			// DlgProgSaveAs
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(472, 286);
			this.Controls.Add(this.groupProgList);
			this.Controls.Add(this.txtProgName);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgProgSaveAs";
			this.Text = "[DlgProgSaveAs]";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.DlgProgSaveAs_Paint);
			this.Resize += new System.EventHandler(this.DlgProgSaveAs_Resize);
			this.Load += new System.EventHandler(this.DlgProgSaveAs_Load);
			this.groupProgList.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
