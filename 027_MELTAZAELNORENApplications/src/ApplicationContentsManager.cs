/*
 * Holds application, job type, editor and job type configuration definitions in keyed
 * dictionaries, loads them from XML files, and writes them back either per source file or as one
 * package file per application. Loading reads each file into a DataSet with a fixed five-table
 * schema and turns each row into a definition. Anything referenced before it is defined gets a
 * placeholder "dummy" entry, which is filled in when the real row arrives. Each definition
 * remembers the file it came from, so saving regroups definitions by that path. Headers group
 * configurations by application and job type pair.
 */
#region using

using MELTAZA.ELNOREN.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Data;
using System.ComponentModel;

#endregion using

namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// The dictionaries here are the only store of definitions. The public dictionary properties
    /// hand out the live instances, so callers that add or remove entries through them bypass the
    /// dummy merging and header updates done by the private Add methods.
    /// </summary>
    public class ApplicationContentsManager : IApplicationContentsReader
    {
        /// <summary>
        /// Null until SetTranslatorInfo is called. Until then GetTranslation falls back to the
        /// supplied default, so display texts equal the IDs.
        /// </summary>
        private MELTAZA.ELNOREN.Data.IOBTranslation translator;
        #region constructor

        /// <summary>
        /// Uses the directory containing the executing assembly as the root path. That path later
        /// anchors the "Editors" folder for editor DLL references and the "Applications" folder for
        /// compatibility and printing DLL paths.
        /// </summary>
        public ApplicationContentsManager()
            :
            this(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location))
        {

        }

        /// <summary>
        /// Applications keyed by their ID. The first non-dummy definition for an ID stays, because
        /// AddApplication does not store a later definition with the same ID.
        /// </summary>
        Dictionary<string, ApplicationDefinition> applicationDefinitions = new Dictionary<string, ApplicationDefinition>();
        /// <summary>
        /// Configurations keyed by configuration ID alone, not by application or job type.
        /// CreateJobTypeConfigEditorRelationship finds the parent configuration of each item row
        /// through this key.
        /// </summary>
        Dictionary<string, JobTypeConfiguration> jobTypeConfigurations = new Dictionary<string, JobTypeConfiguration>();
        /// <summary>
        /// Job types keyed by ID. GetJobTypeDefinition can also match them through their equivalent
        /// names when asked to.
        /// </summary>
        Dictionary<string, JobTypeDefinition> jobTypeDefinitions = new Dictionary<string, JobTypeDefinition>();
        /// <summary>
        /// Editors keyed by "EditorID:EditorVersion", so two versions of one editor are separate
        /// entries. For example, editor "Grid" version "2.0" gives "Grid:2.0", and a null version
        /// gives "Grid:".
        /// </summary>
        Dictionary<string, EditorDefinition> editorDefinitions = new Dictionary<string, EditorDefinition>();
        /// <summary>
        /// Headers keyed by "applicationID:jobTypeID". RefreshJobTypeConfigHeaders rebuilds the
        /// whole dictionary; otherwise only UpdateJobTypeConfigHeader changes it, and it only adds
        /// to it.
        /// </summary>
        Dictionary<string, JobTypeConfigHeader> jobTypeConfigHeaders = new Dictionary<string, JobTypeConfigHeader>();

        /// <summary>
        /// Root directory used to build editor and application DLL paths; the constructor sets it.
        /// </summary>
        private string obRootPath = "";
        /// <summary>
        /// Every path passed to PopulateFromXML, in load order. GetEmptySourceFiles and
        /// DeleteEmptySourceFiles compare it with the source files still referenced by definitions.
        /// </summary>
        private List<string> xmlFilesPopulatedFrom = new List<string>();
        /// <summary>
        /// PopulateFromXML sets this to the file path before converting rows and resets it to empty
        /// after. Every definition created from a row is stamped with it as SourceFile. A direct
        /// PopulateFromDataSet call therefore gives definitions an empty SourceFile, which
        /// GetSourceFiles skips.
        /// </summary>
        private string currentSourceFile = "";

        public ApplicationContentsManager(string obRootPath)
        {
            this.obRootPath = obRootPath;
        }
        #endregion constructor

        #region populate from and save to XML

        /// <summary>
        /// Must be called before PopulateFromXML or PopulateFromDataSet to have any effect, because
        /// display texts are resolved once, when rows are read. Definitions already loaded keep the
        /// text they got, and replacing the translator later does not retranslate them.
        /// </summary>
        public void SetTranslatorInfo(string textDBPath, string language)
        {
            translator = new OBTranslation(textDBPath, language, true);
        }
        /// <summary>
        /// True as soon as any application allows ordering. False when none does, including when no
        /// applications are loaded.
        /// </summary>
        public bool ApplicationsAllowOrdering
        {
            get
            {
                foreach (IApplicationDefinition appDef in this.ApplicationDefinitions.Values)
                {
                    if (appDef.AllowsOrdering)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Falls back to defaultValue when no translator is set. The callers pass the definition's
        /// ID as the default, so an untranslated application "App1" displays as "App1".
        /// </summary>
        private string GetTranslation(int textID, string defaultValue)
        {
            string returnedTranslation;
            if (translator != null)
            {
                returnedTranslation = translator.GetTranslation(textID, defaultValue);
            }
            else
            {
                returnedTranslation = defaultValue;
            }
            return returnedTranslation;
        }
        /// <summary>
        /// Builds the schema before reading, so ReadXml fills typed int, bool and string columns
        /// that the row readers then cast directly. Calling this repeatedly merges further files
        /// into the same dictionaries rather than replacing them.
        /// </summary>
        public void PopulateFromXML(string xmlPath)
        {
            DataSet dsInput = new DataSet("OBDefinition");
            InitialiseDataSet(dsInput);
            dsInput.ReadXml(xmlPath);
            // Set after ReadXml and before conversion, so every definition created in
            // PopulateFromDataSet records this file as its SourceFile.
            currentSourceFile = xmlPath;
            PopulateFromDataSet(dsInput);
            // Recorded only after conversion has finished. SaveAllSourceFiles later deletes files
            // in this list that no definition refers to any more.
            this.xmlFilesPopulatedFrom.Add(xmlPath);
            currentSourceFile = "";
        }
        /// <summary>
        /// Empties the five dictionaries and the loaded-file list but keeps the translator and root
        /// path. After this, SaveAllSourceFiles has no files to delete, because the loaded-file
        /// list is empty.
        /// </summary>
        public void Clear()
        {
            this.applicationDefinitions.Clear();
            this.jobTypeConfigurations.Clear();
            this.jobTypeDefinitions.Clear();
            this.editorDefinitions.Clear();
            this.jobTypeConfigHeaders.Clear();
            this.xmlFilesPopulatedFrom.Clear();
        }
        /// <summary>
        /// Overwrites sourceFile with only the definitions whose SourceFile matches it, ignoring
        /// case. A path that no definition uses produces a file with no definition rows.
        /// </summary>
        public void SaveToSourceFile(string sourceFile)
        {
            DataSet outputDataSet = PopulateDataSetForCreatingSourceFile(sourceFile);
            if(outputDataSet != null)
            {
                outputDataSet.WriteXml(sourceFile);
            }
        }
        /// <summary>
        /// The match uses InvariantCultureIgnoreCase, so "C:\Defs\A.xml" and "c:\defs\a.xml" select
        /// the same definitions. A null sourceFile returns the empty schema. Each configuration row
        /// is followed by its item rows, which share the configuration ID used by the nested
        /// relation.
        /// </summary>
        public DataSet PopulateDataSetForCreatingSourceFile(string sourceFile)
        {
            DataSet outputDataSet = new DataSet("OBDefinition");
            InitialiseDataSet(outputDataSet);
            if (sourceFile != null)
            {
                foreach (ApplicationDefinition app in this.ApplicationDefinitions.Values)
                {
                    if (sourceFile.Equals(app.SourceFile, StringComparison.InvariantCultureIgnoreCase))
                    {
                        FillTableFromApplicationDefinition(app, outputDataSet.Tables["Application"]);
                    }
                }
                foreach (JobTypeDefinition jobType in this.JobTypeDefinitions.Values)
                {
                    if (sourceFile.Equals(jobType.SourceFile, StringComparison.InvariantCultureIgnoreCase))
                    {
                        FillTableFromJobTypeDefinition(jobType, outputDataSet.Tables["JobTypeDefinition"]);
                    }
                }
                foreach (EditorDefinition editor in this.EditorDefinitions.Values)
                {
                    if (sourceFile.Equals(editor.SourceFile, StringComparison.InvariantCultureIgnoreCase))
                    {
                        FillTableFromEditorDefinition(editor, outputDataSet.Tables["EditorDefinition"]);
                    }
                }
                foreach (JobTypeConfiguration jobTypeConfig in this.JobTypeConfigurations.Values)
                {
                    if (sourceFile.Equals(jobTypeConfig.SourceFile, StringComparison.InvariantCultureIgnoreCase))
                    {
                        FillTableFromJobTypeConfiguration(jobTypeConfig, outputDataSet.Tables["JobTypeConfiguration"]);
                        FillTableFromJobTypeConfigurationItems(jobTypeConfig, outputDataSet.Tables["JobTypeConfigurationItem"]);
                    }
                }
            }
            return outputDataSet;
        }
        /// <summary>
        /// Order matters. Applications and job types come before configurations, so
        /// EnsureApplicationExists and EnsureJobTypeExists only make dummies for IDs not yet
        /// defined. Editors come before items for the same reason, and configurations come before
        /// items because items find their configuration by ID. Missing tables are skipped.
        /// Importable flags are recomputed at the end, since a job type an application names may
        /// only arrive in a later file.
        /// </summary>
        public void PopulateFromDataSet(DataSet dsSource)
        {
            if (dsSource.Tables.Contains("Application"))
            {
                DataTable tableApplicationDefinitions = dsSource.Tables["Application"];
                PopulateApplicationsFromTable(tableApplicationDefinitions);
            }
            if (dsSource.Tables.Contains("JobTypeDefinition"))
            {
                DataTable tableJobTypeDefinitions = dsSource.Tables["JobTypeDefinition"];
                PopulateJobTypeDefinitionsFromTable(tableJobTypeDefinitions);
            }
            if (dsSource.Tables.Contains("EditorDefinition"))
            {
                DataTable tableEditorDefinitions = dsSource.Tables["EditorDefinition"];
                PopulateEditorDefinitionsFromTable(tableEditorDefinitions);
            }
            if (dsSource.Tables.Contains("JobTypeConfiguration"))
            {
                DataTable tableJobTypeConfigurations = dsSource.Tables["JobTypeConfiguration"];
                PopulateJobTypeConfigurationsFromTable(tableJobTypeConfigurations);
            }
            if (dsSource.Tables.Contains("JobTypeConfigurationItem"))
            {
                DataTable tableJobTypeConfigurationItems = dsSource.Tables["JobTypeConfigurationItem"];
                PopulateJobTypeConfigurationItemsFromTable(tableJobTypeConfigurationItems);
            }
            FlagImportableJobTypes();
        }

        /// <summary>
        /// Runs over all applications loaded so far, not only new ones, and only ever sets Import
        /// to true. An entry in ImportableJobTypes that matches neither a job type ID nor an
        /// equivalent name is ignored.
        /// </summary>
        private void FlagImportableJobTypes()
        {
            foreach (ApplicationDefinition appDef in this.ApplicationDefinitions.Values)
            {
                foreach (string jobTypeID in appDef.ImportableJobTypes)
                {
                    // Passing true also searches equivalent names, so an application can name a
                    // job type by an alias.
                    IJobTypeDefinition jobTypeDef = GetJobTypeDefinition(jobTypeID, true);
                    if (jobTypeDef != null)
                    {
                        jobTypeDef.Import = true;
                    }
                }
            }
        }

        /// <summary>
        /// Static so that loading and saving share one schema. Writers fetch tables by these names;
        /// a missing name makes Tables return null, and the Fill methods then skip silently because
        /// they check for a null table.
        /// </summary>
        private static void InitialiseDataSet(DataSet targetDataSet)
        {
            DataTable tableApplicationDefinitions = new DataTable("Application");
            tableApplicationDefinitions.Columns.Add("id", typeof(string));
            tableApplicationDefinitions.Columns.Add("version", typeof(string));
            tableApplicationDefinitions.Columns.Add("kitBuild", typeof(int));
            tableApplicationDefinitions.Columns.Add("textID", typeof(int));
            tableApplicationDefinitions.Columns.Add("shortTextID", typeof(int));
            tableApplicationDefinitions.Columns.Add("allowsOrdering", typeof(bool));
            tableApplicationDefinitions.Columns.Add("productID", typeof(string));
            tableApplicationDefinitions.Columns.Add("importableJobTypes", typeof(string));

            DataTable tableJobTypeDefinitions = new DataTable("JobTypeDefinition");
            tableJobTypeDefinitions.Columns.Add("id", typeof(string));
            tableJobTypeDefinitions.Columns.Add("textID", typeof(int));
            tableJobTypeDefinitions.Columns.Add("shortTextID", typeof(int));
            tableJobTypeDefinitions.Columns.Add("requiresSelectionPlugin", typeof(bool));
            tableJobTypeDefinitions.Columns.Add("placeholder", typeof(bool));
            tableJobTypeDefinitions.Columns.Add("printingFilename", typeof(string));
            tableJobTypeDefinitions.Columns.Add("compatibilityFilename", typeof(string));
            tableJobTypeDefinitions.Columns.Add("equivalentJobTypeNames", typeof(string));
            tableJobTypeDefinitions.Columns.Add("deliverablesOTS", typeof(bool));
            tableJobTypeDefinitions.Columns.Add("deliverablesCustom", typeof(bool));

            DataTable tableEditorDefinitions = new DataTable("EditorDefinition");
            tableEditorDefinitions.Columns.Add("id", typeof(string));
            tableEditorDefinitions.Columns.Add("version", typeof(string));
            tableEditorDefinitions.Columns.Add("editorDLL", typeof(string));
            tableEditorDefinitions.Columns.Add("editorDirectory", typeof(string));
            tableEditorDefinitions.Columns.Add("selectionChangeableAutomatically", typeof(string));
            tableEditorDefinitions.Columns.Add("displayOrder", typeof(int));
            tableEditorDefinitions.Columns.Add("editorClassName", typeof(string));
            tableEditorDefinitions.Columns.Add("displayIndentLevel", typeof(int));
            tableEditorDefinitions.Columns.Add("productionOnly", typeof(bool));
            tableEditorDefinitions.Columns.Add("hideSubEditors", typeof(bool));
            tableEditorDefinitions.Columns.Add("subEditorsAreExclusive", typeof(bool));
            tableEditorDefinitions.Columns.Add("subEditorSelectionImpliesParentSelection", typeof(bool));
            tableEditorDefinitions.Columns.Add("parentSelectionImpliesSubEditorSelection", typeof(bool));
            tableEditorDefinitions.Columns.Add("parentSelectionImpliesSubEditorEnablement", typeof(bool));
            tableEditorDefinitions.Columns.Add("parentEditorID", typeof(string));
            tableEditorDefinitions.Columns.Add("parentEditorVersion", typeof(string));
            tableEditorDefinitions.Columns.Add("isVisible", typeof(bool));
            tableEditorDefinitions.Columns.Add("textID", typeof(int));
            tableEditorDefinitions.Columns.Add("equivalentEditorNames", typeof(string));

            DataTable tableJobTypeConfigurations = new DataTable("JobTypeConfiguration");
            tableJobTypeConfigurations.Columns.Add("id", typeof(string));
            tableJobTypeConfigurations.Columns.Add("applicationID", typeof(string));
            tableJobTypeConfigurations.Columns.Add("jobTypeID", typeof(string));
            tableJobTypeConfigurations.Columns.Add("preferenceForDefault", typeof(int));

            DataTable tableJobTypeConfigurationItems = new DataTable("JobTypeConfigurationItem");
            tableJobTypeConfigurationItems.Columns.Add("id", typeof(string));
            tableJobTypeConfigurationItems.Columns.Add("editorID", typeof(string));
            tableJobTypeConfigurationItems.Columns.Add("editorVersion", typeof(string));
            tableJobTypeConfigurationItems.Columns.Add("displayOrder", typeof(int));
            tableJobTypeConfigurationItems.Columns.Add("includeInJob", typeof(bool));
            targetDataSet.Tables.Add(tableApplicationDefinitions);
            targetDataSet.Tables.Add(tableJobTypeDefinitions);
            targetDataSet.Tables.Add(tableEditorDefinitions);
            targetDataSet.Tables.Add(tableJobTypeConfigurations);
            targetDataSet.Tables.Add(tableJobTypeConfigurationItems);

            // Links each item to its configuration through the shared "id" column without creating
            // constraints, so item rows whose ID matches no configuration row still load. Nested
            // makes WriteXml place item elements inside their configuration element.
            DataRelation drConfigsToConfigurationItems = new DataRelation("ConfigurationsToConfigurationItems",
                                                                            tableJobTypeConfigurations.Columns["id"],
                                                                            tableJobTypeConfigurationItems.Columns["id"],
                                                                            false);
            drConfigsToConfigurationItems.Nested = true;
            targetDataSet.Relations.Add(drConfigsToConfigurationItems);
        }

        /// <summary>
        /// Writes one row per configuration. The application and job type columns come from the
        /// linked definitions' IDs, so the configuration must be linked to both before it is
        /// written.
        /// </summary>
        private void FillTableFromJobTypeConfiguration(JobTypeConfiguration jobTypeConfiguration, DataTable targetTable)
        {
            if (targetTable != null && jobTypeConfiguration != null)
            {
                DataRow confRow = targetTable.NewRow();
                confRow["id"] = jobTypeConfiguration.ID;
                confRow["applicationID"] = jobTypeConfiguration.ApplicationDefinition.ID;
                confRow["jobTypeID"] = jobTypeConfiguration.JobTypeDefinition.ID;
                confRow["preferenceForDefault"] = jobTypeConfiguration.PreferenceForDefault;
                targetTable.Rows.Add(confRow);
            }
        }
        /// <summary>
        /// Writes one row per configuration item, each carrying the owning configuration's ID
        /// rather than an ID of its own. That shared ID is what ties the item back to its
        /// configuration when the file is read again.
        /// </summary>
        private void FillTableFromJobTypeConfigurationItems(JobTypeConfiguration jobTypeConfiguration, DataTable targetTable)
        {
            if (targetTable != null && jobTypeConfiguration != null)
            {
                foreach (JobTypeConfigurationItem configItem in jobTypeConfiguration.ConfigurationItems)
                {
                    DataRow configRow = targetTable.NewRow();
                    configRow["id"] = jobTypeConfiguration.ID;
                    configRow["editorID"] = configItem.EditorDefinition.EditorID;
                    configRow["editorVersion"] = configItem.EditorDefinition.EditorVersion;
                    configRow["displayOrder"] = configItem.DisplayOrder;
                    configRow["includeInJob"] = configItem.IncludeInJob;
                    targetTable.Rows.Add(configRow);
                }
            }
        }

        /// <summary>
        /// A row with no preferenceForDefault value loads as -1, which stays distinct from an
        /// explicit 0. Only the "id" column is checked for presence; the other columns must exist,
        /// because the DataRow indexer throws for an unknown column name.
        /// </summary>
        private void PopulateJobTypeConfigurationsFromTable(DataTable tableJobTypeConfigurations)
        {
            if(tableJobTypeConfigurations != null)
            {
                foreach(DataRow dr in tableJobTypeConfigurations.Rows)
                {
                    JobTypeConfiguration jtConfiguration = new JobTypeConfiguration();
                    if (tableJobTypeConfigurations.Columns.Contains("id") && dr["id"] != null)
                    {
                        jtConfiguration.ID = dr["id"] as string;
                    }
                    jtConfiguration.SourceFile = this.currentSourceFile;
                    if(dr["preferenceForDefault"] != null && dr["preferenceForDefault"] != DBNull.Value)
                    {
                        // The direct unboxing cast works because the schema types this column as
                        // int; a value stored as another numeric type would fail the cast.
                        jtConfiguration.PreferenceForDefault = (int)dr["preferenceForDefault"];
                    }
                    else
                    {
                        jtConfiguration.PreferenceForDefault = -1;
                    }

                    string applicationID = dr["applicationID"] as string;
                    string jobTypeID = dr["jobTypeID"] as string;

                    // Dummies are created before linking, so AddJobTypeConfiguration has objects
                    // to attach to whenever the IDs are present. When a later row or file defines
                    // the real application or job type, its data is copied into these same
                    // objects, so the configuration keeps pointing at them.
                    EnsureJobTypeExists(jobTypeID);
                    EnsureApplicationExists(applicationID);

                    AddJobTypeConfiguration(jtConfiguration, applicationID, jobTypeID);
                }
            }
        }
        /// <summary>
        /// Each row adds one editor to one configuration. When that configuration is known, the row
        /// also adds the editor to the configuration's job type, so a job type gathers the editors
        /// of all its configurations.
        /// </summary>
        private void PopulateJobTypeConfigurationItemsFromTable(DataTable tableJobTypeConfigurationItems)
        {
            if(tableJobTypeConfigurationItems != null)
            {
                foreach(DataRow dr in tableJobTypeConfigurationItems.Rows)
                {
                    string id = null;
                    if (tableJobTypeConfigurationItems.Columns.Contains("id") && dr["id"] != null)
                    {
                        id = dr["id"] as string;
                    }
                    else if(tableJobTypeConfigurationItems.ParentRelations.Count == 1)
                    {
                        DataRow parentRow = dr.GetParentRow(tableJobTypeConfigurationItems.ParentRelations[0]);
                        id = parentRow["id"] as string;
                    }
                    string editorID = dr["editorID"] as string;
                    string editorVersion = dr["editorVersion"] as string;
                    int displayOrder = 0;
                    // Convert.ToInt32 accepts any convertible numeric value here, unlike the
                    // direct casts elsewhere. A missing or empty display order becomes 0.
                    if (dr.Table.Columns.Contains("displayOrder") && dr["displayOrder"] != null && dr["displayOrder"] != DBNull.Value)
                    {
                        displayOrder = Convert.ToInt32(dr["displayOrder"]);
                    }


                    // Makes sure the editor lookup in CreateJobTypeConfigEditorRelationship
                    // succeeds, creating a dummy when the editor row has not been read yet, for
                    // example because it sits in a file loaded later.
                    EnsureEditorExists(editorID, editorVersion);
                    JobTypeConfigurationItem jtConfigItem = CreateJobTypeConfigEditorRelationship(id, editorID, editorVersion, displayOrder);

                    // includeInJob is applied only when an item was created. That needs a
                    // non-empty configuration ID already in jobTypeConfigurations and a non-empty
                    // editor ID; otherwise the row adds nothing to any configuration.
                    if(jtConfigItem != null && dr["includeInJob"] != null && dr["includeInJob"] != DBNull.Value)
                    {
                        jtConfigItem.IncludeInJob = (bool)dr["includeInJob"];
                    }
                    if (jobTypeConfigurations.ContainsKey(id))
                    {
                        // Looks the configuration up again to reach its job type ID, then links
                        // that job type to the same editor key.
                        string jobTypeID = jobTypeConfigurations[id].JobTypeDefinition.ID;
                        CreateJobTypeEditorRelationship(jobTypeID, editorID, editorVersion);
                    }
                }
            }
        }
        /// <summary>
        /// Creates an entry only when the ID is absent; an existing entry, dummy or real, is left
        /// as it is. A null ID does nothing, so a configuration row without an application stays
        /// unlinked from any application.
        /// </summary>
        private void EnsureApplicationExists(string applicationID)
        {
            if (applicationID != null)
            {
                if (!this.ApplicationDefinitions.ContainsKey(applicationID))
                {
                    // if not add a "dummy" ApplicationDefinition and return it
                    ApplicationDefinition appDef = new ApplicationDefinition();
                    appDef.ID = applicationID;
                    appDef.IsDummy = true;
                    AddApplication(appDef);
                }
            }
        }
        /// <summary>
        /// Same rule as EnsureApplicationExists, applied to job types keyed by ID.
        /// </summary>
        private void EnsureJobTypeExists(string jobTypeID)
        {
            if (jobTypeID != null)
            {
                if (!this.JobTypeDefinitions.ContainsKey(jobTypeID))
                {
                    // if not add a "dummy" job type definition and return it
                    JobTypeDefinition jtDef = new JobTypeDefinition();
                    jtDef.ID = jobTypeID;
                    jtDef.IsDummy = true;
                    AddJobTypeDefinition(jtDef);
                }
            }
        }

        /// <summary>
        /// Unlike the application and job type versions, this returns the editor, because
        /// SetParentEditor needs the object to attach sub-editors. With a null editorID the dummy
        /// is returned, but AddEditorDefinition does not store it.
        /// </summary>
        private EditorDefinition EnsureEditorExists(string editorID, string editorVersion)
        {
            EditorDefinition editorDef = null;
            if (this.EditorDefinitions.ContainsKey(editorID + ":" + editorVersion))
            {
                editorDef = EditorDefinitions[editorID + ":" + editorVersion];
            }
            else
            {
                // if not add a "dummy" editor definition
                EditorDefinition dummyEdDef = new EditorDefinition();
                dummyEdDef.EditorID = editorID;
                dummyEdDef.EditorVersion = editorVersion;
                dummyEdDef.IsDummy = true;
                AddEditorDefinition(dummyEdDef);
                editorDef = dummyEdDef;
            }
            return editorDef;
        }

        /// <summary>
        /// Writes every editor field plus the parent link. The parent is not kept as IDs on the
        /// editor; it is recovered by searching for the editor that lists this one as a sub-editor.
        /// Changeability is written as its enum name, matching the case-insensitive Enum.Parse used
        /// on reading.
        /// </summary>
        private void FillTableFromEditorDefinition(EditorDefinition editorDefinition, DataTable targetTable)
        {
            if (targetTable != null && editorDefinition != null)
            {
                DataRow edEdRow = targetTable.NewRow();
                edEdRow["id"] = editorDefinition.EditorID;
                edEdRow["version"] = editorDefinition.EditorVersion;
                edEdRow["editorDLL"] = editorDefinition.EditorDLLFilename;
                edEdRow["editorDirectory"] = editorDefinition.EditorDirectory;
                edEdRow["selectionChangeableAutomatically"] = editorDefinition.SelectionChangeableAutomatically.ToString();
                edEdRow["displayOrder"] = editorDefinition.DisplayOrder;
                edEdRow["editorClassName"] = editorDefinition.EditorClassName;
                edEdRow["displayIndentLevel"] = editorDefinition.DisplayIndentLevel;
                edEdRow["productionOnly"] = editorDefinition.ProductionOnly;
                edEdRow["hideSubEditors"] = editorDefinition.HideSubEditors;
                edEdRow["subEditorsAreExclusive"] = editorDefinition.SubEditorsAreExclusive;
                edEdRow["subEditorSelectionImpliesParentSelection"] = editorDefinition.SubEditorSelectionImpliesParentSelection;
                edEdRow["parentSelectionImpliesSubEditorSelection"] = editorDefinition.ParentSelectionImpliesSubEditorSelection;
                edEdRow["parentSelectionImpliesSubEditorEnablement"] = editorDefinition.ParentSelectionImpliesSubEditorEnablement;
                edEdRow["isVisible"] = editorDefinition.IsVisible;
                edEdRow["textID"] = editorDefinition.TextID;
                string sourceFileParentEditorID = null;
                string sourceFileParentEditorVersion = null;
                EditorDefinition parentEd = GetParentEditorForEditor(editorDefinition);
                if (parentEd != null)
                {
                    sourceFileParentEditorID = parentEd.EditorID;
                    sourceFileParentEditorVersion = parentEd.EditorVersion;
                }
                edEdRow["parentEditorID"] = sourceFileParentEditorID;
                edEdRow["parentEditorVersion"] = sourceFileParentEditorVersion;
                edEdRow["equivalentEditorNames"] = editorDefinition.EquivalentEditorNamesStr;
                targetTable.Rows.Add(edEdRow);
            }
        }
        /// <summary>
        /// Scans every editor's SubEditors values and returns the first holder found, in dictionary
        /// enumeration order. The scan is linear in the number of editors, and
        /// FillTableFromEditorDefinition calls it once per written editor. Returns null for a null
        /// editor or when no editor holds it.
        /// </summary>
        private EditorDefinition GetParentEditorForEditor(EditorDefinition editorDefinition)
        {
            if (editorDefinition != null)
            {
                foreach (EditorDefinition comparedEditor in this.EditorDefinitions.Values)
                {
                    if (comparedEditor.SubEditors.ContainsValue(editorDefinition))
                    {
                        return comparedEditor;
                    }
                }
            }
            return null;
        }

        private void PopulateEditorDefinitionsFromTable(DataTable tableEditorDefinitions)
        {
            if(tableEditorDefinitions != null)
            {
                foreach(DataRow dr in tableEditorDefinitions.Rows)
                {
                    EditorDefinition edDef = new EditorDefinition();
                    edDef.EditorID = dr["id"] as string;
                    edDef.EditorVersion = dr["version"] as string;
                    // The DLL reference is built from obRootPath combined with "Editors"; the file
                    // name comes separately from the editorDLL column.
                    edDef.EditorDLL = new OBFileReference(Path.Combine(this.obRootPath, "Editors"));
                    edDef.EditorDLLFilename = dr["editorDLL"] as string;
                    edDef.EditorDirectory = dr["editorDirectory"] as string;
                    edDef.EditorClassName = dr["editorClassName"] as string;
                    // Flags and levels are assigned only when a value is present; otherwise they
                    // keep whatever a new EditorDefinition holds.
                    if (dr["displayIndentLevel"] != null && dr["displayIndentLevel"] != DBNull.Value)
                    {
                        edDef.DisplayIndentLevel = Convert.ToInt32(dr["displayIndentLevel"]);
                    }
                    if (dr["productionOnly"] != null && dr["productionOnly"] != DBNull.Value)
                    {
                        edDef.ProductionOnly = (bool)dr["productionOnly"];
                    }
                    if (dr["hideSubEditors"] != null && dr["hideSubEditors"] != DBNull.Value)
                    {
                        edDef.HideSubEditors = (bool)dr["hideSubEditors"];
                    }
                    if (dr["subEditorsAreExclusive"] != null && dr["subEditorsAreExclusive"] != DBNull.Value)
                    {
                        edDef.SubEditorsAreExclusive = (bool)dr["subEditorsAreExclusive"];
                    }
                    if (dr["subEditorSelectionImpliesParentSelection"] != null && dr["subEditorSelectionImpliesParentSelection"] != DBNull.Value)
                    {
                        edDef.SubEditorSelectionImpliesParentSelection = (bool)dr["subEditorSelectionImpliesParentSelection"];
                    }
                    if (dr["parentSelectionImpliesSubEditorSelection"] != null && dr["parentSelectionImpliesSubEditorSelection"] != DBNull.Value)
                    {
                        edDef.ParentSelectionImpliesSubEditorSelection = (bool)dr["parentSelectionImpliesSubEditorSelection"];
                    }
                    if (dr["parentSelectionImpliesSubEditorEnablement"] != null && dr["parentSelectionImpliesSubEditorEnablement"] != DBNull.Value)
                    {
                        edDef.ParentSelectionImpliesSubEditorEnablement = (bool)dr["parentSelectionImpliesSubEditorEnablement"];
                    }
                    if (dr["isVisible"] != null && dr["isVisible"] != DBNull.Value)
                    {
                        edDef.IsVisible = (bool)dr["isVisible"];
                    }

                    int displayOrder = 0;
                    if (dr.Table.Columns.Contains("displayOrder") && dr["displayOrder"] != null && dr["displayOrder"] != DBNull.Value)
                    {
                        displayOrder = Convert.ToInt32(dr["displayOrder"]);
                    }

                    edDef.DisplayOrder = displayOrder;
                    // A missing textID becomes -1 and is passed to GetTranslation with the editor
                    // ID as the fallback text. The raw ID is also kept, so
                    // FillTableFromEditorDefinition writes back the number, not the translated
                    // text.
                    int intTextID = GetIntFromRow(dr, "textID", -1);
                    edDef.DisplayText = GetTranslation(intTextID, edDef.EditorID);
                    edDef.TextID = intTextID;
                    edDef.SourceFile = this.currentSourceFile;

                    // Checked because a DataSet from elsewhere may lack the column. An
                    // unrecognised name makes Enum.Parse throw ArgumentException, which leaves
                    // PopulateFromDataSet with the rows read before this one already in the
                    // dictionaries.
                    if (tableEditorDefinitions.Columns.Contains("selectionChangeableAutomatically"))
                    {
                        string selectionChangeableAutomatically = dr["selectionChangeableAutomatically"] as string;
                        if (selectionChangeableAutomatically != null)
                        {
                            edDef.SelectionChangeableAutomatically = (Changeability)Enum.Parse(typeof(Changeability), selectionChangeableAutomatically, true);
                        }
                    }

                    // Reassigned because AddEditorDefinition may return an existing dummy that has
                    // just been filled in. The parent link and equivalent names must go on the
                    // stored object, so that later lookups by key see them.
                    edDef = AddEditorDefinition(edDef);

                    // set the editor's parent later
                    string parentEditorID = null;
                    string parentEditorVersion = null;
                    if(dr["parentEditorID"] != null && dr["parentEditorID"] != DBNull.Value)
                    {
                        parentEditorID = dr["parentEditorID"] as string;
                    }
                    if (dr["parentEditorVersion"] != null && dr["parentEditorVersion"] != DBNull.Value)
                    {
                        parentEditorVersion = dr["parentEditorVersion"] as string;
                    }

                    // Both parts must be non-empty; a parent ID without a version leaves the
                    // editor with no parent. The parent may be a dummy when its row comes later in
                    // the table or in another file.
                    if(!string.IsNullOrEmpty(parentEditorID)
                        &&
                        !string.IsNullOrEmpty(parentEditorVersion))
                    {
                        SetParentEditor(edDef, parentEditorID, parentEditorVersion);
                    }
                    // Set after AddEditorDefinition, so when this row filled an existing dummy,
                    // the names land on that stored object.
                    edDef.EquivalentEditorNamesStr = dr["equivalentEditorNames"] as string;

                }
            }
        }
        /// <summary>
        /// Links both directions: the parent adds the child as a sub-editor, and the child records
        /// its parent. A parent not yet known becomes a dummy for a later definition to fill.
        /// </summary>
        private void SetParentEditor(EditorDefinition editorDefinition, string parentEditorID, string parentEditorVersion)
        {
            EditorDefinition parentEd = EnsureEditorExists(parentEditorID, parentEditorVersion);
            parentEd.AddSubEditor(editorDefinition);
            editorDefinition.ParentEditor = parentEd;
        }
        /// <summary>
        /// The textID and shortTextID written back are the raw numbers read in, not the translated
        /// texts, so saving does not fix a language into the file.
        /// </summary>
        private void FillTableFromJobTypeDefinition(JobTypeDefinition jobTypeDefinition, DataTable targetTable)
        {
            if (targetTable != null && jobTypeDefinition != null)
            {
                DataRow jtRow = targetTable.NewRow();
                jtRow["id"] = jobTypeDefinition.ID;
                jtRow["textID"] = jobTypeDefinition.TextID;
                jtRow["shortTextID"] = jobTypeDefinition.TextIDShort;
                jtRow["requiresSelectionPlugin"] = jobTypeDefinition.RequiresSelectionPlugin;
                jtRow["compatibilityFilename"] = jobTypeDefinition.CompatibilityDLLFilename;
                jtRow["printingFilename"] = jobTypeDefinition.PrintingDLLFilename;
                jtRow["placeholder"] = jobTypeDefinition.Placeholder;
                jtRow["deliverablesCustom"] = jobTypeDefinition.DeliverablesCustom;
                jtRow["deliverablesOTS"] = jobTypeDefinition.DeliverablesOTS;
                jtRow["equivalentJobTypeNames"] = jobTypeDefinition.EquivalentJobTypeNamesStr;
                targetTable.Rows.Add(jtRow);
            }
        }
        /// <summary>
        /// The boolean job type flags are read only when their columns exist, so DataSets lacking
        /// them still load. The id, file name and equivalent-names columns are read without that
        /// check and must exist.
        /// </summary>
        private void PopulateJobTypeDefinitionsFromTable(DataTable tableJobTypeDefinitions)
        {
            if (tableJobTypeDefinitions != null)
            {
                foreach(DataRow dr in tableJobTypeDefinitions.Rows)
                {
                    JobTypeDefinition jtDef = new JobTypeDefinition();
                    jtDef.ID = dr["id"] as string;
                    jtDef.SourceFile = this.currentSourceFile;
                    // Both the long and short display texts fall back to the job type ID, so with
                    // no translator a job type "JT1" shows "JT1" in both.
                    int intTextID = GetIntFromRow(dr, "textID", -1);
                    jtDef.DisplayText = GetTranslation(intTextID, jtDef.ID);
                    jtDef.TextID = intTextID;
                    int intShortTextID = GetIntFromRow(dr, "shortTextID", -1);
                    jtDef.DisplayTextShort = GetTranslation(intShortTextID, jtDef.ID);
                    jtDef.TextIDShort = intShortTextID;
                    if (dr.Table.Columns.Contains("requiresSelectionPlugin") && dr["requiresSelectionPlugin"] != null && dr["requiresSelectionPlugin"] != DBNull.Value)
                    {
                        jtDef.RequiresSelectionPlugin = (bool)dr["requiresSelectionPlugin"];
                    }
                    if (dr.Table.Columns.Contains("placeholder") && dr["placeholder"] != null && dr["placeholder"] != DBNull.Value)
                    {
                        jtDef.Placeholder = (bool)dr["placeholder"];
                    }
                    if (dr.Table.Columns.Contains("deliverablesOTS") && dr["deliverablesOTS"] != null && dr["deliverablesOTS"] != DBNull.Value)
                    {
                        jtDef.DeliverablesOTS = (bool)dr["deliverablesOTS"];
                    }
                    if (dr.Table.Columns.Contains("deliverablesCustom") && dr["deliverablesCustom"] != null && dr["deliverablesCustom"] != DBNull.Value)
                    {
                        jtDef.DeliverablesCustom = (bool)dr["deliverablesCustom"];
                    }

                    jtDef.CompatibilityDLLFilename = dr["compatibilityFilename"] as string;
                    jtDef.PrintingDLLFilename = dr["printingFilename"] as string;
                    jtDef.EquivalentJobTypeNamesStr = dr["equivalentJobTypeNames"] as string;
                    // The return value is not needed here, because configurations reach job types
                    // later through the dictionary by ID, and that finds the stored object.
                    AddJobTypeDefinition(jtDef);
                }
            }
        }
        /// <summary>
        /// Importable job types are written as the single string ImportableJobTypesStr, the same
        /// property that is set from the importableJobTypes column when reading.
        /// </summary>
        private void FillTableFromApplicationDefinition(ApplicationDefinition applicationDefinition, DataTable targetTable)
        {
            if (targetTable != null && applicationDefinition != null)
            {
                DataRow application = targetTable.NewRow();
                application["id"] = applicationDefinition.ID;
                application["version"] = applicationDefinition.AppVersion;
                application["textID"] = applicationDefinition.TextID;
                application["shortTextID"] = applicationDefinition.TextIDShort;
                application["allowsOrdering"] = applicationDefinition.AllowsOrdering;
                application["productID"] = applicationDefinition.ProductID;
                application["kitBuild"] = applicationDefinition.KitBuild;
                application["importableJobTypes"] = applicationDefinition.ImportableJobTypesStr;
                targetTable.Rows.Add(application);
            }
        }
        /// <summary>
        /// kitBuild defaults to 0 and both text IDs to -1 when empty. allowsOrdering keeps the
        /// ApplicationDefinition default when the row has no value.
        /// </summary>
        private void PopulateApplicationsFromTable(DataTable tableApplicationDefinitions)
        {
            if (tableApplicationDefinitions != null)
            {
                foreach(DataRow dr in tableApplicationDefinitions.Rows)
                {
                    ApplicationDefinition appDef = new ApplicationDefinition();
                    appDef.ID = dr["id"] as string;
                    appDef.AppVersion = dr["version"] as string;
                    appDef.KitBuild = GetIntFromRow(dr, "kitBuild", 0);
                    appDef.SourceFile = this.currentSourceFile;
                    int intTextID = GetIntFromRow(dr, "textID", -1);
                    appDef.DisplayText = GetTranslation(intTextID, appDef.ID);
                    appDef.TextID = intTextID;
                    int intShortTextID = GetIntFromRow(dr, "shortTextID", -1);
                    appDef.DisplayTextShort = GetTranslation(intShortTextID, appDef.ID);
                    appDef.TextIDShort = intShortTextID;
                    if (dr["allowsOrdering"] != null && dr["allowsOrdering"] != DBNull.Value)
                    {
                        appDef.AllowsOrdering = (bool)dr["allowsOrdering"];
                    }
                    appDef.ProductID = dr["productID"] as string;
                    appDef.ImportableJobTypesStr = dr["importableJobTypes"] as string;
                    AddApplication(appDef);
                }
            }
        }

        /// <summary>
        /// A missing value gives the default; for example, an empty kitBuild with default 0 returns
        /// 0. The field must exist as a column, since the row indexer throws otherwise, and must
        /// hold a boxed int, because the value is unboxed rather than converted.
        /// </summary>
        private int GetIntFromRow(DataRow dr, string fieldName, int defaultValue)
        {
            int result = defaultValue;
            if (dr != null && dr[fieldName] != null && dr[fieldName] != DBNull.Value )
            {
                result = (int)dr[fieldName];
            }
            return result;
        }
        #endregion populate from and save to XML
        #region adding the keyed information in
        /// <summary>
        /// A new ID is stored as given. If a dummy with that ID exists, the new data is copied into
        /// the dummy, which keeps references held by configurations valid, and the dummy is
        /// returned. If a real definition already exists, the new one is not stored and is returned
        /// unchanged. A null ID stores nothing.
        /// </summary>
        private ApplicationDefinition AddApplication(ApplicationDefinition applicationDefinition)
        {
            ApplicationDefinition appToReturn = applicationDefinition;
            if(applicationDefinition != null && applicationDefinition.ID != null)
            {
                if(this.applicationDefinitions.ContainsKey(applicationDefinition.ID))
                {
                    ApplicationDefinition firstDefnition = this.ApplicationDefinitions[applicationDefinition.ID];
                    if(firstDefnition.IsDummy)
                    {
                        firstDefnition.CopyFrom(applicationDefinition);
                        firstDefnition.IsDummy = false;
                        appToReturn = firstDefnition;
                    }
                }
                else
                {
                    applicationDefinitions.Add(applicationDefinition.ID, applicationDefinition);
                }
            }
            return appToReturn;
        }
        /// <summary>
        /// Needs a non-null configuration ID. Links are made only to definitions already in the
        /// dictionaries, which is why callers create dummies first. A configuration whose ID is
        /// already stored is not stored again and gets no header update.
        /// </summary>
        private void AddJobTypeConfiguration(JobTypeConfiguration jobTypeConfiguration, string applicationID, string jobTypeDefinitionID)
        {
            if (jobTypeConfiguration != null && jobTypeConfiguration.ID != null )
            {
                string configID = jobTypeConfiguration.ID;
                if (!string.IsNullOrEmpty(applicationID) && applicationDefinitions.ContainsKey(applicationID))
                {
                    this.applicationDefinitions[applicationID].AddJobTypeConfiguration(jobTypeConfiguration);
                }
                if (!string.IsNullOrEmpty(jobTypeDefinitionID) && this.JobTypeDefinitions.ContainsKey(jobTypeDefinitionID))
                {
                    this.JobTypeDefinitions[jobTypeDefinitionID].AddJobTypeConfiguration(jobTypeConfiguration);
                }
                if (jobTypeConfigurations.ContainsKey(configID))
                {
                    return;
                }

                this.JobTypeConfigurations.Add(configID, jobTypeConfiguration);

                // Keeps the header for this application and job type pair in step with each newly
                // stored configuration; for example, "App1" and "JT1" extend header "App1:JT1".
                UpdateJobTypeConfigHeader(applicationID, jobTypeDefinitionID, jobTypeConfiguration);
            }
        }

        /// <summary>
        /// Use after links change, for example after a configuration is moved to another
        /// application. The headers built during loading are keyed by the IDs current at that time
        /// and are never re-keyed otherwise.
        /// </summary>
        public void RefreshJobTypeConfigHeaders()
        {
            this.jobTypeConfigHeaders.Clear();
            foreach (IJobTypeConfiguration jtConfig in this.JobTypeConfigurations.Values)
            {
                // An unlinked configuration uses "", giving a key such as ":" or "App1:". Null
                // gives the same key as "" in UpdateJobTypeConfigHeader.
                string applicationID = "";
                string jobTypeDefinitionID = "";
                if(jtConfig.ApplicationDefinition != null)
                {
                    applicationID = jtConfig.ApplicationDefinition.ID;
                }
                if (jtConfig.JobTypeDefinition != null)
                {
                    jobTypeDefinitionID = jtConfig.JobTypeDefinition.ID;
                }
                UpdateJobTypeConfigHeader(applicationID, jobTypeDefinitionID, jtConfig);
            }

        }
        /// <summary>
        /// Builds the key the same way as UpdateJobTypeConfigHeader, so ("App1", "JT1") finds
        /// "App1:JT1". A null ID concatenates as empty, so (null, "JT1") looks up ":JT1". A pair
        /// with no configurations returns null.
        /// </summary>
        public JobTypeConfigHeader GetJobTypeConfigHeader(string applicationID, string jobTypeDefinitionID)
        {
            string keyID = applicationID + ":" + jobTypeDefinitionID;
            if (JobTypeConfigHeaders.ContainsKey(keyID))
            {
                return JobTypeConfigHeaders[keyID];
            }
            return null;
        }
        /// <summary>
        /// Finds or creates the header for the key and adds the configuration to it. The header's
        /// application and job type are reset on every call to the current lookups, which are null
        /// for IDs not in the dictionaries. For example, the "" IDs passed by
        /// CreateNewJobTypeConfiguration give key ":" with both null.
        /// </summary>
        private JobTypeConfigHeader UpdateJobTypeConfigHeader(string applicationID, string jobTypeDefinitionID, IJobTypeConfiguration jobTypeConfiguration)
        {
            IApplicationDefinition appDefinition = null;
            IJobTypeDefinition jobTypeDefinition = null;
            // ContainsKey throws ArgumentNullException for a null ID, so a null ID is not looked
            // up. PopulateJobTypeConfigurationsFromTable can pass a null read from the row when a
            // column is empty.
            if (applicationID != null && this.ApplicationDefinitions.ContainsKey(applicationID))
            {
                appDefinition = this.ApplicationDefinitions[applicationID];
            }
            if (jobTypeDefinitionID != null && this.JobTypeDefinitions.ContainsKey(jobTypeDefinitionID))
            {
                jobTypeDefinition = this.JobTypeDefinitions[jobTypeDefinitionID];
            }
            string keyID = applicationID + ":" + jobTypeDefinitionID;
            JobTypeConfigHeader header;
            bool addingNew = false;
            if (JobTypeConfigHeaders.ContainsKey(keyID))
            {
                header = JobTypeConfigHeaders[keyID];
            }
            else
            {
                header = new JobTypeConfigHeader();
                addingNew = true;
            }
            header.AppDefinition = appDefinition;
            header.JobTypeDefinition = jobTypeDefinition;
            header.AddJobTypeConfiguration(jobTypeConfiguration);
            if (addingNew)
            {
                JobTypeConfigHeaders.Add(keyID, header);
            }
            return header;
        }

        /// <summary>
        /// Same merging rule as AddApplication, keyed by job type ID.
        /// </summary>
        private JobTypeDefinition AddJobTypeDefinition(JobTypeDefinition jobTypeDefinition)
        {
            JobTypeDefinition jtToReturn = jobTypeDefinition;
            if (jobTypeDefinition != null && jobTypeDefinition.ID != null)
            {
                if (this.jobTypeDefinitions.ContainsKey(jobTypeDefinition.ID))
                {
                    JobTypeDefinition firstJt = JobTypeDefinitions[jobTypeDefinition.ID];
                    if (firstJt.IsDummy)
                    {
                        firstJt.CopyFrom(jobTypeDefinition);
                        firstJt.IsDummy = false;
                        jtToReturn = firstJt;
                    }
                }
                else
                {
                    this.JobTypeDefinitions.Add(jobTypeDefinition.ID, jobTypeDefinition);
                }
            }
            return jtToReturn;
        }
        /// <summary>
        /// Same merging rule, keyed by "EditorID:EditorVersion". A null EditorID stores nothing,
        /// but a null version is allowed and yields a key ending in ":".
        /// </summary>
        private EditorDefinition AddEditorDefinition(EditorDefinition editorDefinition)
        {
            EditorDefinition edToReturn = editorDefinition;
            if (editorDefinition != null && editorDefinition.EditorID != null)
            {
                if (this.EditorDefinitions.ContainsKey(editorDefinition.EditorID + ":" + editorDefinition.EditorVersion))
                {
                    EditorDefinition firstEd = this.EditorDefinitions[editorDefinition.EditorID + ":" + editorDefinition.EditorVersion];
                    if (firstEd.IsDummy)
                    {
                        firstEd.CopyFrom(editorDefinition);
                        firstEd.IsDummy = false;
                        edToReturn = firstEd;
                    }

                }
                else
                {
                    EditorDefinitions.Add(editorDefinition.EditorID + ":" + editorDefinition.EditorVersion, editorDefinition);
                }
            }
            return edToReturn;
        }
        #endregion adding the keyed information in
        #region creating relationships, forming the "hierarchy/tree"/links

        /// <summary>
        /// Does nothing when either side is missing, so a failed lookup leaves the job type
        /// unchanged.
        /// </summary>
        private void CreateJobTypeEditorRelationship(JobTypeDefinition jobTypeDefinition, EditorDefinition editorDefinition)
        {
            if (jobTypeDefinition != null && editorDefinition != null)
            {
                jobTypeDefinition.AddEditorDefinition(editorDefinition);
            }
        }
        /// <summary>
        /// Creates a new item on every call; how a second item for the same editor is handled is up
        /// to AddJobTypeConfigurationItem.
        /// </summary>
        private JobTypeConfigurationItem CreateJobTypeConfigEditorRelationship(JobTypeConfiguration jobTypeConfiguration, EditorDefinition editorDefinition, int displayOrder)
        {
            JobTypeConfigurationItem item = null;
            if (jobTypeConfiguration != null && editorDefinition != null)
            {
                item = new JobTypeConfigurationItem(editorDefinition, displayOrder);
                jobTypeConfiguration.AddJobTypeConfigurationItem(item);
            }
            return item;
        }

        /// <summary>
        /// Resolves both by key and delegates; an unknown job type or editor makes the delegate do
        /// nothing.
        /// </summary>
        private void CreateJobTypeEditorRelationship(string jobTypeDefinitionID, string editorDefinitionID, string editorVersion)
        {
            if (!string.IsNullOrEmpty(jobTypeDefinitionID) && !string.IsNullOrEmpty(editorDefinitionID))
            {
                JobTypeDefinition jobTypeDefinition = null;
                EditorDefinition editorDefinition = null;

                if (jobTypeDefinitions.ContainsKey(jobTypeDefinitionID))
                {
                    jobTypeDefinition = jobTypeDefinitions[jobTypeDefinitionID];
                }
                if (EditorDefinitions.ContainsKey(editorDefinitionID + ":" + editorVersion))
                {
                    editorDefinition = EditorDefinitions[editorDefinitionID + ":" + editorVersion];
                }
                CreateJobTypeEditorRelationship(jobTypeDefinition, editorDefinition);
            }
        }

        /// <summary>
        /// The configuration key is the ID exactly as read from the item row. Returns null when
        /// either ID is empty or either lookup fails.
        /// </summary>
        private JobTypeConfigurationItem CreateJobTypeConfigEditorRelationship(string jobTypeConfigurationID, string editorDefinitionID, string editorVersion, int displayOrder)
        {
            JobTypeConfigurationItem item = null;
            if (!string.IsNullOrEmpty(jobTypeConfigurationID) && !string.IsNullOrEmpty(editorDefinitionID))
            {
                JobTypeConfiguration jobTypeConfiguration = null;
                EditorDefinition editorDefinition = null;
                string mergedKeyID = jobTypeConfigurationID;
                if (jobTypeConfigurations.ContainsKey(mergedKeyID))
                {
                    jobTypeConfiguration = jobTypeConfigurations[mergedKeyID];
                }
                if (EditorDefinitions.ContainsKey(editorDefinitionID + ":" + editorVersion))
                {
                    editorDefinition = EditorDefinitions[editorDefinitionID + ":" + editorVersion];
                }
                item = CreateJobTypeConfigEditorRelationship(jobTypeConfiguration, editorDefinition, displayOrder);
            }
            return item;
        }
        #endregion creating relationships, forming the "hierarchy/tree"/links
        #region properties to hand out the arrays of information
        /// <summary>
        /// Returns the live dictionary, not a copy.
        /// </summary>
        public Dictionary<string, ApplicationDefinition> ApplicationDefinitions
        {
            get
            {
                return applicationDefinitions;
            }
        }

        /// <summary>
        /// Builds a fresh sorted snapshot on each get. The BindingList wraps that new list, so
        /// adding or removing through it does not touch the dictionary, though its elements are the
        /// stored objects.
        /// </summary>
        public BindingList<IApplicationDefinition> ApplicationDefinitionsSorted
        {
            get
            {
                List<ApplicationDefinition> concreteList = new List<ApplicationDefinition>(applicationDefinitions.Values);
                concreteList.Sort(CompareApplicationDefinition);
                List<IApplicationDefinition> interfaceList = concreteList.ConvertAll<IApplicationDefinition>(ConvertToAppInterface);
                return new BindingList<IApplicationDefinition>(interfaceList);
            }
        }
        /// <summary>
        /// Method group for List.ConvertAll, turning the sorted concrete list into a list typed by
        /// the interface.
        /// </summary>
        private static IApplicationDefinition ConvertToAppInterface(ApplicationDefinition input)
        {
            return (IApplicationDefinition)input;
        }

        public Dictionary<string, JobTypeConfiguration> JobTypeConfigurations
        {
            get
            {
                return jobTypeConfigurations;
            }
        }

        public Dictionary<string, JobTypeDefinition> JobTypeDefinitions
        {
            get
            {
                return jobTypeDefinitions;
            }
        }

        /// <summary>
        /// Same kind of snapshot as ApplicationDefinitionsSorted, ordered by job type ID.
        /// </summary>
        public BindingList<IJobTypeDefinition> JobTypeDefinitionsSorted
        {
            get
            {
                List<JobTypeDefinition> sortingList = new List<JobTypeDefinition>(jobTypeDefinitions.Values);
                sortingList.Sort(CompareJobTypeDefinition);
                List<IJobTypeDefinition> interfaceList = sortingList.ConvertAll<IJobTypeDefinition>(ConvertJobTypeToInterface);
                return new BindingList<IJobTypeDefinition>(interfaceList);
            }
        }
        private static IJobTypeDefinition ConvertJobTypeToInterface(JobTypeDefinition input)
        {
            return (IJobTypeDefinition)input;
        }

        public Dictionary<string, EditorDefinition> EditorDefinitions
        {
            get
            {
                return editorDefinitions;
            }
        }

        /// <summary>
        /// Ordered by EditorID, then EditorVersion, so "Grid" 1.0 sorts before "Grid" 2.0.
        /// </summary>
        public BindingList<IEditorDefinition> EditorDefinitionsSortedByID
        {
            get
            {
                List<EditorDefinition> edSorting = new List<EditorDefinition>(editorDefinitions.Values);
                edSorting.Sort(CompareEditorDefinitionByID);
                List<IEditorDefinition> interfaceList = edSorting.ConvertAll<IEditorDefinition>(ConvertEditorToInterface);
                return new BindingList<IEditorDefinition>(interfaceList);
            }
        }
        IEditorDefinition ConvertEditorToInterface(EditorDefinition input)
        {
            return input;
        }
        /// <summary>
        /// Nulls sort first. string.Compare here uses the current culture, so the order can differ
        /// between cultures. Versions compare as text, so "10.0" sorts before "9.0".
        /// </summary>
        private static int CompareEditorDefinitionByID(EditorDefinition firstEditorDefinition, EditorDefinition comparisonEditorDefinition)
        {
            if (firstEditorDefinition == null && comparisonEditorDefinition == null)
            {
                return 0;
            }
            if (firstEditorDefinition == null && comparisonEditorDefinition != null)
            {
                return -1;
            }
            if (firstEditorDefinition != null && comparisonEditorDefinition == null)
            {
                return 1;
            }

            int compareID = string.Compare(firstEditorDefinition.EditorID, comparisonEditorDefinition.EditorID);
            if (compareID == 0)
            {
                compareID = string.Compare(firstEditorDefinition.EditorVersion, comparisonEditorDefinition.EditorVersion);
            }
            return compareID;
        }
        /// <summary>
        /// Nulls sort first, then job types are ordered by ID with a current-culture string
        /// comparison.
        /// </summary>
        private static int CompareJobTypeDefinition(IJobTypeDefinition firstJobTypeDefinition, IJobTypeDefinition comparisonJobTypeDefinition)
        {
            if (firstJobTypeDefinition == null && comparisonJobTypeDefinition == null)
            {
                return 0;
            }
            if (firstJobTypeDefinition == null && comparisonJobTypeDefinition != null)
            {
                return -1;
            }
            if (firstJobTypeDefinition != null && comparisonJobTypeDefinition == null)
            {
                return 1;
            }

            int compareID = string.Compare(firstJobTypeDefinition.ID, comparisonJobTypeDefinition.ID);
            return compareID;
        }
        /// <summary>
        /// Nulls sort first, then applications are ordered by ID with a current-culture string
        /// comparison.
        /// </summary>
        private static int CompareApplicationDefinition(IApplicationDefinition firstApplicationDefinition, IApplicationDefinition comparisonApplicationDefinition)
        {
            if (firstApplicationDefinition == null && comparisonApplicationDefinition == null)
            {
                return 0;
            }
            if (firstApplicationDefinition == null && comparisonApplicationDefinition != null)
            {
                return -1;
            }
            if (firstApplicationDefinition != null && comparisonApplicationDefinition == null)
            {
                return 1;
            }

            int compareID = string.Compare(firstApplicationDefinition.ID, comparisonApplicationDefinition.ID);
            return compareID;
        }
        /// <summary>
        /// Orders headers by ApplicationID and breaks ties by JobTypeID, both as current-culture
        /// strings; nulls sort first.
        /// </summary>
        private static int CompareJobTypeConfigurationHeader(JobTypeConfigHeader firstJobTypeConfigHeader, JobTypeConfigHeader comparisonJobTypeConfigHeader)
        {
            if (firstJobTypeConfigHeader == null && comparisonJobTypeConfigHeader == null)
            {
                return 0;
            }
            if (firstJobTypeConfigHeader == null && comparisonJobTypeConfigHeader != null)
            {
                return -1;
            }
            if (firstJobTypeConfigHeader != null && comparisonJobTypeConfigHeader == null)
            {
                return 1;
            }

            int compareID = string.Compare(firstJobTypeConfigHeader.ApplicationID, comparisonJobTypeConfigHeader.ApplicationID);
            if (compareID == 0)
            {
                compareID = string.Compare(firstJobTypeConfigHeader.JobTypeID, comparisonJobTypeConfigHeader.JobTypeID);
            }
            return compareID;
        }

        public Dictionary<string, JobTypeConfigHeader> JobTypeConfigHeaders
        {
            get
            {
                return this.jobTypeConfigHeaders;
            }
        }

        /// <summary>
        /// Returns a fresh list on each get; sorting it does not reorder or change the dictionary.
        /// </summary>
        public List<JobTypeConfigHeader> JobTypeConfigHeadersSorted
        {
            get
            {
                List<JobTypeConfigHeader> outputList = new List<JobTypeConfigHeader>(this.JobTypeConfigHeaders.Values);
                outputList.Sort(CompareJobTypeConfigurationHeader);
                return outputList;
            }
        }

        #endregion properties to hand out the arrays of information

        #region source file functions
        /// <summary>
        /// Starts from every file still referenced by a definition, then appends each loaded file
        /// that no definition references and that still exists on disk. For example, after loading
        /// A.xml and B.xml and removing all of B's definitions, it returns A.xml followed by B.xml.
        /// </summary>
        public List<string> GetEmptySourceFiles()
        {
            List<string> sourceFiles = GetSourceFiles();
            foreach (string xmlFile in this.xmlFilesPopulatedFrom)
            {
                if (!PathExistsInCollection(xmlFile, sourceFiles))
                {
                    if (File.Exists(xmlFile))
                    {
                        sourceFiles.Add(xmlFile);
                    }
                }
            }
            return sourceFiles;
        }

        /// <summary>
        /// Returns a List of filenames that should exist in the application directory
        /// </summary>
        /// <returns></returns>
        public List<string> GetPackageFiles()
        {
            List<string> packageFilenames = new List<string>();
            string packageFilenameString;
            foreach(IApplicationDefinition appDef in this.ApplicationDefinitions.Values)
            {
                // Produces "<ID>.pkd" per application, the same names SavePackages writes; for
                // example, "App1.pkd".
                packageFilenameString = appDef.ID + ".pkd";
                packageFilenames.Add(packageFilenameString);
            }
            return packageFilenames;
        }

        /// <summary>
        /// Returns distinct paths, compared ignoring case, in order of first appearance across
        /// applications, job types, editors and configurations. Empty or null SourceFile values are
        /// skipped, so definitions loaded through PopulateFromDataSet directly are left out.
        /// </summary>
        public List<string> GetSourceFiles()
        {
            List<string> sourceFilenames = new List<string>();
            foreach (IStorableDefinition appDef in this.ApplicationDefinitions.Values)
            {
                AddSourceFileToList(appDef, sourceFilenames);
            }
            foreach (IStorableDefinition jobDef in this.JobTypeDefinitions.Values)
            {
                AddSourceFileToList(jobDef, sourceFilenames);
            }
            foreach (IStorableDefinition editorDef in this.EditorDefinitions.Values)
            {
                AddSourceFileToList(editorDef, sourceFilenames);
            }
            foreach (IStorableDefinition configDef in this.JobTypeConfigurations.Values)
            {
                AddSourceFileToList(configDef, sourceFilenames);
            }

            return sourceFilenames;
        }
        /// <summary>
        /// Overload taking any storable definition, so the four dictionaries can share one routine.
        /// </summary>
        private static void AddSourceFileToList(IStorableDefinition def, ICollection<string> sourceFiles)
        {
            AddSourceFileToList(def.SourceFile, sourceFiles);
        }
        private static void AddSourceFileToList(string sourceFile, ICollection<string> sourceFiles)
        {
            if (!string.IsNullOrEmpty(sourceFile))
            {
                if (!PathExistsInCollection(sourceFile, sourceFiles))
                {
                    sourceFiles.Add(sourceFile);
                }
            }
        }
        /// <summary>
        /// Linear search with an invariant, case-insensitive comparison. pathToMatch is the
        /// receiver of Equals, so it must not be null.
        /// </summary>
        private static bool PathExistsInCollection(string pathToMatch, ICollection<string> pathsCollection)
        {
            bool exists = false;
            foreach (string existingPath in pathsCollection)
            {
                if (pathToMatch.Equals(existingPath, StringComparison.InvariantCultureIgnoreCase))
                {
                    exists = true;
                    break;
                }
            }
            return exists;
        }
        #endregion source file functions
        #region save package files

        /// <summary>
        /// Writes "&lt;targetDirectory&gt;\&lt;ID&gt;.pkd" for every application, replacing
        /// existing files. Each package is built on its own, so an editor used by two applications
        /// appears in both packages.
        /// </summary>
        public void SavePackages(string targetDirectory)
        {
            string outputFilename;
            DataSet outputDataSet;
            foreach (ApplicationDefinition appDef in this.ApplicationDefinitions.Values)
            {
                outputFilename = Path.Combine(targetDirectory, appDef.ID + ".pkd");
                outputDataSet = PopulateDataSetForPackagingApplicationJobTypeCombination(appDef);
                outputDataSet.WriteXml(outputFilename);
            }
        }

        /// <summary>
        /// Gathers the application, each related job type, the configurations pairing them with
        /// their items, and then the distinct editors those configurations use. Editors are written
        /// after the loop so each appears only once, even when several configurations share it.
        /// </summary>
        private DataSet PopulateDataSetForPackagingApplicationJobTypeCombination(ApplicationDefinition applicationDefinition)
        {
            DataSet outputDataSet = new DataSet("OBDefinition");
            InitialiseDataSet(outputDataSet);

            FillTableFromApplicationDefinition(applicationDefinition, outputDataSet.Tables["Application"]);

            List<EditorDefinition> nonPlaceholderEditors = new List<EditorDefinition>();
            // Each related job type gets a row even when none of its configurations belongs to
            // this application.
            foreach (JobTypeDefinition jobTypeDefinition in applicationDefinition.RelatedJobTypes)
            {
                FillTableFromJobTypeDefinition(jobTypeDefinition, outputDataSet.Tables["JobTypeDefinition"]);
                List<JobTypeConfiguration> jobTypeConfigurations = GetConfigurationsForAppAndJobType(applicationDefinition, jobTypeDefinition);
                foreach (JobTypeConfiguration jobTypeConfig in jobTypeConfigurations)
                {
                    FillTableFromJobTypeConfiguration(jobTypeConfig, outputDataSet.Tables["JobTypeConfiguration"]);
                    FillTableFromJobTypeConfigurationItems(jobTypeConfig, outputDataSet.Tables["JobTypeConfigurationItem"]);

                    foreach (EditorDefinition sourceEditorDefinition in jobTypeConfig.Editors)
                    {
                        if (nonPlaceholderEditors.Contains(sourceEditorDefinition) == false)
                        {
                            nonPlaceholderEditors.Add(sourceEditorDefinition);
                        }
                    }
                }
            }

            // Only editors used by a configuration get rows. A parent editor used by none is left
            // out, although its child rows still name it through parentEditorID.
            foreach (EditorDefinition editorDefinition in nonPlaceholderEditors)
            {
                FillTableFromEditorDefinition(editorDefinition, outputDataSet.Tables["EditorDefinition"]);
            }

            return outputDataSet;
        }

        /// <summary>
        /// Filters the application's valid configurations by reference identity with the job type,
        /// not by ID. This relies on configurations and job types sharing the same objects, which
        /// the dummy merging keeps intact.
        /// </summary>
        private List<JobTypeConfiguration> GetConfigurationsForAppAndJobType(IApplicationDefinition applicationDefinition, IJobTypeDefinition jobTypeDefinition)
        {
            List<JobTypeConfiguration> validJTsForPackages = new List<JobTypeConfiguration>();
            foreach (JobTypeConfiguration jobTypeConfig in applicationDefinition.ValidJobTypeConfigurations)
            {
                if ((object)jobTypeConfig.JobTypeDefinition == (object)jobTypeDefinition)
                {
                    validJTsForPackages.Add(jobTypeConfig);
                }
            }
            return validJTsForPackages;
        }

        #endregion save package files


        #region save all source files

        /// <summary>
        /// Saves every file still referenced, then deletes loaded files that are no longer
        /// referenced. Both steps use the same list, so no file is both written and deleted. Files
        /// never loaded through PopulateFromXML are never deleted here.
        /// </summary>
        public void SaveAllSourceFiles()
        {
            // get the list of all source files
            List<string> sourceFilenames = GetSourceFiles();
            foreach (string sourceFilename in sourceFilenames)
            {
                SaveToSourceFile(sourceFilename);
            }
            DeleteEmptySourceFiles(sourceFilenames);
        }
        /// <summary>
        /// For example, after loading A.xml and B.xml and removing all of B's definitions,
        /// nonEmptySourceFiles holds only A.xml, so B.xml is deleted if it still exists.
        /// </summary>
        private void DeleteEmptySourceFiles(List<string> nonEmptySourceFiles)
        {
            foreach (string xmlFile in this.xmlFilesPopulatedFrom)
            {
                if (!PathExistsInCollection(xmlFile, nonEmptySourceFiles))
                {
                    if (File.Exists(xmlFile))
                    {
                        File.Delete(xmlFile);
                    }
                }
            }
        }
        #endregion save all source files

        #region methods to create new items with dummy values

        /// <summary>
        /// Picks the lowest free number, counting up from 1. With NewJobType-1 and NewJobType-2
        /// present, the new ID is NewJobType-3; after NewJobType-1 is removed, that number is used
        /// again. Since the ID is free, AddJobTypeDefinition stores the definition and returns it
        /// unchanged.
        /// </summary>
        public JobTypeDefinition CreateNewJobType()
        {
            int iJobTypeCount = 1;
            while (this.JobTypeDefinitions.ContainsKey("NewJobType-" + iJobTypeCount))
            {
                iJobTypeCount++;
            }
            JobTypeDefinition jobTypeDefinition = new JobTypeDefinition();
            jobTypeDefinition.ID = "NewJobType-" + iJobTypeCount;
            jobTypeDefinition = AddJobTypeDefinition(jobTypeDefinition);
            return jobTypeDefinition;
        }

        /// <summary>
        /// Same numbering scheme as CreateNewJobType, using the "NewApp-" prefix; for example, the
        /// first free ID is "NewApp-1".
        /// </summary>
        public ApplicationDefinition CreateNewApplication()
        {
            int iAppCount = 1;
            while (this.ApplicationDefinitions.ContainsKey("NewApp-" + iAppCount))
            {
                iAppCount++;
            }
            ApplicationDefinition appDefinition = new ApplicationDefinition();
            appDefinition.ID = "NewApp-" + iAppCount;
            appDefinition = AddApplication(appDefinition);
            return appDefinition;
        }

        /// <summary>
        /// Only keys with version "1.0" are checked, since every new editor gets that version; the
        /// first new editor is stored under "NewEditor-1:1.0".
        /// </summary>
        public EditorDefinition CreateNewEditor()
        {
            int iEditorCount = 1;
            while (this.EditorDefinitions.ContainsKey("NewEditor-" + iEditorCount + ":1.0"))
            {
                iEditorCount++;
            }
            EditorDefinition editorDefinition = new EditorDefinition();
            editorDefinition.EditorID = "NewEditor-" + iEditorCount;
            editorDefinition.EditorVersion = "1.0";
            AddEditorDefinition(editorDefinition);
            return editorDefinition;
        }

        /// <summary>
        /// The ID ends with "::" and is used as the dictionary key as it stands. The empty
        /// application and job type IDs mean no links are made, and the header is filed under ":"
        /// with a null application and job type.
        /// </summary>
        public JobTypeConfiguration CreateNewJobTypeConfiguration()
        {
            int iConfigCount = 1;
            while (this.JobTypeConfigurations.ContainsKey("Configuration-" + iConfigCount + "::"))
            {
                iConfigCount++;
            }
            JobTypeConfiguration jobTypeConfiguration = new JobTypeConfiguration();
            jobTypeConfiguration.ID = "Configuration-" + iConfigCount + "::";
            AddJobTypeConfiguration(jobTypeConfiguration, "", "");
            return jobTypeConfiguration;
        }
        #endregion methods to create new items with dummy values
        #region removal methods
        /// <summary>
        /// Only removes the dictionary entry for the ID; configurations and headers that refer to
        /// the definition are not changed.
        /// </summary>
        public void RemoveApplication(IApplicationDefinition applicationDefinition)
        {
            if (applicationDefinition != null)
            {
                this.ApplicationDefinitions.Remove(applicationDefinition.ID);
            }
        }
        public void RemoveJobTypeDefinition(IJobTypeDefinition jobTypeDefinition)
        {
            if (jobTypeDefinition != null)
            {
                this.JobTypeDefinitions.Remove(jobTypeDefinition.ID);
            }
        }
        /// <summary>
        /// Rebuilds the "EditorID:EditorVersion" key to remove the entry; parent and sub-editor
        /// links on other editors stay as they are.
        /// </summary>
        public void RemoveEditorDefinition(EditorDefinition editorDefinition)
        {
            if (editorDefinition != null)
            {
                string itemID = editorDefinition.EditorID + ":" + editorDefinition.EditorVersion;
                this.EditorDefinitions.Remove(itemID);
            }
        }
        /// <summary>
        /// Headers still list the configuration until RefreshJobTypeConfigHeaders rebuilds them
        /// from the remaining configurations.
        /// </summary>
        public void RemoveJobTypeConfiguration(IJobTypeConfiguration jobTypeConfiguration)
        {
            if (jobTypeConfiguration != null)
            {
                string configID = jobTypeConfiguration.ID;
                this.JobTypeConfigurations.Remove(configID);
            }
        }
        #endregion removal methods
        #region get individual items from the keyed arrays

        /// <summary>
        /// Returns null for an unknown ID. The ID must not be null, because Dictionary.ContainsKey
        /// throws ArgumentNullException for a null key.
        /// </summary>
        public IApplicationDefinition GetApplicationDefinition(string applicationID)
        {
            IApplicationDefinition appToReturn = null;
            if (this.ApplicationDefinitions != null && this.ApplicationDefinitions.ContainsKey(applicationID))
            {
                appToReturn = this.ApplicationDefinitions[applicationID];
            }
            return appToReturn;
        }
        public IJobTypeDefinition GetJobTypeDefinition(string jobTypeID)
        {
            return GetJobTypeDefinition(jobTypeID, false);
        }
        /// <summary>
        /// Tries an exact key match first. With includeEquivalentNamesInSearch, it falls back to
        /// the first job type whose equivalent names contain the ID, in dictionary enumeration
        /// order, so two job types claiming the same alias resolve to whichever is enumerated
        /// first.
        /// </summary>
        public IJobTypeDefinition GetJobTypeDefinition(string jobTypeID, bool includeEquivalentNamesInSearch)
        {
            IJobTypeDefinition jtToReturn = null;
            if (this.JobTypeDefinitions != null)
            {
                if (this.JobTypeDefinitions.ContainsKey(jobTypeID))
                {
                    jtToReturn = this.JobTypeDefinitions[jobTypeID];
                }
                else if (includeEquivalentNamesInSearch)
                {
                    foreach (IJobTypeDefinition testedJobType in this.JobTypeDefinitions.Values)
                    {
                        if (testedJobType.EquivalentJobTypeNames.Contains(jobTypeID))
                        {
                            jtToReturn = testedJobType;
                            break;
                        }
                    }
                }
            }
            return jtToReturn;
        }
        /// <summary>
        /// Returns "" when there is no configuration, job type, application or file name; otherwise
        /// the path is resolved under the "Compatibility" subdirectory.
        /// </summary>
        public string GetCompatibilityDLLPath(IJobTypeConfiguration jobTypeConfiguration)
        {
            string compatibilityDLLFilename = "";
            if (jobTypeConfiguration != null && jobTypeConfiguration.JobTypeDefinition != null)
            {
                compatibilityDLLFilename = GetMiscApplicationDLLPath(jobTypeConfiguration.ApplicationDefinition,
                                                                jobTypeConfiguration.JobTypeDefinition.CompatibilityDLLFilename,
                                                                "Compatibility");
            }
            return compatibilityDLLFilename;
        }
        /// <summary>
        /// Same as GetCompatibilityDLLPath, but uses PrintingDLLFilename and the "Printing"
        /// subdirectory.
        /// </summary>
        public string GetPrintDLLPath(IJobTypeConfiguration jobTypeConfiguration)
        {
            string printDLLFilename = "";
            if (jobTypeConfiguration != null && jobTypeConfiguration.JobTypeDefinition != null)
            {
                printDLLFilename = GetMiscApplicationDLLPath(jobTypeConfiguration.ApplicationDefinition,
                                                                jobTypeConfiguration.JobTypeDefinition.PrintingDLLFilename,
                                                                "Printing");
            }
            return printDLLFilename;
        }
        /// <summary>
        /// A rooted file name is returned as it stands. A relative one is placed under
        /// "&lt;obRootPath&gt;\Applications\&lt;application ID&gt;\&lt;subDirectoryName&gt;"; for
        /// example, root "D:\Root", application "App1", "Printing" and "print.dll" give
        /// "D:\Root\Applications\App1\Printing\print.dll".
        /// </summary>
        private string GetMiscApplicationDLLPath(IApplicationDefinition applicationDefinition, string filename, string subDirectoryName)
        {
            string returnedFullPath = "";
            if (applicationDefinition != null && !string.IsNullOrEmpty(filename))
            {
                if(Path.IsPathRooted(filename))
                {
                    returnedFullPath = filename;
                }
                else
                {
                    returnedFullPath = Path.Combine(this.obRootPath, "Applications");
                    returnedFullPath = Path.Combine(returnedFullPath, applicationDefinition.ID);
                    returnedFullPath = Path.Combine(returnedFullPath, subDirectoryName);
                    returnedFullPath = Path.Combine(returnedFullPath, filename);
                }
            }
            return returnedFullPath;
        }

        /// <summary>
        /// Returns a fresh list of the job types marked Placeholder, in dictionary enumeration
        /// order.
        /// </summary>
        public IList<IJobTypeDefinition> GetPlaceholderJobTypeDefinitions()
        {
            IList<IJobTypeDefinition> placeholderJobTypeDefinitions = new List<IJobTypeDefinition>();
            foreach (JobTypeDefinition jobTypeDefinition in this.jobTypeDefinitions.Values)
            {
                if (jobTypeDefinition.Placeholder)
                {
                    placeholderJobTypeDefinitions.Add(jobTypeDefinition);
                }
            }
            return placeholderJobTypeDefinitions;
        }
        #endregion get individual items from the keyed arrays
    }
}
