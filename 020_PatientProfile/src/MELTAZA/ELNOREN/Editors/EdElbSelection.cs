using System;
using System.Resources;
using Common;
using System.Drawing;
using System.Windows.Forms;
using MELTAZA.Vienna.OBUICtrls;
using MELTAZA.Vienna.OBUICtrls.ConnectionProgress;
using MELTAZA.ELNOREN.Editors;
using ValvoVik;
using MELTAZA.ELNOREN.Data;
using MELTAZA.Vienna.ElbSftCommon;


namespace MELTAZA.ELNOREN.Editors
{
	/// <summary>
	/// Zusammenfassung für EdElbSelection.
	/// </summary>
	[LoadableEditor(true)]
	public class EdElbSelection : EdElbBASE, IBeMoTranslation
	{
		#region CONTROL VARIABLES 
		private IxmeVik.ZenleVia obRowSelInputs;
		private IxmeVik.ZenleVia obRowSelPrograms;
		private System.Windows.Forms.CheckBox chkShowAll;

		// Sensor Signal Strength Selection combo boxes
		private System.Windows.Forms.ComboBox cmbSignalCH1;
		private System.Windows.Forms.Label lblSignalCH1;
		private System.Windows.Forms.Label lblSignalCH2;
		private System.Windows.Forms.ComboBox cmbSignalCH2;
		private System.ComponentModel.IContainer components;
		public SelectionImages AllSelectionImages;
		private PatientProfile.eSignalStrength m_eCH1;
		private PatientProfile.eSignalStrength m_eCH2;
		private System.Windows.Forms.RadioButton rdbCoCoAbility_YES;
		private System.Windows.Forms.RadioButton rdbCoCoAbility_NO;
		private System.Windows.Forms.Label lblCoCoAbility;
		private PatientProfile.OBElbPatient m_oPatient;
		private System.Windows.Forms.Button btnWzrdContinue;
        private AlteRix.BatteryStateCtrl m_oBattCtrl;
		bool m_oBlockRowSelection = false;
		private System.Windows.Forms.Label m_oLblProgCaption;
		private System.Windows.Forms.Label m_oLblProgName;
		private bool m_bShowAll = false;
		
		private bool m_bPaintFirstTime = true;
        private ConnProgCtrl connProgCtrl1;
		private string m_strCtxMnuDelete = "[delete]";
	    private bool m_bInitialShowAllDeactivate = true;
		#endregion

		#region CONSTRUCTOR 

        public EdElbSelection()
            : base(3, "ValvoVik Selection Tab", "Selection", 55187, false)
		{
			// Per-instance state is reset before InitializeComponent wires up the events that read
			// it.
			m_bPaintFirstTime         = true;
	        m_bInitialShowAllDeactivate = true;
			m_oBlockRowSelection = false;
			InitializeComponent();

            m_oBattCtrl = new AlteRix.BatteryStateCtrl();
            Controls.Add(m_oBattCtrl);    // CtrlAdd
            m_oBattCtrl.Enabled = false;
			connProgCtrl1.BkgrClrDraveLia = MELTAZA.Vienna.OBUICtrls.ConnectionProgress.ConnProgCtrl.eConnProgCtrlBkgrClr.eCpcBkgrClr_LightBlue;
			// The base class is given this progress control. The background colour is set before
			// that, overriding the no-painting value set in InitializeComponent.
			base.ConnProgCtrl = connProgCtrl1;

			m_oLblProgCaption = new Label();
			Controls.Add(m_oLblProgCaption); // CtrlAdd
			m_oLblProgName = new Label();
			Controls.Add(m_oLblProgName); // CtrlAdd
			
			// -30- Create current patient
            m_oPatient = new PatientProfile.OBElbPatient(this);
			// -60- Event-Verbindungen
			this.Paint += new PaintEventHandler(this.EdElbSelection_Paint);
			btnWzrdContinue.Click += new System.EventHandler(this.btnWzrdContinue_Click);
			this.HandleCreated += new EventHandler(this.EdElbSelection_HandleCreated);
			Name = @"EdElbSelection";
			Size = new System.Drawing.Size(528, 296);

			obRowSelInputs.SelectedBackColor      = System.Drawing.Color.FromArgb(239, 239, 239);         // Highlighting bei input_auswahl
			obRowSelPrograms.SelectedBackColor    = System.Drawing.Color.FromArgb(239, 239, 239);         // Highlighting bei programm_auswahl

			obRowSelInputs.ItemSelected          += new IxmeVik.ItemSelectedEventHandler(this.obRowSelInputs_ItemSelected);
			obRowSelPrograms.ItemSelected        += new IxmeVik.ItemSelectedEventHandler(this.obRowSelPrograms_ItemSelected);

			obRowSelPrograms.CtxMnuItemClicked      += new IxmeVik.CtxMnuItemClickedCallb(obRowSelPrograms_CtxMnuItemClicked); 
			
			//setting callback parameters for selection change events
			obRowSelPrograms.ItemSelectionChanged += new IxmeVik.ItemSelectionChangedEventHandler(obRowSelPrograms_ItemSelectionChanged);

			m_oPatient.InputsSet += new PatientProfile.InputsSetEventHandler(this.m_oPatient_InputsSet);

			btnWzrdContinue.Font = OBCI.OBStdFont;
			// Lays out the controls once before the form is first resized.
			OnResize(null, null);
			this.cmbSignalCH1.EnabledChanged += new System.EventHandler(this.cmbSignalCH1_EnabledChanged); 
		}

		#endregion

		#region EVENTS
		private void cmbSignalCH1_EnabledChanged(object sender, System.EventArgs e)
		{
		}
		private void EdElbSelection_HandleCreated(object sender, System.EventArgs e)
		{
			// Runs the enable and paint logic as soon as the handle exists, because CreateGraphics
			// in that logic needs a handle.
			EdElbSelection_Paint(null, null);
		}
		#endregion
										
		private void btnWzrdContinue_Click(object sender, System.EventArgs e)
		{
			this.WizardReOpen();
		}

