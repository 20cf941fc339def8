/*
 * Holds the selection state for one patient: which input device combinations and which standard
 * and customer programs are offered, given two channel signal strengths, the CoCo setting and the
 * ShowAll and offline flags. OBElbPatient rebuilds its three lists in SetValues, either from every
 * program in the base object's ini files or from a fixed table of signal combinations. It then
 * raises InputsSet with a copy of the device list. The signal, ShowAll and CoCoAbility setters
 * trigger that rebuild when their value changes. The three list classes wrap an ArrayList and act
 * as their own enumerator, so each instance has one shared cursor.
 */
namespace PatientProfile
{
	#region OBCustProgram class and class container definition

	// Customer program info class
	// --------------------------
	internal class OBCustProgram
	{
		string			m_strName;
		int				m_nZbIndex;

		/// <summary>
		/// The constructor stores the name as given, even an empty one; only the property setter
		/// rejects empty names.
		/// </summary>
		public OBCustProgram( int nZbIndex, string strName )
		{
			m_strName	= strName;
			m_nZbIndex	= nZbIndex;
		}

		public int CustProgZbInd
		{
			get	{	return m_nZbIndex;	}
			set	{	m_nZbIndex = value;	}
		}

		public string CustProgName
		{
			get	{	return m_strName;	}
			// An empty string leaves the stored name unchanged.
			set	{	if(value.Length > 0)	m_strName = value;	}
		}
	}

	// Customer programs class
	// -----------------------
	public class OBCustPrograms : System.Collections.IEnumerable, System.Collections.IEnumerator
	{ 
		System.Collections.ArrayList m_aData;
		/// <summary>
		/// Cursor position: -1 means before the first item, and it returns to -1 whenever
		/// enumeration runs past the end.
		/// </summary>
		int m_nPosition = -1;

		public OBCustPrograms ()
		{
			m_aData = new System.Collections.ArrayList();
			InitializeAll();
		}

		void InitializeAll()
		{
			// Initializes all data to the undefined status
			m_aData.Clear();
			m_nPosition = -1;
		}

		/// <summary>
		/// Builds a new list of new OBCustProgram objects with the same index and name, in the same
		/// order. Because it enumerates this instance, it moves the shared cursor and leaves it
		/// reset.
		/// </summary>
		public OBCustPrograms Clone()
		{
			OBCustPrograms obDeviceCopy = new OBCustPrograms();
			foreach (OBCustProgram n in this)
			{
				obDeviceCopy.AddCustProgram( n.CustProgZbInd, n.CustProgName );
			}
			return obDeviceCopy;
		}
	
		// implementation for IEnumerable
		public System.Collections.IEnumerator GetEnumerator()
		{
			// Returns this instance rather than a fresh enumerator, after moving the cursor back
			// before the first item.
			Reset();
			return this;
		}
	
		// implementation for IEnumerator
		public void Reset()
		{
			m_nPosition = -1;
		}
	
