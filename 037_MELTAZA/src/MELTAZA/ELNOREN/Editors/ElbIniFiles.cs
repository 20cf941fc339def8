/*
 * Holds the programs read from an ini source through a wrapper object, together with the index and
 * name of the current program. ContentRead clears everything, asks the wrapper for the entry count
 * and reads each entry by offset, adding those that read successfully to an EIF_Programs list.
 * Lookups walk that list with foreach after calling Reset, because the list is its own single
 * enumerator. IniProgBtnStates and eProgDescription are plain field holders with fixed start
 * values.
 */
using System;
using System.Collections;
using MELTAZA.Vienna.ElbSftCommon;		//	UI components
using ValvoVik;

namespace MELTAZA.ELNOREN.Editors
{
	/// <summary>
	/// Status of Buttons for IniProgWnd
	/// </summary>
	public class IniProgBtnStates
	{
		public bool bBtnEnableProgSave;
		public bool bBtnEnableProgSaveAs;
		public bool bBtnEnableProgDelete;

		public bool bBtnShowProgSave;
		public bool bBtnShowProgSaveAs;
		public bool bBtnShowProgDelete;

		public IniProgBtnStates()
		{
			Initialize();
		}

		/// <summary>
		/// Start state: all three buttons are disabled but shown.
		/// </summary>
		public void Initialize()
		{
			bBtnEnableProgSave = false;
			bBtnEnableProgSaveAs = false;
			bBtnEnableProgDelete = false;

			bBtnShowProgSave = true;
			bBtnShowProgSaveAs = true;
			bBtnShowProgDelete = true;
		}
	}

	/// <summary>
	/// for subroutine GetProgName from file TPPPComboBox.cpp
	/// </summary>
	public class eProgDescription
	{
		public int nZbProgInd;
		public string strProgName;
		public bool bIsStdProgr;
		public int nStdProgNo;
		public bool bDiffer;
		public byte byLoggingCode;
		/// <summary>
		/// The argument is not read; every field is set to its empty value, with -1 for both
		/// indices.
		/// </summary>
		public eProgDescription(bool bDummy) {
			nZbProgInd = -1; strProgName = ""; bIsStdProgr = false; nStdProgNo = -1; bDiffer = false; byLoggingCode = 0;
		}
	}

	

	/// <summary>
	///  All Programs in ini file
	/// </summary>
	public class ElbIniFiles
	{
		WRalneRex m_oWrapper2CppDll;		//	Translations

		public EIF_Programs m_oAllPrograms;
		int m_nCount;					//	only info

		int m_nZbCurrIniProg;
		string m_csCurrElbProgName;		//	=> correspondend zelowparameter.m_sZbHead.m_csName

		public ElbIniFiles( WRalneRex oWrapper2CppDll)
		{
			m_oWrapper2CppDll = oWrapper2CppDll;
			m_oAllPrograms = new EIF_Programs();
			Initialize();
		}
		public string CurrElbProgname{
			get{ return m_csCurrElbProgName; }
			set{ m_csCurrElbProgName = value; }
		}
		public int CurrIniProgram{
			get{ return m_nZbCurrIniProg; }
			set{ m_nZbCurrIniProg = value; }
		}
		/// <summary>
		/// Returns the ZbInd of the first standard program with that number, or 0 when none
		/// matches, so a miss looks the same as a real index of 0.
		/// </summary>
		public int GetZbInd4StdProgram( int StdProgramNo){
			// A return from inside the loop leaves the shared cursor mid-list, so it must be reset
			// before each walk.
			m_oAllPrograms.Reset();
			foreach (EIF_Program p in m_oAllPrograms){
				if( p.m_bIsStdProg && p.m_nStdProgramNo == StdProgramNo){
					return p.m_nZbInd;
				}
			}
			return 0;
		}
		public EIF_Program GetProgramByZbIndex( int nZbInd){
			m_oAllPrograms.Reset();
			foreach (EIF_Program p in m_oAllPrograms){
				if( p.m_nZbInd == nZbInd ){
					return p;
				}
			}
			return null;
		}
		public void Initialize(){
			m_nCount = 0;
			m_oAllPrograms.Clear();

			m_csCurrElbProgName	= "";
			m_nZbCurrIniProg	= -1;
		}
		public  void ContentRead()
		{	int		nProgXntry;
			bool	bta;
			string	sz;
			int		nStdProgNo;
			bool	bIsStandard;
			Initialize();
			nProgXntry = m_oWrapper2CppDll.IniProgramGetCount();
			if ( nProgXntry > 0 )
			{
				sz = "";
				bIsStandard = false;
				bta			= false; /* not used */
				nStdProgNo = 0;
				for ( int nOfsx = 0; nOfsx < nProgXntry; nOfsx++ )
				{	m_nCount++;
					int nZbInd = -1;
					// On failure nothing is added, and the locals still hold the previous entry's
					// values.
					if ( m_oWrapper2CppDll.IniProgramGetAt( nOfsx, ref nZbInd, ref sz, ref bIsStandard, ref nStdProgNo, ref bta ))
					{
						m_oAllPrograms.AddProgram( nZbInd, sz, bIsStandard, nStdProgNo);
					}
				}
			}
		}
		public int Count{
			get{ return m_nCount; }
		}

	}

	/// <summary>
	/// Proram object belonging to the same class of the program list
	/// </summary>
	public class EIF_Program{
		public string m_csName = "";
		public int m_nZbInd = -1;
		public bool m_bIsStdProg = false;
		public int m_nStdProgramNo;
		public EIF_Program( int nZbInd, string strName, bool bIsStandard, int nProgramNo){
			m_nZbInd	= nZbInd;
			m_csName	= strName;
			m_bIsStdProg = bIsStandard;
			// For a non-standard program the number stays at its default of 0.
			if ( m_bIsStdProg ){
				m_nStdProgramNo = nProgramNo;
			}
		}
	}
	
	/// <summary>
	/// List of programs
	/// </summary>
	public class EIF_Programs: System.Collections.IEnumerable, System.Collections.IEnumerator{
		/// <summary>
		/// Programs are kept in insertion order. m_nPosition is the one cursor shared by every
		/// foreach over this list, and -1 means before the first item.
		/// </summary>
		ArrayList m_aData;
		int m_nPosition = -1;
		public EIF_Programs(){
			m_aData = new System.Collections.ArrayList();
			InitializeAll();
		}
	
		public void AddProgram( int nZbInd, string strProgName, bool bIsStandard, int nProgramNo){
			EIF_Program program = new EIF_Program(nZbInd, strProgName, bIsStandard, nProgramNo);
			m_aData.Add( program);
		}
		private void InitializeAll(){
			m_aData.Clear();
			m_nPosition = -1;
		}
		public System.Collections.IEnumerator GetEnumerator() 
		{
			return this;
		}
		public void Reset() 
		{
			m_nPosition = -1;
		}
		public bool MoveNext() 
		{
			// After the last item the cursor goes back to -1, so the next complete foreach starts
			// from the beginning again.
			if( ++ m_nPosition < m_aData.Count ){
				return true;
			}
			this.Reset();
			return false; 
		}
		public object Current 
		{
			get
			{
				// Outside a walk, Current returns null instead of throwing.
				if((m_nPosition >= 0) && (m_nPosition < m_aData.Count)){
					return (EIF_Program) m_aData[m_nPosition];
				}
				return null;
			}
		}
		public void Clear(){
			InitializeAll();
		}
	}



}
