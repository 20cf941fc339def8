/*
 * Stores and restores a job's offline arm settings as separate job values in a data blob reached
 * through an IOfflineData callback. OfflineData_SaveToDataBlob asks the callback to fill a fresh
 * DynamicArmSettings from the UI, then writes one version value plus one value per field, each
 * under "ESOffDat_" and a fixed suffix. OfflineData_LoadFromDataBlob treats the version value as
 * the sign that offline data exists. It reads every field back into its own _oSettings and only
 * then hands them to the callback for the UI. The base class LibraryValueSet adds helpers that
 * turn objects into SOAP text and back, resolving types against assemblies already loaded.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;

using MELTAZA.ELNOREN.Data;			// abstract class for data storage/backup

namespace MELTAZA.ELNOREN.Editors
{
	/// <summary>
	/// Base of OfflineData; its helpers turn an object into SOAP XML text and turn such text back
	/// into an object.
	/// </summary>
	internal class LibraryValueSet{
		// Required to deserialise SOAP Objects from other assemblies
		private Hashtable typeAssemblies;

		/// <summary>
		/// Serialises into a memory stream, rewinds it and reads it back as text with the reader's
		/// default encoding.
		/// </summary>
		protected string SerialiseObject(object obj) 
		{
			MemoryStream ms = new MemoryStream();
			SoapFormatter formatter = new SoapFormatter();
			// The Simple assembly style writes assembly names without version details, and the
			// resolver below matches on that simple name.
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			formatter.Serialize(ms, obj);
			ms.Position = 0;
			StreamReader sr = new StreamReader(ms);
			return sr.ReadToEnd();
		}

		/// <summary>
		/// Writes the text into a memory stream, rewinds it and deserialises from it. Any
		/// exception, such as malformed text or a type that cannot be found, makes it return null
		/// instead of throwing.
		/// </summary>
		protected object DeserialiseSoap(string soap) 
		{
			MemoryStream ms = new MemoryStream();
			StreamWriter sw = new StreamWriter(ms);
			SoapFormatter formatter = new SoapFormatter();

			// Write SOAP message to stream.
			sw.AutoFlush=true;
			// AutoFlush is on, so the whole text is in the stream before the position is rewound;
			// without it the formatter could read a partly written stream.
			sw.Write(soap);
			ms.Position = 0;

			// REQUIRED to resolve loaded assemblies - otherwise .Net framework assembly
			// resolver fails to load application-specific assemblies and throws a SerializationException
			typeAssemblies = new Hashtable();
			// The table is rebuilt on every call from the assemblies loaded at that moment, keyed
			// by simple name; a later assembly with the same name overwrites the earlier entry.
			foreach (System.Reflection.Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
			{
				typeAssemblies[loaded.GetName().Name] = loaded;
			}
			ResolveEventHandler reh = new ResolveEventHandler(CurrentDomain_AssemblyResolve);
			// The handler is attached only for the span of the Deserialize call.
			AppDomain.CurrentDomain.AssemblyResolve += reh;

			// Read Soap message back into object.
			object redform = null;
			try {
				redform = formatter.Deserialize(ms);
			} catch (Exception){
				// bad data or data from an insupported version
				return null;	
			} finally {
				// Detaching in finally, on the failure path as well, keeps handlers from piling up
				// on the domain over repeated calls.
				AppDomain.CurrentDomain.AssemblyResolve-=reh;
			}
			return redform;
		}

		/// <summary>
		/// Answers the framework's lookup with the loaded assembly of the requested simple name, the
		/// name that the Simple assembly style writes. Returning null lets the lookup fail.
		/// </summary>
		protected System.Reflection.Assembly CurrentDomain_AssemblyResolve
			(object sender, ResolveEventArgs args)
		{
			// Each name the framework could not resolve by itself is written to the console.
			Console.WriteLine("Unresolved name: " + args.Name);
			System.Reflection.Assembly assembly = (System.Reflection.Assembly)
				typeAssemblies[new System.Reflection.AssemblyName(args.Name).Name];
			return assembly;
		}
	}

	
	
	
	
	/// <summary>
	/// to be implemented in calling class
	/// </summary>
	public interface IOfflineData
	{
		/// <summary>
		/// The blob that job values are written to and read from; null makes both save and load
		/// return false.
		/// </summary>
		IDataAccessible MyDataBlobEx	{ get; }
		/// <summary>
		/// Fills the passed settings from the UI; returning false stops the save before anything is
		/// written.
		/// </summary>
		bool TransferUIvalues2OfflineData( ref DynamicArmSettings settings);
		/// <summary>
		/// Called only after a complete load, to push the settings into the UI; its result is not
		/// used.
		/// </summary>
		bool TransferOfflineData2UIvalues( DynamicArmSettings settings);
		void Log( string strMsg);
		/// <summary>
		/// When true, save and load report their progress through Log.
		/// </summary>
		bool LogEnabled	{ get; }
	}

	/// <summary>
	/// Summary description for OfflineData.
	/// </summary>
	class OfflineData : LibraryValueSet, IDynamicArmSettings
	{
#region Constants
	/// <summary>
	/// Prefix of every field key; the version key "ESOffDat_VERSION" uses the same prefix but is
	/// written as a literal.
	/// </summary>
	public const string DBKEY_OFFLINEDATA	= "ESOffDat_";
	/// <summary>
	/// Passed as the last argument of every SetJobValue call.
	/// </summary>
	public const string EDITORSCMNID		= "EdElbBASE";
#endregion

		IOfflineData _ICallback;
        /// <summary>
        /// Set to true only after every field has loaded, and cleared at the start of each load.
        /// </summary>
        bool _bOfflineDataAvailable;
        /// <summary>
        /// Target of loads; save builds its own settings object and does not touch this one.
        /// </summary>
        public DynamicArmSettings _oSettings;
        /// <summary>
        /// While true, save and load both return false without touching the blob.
        /// </summary>
        bool _bOfflineDataCurrentlyLoading;

		public OfflineData( IOfflineData ICallback)
		{
			_oSettings = new DynamicArmSettings();
			_ICallback = ICallback;
		}

        public bool OfflineDataAvailable{
            get{ return _bOfflineDataAvailable; }
        }

		public DynamicArmSettings Settings
		{
			get { return _oSettings; }
		}


		/// <summary>
		/// Saves the offline data of the UI to the data blob
		/// </summary>
		/// <returns>true only if the offline data has been saved</returns>
        public bool OfflineData_SaveToDataBlob()
        {
			// Checks run in this order: loading flag, callback, blob, then the UI transfer. Each
			// failure returns false before any value is written.
			if( _bOfflineDataCurrentlyLoading ){
                return false;
            }
			if( _ICallback == null ){
                return false;
			}
			IDataAccessible oDAx = _ICallback.MyDataBlobEx;	// data transfer
            if( oDAx == null ){
                return false;
            }
			bool bLogEnabled = _ICallback.LogEnabled;
            // A fresh settings object for each save, so _oSettings keeps what was last loaded.
            DynamicArmSettings settings = new DynamicArmSettings();
            bool bOk = _ICallback.TransferUIvalues2OfflineData( ref settings );
            if( ! bOk ){
                return false;
            }
            bool bDataSaved = false;
            try{						// save the offline data
                // The version is written first and under JobMisc instead of Arm. Load tests for
                // this key, so its presence marks that offline data exists for the job.
                oDAx.SetJobValue ( "ESOffDat_VERSION", settings._strVersion, (Category)(int)Category.JobMisc, EDITORSCMNID);

				string	sz;
				// Every key written here must be read back by load with the same suffix and the
				// same type, and both lists follow the same order. HANDPROGNO and HANDPROGNO2 are
				// separate keys for separate fields.
				sz  = DBKEY_OFFLINEDATA + "HANDPROGNO";	oDAx.SetJobValue( sz, settings._sOffDat._nHandProgramNo,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz  = DBKEY_OFFLINEDATA + "CTRLPROGRELB";	oDAx.SetJobValue( sz, settings._sOffDat._nControlProgramElbow,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz = DBKEY_OFFLINEDATA + "CTRLPROGROT";	oDAx.SetJobValue( sz, settings._sOffDat._nControlProgramRotator,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "WARNING";	oDAx.SetJobValue( sz, settings._sOffDat._byWarning,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz=DBKEY_OFFLINEDATA + "SYNCHRON";	oDAx.SetJobValue( sz, settings._sOffDat._bySynchron,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz=DBKEY_OFFLINEDATA + "RMRC1";	oDAx.SetJobValue( sz, settings._sOffDat._byRuleMatrixRowContent1,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz=DBKEY_OFFLINEDATA + "RMRC2";	oDAx.SetJobValue( sz, settings._sOffDat._byRuleMatrixRowContent2,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz=DBKEY_OFFLINEDATA + "RMRC3";	oDAx.SetJobValue( sz, settings._sOffDat._byRuleMatrixRowContent3,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "RMRC4";	oDAx.SetJobValue( sz, settings._sOffDat._byRuleMatrixRowContent4,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "RMRC5";	oDAx.SetJobValue( sz, settings._sOffDat._byRuleMatrixRowContent5,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "RMRC6";	oDAx.SetJobValue( sz, settings._sOffDat._byRuleMatrixRowContent6,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "RMRC7";	oDAx.SetJobValue( sz, settings._sOffDat._byRuleMatrixRowContent7,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "RMRC8";	oDAx.SetJobValue( sz, settings._sOffDat._byRuleMatrixRowContent8,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "RMTIMCOCO";	oDAx.SetJobValue( sz, settings._sOffDat._lRMTimerCoco,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "RMTIMLT";	oDAx.SetJobValue( sz, settings._sOffDat._lRMTimerLT,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "RMTIMAUT";	oDAx.SetJobValue( sz, settings._sOffDat._lRMTimerAuto,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "SPEEDELB";	oDAx.SetJobValue( sz, settings._sOffDat.byElbowSpeed,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "SPEEDROT";	oDAx.SetJobValue( sz, settings._sOffDat.nRotatorSpeed,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "SPEEDMHVPS";	oDAx.SetJobValue( sz, settings._sOffDat.nHandSpeedMHVPS,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "HANDISMNT";	oDAx.SetJobValue( sz, settings._sOffDat.bHandIsMounted,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "HANDISSPEED";	oDAx.SetJobValue( sz, settings._sOffDat.bIsSpeedHand,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "HANDISMHVPS";	oDAx.SetJobValue( sz, settings._sOffDat.bIsMHVPS,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "HANDPROGNO2";	oDAx.SetJobValue( sz, settings._sOffDat.byHandProgNo,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "SPEEDHAND";	oDAx.SetJobValue( sz, settings._sOffDat.nHandSpeed,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "BOOSTELBCH1";	oDAx.SetJobValue( sz, settings._sOffDat.nBoostElbowCH1,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "BOOSTELBCH2";	oDAx.SetJobValue( sz, settings._sOffDat.nBoostElbowCH2,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "BOOSTHANDCH1";	oDAx.SetJobValue( sz, settings._sOffDat.nBoostHandCH1,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "BOOSTHANDCH2";	oDAx.SetJobValue( sz, settings._sOffDat.nBoostHandCH2,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "ELEOPTHANDCLO";	oDAx.SetJobValue( sz, settings._sOffDat.bEleOptHandClose,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "ELEOPTROTPRO";	oDAx.SetJobValue( sz, settings._sOffDat.bEleOptRotatorPronation,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "ELEOPTELBFLEX";	oDAx.SetJobValue( sz, settings._sOffDat.bEleOptElbowFlexion,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "ELEOPTSIDE";	oDAx.SetJobValue( sz, settings._sOffDat.bEleOptRightSide,		(Category)(int)Category.Arm,EDITORSCMNID );
				// From here on, each write fetches the blob again through the callback property
				// instead of using oDAx.
				sz= DBKEY_OFFLINEDATA + "FEEDBELB";	_ICallback.MyDataBlobEx.SetJobValue( sz, settings._sOffDat.byFeedbElbow,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "FEEDBROT";	_ICallback.MyDataBlobEx.SetJobValue( sz, settings._sOffDat.byFeedbRotator,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "FEEDBHAND";	_ICallback.MyDataBlobEx.SetJobValue( sz, settings._sOffDat.byFeedbHand,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "THRESHOFF";	_ICallback.MyDataBlobEx.SetJobValue( sz, settings._sOffDat.byThreshOFF,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "THRESHON";	_ICallback.MyDataBlobEx.SetJobValue( sz, settings._sOffDat.byThreshON,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "THRESHHI";	_ICallback.MyDataBlobEx.SetJobValue( sz, settings._sOffDat.byThreshHIGH,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "THRESHCCOCH1";	_ICallback.MyDataBlobEx.SetJobValue( sz, settings._sOffDat.byThreshCoCoCh1,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "THRESHCCOCH2";	_ICallback.MyDataBlobEx.SetJobValue( sz, settings._sOffDat.byThreshCoCoCh2,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "THRESH4CH1";	_ICallback.MyDataBlobEx.SetJobValue( sz, settings._sOffDat.byThresh4ChCh1,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "THRESH4CH2";	_ICallback.MyDataBlobEx.SetJobValue( sz, settings._sOffDat.byThresh4ChCh2,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "CPNOHAND";	_ICallback.MyDataBlobEx.SetJobValue( sz, settings._sOffDat.nHandCPnumber,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "HANDVERMAIN";	_ICallback.MyDataBlobEx.SetJobValue( sz, settings._sOffDat.byHandMainVersion,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "HANDVERSUB";	_ICallback.MyDataBlobEx.SetJobValue( sz, settings._sOffDat.byHandSubVersion,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "CPNOELB";	_ICallback.MyDataBlobEx.SetJobValue( sz, settings._sOffDat.nElbowCPnumber,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "ELBVERMAIN";	_ICallback.MyDataBlobEx.SetJobValue( sz, settings._sOffDat.byElbowMainVersion,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "ELBVERSUB";	_ICallback.MyDataBlobEx.SetJobValue( sz, settings._sOffDat.byElbowSubVersion,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "INTPROGNAME";	_ICallback.MyDataBlobEx.SetJobValue( sz, settings._sOffDat._strInternalProgramName,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "ISSTDPROG";	_ICallback.MyDataBlobEx.SetJobValue( sz, settings._sOffDat._bStandardProgram,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "BLUTHID";	_ICallback.MyDataBlobEx.SetJobValue( sz, settings._sOffDat._strBluetoothID,		(Category)(int)Category.Arm,EDITORSCMNID );
				sz= DBKEY_OFFLINEDATA + "STDPROGRNO";	_ICallback.MyDataBlobEx.SetJobValue( sz, settings._sOffDat._nStdProgramNo,		(Category)(int)Category.Arm,EDITORSCMNID );
                // Reached only when every write succeeded. An exception at any key leaves the keys
                // before it already written and makes the method return false.
                bDataSaved = true;
            }
            catch( Exception )
            {
                bDataSaved = false;
            }
            // Logging runs after the outcome is known, for success and failure alike, and dumps
            // the settings that were attempted.
            if( bLogEnabled )       // DEBUG
            {  settings.LogContent (this );
               Log("Saving offline data to the Data Station DB " + (bDataSaved ? "SUCCEEDED" : "FAILED" ));
            }
			return bDataSaved;
		}


		/// <summary>
		/// Sets the data in the offline data blob and in the possible transformed UI controls
		/// </summary>
		/// <returns>false: when the BASE editor has been closed</returns>
		public bool OfflineData_LoadFromDataBlob(){
			// Availability and settings are reset before any check. An early return therefore
			// leaves _oSettings at its initial values, a failure while reading leaves it partly
			// filled, and in both cases availability is false.
			_bOfflineDataAvailable = false;
			_oSettings.Initialize();
			if( this._bOfflineDataCurrentlyLoading ){
				return false;
			}
			if( _ICallback == null ){
				return false;
			}
			IDataAccessible oDAx = _ICallback.MyDataBlobEx;	// data transfer
			if( oDAx == null ){
				return false;
			}
			bool bLogEnabled = _ICallback.LogEnabled;
			if( bLogEnabled ){      // DEBUG
				Log("");
				Log("OFFLINE DATA load from data blob:");
				Log("--------------------------------");
			}
			// A missing version key means no offline data was saved for this job. It returns false
			// just like the error cases, so the result alone does not tell the two apart.
			if( ! _ICallback.MyDataBlobEx.JobValueExists("ESOffDat_VERSION") ){
				// definitely no offline data is available
				if( bLogEnabled ){      // DEBUG
					Log("Yet no offline data available for the current job.");
				}
				return false;
			}
			try	{
				IDataAccessible oDA = _ICallback.MyDataBlobEx;	// data transfer
				string	sz;
				// Each cast has to match the type save wrote for that key; any exception while
				// reading ends in the catch.
				_oSettings._strVersion 	= (string)oDA.GetJobValue ( "ESOffDat_VERSION" );

				sz = DBKEY_OFFLINEDATA + "HANDPROGNO"; _oSettings._sOffDat._nHandProgramNo = (int)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "CTRLPROGRELB"; _oSettings._sOffDat._nControlProgramElbow = (int)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "CTRLPROGROT"; _oSettings._sOffDat._nControlProgramRotator = (int)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "WARNING"; _oSettings._sOffDat._byWarning = (byte)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "SYNCHRON"; _oSettings._sOffDat._bySynchron = (byte)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "RMRC1"; _oSettings._sOffDat._byRuleMatrixRowContent1 = (byte)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "RMRC2"; _oSettings._sOffDat._byRuleMatrixRowContent2 = (byte)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "RMRC3"; _oSettings._sOffDat._byRuleMatrixRowContent3 = (byte)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "RMRC4"; _oSettings._sOffDat._byRuleMatrixRowContent4 = (byte)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "RMRC5"; _oSettings._sOffDat._byRuleMatrixRowContent5 = (byte)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "RMRC6"; _oSettings._sOffDat._byRuleMatrixRowContent6 = (byte)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "RMRC7"; _oSettings._sOffDat._byRuleMatrixRowContent7 = (byte)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "RMRC8"; _oSettings._sOffDat._byRuleMatrixRowContent8 = (byte)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "RMTIMCOCO"; _oSettings._sOffDat._lRMTimerCoco = (int)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "RMTIMLT"; _oSettings._sOffDat._lRMTimerLT = (int)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "RMTIMAUT"; _oSettings._sOffDat._lRMTimerAuto = (int)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "SPEEDELB"; _oSettings._sOffDat.byElbowSpeed = (byte)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "SPEEDROT"; _oSettings._sOffDat.nRotatorSpeed = (int)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "SPEEDMHVPS"; _oSettings._sOffDat.nHandSpeedMHVPS = (int)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "HANDISMNT"; _oSettings._sOffDat.bHandIsMounted = (bool)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "HANDISSPEED"; _oSettings._sOffDat.bIsSpeedHand = (bool)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "HANDISMHVPS"; _oSettings._sOffDat.bIsMHVPS = (bool)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "HANDPROGNO2"; _oSettings._sOffDat.byHandProgNo = (byte)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "SPEEDHAND"; _oSettings._sOffDat.nHandSpeed = (int)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "BOOSTELBCH1"; _oSettings._sOffDat.nBoostElbowCH1 = (int)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "BOOSTELBCH2"; _oSettings._sOffDat.nBoostElbowCH2 = (int)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "BOOSTHANDCH1"; _oSettings._sOffDat.nBoostHandCH1 = (int)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "BOOSTHANDCH2"; _oSettings._sOffDat.nBoostHandCH2 = (int)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "ELEOPTHANDCLO"; _oSettings._sOffDat.bEleOptHandClose = (bool)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "ELEOPTROTPRO"; _oSettings._sOffDat.bEleOptRotatorPronation = (bool)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "ELEOPTELBFLEX"; _oSettings._sOffDat.bEleOptElbowFlexion = (bool)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "ELEOPTSIDE"; _oSettings._sOffDat.bEleOptRightSide = (bool)oDA.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "FEEDBELB"; _oSettings._sOffDat.byFeedbElbow = (byte)_ICallback.MyDataBlobEx.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "FEEDBROT"; _oSettings._sOffDat.byFeedbRotator = (byte)_ICallback.MyDataBlobEx.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "FEEDBHAND"; _oSettings._sOffDat.byFeedbHand = (byte)_ICallback.MyDataBlobEx.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "THRESHOFF"; _oSettings._sOffDat.byThreshOFF = (byte)_ICallback.MyDataBlobEx.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "THRESHON"; _oSettings._sOffDat.byThreshON = (byte)_ICallback.MyDataBlobEx.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "THRESHHI"; _oSettings._sOffDat.byThreshHIGH = (byte)_ICallback.MyDataBlobEx.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "THRESHCCOCH1"; _oSettings._sOffDat.byThreshCoCoCh1 = (byte)_ICallback.MyDataBlobEx.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "THRESHCCOCH2"; _oSettings._sOffDat.byThreshCoCoCh2 = (byte)_ICallback.MyDataBlobEx.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "THRESH4CH1"; _oSettings._sOffDat.byThresh4ChCh1 = (byte)_ICallback.MyDataBlobEx.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "THRESH4CH2"; _oSettings._sOffDat.byThresh4ChCh2 = (byte)_ICallback.MyDataBlobEx.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "CPNOHAND"; _oSettings._sOffDat.nHandCPnumber = (int)_ICallback.MyDataBlobEx.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "HANDVERMAIN"; _oSettings._sOffDat.byHandMainVersion = (byte)_ICallback.MyDataBlobEx.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "HANDVERSUB"; _oSettings._sOffDat.byHandSubVersion = (byte)_ICallback.MyDataBlobEx.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "CPNOELB"; _oSettings._sOffDat.nElbowCPnumber = (int)_ICallback.MyDataBlobEx.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "ELBVERMAIN"; _oSettings._sOffDat.byElbowMainVersion = (byte)_ICallback.MyDataBlobEx.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "ELBVERSUB"; _oSettings._sOffDat.byElbowSubVersion = (byte)_ICallback.MyDataBlobEx.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "INTPROGNAME"; _oSettings._sOffDat._strInternalProgramName = (string)_ICallback.MyDataBlobEx.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "ISSTDPROG"; _oSettings._sOffDat._bStandardProgram = (bool)_ICallback.MyDataBlobEx.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "BLUTHID"; _oSettings._sOffDat._strBluetoothID = (string)_ICallback.MyDataBlobEx.GetJobValue(sz);
				sz = DBKEY_OFFLINEDATA + "STDPROGRNO"; _oSettings._sOffDat._nStdProgramNo = (int)_ICallback.MyDataBlobEx.GetJobValue(sz);
			}
			catch( Exception )
			{   
				// Fields read before the failing key stay in _oSettings, but availability stays
				// false and the UI is not updated.
				return false;
			}
			// set data now also to all pot. transformed UI controls
			_bOfflineDataAvailable = true;
			// The UI transfer runs only after every field has loaded; its result does not change
			// the true returned here.
			_ICallback.TransferOfflineData2UIvalues( _oSettings );
			return true;
		}

		/// <summary>
		/// Forwards to the callback and does nothing when there is none.
		/// </summary>
		public void Log( string strMsg)
		{	if( _ICallback != null ){ _ICallback.Log( strMsg ); }
		}
		public bool LogEnabled{
			get{ 
				if( _ICallback == null ){ 
					return false; 
				}
				return _ICallback.LogEnabled; 
			}
		}
	}
}
