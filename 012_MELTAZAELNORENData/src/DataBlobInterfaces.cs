using System;
using System.Collections;
using System.Data;

namespace MELTAZA.ELNOREN.Data
{
    /// <summary>Task and state object provided to support the process of obtaining store to or retrieving a 
    /// data blob from a read-write service component. Application defines instantiation state object 
    /// and retrieval state for data blobs outside a service component, the methods encapsulated by the
    /// interface implementation then support invokation by the service adapter/manager</summary>
    public interface IDataAccessible
    {
        /// <summary>Obtain a read-only copy of the most recent version of a job property in the data blob</summary>
        /// <param name="key">The title of the property and element containing its data in the serialized XML</param>
        /// <returns>Value object in blob at key</returns>
        object GetJobValue ( string key );

        /// <summary>Overload to GetJobValue, to provide a default upon request if does not exist in the blob</summary>
        /// <param name="key">The title of the property and element containing its data in the serialized XML</param>
        /// <param name="defaultValue">Value object to be returned if key is not found in blob</param>
        /// <returns></returns>
        object GetJobValue(string key, object defaultValue);

        /// <summary>Overload to GetJobValue, to provide version by group and package name directly,
        /// without creation of PropertyPackage object</summary>
        /// <param name="key">The title of the property and element containing its data in the serialized XML</param>
        /// <param name="packageGroupName">Group of packages to provide equipment\app layer setting for DBare</param> 
        /// <param name="packageName">Name of package to be used, usually aligning with the param set name in the 
        /// equipment or client application</param>
        /// <returns>Value object in blob at key</returns>
        object GetJobValue(string key, string packageGroupName, string packageName);

        /// <summary>Combination GetJobValue that specifies default and version by group and package name</summary> 
        /// <param name="key">The title of the property and element containing its data in the serialized XML</param>
        /// <param name="defaultValue">Value object to be returned if key is not found in blob</param>
        /// <param name="packageGroupName">Group of packages to provide equipment\app layer setting for DBare</param> 
        /// <param name="packageName">Name of package to be used, usually aligning with the param set name in the 
        /// equipment or client application</param>
        /// <returns>Value object in blob at key</returns>
        object GetJobValue(string key, object defaultValue, string packageGroupName, string packageName);

        /// <summary>Get a version of a property <default value> specifying the package to which this property 
        /// will be associated</summary>
        /// <param name="key">The title of the property and element containing its data in the serialized XML</param>
        /// <param name="defaultValue">Value object to be returned if key is not found in blob</param>
        /// <param name="package">Package defines a group of values that are to be managed and retrieved together</param>
        /// <returns>Value object in blob at key</returns>
        object GetJobValue(string key, object defaultValue, IPackage package);

        /// <summary>Set a job value in the data blob</summary>
        /// <param name="key">The title of the property and element containing its data in the serialized XML</param>
        /// <param name="newValue">Value object to be inserted alongside name value in blob - if the object is 
        /// blob_ds the data will be merged</param>
        /// <param name="cat">Category of property change to support output serialisation</param>
        /// <param name="editor">Name of application module that introduced change, enables events to be pumped in future</param>
        /// <returns>True if the operation succeeds</returns>
        bool SetJobValue(string key, object newValue, Category cat, string editor);

        /// <summary>
        /// Overloads with a package let one key hold a separate value in each package.
        /// </summary>
        bool SetJobValue(string key, object value, Category cat, string editorName, IPackage package);
        /// <summary>
        /// The version label and the package are both given, so the label picks a version within
        /// that package.
        /// </summary>
        bool SetJobValue(string key, object value, Category cat, string editorName, string versionLabel, IPackage package);
        /// <summary>
        /// The last parameter is a string holding the package name, paired with the group name
        /// before it.
        /// </summary>
        bool SetJobValue(string key, object value, Category cat, string editorName, string packageGroupName, string package);

        /// <summary>To return whether the data blob possesses the specified property. Default version of this 
        /// will search with no package group name, ie across packages, and therefore will only be able to return 
        /// a simple true\false condition.</summary>
        /// <param name="key">The title of the property and element containing its data in the serialized XML</param>
        /// <returns>The value exists YES | NO (ie not in the blob)</returns>
        bool JobValueExists(string key);

        /// <summary>Overload. Query whether there is at least one value of 'key' in the blob. Can be provided
        /// with a group or package of properties in which to search for the property</summary> 
        /// <param name="key">The title of the property and element containing its data in the serialized XML</param>
        /// <param name="package">The package name to be used for the search</param>
        /// <returns>The value exists YES | NO (ie not in the blob)</returns>
        bool JobValueExists(string key, IPackage package);

