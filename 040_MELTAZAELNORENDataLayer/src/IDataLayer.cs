/*
 * Declares the contracts of a data layer: a job sort enum, property-only record interfaces for
 * packages, patients, technicians, database versions, users and orders, and IAlveRix, the facade
 * that creates, stores, fetches and deletes those records. The record interfaces carry no logic,
 * so all behaviour sits behind IAlveRix. Most of its members take a loosely typed object reference
 * and return arrays of the record interfaces. Most table groups follow a New, Add, Get and Delete
 * pattern, and InitDatabase takes the connection settings.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;


namespace MELTAZA.ELNOREN.DataLayer
{
    #region Enums digested by calling methods
    
    public enum JobSort
	{
		/// <summary>
		/// The members after NoSort take consecutive values, so CreatedASC is 1 and ModifiedDESC is
		/// 4; inserting a member renumbers every later one, which matters wherever the integer
		/// value is stored or compared.
		/// </summary>
		NoSort =0,
		CreatedASC,
		CreatedDESC,
		ModifiedASC,
		ModifiedDESC,
		/// <summary>
		/// The job list's sorts. JobGet's SQL names only the members above, so these take its
		/// default order.
		/// </summary>
		DateDesc,
		JobDate,
		JobDateDesc,
		JobDateAscending,
		JobDateDescending,
		DateCreated,
		DateModified,
		DateModifiedReverse,
		JobReference,
		JobRefAscending,
		JobRefDescending,
		JobTicketNoAscending,
		JobTicketNoDescending,
		ProgressStatusAscending,
		ProgressStatusDescending
	}

    #endregion

    /// <summary>
    /// PackageGroupID has the same name and type as the key of IPackageGroup.
    /// </summary>
    public interface IPackage
    {
        int PackageID { get; set; }
        int PackageGroupID { get; set; }
        string PackageName { get; set; }
        string VersionLabel { get; set; }
        /// <summary>
        /// Unlike the byte[] TimeStamp of patients and technicians, this one is a DateTime.
        /// </summary>
        DateTime TimeStamp { get; set; }
    }

    public interface IPackageGroup
    {
        int PackageGroupID { get; set; }
        string PackageGroupName { get; set; }
    }

    public interface IPatientDetails
    {
        int PatientID { get; set; }
        int CompanyID { get; set; }
        int ImportID { get; set; }

        bool		Changed				    {get;set;}
        DateTime	DateOfBirth			    {get;set;}
        string		FirstName			    {get;set;}
        string		LastName			    {get;set;}
        string		Notes				    {get;set;}
        Guid		PatientGUID			    {get;set;}
        int			AddressID			    {get;set;}
        byte[]		Photo				    {get;set;}
        PatientGender Gender				{get;set;}
        /// <summary>
        /// Get-only through this interface, as is DisplayName, so neither can be assigned by
        /// callers holding an IPatientDetails.
        /// </summary>
        string		GenderString		    {get;}
        byte[]		TimeStamp			    {get;set;}
        string		InsuranceNumber			{get;set;}
        string		DisplayName			    {get;}
        DateTime	LastAccess			    {get;set;}

        List<MELTAZA.ELNOREN.Applications.IImages>	ImageList	        {get;set;}

        /// <summary>
        /// Every class already satisfies this through object.ToString, so redeclaring it here does
        /// not force an override.
        /// </summary>
        string ToString();
        /// <summary>
        /// Returns the interface type, so callers need no cast to keep working with the copy; how
        /// deep the copy goes is left to the implementation.
        /// </summary>
        IPatientDetails Clone();
        bool		ImageListContainsKey( string key );
    }

    public interface ITechnicianDetails
    {
        string	    FirstName {get;set;}
        string	    LastName {get;set;}
        string	    DisplayName { get; }
        int		    CompanyID {get;set;}
        Guid	    TechnicianGUID {get;set;}
        int		    AddressID {get;set;}
        int		    TechnicianID {get;set;}
        int			ImportID {get;set;}
        byte[]		TimeStamp {get;set;}
    }

    /// <summary>
    /// Nothing in the interface keeps the three numeric parts and the Version string in step.
    /// </summary>
    public interface IVersionDB
    {
        int			OBCCVersionMajor {get;set;}
        int			OBCCVersionMinor {get;set;}
        int			OBCCVersionRevision {get;set;}
        string		Version {get;set;}
    }

    public interface IVersionDetails
    {
        int			VersionID { get; set; }
        int			JobID { get; set; }
        string		OwnerVersion { get; set; }
        string		OwnerName { get; set; }
        Guid		OwnerGUID { get; set; }
    }

    /// <summary>
    /// Each Enc property is get-only and matches a settable member by name; the interface leaves
    /// how their values are produced to implementers.
    /// </summary>
    public interface IUserDetails
    {
        string	OBTP {get;set;}
        string	EditorID {get;set;}
        int		UserID {get;set;}
        DateTime LastLogin {get;set;}
        string	PUP {get;set;}
        string	UserName {get;set;}
        string	EncUserName {get;}
        string	EncPUP {get;}
        string	EncOBTP {get;}
        int		SecurityLevel {get;set;}
    }

    /// <summary>
    /// All the dates are non-nullable DateTime, so an unset date has to be held as some ordinary
    /// DateTime value chosen by the implementation.
    /// </summary>
    public interface IOrders
    {
        int			OrderID {get;set;}
        int			AddressID {get;set;}
        int			TechnicianID {get;set;}

        DateTime	DateRequired {get;set;}
        DateTime	DateSent {get;set;}
        DateTime	ToolPathDate {get;set;}
        DateTime	DateForwarded {get;set;}
        DateTime	DateToBeDispached {get;set;}
        string		FileName {get;set;}
        string		OrderNote {get;set;}
        string		FileType {get;set;}
        Guid		OrderGUID {get;set;}
        string		CustomerOrderRef {get;set;}
        int			JobID {get;set;}
        DateTime	OrderCreatedDate {get;set;}
        DateTime	DateClosed {get;set;}
        string		CustomerLanguage {get;set;}
        bool		PartDelivery {get;set;}
    }

    /// <summary>
    /// Dispose is declared directly rather than through IDisposable, so a variable typed as
    /// IAlveRix cannot be used in a using statement and must be disposed by an explicit call.
    /// </summary>
    public interface IAlveRix
	{
        event System.EventHandler<CurrentActionProgressEventArgs> ActionProgress;

		void Dispose();

        System.Data.DataSet ProductionSearchGet();

        bool LibraryValueSetSaveRequired(MELTAZA.ELNOREN.Data.LibraryValueSetQueryEventArgs e);
        bool LibraryValueSetLoadRequired(MELTAZA.ELNOREN.Data.LibraryValueSetQueryEventArgs e);
        bool LibraryValueSetDeletionRequired(MELTAZA.ELNOREN.Data.LibraryValueSetQueryEventArgs e);
        bool LibraryValueSetQueryOfType(MELTAZA.ELNOREN.Data.LibraryValueSetQueryEventArgs e);

        int ConnectionTimeout { get; set; }

		/// <summary>
		/// Takes every connection setting as a string and reports the outcome as a bool.
		/// </summary>
		bool InitDatabase(	string dbType,
							string dbSource,
							string dbName,
							string userName,
							string password);

		//CompanyInfoTable

		int					CompanyAdd(object companyDetails, object addressDetails, bool enforceStoring);
		int					CompanyDelete(object companyDetails);
		ICompanyDetails		CompanyNew();
		ICompanyDetails[]	CompanyGet(object reference);

		//GroupDetailsTable

		bool				GroupRemovePatient(object groupObject, object patientObject);
		bool				GroupAddPatient(object group, object patient);
		bool				GroupDelete(object groupObject);
		/// <summary>
		/// Like the other Add methods, takes the record as a plain object plus an enforceStoring
		/// flag and returns an int.
		/// </summary>
		int					GroupAdd(object groupDetails, bool enforceStoring);
		IGroupDetails		GroupNew();
		IGroupDetails[]	GroupGet(object reference);

		//Patient

		int					PatientAdd(object		patientDetails,
									   object		addressDetails,
									   bool			enforceStoring);
		int					PatientDelete(object patientDetails);
		IPatientDetails		PatientNew();
        /// <summary>
        /// The only Get method that also takes a DateTime, passed alongside the reference.
        /// </summary>
        IPatientDetails[]   PatientGet(object reference, DateTime lastAccess);
		bool				PatientMemberOfGroup(object	groufRef,
												 int patientID);
		IPatientDetails		PatientGetFromBlob(MELTAZA.ELNOREN.Data.IDataAccessible blob );

		//TechnicianDetailsTable

		int							TechnicianAdd(	object		technicianDetails,
													object		addressDetails,
                                                    bool		enforceStoring);
		void						TechnicianDelete(object patientDetails);
		ITechnicianDetails			TechnicianNew();
		ITechnicianDetails[]		TechnicianGet(object reference);

        /// <summary>
        /// Takes two flags, enforceStoring and append, where the other Add methods take at most
        /// enforceStoring.
        /// </summary>
        int         JobAdd(	object	job, object data, bool enforceStoring, bool append );
        int         JobDelete( object job );
        IJobIndex	JobNew();
        IJobIndex   JobGetFromBlob(MELTAZA.ELNOREN.Data.IDataStorable blob);
        /// <summary>
        /// The only Get method here with an ordering argument.
        /// </summary>
        IJobIndex[] JobGet( object reference, object blob, JobSort sort );
        bool        JobRefExists(object reference);

		//Image

		MELTAZA.ELNOREN.Applications.IImages		ImageNew();
		int							ImageDelete( object image );
		int							ImageAdd(	object	image,
												bool	enforceStoring );
		MELTAZA.ELNOREN.Applications.IImages[]		ImageGet(object reference);

		//AddressDetailsTable

		MELTAZA.ELNOREN.Data.IAddressDetails			AddressNew();
		int									AddressDelete(object addressDetails);
		int									AddressAdd(	object		addressDetails,
														bool		enforceStoring);
		MELTAZA.ELNOREN.Data.IAddressDetails[]		AddressGet(object reference);
		MELTAZA.ELNOREN.Data.IAddressDetails[]		AddressGetAll(object reference);

		//OrdersTable

		IOrders							OrderNew();
        /// <summary>
        /// Overloaded: one form takes just the order, the other adds a data blob; updates go
        /// through OrderUpdate instead.
        /// </summary>
        int								OrderAdd(object reference);
        int								OrderAdd(object order, object dataBlob);
        int								OrderAddFromBlob(MELTAZA.ELNOREN.Data.IDataInspectable blob, int jobID);
        int                             OrderUpdate(object reference);
        /// <summary>
        /// The date to set is named by the whichDate string rather than an enum, so its accepted
        /// values are not checked at compile time.
        /// </summary>
        int								OrderDateSent(	string				whichDate,
														int					orderID,
														DateTime			date);
		IOrders[]						OrderGet(object reference, object blob);

		//Data Handling

		void							SetDataBlobHeadData(	object		jobDet,
																object		blob,
																int			companyID);

		//UserDetailsTable

		IUserDetails					UserDetailsNew();
		int								UserDetailsAdd(object reference);
		void							UserDetailsDelete(object reference);
		IUserDetails[]						UserDetailsGet(object reference);

		//VersionDBTable

		IVersionDB						VersionDBNew();
		int								VersionDBAdd(object reference);
		IVersionDB[]					VersionDBGet(object reference);

		//VersionDetailsTable

		IVersionDetails					VersionDetailsNew();
		int								VersionDetailsAdd(object reference);
		IVersionDetails[]					VersionDetailsGet(object reference);

		//JobTypeGroup

		IJobTypeGroup[]					JobTypeGroupGet(object reference);
		IJobTypeGroup					JobTypeGroupNew();
		
		/// <summary>
		/// Returns an untyped ArrayList, so callers must cast each element.
		/// </summary>
		ArrayList						DBVersionInfo();

        /// <summary>
        /// A read-only property despite its Get prefix.
        /// </summary>
        string                          GetHostName { get; }
                
        /// <summary>
        /// Both methods return nothing, so any result has to come back through the ArrayList
        /// argument or the data blob.
        /// </summary>
        void RecentPropertiesGet(MELTAZA.ELNOREN.Data.IDataAccessible dataBlob, ArrayList propertiesList);
        void HistoricalPropertiesGet(MELTAZA.ELNOREN.Data.IDataAccessible dataBlob, ArrayList propertiesList);
        /// <summary>
        /// Settable, so the adapter in use can be swapped after construction.
        /// </summary>
        MELTAZA.ELNOREN.Data.IOBDataAdapter DataAdapter { get; set; }
	}    
}