		/// <summary>
		/// Advances the cursor; at the end it resets to -1 and returns false, so the next loop
		/// starts from the first item. With 2 items, successive calls return true, true, false.
		/// </summary>
		public bool MoveNext()
		{ 
			if (++m_nPosition < m_aData.Count)
			{
				return true;
			}
			else
			{
				Reset();
				return false;
			}
		}
		/// <summary>
		/// Gives null rather than throwing when the cursor is before the first item or past the
		/// end.
		/// </summary>
		public object Current
		{
			get
			{
				if (m_nPosition >= 0 && m_nPosition < m_aData.Count)
				{
					return m_aData[ m_nPosition ];
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Appends without looking for an entry with the same index, so duplicates are kept.
		/// </summary>
		public void AddCustProgram( int nZbInd, string strProgName )
		{
			OBCustProgram n = new OBCustProgram( nZbInd, strProgName );
			// add program
			m_aData.Add( n );
		}
	
		public void Clear()
		{
			InitializeAll();
		}
	}

	#endregion

	#region Programs set event arguments class

	public class ProgramsSetEventArgs
	{
		private OBStdPrograms	m_oStdPrograms = null;

		public OBStdPrograms Programs
		{	get	{	return m_oStdPrograms;	}	set	{	m_oStdPrograms = value;	}	}

		public ProgramsSetEventArgs() 
		{
		}
	}

	#endregion

	#region Inputs set event arguments class

	/// <summary>
	/// Event data for InputsSet; OnInputsSet fills Inputs with a clone of the patient's device
	/// list.
	/// </summary>
	public class InputsSetEventArgs
	{
		private OBInputDevices	m_oInputs = null;

		public OBInputDevices Inputs
		{	get	{	return m_oInputs;	}	set	{	m_oInputs = value;	}	}

		public InputsSetEventArgs() 
		{
		}
	}

	#endregion

	#region OBElbPatient class declaration and implementation

	/// <summary>
	/// Inputs, StdPrograms and CustPrograms return the live lists, which every SetValues call
	/// clears and refills in place.
	/// </summary>
	public class OBElbPatient
	{
		private OBInputDevices							m_oInputs;
		private OBStdPrograms							m_oStdPrograms;
		private OBCustPrograms							m_oCustPrograms;
		private MELTAZA.ELNOREN.Editors.ElbIniFiles				m_oIniFiles;
		private MELTAZA.ELNOREN.Editors.EdElbBASE				m_oBase;

		private eSignalStrength							m_eSignalCH1	= eSignalStrength.essNone;
		private eSignalStrength							m_eSignalCH2	= eSignalStrength.essNone;
		/// <summary>
		/// When true, SetValues lists everything through SetAllItems instead of filtering by
		/// signals.
		/// </summary>
		private bool									m_bShowAll		= false;
		/// <summary>
		/// When true, SetAllItems adds no input devices, only programs.
		/// </summary>
		private bool									m_bOfflineMode	= false;

		/// <summary>
		/// actually only inputdevice selection allowed
		/// </summary>
		private OBInputDevice							m_oInputDeviceChoosen;

		// event for changed input device list
		public event InputsSetEventHandler				InputsSet;	

		// External influences
		// ------------------

		// CoCo Ability --  if true (CoCo available) only programs with proportional control
		private bool									m_bCoCoAbility		= true;
		/// <summary>
		/// Gates the automatic rebuild in the ShowAll, CoCoAbility and signal setters; while it is
		/// false, callers must call SetValues themselves.
		/// </summary>
		private bool									m_bRealTimeFilter	= true;
		private bool									m_bAllowLeaveWizard	= false;
	
	
		/// <summary>
		/// SetAllItems and ProgramCount read IniFiles from oBASE. The chosen device is created with
		/// eIdcUndefined, which the OBInputDevice setter ignores, so its IDC starts at the enum's
		/// default value.
		/// </summary>
		public OBElbPatient(MELTAZA.ELNOREN.Editors.EdElbBASE oBASE)
		{
			m_oBase					= oBASE;
			m_oStdPrograms			= new OBStdPrograms();
			m_oInputs				= new OBInputDevices();
			m_oCustPrograms			= new OBCustPrograms();

			m_oInputDeviceChoosen	= new OBInputDevice( eInputDeviceCombi.eIdcUndefined );

			PatientInitialize();
		}

		/// <summary>
		/// Sends a clone built from new items, so handlers work on a separate list; nothing is
		/// raised when there are no subscribers.
		/// </summary>
		public void OnInputsSet()
		{
			InputsSetEventArgs e = new InputsSetEventArgs();
			e.Inputs = m_oInputs.Clone();
			if(InputsSet != null) InputsSet(this, e);
		}

		public bool ShowAll
		{
			get { return(m_bShowAll); }
			// Rebuilds only on an actual change, and only while m_bRealTimeFilter is set.
			set 
			{
				if(m_bShowAll != value)
				{
					m_bShowAll = value;
					if(m_bRealTimeFilter)
					{
						SetValues();
					}
				}
			}
		}
			
		public bool OfflineMode
		{
			get { return(m_bOfflineMode); }
			set 
			{
				// Triggers no rebuild; the new mode takes effect on the next SetAllItems.
				m_bOfflineMode = value;
			}
		}

		public bool CoCoAbility
		{
			get { return(m_bCoCoAbility); }
			set 
			{
				if(value != m_bCoCoAbility)
				{
					m_bCoCoAbility = value;
					if(m_bRealTimeFilter)
					{
						SetValues();
					}
				}
			}
		}
			
		public eSignalStrength  SignalCH1
		{
			get { return(m_eSignalCH1); }
			set 
			{
				// Only the four known strengths are accepted and any other value is ignored. A
				// change rebuilds only while ShowAll is off, because the full list does not depend
				// on the signals.
				switch(value)
				{
					case eSignalStrength.essNone:
					case eSignalStrength.essOn:
					case eSignalStrength.essLow:
					case eSignalStrength.essHigh:
					{
						if( m_eSignalCH1 != value)
						{
							m_eSignalCH1 = value;                     
							if(m_bRealTimeFilter && !ShowAll)
							{
								SetValues();
							}
						}
						break;
					}
					default:
					{
						break;
					}
				}
			}
		}
			
		public eSignalStrength  SignalCH2
		{
			get { return(m_eSignalCH2); }
			set 
			{
				// Same rules as SignalCH1, applied to the second channel.
				switch(value)
				{
					case eSignalStrength.essNone:
					case eSignalStrength.essOn:
					case eSignalStrength.essLow:
					case eSignalStrength.essHigh:
					{
						if(m_eSignalCH2 != value)
						{
							m_eSignalCH2 = value;                     
							if(m_bRealTimeFilter && !ShowAll)
							{
								SetValues();
							}
						}
						break;
					}
					default:
					{
						break;
					}
				}
			}
		}

		// property to get input devices 
		public OBInputDevices Inputs
		{
			get	{	return m_oInputs;	}
		}
		// property to get standard programs 
		public OBStdPrograms StdPrograms
		{
			get	{	return m_oStdPrograms;	}
		}

		// property to get customer programs 
		public OBCustPrograms CustPrograms
		{
			get	{	return m_oCustPrograms;	}
		}

		// property to choose an input device
		public eInputDeviceCombi InputDeviceChoosen
		{
			get	{	return m_oInputDeviceChoosen.IDC;	}
			// Forwards to OBInputDevice.IDC, which ignores values outside the eight device
			// combinations, eIdcUndefined included.
			set	{	m_oInputDeviceChoosen.IDC = value; }
		}

		/// <summary>
		/// Returns an upper-case name for debug output, or an empty string for any other value.
		/// </summary>
		public string GetSignalDebugInfo( eSignalStrength eSignal )
		{
			switch(eSignal)
			{
				case eSignalStrength.essNone:	return "NONE";
				case eSignalStrength.essOn:		return "ON";
				case eSignalStrength.essLow:	return "LOW";
				case eSignalStrength.essHigh:	return "HIGH";
			}
			return "";
		}

		/// <summary>
		/// Clears all three lists and the wizard flag; every rebuild passes through here first, so
		/// no entries from an earlier pass remain.
		/// </summary>
		private void PatientInitialize()
		{
			// master initialize function
			m_oInputs.Clear();
			m_oStdPrograms.Clear();
			m_oCustPrograms.Clear();
			m_bAllowLeaveWizard										= false;
			m_oInputDeviceChoosen.IDC								= eInputDeviceCombi.eIdcUndefined ;
		}

		/// <summary>
		/// The order matters: clear, refill according to ShowAll, then raise InputsSet so listeners
		/// reload from the fresh lists. Every path returns false, including when the fill step
		/// fails.
		/// </summary>
		public bool SetValues()
		{
			// filters the program selections
			PatientInitialize();

			if(ShowAll)
			{
				SetAllItems();
			}
			else
			{
				FilterInputDeviceCombinations();
			}

			// generate event for populator to reload panel and lists
			OnInputsSet();

			return false;
		}

		// add all programs and input devices to list
		// ------------------------------------------	
		public bool SetAllItems()
		{
			if(m_bOfflineMode == false)
			{	// add all input devices 
				m_oInputs.AddInputDevice( eInputDeviceCombi.eIdc1ELE1LT );
				m_oInputs.AddInputDevice( eInputDeviceCombi.eIdc1SW1LT );
				m_oInputs.AddInputDevice( eInputDeviceCombi.eIdc1SW4ST );
				m_oInputs.AddInputDevice( eInputDeviceCombi.eIdc2ELE );
				m_oInputs.AddInputDevice( eInputDeviceCombi.eIdc2ELE1LT);
				m_oInputs.AddInputDevice( eInputDeviceCombi.eIdc2ELE1SW );
				m_oInputs.AddInputDevice( eInputDeviceCombi.eIdc2ELE4ST);
				m_oInputs.AddInputDevice( eInputDeviceCombi.eIdc2SW );
			}
			
			MELTAZA.ELNOREN.Editors.ElbIniFiles oElbIniFiles = m_oBase.IniFiles;
			if(oElbIniFiles == null) return(false);

			// add standard and customer programs
			oElbIniFiles.m_oAllPrograms.Reset();
			m_oStdPrograms.Clear();
			m_oCustPrograms.Clear();
			foreach(MELTAZA.ELNOREN.Editors.EIF_Program n in oElbIniFiles.m_oAllPrograms)
			{
				if(n.m_bIsStdProg)
				{
					// A program number outside 1..9 maps to eStdProgramUndef. AddStdProgram still
					// stores that code, because the OBStdProgram constructor does not validate,
					// and PopulatePrograms later skips it.
					eStdProgram eStdProg = OBStdProgram.ProgramCodeByNo( n.m_nStdProgramNo );
					m_oStdPrograms.AddStdProgram( eStdProg );
				}
				else
				{	// customer program found
					// Any program not flagged as standard is added as a customer program under its
					// index and name.
					m_oCustPrograms.AddCustProgram( n.m_nZbInd, n.m_csName );
				}
			}
			return true;
		}

		/// <summary>
		/// Reports the ini file object's count, or 0 when there is none, not the size of the
		/// filtered lists.
		/// </summary>
		public int ProgramCount	
		{
			get 
			{	
				if(m_oBase.IniFiles != null)
					return(m_oBase.IniFiles.Count);
				else
					return(0);
			}
		}

		/// <summary>
		/// Fills the inputs and standard programs allowed for the current CH1/CH2 strengths and
		/// CoCo setting. It returns false when no signal combination matches.
		/// </summary>
		public bool FilterInputDeviceCombinations()
		{
			// clear input devices collection
			m_oInputs.Clear();
			
			// clear program lists
			PatientInitialize();

			// filter inputs by signal values
			
			if(m_eSignalCH1 == eSignalStrength.essHigh && m_eSignalCH2 == eSignalStrength.essHigh)
			{
				// With both channels High and CoCo on, eIdc2ELE and eIdc2ELE1LT are offered with
				// programs 1, 2 and 7. With CoCo off, eIdc2ELE1SW, eIdc2ELE4ST and eIdc2ELE1LT are
				// offered with programs 3, 4, 5, 6 and 8.
				if(CoCoAbility == true)
				{	// CoCo = on
					m_oInputs.AddInputDevice( eInputDeviceCombi.eIdc2ELE);
					m_oStdPrograms.AddStdProgram( eStdProgram.eStdProgram1 );
					m_oStdPrograms.AddStdProgram( eStdProgram.eStdProgram2 );
					m_oInputs.AddInputDevice( eInputDeviceCombi.eIdc2ELE1LT);
					m_oStdPrograms.AddStdProgram( eStdProgram.eStdProgram7 );
				}
				else
				{	// CoCo = off
					m_oInputs.AddInputDevice( eInputDeviceCombi.eIdc2ELE1SW);
					m_oStdPrograms.AddStdProgram( eStdProgram.eStdProgram3 );
					m_oStdPrograms.AddStdProgram( eStdProgram.eStdProgram4 ); 
					
					m_oInputs.AddInputDevice( eInputDeviceCombi.eIdc2ELE4ST);
					m_oStdPrograms.AddStdProgram( eStdProgram.eStdProgram5 );
					m_oInputs.AddInputDevice( eInputDeviceCombi.eIdc2ELE1LT);        
					m_oStdPrograms.AddStdProgram( eStdProgram.eStdProgram6 );
					m_oStdPrograms.AddStdProgram( eStdProgram.eStdProgram8 );
				}  
			}
			else if((m_eSignalCH1 == eSignalStrength.essHigh) && ((m_eSignalCH2 == eSignalStrength.essOn) || (m_eSignalCH2 == eSignalStrength.essLow)) || 
					(((m_eSignalCH1 == eSignalStrength.essOn) || (m_eSignalCH1 == eSignalStrength.essLow)) && (m_eSignalCH2 == eSignalStrength.essHigh)) || 
					(((m_eSignalCH1 == eSignalStrength.essOn) || (m_eSignalCH1 == eSignalStrength.essLow)) && ((m_eSignalCH2 == eSignalStrength.essOn) || (m_eSignalCH2 == eSignalStrength.essLow))))
			{
				// This branch is reached when each channel is High, On or Low but not both High;
				// && binds tighter than ||, so the three clauses are alternatives. For example,
				// CH1 High and CH2 Low offer only eIdc2ELE1LT, with program 7 when CoCo is on and
				// 8 otherwise.
				m_oInputs.AddInputDevice( eInputDeviceCombi.eIdc2ELE1LT);        
				if(CoCoAbility == true)
				{
					m_oStdPrograms.AddStdProgram( eStdProgram.eStdProgram7 );
				}
				else
				{
					m_oStdPrograms.AddStdProgram( eStdProgram.eStdProgram8 );
				}
			}
			else if(m_eSignalCH1 == eSignalStrength.essNone && m_eSignalCH2 == eSignalStrength.essNone)
			{
				// With both channels None, CoCo on leaves the lists empty but the method still
				// returns true. CoCo off offers three switch-based combinations with programs 3,
				// 4, 5 and 8.
				if(CoCoAbility == false)
				{
					m_oInputs.AddInputDevice( eInputDeviceCombi.eIdc2SW);         
					m_oStdPrograms.AddStdProgram( eStdProgram.eStdProgram3 );
					m_oStdPrograms.AddStdProgram( eStdProgram.eStdProgram4 ); 
					
					m_oInputs.AddInputDevice( eInputDeviceCombi.eIdc1SW1LT);         
					m_oStdPrograms.AddStdProgram( eStdProgram.eStdProgram5 );
					
					m_oInputs.AddInputDevice( eInputDeviceCombi.eIdc1SW4ST);
					m_oStdPrograms.AddStdProgram( eStdProgram.eStdProgram8 );
				}
			}
			else if((m_eSignalCH1 == eSignalStrength.essHigh && m_eSignalCH2 == eSignalStrength.essNone) || 
				(((m_eSignalCH1 == eSignalStrength.essOn) || (m_eSignalCH1 == eSignalStrength.essLow)) && m_eSignalCH2 == eSignalStrength.essNone ) || 
				(m_eSignalCH1 == eSignalStrength.essNone && ((m_eSignalCH2 == eSignalStrength.essHigh) || (m_eSignalCH2 == eSignalStrength.essLow) || (m_eSignalCH2 == eSignalStrength.essOn))) )
			{
				// Exactly one channel is None and the other is High, On or Low, for example CH1
				// Low and CH2 None. Only with CoCo off is eIdc1ELE1LT offered, with program 9.
				if(CoCoAbility == false)
				{
					m_oInputs.AddInputDevice( eInputDeviceCombi.eIdc1ELE1LT);
					m_oStdPrograms.AddStdProgram( eStdProgram.eStdProgram9 );
				}
			}
			else
			{	// should never happen because signal inequalities covered
				return false;
			}

			return true;
		}
		

	} // class OBElbPatient

	#endregion OBElbPatient
	
	#region OBInputDevice class and class container definition

	// Input Device class

	public class OBInputDevice
	{
		private eInputDeviceCombi		m_eIDC;

		public OBInputDevice( eInputDeviceCombi eIDC )
		{
			// Goes through the validating setter, so an unlisted value leaves m_eIDC at the enum
			// default.
			IDC = eIDC;
		}

		public OBInputDevice Clone()
		{
			return new OBInputDevice( IDC );
		}

		public eInputDeviceCombi IDC
		{
			get	{	return m_eIDC;	}
			set	
			{
				// Values outside the eight combinations, such as eIdcUndefined, leave the current
				// value unchanged.
				switch(value)
				{
					// check for legal values
					case eInputDeviceCombi.eIdc2ELE:
					case eInputDeviceCombi.eIdc2ELE1SW:
					case eInputDeviceCombi.eIdc2ELE4ST:
					case eInputDeviceCombi.eIdc2ELE1LT:
					case eInputDeviceCombi.eIdc2SW:
					case eInputDeviceCombi.eIdc1SW4ST:
					case eInputDeviceCombi.eIdc1SW1LT:
					case eInputDeviceCombi.eIdc1ELE1LT:
					{
						m_eIDC = value;
						break;
					}
					default:
					{
						return;					// nothing for undefined values or nof found yet...
					}
				}
			}
		}
		
		/// <summary>
		/// English description of the combination; empty for a value not listed.
		/// </summary>
		public string Text
		{
			get
			{
				switch(m_eIDC)
				{
					case eInputDeviceCombi.eIdc2ELE:	return "2 electrodes";
					case eInputDeviceCombi.eIdc2ELE1SW:	return "2 electrodes and 1 swith";
					case eInputDeviceCombi.eIdc2ELE4ST: return "2 electrodes and 1 four-step-transducer";
					case eInputDeviceCombi.eIdc2ELE1LT: return "2 electrodes and 1 linear transducer";
					case eInputDeviceCombi.eIdc2SW:		return "2 switches";
					case eInputDeviceCombi.eIdc1SW4ST:	return "1 switch and one four-step-transducer";
					case eInputDeviceCombi.eIdc1SW1LT:	return "1 switch and 1 linear transducer";
					case eInputDeviceCombi.eIdc1ELE1LT:	return "1 electrode and 1 linear transducer";
				}
				return "";
			}
		}
	  
	}

	// Input Device class  container
	public class OBInputDevices : System.Collections.IEnumerable, System.Collections.IEnumerator
	{ 
		/// <summary>
		/// Same self-enumerating ArrayList wrapper as OBCustPrograms, holding OBInputDevice items;
		/// every loop over one instance shares its single cursor.
		/// </summary>
		System.Collections.ArrayList m_aData;
		int m_nPosition = -1;

		public OBInputDevices ()
		{
			m_aData = new System.Collections.ArrayList();
			InitializeAll();
		}

		void InitializeAll()
		{
			// Initializes all data to the undefined status
			m_aData.Clear();
			m_nPosition = -1;
		}

		/// <summary>
		/// Walks this instance, moving the shared cursor, and rebuilds each device from its IDC, so
		/// the copy shares no item objects.
		/// </summary>
		public OBInputDevices Clone()
		{
			OBInputDevices obDeviceCopy = new OBInputDevices();
			foreach (OBInputDevice n in this)
			{
				obDeviceCopy.AddInputDevice( n.IDC );
			}
			return obDeviceCopy;
		}
	
		// implementation for IEnumerable
		public System.Collections.IEnumerator GetEnumerator()
		{
			// Resets before returning this, so each loop starts at the first item even after an
			// earlier loop stopped early.
			Reset();
			return this;
		}
	
		// implementation for IEnumerator
		public void Reset()
		{
			m_nPosition = -1;
		}
	
		/// <summary>
		/// At the end the cursor resets to -1, so the list can be walked again.
		/// </summary>
		public bool MoveNext()
		{ 
			if (++m_nPosition < m_aData.Count)
			{
				return true;
			}
			else
			{
				Reset();
				return false;
			}
		}
		public object Current
		{
			get
			{
				// Gives null when the cursor is outside the list.
				if (m_nPosition >= 0 && m_nPosition < m_aData.Count)
				{
					return m_aData[ m_nPosition ];
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Appends without checking for duplicates.
		/// </summary>
		public void AddInputDevice(eInputDeviceCombi eIDC)
		{
			OBInputDevice n = new OBInputDevice(eIDC);
			// add input device
			m_aData.Add( n );
		}
	
		public void Clear()
		{
			InitializeAll();
		}
	}

	#endregion

	#region OBStdProgram class and class container definition

	// program entry class
	// -------------------
	public class OBStdProgram
	{
		private eStdProgram			m_eStdProg;

		/// <summary>
		/// Stores the code without the check done in the StdProg setter, so eStdProgramUndef can be
		/// held, and ProgramNo then returns -1.
		/// </summary>
		public OBStdProgram( eStdProgram eStdProg )
		{
			m_eStdProg = eStdProg;
		}

		public OBStdProgram Clone()
		{
			return new OBStdProgram( m_eStdProg );
		}

		public eStdProgram StdProg
		{
			get	{	return m_eStdProg;	}
			// Only the nine program codes are accepted; any other value keeps the current one.
			set	
			{
				switch(value)
				{	// cross verification of input device and program 
					case eStdProgram.eStdProgram1:	// 2ELE with prop control
					case eStdProgram.eStdProgram2:	// 2ELE with prop control
					case eStdProgram.eStdProgram3:	// 2ELE or SW2 without prop control
					case eStdProgram.eStdProgram4:	// 2ELE or SW2 without prop control
					case eStdProgram.eStdProgram5:	// 2ELE+4ST or SW1+4ST without prop control
					case eStdProgram.eStdProgram6:	// 2ELE+LT without prop control
					case eStdProgram.eStdProgram7:	// 2ELE+LT with prop control
					case eStdProgram.eStdProgram8:	// 2ELE+LT or SW1+LT without prop control
					case eStdProgram.eStdProgram9:	// 1ELE+LT without prop control
					{
						m_eStdProg = value;
						break;
					}
					default:
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// English description of the program; empty for any other code.
		/// </summary>
		public string Text
		{
			get
			{
				switch(m_eStdProg)
				{
					case eStdProgram.eStdProgram1:	return "program 1: Control and Switch-over with 2 Electrodes";
					case eStdProgram.eStdProgram2:	return "program 2: Control and Switch-over with 2 Electrodes";
					case eStdProgram.eStdProgram3:	return "program 3: Control with Electrodes and Switch-over with a Switch";
					case eStdProgram.eStdProgram4:	return "program 4: 2 Electrodes and 1 Switch or 2 Switches";
					case eStdProgram.eStdProgram5:	return "program 5: 2 Electrodes and 1 4-Step Transducer or 1 Switch and 1 4-Step Transducer";
					case eStdProgram.eStdProgram6:	return "program 6: Control with Linear-Transducer and 2 Electrodes and Switch-over between hand component and Wrist Rotator with 4-Channel-Control";
					case eStdProgram.eStdProgram7:	return "program 7: Control with Linear Transducer and 2 Electrodes and Switch-over between hand component and Wrist Rotator with co-contraction";
					case eStdProgram.eStdProgram8:	return "program 8: 2 Electrodes and 1 Linear Transducer or 1 Switch and 1 Linear Transducer";
					case eStdProgram.eStdProgram9:	return "program 9: Control with Linear Transducer and 1 Electrode";
				}
				return "";
			}
		}

		/// <summary>
		/// 1 to 9 for a valid code, -1 otherwise.
		/// </summary>
		public int ProgramNo
		{
			get	{	return GetProgramNoByCode(m_eStdProg);	}
		}

		/// <summary>
		/// Inverse of GetProgramNoByCode for 1..9, so 7 gives eStdProgram7; any other number gives
		/// eStdProgramUndef.
		/// </summary>
		public static eStdProgram ProgramCodeByNo( int nProgramNo )
		{
			switch(nProgramNo)
			{
				case 1:		return eStdProgram.eStdProgram1;
				case 2:		return eStdProgram.eStdProgram2;
				case 3:		return eStdProgram.eStdProgram3;
				case 4:		return eStdProgram.eStdProgram4;
				case 5:		return eStdProgram.eStdProgram5;
				case 6:		return eStdProgram.eStdProgram6;
				case 7:		return eStdProgram.eStdProgram7;
				case 8:		return eStdProgram.eStdProgram8; 
				case 9:		return eStdProgram.eStdProgram9;
				default:	return eStdProgram.eStdProgramUndef;
			}
		}

		public static int GetProgramNoByCode(eStdProgram eStdProgCode)
		{
			switch(eStdProgCode)
			{
				case eStdProgram.eStdProgram1:	return 1;
				case eStdProgram.eStdProgram2:	return 2;
				case eStdProgram.eStdProgram3:	return 3;
				case eStdProgram.eStdProgram4:	return 4;
				case eStdProgram.eStdProgram5:	return 5;
				case eStdProgram.eStdProgram6:	return 6;
				case eStdProgram.eStdProgram7:	return 7;
				case eStdProgram.eStdProgram8:	return 8;
				case eStdProgram.eStdProgram9:	return 9;
				default:						return -1;
			}
		}


	}

	// program container class
	// -----------------------
	public class OBStdPrograms : System.Collections.IEnumerable, System.Collections.IEnumerator
	{ 
		/// <summary>
		/// Self-enumerating list of OBStdProgram in insertion order, with the same shared cursor as
		/// the other containers; this order sets the order of rows in PopulatePrograms.
		/// </summary>
		System.Collections.ArrayList m_aData;
		int m_nPosition = -1;

		public OBStdPrograms ()
		{
			m_aData = new System.Collections.ArrayList();
			InitializeAll();
		}

		void InitializeAll()
		{
			// Initializes all data to the undefined status
			m_aData.Clear();
			m_nPosition = -1;
		}

		/// <summary>
		/// Copies each entry through StdProg and AddStdProgram, keeping the order.
		/// </summary>
		public OBStdPrograms Clone()
		{
			OBStdPrograms obDeviceCopy = new OBStdPrograms();
			foreach (OBStdProgram n in this)
			{
				obDeviceCopy.AddStdProgram( n.StdProg );
			}
			return obDeviceCopy;
		}
	
		// implementation for IEnumerable
		public System.Collections.IEnumerator GetEnumerator()
		{
			// Resets so every loop starts from the first program.
			Reset();
			return this;
		}
	
		// implementation for IEnumerator
		public void Reset()
		{
			m_nPosition = -1;
		}
	
		/// <summary>
		/// Resets the cursor when passing the end; with an empty list the first call already
		/// returns false.
		/// </summary>
		public bool MoveNext()
		{ 
			if (++m_nPosition < m_aData.Count)
			{
				return true;
			}
			else
			{
				Reset();
				return false;
			}
		}
		public object Current
		{
			get
			{
				if (m_nPosition >= 0 && m_nPosition < m_aData.Count)
				{
					return m_aData[ m_nPosition ];
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// No duplicate check; a code added twice is listed twice.
		/// </summary>
		public void	AddStdProgram( eStdProgram eStdProg )
		{
			OBStdProgram n = new OBStdProgram( eStdProg );
			// add program
			m_aData.Add( n );
		}
	
		public void Clear()
		{
			InitializeAll();
		}
	}

	#endregion
}