        /// <summary>Overload to JobValueExists. Enables caller to search for a specific version of a value...<BR/>
        /// Package context is defined by the context of the version label in the absence of a more specific version</summary>
        /// <param name="key">The title of the property and element containing its data in the serialized XML</param>
        /// <param name="package">The package name to be used for the search</param>
        /// <param name="versionLabel">The label on the version that we are interested in. In effect a unique key preceding
        /// timestamp in the hierarchy of key:version:timestamp</param>
        /// <returns>The value exists YES | NO (ie not in the blob)</returns>
        bool JobValueExists(string key, string versionLabel, IPackage package);

        /// <summary>Overload to JobValueExists. Enables caller to search for a specific version of a value...<BR/>
        /// Package context is defined by the context of the timestamp version in the absence of a more specific version</summary>
        /// <param name="key">The title of the property and element containing its data in the serialized XML</param>
        /// <param name="package">The package name to be used for the search</param>
        /// <param name="timestamp">The timestamp on the version that we are interested in. In effect a unique key preceded
        /// by version label and property key in the hierarchy of key:version:timestamp</param>
        /// <returns>The value exists YES | NO (ie not in the blob)</returns>
        bool JobValueExists(string key, DateTime timestamp, IPackage package);       
        
        /// <summary>wrapper for remove job property (equipment may be storing in place)</summary>
        /// <param name="key">The title of the property and element containing its data in the serialized XML</param>
        /// <returns>True if the operation succeeds</returns>
        bool DeleteJobValue(string key);

        /// <summary>Set a wrapper for remove job property (equipment may be storing in place)</summary>
        /// <param name="key">The title of the property and element containing its data in the serialized XML</param>
        /// <param name="package">Package attribute of value to be removed</param>
        /// <returns>True if the operation succeeds</returns>
        bool DeleteJobValue(string key, IPackage package);

        /// <summary>Remove data from order blob</summary>
		/// <param name="key">The title of the property and element containing its data in the serialized XML</param>
		/// <param name="orderID">Order containing data to be deleted</param>
        /// <returns>True if the operation succeeds</returns>
        bool DeleteOrderValue(string key, int orderID);

        /// <summary>Remove data from order blob with package attribute specified</summary>
		/// <param name="key">The title of the property and element containing its data in the serialized XML</param>
        /// <param name="package">Package attribute of value to be removed</param>
		/// <param name="orderID">Order containing data to be deleted</param>
        bool DeleteOrderValue(string key, int orderID, IPackage package);

        /// <summary>Remove data from the data blob associated with the given package name. Since the blob can
        /// store multiple versions of the same property in versioned packages specific versions may be 
        /// targeted\removed as well</summary>
        /// <param name="package">The package to remove all data from</param>
        /// <returns>True if operation succeeds</returns>
        bool ClearJobValuesForPackage(IPackage package);

        /// <summary>Remove data from the data blob associated with the given package name, permitting 
        /// selective removal of values by specifying a list of properties contants to remove it</summary>
        /// <param name="package">The package to remove all data from</param>
        /// <param name="exceptProperties">List of property names that should NOT be removed from the package</param>
        /// <returns>True if operation succeeds</returns>
        bool ClearJobValuesForPackage(IPackage package, ArrayList exceptProperties);

        /// <summary>Clean state package from blob content</summary>
        /// <param name="package">The package to remove all data from</param>
        /// <returns>True if operation succeeds</returns>
        bool ClearStateValuesForPackage(IPackage package);

        /// <summary>Clean data from package in state data blob - retrain data in exceptProperties list</summary>
        /// <param name="package">The package to remove all data from</param>
        /// <param name="exceptProperties">List of property names that should NOT be removed from the package</param>
        /// <returns>True if operation succeeds</returns>
        bool ClearStateValuesForPackage(IPackage package, ArrayList exceptProperties);

        /// <summary>
        /// The orderID limits the clear to that order section, so the job and state sections are
        /// not addressed.
        /// </summary>
        bool ClearOrderValuesForPackage(IPackage package, int orderID);

        /// <summary>
        /// The extra flag decides whether an emptied package is removed as well.
        /// </summary>
        bool ClearOrderValuesForPackage(IPackage package, int orderID, bool removePackageIfEmpty);
                
