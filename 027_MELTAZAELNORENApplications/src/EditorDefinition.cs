using System;
using System.Collections.Generic;
using System.IO;

namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// One versioned editor. It can be a node in a parent/sub-editor tree, and its DLL location is
    /// derived from filename, directory and version.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("EditorDefinition: {EditorID,nq} ({EditorVersion,nq})")]
    public class EditorDefinition : IEditorDefinition, IStorableDefinition, IEditorDefinitionMinimal
    {
        private int textID = -1;
        public int TextID { get { return textID; } set { textID = value; } }

        private int displayOrder;
        private IEditorDefinition parentEditor;

        public IEditorDefinition ParentEditor
        {
            get { return parentEditor; }
            set { parentEditor = value; }
        }
        private string editorID="";

        public string EditorID
        {
            get { return editorID; }
            set { editorID = value; }
        }

        private string editorVersion = "";
        /// <summary>
        /// A string describing the version of the editor (e.g. 2.1.4, etc.)
        /// </summary>
        public string EditorVersion
        {
            get
            {
                return editorVersion;
            }
            set
            {
                editorVersion = value;
                // The DLL path depends on the version, so every setter that feeds the path
                // recomputes the reference. Nothing happens until EditorDLL has been assigned.
                UpdateEditorDLLFileReference();
                
            }
        }

        private void UpdateEditorDLLFileReference()
        {
            if (EditorDLL != null)
            {
                // for compatibility with earlier/current versions, write the filename in cases where
                // is has not registered a relative name (e.g. if the path is rooted).
                if (Path.IsPathRooted(editorDLLFilename)) // not portable yet!
                {
                    EditorDLL.FullPath = editorDLLFilename;
                }
                else
                {
                    this.editorDLL.Filename = editorDLLFilename;
                    // The relative directory is only set when both filename and directory are
                    // known. Otherwise it keeps its earlier value.
                    if (!String.IsNullOrEmpty(editorDLLFilename) && !String.IsNullOrEmpty(editorDirectory))
                    {
                        // Folder name is directory plus version, for example "Eds\X" with version
                        // "2.1.4" gives "Eds\X\2.1.4". With no version, "dev" is used instead.
                        if (!String.IsNullOrEmpty(editorVersion))
                            this.editorDLL.RelativeDirectoryName = Path.Combine(editorDirectory, editorVersion);
                        else
                            this.editorDLL.RelativeDirectoryName = Path.Combine(editorDirectory, "dev");
                    }

                }
            }
        }

        private string sourceFile;
        /// <summary>
        /// The file from which this object definition was loaded.
        /// </summary>
        public string SourceFile
        {
            get
            {
                return sourceFile;
            }
            set
            {
                sourceFile = value;
            }
        }

        private string editorDLLFilename;

        /// <summary>
        /// The name of the *editor* DLL, without version info (used with EditorDirectory to get the correct filename)
        /// </summary>
        public string EditorDLLFilename
        {
            get { return editorDLLFilename; }
            set
            {
                editorDLLFilename = value;
                UpdateEditorDLLFileReference();
            }
        }

        private string editorDirectory;

        /// <summary>
        /// The relative path where the editor DLL is located.  This isn't enough to get the editor DLL because
        /// the version may not be known by the package.
        /// </summary>
        public string EditorDirectory
        {
            get { return editorDirectory; }
            set
            {
                editorDirectory = value;
                UpdateEditorDLLFileReference();
            }
        }

        public override string ToString()
        {
            // Same "EditorID:EditorVersion" form as the key in JobTypeDefinition.AvailableEditors.
            return editorID + ":" + editorVersion;
        }

        private IOBFileReference editorDLL;

        /// <summary>
        /// Provides the relative name and real directory for the editor DLL, including the appropriate version number postfix.
        /// </summary>
        public IOBFileReference EditorDLL
        {
            get { return editorDLL; }
            set { editorDLL = value; }
        }

        private Changeability selectionChangeableAutomatically;

        public Changeability SelectionChangeableAutomatically
        {
            get { return selectionChangeableAutomatically; }
            set { selectionChangeableAutomatically = value; }
        }

        private bool isDummy = false;

        public bool IsDummy
        {
            get { return isDummy; }
            set { isDummy = value; }
        }

        public int DisplayOrder
        {
            get { return displayOrder; }
            set { displayOrder = value; }
        }

        private string editorClassName = "";

        /// <summary>
        /// The class name to instantiate when using this editor
        /// </summary>
        public string EditorClassName
        {
            get { return editorClassName; }
            set { editorClassName = value; }
        }

        private int displayIndentLevel = -1;
        /// <summary>
        /// A number indicating the relative indent level of the EditorDefinition in
        /// the display list.  A setting of -1 indicates the editor is a top level editor.
        /// </summary>
        public int DisplayIndentLevel
        {
            get
            {
                return displayIndentLevel;
            }
            set
            {
                displayIndentLevel = value;
            }
        }

        /// <summary>
        /// An explicit level of 0 or more wins. Otherwise the level is one more than the parent's,
        /// and a top-level editor is 0; for example, with no explicit levels, grandchild gives 0,
        /// 1, 2 down the tree. A cycle in ParentEditor recurses without end.
        /// </summary>
        public int GetOverallIndentLevel()
        {
            if (DisplayIndentLevel < 0)
            {
                int parentIndent = -1;
                if (ParentEditor != null)
                {
                    parentIndent = ParentEditor.GetOverallIndentLevel();
                }
                return parentIndent + 1;
            }
            else
            {
                return displayIndentLevel;
            }
        }


        private bool productionOnly;
        /// <summary>
        /// If true, the editor is restricted to production mode (not available if
        /// edit in development mode).
        /// </summary>
        public bool ProductionOnly
        {
            get
            {
                return productionOnly;
            }
            set
            {
                productionOnly = value;
            }
        }

        private Dictionary<string, EditorDefinition> subEditors = new Dictionary<string, EditorDefinition>();
        /// <summary>
        /// Sub editors help define the hierarchy of editors to use when an editor has been ordered (in the context
        /// of a particular JobType).  Their behavior is defined by the two attributes: HideSubEditors and
        /// and SubEditorsAreMutuallyExclusive.  
        /// 
        /// The former (HideSubEditors) indicates whether the sub editors 
        /// should be hidden from display in the TreeView nodes until their parent has been ordered.  If they are not
        /// hidden from display, they are considered "exposed", and they may still be ordered.  If they are exposed,
        /// then the latter (SubEditorsAreMutuallyExclusive) can be used to indicate whether the group of editors is 
        /// considered to be separate options (so selecting one doesn't prevent the other's selection).  See the attribute
        /// descriptions for a more complete definition.
        /// </summary>
        public Dictionary<string, EditorDefinition> SubEditors
        {
            get
            {
                return subEditors;
            }
        }


        /// <summary>
        /// Order matters here: EditorDLL must exist and have its root before the filename and
        /// directory setters run, because those setters rebuild the DLL reference. EditorVersion is
        /// not copied, so the path is built with this object's own version. Throws when the
        /// source's EditorDLL is null.
        /// </summary>
        public void CopyFrom(EditorDefinition sourceDefinition)
        {
            if (sourceDefinition != null)
            {
                this.EditorID = sourceDefinition.EditorID;
                this.DisplayOrder = sourceDefinition.DisplayOrder;
                this.DisplayIndentLevel = sourceDefinition.DisplayIndentLevel;
                
                this.ParentSelectionImpliesSubEditorEnablement = sourceDefinition.ParentSelectionImpliesSubEditorEnablement;
                this.ParentSelectionImpliesSubEditorSelection = sourceDefinition.ParentSelectionImpliesSubEditorSelection;
                // Assigns the field directly, so no setter logic runs; the effect is the same as
                // using the property.
                this.subEditorSelectionImpliesParentSelection = sourceDefinition.SubEditorSelectionImpliesParentSelection;
                this.SubEditorsAreExclusive = sourceDefinition.subEditorsAreExclusive;
                this.HideSubEditors = sourceDefinition.HideSubEditors;

                this.SelectionChangeableAutomatically = sourceDefinition.SelectionChangeableAutomatically;
                this.SourceFile = sourceDefinition.SourceFile;
                // The parent is shared, not cloned, and this object is not added to that parent's
                // SubEditors.
                this.ParentEditor = sourceDefinition.ParentEditor;
                this.DisplayText = sourceDefinition.DisplayText;
                this.TextID = sourceDefinition.TextID;
                if (this.EditorDLL == null)
                {
                    this.EditorDLL = new OBFileReference(sourceDefinition.EditorDLL.OBRootPath);
                }
                else
                {
                    this.EditorDLL.OBRootPath = sourceDefinition.EditorDLL.OBRootPath;
                }
                this.EditorDLLFilename = sourceDefinition.EditorDLLFilename;
                this.EditorDirectory = sourceDefinition.EditorDirectory;
                this.EditorClassName = sourceDefinition.EditorClassName;
                this.IsVisible = sourceDefinition.IsVisible;
                this.ProductionOnly = sourceDefinition.ProductionOnly;
                // Sub-editors are shared, not cloned, and are moved under this object: their
                // ParentEditor now points here instead of at the source. Keys that already exist
                // are kept as they are.
                foreach (KeyValuePair<string, EditorDefinition> pair in sourceDefinition.SubEditors)
                {
                    if (!this.SubEditors.ContainsKey(pair.Key))
                    {
                        subEditors.Add(pair.Key, pair.Value);
                        pair.Value.ParentEditor = this;
                    }
                }
                // Appended rather than replaced, so repeated copies duplicate entries.
                EquivalentEditorNames.AddRange(sourceDefinition.equivalentEditorNames);
            }
        }

        /// <summary>
        /// Adds a new editor definition to the collection of SubEditors for this editor.
        /// </summary>
        /// <param name="editorDefinition"></param>
        public void AddSubEditor(EditorDefinition editorDefinition)
        {
            // Keyed by EditorID only, unlike AvailableEditors, so a second version of the same
            // sub-editor is ignored. Null is ignored too.
            if (editorDefinition != null && !SubEditors.ContainsKey(editorDefinition.EditorID))
            {
                SubEditors.Add(editorDefinition.EditorID, editorDefinition);
            }
        }

        public void RemoveSubEditor(EditorDefinition editorDefinition)
        {
            if (editorDefinition != null && SubEditors.ContainsKey(editorDefinition.EditorID))
            {
                SubEditors.Remove(editorDefinition.EditorID);
            }
        }

        public List<EditorDefinition> SubEditorsInDisplayOrder
        {
            get
            {
                List<EditorDefinition> sortedList = new List<EditorDefinition>(SubEditors.Values);
                sortedList.Sort(new Comparison<EditorDefinition>(EditorDefinition.CompareEditorDefinitionDisplayOrder));
                return sortedList;
            }
        }


        private bool hideSubEditors = true;
        /// <summary>
        /// If true, the sub editors are not shown in the select item tree on the editor selection screen
        /// until the editor has been ordered to be added.  If false, the sub editors are shown with a special
        /// (probably indented font) color to indicate that they are optional features (like a packaged selection,
        /// or something extra for the user to get credit for when ordering).
        /// </summary>
        public bool HideSubEditors
        {
            get
            {
                return hideSubEditors;
            }
            set
            {
                hideSubEditors = value;
            }
        }

        private bool subEditorsAreExclusive;
        /// <summary>
        /// If true, the sub editors of this editor are mutually exclusive: only one
        /// of them may be selected.  A different combination of properties will be used
        /// to allow the use to select ONE of the possible sub editors (including maybe
        /// none at all).
        /// </summary>
        public bool SubEditorsAreExclusive
        {
            get
            {
                return subEditorsAreExclusive;
            }
            set
            {
                subEditorsAreExclusive = value;
            }
        }

        private bool subEditorSelectionImpliesParentSelection;
        /// <summary>
        /// If true, when this editor is selected to be added to the set of editors to be included in a given JobType,
        /// its parent editor is also selected to be added.  This allows definition of hierarchies that are reasonable -- 
        /// for example, when you order "Bacteria Screen", you should also get "Transformation Applications".
        /// </summary>
        public bool SubEditorSelectionImpliesParentSelection
        {
            get { return subEditorSelectionImpliesParentSelection; }
            set { subEditorSelectionImpliesParentSelection = value; }
        }

        private bool parentSelectionImpliesSubEditorSelection = true;
        /// <summary>
        /// If true, then when the parent editor is selected, each of the sub editors are also selected to be 
        /// added (as long as HideSubEditors==false).  This is typically useful when you have one editor that
        /// must be taken, and a number of sub editors (like in a tree definition) that contain configuration
        /// options for "free" editors.
        /// </summary>
        public bool ParentSelectionImpliesSubEditorSelection
        {
            get { return parentSelectionImpliesSubEditorSelection; }
            set { parentSelectionImpliesSubEditorSelection = value; }
        }


        private bool parentSelectionImpliesSubEditorEnablement;
        /// <summary>
        /// If true, then when the parent editor is selected, each of the sub editors are also enabled for selection
        /// to be added (as long as HideSubEditors==false).  This is typically useful when you have one editor that
        /// must be taken, and a number of sub editors (like in a tree definition) that contain configuration
        /// options for "free" editors.
        /// </summary>
        public bool ParentSelectionImpliesSubEditorEnablement
        {
            get { return parentSelectionImpliesSubEditorEnablement; }
            set { parentSelectionImpliesSubEditorEnablement = value; }
        }

       
        private bool isVisible = true;
        /// <summary>
        /// If true, then when the editor is visible
        /// to be added.  This is typically useful when you have one editor that
        /// must be taken, and a number of sub editors (like in a tree definition) that contain configuration
        /// options for "free" editors.
        /// </summary>
        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }

        private string displayText = "";
        /// <summary>
        /// The friendly name for the editor.  If friendly name isn't provided, the editorDefinition.EditorID
        /// is used.
        /// </summary>
        public string DisplayText
        {
            get { return displayText; }
            set { displayText = value; }
        }


        private List<string> equivalentEditorNames = new List<string>();

        public List<string> EquivalentEditorNames
        {
            get { return equivalentEditorNames; }
            set { equivalentEditorNames = value; }
        }

        public string EquivalentEditorNamesStr
        {
            get
            {
                return String.Join(";", equivalentEditorNames.ToArray());
            }
            set
            {
                EquivalentEditorNames.Clear();
                if (!String.IsNullOrEmpty(value))
                    EquivalentEditorNames.AddRange(value.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        /// <summary>
        /// Nulls sort first. After that the order is DisplayOrder, then EditorID, then
        /// EditorVersion, using culture-sensitive string comparison. The version is compared as
        /// text, so "10.0" sorts before "9.0".
        /// </summary>
        public static int CompareEditorDefinitionDisplayOrder(EditorDefinition firstEditorDefinition, EditorDefinition comparisonEditorDefinition)
        {
            if (firstEditorDefinition == null && comparisonEditorDefinition == null)
                return 0;
            if (firstEditorDefinition == null && comparisonEditorDefinition != null)
                return -1;
            if (firstEditorDefinition != null && comparisonEditorDefinition == null)
                return 1;
            int comparison;
            if (firstEditorDefinition.DisplayOrder < comparisonEditorDefinition.DisplayOrder)
                comparison = -1;
            else if(firstEditorDefinition.DisplayOrder > comparisonEditorDefinition.DisplayOrder)
                comparison = 1;
            else
                comparison = 0;
            if (comparison == 0)
            { 
                // displayOrder didn't resolve, so use editorID and then version
                comparison = String.Compare(firstEditorDefinition.EditorID, comparisonEditorDefinition.EditorID);
                if (comparison == 0)
                {
                    comparison = String.Compare(firstEditorDefinition.EditorVersion, comparisonEditorDefinition.EditorVersion);
                }
           }
           return comparison;
        }
    }
}