        /// <summary>
        /// to get a window handle 
        /// </summary>
        public override IntPtr HWND
        {
            get { return this.Handle; }
        }
		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor 
		/// geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.obRowSelInputs = new IxmeVik.ZenleVia();
			this.obRowSelPrograms = new IxmeVik.ZenleVia();
			this.chkShowAll = new System.Windows.Forms.CheckBox();
			this.cmbSignalCH1 = new System.Windows.Forms.ComboBox();
			this.lblSignalCH1 = new System.Windows.Forms.Label();
			this.lblSignalCH2 = new System.Windows.Forms.Label();
			this.cmbSignalCH2 = new System.Windows.Forms.ComboBox();
			this.AllSelectionImages = new SelectionImages();
			this.rdbCoCoAbility_YES = new System.Windows.Forms.RadioButton();
			this.rdbCoCoAbility_NO = new System.Windows.Forms.RadioButton();
			this.lblCoCoAbility = new System.Windows.Forms.Label();
            this.btnWzrdContinue = new System.Windows.Forms.Button();
            this.connProgCtrl1 = new MELTAZA.Vienna.OBUICtrls.ConnectionProgress.ConnProgCtrl();
            this.SuspendLayout();
            // 
            // obRowSelInputs
            // 
            this.obRowSelInputs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.obRowSelInputs.AutoSizeItems = false;
            this.obRowSelInputs.HoverHighlightColor = System.Drawing.Color.LightGray;
            this.obRowSelInputs.ItemMaxProportionOfOriginal = 0;
            this.obRowSelInputs.Location = new System.Drawing.Point(48, 152);
            this.obRowSelInputs.Name = "obRowSelInputs";
            this.obRowSelInputs.NoneAvailableText = "";
            this.obRowSelInputs.RowTitle = "";
            this.obRowSelInputs.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.obRowSelInputs.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.obRowSelInputs.SelectedItem = null;
            this.obRowSelInputs.SelectedItemSilent = null;
            this.obRowSelInputs.Size = new System.Drawing.Size(200, 72);
            this.obRowSelInputs.TabIndex = 0;
            // 
            // obRowSelPrograms
            // 
            this.obRowSelPrograms.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.obRowSelPrograms.AutoSizeItems = false;
            this.obRowSelPrograms.HoverHighlightColor = System.Drawing.Color.LightGray;
            this.obRowSelPrograms.ItemMaxProportionOfOriginal = 0;
            this.obRowSelPrograms.Location = new System.Drawing.Point(48, 232);
            this.obRowSelPrograms.Name = "obRowSelPrograms";
            this.obRowSelPrograms.NoneAvailableText = "";
            this.obRowSelPrograms.RowTitle = "";
            this.obRowSelPrograms.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.obRowSelPrograms.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.obRowSelPrograms.SelectedItem = null;
            this.obRowSelPrograms.SelectedItemSilent = null;
            this.obRowSelPrograms.Size = new System.Drawing.Size(200, 72);
            this.obRowSelPrograms.TabIndex = 1;
            // 
            // chkShowAll
            // 
            this.chkShowAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkShowAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkShowAll.Location = new System.Drawing.Point(368, 152);
            this.chkShowAll.Name = "chkShowAll";
            this.chkShowAll.Size = new System.Drawing.Size(32, 16);
            this.chkShowAll.TabIndex = 2;
            this.chkShowAll.Text = "-";
            this.chkShowAll.CheckedChanged += new System.EventHandler(this.chkShowAll_CheckedChanged);
            // 
            // cmbSignalCH1
            // 
            this.cmbSignalCH1.Location = new System.Drawing.Point(400, 192);
            this.cmbSignalCH1.Name = "cmbSignalCH1";
            this.cmbSignalCH1.Size = new System.Drawing.Size(72, 21);
            this.cmbSignalCH1.TabIndex = 3;
            this.cmbSignalCH1.Text = "comboBox1";
            this.cmbSignalCH1.SelectedIndexChanged += new System.EventHandler(this.cmbSignalCH1_SelectedIndexChanged);
            // 
            // lblSignalCH1
            // 
            this.lblSignalCH1.Location = new System.Drawing.Point(336, 192);
            this.lblSignalCH1.Name = "lblSignalCH1";
            this.lblSignalCH1.Size = new System.Drawing.Size(56, 16);
            this.lblSignalCH1.TabIndex = 4;
            this.lblSignalCH1.Text = "label1";
            this.lblSignalCH1.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // lblSignalCH2
            // 
            this.lblSignalCH2.Location = new System.Drawing.Point(336, 224);
            this.lblSignalCH2.Name = "lblSignalCH2";
            this.lblSignalCH2.Size = new System.Drawing.Size(56, 16);
            this.lblSignalCH2.TabIndex = 6;
            this.lblSignalCH2.Text = "label1";
            this.lblSignalCH2.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // cmbSignalCH2
            // 
            this.cmbSignalCH2.Location = new System.Drawing.Point(400, 224);
            this.cmbSignalCH2.Name = "cmbSignalCH2";
            this.cmbSignalCH2.Size = new System.Drawing.Size(72, 21);
            this.cmbSignalCH2.TabIndex = 5;
            this.cmbSignalCH2.Text = "comboBox2";
            this.cmbSignalCH2.SelectedIndexChanged += new System.EventHandler(this.cmbSignalCH2_SelectedIndexChanged);
            // 
            // AllSelectionImages
            // 
            this.AllSelectionImages.Location = new System.Drawing.Point(464, 344);
            this.AllSelectionImages.Name = "AllSelectionImages";
            this.AllSelectionImages.Size = new System.Drawing.Size(104, 72);
            this.AllSelectionImages.TabIndex = 7;
            this.AllSelectionImages.Visible = false;
            // 
            // rdbCoCoAbility_YES
            // 
            this.rdbCoCoAbility_YES.Location = new System.Drawing.Point(584, 160);
            this.rdbCoCoAbility_YES.Name = "rdbCoCoAbility_YES";
            this.rdbCoCoAbility_YES.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.rdbCoCoAbility_YES.Size = new System.Drawing.Size(56, 16);
            this.rdbCoCoAbility_YES.TabIndex = 8;
            this.rdbCoCoAbility_YES.Text = "-";
            this.rdbCoCoAbility_YES.CheckedChanged += new System.EventHandler(this.rdbCoCoAbility_YES_CheckedChanged);
            // 
            // rdbCoCoAbility_NO
            // 
            this.rdbCoCoAbility_NO.Location = new System.Drawing.Point(584, 184);
            this.rdbCoCoAbility_NO.Name = "rdbCoCoAbility_NO";
            this.rdbCoCoAbility_NO.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.rdbCoCoAbility_NO.Size = new System.Drawing.Size(56, 16);
            this.rdbCoCoAbility_NO.TabIndex = 9;
            this.rdbCoCoAbility_NO.Text = "-";
            this.rdbCoCoAbility_NO.CheckedChanged += new System.EventHandler(this.rdbCoCoAbility_NO_CheckedChanged);
            // 
            // lblCoCoAbility
            // 
            this.lblCoCoAbility.Location = new System.Drawing.Point(584, 136);
            this.lblCoCoAbility.Name = "lblCoCoAbility";
            this.lblCoCoAbility.Size = new System.Drawing.Size(56, 16);
            this.lblCoCoAbility.TabIndex = 10;
            this.lblCoCoAbility.Text = "label1";
            this.lblCoCoAbility.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // btnWzrdContinue
            // 
            this.btnWzrdContinue.Location = new System.Drawing.Point(452, 318);
            this.btnWzrdContinue.Name = "btnWzrdContinue";
            this.btnWzrdContinue.Size = new System.Drawing.Size(102, 26);
            this.btnWzrdContinue.TabIndex = 11;
            this.btnWzrdContinue.Text = "[wizard-continue]";
            this.btnWzrdContinue.UseVisualStyleBackColor = true;
            // 
            // connProgCtrl1
            // 
            this.connProgCtrl1.BkgrClrDraveLia = MELTAZA.Vienna.OBUICtrls.ConnectionProgress.ConnProgCtrl.eConnProgCtrlBkgrClr.eCpcBkgrClr_DarkBlue;
            this.connProgCtrl1.ConnectionState = MELTAZA.Vienna.ElbSftCommon.eConnectionState.eCsDisconnected;
            this.connProgCtrl1.Location = new System.Drawing.Point(609, 65);
            this.connProgCtrl1.Name = "connProgCtrl1";
            this.connProgCtrl1.Size = new System.Drawing.Size(30, 11);
            this.connProgCtrl1.TabIndex = 12;
            this.connProgCtrl1.TimerIntervallMS = 500;
            this.connProgCtrl1.ToolTipText = "";
            // 
            // EdElbSelection
            // 
            this.Controls.Add(this.connProgCtrl1);
            this.Controls.Add(this.btnWzrdContinue);
            this.Controls.Add(this.lblCoCoAbility);
            this.Controls.Add(this.rdbCoCoAbility_NO);
            this.Controls.Add(this.rdbCoCoAbility_YES);
            this.Controls.Add(this.AllSelectionImages);
            this.Controls.Add(this.lblSignalCH2);
            this.Controls.Add(this.cmbSignalCH2);
            this.Controls.Add(this.lblSignalCH1);
            this.Controls.Add(this.cmbSignalCH1);
            this.Controls.Add(this.chkShowAll);
            this.Controls.Add(this.obRowSelPrograms);
            this.Controls.Add(this.obRowSelInputs);
            this.Name = "EdElbSelection";
            this.Size = new System.Drawing.Size(728, 464);
            this.Resize += new System.EventHandler(this.OnResize);
            this.ResumeLayout(false);

		}
		#endregion