        /// <summary>To return whether the data blob possesses the specified property within the package of the 
        /// specified group and name</summary>
        /// <param name="key">The title of the property and element containing its data in the serialized XML</param>
        /// <param name="packageGroupName">The name of the package group within which to restrict search</param>
        /// <param name="packageName">The package within which to restrict search - the package belongs to 
        /// package group<name> given</param>
        /// <returns>True if at least one value has the specified key</returns>
        bool JobValueExists(string key, string packageGroupName, string packageName);
        /// <summary>Return a named property from the state data blob to the equipment.
		/// <P>Update 6/97 - if a value does not exist in the blob for the state section for a patient, then a pointer
		/// to the default value in the IBlobState (next call up the chain) will be supplied and the data stored
		/// in the super class data - this is done in the method below in a fashion analogous to the TypeID,
		/// Version, TypeName in ExaminerDataBlobState. If the value does not exist in the blob however, and the
		/// default value does not exist in IBlobState, then the interpreter will still trap out for state values
		/// not existing (6/97)
		/// <P>blobDataSet will contain xml of a similar structure to the job blob, with group elements containing property descriptors:
		/// - defn: eyeRefAcceptanceG (quoted so that not confused with job elements with same names
		/// - identification data: packagName, packageVersion, timestamp
		/// - property name in element
		/// - data</summary>
		/// <param name="key">Name of element containing data desired by equipment</param>
        object GetStateValue(string key);

        /// <summary>Return specified state property from state blob (overload to define default value)</summary>
		/// <param name="key">Name of element containing data desired by equipment</param>
		/// <param name="defaultValue">Value returned if key is not found in blob</param>
        object GetStateValue(string key, object defaultValue);

        /// <summary>overload to Blob get, enabling user to specify the package we are looking for in the state data (6/97)</summary>
		/// <param name="key">Name of element containing data desired by equipment</param>
		/// <param name="package">Package contains group & name used to derive property value</param>
        object GetStateValue(string key, object defaultValue, IPackage package);

        /// <summary>Set a named property from the state data blob in application</summary>
        bool SetStateValue(string key, object newValue, Category cat, string editor);

        /// <summary>Query whether the state section of the data blob contains a property</summary>
		/// <param name="key">Name of element containing data desired by equipment</param>
        bool StateValueExists(string key);

        /// <summary>Query whether the state section of the data blob contains a property in a specific package</summary>
		/// <param name="key">Name of element containing data desired by equipment</param>
		/// <param name="package">Package of form: name<group.name, along with keyed item, serve to select specific state to be decoded</param>
        bool StateValueExists(string key, IPackage package);

        /// <summary>Query whether the state section of the data blob contains a property in a specific key</summary>
		/// <param name="key">Name of element containing data desired by equipment</param>
		/// <param name="packageGroup">Group of packages to use in state determination for DBare</param> 
		/// <param name="packageName">Name of package to use within group of packages in state determination for DBare</param>
        bool StateValueExists(string key, string packageGroup, string packageName);

        /// <summary>Remove a specific property from the state data section in the blob, the remove will not
		/// affect the parent blob, since an inherited blob is provided with cached data</summary>
		/// <param name="key">Name of element containing data desired by equipment</param>
        bool DeleteStateValue(string key);

        /// <summary>Remove a specific package from the state data section in the blob, the remove will not
		/// affect the parent blob, since an inherited blob is provided with cached data
		/// </summary>
		/// <param name="key">Name of element containing data desired by equipment</param>
		/// <param name="package">Package isn't a package as we know it... contains package group name only</param>
        bool DeleteStateValue(string key, IPackage package);

        /// <summary>
        /// Query parent data - level specifies one of the well known levels of data in the parent graph
        /// </summary>
        /// <param name="level"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        object GetParentValue(ParentDataLevel level, string key);

        /// <summary>
        /// To retrieve parent data with a default value applied as we go. Default is returned if value is null for non
        /// existent row or null value - ie this is a convenience function that can be left out in the end for purity, but
        /// is useful for me for now
        /// </summary>
        /// <param name="level"></param>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        object GetParentValue(ParentDataLevel level, string key, object defaultValue);
        /// <summary>
        /// Order and address values are chosen by integer ID, because several orders or addresses
        /// can sit under one level. The defaultValue overloads mirror GetParentValue.
        /// </summary>
        object GetParentOrderValue(string key, int orderID);
        object GetParentOrderValue(string key, int orderID, object defaultValue);
        object GetParentAddressValue(string key, int addressID);
        object GetParentAddressValue(string key, int addressID, object defaultValue);

        /// <summary>Return a flag denoting whether the specified property exists within the order blob</summary>
        bool ParentOrderValueExists(string key, int orderID);

