/*
 * Holds the shared state and callback plumbing for a database import. This includes source and
 * target data adapters, the home company ID and GUID, job type lists, a cancel flag and five
 * events. Subclasses override the virtual Get* methods and CheckImportAbility, which here do
 * nothing or return false. They call the protected Raise* helpers to reach the host for user
 * questions, editor paths, translations and progress. CreateGUIDTable uses the source adapter
 * directly, so DataAdapterSource must be set before it runs. ImportJobType pairs a job type ID
 * with an importable job type string.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace MELTAZA.ELNOREN.Data
{
	public abstract class DBUpdateBase
	{
    protected string importDbGuid;
		protected bool cancelImport;
		protected int homeCompanyID;
		protected ArrayList jobTypesAvailable;
		protected ArrayList jobTypesToImport;
		protected IOBDataAdapter obdaSource;
		protected IOBDataAdapter obdaTarget;
		protected Guid homeCompanyGUID;

		protected DBUpdateBase()
		{
			cancelImport = false;
			homeCompanyGUID = Guid.Empty;
			obdaSource = null;
			obdaTarget = null;
			homeCompanyID = -1;
		}

    public string ImportDbGuid
    {
      get { return importDbGuid; }
      set { importDbGuid = value; }
    }

		public bool CancelImport
		{
			get { return cancelImport;}
			set { cancelImport = value;}
		}

		public int HomeCompanyID
		{
			get{return homeCompanyID;}
			set{homeCompanyID = value;}
		}

		public Guid HomeCompanyGUID
		{
			get{return homeCompanyGUID;}
			set{homeCompanyGUID = value;}
		}

		public object DataAdapterSource
		{
			get{return obdaSource;}
			// The cast means assigning an object that does not implement IOBDataAdapter throws
			// InvalidCastException, while null is stored as is.
			set{obdaSource = (IOBDataAdapter)value;}
		}

		public object DataAdapterTarget
		{
			get{return obdaTarget;}
			set{obdaTarget = (IOBDataAdapter)value;}
		}

		/// <summary>
		/// The setter always ends by storing the passed value, so assigning null leaves the
		/// property null.
		/// </summary>
		public ArrayList JobTypesToImport
		{
			get{return jobTypesToImport;}
			set
			{
				if(this.jobTypesToImport == null)
				{
					jobTypesToImport = new ArrayList();
				}
				jobTypesToImport = value;
			}
		}

    #region Delegates

		private OnAskUser onAskUser;
		private OnEnsureCompatible onEnsureCompatible;
		private OnGetEditorPath onGetEditorPath;
		private OnGetTranslation onGetTranslation;
		private OnImportProgress onImportProgress;

		public event OnAskUser AskUser 
		{
			// Synchronized on an instance accessor locks the object itself, so concurrent add and
			// remove calls cannot interleave their read-modify-write of the delegate field and
			// drop a handler.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { 
				this.onAskUser = (OnAskUser) Delegate.Combine(this.onAskUser, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { 
				this.onAskUser = (OnAskUser) Delegate.Remove(this.onAskUser, value); }
		}

		public event OnEnsureCompatible EnsureCompatible
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add{
				this.onEnsureCompatible = (OnEnsureCompatible) Delegate.Combine(onEnsureCompatible, value);}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove{
				this.onEnsureCompatible = (OnEnsureCompatible)Delegate.Remove(onEnsureCompatible, value);}
		}

		public event OnGetEditorPath GetEditorPath
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add{
				this.onGetEditorPath = (OnGetEditorPath) Delegate.Combine(onGetEditorPath, value);}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove{
				this.onGetEditorPath = (OnGetEditorPath) Delegate.Remove(onGetEditorPath, value);}
		}

		public event OnGetTranslation GetTranslation
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add{
				this.onGetTranslation = (OnGetTranslation) Delegate.Combine(onGetTranslation, value);}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove{
				this.onGetTranslation = (OnGetTranslation) Delegate.Remove(onGetTranslation, value);}
		}

    public event OnImportProgress ImportProgress
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        this.onImportProgress = (OnImportProgress) Delegate.Combine(onImportProgress, value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        this.onImportProgress = (OnImportProgress) Delegate.Remove(onImportProgress, value);
      }
    }

    #endregion

    /// <summary>
    /// In this base class the method returns false, so an import reports itself as not possible
    /// unless a subclass overrides it.
    /// </summary>
    public virtual bool CheckImportAbility(){return false;}
		public virtual void GetAddressDetails(){}
		public virtual void GetCompanyDetails(){}
		public virtual void GetGroupDetails(){}
		public virtual void GetJobData(){}
		public virtual void GetJobs(){}
		public virtual void GetOrders(){}
		public virtual void GetPatientDetails(){}

		/// <summary>
		/// Creates a lookup table named after sourceTableName plus "_Import" with SourceID and
		/// ImportGUID columns. For example, "Jobs" gives [Jobs_Import]. Any "]" in the name is
		/// doubled so it stays inside the bracketed identifier, and a null name yields [_Import].
		/// ImportGUID holds 32 characters, the length of a GUID written without hyphens.
		/// </summary>
		protected void CreateGUIDTable(string sourceTableName)
		{
			//First I need to create a guid table for lookups on the individual import
			string sql = "CREATE TABLE [" + (sourceTableName ?? "").Replace("]", "]]") + "_Import] ( [SourceID] INT, [ImportGUID] TEXT(32))";
			bool b = obdaSource.FindTable(sourceTableName + "_Import");
			// The table is created only when FindTable reports it absent, so calling this again
			// for the same source table adds nothing.
			if(b == false)
			{
				obdaSource.ExecuteNonQuery(sql);
			}
		}

		/// <summary>
		/// Each Raise helper checks its delegate for null first, so raising with no subscribers
		/// does nothing.
		/// </summary>
		protected void RaiseEnsureCompatible(object sender, EnsureCompatibleEventArgs e)
		{
			if(onEnsureCompatible != null)
			{
				onEnsureCompatible(sender, e);
			}
		}

		protected void RaiseGetEditorPath(object sender, GetEditorPathEventArgs e)
		{
			if(onGetEditorPath != null)
			{
				onGetEditorPath(sender, e);
			}
		}

		/// <summary>
		/// txt is passed by ref so handlers can replace the text. With several handlers each sees
		/// the previous one's result, and with none the caller's text is unchanged.
		/// </summary>
		protected void RaiseGetTranslation(object sender, int id, ref string txt)
		{
			if(onGetTranslation != null)
			{
				onGetTranslation(sender, id, ref txt);
			}
		}

		protected virtual void RaiseAskUser(object sender, object blob, object frm)
		{
			if(onAskUser != null)
			{
				// Handlers receive this instance as sender, not the sender argument.
				onAskUser(this, blob, frm);
			}
		}

		protected virtual void RaiseImportProgress(object sender, ImportProgressEventArgs args)
		{
			if(onImportProgress != null)
			{
        // An empty CurrentAction is replaced with "Import" on the caller's args object before the
        // event fires, so the caller sees that change afterwards.
        if (args.CurrentAction.Length > 0)
        {
          this.onImportProgress(this, args);
        }
        else
        {
          args.CurrentAction = "Import";
          this.onImportProgress(this, args);
        }
			}
		}
		
	}

  #region Helper classes

  public class ImportJobType
  {
    private string id;
    private string importableJobType;

    public ImportJobType(string jobTypeID, string importableJobType)
    {
      this.id = jobTypeID;
      this.importableJobType = importableJobType;
    }

    public string JobTypeID
    {
      get { return this.id; }
      set { this.id = value; }
    }

    public string ImportableJobType
    {
      get { return this.importableJobType; }
      set { this.importableJobType = value; }
    }
  }
	#endregion
}