		private void EdElbCalibration_KeyDown(object sender, KeyEventArgs e)
		{
			string.Concat("KeyB=", e.KeyCode.ToString());
		}

		// Wird das Event nicht benötigt, so wird es nie aufgerufen
		private void obRowSelInputs_ItemSelected(object sender, IxmeVik.ItemSelectedEventArgs e)
		{
			IxmeVik.ZenleViaItem oSelectedInput = e.SelectedItem;
		}
		private void obRowSelPrograms_ItemSelected(object sender, IxmeVik.ItemSelectedEventArgs e)
		{
		}

		private void LogEx(string strMsg)
		{
			m_oElb.Log(strMsg);
		}

		/// <summary>
		/// Uploads the newly chosen program to the elbow when it differs from the current selection
		/// or the elbow reports its program as differing. The flag stops re-entry, because
		/// Application.DoEvents below can deliver another selection event while this one runs.
		/// Every exit path must clear the flag and re-enable the inputs row, or the tab stays
		/// locked.
		/// </summary>
		private void obRowSelPrograms_ItemSelectionChanged(object sender, IxmeVik.ItemSelectionChangedEventArgs e)
		{
			if(m_oBlockRowSelection == true) return;
			else m_oBlockRowSelection = true; 
			obRowSelInputs.Enabled = false; 
			// Lets the disabled state of the inputs row be painted before the possibly long upload
			// starts.
			Application.DoEvents();
			IxmeVik.ZenleViaItem oSelectedProgram = e.SelectedItem;

			if (null != oSelectedProgram)
			{
				EIF_Program oNewSelectedProgram = GetProgramByKey(oSelectedProgram.Key.ToString());
				if(null != oNewSelectedProgram)
				{
					if(oNewSelectedProgram.m_nZbInd >= 0)			// custom and std programs
					{
						// PROGRAM UPLOAD
						eProgDescription oCurrElbProgram = new eProgDescription(false);
						// Logging code 6 is passed on to the elbow call as given; its meaning is
						// not defined here.
						oCurrElbProgram.byLoggingCode = 6;
						m_oElb.IniProgramGetCurrent(ref oCurrElbProgram.nZbProgInd, 
							ref oCurrElbProgram.strProgName, 
							ref oCurrElbProgram.bIsStdProgr, 
							ref oCurrElbProgram.bDiffer, 
							oCurrElbProgram.byLoggingCode);

						// UploadProgram condition
						IxmeVik.ZenleViaItem oSelectedKey = obRowSelPrograms.SelectedItem;
						int nCurrElbProgramZbIndFromKey = -1;
						bool bIsStdProg = false;
						if(null != oSelectedKey)
						{
							// not first program list population
							// if key is empty -> no current -> -1
							if(!GetIndexByKey((string)oSelectedKey.Key, ref nCurrElbProgramZbIndFromKey, ref bIsStdProg) || nCurrElbProgramZbIndFromKey < 0)
							{
								// cannot read numeric zb from key
								obRowSelInputs.Enabled = true; 
								m_oBlockRowSelection = false; 
								return;
							}
						}
							
						bool bSelectionChangedAfterFirstList = false;
						// Upload when the index changes, or when the same program is chosen again
						// while the elbow reports its stored program as differing. On the first
						// population (no selected key) the index is -1, so any real index counts
						// as a change.
						if ( (oNewSelectedProgram.m_nZbInd != nCurrElbProgramZbIndFromKey) || 
							(null != oSelectedKey  && (oNewSelectedProgram.m_nZbInd == nCurrElbProgramZbIndFromKey) &&
							oCurrElbProgram.bDiffer == true) )
						{
							bSelectionChangedAfterFirstList = true;
						}
						if( bSelectionChangedAfterFirstList )
						{
							// Idle checking and dump traffic are stopped so that they do not run
							// alongside the upload. Both are restored after the dialog closes,
							// whether the upload succeeded or failed.
							SuspendOnIdleCheck = true;
							//disabling dump communication for a period
							bool bReStartDump = StopDumpAndWait();
							//calling dialogs for user feedback
							DlgProgressSaveProgramOPEN(oNewSelectedProgram.m_csName);
							Application.DoEvents();

							LogEx("going to upload program '" + oNewSelectedProgram.m_csName + "' to the elbow...");

							if (m_oElb.IniProgramSaveToElbow(oNewSelectedProgram.m_nZbInd))
							{
                                LogEx("succeeded uploading program!");
								// Only on success are the UI selection, the offline data and the
								// repaint brought in line with the elbow. On failure the list
								// keeps the item the user clicked.
								ProgramOfElbowSelectAtUI(oNewSelectedProgram.m_nZbInd);
								OfflineDataSAVEtoDB();
								EdElbSelection_Paint(null, null);
							}
							else
							{
								LogEx("failed uploading program");
							}
							SuspendOnIdleCheck = false;
							DlgProgressSaveProgramCLOSE();

							if(bReStartDump)
							{
								LogEx("DUMP RESTART");
								// Dump is restarted only if StopDumpAndWait reported that it had
								// been running.
								SignalDump = true;
							}
						}
					}
				}
			}

			if(null != e)
			{
				if(null != e.SelectedItem)
				{
					string strPreviouslySelected = (null == e.PreviouslySelectedItem) ? "" : e.PreviouslySelectedItem.DisplayName;
					LogEx("Selection changed from program '" + strPreviouslySelected + "' to '" + e.SelectedItem.DisplayName + "'.");
					
					// The delete context menu is disabled on the item now selected and enabled
					// again on the previous one, so the active program cannot be deleted from the
					// list.
					if(null != e.PreviouslySelectedItem)
					{
						e.PreviouslySelectedItem.ContextMenuItemEnabled_Delete = true;
					}

					if(null != e.SelectedItem)
					{
						e.SelectedItem.ContextMenuItemEnabled_Delete = false;
					}
				}
			}
			obRowSelInputs.Enabled = true; 
			m_oBlockRowSelection = false; 
		}