        /// <summary>
        /// Query additional parent data - name specifies the name of the table to delve into (generalize later to include a query for more context back?)
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        object GetAdditionalValue(string tableName, string key, object defaultValue);
        /// <summary>
        /// Without a rowID the caller cannot pick a row. The rowID overload addresses one row of
        /// the named table.
        /// </summary>
        object GetAdditionalValue(string tableName, string key);
        object GetAdditionalValue(object rowID, string tableName, string key, object defaultValue);
        /// <summary>
        /// Returns a success flag, matching SetParentValue.
        /// </summary>
        bool SetParentOrderValue(string key, int orderID, object newValue);
        bool SetParentAddressValue(string key, int addressID, object newValue);

        /// <summary>Return the address of the specified type at the parent data blob level</summary>
        object GetParentAddressValue(string key, ParentDataLevel whichAddressLevel, object defaultValue);

        /// <summary>Return the address of the specified type at the order data blob level</summary>
        object GetParentAddressValue(string key, ParentDataLevel whichAddressLevel, int orderID, object defaultValue);


        /// <summary>
        /// Address setters come in three forms: by addressID, by level, or by level plus orderID
        /// for an order's own address.
        /// </summary>
        bool SetParentAddressValue(string key, ParentDataLevel whichAddressLevel, object value);

        /// <summary>Set the address value in the order blob</summary>
        bool SetParentAddressValue(string key, ParentDataLevel whichAddressLevel, int orderID, object value);

        /// <summary>
        /// To set a value in a given parent data blob level & key - only at key/keys.
        /// <br/>
        /// It is the Owner of the blob who controls the serialisation back to a persistent store (disk or RDBMS)<br/>
        /// eg: equipment may write job and state blobs back to disk; the order handler (job & patient) may write the database back to the RDBMS<br/>
        /// </summary>
        /// <param name="level"></param>
        bool SetParentValue(ParentDataLevel level, string key, object newValue);

        /// <summary>
        /// Mirrors the GetAdditionalValue overloads, with and without a rowID.
        /// </summary>
        bool SetAdditionalValue(string tableName, string key, object value);
		/// <summary>
		/// rowID is an object, so the row key can be any type the table uses.
		/// </summary>
		bool SetAdditionalValue(object rowID, string tableName, string key, object value);

        /// <summary>
        /// Check whether a given value exists in the parent data blob to be managed. Flag whether it is in the cached parentDataSet
        /// or whether it has to be retrieved from the RDBMS
        /// </summary>
        /// <param name="level"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        bool ParentValueExists(ParentDataLevel level, string key);

        /// <summary>Query a value specified from the print section of the data blob. </summary>
		/// <param name="key">Name of element containing data desired by equipment</param>
        object GetPrintValue(string key);

        /// <summary>overload to Blob get Print</summary>
		/// <param name="key">Name of element containing data desired by equipment</param>
		/// <param name="defaultValue">Value returned if key is not found in blob</param>
        object GetPrintValue(string key, object defaultValue);

        /// <summary>Clear all values from the print section of the data blob manager</summary>
        void ClearPrintValues();

        /// <summary>Enter a value in the print section of the data blob </summary>
		/// <param name="key">Name of element containing data desired by equipment</param>
		/// <param name="newValue">Value to insert in print section</param>
        bool SetPrintValue(string key, object newValue);

        /// <summary>Query whether a specified property exists in the print section of the blob</summary>
		/// <param name="key">Name of element containing data desired by equipment</param>
        bool PrintValueExists(string key);

        /// <summary>
        /// Event triggered on data change
        /// </summary>
        event DataChangedEventHandler JobDataChanged;

        /// <summary>
        /// Event triggered on data change
        /// </summary>
        event DataChangedEventHandler StateDataChanged;

        /// <summary>
        /// Raised with the same DataChangedEventArgs as the changed events. A handler may set
        /// CancelProposedChange, but the arguments class only stores it.
        /// </summary>
        event DataChangedEventHandler JobDataChangeProposed;
        /// <summary>
        /// State counterpart of JobDataChangeProposed, using the same handler type.
        /// </summary>
        event DataChangedEventHandler StateDataChangeProposed;

        /// <summary>
        /// Set a job value with a version label that can be applied to a property
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="versionLabel"></param>
        /// <returns></returns>
        bool SetVersionedJobValue ( string key, object value, string versionLabel, Category cat, string editor );

        /// <summary>
        /// Same as above but with a timestamp
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="versionTimestamp"></param>
        /// <returns></returns>
        bool SetVersionedJobValue ( string key, object value, DateTime versionTimestamp, Category cat, string editor );

        /// <summary>
        /// Retrieve a job value versioned by natural language tag
        /// </summary>
        /// <param name="key"></param>
        /// <param name="versionLabel"></param>
        /// <returns></returns>
        object GetVersionedJobValue(string key, string versionLabel);

