/*
 * Wraps a native registration and licensing DLL through P/Invoke and exposes its settings, licence
 * checks, user data and per-product lists as .NET properties and methods. The constructor probes
 * the DLL once, and most members first read DLLloaded, returning an empty or default value when it
 * is false. String results come back in StringBuilder buffers whose capacity is set before the
 * call. Nonzero status codes go to ShowError, which raises OnErrorEvent and, when the instance was
 * built to throw, raises the OBRegistrationException subclass chosen by GetException. The
 * licence-check and validation methods instead map the raw code onto enum results.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace MELTAZA.Vienna.Registration
{
	/// <summary>
	/// Summary description for WOBR6RUNT.
	/// </summary>
	public class WOBR6RUNT 
	{
		//expiry flags set in DLL
		public const byte OB_EXPIRYFLAG_QUITONEXPIRY = 0;
		/// <summary>
		/// ExpiryFlag compares the DLL's flag against this value; only an exact match gives warn,
		/// and every other value gives quit.
		/// </summary>
		public const byte OB_EXPIRYFLAG_WARNONEXPIRY = 1;

		//string lengths
		public const int MIN_USERDATA_STRLEN = 2048;
		public const int MIN_ERROR_STRINGLEN = 2048;
		/// <summary>
		/// Used as the buffer capacity for the GetAppName probe in DLLinitialize, ApplicationName,
		/// AL_AppName and the ExpiryDate text.
		/// </summary>
		public const int MIN_APPNAME_STRLEN  =  256;
		/// <summary>
		/// Shared as the capacity for ApplicationCode, ProductCode and LicenseKey, so all three
		/// results must fit in this many characters.
		/// </summary>
		public const int MIN_APPCODE_STRLEN  =  128;
		/// <summary>
		/// Caps both the buffer and the input copied into it in TestInternalFunc, which keeps the
		/// input to OB_MIN_TEST_STRING - 1 characters at most.
		/// </summary>
		public const int OB_MIN_TEST_STRING  = 1024;

		/// <summary>
		/// These sizes become StringBuilder capacities for fixed-length DLL results: user code for
		/// UserCode and AL_UserCode, product code for UnfinishedRegistration and the ALVH
		/// product-code calls, licence key for the ALVH licence-key calls, date for AL_ExpiryDate.
		/// </summary>
		public const int OB_UC_STRLEN  = 9;  // User code
		public const int OB_PC_STRLEN  = 18; // Product code
		public const int OB_LC_STRLEN  = 36; // License key
		public const int OB_DATE_STRLEN= 11; // Date

		// Constants for passing OBTEST_IDTYPE to DLL-function Test()
		public const int OBTEST_PREII_LIST					=  5;
		public const int OBTEST_RUNNINGAPP_LIST				= 45;
		/// <summary>
		/// Capacity of the buffer that ALVH_GetVersion hands to the DLL.
		/// </summary>
		public const int OB_VERSION_STRLEN = 12;//OB_MAXMINORVERSIONSTRLEN
		
		/// <summary>
		/// Key names passed to the DLL's user-data store by the ud... properties; renaming one
		/// makes it read or write a different entry.
		/// </summary>
		private string udKEY_CompanyName		= "CompanyName";
		private string udKEY_Address			= "Address";
		private string udKEY_City				= "City";
		private string udKEY_ZIP				= "PostcodeZIP";
		private string udKEY_CountryCode		= "CountryCode";
		private string udKEY_Attention			= "Attention";
		private string udKEY_StateCounty		= "StateCounty";
		private string udKEY_Telephone			= "Telephone";
		private string udKEY_Fax				= "Fax";
		private string udKEY_EMail				= "eMail";
		private string udKEY_CustomerNo			= "OBcustomerNo";
		/// <summary>
		/// Chosen once by the constructor; when true, ShowError and DLLloaded throw after notifying
		/// listeners instead of only notifying.
		/// </summary>
		private bool m_bThrowExceptionOnDllError = false;
		/// <summary>
		/// Set only by DLLinitialize and never reset, so the result of the constructor's probe
		/// holds for the object's lifetime.
		/// </summary>
		private bool m_bDLLLoaded				 = false;

		/// <summary>
		/// Every import takes narrow strings (LPStr) and returns an int status that the wrappers
		/// treat as success only when it is zero. For string outputs the marshaller sizes the
		/// native buffer from the StringBuilder's capacity, so callers must allocate enough room
		/// first.
		/// </summary>
		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int SetLogfile ([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]StringBuilder szBuffer);

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int GetErrorString ( int lValue, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)]StringBuilder szBuffer );

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int Test( int lValue, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szValue);

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int SetPath( [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szBuffer);

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int GetUserDataValue ( [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szKey, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)]StringBuilder szValue );

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int SetUserDataValue([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)]StringBuilder szKey, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)]StringBuilder szValue);

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int GetUserCode([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szBuffer );

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int SetVersion([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szBuffer );

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int SetPCversion([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szBuffer );

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int SetEditions( [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szBuffer );

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int SetAppName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szBuffer );

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int GetAppName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)]StringBuilder szBuffer );


		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int GetProductCode([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)]StringBuilder szBuffer );

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int GetLicenseKey([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)]StringBuilder szBuffer );


		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int SetAppCode([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szBuffer );

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int GetAppCode([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)]StringBuilder szBuffer );

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int SetProductID(int lValue);

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int CheckLicense();

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int GetCurrentEdition( ref int nValue);

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int SetLanguage( [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szBuffer );

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int HasExpiryData(ref int nValue);

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int GetProductID ([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)]StringBuilder szBuffer, ref int nValue );

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int GetExpiryDate([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)]StringBuilder szBuffer );
		
		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int GetExpiryFlag(ref int nValue);

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int GetUnfinishedRegistration( [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)]StringBuilder szBuffer );


		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int SaveProductCode([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szBuffer );

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int SendRegistration2Printer();

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int SendRegistration2Clipboard();

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int SendRegistrationByEmail();

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int PreviewRegistration();
	

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll")]
		public static extern int ValidateRegistration([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szBuffer );

		/// <summary>
		/// EntryPoint keeps the exported DLL name while the MyDll prefix leaves the plain names
		/// AL_... and ALVH_... free for the public wrapper methods below.
		/// </summary>
		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll", EntryPoint="AL_GetCount")]
		public static extern int MyDllAL_GetCount( ref int nValue );

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll", EntryPoint="AL_ProductID")]
		public static extern int MyDllAL_ProductID( int nZbInd, ref int nProductID );

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll", EntryPoint="AL_AppName")]
		public static extern int MyDllAL_AppName ( int nProductID, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szAppName );

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll", EntryPoint="AL_UserCode")]
		public static extern int MyDllAL_UserCode ( int nProductID, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szUserCode );

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll", EntryPoint="AL_ExpiryDate")]
		public static extern int MyDllAL_ExpiryDate ( int nProductID, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szExpiryDate );

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll", EntryPoint="AL_VoluntaryReg")]
		public static extern int MyDllAL_VoluntaryReg(int nProductID, ref int nValue);

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll", EntryPoint="AL_ExpiryFlags")]
		public static extern int MyDllAL_ExpiryFlags( int nProductID, ref int nValue );
		
		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll", EntryPoint="AL_IsCurrentEdition")]
		public static extern int MyDllAL_IsCurrentEdition ( int nProductID, ref int nValue );
		
		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll", EntryPoint="ALVH_GetCount")]
		public static extern int MyDllALVH_GetCount( int nProductID, ref int nValue );

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll", EntryPoint="ALVH_GetVersion")]
		public static extern int MyDllALVH_GetVersion( int nProductID, int nZbInd, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szVersion );
		
		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll", EntryPoint="ALVH_GetLicenseKey")]
		public static extern int MyDllALVH_GetLicenseKey( int nProductID, int nZbInd, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szLicenseKey );

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll", EntryPoint="ALVH_GetLicenseKeyEx")]
		public static extern int MyDllALVH_GetLicenseKeyEx( int nProductID, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szVersion,  [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szLicenseKey );

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll", EntryPoint="ALVH_GetProductCode")]
		public static extern int MyDllALVH_GetProductCode(int nProductID, int nZbInd, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szProductCode);

		[global::System.Runtime.InteropServices.DllImport("OBR6RUNT.dll", EntryPoint="ALVH_GetProductCodeEx")]
		public static extern int MyDllALVH_GetProductCodeEx(int nProductID, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szVersion, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] StringBuilder szProductCode);

		/// <summary>
		/// Listeners receive the status code widened to long together with the DLL's text for it,
		/// or -1 with a fixed message when the DLL is missing.
		/// </summary>
		public delegate void OnError( long lErrCode, string strErrString);
		/// <summary>
		/// Backing delegate for OnErrorEvent; it stays null until a handler is added, which is why
		/// every raise checks it first.
		/// </summary>
		private event OnError m_OnError;

		/// <summary>
		/// Custom accessors take a lock on the instance so that adding and removing handlers from
		/// several threads do not lose each other's changes.
		/// </summary>
		public event OnError OnErrorEvent
		{
			add
			{ 
				lock(this)
				{
					m_OnError += value;
				}
			}
			remove
			{ 
				lock(this)
				{
					m_OnError -= value;
				}
			}
		}

		/// <summary>
		/// Every read while the DLL is missing notifies listeners and may throw, so each guarded
		/// member reports the missing DLL on every call. With throwing enabled, callers get an
		/// exception rather than the member's default value.
		/// </summary>
		public bool DLLloaded
		{
			get { 
				if(!m_bDLLLoaded)
				{
					if(m_OnError != null)
						m_OnError(-1, "ERROR: Couldn't load the OBR6RUNT.dll");
					if(m_bThrowExceptionOnDllError)
						throw new OBRegistrationException(-1,"Could not load OBR6Runt.dll");
				}
				return m_bDLLLoaded; 
			}
		}

		/// <summary>
		/// Probes the DLL with throwing disabled, so a missing DLL only shows up later through
		/// DLLloaded.
		/// </summary>
		public WOBR6RUNT()
		{
			DLLinitialize();
		}

		/// <summary>
		/// The flag must be stored before DLLinitialize runs so later calls see the chosen error
		/// mode.
		/// </summary>
		public WOBR6RUNT( bool bThrowExceptionOnDllErrors) 
		{
			m_bThrowExceptionOnDllError = bThrowExceptionOnDllErrors;
			DLLinitialize();
		}

		/// <summary>
		/// Checks whether the DLL can be called by making one harmless call. If the DLL or entry
		/// point cannot be found, P/Invoke throws and the catch leaves m_bDLLLoaded false. The
		/// call's status code is ignored; only reaching the DLL counts.
		/// </summary>
		private void DLLinitialize()
		{
			StringBuilder sb = new StringBuilder(MIN_APPNAME_STRLEN);
			// Starts the buffer as an empty C string before the DLL fills it.
			sb.Insert(0, '\x0');
			try
			{
				GetAppName(sb);
				m_bDLLLoaded	=	true;
			}
			catch(Exception) {}
		}

		/// <summary>
		/// Asks the DLL for the text of a status code through a 2048-character buffer. Its own
		/// return code is not checked, so an unknown code just yields whatever the buffer holds.
		/// </summary>
		public string ErrorString( int lErrCode ) 
		{ 
			StringBuilder szBuffer = new StringBuilder(2048);
			szBuffer.Insert(0, "");
			GetErrorString(lErrCode,szBuffer);
			return (szBuffer.ToString());
		}


		/// <summary>
		/// Picks the exception subclass by exact status code, attaching the DLL's message for it.
		/// Four codes have their own types; any other code, including unknown ones, gets the base
		/// OBRegistrationException.
		/// </summary>
		public OBRegistrationException GetException( int errorCode )
		{
			OBRegistrationException ex = null;
			switch( errorCode )
			{
				case -2147483597:
					ex = new OBRegistrationLicenceFailedWrongLicenceCodeException(errorCode, ErrorString(errorCode));
					break;
				case -2146434880:
					ex = new OBRegistrationLicenceExpiredException(errorCode, ErrorString(errorCode));
					break;
				case -2146434975:
					ex = new OBRegistrationLicenceInvalidProductCodeException(errorCode, ErrorString(errorCode));
					break;
				case -2146434538:
					ex = new OBRegistrationProductNotRegisteredException(errorCode, ErrorString(errorCode));
					break;
				default:
					ex = new OBRegistrationException(errorCode, ErrorString(errorCode));
					break;
			}
			return ex;
		}
		
		/// <summary>
		/// Reinterprets an unsigned status as int so both overloads share one reporting path.
		/// </summary>
		private void ShowError( uint lErrCode )
		{
			int errCode = (int)lErrCode;
			ShowError(errCode);
		}

		/// <summary>
		/// Zero means success and does nothing. For any other code, listeners are told first and
		/// the exception comes second, so handlers still see the error when the call then throws.
		/// </summary>
		private void ShowError( int lErrCode )
		{
			if ( lErrCode != 0 ) 
			{
				if(m_OnError != null)
					m_OnError(lErrCode, ErrorString(lErrCode) );
				if(m_bThrowExceptionOnDllError)
				{
					throw this.GetException(lErrCode);
				}
			}
		}

		////////////////////////
		// SETTER and GETTER  //
		////////////////////////
		public string Version
		{
			// Like the other setters, it silently does nothing without the DLL. A null value
			// throws before the DLL is called, because value.Substring needs an instance.
			set
			{
				if(!DLLloaded)
					return;

				StringBuilder szBuffer = new StringBuilder();
				// Substring over the full length copies the whole value, so unlike the user-data
				// setters there is no truncation here.
				szBuffer.Insert( 0, value.Substring(0, value.Length ) );
				ShowError( SetVersion( szBuffer ) );
			}
		}
		
		public string PCversion
		{
			set
			{
				if(!DLLloaded)
					return;

				StringBuilder szBuffer = new StringBuilder();
				szBuffer.Insert( 0, value.Substring(0, value.Length ) );
				ShowError( SetPCversion( szBuffer ) );
			}
		}

		/// <summary>
		/// The 9-character capacity is the only room the DLL gets for the user code. On a failed
		/// call the buffer may still hold only the leading NUL, so callers get an empty or partial
		/// string unless throwing is enabled.
		/// </summary>
		public string UserCode
		{
			get
			{
				if(!DLLloaded)
					return "";

				StringBuilder szBuffer = new StringBuilder(OB_UC_STRLEN);
				szBuffer.Insert( 0, '\x0' );
				ShowError( GetUserCode( szBuffer ));
				return (szBuffer.ToString());
			}
		}
		public string Editions
		{
			set
			{
				if(!DLLloaded)
					return;

				StringBuilder szBuffer = new StringBuilder( );
				szBuffer.Insert( 0, value.Substring(0, value.Length ) );
				ShowError( SetEditions( szBuffer ));
			}
		}
		public string Language
		{
			set 
			{
				if(!DLLloaded)
					return;

				StringBuilder szBuffer = new StringBuilder();
				szBuffer.Insert( 0, value.Substring(0, value.Length ) );
				ShowError( SetLanguage( szBuffer ) );
			}
		}
		/// <summary>
		/// Getter and setter go through the DLL each time; nothing is cached in this class.
		/// </summary>
		public string ApplicationName 
		{
			get 
			{ 
				if(!DLLloaded)
					return "";

				StringBuilder szBuffer = new StringBuilder(MIN_APPNAME_STRLEN);
				szBuffer.Insert( 0, '\x0' );
				ShowError( GetAppName( szBuffer ));
				return( szBuffer.ToString()); 
			}
			set 
			{ 
				if(!DLLloaded)
					return;

				StringBuilder szBuffer = new StringBuilder();
				szBuffer.Insert( 0, value.Substring(0, value.Length ) );
				ShowError( SetAppName( szBuffer ));
			}
		}
		public string ApplicationCode 
		{
			get 
			{ 
				if(!DLLloaded)
					return "";

				StringBuilder szBuffer = new StringBuilder(MIN_APPCODE_STRLEN);
				szBuffer.Insert( 0, '\x0' );
				ShowError( GetAppCode( szBuffer ));
				return( szBuffer.ToString()); 
			}
			set 
			{ 
				if(!DLLloaded)
					return;

				StringBuilder szBuffer = new StringBuilder();
				szBuffer.Insert( 0, value.Substring(0, value.Length ) );
				ShowError( SetAppCode( szBuffer ) );
			}
		}
		/// <summary>
		/// Uses the application-code capacity, so product codes longer than MIN_APPCODE_STRLEN
		/// characters cannot be returned.
		/// </summary>
		public string ProductCode 
		{
			get 
			{ 
				if(!DLLloaded)
					return "";

				StringBuilder szBuffer = new StringBuilder(MIN_APPCODE_STRLEN);
				szBuffer.Insert( 0, '\x0' );
				ShowError( GetProductCode( szBuffer ));
				return( szBuffer.ToString()); 
			}
		}
		public string LicenseKey 
		{
			get 
			{ 
				if(!DLLloaded)
					return "";

				StringBuilder szBuffer = new StringBuilder(MIN_APPCODE_STRLEN);
				szBuffer.Insert( 0, '\x0' );
				ShowError( GetLicenseKey( szBuffer ));
				return( szBuffer.ToString()); 
			}
		}
		/// <summary>
		/// Write-only; without the DLL the value is dropped without any status being reported.
		/// </summary>
		public int ProductID
		{
			set 
			{ 
				if(DLLloaded)
					ShowError( SetProductID ( value ));
			}
		}
		/// <summary>
		/// Returns 0 both when the DLL is missing and when the call fails without throwing, so 0
		/// does not prove an edition was read.
		/// </summary>
		public int CurrentEdition
		{
			get 
			{
				if(!DLLloaded)
					return 0;

				int Value		= 0;
				ShowError( GetCurrentEdition( ref Value ) );
				return Value;
			}
		}
		/// <summary>
		/// Reads the expiry date as dot-separated text and builds a DateTime from it; without the
		/// DLL it returns a fixed fallback date.
		/// </summary>
		public DateTime ExpiryDate 
		{
			get 
			{ 
				// Convert.ToDateTime parses this text with the current culture's date rules.
				if(!DLLloaded)
					return Convert.ToDateTime("1.1.1900");

				StringBuilder szBuffer = new StringBuilder( MIN_APPNAME_STRLEN );
				szBuffer.Insert( 0, '\x0' );
				ShowError( GetExpiryDate( szBuffer ) );
				String strExpDate = szBuffer.ToString();

				// The first field becomes the year, the second the month and the third the day.
				// The text therefore needs at least three integer fields in that order, or
				// Convert.ToInt32 or the DateTime constructor throws.
				string[]	sArr    = strExpDate.Split('.');
				DateTime	expDATA = new DateTime(Convert.ToInt32(sArr[0]),Convert.ToInt32(sArr[1]),Convert.ToInt32(sArr[2]));
				
				return expDATA; 
			}
		}
		public eOBexpiryFlag ExpiryFlag 
		{
			get 
			{ 
				if(!DLLloaded)
					return eOBexpiryFlag.eObefQuitOnExpiry;

				// Defaulting to quit means a missing DLL, a failed call that does not throw, or an
				// unrecognised flag all end up as eObefQuitOnExpiry.
				eOBexpiryFlag ef = eOBexpiryFlag.eObefQuitOnExpiry;
				int Value		= 0;
				int CallResult	= 0;

				CallResult = GetExpiryFlag( ref Value);
				ShowError( CallResult );

				if ( Value == (int)OB_EXPIRYFLAG_WARNONEXPIRY )
				{
					ef = eOBexpiryFlag.eObefWarnOnExpiry;
				}
				
				return ef;
			}
		}
		/// <summary>
		/// Bypasses ShowError, so a failing call raises no event and no exception and simply reads
		/// as false.
		/// </summary>
		public bool ExpiryData 
		{
			get 
			{ 
				if(!DLLloaded)
					return false;

				int Value		= 0;
				int CallResult	= 0;
				
				CallResult = HasExpiryData( ref Value);
				// True needs both a successful call and a flag of exactly 1; any other value, such
				// as 2, gives false.
				if(	CallResult == 0 &&
					Value == 1)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		/// <summary>
		/// Returns the DLL's pending registration text in a product-code sized buffer, so at most
		/// OB_PC_STRLEN characters fit.
		/// </summary>
		public string UnfinishedRegistration 
		{
			get 
			{ 
				if(!DLLloaded)
					return "";

				StringBuilder szBuffer = new StringBuilder( OB_PC_STRLEN );
				szBuffer.Insert( 0, '\x0' );
				ShowError( GetUnfinishedRegistration( szBuffer ));
				return( szBuffer.ToString()); 
			}
		}
		/// <summary>
		/// Count reported by the DLL for its AL_ list; 0 without the DLL or when the call fails
		/// without throwing.
		/// </summary>
		public int AL_GetCount
		{
			get 
			{
				if(!DLLloaded)
					return 0;
				int Value		=	0;
				ShowError( MyDllAL_GetCount ( ref Value ) );
				return Value;
			}
		}
		
		/// <summary>
		/// Each ud... property reads and writes one named entry in the DLL's user-data store
		/// through udGetUserDataValue and udSetUserDataValue, keyed by the matching udKEY_ field.
		/// </summary>
		public string udCompanyName
		{  
			get { 
				if(!DLLloaded)
					return "";

				return udGetUserDataValue(udKEY_CompanyName); 
			}
			set 
			{ 
				if(DLLloaded)
					udSetUserDataValue(udKEY_CompanyName, value); 
			}
		}
		public string udAddress
		{  
			get { 
				if(!DLLloaded)
					return "";

				return udGetUserDataValue(udKEY_Address); 
			}
			set 
			{ 
				if(DLLloaded)
					udSetUserDataValue(udKEY_Address, value); 
			}
		}
		public string udCity
		{  
			get { 
				if(!DLLloaded)
					return "";

				return udGetUserDataValue(udKEY_City); 
			}
			set 
			{ 
				if(DLLloaded)
					udSetUserDataValue(udKEY_City, value); 
			}
		}
		public string udZIP
		{  
			get { 
				if(!DLLloaded)
					return "";

				return udGetUserDataValue(udKEY_ZIP); 
			}
			set 
			{ 
				if(DLLloaded)
					udSetUserDataValue(udKEY_ZIP, value); 
			}
		}
		public string udCountryCode
		{  
			get { 
				if(!DLLloaded)
					return "";

				return udGetUserDataValue(udKEY_CountryCode); 
			}
			set 
			{ 
				if(DLLloaded)
					udSetUserDataValue(udKEY_CountryCode, value); 
			}
		}
		public string udAttention
		{  
			get { 
				if(!DLLloaded)
					return "";

				return udGetUserDataValue(udKEY_Attention); 
			}
			set 
			{ 
				if(DLLloaded)
					udSetUserDataValue(udKEY_Attention, value); 
			}
		}
		public string udStateCounty
		{  
			get { 
				if(!DLLloaded)
					return "";

				return udGetUserDataValue(udKEY_StateCounty); 
			}
			set 
			{ 
				if(DLLloaded)
					udSetUserDataValue(udKEY_StateCounty, value); 
			}
		}
		public string udTelephone
		{  
			get { 
				if(!DLLloaded)
					return "";

				return udGetUserDataValue(udKEY_Telephone); 
			}
			set 
			{ 
				if(DLLloaded)
					udSetUserDataValue(udKEY_Telephone, value); 
			}
		}
		public string udFax
		{  
			get { 
				if(!DLLloaded)
					return "";

				return udGetUserDataValue(udKEY_Fax); 
			}
			set 
			{ 
				if(DLLloaded)
					udSetUserDataValue(udKEY_Fax, value); 
			}
		}
		public string udEMail
		{  
			get { 
				if(!DLLloaded)
					return "";

				return udGetUserDataValue(udKEY_EMail); 
			}
			set 
			{ 
				if(DLLloaded)
					udSetUserDataValue(udKEY_EMail, value); 
			}
		}
		/// <summary>
		/// Same pattern as the other user-data properties, using the customer-number key.
		/// </summary>
		public string udCustomerNo
		{  
			get { 
				if(!DLLloaded)
					return "";

				return udGetUserDataValue(udKEY_CustomerNo); 
			}
			set 
			{ 
				if(DLLloaded)
					udSetUserDataValue(udKEY_CustomerNo, value); 
			}
		}

		/// <summary>
		/// Passes a numeric selector and a string in one buffer to the DLL's Test function and
		/// returns the buffer as the DLL leaves it, so the call both sends and receives.
		/// </summary>
		public string TestInternalFunc(int lValue, string strValue  ) 
		{
			if(!DLLloaded)
				return "";

			StringBuilder szBuffer = new StringBuilder(OB_MIN_TEST_STRING);
			// Input is cut to fit the 1024 capacity: a 1500-character string is copied as its
			// first 1023 characters, while a 10-character string is copied whole.
			szBuffer.Insert(0,
							strValue.Substring(0,
												strValue.Length < OB_MIN_TEST_STRING ?
												strValue.Length : OB_MIN_TEST_STRING -1 ) );
			ShowError( Test( lValue, szBuffer ));
			return( szBuffer.ToString());
		}

		/// <summary>
		/// Hands the DLL a directory string; the value goes through unchanged, and a nonzero status
		/// is reported through ShowError.
		/// </summary>
		public string Path4RegistrationFiles
		{  
			set 
			{ 
				if(!DLLloaded)
					return;

				StringBuilder szBuffer = new StringBuilder();
				szBuffer.Insert( 0, value.Substring(0, value.Length ) );
				ShowError( SetPath( szBuffer ) );
			}
		}

		/// <summary>
		/// Despite the property form, this only pushes the given log-file path to the DLL and keeps
		/// nothing locally.
		/// </summary>
		public string SetPathAndLogFileName
		{  
			set 
			{
				if(!DLLloaded)
					return;

				StringBuilder szBuffer = new StringBuilder();
				szBuffer.Insert( 0, value.Substring(0, value.Length ) );
				ShowError( SetLogfile( szBuffer ) );
			}
		}
		/// <summary>
		/// Looks up one user-data entry by key. The key is cut to fit MIN_USERDATA_STRLEN and the
		/// value comes back in a buffer of the same capacity.
		/// </summary>
		public string udGetUserDataValue ( string strKey ) 
		{
			if(!DLLloaded)
				return "";

			int nStrLen = MIN_USERDATA_STRLEN; 
			StringBuilder szKey  = new StringBuilder( nStrLen );
			// A 3000-character key is copied as its first 2047 characters, which leaves room for
			// the terminating NUL in the 2048 buffer.
			szKey.Insert( 0, strKey.Substring(0, strKey.Length < nStrLen ? strKey.Length : nStrLen-1 ) );
			
			StringBuilder szValue  = new StringBuilder( MIN_USERDATA_STRLEN );
			szValue.Insert( 0, '\x0' );
			ShowError( GetUserDataValue ( szKey, szValue ) );
			return szValue.ToString();
		}

		/// <summary>
		/// Stores one user-data entry. Key and value are each cut to 2047 characters the same way
		/// the getter cuts the key.
		/// </summary>
		public void udSetUserDataValue ( string strKey, string strValue ) 
		{
			if(!DLLloaded)
				return;

			int nStrLen = MIN_USERDATA_STRLEN; 
			StringBuilder szKey  = new StringBuilder( nStrLen );
			szKey.Insert( 0, strKey.Substring(0, strKey.Length < nStrLen ? strKey.Length : nStrLen-1 ) );
			
			StringBuilder szValue  = new StringBuilder( nStrLen );
			// A null strValue or strKey throws here before the DLL call, because Substring is
			// called on them.
			szValue.Insert( 0, strValue.Substring(0, strValue.Length < nStrLen ? strValue.Length : nStrLen-1 ) );
			ShowError( SetUserDataValue ( szKey, szValue ) );
		}


		/// <summary>
		/// Maps the DLL's licence status onto three results without going through ShowError, so no
		/// event or exception comes from the check itself.
		/// </summary>
		public eLicenseCheckResult DoCheckLicense(  ) 
		{
			// The cast to uint lets the status be compared with the unsigned hex code below; zero
			// means OK, that one code means expired, and everything else means failed.
			uint nCheckLicResult = (uint) CheckLicense();
			
			if(nCheckLicResult == 0)
			{
				return eLicenseCheckResult.eLcrOK;
			}
			else if (nCheckLicResult == 0x80062400)
			{
				return eLicenseCheckResult.eLcrExpired;
			}
			else
			{
				return eLicenseCheckResult.eLcrFailed4AnyReason;
			}
		}

		/// <summary>
		/// The licence check for callers that also want the DLL's code: nErr receives it (negative
		/// on failure, for ErrorString), and the result is told apart as in DoCheckLicense. Without
		/// the DLL nErr is -1 and the check fails.
		/// </summary>
		public eLicenseCheckResult CheckLicense( ref int nErr )
		{
			// -1 is preset so callers see a failure code even when the DLL is missing and no call
			// is made.
			nErr = -1;
			if(!DLLloaded)
				return eLicenseCheckResult.eLcrFailed4AnyReason;
			// With no arguments this resolves to the imported CheckLicense, not to this overload.
			nErr = CheckLicense();
			if((uint) nErr == 0)
				return eLicenseCheckResult.eLcrOK;
			if((uint) nErr == 0x80062400)
				return eLicenseCheckResult.eLcrExpired;
			return eLicenseCheckResult.eLcrFailed4AnyReason;
		}


		/// <summary>
		/// Asks the DLL which product ID belongs to a product code. It returns 0 without the DLL or
		/// on any nonzero status, so 0 cannot be told apart from a failure here.
		/// </summary>
		public int GetProductIDfromPC(string strProductCode)
		{
			if(DLLloaded)
			{
				StringBuilder szProductCode = new StringBuilder();
				szProductCode.Insert( 0, strProductCode.Substring(0, strProductCode.Length ) );
				int nProductID		= 0;
				int CallResult		= 0;

				CallResult = GetProductID( szProductCode, ref nProductID );
				ShowError( CallResult );
				if(CallResult == 0)
					return nProductID;
			}
			return 0;
		}
		
		/// <summary>
		/// The wrapper and the import share a name; the StringBuilder argument below selects the
		/// import. It returns true only when the DLL reports success.
		/// </summary>
		public bool SaveProductCode ( string strProductCode ) 
		{
			if(DLLloaded)
			{
				StringBuilder szBuffer = new StringBuilder();
				szBuffer.Insert( 0, strProductCode.Substring(0, strProductCode.Length ) );
				int CallResult = SaveProductCode( szBuffer );
				ShowError( CallResult  );
				if( CallResult == 0 )
					return true;
			}
			return false;
		}

		/// <summary>
		/// The four Do... send and preview methods share one shape: skip without the DLL, report
		/// any nonzero status through ShowError, and return true only when the status is zero.
		/// </summary>
		public bool DoSendRegistration2Printer() 
		{
			if(DLLloaded)
			{
				int CallResult = SendRegistration2Printer();
				ShowError( CallResult );
				if( CallResult == 0 )
					return true;
			}
			return false;
		}

		public bool DoSendRegistration2Clipboard() 
		{ 
			if(DLLloaded)
			{
				int CallResult = SendRegistration2Clipboard();
				ShowError( CallResult );
				if( CallResult == 0 )
					return true;
			}
			return false;
		}

		public bool DoSendRegistrationByEmail() 
		{ 
			if(DLLloaded)
			{
				int CallResult = SendRegistrationByEmail();
				ShowError( CallResult  );
				if( CallResult == 0 )
					return true;
			}
			return false;
		}

		public bool DoPreviewRegistration() 
		{
			if(DLLloaded)
			{
				int CallResult = PreviewRegistration();
				ShowError( CallResult );
				if( CallResult == 0 )
					return true;
			}
			return false;
		}
	
		/// <summary>
		/// Checks a licence key and maps the DLL status onto the validation enum. Zero and three
		/// specific codes each get their own result, while any other code, or a missing DLL, gives
		/// eRvrRegistrationFailed. ShowError is not used here, so nothing is raised.
		/// </summary>
		public eRegValidationResult DoValidateRegistration(string strLicenseKey) 
		{
			if(DLLloaded)
			{
				StringBuilder szLicenseKey = new StringBuilder();
				szLicenseKey.Insert( 0, strLicenseKey.Substring(0, strLicenseKey.Length ) );
				// The cast to uint makes the status comparable with the unsigned hex codes tested
				// below.
				uint CallResult = (uint)ValidateRegistration( szLicenseKey );
			
				if(CallResult == 0)
				{
					return (eRegValidationResult.eRvrRegistrationOK);
				}
				else if(CallResult == 0x80062400)
				{
					return (eRegValidationResult.eRvrRegistrationDSAndAppExpired);
				}
				else if(CallResult == 0x80062401)
				{
					return (eRegValidationResult.eRvrRegistrationAppExpired);
				}
				else if(CallResult == 0x80062402)
				{
					return (eRegValidationResult.eRvrRegistrationDSExpired);
				}

			}			
			return(eRegValidationResult.eRvrRegistrationFailed);
		}

		/// <summary>
		/// Reads the product ID stored at position nZbIndex in the DLL's AL_ list; the result is 0
		/// when the call fails and ShowError does not throw.
		/// </summary>
		public int AL_ProductID(int nZbIndex)
		{
			int nProductID	=	0;
			ShowError(MyDllAL_ProductID(nZbIndex, ref nProductID) );
			return nProductID;
		}

		/// <summary>
		/// Fetches a product's application name into a MIN_APPNAME_STRLEN buffer; returns ""
		/// without the DLL.
		/// </summary>
		public string AL_AppName(int nProductID)
		{
			if(!DLLloaded)
				return "";

			StringBuilder szBuffer = new StringBuilder( MIN_APPNAME_STRLEN );
			szBuffer.Insert( 0, '\x0' );
			ShowError( MyDllAL_AppName( nProductID, szBuffer ) );
			return( szBuffer.ToString()); 
		}

		public string AL_UserCode(int nProductID)
		{
			if(!DLLloaded)
				return "";

			StringBuilder szBuffer = new StringBuilder( OB_UC_STRLEN );
			szBuffer.Insert( 0, '\x0' );
			ShowError( MyDllAL_UserCode( nProductID, szBuffer ));
			return( szBuffer.ToString()); 
		}

		public string AL_ExpiryDate(int nProductID)
		{
			if(!DLLloaded)
				return "";

			StringBuilder szBuffer = new StringBuilder( OB_DATE_STRLEN );
			szBuffer.Insert( 0, '\x0' );
			ShowError( MyDllAL_ExpiryDate( nProductID, szBuffer ) );
			return( szBuffer.ToString()); 
		}

		/// <summary>
		/// Any nonzero value the DLL writes counts as true; a failed call leaves nValue at 0 and so
		/// reads as false.
		/// </summary>
		public bool AL_IsCurrentEdition( int nProductID )
		{
			if(!DLLloaded)
				return false;

			int nValue = 0;
			ShowError( MyDllAL_IsCurrentEdition( nProductID, ref nValue ) );
		
			if ( nValue != 0 )
				return true;
			else
				return false;
		}

		/// <summary>
		/// Same nonzero-means-true rule as AL_IsCurrentEdition, applied to the DLL's
		/// voluntary-registration value.
		/// </summary>
		public bool AL_VoluntaryReg( int nProductID )
		{
			if(!DLLloaded)
				return false;

			int nValue = 0;
			ShowError( MyDllAL_VoluntaryReg( nProductID, ref nValue) );
		
			if( nValue != 0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Returns the raw flag value for one product without mapping it to eOBexpiryFlag, unlike
		/// the ExpiryFlag property.
		/// </summary>
		public int AL_ExpiryFlags( int nProductID )
		{
			if(!DLLloaded)
				return 0;

			int Value = 0;
			ShowError( MyDllAL_ExpiryFlags( nProductID, ref Value ) );
			return Value;
		}

		/// <summary>
		/// Number of entries the DLL keeps for one product in its ALVH_ list; 0 without the DLL or
		/// after a failed call.
		/// </summary>
		public int ALVH_GetCount( int nProductID )
		{
			if(!DLLloaded)
				return 0;

			int nValue = 0;
			ShowError( MyDllALVH_GetCount( nProductID, ref nValue ) );
			return nValue;
		}
	
		/// <summary>
		/// Reads one entry of that list by product and index into an OB_VERSION_STRLEN buffer.
		/// </summary>
		public string ALVH_GetVersion( int nProductID, int nZbInd)
		{
			if(!DLLloaded)
				return "";

			StringBuilder szBuffer = new StringBuilder( OB_VERSION_STRLEN );
			szBuffer.Insert( 0, '\x0' );
			ShowError( MyDllALVH_GetVersion( nProductID, nZbInd, szBuffer ) );
			return( szBuffer.ToString()); 
		}
	
		public string ALVH_GetLicenseKey( int nProductID, int nZbInd)
		{
			if(!DLLloaded)
				return "";

			StringBuilder szBuffer = new StringBuilder( OB_LC_STRLEN );
			szBuffer.Insert( 0, '\x0' );
			ShowError( MyDllALVH_GetLicenseKey( nProductID, nZbInd, szBuffer ) );
			return( szBuffer.ToString()); 
		}

		public string ALVH_GetProductCode( int nProductID, int nZbInd)
		{
			if(!DLLloaded)
				return "";

			StringBuilder szBuffer = new StringBuilder( OB_PC_STRLEN );
			szBuffer.Insert( 0, '\x0' );
			ShowError( MyDllALVH_GetProductCode( nProductID, nZbInd, szBuffer ) );
			return( szBuffer.ToString()); 
		}
	

		/// <summary>
		/// Looks up a licence key by version text instead of by index, returning it in a
		/// licence-key sized buffer.
		/// </summary>
		public string ALVH_GetLicenseKeyEx( int nProductID, string strVersion)
		{
			if(!DLLloaded)
				return "";

			// The version buffer is sized to the input plus one, so the whole string always fits:
			// for "2.1" nStrLen is 4 and all 3 characters are copied.
			int nStrLen = strVersion.Length + 1; 
			StringBuilder szVersion  = new StringBuilder( nStrLen );
			szVersion.Insert( 0, strVersion.Substring(0, strVersion.Length < nStrLen ? strVersion.Length : nStrLen-1 ) );

			StringBuilder szBuffer = new StringBuilder( OB_LC_STRLEN );
			szBuffer.Insert( 0, '\x0' );
			ShowError( MyDllALVH_GetLicenseKeyEx( nProductID, szVersion, szBuffer ) );
			return( szBuffer.ToString()); 
		}


		/// <summary>
		/// Same sizing as ALVH_GetLicenseKeyEx, but returns the product code for the given version
		/// in an OB_PC_STRLEN buffer.
		/// </summary>
		public string ALVH_GetProductCodeEx( int nProductID, string strVersion)
		{
			if(!DLLloaded)
				return "";

			int nStrLen = strVersion.Length + 1; 
			StringBuilder szVersion  = new StringBuilder( nStrLen );
			szVersion.Insert( 0, strVersion.Substring(0, strVersion.Length < nStrLen ? strVersion.Length : nStrLen-1 ) );

			StringBuilder szBuffer = new StringBuilder( OB_PC_STRLEN );
			szBuffer.Insert( 0, '\x0' );
			ShowError( MyDllALVH_GetProductCodeEx( nProductID, szVersion, szBuffer ) );
			return( szBuffer.ToString()); 
		}
	}
}