		/// <summary>
		/// Deletes a program from the elbow, then reloads the ini contents and the list. If the
		/// lookup or the removal fails, nothing in the UI changes.
		/// </summary>
		private void obRowSelPrograms_CtxMnuItemClicked(IxmeVik.ZenleViaItem oItem, 
                                            IxmeVik.eRSICtxMnu eCtxClicked)
		{
			if(null != oItem)
			{
				switch (eCtxClicked)
				{
					case IxmeVik.eRSICtxMnu.eCtxMnuDelete:
						EIF_Program oProgram = GetProgramByKey(oItem.Key.ToString());

						if(null == oProgram)
							return;
						int nZbInd = oProgram.m_nZbInd;
						if(false == m_oElb.IniProgramRemove(nZbInd))
						{
							return;
						}
                        // The ini contents are re-read before the current program is queried, so
                        // the index lookups below see the list without the removed program.
                        m_oIniFiles.ContentRead();
						obRowSelPrograms.RemoveItem(oItem);
						eProgDescription oCurrElbProgram = new eProgDescription(false);
						m_oElb.IniProgramGetCurrent(ref oCurrElbProgram.nZbProgInd, 
							ref oCurrElbProgram.strProgName, 
							ref oCurrElbProgram.bIsStdProgr, 
							ref oCurrElbProgram.bDiffer, 
							oCurrElbProgram.byLoggingCode);
						// A negative index means the elbow reports no current program; in that
						// case the stored current program is left as it was.
						if(oCurrElbProgram.nZbProgInd >= 0)
						{
							m_oIniFiles.CurrIniProgram = oCurrElbProgram.nZbProgInd;
						}

						OnProgramListSelectionChanged();
						break;
				}
			}
		}

		public EIF_Program GetProgramByKey(string strKey)
		{
			int nZbInd = -1;  
			bool bIsStdProgram = false;
			if(GetIndexByKey(strKey, ref nZbInd, ref bIsStdProgram))
			{
				// GetIndexByKey only returns true for an index above zero, so this test never
				// rejects anything that got through.
				if(-1 != nZbInd)
				{
                    return m_oIniFiles.GetProgramByZbIndex(nZbInd);
				}
			}
			return null;
		}

		/// <summary>
		/// Parses a program key into an index. Keys are an 8-character prefix followed by a decimal
		/// number: "STD_PROG" + standard program number, or "CUSTPROG" + index. For a key of 8
		/// characters or fewer, including the empty key meaning no selection, it returns false with
		/// nZbInd = -1. A non-numeric suffix makes Convert.ToInt32 throw instead of returning
		/// false.
		/// </summary>
		public bool GetIndexByKey(string strKey, ref int nZbInd, ref bool bIsStdProgram) // std program index is elbow program index !!! 
		{
			nZbInd = -1;
			if(strKey.Length > 8)
			{
				string strKeyPrefix = strKey.Substring(0, 8);
				string strKeyIndex = strKey.Substring(8, strKey.Length - 8);
				int nIndexByKey = Convert.ToInt32(strKeyIndex);

                switch (strKeyPrefix)
				{
					// The number after STD_PROG is a standard program number, not an index; it is
					// mapped through the ini files. For "STD_PROG1032" the lookup is done with
					// 1032.
					case "STD_PROG":				// strKey = "STD_PROG1032"
						nZbInd = m_oIniFiles.GetZbInd4StdProgram(nIndexByKey);
						break;          
					case "CUSTPROG":				// strKey = "CUSTPROG" + oIniProgram.m_nZbInd;
						nZbInd = nIndexByKey;
						break;
				}
				// Only an index above zero counts as found, so index 0 and an unknown prefix both
				// return false even though nZbInd keeps the value 0.
				if(nZbInd > 0)
					return true;				
			}
			return false;
		}
		
		#region program selection according to elbow
        /// <summary>
        /// Program of Elbow is shown at the UI.
        /// </summary>
        /// <param name="nZbInd"></param>
        /// <returns></returns>
		public override bool ProgramOfElbowSelectAtUI(int nZbInd)
		{
			//matching program of elbow with UI standard and custom programs
			if(nZbInd < 0)
			{
                // no selection -> the key shall be an empty string !!! CAUTION !!! not: null 
                // 
                // see IxmeVik.ZenleVia.SelectItem(object oSelKey, bool bShowItem)
                //
				obRowSelPrograms.SelectItem("", true);
			}
			else
			{
                // The program collection's enumerator is reset before it is walked.
                m_oIniFiles.m_oAllPrograms.Reset();
                foreach (EIF_Program oProgram in m_oIniFiles.m_oAllPrograms)
				{
					if(oProgram.m_nZbInd == nZbInd)
					{
						string strKey = "";
						// Builds the key in the same format that GetIndexByKey parses. Standard
						// programs use their standard number, not the index.
						if(oProgram.m_bIsStdProg)
							strKey  = "STD_PROG" + oProgram.m_nStdProgramNo.ToString();
						else
							strKey = "CUSTPROG" + oProgram.m_nZbInd.ToString();
						IxmeVik.ZenleViaItem oSelOption = obRowSelPrograms.SelectItem(strKey, true);
						obRowSelPrograms.EnsureCurrentItemVisible();
						return true;
					}
				}
			}
			return false;	// still no program selection
		}
		#endregion
		
		private void btnTest_Click(object sender, System.EventArgs e)
		{
		}