        /// <summary>
        /// Same as above but without a version control - result in latest version returned
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        object GetVersionedJobValue(string key);

        /// <summary>
        /// Same as above, but for a specified timestamp in 'key'
        /// </summary>
        /// <param name="key"></param>
        /// <param name="timestamp"></param>
        /// <returns></returns>
        object GetVersionedJobValue(string key, DateTime timestamp);

        /// <summary>
        /// Same as versioned job value, but adding versions to the state...
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="versionLabel"></param>
        /// <returns></returns>
        bool SetVersionedStateValue ( string key, object value, string versionLabel, Category cat, string editor );

        /// <summary>
        /// Same as above
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="versionTimestamp"></param>
        /// <returns></returns>
        bool SetVersionedStateValue ( string key, object value, DateTime versionTimestamp, Category cat, string editor );

        /// <summary>
        /// Retrieve versioned value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="versionLabel"></param>
        /// <returns></returns>
        object GetVersionedStateValue(string key, string versionLabel);

        /// <summary>
        /// Retrieve last saved version of a state value matching a timestamp to the millisecond - not an overly useful thing though
        /// to have since we are more likely to ask for labelled changes (Current, Reference, Recall) in the data blob
        /// </summary>
        /// <param name="key"></param>
        /// <param name="timestamp"></param>
        /// <returns></returns>
        object GetVersionedStateValue(string key, DateTime timestamp);

        /// <summary>
        /// Retrieve latest version of a state value...
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        object GetVersionedStateValue (string key);

        /// <summary>
        /// To query the blob for all state packages belonging to a package group supplied eg: if packageGroupName = "handspiece" then return a versioned array list of all
        /// state packages matching this criteria, with packageName the arbitrary string used to distinguish all state variants present in the blob - could be 
        /// handspiece 1 or handspiece 2 for multiple hand pieces in a binocular's settings, or could be Examiner, Schematic, etc for the look'n'feel variants throughout
        /// the application
        /// </summary>
        /// <param name="packageGroupName"></param>
        /// <returns></returns>
        ArrayList QueryPackages ( string packageGroupName );
		/// <summary>
		/// Same as QueryPackages but limited to one order section, chosen by orderID.
		/// </summary>
		ArrayList QueryOrderPackages ( string packageGroupName, int orderID);

        /// <summary>
        /// Same query against the state section instead of the job section.
        /// </summary>
        ArrayList QueryStatePackages ( string packageGroupName );

		/// <summary>
		/// To move package data within the job section from one package to another.
		/// If originalPackageGroup exists, the data is copied into another package group namedTargetPackageGroup
		/// </summary>
		/// <param name="sourcePackageGroupName"></param>
		/// <param name="targetPackageGroupName"></param>
		/// <returns></returns>
		bool CopyOrderPackageGroup(string sourcePackageGroupName, string targetPackageGroupName, int orderID);

		/// <summary>
		/// To move package data within the job section from one package to a different section,ie, job to state
		/// </summary>
		/// <param name="sourcePackageGroupName"></param>
		/// <param name="targetPackageGroupName"></param>
		/// <param name="targetSection"></param>
		/// <returns></returns>
		bool CopyOrderPackageGroup(string sourcePackageGroupName, string targetPackageGroupName, int orderID, BlobSection targetSection);

        /// <summary>
        /// To return an array of strings of all keys in the job section of the blob with versions. Where and if this is
        /// used there may be a need to break down the package name and index attributes attached through further parsing...
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        ArrayList QueryVersionsOfJobValue ( string key );

        /// <summary>
        /// To return an array of strings of all keys in the job section of the blob with timestamps. Where and if this is
        /// used there may be a need to break down the package name and index attributes attached through further parsing...
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        ArrayList QueryTimestampedVersionsOfJobValue ( string key );

        /// <summary>
        /// To retrieve a versioned package from the store by 4 of the 5 available versions indicator metrics
        /// </summary>
        /// <param name="packageGroupName"></param>
        /// <param name="packageName"></param>
        /// <param name="versionLabel"></param>
        /// <param name="timestamp"></param>
        /// <returns></returns>
        IPackage GetPackage ( string packageGroupName, string packageName, string versionLabel, DateTime timestamp );

        /// <summary>
        /// To retrieve a package from the store while for which no version information is available
        /// </summary>
        /// <param name="packageGroupName"></param>
        /// <param name="packageName"></param>
        /// <returns></returns>
        IPackage GetPackage ( string packageGroupName, string packageName );

