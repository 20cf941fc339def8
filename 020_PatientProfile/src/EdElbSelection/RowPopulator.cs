/*
 * Fills a row-selector control with one item per input device, or per standard and customer
 * program, of an OBElbPatient, taking images from an ImageList and texts from a translation
 * interface. Each populate method first clears the selector, then walks the collection and adds
 * items whose key, image pair and tooltips depend on the enum value; values the switch does not
 * list are skipped. When m_bemoTranslation is null, tooltips become empty strings and standard
 * program names become a fixed placeholder. PopulatePrograms puts standard and customer programs
 * into one selector, standard ones first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using PatientProfile;

namespace EdElbSelection
{
    /// <summary>
    /// Populates the row selectors of the selection dialog.
    /// </summary>
    public class RowPopulator
    {
		/// <summary>
		/// Optional source of translated text; when null, translate returns an empty string and
		/// standard program names fall back to a fixed placeholder.
		/// </summary>
		public ValvoVik.IBeMoTranslation	m_bemoTranslation;
		/// <summary>
		/// Text given to the Delete context-menu entry of every program item; callers can replace
		/// it before populating.
		/// </summary>
		public string						m_strCtxMnuDelete		= "[delete]";

        public RowPopulator( ValvoVik.IBeMoTranslation bemoTranslation )
		{
			m_bemoTranslation	= bemoTranslation;
		}

		/// <summary>
		/// Looks up the text for a numeric code, returning an empty string rather than null when no
		/// translation interface is set, so the result can go straight into tooltip properties.
		/// </summary>
		public string translate( Int64 lCode )
		{	// use translation interface if available
			if( m_bemoTranslation != null )
				return m_bemoTranslation.translate( lCode );
			else
				return "";
		}

		#region (Platform)Populator Functions space

		// populate input devices
		// ----------------------
		public void PopulatorCleanupItems( IxmeVik.ZenleVia obRowSel )
		{	// clear hardware specific list
			obRowSel.Clear();
		}

		/// <summary>
		/// Rebuilds the selector from oInputs, one item per device whose IDC is one of the eight
		/// listed combinations. Each handled case sets its own key, two tooltip texts and bPicNo.
		/// The item gets images bPicNo and bPicNo+1, so imgList must hold at least 16 images
		/// (eIdc1SW1LT uses 14 and 15).
		/// </summary>
		public void PopulateInputDevices( IxmeVik.ZenleVia obRowSel, ImageList imgList, OBInputDevices oInputs )
		{	// populate ELB specific part of the selection dialog
			PopulatorCleanupItems(obRowSel);
			int i = 0;
			foreach(OBInputDevice n in oInputs)
			{
				int    nCtlCount= 0;
				int    nNo		= ++i;
				byte   bPicNo	= 0;
				string strKey	= "Prog" + nNo.ToString();
				string strLabel	= "Program " + nNo.ToString();
				string strDescTooltip = "";
				string strValueTooltip = "";
				switch(n.IDC)
				{	// discrimination
					case eInputDeviceCombi.eIdc2ELE:		nCtlCount = 2; bPicNo = 2;  strKey = "ELE2";		strDescTooltip = translate(54101); strValueTooltip = translate(54102);	break;
					case eInputDeviceCombi.eIdc2ELE1LT:		nCtlCount = 4; bPicNo = 4;	strKey = "ELE2+LT";		strDescTooltip = translate(54103); strValueTooltip = translate(54104);	break;
					case eInputDeviceCombi.eIdc2ELE4ST:		nCtlCount = 0; bPicNo = 0;	strKey = "ELE2+4ST";	strDescTooltip = translate(54105); strValueTooltip = translate(54106);	break;
					case eInputDeviceCombi.eIdc2SW:			nCtlCount = 0; bPicNo = 10; strKey = "SW2";			strDescTooltip = translate(54107); strValueTooltip = translate(54108);	break;
					case eInputDeviceCombi.eIdc2ELE1SW:		nCtlCount = 0; bPicNo = 6;	strKey = "ELE2-SW";		strDescTooltip = translate(54109); strValueTooltip = translate(54110);	break;
					case eInputDeviceCombi.eIdc1SW4ST:		nCtlCount = 1; bPicNo = 12;	strKey = "SW-4ST";		strDescTooltip = translate(54111); strValueTooltip = translate(54112);	break;
					case eInputDeviceCombi.eIdc1SW1LT:		nCtlCount = 1; bPicNo = 14;	strKey = "SW-LT";		strDescTooltip = translate(54113); strValueTooltip = translate(54114);	break;
					case eInputDeviceCombi.eIdc1ELE1LT:		nCtlCount = 1; bPicNo = 8;	strKey = "ELE-LT";		strDescTooltip = translate(54115); strValueTooltip = translate(54116);	break;
					// Any other IDC, undefined values included, adds no row.
					default:								continue;
				}
				IxmeVik.ZenleViaItem oRowSelItem = obRowSel.AddItem( strKey, strKey, imgList.Images[bPicNo], imgList.Images[bPicNo+1] );
				// AddItem may return null, and then the row gets no display name or tooltips.
				if(oRowSelItem != null)
				{	// populate row item					
					oRowSelItem.DisplayName				= strKey; 
					oRowSelItem.TooltipHeader			= strDescTooltip; 
					oRowSelItem.TooltipContents			= strValueTooltip;
				}
			}
		}
	
		// populate standard and customer programs
		// ---------------------------------------
		public void PopulatePrograms( IxmeVik.ZenleVia obRowSel, ImageList imgList, OBElbPatient obPatient )
		{	// populate program specific part of the selection dialog		
			PopulatorCleanupItems(obRowSel);
			int    nCtlCount = 0;
			byte   bPicNo    = 0;
			string strKey    = "";
			string strLabel	 = "";
			string strDescTooltip = "";
			string strValueTooltip = "";

			int nNoMax = 0;
			// populate standard programs
			obPatient.StdPrograms.Reset();
			foreach(OBStdProgram m in obPatient.StdPrograms)
			{
				nNoMax	= nNoMax > m.ProgramNo ? nNoMax : m.ProgramNo;
				nCtlCount	= 0;
				bPicNo		= 0;
				strKey		= "STD_PROG" + m.ProgramNo.ToString();
				// The translated program name is both the row label and the tooltip header.
				strLabel		= StandardProgramNameGetEx( m.StdProg );
				strDescTooltip	= "";
				strValueTooltip	= "";
				switch(m.StdProg)
				{	// discrimination
					case eStdProgram.eStdProgram1:		nCtlCount = 0;	bPicNo = 0;		strDescTooltip = strLabel;
																		strValueTooltip = translate(54202);
																		break;
					case eStdProgram.eStdProgram2:		nCtlCount = 2;	bPicNo = 2;		strDescTooltip = strLabel;
																		strValueTooltip = translate(54204);
																		break;
					case eStdProgram.eStdProgram3:		nCtlCount = 4;	bPicNo = 4;		strDescTooltip = strLabel;
																		strValueTooltip = translate(54206);
																		break;
					case eStdProgram.eStdProgram4:		nCtlCount = 6;	bPicNo = 6;		strDescTooltip = strLabel;
																		strValueTooltip = translate(54208);
																		break;
					case eStdProgram.eStdProgram5:		nCtlCount = 8;	bPicNo = 8;		strDescTooltip = strLabel;
																		strValueTooltip = translate(54210);
																		break;
					case eStdProgram.eStdProgram6:		nCtlCount = 10;	bPicNo = 10;	strDescTooltip = strLabel;
																		strValueTooltip = translate(54212);
																		break;
					case eStdProgram.eStdProgram7:		nCtlCount = 12;	bPicNo = 12;	strDescTooltip = strLabel;
																		strValueTooltip = translate(54214);
																		break;
					case eStdProgram.eStdProgram8:		nCtlCount = 14;	bPicNo = 14;	strDescTooltip = strLabel;
																		strValueTooltip = translate(54216);
																		break;
					case eStdProgram.eStdProgram9:		nCtlCount = 16;	bPicNo = 16;	strDescTooltip = strLabel;
																		strValueTooltip = translate(54218);
																		break;
					// Entries whose StdProg is not one of the nine programs, such as
					// eStdProgramUndef from an unknown program number, get no row.
					default:						continue;
				}
				// populate row item	
				IxmeVik.ZenleViaItem oRowSelItem = obRowSel.AddItem( strKey, strLabel, imgList.Images[bPicNo], imgList.Images[bPicNo+1] );
				if(oRowSelItem != null)
				{
					oRowSelItem.DisplayName				= strLabel; 
					oRowSelItem.DisplNameTextLineNo		= 3;
					oRowSelItem.TooltipHeader			= strDescTooltip; 
					oRowSelItem.TooltipContents			= strValueTooltip;
					// context menu activation
					oRowSelItem.ContextMenuUse				= true;
					oRowSelItem.ContextMenuItemText_Delete	= m_strCtxMnuDelete; 
					oRowSelItem.ContextMenuItemEnabled_Delete = false;
				}
			}

			// populate customer programs
			obPatient.CustPrograms.Reset();
			foreach(OBCustProgram m in obPatient.CustPrograms)
			{
				nCtlCount		= 0;
				bPicNo			= 18;			// pic number for custom programs
				// Customer items are keyed by their index, so index 3 gives CUSTPROG3. The same
				// translated text heads the tooltip and prefixes the name in its body.
				strKey			= "CUSTPROG" + m.CustProgZbInd.ToString();
				strLabel		= m.CustProgName;
				strDescTooltip	= translate(55260);
				strValueTooltip	= strDescTooltip + " " + m.CustProgName;
				// populate row item	
				IxmeVik.ZenleViaItem oRowSelItem = obRowSel.AddItem( strKey, strLabel, imgList.Images[bPicNo], imgList.Images[bPicNo+1] );
				if(oRowSelItem != null)
				{
					oRowSelItem.DisplNameTextLineNo		= 3;
					oRowSelItem.TooltipHeader			= strDescTooltip; 
					oRowSelItem.TooltipContents			= strValueTooltip;
					oRowSelItem.SelectedDisplayName		= "selected displ name"; 
					// context menu
					oRowSelItem.ContextMenuUse				= true;
					oRowSelItem.ContextMenuItemText_Delete	= m_strCtxMnuDelete; 
				}
			}
		}

 		/// <summary>
 		/// Maps eStdProgram1..9 to 1..9 and any other value to -1, the same mapping as
 		/// OBStdProgram.GetProgramNoByCode.
 		/// </summary>
 		private int StdProgramEnum2Number( PatientProfile.eStdProgram eStdProgNo )
		{
			switch(eStdProgNo)
			{
				case PatientProfile.eStdProgram.eStdProgram1:		return 1;
				case PatientProfile.eStdProgram.eStdProgram2:		return 2;
				case PatientProfile.eStdProgram.eStdProgram3:		return 3;
				case PatientProfile.eStdProgram.eStdProgram4:		return 4;
				case PatientProfile.eStdProgram.eStdProgram5:		return 5;
				case PatientProfile.eStdProgram.eStdProgram6:		return 6;
				case PatientProfile.eStdProgram.eStdProgram7:		return 7;
				case PatientProfile.eStdProgram.eStdProgram8:		return 8;
				case PatientProfile.eStdProgram.eStdProgram9:		return 9;
				default:											return -1;
			}
		}

		/// <summary>
		/// Passes the program number, or -1 for values outside the nine programs, to the
		/// translation interface, and returns a fixed placeholder when no interface is set.
		/// </summary>
		private string StandardProgramNameGetEx( PatientProfile.eStdProgram eStdProgNo )
		{	// standard program name easy and one point getting
			int nIndex = StdProgramEnum2Number( eStdProgNo );
			if( m_bemoTranslation != null )
				return m_bemoTranslation.StandardProgramNameGet( nIndex );
			else
				return "std.program ?";
		}


		#endregion

	} // class RowPopulator
}
