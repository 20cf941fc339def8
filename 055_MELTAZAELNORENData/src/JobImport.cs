/*
 * Imports patients and their EMG signal records from an OLE DB source database into the target
 * store, one job type at a time. StartImport opens both connections and loads a native conversion
 * dll for each job type. It then reads patients and signals into a DataSet, and DoImport walks the
 * patients, finding or creating each target patient and building one job per patient from that
 * patient's signal rows. Signal bytes are reshaped either in managed code (samples from offset 136
 * of a shared buffer) or by dll functions held in static delegates until Dispose frees the
 * library. Mapping rows in tPatient_Import and tData_Import record the GUIDs given to imported
 * source rows, so a later run reuses known patients and skips known jobs.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using MELTAZA.ELNOREN.DataLayer;
using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Data
{

/// <summary>
/// Uses the inherited connections obdaSource and obdaTarget, the data layer dsdl, the job type
/// list, the cancel flag and the event helpers. Instances must be disposed so the loaded native
/// library is released.
/// </summary>
internal class JobImport : ImportBase
	{
		/// <summary>
		/// Managed signatures for the exports SetEMGBuffer, ConvertData and SetEMGProp. They are
		/// bound at run time through GetProcAddress rather than DllImport, because the dll path is
		/// only known once it has been located.
		/// </summary>
		private delegate void DelSetEMGBuffer(byte[] buffer, int nByte);
		private delegate void DelDLLConvertData(byte idx, int a, byte[] pData, long nData);
		private delegate byte DelDLLSetEmGProp(int a, byte[] m_emg, int b, int c, double d);

		/// <summary>
		/// Archive class, version and editor name written with every MyoSoft record;
		/// MYOFAB_EMGBUFFER_ID is the key under which the converted signal buffer is stored.
		/// </summary>
		private const string MYOFAB_ARCHIVE_CLASS = "MYOFAB";
		private const string MYOFAB_ARCHIVE_VERSION = "0.1";
		private const string MYOFAB_EDITOR_ID = "MyoTest Editor";
		private const string MYOFAB_EMGBUFFER_ID = "signalbuf";

		/// <summary>
		/// Static, so once bound they are reused by every instance until Dispose clears them; a
		/// non-null delegate marks that its library is already loaded.
		/// </summary>
		private static DelSetEMGBuffer SetEmgBuffer;
		private static DelDLLConvertData DllConvertData;
		private static DelDLLSetEmGProp DllSetEmGProp;
		private bool disposed;

		/// <summary>
		/// Patient dialog, created for the first non-ValvoVik patient and then reused; its
		/// ApplyToAll, DialogAnswer, JobType and Amputation steer the rest of the import.
		/// </summary>
		private MyoImport myoAskFrm;
		/// <summary>
		/// Module handle from LoadLibrary, freed in Dispose; a positive value is treated as loaded.
		/// </summary>
		private IntPtr lp;

		#region windows api functions
		[DllImport("kernel32.dll", CharSet=CharSet.Unicode)] 
		private static extern IntPtr LoadLibrary(string dllname);
		[DllImport("kernel32.dll")]
		private static extern IntPtr GetProcAddress(IntPtr hModule, string procname);
		[DllImport("kernel32.dll")]
		private static extern int FreeLibrary(IntPtr hModule);
		#endregion windows api functions		

		public JobImport()
		{}

		/// <summary>
		/// Forwards the dialog's text lookups to this importer's translation event.
		/// </summary>
		private void myoAskFrm_GetTranslation(object sender, int id, ref string txt)
		{
			RaiseGetTranslation(sender, id, ref txt);
		}

		/// <summary>
		/// Allocates the 61024-byte buffer used for the signals of a whole job type, and hands it
		/// to the MSEMGAnalyser dll when SetEMGBuffer was bound. This class only clears and writes
		/// bytes from offset 136 on, so the bytes before it are never touched here.
		/// </summary>
		private static byte[] InitHeader()
		{
			// Always create the header buffer - including from valvovik data
			byte[] headerBuffer = new byte[61024];
			
			try
			{
				// Set the internal header buffer - it will be contained if just this one.
				if (SetEmgBuffer != null)
				{
					SetEmgBuffer(headerBuffer, headerBuffer.Length);
				}
			}
			catch(Exception excep)
			{
				// A failing native call is only shown to the user; the buffer is still returned
				// and the import goes on.
				MessageBox.Show(excep.Message);
			}             
			
			return headerBuffer;
		}


		/// <summary>
		/// Releases the base resources first, then this class's dialog and native library.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The disposed flag makes a second call do nothing. The dialog is disposed only on the
		/// explicit path, while the library is freed either way.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if(!this.disposed)
			{
				if(disposing && myoAskFrm != null) 
				{
					myoAskFrm.Dispose();
					myoAskFrm = null;
				}
                if (lp.ToInt32() > 0)
                {
                    FreeLibrary(lp);
                    lp = IntPtr.Zero;
                    // Clearing the static delegates makes the next CheckConversionDll load the
                    // library again instead of calling into a freed module.
                    SetEmgBuffer = null;
                    DllConvertData = null;
                    DllSetEmGProp = null;
                }
			}
			this.disposed = true;
		}

		/// <summary>
		/// Each job type gets its own DataSet, disposed before the next one. Job types without a
		/// located conversion dll are skipped. The target is closed before the source.
		/// </summary>
		public override void StartImport()
		{
			base.StartImport();

			DataSet importData = null;

			if((obdaSource != null) && obdaSource.Open())
			{
				if((obdaTarget != null) && obdaTarget.Open())
				{
					foreach(string jobType in jobTypesToImport)
					{
						if (CheckConversionDll(jobType))
						{
							importData = new DataSet("ImportData");
							importData.Locale = CultureInfo.InvariantCulture;
							GetImportData(importData, jobType);

							DoImport(importData, jobType);

							importData.Dispose();

							// cancelImport is set by ContinueImport when the user aborts; checking
							// it here ends the whole import, not only the current job type.
							if(cancelImport)
							{
								break;
							}
						}
					}

					obdaTarget.Close();
				}
				
				obdaSource.Close();
			}
		}

		/// <summary>
		/// Writes one signal row into the job blob, under a package whose comment is the row's bez
		/// text. Job types other than Myosoft and ValvoVik add nothing.
		/// </summary>
		private void AddDataToDataBlob(DataRowView drv, IDataAccessible myoData, byte[] dataBuffer, string jobType)
		{
			// MyoSoft records keep the row's own modification time.
			DateTime tmModified = TmMofified(drv);
			string comment = DBUtilities.ConvertToString(drv["bez"]);

			if (StrEq("Myosoft", jobType))
			{
				// Writes the record's samples into the shared buffer. The sample area is cleared
				// first, so records shorter than 30000 bytes, which are not converted, get an
				// empty signal.
				Array.Clear(dataBuffer, 136, dataBuffer.Length - 136);
				ConvertToMyotest(DBUtilities.ConvertToByteArray(drv["Data"]), dataBuffer, 30000);

				IPackage package = new PropertyPackage(MYOFAB_ARCHIVE_CLASS, comment, MYOFAB_ARCHIVE_VERSION);
				myoData.SetJobValue("MyoArchiveType", (Byte) 0x00, Category.STATE, MYOFAB_EDITOR_ID, package);
				myoData.SetJobValue("MyoLastSaved", tmModified.Ticks, Category.STATE, MYOFAB_EDITOR_ID, package);
				// Cloned because dataBuffer is rewritten for each following record of the import.
				myoData.SetJobValue(MYOFAB_EMGBUFFER_ID, dataBuffer.Clone(), Category.STATE, MYOFAB_EDITOR_ID, package);
			}
			else if (StrEq("ValvoVik", jobType))
			{
				IPackage package = new PropertyPackage("ValvoVikEMG", comment, "1.0");
				
				// Null when the dll functions are missing, or when the input is empty or 30000
				// bytes or longer; that null is still stored as the signal value.
				byte[] ebData = ConvertToValvoVik(DBUtilities.ConvertToByteArray(drv["Data"]));

				myoData.SetJobValue("MyoArchiveType", (Byte) 0x00, Category.STATE, "ValvoVik MyoTest Tab", package);
				// Unlike MyoSoft records, the saved time here is the import time, not the row's
				// tmModified.
				myoData.SetJobValue("MyoLastSaved", DateTime.Now.Ticks, Category.STATE, "ValvoVik MyoTest Tab", package);
				myoData.SetJobValue("Valvovik EMG-Signal", ebData, Category.STATE, "ValvoVik MyoTest Tab", package);

				ebData = null;
			}
		}

		/// <summary>
		/// Returns the target patient ID. It is the existing ID when the source patient's GUID is
		/// already in the target, otherwise the ID of a newly stored patient if the user allows it,
		/// or -1 when the patient is skipped or the import cancelled.
		/// </summary>
		private int AddPatientToDataBase(DataRow patient, string jobType)
		{
			int patientID = -1;

			DataRow patientSource = GetPatient(patient);
			MyoPatientInfo myPatInf = new MyoPatientInfo(patientSource);
			IPatientDetails patInf = PatientDetails(patient, myPatInf);

			// Read after PatientDetails, which fills in a new GUID for patients never imported.
			// Such a GUID cannot be in the target yet, so those patients go on to the dialog.
			patientID = PatientExists(patient["PatientGUID"]);

			if (patientID < 0)
			{
				AskUserEvent(patInf, jobType);
				
				if (ContinueImport())
				{
					patientID = StorePatient(patInf, patient, myPatInf);
				}
			}

			return patientID;
		}

		/// <summary>
		/// Lists each source patient that has signals of the job type; GROUP BY collapses a
		/// patient's many data rows into one row. PatientGUID is null when the patient has no
		/// tPatient_Import row yet. The table is named tPatient because DoImport looks it up by
		/// that name.
		/// </summary>
		private DataTable AllPatients(string jobType)
		{
			DataTable tPatient = null;

			if(obdaSource != null)
			{
                OleDbCommand cmd = new OleDbCommand();
                cmd.CommandType = CommandType.Text;

                // ValvoVik records are chosen by a fixed ProgID instead of the program name, so
                // this query does not join tProgram.
                if (StrEq(jobType, "ValvoVik"))
                {
                    // Query without Programm
                    cmd.CommandText =
                        "SELECT tPatient.ID, tPatient_Import.ImportGUID AS PatientGUID, tPatient.Name, " +
                        "tPatient.DateOfBirth, tPatient.Place, tPatient.Street, tPatient.Zip " +
                        "FROM (tPatient INNER JOIN tData ON tPatient.ID = tData.PatID) " +
                            "LEFT JOIN tPatient_Import ON tPatient.ID = tPatient_Import.SourceID " +
                        "GROUP BY tPatient.ID, tPatient_Import.ImportGUID, tPatient.Name, " +
                        "tPatient.DateOfBirth, tPatient.Place, tPatient.Street, tPatient.Zip, tData.ProgID " +
                        "HAVING (((tData.ProgID)=1112294721))";
                }
                else
                {
					// Query with Programm
					cmd.CommandText = 
						"SELECT tPatient.ID, tPatient_Import.ImportGUID AS PatientGUID, tPatient.Name, " +
						"tPatient.DateOfBirth, tPatient.Place, tPatient.Street, tPatient.Zip " +
						"FROM (tProgram INNER JOIN (tPatient INNER JOIN tData ON tPatient.ID = tData.PatID) ON tProgram.ID = tData.ProgID) " +
							"LEFT JOIN tPatient_Import ON tPatient.ID = tPatient_Import.SourceID " +
						"GROUP BY tPatient.ID, tPatient_Import.ImportGUID, tPatient.Name, " +
						"tPatient.DateOfBirth, tProgram.Programm, tPatient.Place, tPatient.Street, tPatient.Zip " +
						"HAVING (((tProgram.Programm)=?))";

                    // The program name is bound positionally to the single ? in the HAVING clause.
                    OleDbParameter param = cmd.Parameters.Add("Programm", OleDbType.Char, 50);
                    param.Value = jobType;
                }
				tPatient = obdaSource.QueryDT(cmd, true);

				if(tPatient != null)
				{
					tPatient.TableName = "tPatient";
				}
			}

			return tPatient;
		}

		/// <summary>
		/// Returns every signal row of the job type, with DataGUID from tData_Import, or null when
		/// the row was never imported. With an empty job type the non-ValvoVik query has no WHERE
		/// clause and returns rows of all programs.
		/// </summary>
		private DataTable AllSignals(string jobType)
		{
			string cmdSql = string.Empty;
			DataTable tData = null;

			if(obdaSource != null)
			{
				OleDbCommand cmd = new OleDbCommand();
				cmd.CommandType = CommandType.Text;

				if (StrEq(jobType, "ValvoVik"))
				{
					cmdSql = "SELECT tData.*, tData_Import.ImportGUID AS DataGUID ";
					cmdSql += "FROM tData LEFT JOIN tData_Import ON tData.ID = tData_Import.SourceID ";
					cmdSql += "WHERE (((tData.ProgID)=1112294721))";
				}
				else
				{
					cmdSql = "SELECT tData.*, tProgram.Programm, tData_Import.ImportGUID AS DataGUID ";
					cmdSql += "FROM (tProgram INNER JOIN tData ON tProgram.ID = tData.ProgID) ";
					cmdSql += "LEFT JOIN tData_Import ON tData.ID = tData_Import.SourceID ";

					if(jobType.Length > 0)
					{
						cmdSql += "Where (tProgram.Programm=?)";

						OleDbParameter param = cmd.Parameters.Add("Programm", OleDbType.Char, 50);
						param.Value = jobType;
					}
				}

				if(cmdSql.Length > 0)
				{
					cmd.CommandText = cmdSql;
					tData = obdaSource.QueryDT(cmd, true);

					if(tData != null)
					{
						tData.TableName = "tData";
					}
				}
			}

			return tData;
		}

		/// <summary>
		/// ValvoVik never shows the dialog, and ContinueImport then allows it because myoAskFrm
		/// stays null. Once ApplyToAll is set, later patients reuse the details and answer given
		/// before.
		/// </summary>
		private void AskUserEvent(IPatientDetails patientDetails, string jobType)
		{
			if (StrEq("ValvoVik", jobType))
			{
				patientDetails.Gender = PatientGender.BothSexes;
				
				return;
			}

			if (myoAskFrm == null)
			{
				myoAskFrm = new MyoImport(jobType);
				myoAskFrm.GetTranslation += new OnGetTranslation(myoAskFrm_GetTranslation);
				myoAskFrm.InitDialog();
			}
			myoAskFrm.PatientDetails = patientDetails;
			
			if (!myoAskFrm.ApplyToAll)
			{			
				RaiseAskUserEvent(patientDetails, myoAskFrm);
			}
		}

		/// <summary>
		/// Sorted on PatID so the per-patient RowFilter in DoImport works on an ordered view; a
		/// null table gives a null view.
		/// </summary>
		private static DataView BuildDataView(DataTable tData)
		{
			DataView dataView = null;

			if(tData != null)
			{
				dataView = new DataView(tData);
				dataView.Sort = "PatID";
			}

			return dataView;
		}

		/// <summary>
		/// Loads the job type's conversion dll and reports whether the dll was found; job types
		/// other than ValvoVik and MyoSoft return false and are not imported.
		/// </summary>
		private bool CheckConversionDll(string jobType)
		{
			bool dllFound = false;
			
			if (StrEq(jobType, "ValvoVik"))
			{
				dllFound = CheckValvoVikCtrlDll(jobType);
			}
			else if (StrEq(jobType, "MyoSoft"))
			{
				dllFound = CheckMSEMGAnalyserDll(jobType);
			}
			
			return dllFound;
		}

		/// <summary>
		/// Returns true as soon as the dll file exists, even when loading or resolving the exports
		/// fails; ConvertToValvoVik then sees null delegates and returns no signal.
		/// </summary>
		private bool CheckValvoVikCtrlDll(string jobType)
		{
			bool dllFound = false;

			string dllPathName = GetDllPath(jobType, "ValvoVikCtrl.dll");

			if(dllPathName.Length > 0)
			{
				dllFound = true;
				
				// If the function is not assigned load the library and get the function
				if(DllSetEmGProp == null)
				{
					lp = LoadLibrary(dllPathName);
					
					if(((int)lp) > 0)
					{
						IntPtr funcPtr = GetProcAddress(lp, "SetEMGProp");
						
						if(((int)funcPtr) > 0)
						{
							DllSetEmGProp = (DelDLLSetEmGProp) Marshal.GetDelegateForFunctionPointer(funcPtr, typeof(DelDLLSetEmGProp));
						}
					}
				}

				// ConvertData is bound separately, so it is still picked up when SetEMGProp was
				// already bound by an earlier call.
				if((DllConvertData == null)&& (((int) lp) > 0) && (((int) lp) > 0))
				{
					IntPtr funcPtr = GetProcAddress(lp, "ConvertData");
					
					if(((int)funcPtr) > 0)
					{										
						DllConvertData = (DelDLLConvertData) Marshal.GetDelegateForFunctionPointer(funcPtr, typeof(DelDLLConvertData));
					}
				}
			}
			else
			{
				MissingDllMessage(dllPathName);
			}

			return dllFound;
		}

		/// <summary>
		/// Prefers the editor path supplied by the GetEditorPath event, then falls back to
		/// searching the Editors tree. Returns an empty string when neither place holds the file,
		/// which callers treat as not found.
		/// </summary>
		private string GetDllPath(string jobType, string dllName)
		{
			bool dllFound = false;
			string dllPathName = string.Empty;

			GetEditorPathEventArgs tmpArgs = new GetEditorPathEventArgs(jobType, string.Empty);

			if(RaiseGetEditorPath(this, tmpArgs) && tmpArgs.EditorPath.Length > 0)
			{
				dllPathName = Path.Combine(tmpArgs.EditorPath, dllName);
			}

			// File.Exists returns false for an empty path, so a missing editor path falls through
			// to the search.
			dllFound = File.Exists(dllPathName);

			// First check the signal conversion location as eventArgs may contain the prefered version of a dll
			// but not the right editors might be installed
			if((dllPathName.Length == 0)||(!dllFound))
			{
				dllPathName = GetSignalConversionDllPath(dllName);
				dllFound = File.Exists(dllPathName);
			}

			if(!dllFound)
			{
				dllPathName = string.Empty;
			}			

			return dllPathName;
		}

		/// <summary>
		/// Searches the Editors folder two levels above the startup directory, including all
		/// subfolders. For example, a startup path ending in App\bin\Release leads to App\Editors.
		/// Returns empty when the startup path has fewer than two parents, the folder is absent or
		/// no file matches.
		/// </summary>
		private string GetSignalConversionDllPath(string dllName)
		{
			string dllPathName = string.Empty;
			
			// Path is assumed to be hardcoded path:
			// Path.Combine(Application.StartupPath, "..\..\Editors\Editorname\dllname");
			// I.e. starting from the application startup layer.
			
			// Process startup path
			DirectoryInfo info = new DirectoryInfo(Application.StartupPath);
			
			if((info.Parent != null) && (info.Parent.Parent != null))
			{
				// Editors directory
				string editorsDir = Path.Combine(info.Parent.Parent.FullName, "Editors");
				
				if(Directory.Exists(editorsDir))
				{
					// Files with name dllName;
					string[] dlls = Directory.GetFiles(editorsDir, dllName, SearchOption.AllDirectories);
					
					// If there are more than one take first
					if(dlls.Length > 0)
					{
						dllPathName = dlls[0];
					}
				}
			}
			
			return dllPathName;
		}

		/// <summary>
		/// Only SetEMGBuffer is bound; the MyoSoft conversion itself happens in ConvertToMyotest.
		/// As with ValvoVik, true means the file exists, not that the export was bound.
		/// </summary>
		private bool CheckMSEMGAnalyserDll(string jobType)
		{
			bool dllFound = false;

			string dllPathName = GetDllPath(jobType, "MSEMGAnalyser.dll");
			
			if(dllPathName.Length > 0)
			{
				dllFound = true;

				// If the function is not assigned, load the library and get the function	
				if(SetEmgBuffer == null)
				{
					lp = LoadLibrary(dllPathName);

					if(((int) lp) > 0)
					{
						IntPtr funcPtr = GetProcAddress(lp, "SetEMGBuffer");
						
						if(((int)funcPtr) > 0)
						{
							SetEmgBuffer = (DelSetEMGBuffer) Marshal.GetDelegateForFunctionPointer(funcPtr, typeof(DelSetEMGBuffer));
						}
					}
				}
			}
			else
			{
				MissingDllMessage(dllPathName);
			}

			return dllFound;
		}

		private void MissingDllMessage(string path)
		{
			string msg = "File " + path + " not found" + Environment.NewLine;
			msg += "Import of signals not possible.";
		}

		/// <summary>
		/// OK continues with this patient, Abort also sets cancelImport, and any other answer skips
		/// only this patient. Without a dialog, as for ValvoVik, the import always continues.
		/// </summary>
		private bool ContinueImport()
		{
			bool contImport = false;

			if(myoAskFrm != null)
			{
				if(myoAskFrm.ApplyToAll && (myoAskFrm.DialogAnswer == DialogResult.OK))
				{
					contImport = true;
				}
				else if (myoAskFrm.DialogAnswer == DialogResult.OK)
				{					
					contImport = true;
				}
				else if (myoAskFrm.DialogAnswer == DialogResult.Abort)
				{
					cancelImport = true;
				}
			}
			else if(myoAskFrm == null)
			{
				contImport = true;
			}

			return contImport;
		}

		/// <summary>
		/// Returns null unless both ValvoVikCtrl entry points were resolved and the input is
		/// non-empty and shorter than 30000 bytes. The native call fills elbowFrac through the
		/// buffer registered by SetEMGProp, so the returned array is the one handed to the dll, not
		/// the input.
		/// </summary>
		private static byte[] ConvertToValvoVik(byte[] data)
		{
			byte[] ebData = null;

			if((DllSetEmGProp != null)&&(DllConvertData != null))
			{
				byte [] elbowFrac = new byte[30000];
				// The returned index is passed to ConvertData so that the conversion writes into
				// the buffer registered here.
				byte dataIdx = DllSetEmGProp(255, elbowFrac, elbowFrac.Length, 10, 20.0);
				
				// Caution: will only work if the dll is compiled with the same memory model as this editor : VALVOVIK_USE_COMMON_MEMFUNC
				// ~ref to ValvoVik Ppc.exe -> access to Emg Signals : size = 4 + 5 * 2110 + 4 * 3;
				if((data.Length > 0)&&(data.Length < elbowFrac.Length))
				{
					DllConvertData(dataIdx, 0, data, data.Length);
					ebData = elbowFrac;
				}
			}
			
			return ebData;
		}

		/// <summary>
		/// Expands each two-byte sample into a four-byte entry starting at offset 136: 0xFF, the
		/// two source bytes in their original order, then 0x00. Example: source bytes 12 34 become
		/// FF 12 34 00 at offsets 136 to 139. Input shorter than minLength leaves the buffer as it
		/// is. The loop stops at the buffer end, so 61024 bytes hold at most (61024 - 136) / 4 =
		/// 15222 samples, that is 30444 source bytes.
		/// </summary>
		private static byte[] ConvertToMyotest(byte[] data, byte[] dataBuffer, int minLength)
		{
			if(data.Length >= minLength)
			{
				int j = 136;
				
				for(int i=0; i < data.Length; i+=2) 
				{
					if(j >= dataBuffer.Length) break;

					// Caution has to be this way round byte order is swapped
					dataBuffer[j] = 0xFF;
					dataBuffer[j+1] = data[i];
					dataBuffer[j+2] = data[i+1];
					dataBuffer[j+3] = 0x00;
					j += 4;  //advance	
				}
			}

			return dataBuffer;
		}

		/// <summary>
		/// Walks the source patients in order, reusing one buffer for all signals of the job type.
		/// A skipped patient (ID -1) gets no job but still counts for progress. Cancellation is
		/// checked right after the patient step, before any signal of that patient is written.
		/// </summary>
		private void DoImport(DataSet importData, string jobType)
		{
			byte[] dataBuffer = InitHeader();

			int currentRowNo = 0;

			DataTable tPatient = importData.Tables["tPatient"];
			DataTable tData = importData.Tables["tData"];
			DataView dvData = BuildDataView(tData);
			
			int patientId;

			foreach(DataRow row in tPatient.Rows)
			{
				patientId = AddPatientToDataBase(row, jobType);
				
				if(cancelImport)
				{
					break;
				}

				if (patientId >= 0)
				{
					// Restricts the view to this patient's signal rows by source ID, giving a
					// filter such as PatID=42.
					dvData.RowFilter = "PatID=" + DBUtilities.ConvertToString(row["ID"]);

					if (StrEq(jobType, "ValvoVik"))
					{
						ImportValvoVikData(patientId, dvData, jobType, dataBuffer);
					}
					else
					{
						ImportMyoData(patientId, dvData, jobType, dataBuffer);
					}
				}

				RaiseProgressEvent(jobType, currentRowNo++, tPatient.Rows.Count);
			}
		}

		/// <summary>
		/// The tables keep the names set by AllPatients and AllSignals, which DoImport reads back.
		/// </summary>
		private void GetImportData(DataSet importData, string jobType)
		{
			DataTable tPatient = AllPatients(jobType);
			DataTable tData = AllSignals(jobType);
			
			importData.Tables.Add(tPatient);
			importData.Tables.Add(tData);
		}

		/// <summary>
		/// Fetches the patient's full source row by source ID, since the AllPatients row only
		/// carries the grouped columns. Returns null when the ID converts to -1 or no row matches.
		/// </summary>
		private DataRow GetPatient(DataRow patient)
		{
			DataRow rowPat = null;

			if(patient != null)
			{
				int patIdSource = DBUtilities.ConvertToInt(patient["ID"]);
				
				if(patIdSource != -1)
				{
					OleDbCommand cmd = new OleDbCommand();
					cmd.CommandType = CommandType.Text;

					cmd.CommandText = "SELECT tPatient.*, tPatient_Import.ImportGUID AS PatientGUID FROM tPatient LEFT JOIN tPatient_Import ON tPatient.ID = tPatient_Import.SourceID WHERE (((tPatient.ID)=?))";

					OleDbParameter param = cmd.Parameters.Add("ID", OleDbType.Integer);
					param.Value = patIdSource;	
                    
					DataTable tPat = obdaSource.QueryDT(cmd, true);

					if((tPat != null) && (tPat.Rows.Count > 0))
						rowPat = tPat.Rows[0];
				}
			}

			return rowPat;
		}

		/// <summary>
		/// Decides from the first row only: if it has a DataGUID and the target JobIndex holds a
		/// job with that GUID, nothing is imported. When the GUID is known but no job exists, the
		/// new job takes over that GUID, so the target job matches the existing source mapping
		/// again.
		/// </summary>
		private bool ImportDataRequired(DataView tDataView, IJobIndex job)
		{
			bool importRequired = true;

			if(tDataView.Count > 0)
			{
				// Test if signal exists already
				string dataGUID = tDataView[0]["DataGUID"] as string; 
				
				if(dataGUID != null)
				{
					SqlCommand cmd = new SqlCommand();
					cmd.CommandType = CommandType.Text;
					cmd.CommandText = "SELECT JobID FROM JobIndex WHERE JobGUID=@JobGUID";
					cmd.Parameters.AddWithValue("@JobGUID", dataGUID);

					int reAssignID = obdaTarget.ExecuteScalar(cmd);

					if(reAssignID >= 0)
						importRequired = false;

                    job.JobGUID = dataGUID;
				}
			}

			return importRequired;
		}

		/// <summary>
		/// Builds one job for all of a patient's ValvoVik rows, adds owners and lets the
		/// EnsureCompatible handlers adjust the blob before JobAdd. Only a non-negative job ID
		/// writes the tData_Import mappings, so a failed add is tried again on the next run.
		/// </summary>
		private void ImportValvoVikData(int patientID, DataView tDataView, string jobType, byte[] dataBuffer)
		{
			if(tDataView.Count > 0)
			{
				IDataAccessible dataBlob = new DataBlob();

				// Init job					
				IJobIndex job = InitValvoVikJob(patientID, dataBlob);
				
				if(ImportDataRequired(tDataView, job))
				{
					// Set subsequent Header data
					foreach(DataRowView drv in tDataView)
					{
						AddDataToDataBlob(drv, dataBlob, dataBuffer, jobType);
					}
					
					AddJobOwner(dataBlob, jobType);
					RaiseEnsureCompatible(dataBlob, jobType);
					{
						int jobId = dsdl.JobAdd(job, dataBlob, true, false);
						
						if(jobId >= 0)
						{
							UpdateDataImport(tDataView, job.JobGUID);
						}
					}
				}
			}
		}

		/// <summary>
		/// Same flow as the ValvoVik path, except that the job type comes from the dialog, or TR
		/// without one, and that job type, not the source program name, chooses the owners.
		/// </summary>
		private void ImportMyoData(int patientID, DataView tDataView, string jobType, byte[] dataBuffer)
		{
			if(tDataView.Count > 0)
			{
				IDataAccessible dataBlob = new DataBlob();
				
				// Init job					
				IJobIndex job = InitMyoSoftJob(patientID, dataBlob);
				
				if(ImportDataRequired(tDataView, job))
				{
					if(myoAskFrm != null)
					{
						// Set again after InitMyoSoftJob so that a job built without a dialog
						// still gets the TR type.
						job.JobType = myoAskFrm.JobType;
					}
					else
					{
						job.JobType = "TR";
					}

					// Set subsequent Header data
					foreach(DataRowView drv in tDataView)
					{
						AddDataToDataBlob(drv, dataBlob, dataBuffer, jobType);
					}
					
					AddJobOwner(dataBlob, job.JobType);
					RaiseEnsureCompatible(dataBlob, job.JobType);
					{
						int jobId = dsdl.JobAdd(job, dataBlob, true, false);
						
						if(jobId >= 0)
						{
							UpdateDataImport(tDataView, job.JobGUID);
						}
					}
				}
			}
		}

		/// <summary>
		/// Records the job GUID for each row not yet mapped, so ImportDataRequired recognises these
		/// signals on a later run; rows that already had a DataGUID are left as they are.
		/// </summary>
		private void UpdateDataImport(DataView tDataView, string jobGUID)
		{
			string dataGUID;
			OleDbCommand cmd;

			foreach(DataRowView drv in tDataView)
			{
				dataGUID = drv["DataGUID"] as string;
				
				if(dataGUID == null)
				{
					cmd = new OleDbCommand();
					cmd.CommandType = CommandType.Text;
					cmd.CommandText = "INSERT INTO tData_Import (SourceID, ImportGUID) VALUES (?, ?)";
					cmd.Parameters.AddWithValue("id", drv["ID"]);
					cmd.Parameters.AddWithValue("guid", jobGUID);
					obdaSource.ExecuteNonQuery(cmd);
				}
			}
		}

		/// <summary>
		/// Besides the common job fields, ValvoVik jobs get a fixed AmputationSide value of 1.
		/// </summary>
		private IJobIndex InitValvoVikJob(int patientID, IDataAccessible dataBlob)
		{
			IJobIndex job = InitJob(patientID, dataBlob);			
			job.JobType = "ValvoVik";

			dataBlob.SetJobValue("AmputationSide", (byte) 0x01, Category.STATE, "ValvoVik MyoTest Tab");
			return job;
		}

		/// <summary>
		/// Creates the job with a fresh GUID in 32-digit form without hyphens (format N);
		/// ImportDataRequired may replace it with an earlier GUID. The description is looked up as
		/// text 18035 and stays in English when no handler changes it.
		/// </summary>
		private IJobIndex InitJob(int patientID, IDataAccessible dataBlob)
		{
			// Job Description
			string descr = "Imported Signals";

			RaiseGetTranslation(this, 18035, ref descr);

			IJobIndex job = dsdl.JobNew();
			job.PatientID = patientID;
			job.CustomersJobRef = descr;
			job.DateCreated = DateTime.Now;
			job.JobGUID = Guid.NewGuid().ToString("N");
			dataBlob.NewJob = true;

			return job;
		}

		/// <summary>
		/// Takes the job type and amputation side from the dialog when one exists; otherwise the
		/// type stays unset until ImportMyoData assigns TR.
		/// </summary>
		private IJobIndex InitMyoSoftJob(int patientID, IDataAccessible dataBlob)
		{
			IJobIndex job = InitJob(patientID, dataBlob);
			
			if(myoAskFrm != null)
			{
				job.JobType = myoAskFrm.JobType;
				dataBlob.SetJobValue("AmputationSide", (byte) myoAskFrm.Amputation, Category.STATE, MYOFAB_EDITOR_ID);
			}

			return job;
		}

		/// <summary>
		/// Registers the editors that may open the job. Each of SD, TH, ED, WD, TC and TR gets the
		/// MyoTest and simulation editors plus three type-specific ones. ValvoVik gets its five
		/// editors at version 1.2, and any other type gets no owner.
		/// </summary>
		private void AddJobOwner(IDataAccessible myoData, string jobType)
		{
			if (StrEq("SD", jobType))
			{
				myoData.AddOwner(MYOFAB_EDITOR_ID, "1.0", Guid.Empty); 
				myoData.AddOwner("MyoSimulation Editor", "1.0", Guid.Empty);
				myoData.AddOwner("SD Myo Specification", "1.0", Guid.Empty);
				myoData.AddOwner("Medusa MyoSD Component Selection", "1.0", Guid.Empty);
				myoData.AddOwner("MyoSD Order Form", "1.0", Guid.Empty);
			}
			else if (StrEq("TH", jobType))
			{
				myoData.AddOwner(MYOFAB_EDITOR_ID, "1.0", Guid.Empty); 
				myoData.AddOwner("MyoSimulation Editor", "1.0", Guid.Empty);
				myoData.AddOwner("TH Myo Specification", "1.0", Guid.Empty);
				myoData.AddOwner("Medusa MyoTH Component Selection", "1.0", Guid.Empty);
				myoData.AddOwner("MyoTH Order Form", "1.0", Guid.Empty);
			}
			else if (StrEq("ED", jobType))
			{
				myoData.AddOwner(MYOFAB_EDITOR_ID, "1.0", Guid.Empty); 
				myoData.AddOwner("MyoSimulation Editor", "1.0", Guid.Empty);
				myoData.AddOwner("ED Myo Specification", "1.0", Guid.Empty);
				myoData.AddOwner("Medusa MyoED Component Selection", "1.0", Guid.Empty);
				myoData.AddOwner("MyoED Order Form", "1.0", Guid.Empty);
			}
			else if (StrEq("WD", jobType))
			{
				myoData.AddOwner(MYOFAB_EDITOR_ID, "1.0", Guid.Empty); 
				myoData.AddOwner("MyoSimulation Editor", "1.0", Guid.Empty);
				myoData.AddOwner("WD Myo Specification", "1.0", Guid.Empty);
				myoData.AddOwner("Medusa MyoWD Component Selection", "1.0", Guid.Empty);
				myoData.AddOwner("MyoWD Order Form", "1.0", Guid.Empty);
			}
			else if (StrEq("TC", jobType))
			{
				myoData.AddOwner(MYOFAB_EDITOR_ID, "1.0", Guid.Empty); 
				myoData.AddOwner("MyoSimulation Editor", "1.0", Guid.Empty);
				myoData.AddOwner("TC Myo Specification", "1.0", Guid.Empty);
				myoData.AddOwner("Medusa MyoTC Component Selection", "1.0", Guid.Empty);
				myoData.AddOwner("MyoTC Order Form", "1.0", Guid.Empty);
			}
			else if (StrEq("TR", jobType))
			{
				myoData.AddOwner(MYOFAB_EDITOR_ID, "1.0", Guid.Empty); 
				myoData.AddOwner("MyoSimulation Editor", "1.0", Guid.Empty);
				myoData.AddOwner("TR Specification", "1.0", Guid.Empty);
				myoData.AddOwner("Medusa MyoTR Component Selection", "1.0", Guid.Empty);
				myoData.AddOwner("MyoTR Order Form", "1.0", Guid.Empty);
			}
			else if(StrEq("ValvoVik", jobType))
			{
				myoData.AddOwner("ValvoVik MyoTest Editor", "1.2", Guid.Empty);
				myoData.AddOwner("ValvoVik Calibration Editor", "1.2", Guid.Empty);
				myoData.AddOwner("ValvoVik Selection Editor", "1.2", Guid.Empty);
				myoData.AddOwner("ValvoVik Setup Editor", "1.2", Guid.Empty);
				myoData.AddOwner("ValvoVik Customizing Editor", "1.2", Guid.Empty);
			}
		}

		/// <summary>
		/// Builds target patient details from the grouped source row and the fuller MyoPatientInfo.
		/// Gender starts as Male; AskUserEvent switches it to BothSexes for ValvoVik.
		/// </summary>
		private IPatientDetails PatientDetails(DataRow patient, MyoPatientInfo myoPatInf)
		{
			IPatientDetails patInf = dsdl.PatientNew();
			patInf.PatientID = -1;
			patInf.ImportID = DBUtilities.ConvertToInt(patient["ID"]);
			patInf.Photo = null;
			patInf.DateOfBirth = (DateTime) DBUtilities.ConvertToDateTimeSQL(patient["DateOfBirth"]);
			patInf.FirstName = myoPatInf.FirstName;
			patInf.LastName = myoPatInf.LastName;
			patInf.Notes = myoPatInf.Note;
			patInf.CompanyID = homeCompanyID;
			patInf.Gender = PatientGender.Male;
			patInf.InsuranceNumber = myoPatInf.Insurance;
			
			Guid patientGUID = DBUtilities.ConvertToGUID(patient["PatientGUID"]);
			
			// A patient never imported gets a new GUID. It is written to the row, so PatientExists
			// reads it next, and to tPatient_Import, so a later run finds the same GUID.
			if(patientGUID == Guid.Empty)
			{
				patientGUID = Guid.NewGuid();
				patient["PatientGUID"] = patientGUID.ToString("N");
				UpdateImportTable(patient);
			}

			patInf.PatientGUID = patientGUID;

			return patInf;
		}

		/// <summary>
		/// Looks the GUID up in the target PatientDetails table; an empty GUID or no match gives
		/// -1.
		/// </summary>
		private int PatientExists(object objGUID)
		{
			int patientID = -1;

			Guid guidPatient = DBUtilities.ConvertToGUID(objGUID);

			if(guidPatient != Guid.Empty)
			{		
				SqlCommand cmd = new SqlCommand();
				cmd.CommandType = CommandType.Text;
				cmd.CommandText = "SELECT PatientID FROM PatientDetails WHERE PatientGUID=@PatientGUID";
				SqlParameter param = cmd.Parameters.Add("@PatientGUID", SqlDbType.UniqueIdentifier);
				param.Value = guidPatient; 

				int result = obdaTarget.ExecuteScalar(cmd);

				if(result >= 0)
					patientID = result;				
				
				cmd.Dispose();
			}
			return patientID;
		}
		
		/// <summary>
		/// Stores the details and the optional address in one PatientAdd call and returns its
		/// patient ID.
		/// </summary>
		private int StorePatient(IPatientDetails patInf, DataRow patient, MyoPatientInfo myoPatInf)
		{
			IAddressDetails addrInf = FillAddressDetails(patient, myoPatInf);

			return dsdl.PatientAdd(patInf, addrInf, true);
		}

		/// <summary>
		/// No address object is built unless the source row has a Place, so Street and Zip alone
		/// are not stored.
		/// </summary>
		private IAddressDetails FillAddressDetails(DataRow patient, MyoPatientInfo myoPatInf)
		{
			IAddressDetails addrInf = null;

			string place = DBUtilities.ConvertToString(patient["Place"]);

			if(place.Length > 0)
			{
				addrInf = dsdl.AddressNew();
				addrInf.City = place;
				addrInf.Address = DBUtilities.ConvertToString(patient["Street"]);
				addrInf.PostCode = DBUtilities.ConvertToString(patient["Zip"]);
				addrInf.Email = myoPatInf.Email;
				addrInf.Mobile = myoPatInf.MobilePhone;
				addrInf.Phone = myoPatInf.Telephone;
				addrInf.Fax = myoPatInf.Fax;
			}

			return addrInf;
		}

		/// <summary>
		/// Converts tmModified with ConvertCTimeTicksToDateTime; when that yields
		/// DBUtilities.MinDate, the current time is used instead.
		/// </summary>
		private static DateTime TmMofified(DataRowView drv)
		{
			DateTime tmModified = DBUtilities.ConvertCTimeTicksToDateTime(drv["tmModified"]);
			
			if(tmModified.CompareTo(DBUtilities.MinDate) == 0)
			{
				tmModified = DateTime.Now;
			}

			return tmModified;
		}

		/// <summary>
		/// Inserts the source ID to GUID mapping that AllPatients joins back as PatientGUID; the
		/// GUID is read from the row, where PatientDetails has just stored it.
		/// </summary>
		private void UpdateImportTable(DataRow patient)
		{
			string patGeneratedGUID = DBUtilities.ConvertToString(patient["PatientGUID"]);
			int patId = DBUtilities.ConvertToInt(patient["ID"]);

			OleDbCommand cmd = new OleDbCommand();
			cmd.CommandType = CommandType.Text;
			cmd.CommandText = "INSERT INTO tPatient_Import (SourceID, ImportGUID) VALUES (?, ?)";

			OleDbParameter param = cmd.Parameters.Add("SourceID", OleDbType.BigInt);
			param.Value = patId;

			param = cmd.Parameters.Add("ImportGUID", OleDbType.Char);
			param.Value = patGeneratedGUID;
			
			obdaSource.ExecuteNonQuery(cmd);
		}
	}
}