        /// <summary>
        /// To retrieve a package from the store by version label
        /// </summary>
        /// <param name="packageGroupName"></param>
        /// <param name="packageName"></param>
        /// <param name="versionLabel"></param>
        /// <returns></returns>
        IPackage GetPackage ( string packageGroupName, string packageName, string versionLabel );

        /// <summary>
        /// To retrieve a package from the store by timestamp
        /// </summary>
        /// <param name="packageGroupName"></param>
        /// <param name="packageName"></param>
        /// <param name="timestamp"></param>
        /// <returns></returns>
        IPackage GetPackage ( string packageGroupName, string packageName, DateTime timestamp );

        /// <summary>
        /// To add an assembly or identifiable typeReader type to the current environment.
        /// </summary>
        /// <param name="typeAssembly"></param>
        void AddTypeAssembly ( System.Reflection.Assembly typeAssembly );

        /// <summary>
        /// To unroll all owners - we probably have to condense them down to last name for sorting and return of the values so that we
        /// can return specific data versions in any state - so is the search searching all values, sorting by last name in each element
        /// and then sorting sequentially? I think maybe yes...
        /// 
        /// We have to return them chronologically in sequence with change as well
        /// </summary>
        /// <returns></returns>
        ArrayList GetOwnersList();

        /// <summary>
        /// To add an owner to the list of owners - on AddOwner we should terminate the owner's particulars record and change the details in the current row of the DATABLOBOWNERS table in the DB - if this is not done it will 
        /// do a progressive insert each time so we could end up with hundreds of rows of the same object if they change the details or activity is added periodically
        /// </summary>
        /// <param name="ownerName"></param>
        /// <param name="ownerVersion"></param>
        /// <param name="ownerGUID"></param>
        /// <returns></returns>
        DataBlobOwner AddOwner ( string ownerName, string ownerVersion, Guid ownerGUID );

        /// <summary>
        /// Dump the list of owners (destroy it) if exists
        /// </summary>
        void ClearOwnersList();

        /// <summary>
        /// To determine if the owner with the string ownerName exists in the data blob already
        /// </summary>
        /// <param name="ownerName"></param>
        /// <returns></returns>
        bool OwnerNameExists ( string ownerName );

        /// <summary>
        /// To set the most recent job blob in the series of blobs for the patient
        /// </summary>
        IDataAccessible RecentJobBlob
        {
            // The recent job blob is itself an IDataAccessible, so its values are read through the
            // same getters as this blob.
            get;
            set;
        }

        /// <summary>
        /// The array of historical job blobs for the current case
        /// </summary>
        ArrayList HistoricalJobBlobs
        {
            // Get-only here. IDataStorable.AddHistoricalJobBlob is the member that adds entries.
            get;
        }

        /// <summary>
        /// To determine if the DataBlob is a new job
        /// </summary>
        bool NewJob
        {
            // Settable, so callers can mark a blob as new or not after loading it.
            get;
            set;
        }

        /// <summary>
        /// To return the summary string from the interpretationServices.SummaryStringProvider.cs
        /// </summary>
        string SummaryString
        {
            // Get-only, so the summary can only be read, not assigned, through this interface.
            get;
        }

        /// <summary>
        /// Convenience routine to send back all order sections to GetOrderDataLayout applet to populate MRU list
        /// </summary>
        /// <returns></returns>
		ArrayList GetAllOrderSections();
        
        /// <summary>
        /// Order values are addressed by property name and orderID, so the same name can hold a
        /// different value in each order section.
        /// </summary>
        object GetOrderValue(string propertyName, int orderID, object defaultValue);

        object GetOrderValue(string propertyName, int orderID);

        /// <summary>
        /// Adds a package, so one property can also differ by package within a single order.
        /// </summary>
        object GetOrderValue(string propertyName, int orderID, object defaultValue, IPackage package);

        object GetOrderValue(string propertyName, int orderID, IPackage package);

        /// <summary>
        /// Returns a success flag, like the job and state setters.
        /// </summary>
        bool SetOrderValue(string propertyName, int orderID, object value);

        bool SetOrderValue(string propertyName, int orderID, object value, IPackage package);

        /// <summary>
        /// Versioned order values are chosen by label, timestamp or both, following the
        /// key:version:timestamp hierarchy described for JobValueExists.
        /// </summary>
        object GetVersionedOrderValue ( string propertyName, int orderID, string versionLabel, DateTime timestamp, IPackage package );

        /// <summary>
        /// Same lookup without a package.
        /// </summary>
        object GetVersionedOrderValue ( string propertyName, int orderID, string versionLabel, DateTime timestamp );

