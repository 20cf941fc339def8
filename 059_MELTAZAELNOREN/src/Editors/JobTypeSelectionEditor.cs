/*
 * Builds a tabbed picker of job types, one handle per job type, from the definition files found
 * under ApplicationDefinitionsRootPath, and raises JobTypeConfigurationConfirmed when a
 * configuration is confirmed. Initialise runs the steps in a fixed order: it loads the definitions
 * into a new ApplicationContentsManager, loads the selection plugins, and rebuilds the displayers.
 * A designer handle takes part only if its JobTypeID names a loaded definition, and a tab with no
 * such handle is removed. A matching plugin gets to host its own control in the handle; otherwise
 * a JobTypeSelectionDisplayer drives the handle, unless the definition requires a plugin. OnLoad
 * then draws lines linking handles to points on their picture boxes, and the mouse handlers swap
 * those pictures while a handle is hovered.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.CI;
using System.IO;
using MELTAZA.ELNOREN.Tools;


namespace MELTAZA.ELNOREN.Editors
{
	public partial class JobTypeSelectionEditor : Editor
	{
		/// <summary>
		/// Created again on every Initialise, so definitions loaded by an earlier run are not kept.
		/// </summary>
		private ApplicationContentsManager applicationContentsManager;
		/// <summary>
		/// Must be set before Initialise; if it is empty, LoadApplicationContents throws.
		/// </summary>
		string applicationDefinitionsRootPath;

		/// <summary>
		/// Displayers made by the current Initialise; events from any displayer not in this list
		/// are ignored.
		/// </summary>
		private List<JobTypeSelectionDisplayer> jobTypeSelectionDisplayers = new List<JobTypeSelectionDisplayer>();
		/// <summary>
		/// One line per handle, reused when OnLoad runs again, so a handle never gets a second
		/// line.
		/// </summary>
		private Dictionary<Control, OBLine> anchorLines = new Dictionary<Control, OBLine>();
		/// <summary>
		/// Replaced only when at least one plugin assembly is found; otherwise the earlier contents
		/// stay.
		/// </summary>
		private List<IJobTypeSelectionPlugin> jobTypeSelectorPlugins = new List<IJobTypeSelectionPlugin>();


		public JobTypeSelectionEditor()
		{
			InitializeComponent();
			// Runs after InitializeComponent because it colours the designer's controls. Every
			// designer handle starts with Enabled false, so at this point they all get the
			// disabled header colour.
			InitCI();
		}

		public string ApplicationDefinitionsRootPath
		{
			get { return applicationDefinitionsRootPath; }
			set { applicationDefinitionsRootPath = value; }
		}

		/// <summary>
		/// Order matters: the definitions must be loaded before displayers look up JobTypeIDs, and
		/// plugins before FindSelectionPlugin runs. InitHandlesCI runs after the displayers so that
		/// header colours follow the Enabled states that plugins have set. InitialiseTabControl
		/// comes last for the same reason.
		/// </summary>
		public override bool Initialise()
		{
			bool result = base.Initialise();

			this.InitialiseApplicationContentsManager();
			this.InitialiseJobTypeSelectionPlugins();

			this.ClearExistingDisplayers();
			this.InitialisePlaceholderDisplayers();
			this.InitialiseTabDisplayers();

			this.InitHandlesCI(GetAllControls(this.Controls));
			this.InitialiseTabControl();

			return result;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Lines are placed in OnLoad rather than Initialise, once handles and picture boxes
			// have parents and positions.
			this.InitAnchorLines(GetAllControls(this.Controls));
		}

		/// <summary>
		/// Disposes and forgets the previous run's displayers, so a repeated Initialise does not
		/// leave old ones attached to handles.
		/// </summary>
		private void ClearExistingDisplayers()
		{
			foreach (JobTypeSelectionDisplayer displayer in jobTypeSelectionDisplayers)
			{
				displayer.Dispose();
			}
			jobTypeSelectionDisplayers.Clear();
		}

		/// <summary>
		/// Stacks one new handle per placeholder definition down the panel, starting at (10, 10)
		/// with a 10-pixel gap. For example, handles 40 high sit at Y 10, 60 and 110. The panel is
		/// shown only if there is at least one definition.
		/// </summary>
		private void InitialisePlaceholderDisplayers()
		{
			bool isVisible = false;
			IList<IJobTypeDefinition> jobTypeDefinitions = this.applicationContentsManager.GetPlaceholderJobTypeDefinitions();

			// Old placeholder handles are removed first, so repeated calls do not pile them up.
			pnlPlaceholderJobTypes.Controls.Clear();
			int Y = 10;
			int X = 10;

			foreach (IJobTypeDefinition jobTypeDefinition in jobTypeDefinitions)
			{
				JobTypeSelectionHandleDialog interrogatorHandle = this.CreateInterrogatorHandle(jobTypeDefinition);
				
					interrogatorHandle.Location = new Point(X, Y);
					Y += interrogatorHandle.Height + 10;

					pnlPlaceholderJobTypes.Controls.Add(interrogatorHandle);
					isVisible = true;
			}
			pnlPlaceholderJobTypes.Visible = isVisible;
		}

		/// <summary>
		/// Builds a collapsed handle in code, styled the way InitHandlesCI styles the designer
		/// handles. The handle has no parent; the caller places it.
		/// </summary>
		private JobTypeSelectionHandleDialog CreateInterrogatorHandle(IJobTypeDefinition jobTypeDefinition)
		{
			JobTypeSelectionHandleDialog handle = new JobTypeSelectionHandleDialog();
				// The prefix plus the definition ID keeps names distinct as long as the IDs are
				// distinct.
				handle.Name = "ihPlaceholder" + jobTypeDefinition.ID;
				handle.JobTypeID = jobTypeDefinition.ID;
				handle.HeaderText = jobTypeDefinition.DisplayText;
				handle.IsExpanded = false;
				handle.ModalWhenExpanded = true;
				handle.ExpandedHeight = 300;
				handle.Width = 350;
				// Expanded width equals the collapsed width of 350, so expanding only grows the
				// handle downward, to 300.
				handle.ExpandedWidth = handle.Width;
				handle.Font = MELTAZA.CI.OBFont.HandleStandard;
				handle.OKText = this.GetTranslation(1000, "Next");
				handle.CancelText = this.GetTranslation(1001, "Cancel");

				handle.CollapsedHeaderBackColor = MELTAZA.CI.OBColor.DialogHandleCollapsedBack;
				handle.CollapsedHeaderForeColor = MELTAZA.CI.OBColor.DialogHandleCollapsedFore;

				handle.ExpandedBackColor = MELTAZA.CI.OBColor.DialogHandleExpandedBack;
				handle.ExpandedForeColor = MELTAZA.CI.OBColor.DialogHandleExpandedFore;

				handle.ExpandedHeaderBackColor = MELTAZA.CI.OBColor.DialogHandleExpandedBack;
				handle.ExpandedHeaderForeColor = MELTAZA.CI.OBColor.DialogHandleExpandedFore;

				handle.ExpandedBorderColor = MELTAZA.CI.OBColor.White;
				handle.CollapsedBorderColor = MELTAZA.CI.OBColor.White;

				handle.BorderStyle = OBBorderStyle.Down;
				handle.BorderCornerRadius = 8;


			return handle;
		}

		private void InitialiseTabControl()
		{
			// The group box is hidden only when all four of its handles stayed disabled after the
			// displayers and plugins ran.
			if (!this.handleCustomLinerAD.Enabled &&
				!this.handleCustomLinerKD.Enabled &&
				!this.handleCustomLinerTF.Enabled &&
				!this.handleCustomLinerTT.Enabled)
			{
				gbCustomLiner.Visible = false;
			}
		}

		/// <summary>
		/// Does nothing when the root path is empty. It throws DirectoryNotFoundException when the
		/// path is set but missing.
		/// </summary>
		private void InitialiseJobTypeSelectionPlugins()
		{
			if (!string.IsNullOrEmpty(this.ApplicationDefinitionsRootPath))
			{
				DirectoryInfo root = new DirectoryInfo(this.ApplicationDefinitionsRootPath);

				if (root.Exists)
				{
					// Searches all subfolders, but only file names ending in
					// JobTypeSelectionPlugin.dll are considered. PluginManager then narrows these
					// to assemblies that offer the interface.
					string[] dllFiles = Directory.GetFiles(root.FullName, "*JobTypeSelectionPlugin.dll", SearchOption.AllDirectories);

					PluginManager pluginManager = new PluginManager();
					string[] plugins = pluginManager.CheckPlugInAssemblies(dllFiles, typeof(IJobTypeSelectionPlugin));

					if (plugins != null && plugins.Length > 0)
					{
						jobTypeSelectorPlugins = new List<IJobTypeSelectionPlugin>();

						for (int i = 0; i < plugins.Length; i++)
						{
							// An assembly with no type implementing the interface yields null and
							// is skipped.
							IJobTypeSelectionPlugin plugin = CreateInstance(plugins[i], typeof(IJobTypeSelectionPlugin)) as IJobTypeSelectionPlugin;

							if (plugin != null)
							{
								// Plugins get the editor's OBRootPath, not the definitions root.
								plugin.RootPath = this.OBRootPath;

								jobTypeSelectorPlugins.Add(plugin);
							}
						}
					}
				}
				else
					throw new DirectoryNotFoundException("Directory " + this.ApplicationDefinitionsRootPath + " not found...");
			}
		}

		/// <summary>
		/// Loads the assembly and creates the first type, in GetTypes order, that implements
		/// requiredType. The interface is matched by full name, ignoring case. Activator needs a
		/// public parameterless constructor, or it throws.
		/// </summary>
		private static object CreateInstance(string dll, Type requiredType)
		{
			object instance = null;

			Assembly actualAssembly = Assembly.LoadFrom(dll);
			Type[] types = actualAssembly.GetTypes();

			if (types != null)
			{
				for (int j = 0; j < types.Length; j++)
				{
					Type interfaceType = types[j].GetInterface(requiredType.FullName, true);
					if (interfaceType != null)
					{
						instance = Activator.CreateInstance(types[j]);
						break;
					}
				}
			}
			return instance;
		}

		/// <summary>
		/// Joins each hovered-picture handle to its anchor point with a white line. Only handles
		/// that have an associated picture box and the show flag set get a line.
		/// </summary>
		private void InitAnchorLines(List<Control> controls)
		{
			foreach (Control control in controls)
			{
				if (control is JobTypeSelectionHandleDialog)
				{
					JobTypeSelectionHandleDialog handle = (JobTypeSelectionHandleDialog)control;

					if (handle.AssociatedPictureBox != null && handle.AssociatedPictureBoxAnchorLinerShow)
					{
						OBLine anchorLine;
						// init anchor line
						if (anchorLines.ContainsKey(handle))
						{
							anchorLine = anchorLines[handle];
						}
						else
						{
							anchorLine = new MELTAZA.ELNOREN.Forms.Controls.OBLine();
							anchorLine.BackColor = OBColor.White;
							anchorLines.Add(handle, anchorLine);
						}

						Control parent = handle.Parent;
						// A line already placed under another parent is taken out of that parent
						// before being added to the handle's current one.
						if (anchorLine.Parent != null && anchorLine.Parent != parent)
						{
							anchorLine.Parent.Controls.Remove(anchorLine);
						}

						parent.Controls.Add(anchorLine);
						anchorLine.Parent = parent;
						anchorLine.Anchor = AnchorStyles.None;

						// The anchor point is relative to the picture box, so the picture box's
						// position is added to it. With designer values, handleHD's picture box at
						// (-38, 35) plus (180, 90) gives (142, 125) in the panel.
						anchorLine.Point1 = new Point(handle.AssociatedPictureBox.Left + handle.AssociatedPictureBoxAnchorPoint.X,
							handle.AssociatedPictureBox.Top + handle.AssociatedPictureBoxAnchorPoint.Y);

						Point pt1 = anchorLine.Point1;
						// Point2 is on the side of the handle facing the anchor point. For
						// handleHD, 142 is left of 220, so Point2 is the middle of the left edge,
						// (220, 72 + 26/2) = (220, 85). If the point lies between the handle's
						// left and right edges, Point2 is the handle's centre.
						if (pt1.X < handle.Left)
						{
							anchorLine.Point2 = new Point(handle.Left, handle.Top + handle.Height / 2);
						}
						else if (anchorLine.Point1.X > handle.Right)
						{
							anchorLine.Point2 = new Point(handle.Right, handle.Top + handle.Height / 2);
						}
						else
						{
							anchorLine.Point2 = new Point(handle.Left + handle.Width / 2, handle.Top + handle.Height / 2);
						}

						// The line is brought to the front before the handle, so the handle ends
						// up above the line.
						anchorLine.BringToFront();
						handle.BringToFront();
					}
				}
			}
		}

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);
		}

		/// <summary>
		/// Walks the whole control tree depth first, each control listed before its children.
		/// Controls in tab pages that are not currently in the TabControl are still reached through
		/// the fields that hold them.
		/// </summary>
		private List<Control> GetAllControls(Control.ControlCollection controls)
		{
			List<Control> allControlsRetrieved = new List<Control>();

			foreach (Control control in controls)
			{
				allControlsRetrieved.Add(control);
				allControlsRetrieved.AddRange(this.GetAllControls(control.Controls));
			}

			return allControlsRetrieved;
		}

		private void InitialiseTabDisplayers()
		{
			// Each Initialise starts again from all tabs: a tab removed by an earlier one comes back
			// when the definitions read since then give it job types.
			this.tcMain.TabPages.Clear();
			// Re-adding in this fixed order keeps the tab order the same after earlier removals.
			this.tcMain.TabPages.AddRange(new TabPage[] { tpLLProsthetic, tpUpperLimbProsthetic, tpOrthotic, tpInternal });
			InitialiseTabDisplayers(tpLLProsthetic, true);
			InitialiseTabDisplayers(tpUpperLimbProsthetic	, true);
			InitialiseTabDisplayers(tpOrthotic, true);
			InitialiseTabDisplayers(tpInternal, true);
		}

		/// <summary>
		/// Counts the job types the tab offers and removes the tab when there are none and the flag
		/// asks for that.
		/// </summary>
		private void InitialiseTabDisplayers(TabPage whichTab, bool showOnlyIfJobTypesAvailable)
		{
			if (whichTab != null)
			{
				List<Control> controlsInTab = GetAllControls(whichTab.Controls);
				int displayersCount = InitialiseJobTypeDisplayers(controlsInTab);

				if (displayersCount == 0)
				{
					if (showOnlyIfJobTypesAvailable)
					{
						this.tcMain.TabPages.Remove(whichTab);
					}
				}
			}
		}

		/// <summary>
		/// Returns the number of handles whose JobTypeID matches a loaded definition. A handle with
		/// a matching plugin is counted but given to the plugin. A handle whose definition requires
		/// a plugin but finds none is counted too, yet gets no displayer, so it keeps the Enabled
		/// state it had.
		/// </summary>
		private int InitialiseJobTypeDisplayers(List<Control> controls)
		{
			int count = 0;

			foreach (Control control in controls)
			{
				if (control is JobTypeSelectionHandleDialog)
				{
					JobTypeSelectionHandleDialog currentInterrogatorHandle = (JobTypeSelectionHandleDialog)control;
					if (!string.IsNullOrEmpty(currentInterrogatorHandle.JobTypeID) &&
						this.applicationContentsManager.JobTypeDefinitions.ContainsKey(currentInterrogatorHandle.JobTypeID))
					{
						count++;

						IJobTypeDefinition jobTypeDefinition = this.applicationContentsManager.JobTypeDefinitions[currentInterrogatorHandle.JobTypeID];

						// Plugins are matched by the definition's ID, which equals the handle's
						// JobTypeID here since that was the lookup key.
						IJobTypeSelectionPlugin jobTypeSelectionPlugin = this.FindSelectionPlugin(jobTypeDefinition.ID);

						if (jobTypeSelectionPlugin != null)
						{
							this.InitialiseJobTypeSelectionPlugin(currentInterrogatorHandle, jobTypeDefinition, jobTypeSelectionPlugin);
						}
						else
						{
							currentInterrogatorHandle.OKText = this.GetTranslation(1000, "Next");
							currentInterrogatorHandle.CancelText = this.GetTranslation(1001, "Cancel");

							if (!jobTypeDefinition.RequiresSelectionPlugin)
							{
								JobTypeSelectionDisplayer displayer = this.InitialiseJobTypeDisplayer(currentInterrogatorHandle, jobTypeDefinition);
								// Routed through displayer_JobTypeConfigurationConfirmed, which
								// drops events from displayers no longer in the list.
								displayer.JobTypeConfigurationConfirmed += new EventHandler<JobTypeConfigurationSelectedEventArgs>(displayer_JobTypeConfigurationConfirmed);
								jobTypeSelectionDisplayers.Add(displayer);
							}
						}
					}
				}
			}
			// Invalidating with true repaints the child controls as well, since their texts and
			// states may have changed.
			this.Invalidate(true);
			return count;
		}

		/// <summary>
		/// Returns the first plugin whose JobTypeID equals the ID exactly, or null when the ID is
		/// empty or no plugin matches.
		/// </summary>
		private IJobTypeSelectionPlugin FindSelectionPlugin(string jobTypeID)
		{
			IJobTypeSelectionPlugin plugin = null;

			if (!string.IsNullOrEmpty(jobTypeID))
			{
				foreach (IJobTypeSelectionPlugin tmpPlugin in this.jobTypeSelectorPlugins)
				{
					if (tmpPlugin.JobTypeID == jobTypeID)
					{
						plugin = tmpPlugin;
						break;
					}
				}
			}

			return plugin;
		}

		private void InitialiseJobTypeSelectionPlugin(JobTypeSelectionHandleDialog selectionHandleDialog, IJobTypeDefinition jobTypeDefinition, IJobTypeSelectionPlugin jobTypeSelectionPlugin)
		{
			if (jobTypeSelectionPlugin != null)
			{
				// The plugin is told the IDs of every loaded application definition before it is
				// asked for its control.
				List<string> definitions = new List<string>();
				foreach (IApplicationDefinition applicationDefinition in this.applicationContentsManager.ApplicationDefinitions.Values)
				{
					definitions.Add(applicationDefinition.ID);
				}
				jobTypeSelectionPlugin.InstalledApplicationIDs = definitions;


				Control selectionControl = jobTypeSelectionPlugin.GetJobTypeSelectionControlInstance();
				if (selectionControl != null)
				{
					// When the plugin supplies its own control, the handle's OK and Cancel texts
					// are emptied. Confirmation then arrives through SelectionConfirmed.
					selectionHandleDialog.OKText = "";
					selectionHandleDialog.CancelText = "";

					selectionHandleDialog.AddControl(selectionControl);
					selectionControl.Dock = DockStyle.Fill;
					selectionControl.BringToFront();
				}

				jobTypeSelectionPlugin.SelectionConfirmed += new EventHandler(jobTypeSelectionPlugin_SelectionConfirmed);

				// From here on the plugin, not the designer, decides whether the handle is shown
				// and usable.
				selectionHandleDialog.Visible = jobTypeSelectionPlugin.IsVisible;
				selectionHandleDialog.Enabled = jobTypeSelectionPlugin.IsAvailable;
			}
		}

		/// <summary>
		/// Each displayer gets its own manager targeting the definition. The manager runs in
		/// production mode only in the XBuilder edition.
		/// </summary>
		private JobTypeSelectionDisplayer InitialiseJobTypeDisplayer(JobTypeSelectionHandleDialog currentInterrogatorHandle, IJobTypeDefinition jobTypeDefinition)
		{
			JobTypeSelectionManager jobTypeSelectionManager = new JobTypeSelectionManager();
			jobTypeSelectionManager.ProductionMode = SynoRa.ValidSoftwareEdition == SoftwareEdition.XBuilder;
			jobTypeSelectionManager.TargetJobType = jobTypeDefinition;

			JobTypeSelectionDisplayer displayer = new JobTypeSelectionDisplayer(jobTypeSelectionManager, currentInterrogatorHandle);
			displayer.Initialise();
			return displayer;
		}

		/// <summary>
		/// Handles a plugin's confirmation: it finds the handle holding the plugin's control and
		/// collapses it. It then turns the plugin's chosen editors into a configuration and raises
		/// the editor's own event.
		/// </summary>
		private void jobTypeSelectionPlugin_SelectionConfirmed(object sender, EventArgs e)
		{
			IJobTypeSelectionPlugin plugin = (IJobTypeSelectionPlugin)sender;
			SelectionHandleDialog pluginParentHandle = null;

			Control pluginControl = plugin.GetJobTypeSelectionControlInstance();
			if (pluginControl != null)
			{
				Control pluginParent = pluginControl;
				// The check for a SelectionHandleDialog starts at the control's grandparent and
				// moves upward; if none is found, nothing is collapsed.
				while (pluginParent.Parent != null)
				{
					pluginParent = pluginParent.Parent;
					if (pluginParent.Parent is SelectionHandleDialog)
					{
						pluginParentHandle = (SelectionHandleDialog)pluginParent.Parent;
						break;
					}
				}
			}
		
			ICollection<IEditorDefinitionMinimal> selectedEditorDefinitions = plugin.CurrentlySelectedConfiguration;
			string jobTypeID = plugin.JobTypeID;

			IJobTypeConfiguration configuration = this.FindMatchingConfigurationForPluginSelection(jobTypeID, selectedEditorDefinitions);

			// The handle collapses before the result is checked, so it also closes when no
			// configuration matches.
			if (pluginParentHandle != null)
			{
				pluginParentHandle.CollapseView();
			}

			if (configuration != null)
			{
				JobTypeConfigurationSelectedEventArgs eventArgs = new JobTypeConfigurationSelectedEventArgs(configuration);
				this.OnJobTypeConfigurationConfirmed(eventArgs);
			}
			else
			{
				MessageBox.Show("Matching configuration not found in definition files...");
			}
		}

		/// <summary>
		/// Builds a fresh manager for the job type, selects each editor the plugin reports, and
		/// asks for the configuration that matches that set. The job type ID must be a key of
		/// JobTypeDefinitions.
		/// </summary>
		private IJobTypeConfiguration FindMatchingConfigurationForPluginSelection(string jobTypeID, ICollection<IEditorDefinitionMinimal> selectedEditors)
		{
			IJobTypeConfiguration jobTypeConfiguration;

			JobTypeSelectionManager jobTypeSelectionManager = new JobTypeSelectionManager();
			jobTypeSelectionManager.ProductionMode = SynoRa.ValidSoftwareEdition == SoftwareEdition.XBuilder;
			jobTypeSelectionManager.TargetJobType = (IJobTypeDefinition)this.applicationContentsManager.JobTypeDefinitions[jobTypeID];

			foreach (IEditorDefinitionMinimal selectedEditorDefinition in selectedEditors)
			{
				jobTypeSelectionManager.SelectEditor(selectedEditorDefinition.EditorID);
			}
			jobTypeConfiguration = jobTypeSelectionManager.GetMatchingConfiguration();

			return jobTypeConfiguration;
		}

		private void displayer_JobTypeConfigurationConfirmed(object sender, JobTypeConfigurationSelectedEventArgs e)
		{
			// Only displayers from the current Initialise are forwarded.
			if (jobTypeSelectionDisplayers.Contains((JobTypeSelectionDisplayer)sender))
			{
				this.OnJobTypeConfigurationConfirmed(e);
			}
		}

		public event EventHandler<JobTypeConfigurationSelectedEventArgs> JobTypeConfigurationConfirmed;

		protected virtual void OnJobTypeConfigurationConfirmed(JobTypeConfigurationSelectedEventArgs eventArgs)
		{
			// The delegate is copied first so a handler removed between the null check and the
			// call cannot cause a null call.
			EventHandler<JobTypeConfigurationSelectedEventArgs> eh = this.JobTypeConfigurationConfirmed;
			if (eh != null)
				eh(this, eventArgs);
		}

		private void InitialiseApplicationContentsManager()
		{
			this.applicationContentsManager = new ApplicationContentsManager(this.OBRootPath);
			// The language is passed to the manager before any file is loaded.
			this.SetAppContentsLanguage();
			this.LoadApplicationContents();
		}

		/// <summary>
		/// Loads every .def file, then .pkd, then .pka, from all folders under the root, and then
		/// the files added through AddDefinitionFile. Each file is loaded with PopulateFromXML. If
		/// the root path is empty it throws NullReferenceException; if the folder is missing,
		/// DirectoryNotFoundException.
		/// </summary>
		private void LoadApplicationContents()
		{
			if (this.ApplicationContents != null)
			{
				if (!string.IsNullOrEmpty(this.ApplicationDefinitionsRootPath))
				{
					DirectoryInfo root = new DirectoryInfo(this.ApplicationDefinitionsRootPath);

					if (root.Exists)
					{
						FileInfo[] ApplicationDefinitionPaths = root.GetFiles("*.pkd", SearchOption.AllDirectories);
						FileInfo[] ApplicationContentsPaths = root.GetFiles("*.pka", SearchOption.AllDirectories);
						FileInfo[] ApplicationDefinitions = root.GetFiles("*.def", SearchOption.AllDirectories);

						List<FileInfo> allDefinitionFiles = new List<FileInfo>(ApplicationDefinitions);
						allDefinitionFiles.AddRange(ApplicationDefinitionPaths);
						allDefinitionFiles.AddRange(ApplicationContentsPaths);

						foreach (FileInfo definitionFile in allDefinitionFiles)
						{
							this.ApplicationContents.PopulateFromXML(definitionFile.FullName);
						}
					}
					else
					{
						throw new DirectoryNotFoundException("Directory " + this.ApplicationDefinitionsRootPath + " not found...");
					}
				}
				else
				{
					throw new NullReferenceException("Application definition root path has not been initialised.");
				}

				// Explicit files are loaded only after the root path check passes, since that
				// check throws first.
				foreach (string definitionFile in this.explicitlyReferencedDefinitionFiles)
				{
					this.ApplicationContents.PopulateFromXML(definitionFile);
				}
			}
		}

		private void InitCI()
		{
			this.obhpLLProstheticAdjustment.HeaderBackColor = OBColor.HeaderPanelBack;
			this.obhpLLProstheticAdjustment.HeaderTextColor = OBColor.HeaderPanelFore;

			this.obhpLLProstheticAssistant.HeaderBackColor = OBColor.HeaderPanelBack;
			this.obhpLLProstheticAssistant.HeaderTextColor = OBColor.HeaderPanelFore;

			this.obhpULProstheticAdjustment.HeaderBackColor = OBColor.HeaderPanelBack;
			this.obhpULProstheticAdjustment.HeaderTextColor = OBColor.HeaderPanelFore;

			this.obhpULProstheticAssistant.HeaderBackColor = OBColor.HeaderPanelBack;
			this.obhpULProstheticAssistant.HeaderTextColor = OBColor.HeaderPanelFore;

			this.tcMain.BackColor = OBColor.EditorBackColor;
			this.tcMain.ForeColor = OBColor.EditorTextColor;

			this.tpLLProsthetic.BackColor = OBColor.EditorBackColor;
			this.tpLLProsthetic.ForeColor = OBColor.EditorTextColor;

			this.tpUpperLimbProsthetic.BackColor = OBColor.EditorBackColor;
			this.tpUpperLimbProsthetic.ForeColor = OBColor.EditorTextColor;

			this.tpInternal.BackColor = OBColor.EditorBackColor;
			this.tpInternal.ForeColor = OBColor.EditorTextColor;

			this.tpOrthotic.BackColor = OBColor.EditorBackColor;
			this.tpOrthotic.ForeColor = OBColor.EditorTextColor;

			// Styles the handles as well, using their designer Enabled states; Initialise styles
			// them again once those states are known.
			this.InitHandlesCI(GetAllControls(this.Controls));
		}

		/// <summary>
		/// Restyles every InterrogatorHandleDialog found in the list. A disabled handle gets the
		/// disabled collapsed header colour, so this must run after Enabled has been decided.
		/// </summary>
		private void InitHandlesCI(List<Control> controls)
		{
			foreach (Control control in controls)
			{
				if (control is InterrogatorHandleDialog)
				{
					InterrogatorHandleDialog handle = (InterrogatorHandleDialog)control;
					if (handle.Enabled)
					{
						handle.CollapsedHeaderBackColor = OBColor.DialogHandleCollapsedBack;
					}
					else
					{
						handle.CollapsedHeaderBackColor = OBColor.DialogHandleCollapsedBackDisabled;
					}

					handle.CollapsedHeaderForeColor = OBColor.DialogHandleCollapsedFore;

					handle.ExpandedBackColor = OBColor.DialogHandleExpandedBack;
					handle.ExpandedForeColor = OBColor.DialogHandleExpandedFore;

					handle.ExpandedHeaderBackColor = OBColor.DialogHandleExpandedBack;
					handle.ExpandedHeaderForeColor = OBColor.DialogHandleExpandedFore;

					handle.ExpandedBorderColor = OBColor.White;
					handle.CollapsedBorderColor = OBColor.White;

					handle.BorderStyle = OBBorderStyle.Down;
					handle.BorderCornerRadius = 8;
					handle.Font = OBFont.HandleStandard;
				}
			}
		}

		/// <summary>
		/// With no Translator, the manager keeps its default language settings.
		/// </summary>
		private void SetAppContentsLanguage()
		{
			if (this.Translator != null)
				this.applicationContentsManager.SetTranslatorInfo(this.Translator.pathname, this.Language);
		}

		protected override string TextDBFilename
		{
			get
			{
				return "JobTypeSelectorTextDB.dat";
			}
		}

		protected override bool TextDBXML
		{
			get
			{
				return true;
			}
		}

		public IApplicationContentsReader ApplicationContents
		{
			get { return this.applicationContentsManager; }
		}

		/// <summary>
		/// Changing the language after initialisation reruns all of Initialise, reloading
		/// definitions and plugins and rebuilding displayers and tabs.
		/// </summary>
		public override string Language
		{
			get
			{
				return base.Language;
			}
			set
			{
				base.Language = value;

				if (this.IsInitialised)
				{
					this.Initialise();
				}
			}
		}

		protected override void TranslateUI()
		{
			base.TranslateUI();

			// The texts here replace the designer's texts; the second argument is the text used
			// when no translation is found.
			this.handleHD.HeaderText = this.GetTranslation(26020, "Hip Disarticulation");
			this.handleTF.HeaderText = this.GetTranslation(26040, "Transfemoral");
			this.handleKD.HeaderText = this.GetTranslation(26060, "Knee Disarticulation");
			this.handleTT.HeaderText = this.GetTranslation(26080, "Transtibial");
			this.handleAD.HeaderText = this.GetTranslation(26130, "Ankle Disarticulation");
			this.handlePF.HeaderText = this.GetTranslation(26140, "Partial Foot");

			this.handleSD.HeaderText = this.GetTranslation(23020, "Shoulder Disarticulation");
			this.handleTH.HeaderText = this.GetTranslation(23040, "Transhumeral");
			this.handleED.HeaderText = this.GetTranslation(23060, "Elbow Disarticulation");
			this.handleTR.HeaderText = this.GetTranslation(23080, "Transradial");
			this.handleWD.HeaderText = this.GetTranslation(23100, "Wrist Disarticulation");
			this.handleTC.HeaderText = this.GetTranslation(23140, "Partial Hand");

			this.handleZenvaLia.HeaderText = this.GetTranslation(26050, "C-Soft");
			this.handleMSoft.HeaderText = this.GetTranslation(70007, "X-Soft");

			this.gbCustomLiner.Text = this.GetTranslation(60100, "Custom Liner");
			// The custom liner handles reuse the text IDs of the matching lower limb handles.
			this.handleCustomLinerTF.HeaderText = this.GetTranslation(26040, "Transfemoral");
			this.handleCustomLinerKD.HeaderText = this.GetTranslation(26060, "Knee Disarticulation");
			this.handleCustomLinerTT.HeaderText = this.GetTranslation(26080, "Transtibial");
			this.handleCustomLinerAD.HeaderText = this.GetTranslation(26130, "Ankle Disarticulation");

			this.tpLLProsthetic.Text = this.GetTranslation(26001, "Prosthetic Lower Extremity");
			this.tpUpperLimbProsthetic.Text = this.GetTranslation(23001, "Prosthetic Upper Extremity");
			this.tpOrthotic.Text = this.GetTranslation(30000, "Orthotic");
			this.tpInternal.Text = this.GetTranslation(60000, "Internal");

			this.obhpLLProstheticAssistant.HeaderText = this.GetTranslation(10006, "Assistant");
			this.obhpLLProstheticAdjustment.HeaderText = this.GetTranslation(10007, "Adjustment");

			this.obhpULProstheticAssistant.HeaderText = this.GetTranslation(10006, "Assistant");
			this.obhpULProstheticAdjustment.HeaderText = this.GetTranslation(10007, "Adjustment");
		}

		/// <summary>
		/// Holds each picture box's image as it was before the first hover. An entry is added only
		/// once, so moving from one handle straight to another still restores the first image.
		/// </summary>
		Dictionary<PictureBox, Image> originalImages = new Dictionary<PictureBox, Image>();
		/// <summary>
		/// Shows the hovered handle's SelectionImage in its picture box. Handles without a picture
		/// box or a SelectionImage are left alone.
		/// </summary>
		private void handle_MouseEnter(object sender, EventArgs e)
		{
			if (sender is MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog)
			{
				MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog handle = (MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog) sender;
				if (handle.AssociatedPictureBox != null && handle.SelectionImage != null)
				{
					if (!originalImages.ContainsKey(handle.AssociatedPictureBox))
					{
						originalImages.Add(handle.AssociatedPictureBox, handle.AssociatedPictureBox.Image);
					}

					handle.AssociatedPictureBox.Image = handle.SelectionImage;
				}
			}
		}

		/// <summary>
		/// Puts back the image recorded on the first hover. The entry stays in the dictionary for
		/// later hovers.
		/// </summary>
		private void handle_MouseLeave(object sender, EventArgs e)
		{
			if (sender is MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog)
			{
				MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog handle = (MELTAZA.ELNOREN.Forms.Controls.JobTypeSelectionHandleDialog)sender;
				if (handle.AssociatedPictureBox != null && handle.SelectionImage != null)
				{
					if (originalImages.ContainsKey(handle.AssociatedPictureBox))
					{
						handle.AssociatedPictureBox.Image = originalImages[handle.AssociatedPictureBox];
					}
				}
			}
		}

		/// <summary>
		/// Lets the user pick a configuration in a new, unparented handle placed at dialogLocation.
		/// If the definition is null or has one valid configuration or fewer, existingConfiguration
		/// is returned unchanged.
		/// </summary>
		public IJobTypeConfiguration OfferJobTypeConfigurationDialog(IJobTypeDefinition jobTypeDefinition, IJobTypeConfiguration existingConfiguration, Point dialogLocation)
		{
			IJobTypeConfiguration configuration = existingConfiguration;

			if (jobTypeDefinition != null && jobTypeDefinition.ValidJobTypeConfigurations.Count > 1)
			{
				JobTypeSelectionHandleDialog currentInterrogatorHandle = CreateInterrogatorHandle(jobTypeDefinition);
				currentInterrogatorHandle.Location = dialogLocation;

				JobTypeSelectionDisplayer displayer = this.InitialiseJobTypeDisplayer(currentInterrogatorHandle, jobTypeDefinition);

				// Preselects the existing configuration so the dialog opens showing it.
				if (existingConfiguration != null)
				{
					displayer.JobTypeSelectionManager.SelectConfiguration(existingConfiguration);
					displayer.Refresh();
				}

				currentInterrogatorHandle.ModalWhenExpanded = true;
				currentInterrogatorHandle.IsExpanded = true;

				// The result is read after IsExpanded is set. It is null unless the editor
				// selection is valid and the dialog ended with OK.
				if (displayer.JobTypeSelectionManager.CurrentEditorSelectionValid &&
					currentInterrogatorHandle.DialogResult == DialogResult.OK)
				{
					configuration = displayer.JobTypeSelectionManager.GetMatchingConfiguration();
				}
				else
				{
					configuration = null;
				}
			}
			return configuration;
		}

		/// <summary>
		/// Read by LoadApplicationContents, so files must be added before Initialise, or before a
		/// language change that reruns it. Duplicates are kept and loaded twice.
		/// </summary>
		private List<string> explicitlyReferencedDefinitionFiles = new List<string>();

		public void AddDefinitionFile(string definitionPath)
		{
			explicitlyReferencedDefinitionFiles.Add(definitionPath);
		}

		/// <summary>
		/// Returns a new, separate manager on every call, with no target job type set.
		/// </summary>
		public IJobTypeSelectionManager CreateJobTypeSelectionManager()
		{
			JobTypeSelectionManager jobTypeSelectionManager = new JobTypeSelectionManager();
			return jobTypeSelectionManager;
		}

	}

}