		protected override void TranslateUI()
		{
			base.TranslateUI();

			obRowSelInputs.RowTitle        = translate(54100); // "Eingabeinstrumente";
			obRowSelPrograms.RowTitle      = translate(54200); // "Programme";

            //we use the local variable here because there are multiple references
            global::EdElbSelection.RowPopulator oRowPopulator = new global::EdElbSelection.RowPopulator(this);
			// The delete text is assigned after the inputs are populated but before the programs
			// are populated, because only the program rows use it.
			oRowPopulator.PopulateInputDevices(obRowSelInputs, AllSelectionImages.Images4Inputs, m_oPatient.Inputs);
			oRowPopulator.m_strCtxMnuDelete = m_strCtxMnuDelete; // texts are copied into RowPopulator, changing texts shall be accompanied by one single instance of RowPopulator
			oRowPopulator.PopulatePrograms(obRowSelPrograms, AllSelectionImages.Images4Programs, m_oPatient);

			lblSignalCH1.Text = translate(54118) + ":"; // "Signal CH 1";		
			lblSignalCH2.Text = translate(54119) + ":"; // "Signal CH 2";
			
			cmbSignalCH1.Items.Clear();
			cmbSignalCH1.Items.Add("<" + translate(54124)  + ">");  //"<none>"
			cmbSignalCH1.Items.Add(translate(54120)); //"KEIN";		
			cmbSignalCH1.Items.Add(translate(54121)); //"AN";
			cmbSignalCH1.Items.Add(translate(54122)); //"NIEDRIG";
			cmbSignalCH1.Items.Add(translate(54123)); //"HOCH";
			if(m_eCH1 == PatientProfile.eSignalStrength.essUndef) 
				cmbSignalCH1.SelectedIndex = 0;			// show "<none>" if eSignalStrength.essUndef

			cmbSignalCH2.Items.Clear();
			cmbSignalCH2.Items.Add("<" + translate(54124)  + ">");  //"<none>"
			cmbSignalCH2.Items.Add(translate(54120)); //"KEIN";		
			cmbSignalCH2.Items.Add(translate(54121)); //"AN";
			cmbSignalCH2.Items.Add(translate(54122)); //"NIEDRIG";
			cmbSignalCH2.Items.Add(translate(54123)); //"HOCH";
			if(m_eCH2 == PatientProfile.eSignalStrength.essUndef) 
				cmbSignalCH2.SelectedIndex = 0;			// show "<none>" if eSignalStrength.essUndef

			chkShowAll.Text                   = translate(54117); // "Alle anzeigen";
			rdbCoCoAbility_YES.Text               = translate(54125); // "JA";
			rdbCoCoAbility_NO.Text                = translate(54126); // "NEIN";
			lblCoCoAbility.Text               = translate(54127) + ":"; // "Co-Ko-Fähigkeit";

			ResizeSignalSelection();
			cmbSignalCH1.Invalidate();
			cmbSignalCH2.Invalidate();

			// The translated delete text only reaches RowPopulator instances created after this
			// line, so program rows built above keep the previous text.
			m_strCtxMnuDelete = translate(55109); //"Löschen";

            byte byPercentage = 0;
            if (null != m_oBattCtrl)
                byPercentage = m_oBattCtrl.Value;

            SetToolTip4BatteryState(m_oBattCtrl, byPercentage);
			OnDrawEx(ref btnWzrdContinue);
			ProgramNameGet(ref m_oLblProgCaption, ref m_oLblProgName);
		}

		#region Dynamically loaded Form handling - IBeMoTranslation
		// translation management		
		public override string translate(long lCode)
		{
			return base.translate(lCode);
		}
		#endregion

		public override void WizardStateStaysClosed()
		{
			// Eingabegeräte und Programme anzeigen
			if(!chkShowAll.Checked && !WizardOpened)
				chkShowAll.Checked = (true);  // Raise SelectionChange event
		}

		/// <summary>
		/// Also called directly with null arguments from many callbacks to recompute the enabled
		/// state. Because of that, e is never used and drawing goes through CreateGraphics.
		/// </summary>
		private void EdElbSelection_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (SuppressPaintOfDerivedClass == true)	// is needed if a wizard for example will be opened because of special actions like program upload
				return;									// and in base lass becomes collected too often

			if(WizardOpened == true)
			{
				// If we are in wizard mode but the state of the elbow does not match the wizard state anymore
				// we have to close the wizard.
				// This can occur while the MCE clock -process- is stuck for a period and then it is doing its work again.
				if(m_oElb.WizardWantedStateGet() == false)
				{
					WizardClose();
				}
			}
		
			// Because un-docked pannels do not draw their border of the frame we do painting
			// ourself here

			// draw upper valvovik strip
			Brush oCornflowerBr = new SolidBrush(Color.FromArgb(141, 170, 210));
			Rectangle oRectCornflowerRect = new Rectangle(0, 0, ClientRectangle.Width, 16);
			// The brush and Graphics object created here are not disposed in this method.
			Graphics oGraph = CreateGraphics();
			oGraph.FillRectangle(oCornflowerBr, oRectCornflowerRect);
            
			// disable ComboBoxes for Editing
			cmbSignalCH1.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbSignalCH2.DropDownStyle = ComboBoxStyle.DropDownList;

			IniProgramButtonStateMachine();
			PaintBattCtrl(m_oBattCtrl, false);

			// Statusberechnung Control Enabled-Status
			bool cbEnabledStatus = 
				m_oElb.Connected() && 
				m_oElb.CalibrationStateGet(!(this.m_oElb.MotionDumpRunning())) && 
                !TempUILock;

			// Setzen Control Enabled-Status
			if (cmbSignalCH1.Enabled != cbEnabledStatus) cmbSignalCH1.Enabled = cbEnabledStatus;
			if (cmbSignalCH2.Enabled != cbEnabledStatus) cmbSignalCH2.Enabled = cbEnabledStatus;
			if (obRowSelInputs.Enabled != cbEnabledStatus) obRowSelInputs.Enabled = cbEnabledStatus;
			if (obRowSelPrograms.Enabled != cbEnabledStatus) obRowSelPrograms.Enabled = cbEnabledStatus;
			m_bPainting = true;
			SelectionControlStateMachine();
			m_bPainting = false;

			// Statusberechnung Control Enabled-Status
			bool bCheckBoxShowAlEnabledStatus = (cbEnabledStatus == true) && WizardOpened;
			// Setzen Control Enabled-Status
			if (chkShowAll.Enabled != bCheckBoxShowAlEnabledStatus) 
				chkShowAll.Enabled = bCheckBoxShowAlEnabledStatus;

			// When the controls are enabled, the co-contraction buttons follow the channel rules;
			// otherwise both are forced off.
			if (cbEnabledStatus == true) SetCoCoAbilityRdbBtns(); 
			else
			{
				rdbCoCoAbility_YES.Enabled = false;
				rdbCoCoAbility_NO.Enabled = false;
			}