        object GetVersionedOrderValue ( string propertyName, int orderID, string versionLabel );

        object GetVersionedOrderValue ( string propertyName, int orderID, DateTime timestamp );

        /// <summary>
        /// Setters mirror the versioned getters, so a value must be read back with the same label
        /// and/or timestamp it was written with.
        /// </summary>
        bool SetVersionedOrderValue ( string propertyName, int orderID, object value,  string versionLabel, DateTime timestamp, IPackage package );

        bool SetVersionedOrderValue ( string propertyName, int orderID, object value,  string versionLabel, DateTime timestamp );

        bool SetVersionedOrderValue ( string propertyName, int orderID, object value,  string versionLabel );

        bool SetVersionedOrderValue ( string propertyName, int orderID, object value,  DateTime timestamp );

        // Creates a new order section in the main blob, equipment then uses setOrder, GetOrderDataSet to write data down
		IDataBlobOrderSection CreateOrder();

		/// <summary>
		/// Returns the interface type, so callers get reference, ID and date but not the order's
		/// data set.
		/// </summary>
		IDataBlobOrderSection GetMostRecentOrder();
		/// <summary>
		/// Looks an order up by the same integer ID used by the order value methods.
		/// </summary>
		IDataBlobOrderSection GetOrderSection(int orderID);

        /// <summary>
        /// These flags are read-only here. No member of this interface sets them directly.
        /// </summary>
        bool JobDataDirty { get; }
        bool OrderDataDirty { get; }
        bool ParentDataDirty { get; }

        /// <summary>
        /// Returns a success flag. GetAdditionalDataSet is the matching getter.
        /// </summary>
        bool SetAdditionalDataSet(DataSet data);

        DataSet GetAdditionalDataSet();
    }

    /// <summary>
    /// A single order section held within the data blob
    /// </summary>
    public interface IDataBlobOrderSection
    {
        /// <summary>
        /// DataBlobOrderSection adds OrderData only as a class member, so holders of this interface
        /// cannot reach the order's data set through it.
        /// </summary>
        string OrderRef
        {
            get;
            set;
        }

        /// <summary>
        /// The ID is settable here, and IDataStorable also offers ChangeOrderID, which takes both
        /// the old and the new ID.
        /// </summary>
        int OrderID
        {
            get;
            set;
        }

        DateTime OrderDate
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Defines operations required by components that  
    /// store no retrieve data (in previous life: IDataV2)<p/>
    /// Corresponding unit in old interpreterservices is IBlobJob.cs
    /// </summary>
    public interface IDataStorable : IDataAccessible
    {
        /// <summary>Return the job section to the caller, allowing them to serialise independently of other
		/// sections of the data blob - all relevant attributes could be read by data loading utility that  
		/// uses MSXMLs to access sections inside the document rather than inner objects</summary>
        DataSet GetJobDataSet();

		/// <summary>Return the job section to the caller, allowing them to serialise independently of other
		/// sections of the data blob - all relevant attributes could be read by data loading utility that  
		/// uses MSXMLs to access sections inside the document rather than inner objects</summary>
        DataSet GetJobDataSet(SerialiseMode sMode);

        /// <summary>Replace the job section of the blob with the data supplied</summary>
        bool SetJobDataSet(DataSet data);

        /// <summary>Replace the data of the given order with the data supplied</summary>
        bool SetOrderDataSet(int orderID, DataSet orderDS);

        /// <summary>Create the data set holding the parent data</summary>
        DataSet CreateParentDataSet();

        /// <summary>
        /// Accepts a DataView, a DataSet, or a DataSet plus the current job ID. BlobParentDataMaker
        /// uses the plain DataSet form.
        /// </summary>
        bool SetParentDataView(DataView data);
        bool SetParentDataView(DataSet data);
        /// <summary>
        /// The extra job ID tells the blob which job row is current.
        /// </summary>
        bool SetParentDataView(DataSet data, int currentJobID);

        /// <summary>
        /// Table, ID field and relationship names are kept per ParentDataLevel, so expressions can
        /// find the level that holds a column.
        /// </summary>
        string GetParentDataTableName(ParentDataLevel level);
        void SetParentDataTableName(ParentDataLevel level, string tableName);
        string GetParentDataIDFieldName(ParentDataLevel level);
        /// <summary>
        /// The string passed here is the ID field name that GetParentDataIDFieldName returns for
        /// the same level.
        /// </summary>
        void SetParentDataIDFieldName(ParentDataLevel level, string tableName);
        /// <summary>
        /// Relationship names are keyed by a parent level and a child level, parent first.
        /// BlobParentDataMaker sets Patient to Job, Company to Patient and Job to Order.
        /// </summary>
        string GetParentDataRelationshipName(ParentDataLevel parentLevel, ParentDataLevel childLevel);
        void SetParentDataRelationshipName(ParentDataLevel parentLevel, ParentDataLevel childLevel, string relationshipName);