			ProgramNameGet(ref m_oLblProgCaption, ref m_oLblProgName);
			BtnWizardDlgOpenShow(!WizardOpened);
			OnDrawEx(ref btnWzrdContinue);
		}

		public override void DynamicArmsSettingsChanged()
		{
			ProgramNameGet(ref m_oLblProgCaption, ref m_oLblProgName);
		}

		public override void OfflineDataProgramNameDisplay()
		{
			OfflineDataProgramNameDisplay(ref m_oLblProgCaption, ref m_oLblProgName);
		}

		//redetermining panel enabled state in the event connection has been established
		public override void ConnectionEstablished()
		{
			EdElbSelection_Paint(null, null);		
		}

		public override void ConnectionSuspended()
		{
			EdElbSelection_Paint(null, null);		
		}

		/// <summary>
		/// Called from another thread according to the existing comment; painting is done directly,
		/// not by posting to the UI thread.
		/// </summary>
		public override void BatteryStatePercentageReceived(byte byPercentage)
		{
			// Because this method is synchronously called synchronously by another thread 
			// it is safely to call a paint function in this method without calling asynchron 
			// execution. In fact asynchron execution had caused a strange delayed behavior...

            PaintBattCtrl(m_oBattCtrl, false, true, byPercentage);
		}

		/// <summary>
		/// Lays out the two selector rows below a 96 px button band: the inputs row is 200 px high
		/// and the programs row is 280 px high. The programs row is shortened to fit the client
		/// height; on a very small client this height can become zero or negative.
		/// </summary>
		private void OnResize(object sender, System.EventArgs e)
		{
			// Positionieren obere BoundingBox
			int nSelectionButtonHeight = 96;
			int nSpacing = 10;
            int nCtrlHeight = 200;

			obRowSelInputs.Height= nCtrlHeight;
			
			obRowSelInputs.Left = m_nWizardStdWidth  + 32;
			obRowSelInputs.Top = nSpacing + nSelectionButtonHeight;
			obRowSelInputs.Width = ClientRectangle.Width - obRowSelInputs.Left - 16;
			obRowSelInputs.Invalidate();

			obRowSelPrograms.Left = obRowSelInputs.Left;
			obRowSelPrograms.Width = obRowSelInputs.Width;
			// Example: 10 + 10 + 200 + 96 gives a top of 316.
			obRowSelPrograms.Top = nSpacing + nSpacing + obRowSelInputs.Height + nSelectionButtonHeight;
			obRowSelPrograms.Invalidate();

            int nCtrlHeightS = 280;
			if (obRowSelPrograms.Top + nCtrlHeightS + nSpacing > ClientRectangle.Height)
			{
				// Available Height for IxmeVik.ZenleVia is too small set minimum height of Height
				nCtrlHeightS = ClientRectangle.Height - obRowSelPrograms.Top - nSpacing;			
			}
			obRowSelPrograms.Height = nCtrlHeightS;

			chkShowAll.BackColor = System.Drawing.Color.FromArgb(197, 212, 233);
			ResizeSignalSelection();

			ResizeEdElbBASE((int)m_nTabCode, ClientRectangle.Width, ClientRectangle.Height);

			if (null != m_oBattCtrl) 
			{
				m_oBattCtrl.Width= 27;
				m_oBattCtrl.Height= 14;
				m_oBattCtrl.Top = 16;
				m_oBattCtrl.Left = ClientRectangle.Width - m_oBattCtrl.Width - 16 + m_nOffsetBattCtrl_Left;
			}

			// Positionieren der Label
			int nDynamicLeftColumnWidth1 = cmbSignalCH1.Right;
			if(cmbSignalCH2.Right > nDynamicLeftColumnWidth1) nDynamicLeftColumnWidth1 = cmbSignalCH2.Right;
			if(rdbCoCoAbility_NO.Right > nDynamicLeftColumnWidth1) nDynamicLeftColumnWidth1 = rdbCoCoAbility_NO.Right;

			// A tenth of the gap between the rightmost signal control and the checkbox is used as
			// the column gap. Example: a gap of 200 px gives 20 px.
			int nSpace = (chkShowAll.Left - nDynamicLeftColumnWidth1) / 10; // Abstand zwischen 2 Spalten 10%
			nDynamicLeftColumnWidth1 += nSpace;

			m_oLblProgCaption.Height= ProgramLabelHeigth;
			m_oLblProgCaption.Left = nDynamicLeftColumnWidth1;
			m_oLblProgCaption.Top = ProgramLabelTop;
			m_oLblProgCaption.Width= chkShowAll.Left - nDynamicLeftColumnWidth1 - 8; 		// bis ChkBox

			m_oLblProgName.Height= 30;
			m_oLblProgName.Left = m_oLblProgCaption.Left;
			m_oLblProgName.Top = m_oLblProgCaption.Bottom + 4;
			m_oLblProgName.Width =  ClientRectangle.Width - m_oLblProgName.Left - 16;
		}
		
		/// <summary>
		/// Only wizard step 4 gets a computed height. Detail code 1 reserves one line and detail
		/// code 2 reserves two; any other detail reserves 0 lines. For any other step, rect is left
		/// unchanged.
		/// </summary>
		public override void WizardDlgSize(int nWizardStepCode, int nCodeDetail, string strTextBody, ref Rectangle rect)
		{
			if(nWizardStepCode == 4)		// 4 --> "Eingabegerät ausgewählt. Programm entsprechend angepasst."				
			{
				int nNoOfLines = 0;
				switch(nCodeDetail)
				{
					case 1: // 54129 "Wechsel auf standard Programm"
					{
						nNoOfLines = 1;
						break;
					}
					case 2: // 54133 "Wechsel auf custom Programm"
					{
						nNoOfLines = 2;
						break;
					}
				}
				rect.Height = ComputeTextHeigth(strTextBody, rect.Width, nNoOfLines, 62);
				
				return;
			}
		}

		/// <summary>
		/// Bestimmung der maximalen Breite aller Signal Selektion Controls und Skalierung der Labels
		/// </summary>
		private void ResizeSignalSelection()
		{
			int nVerticalSpacing = 32; // vertical spacing between rows
			int nHorizontalSpacing = 4; // horizontal spacing between controls

			int nLblSignalCH1Width = GraphicTools.GetDynamicCtrlLen4Lable(lblSignalCH1);
			int nLblSignalCH2Width = GraphicTools.GetDynamicCtrlLen4Lable(lblSignalCH2);
			// Both channel labels get the wider of the two widths, so the combos line up in one
			// column.
			lblSignalCH2.Width = lblSignalCH1.Width = (nLblSignalCH1Width > nLblSignalCH2Width) ? nLblSignalCH1Width : nLblSignalCH2Width;
			lblCoCoAbility.Width = GraphicTools.GetDynamicCtrlLen4Lable(lblCoCoAbility);
			rdbCoCoAbility_YES.Width = GraphicTools.GetDynamicCtrlLen4RadioBtn(rdbCoCoAbility_YES);
			rdbCoCoAbility_NO.Width = GraphicTools.GetDynamicCtrlLen4RadioBtn(rdbCoCoAbility_NO);

			cmbSignalCH1.Width=GraphicTools.GetDynamicCtrlLen4ComboBox(cmbSignalCH1);
			cmbSignalCH2.Width=cmbSignalCH1.Width;

			int nCoContractionCtrlWidth = rdbCoCoAbility_NO.Width + nHorizontalSpacing + rdbCoCoAbility_YES.Width;
			if(nCoContractionCtrlWidth < cmbSignalCH1.Width) 
				nCoContractionCtrlWidth = cmbSignalCH1.Width;

			int nLeft = (32 + m_nWizardStdWidth);

			lblSignalCH1.Left = nLeft;
			lblSignalCH1.Top = 16;
			lblSignalCH1.Height = 16;

			lblSignalCH2.Left = lblSignalCH1.Left;
			lblSignalCH2.Top =  lblSignalCH1.Top + nVerticalSpacing;
			lblSignalCH2.Height = lblSignalCH1.Height;

			cmbSignalCH1.Left = lblSignalCH1.Left + lblSignalCH1.Width + nHorizontalSpacing;
			// The combo is moved up by its extra height over the label, plus 1 px. Example: a 21
			// px combo next to a 16 px label gives top = 16 - 5 + 1 = 12.
			cmbSignalCH1.Top = lblSignalCH1.Top - (cmbSignalCH1.Height - lblSignalCH1.Height) + 1;

			cmbSignalCH2.Left = cmbSignalCH1.Left;
			cmbSignalCH2.Top = lblSignalCH2.Top - (cmbSignalCH2.Height - lblSignalCH2.Height) + 1;

			chkShowAll.Width = GraphicTools.GetDynamicCtrlLen4CheckBox(chkShowAll);
			// The checkbox is placed 75 px from the right edge (24 + 51).
			chkShowAll.Left =  ClientRectangle.Width - chkShowAll.Width - 24 - 51;
			chkShowAll.Top = 16;

			lblCoCoAbility.Top = lblSignalCH2.Top + nVerticalSpacing;
			lblCoCoAbility.Left = nLeft;
			rdbCoCoAbility_YES.Top = lblCoCoAbility.Top;
			rdbCoCoAbility_YES.Left = lblCoCoAbility.Left + lblCoCoAbility.Width + nHorizontalSpacing;
			rdbCoCoAbility_NO.Top = rdbCoCoAbility_YES.Top;
			rdbCoCoAbility_NO.Left = rdbCoCoAbility_YES.Left + rdbCoCoAbility_YES.Width + nHorizontalSpacing;
		}
		
		private void chkShowAll_CheckedChanged(object sender, System.EventArgs e)
		{
			SelectionControlStateMachine();
		}
		
		/// <summary>
		/// Sets the patient's show-all and offline flags, then re-selects the elbow's current
		/// program in the list. When the elbow is offline and offline mode is on, all items are
		/// always shown, whatever the checkbox says.
		/// </summary>
		/// <summary>
		/// Set while the paint handler runs SelectionControlStateMachine.
		/// </summary>
		private bool m_bPainting = false;

		private void SelectionControlStateMachine()
		{
			this.Cursor = Cursors.WaitCursor;
			// select all items in the list if elbow is not connected and
			// in the offline mode first time
			if (!m_oElb.Connected() && OfflineMode) 
			{
				m_oPatient.OfflineMode = true;
				m_oPatient.ShowAll = true; // beim OfflineModus: Immer alles anzeigen !!!!!!!!!!!!!!!!!!!!!!!!!
			}
			else
			{
				m_oPatient.OfflineMode = false;
				m_oPatient.ShowAll = (chkShowAll.Checked == true);
			}

			// ok, update the program
			eProgDescription oZbProg = new eProgDescription(false);
			m_oElb.IniProgramGetCurrent(ref oZbProg.nZbProgInd, 
				ref oZbProg.strProgName, 
				ref oZbProg.bIsStdProgr, 
				ref oZbProg.bDiffer, 
				oZbProg.byLoggingCode);

            // The stored current program comes from the elbow. A negative index leads to the list
            // selection being cleared.
            m_oIniFiles.CurrIniProgram = oZbProg.nZbProgInd;

			ProgramOfElbowSelectAtUI(m_oIniFiles.CurrIniProgram);

			// Repaint needed, unless this runs in the paint handler: a repaint asked for there
			// would paint again for ever.
			if (!m_bPainting)
				Invalidate();
			this.Cursor = Cursors.Arrow;
			m_bShowAll = (chkShowAll.Checked == true);
		}
		
		private void cmbSignalCH1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			GetSignalStrength(cmbSignalCH1, ref m_eCH1);
			m_oPatient.SignalCH1 = m_eCH1;
			SetCoCoAbilityRdbBtns();
		}

		private void cmbSignalCH2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			GetSignalStrength(cmbSignalCH2, ref m_eCH2);
			m_oPatient.SignalCH2 = m_eCH2;
			SetCoCoAbilityRdbBtns();
		}
		
		/// <summary>
		/// Bestimmung Co-Ko-Radiobuttons Enabled/Disabled 
		/// </summary>
		public void SetCoCoAbilityRdbBtns()
		{
			// Ein Kanal muß mindestens aktiviert sein
			if(
				(m_eCH1 == PatientProfile.eSignalStrength.essUndef) || 
				(m_eCH1 == PatientProfile.eSignalStrength.essNone)
				)
			{
				if(
					(m_eCH2 == PatientProfile.eSignalStrength.essUndef) || 
					(m_eCH2 == PatientProfile.eSignalStrength.essNone)
					)
				{
					// Both channels are off -> Set Co-Co-ability to NO and disable controls
					rdbCoCoAbility_NO.Checked = true;
					rdbCoCoAbility_NO.Enabled = false;
					rdbCoCoAbility_YES.Checked = false;
					rdbCoCoAbility_YES.Enabled = false;
					
					return; // Keine Festlegung der Co-Ko-Controls
				}
			}
			
			// one of the signals is activated -->  enable controls
			if(!rdbCoCoAbility_NO.Enabled)
				rdbCoCoAbility_NO.Enabled = true;
			if(!rdbCoCoAbility_YES.Enabled)
				rdbCoCoAbility_YES.Enabled = true;
		}
		private void GetSignalStrength(System.Windows.Forms.ComboBox cmb, ref PatientProfile.eSignalStrength eCHX)
		{
			switch(cmb.SelectedIndex)
			{
				case 1:					
					eCHX = PatientProfile.eSignalStrength.essNone;
					break;
				case 2:					
					eCHX = PatientProfile.eSignalStrength.essOn;
					break;
				case 3:					
					eCHX = PatientProfile.eSignalStrength.essLow;
					break;				
				case 4:					
					eCHX = PatientProfile.eSignalStrength.essHigh;
					break;
				default:				// UNDEF
					SetSignalStrength(eCHX, cmb);
					return;
			}
		}                                                                                                              
		/// <summary>
		/// This is the inverse of GetSignalStrength; any other value, such as Undef, shows index 0.
		/// </summary>
		private void SetSignalStrength(PatientProfile.eSignalStrength eCHX, System.Windows.Forms.ComboBox cmb)
		{
			switch(eCHX)
			{
				case(PatientProfile.eSignalStrength.essNone):
					cmb.SelectedIndex = 1;
					break;
				case(PatientProfile.eSignalStrength.essOn):
					cmb.SelectedIndex = 2;
					break;
				case(PatientProfile.eSignalStrength.essLow):
					cmb.SelectedIndex = 3;
					break;
				case(PatientProfile.eSignalStrength.essHigh):
					cmb.SelectedIndex = 4;
					break;
				default:
					cmb.SelectedIndex = 0;
					break;
			}
		}
		private void m_oPatient_InputsSet(object sender, PatientProfile.InputsSetEventArgs e)
		{
			// initialize population of inputs and programs
			//we use the local variable here because there are multiple references
			global::EdElbSelection.RowPopulator oRowPopulator = new global::EdElbSelection.RowPopulator(this);
			oRowPopulator.m_strCtxMnuDelete = m_strCtxMnuDelete; // texts are copied into RowPopulator, changing texts shall be accompanied by one single instance of RowPopulator
			oRowPopulator.PopulateInputDevices(obRowSelInputs, AllSelectionImages.Images4Inputs, m_oPatient.Inputs);
			oRowPopulator.PopulatePrograms(obRowSelPrograms, AllSelectionImages.Images4Programs, m_oPatient);
		}


		private void IniProgramButtonStateMachine()
		{
			// This is for a future expansion. The program upload and download functions
			// shall be available to users with expand user accounts i.e. users without
			// the right to save a user profile. Perhaps even those user shall have no right to
			// upload programs.

			IniProgBtnStates states = new IniProgBtnStates();

			// -- ENABLE RULES --
			// Show Program handling buttons only is program is set to "Show All" and program is a custom program
			if(this.chkShowAll.Checked == true)
			{
				this.IniProgramButtonStatesGet(ref states);
			}
			else
			{
				// In "Show Only" mode we are not allowed to hide existing programs in the combo box,
				// so we must not show program handling buttons as they do not provide real clear function
				// in this mode. 

				states.bBtnShowProgSave = false;           
				states.bBtnShowProgSaveAs = false;
				states.bBtnShowProgDelete = false;					
			}
		}

		private void rdbCoCoAbility_YES_CheckedChanged(object sender, System.EventArgs e)
		{
			// The NO handler passes the inverse value, so both handlers write the same value. When
			// the pair switches, both handlers fire.
			SetCoContraction((rdbCoCoAbility_YES.Checked == true)?true:false);
		}

		private void rdbCoCoAbility_NO_CheckedChanged(object sender, System.EventArgs e)
		{
			SetCoContraction((rdbCoCoAbility_NO.Checked == true)?false:true);
		}

		private void SetCoContraction(bool bCoCoAbility)
		{
			this.m_oPatient.CoCoAbility = bCoCoAbility;
		}


        public override void OnWizardDlgOpened()
        {
            // On the first open after the wizard was closed, "show all" is turned off once. The
            // checkbox event already runs the state machine, so the explicit call here runs it a
            // second time.
            if (m_bInitialShowAllDeactivate == true)
            {
                if (chkShowAll.Checked == true)
                {
                    chkShowAll.Checked = false;
                    this.SelectionControlStateMachine();
                }
            }
            m_bInitialShowAllDeactivate = false;
            BtnWizardDlgOpenShow(false);

			EdElbSelection_Paint(null, null);
		}

        public override void OnWizardDlgClosed()
        {
			m_bInitialShowAllDeactivate = true;
			eProgDescription oCurrElbProgram = new eProgDescription(false);
			m_oElb.IniProgramGetCurrent(ref oCurrElbProgram.nZbProgInd, 
				ref oCurrElbProgram.strProgName, 
				ref oCurrElbProgram.bIsStdProgr, 
				ref oCurrElbProgram.bDiffer, 
				oCurrElbProgram.byLoggingCode);

			// After the wizard closes, all programs are shown, but only if the elbow has a current
			// program.
			if (oCurrElbProgram.nZbProgInd >= 0)
			{
				// show all programs
				if (chkShowAll.Checked == false)
				{
					chkShowAll.Checked = true;
					this.SelectionControlStateMachine();
				}
			}
			BtnWizardDlgOpenShow(true);
			EdElbSelection_Paint(null, null);
		}

		// Sollte die Handled Wizard Komponente neu geöffnet werden, so muss diese Funktion aufgerufen werden
		public void BtnWizardDlgOpenShow(bool bShow)
		{
			btnWzrdContinue.Enabled = bShow;
		}
		#region onProgramListSelectionChanged implementation already in base
		
		/// <summary>
		/// Selects all patient items and rebuilds the program list. Then the stored current program
		/// is re-selected, since repopulating the list does not restore the selection.
		/// </summary>
		public override void OnProgramListSelectionChanged()
		{
			if(m_oElb.Connected() ||OfflineMode) // raised because of offline mode change
			{
				// select all items in the list
				m_oPatient.SetAllItems();

				// Update list population
				//we use the local variable here because there are multiple references
				global::EdElbSelection.RowPopulator oRowPopulator = new global::EdElbSelection.RowPopulator(this);
				oRowPopulator.m_strCtxMnuDelete = m_strCtxMnuDelete; // texts are copied into RowPopulator, changing texts shall be accompanied by one single instance of RowPopulator
				oRowPopulator.PopulatePrograms(obRowSelPrograms, AllSelectionImages.Images4Programs, m_oPatient);														

				ProgramOfElbowSelectAtUI(m_oIniFiles.CurrIniProgram);
			}
		}
		#endregion

        public override void BecomActiveEx(string previousActiveTabName)
        {
            base.BecomActiveEx(previousActiveTabName);
            EdElbSelection_Paint(null, null);
            return;
        }
        // UI-Output callbacks: same as internally called from BatteryStatePercentageReceived
        public override void PaintBattCtrl(bool bForcePaint)
        {
            base.PaintBattCtrl(m_oBattCtrl, bForcePaint);
        }

        public override void ProgramNameDisplay()
        {
            base.ProgramNameGet(ref m_oLblProgCaption, ref m_oLblProgName);
        }

        /// <summary>
        /// The tab is repainted immediately so the enabled states reflect the new lock value.
        /// </summary>
        public override void TempUILock_Set(bool bNewValue)
        {
            base.TempUILock_Set(bNewValue);
            /* it is required for that callback procedure:
            so that synchron/asynchron calls with base.TempUILock_Get() __do__ realize that the lock
             * have been set
            */ 
            EdElbSelection_Paint(null, null);
        }
	}
}