        /// <summary>
        /// Entries added here are the ones listed by HistoricalJobBlobs.
        /// </summary>
        void AddHistoricalJobBlob(IDataAccessible historicalJobBlob);

        /// <summary>Create an order section with the given order id</summary>
        IDataBlobOrderSection CreateOrder(int orderID);

        /// <summary>
        /// The SerialiseMode overload chooses which elements go into the returned data set.
        /// </summary>
        DataSet GetOrderDataSet(int orderID);
        DataSet GetOrderDataSet(int orderID, SerialiseMode sMode);

        /// <summary>
        /// Moves an order from one ID to another. Callers holding the old ID must switch to the new
        /// one afterwards.
        /// </summary>
        bool ChangeOrderID(int existingOrderID, int newOrderID);
    }

    /// <summary>
    /// Listing IDataAccessible again adds no members, because IDataStorable already inherits it.
    /// </summary>
    public interface IDataInspectable : IDataStorable, IDataAccessible
    {
        /// <summary>
        /// To return the state blob as a set of data - the data that comes back usually associated with a column parentColumn reference
        /// will be fixed to the server table relationship though
        /// </summary>
        DataSet GetStateDataSet();

        /// <summary>
        /// state data
        /// </summary>
        /// <param name="sMode">Blob serialise mode</param>
        /// <returns></returns>
        DataSet GetStateDataSet(SerialiseMode sMode);

        /// <summary>
        /// Return the print section of the blob to the equipment - we can get this with the parent data blob trace but again it means
        /// that each of the values has two entries in the output data blob and we have to extract the most recent as well. If a memory lock is 
        /// acquired for this section of the blob we can provide a memory copy of that section of the blob only for diagnostic output
        /// </summary>
        /// <returns></returns>
        DataSet GetPrintDataSet();

        /// <summary>
        /// Return the print section of the blob to the equipment - we can get this with the parent data blob trace but again it means
        /// that each of the values has two entries in the output data blob and we have to extract the most recent as well. If a memory lock is 
        /// acquired for this section of the blob we can provide a memory copy of that section of the blob only for diagnostic output
        /// </summary>
        /// <returns></returns>
        DataSet GetPrintDataSet(SerialiseMode sMode);

        /// <summary>
        /// Return the parent data section of the blob to the equipment - potentially large...
        /// </summary>
        /// <returns></returns>
        DataSet GetParentDataSet();

        /// <summary>
        /// To call up non-destructive deserialisations from the DataBlobs - there are two routines for parent blobs - parent blob and parent additional blob
        /// and the job & state doubles
        /// </summary>
        void DeserialiseAll();

        /// <summary>
        /// To use the data types supplied in th preceding section of the data blob to set up the data levels on all values
        /// </summary>
        void ApplyDataTypesToData();

        /// <summary>
        /// To go over the data blob section dataset and update the types provided if the type of the data has changed
        /// </summary>
        void UpdateDataTypesFromData();

        /// <summary>
        /// To get schema type information out of the data columns and apply them to the types in the system
        /// </summary>
        void AcceptChanges();
    }

    /// <summary>
    /// Implicit values 0 to 2 in declaration order, so reordering changes any stored integer.
    /// </summary>
    public enum SerialiseMode
    {
        smSerialiseAllElements,
        smSerialiseComplexElementsOnly,
        smSerialiseNoElements,
        /// <summary>
        /// The modes below serialise like smSerialiseComplexElementsOnly: only
        /// smSerialiseAllElements and smSerialiseNoElements are treated apart.
        /// </summary>
        AllRecords,
        PBD,
        AllData
    }

    #region	Interfaces and Base Classes

    /// <summary>
    /// Implicit values 0 to 5. JobLevel is 0, so an unassigned ParentDataLevel means JobLevel.
    /// </summary>
    public enum ParentDataLevel
    {
        JobLevel,
        PatientLevel,
        CompanyLevel,
        /// <summary>
        /// Orders can be many per job, so order values also need an orderID; see
        /// GetParentOrderValue.
        /// </summary>
        pdlOrder,
        /// <summary>
        /// Addresses are picked by addressID or by the level they belong to; see
        /// GetParentAddressValue.
        /// </summary>
        pdlAddress,
        pdlTechnician
    }
    #endregion
}
