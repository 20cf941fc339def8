/*
 * Builds and keeps in step a set of checkbox and radio button controls on an interrogator dialog,
 * one for each editor reported by a job type selection manager, and turns ticks and unticks into
 * select and deselect calls on that manager. The constructor subscribes to the dialog's action,
 * confirm and click events, and Dispose removes those same handlers. Initialise sets up the handle
 * and selects the default configuration before the first redraw. Each user action redraws the
 * controls and the OK button, then raises SelectionChanged. Confirm or click raises Confirmed only
 * when a configuration can be resolved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELTAZA.ELNOREN.Forms.Controls;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Applications
{
    public class JobTypeSelectionDisplayer : IDisposable
    {               
        private JobTypeSelectionManager jobTypeSelectionManager;
        private InterrogatorHandleDialog interrogatorHandleDialog;
        public event EventHandler<JobTypeConfigurationSelectedEventArgs> JobTypeConfigurationSelectionChanged;
        public event EventHandler<JobTypeConfigurationSelectedEventArgs> JobTypeConfigurationConfirmed;
        /// <summary>
        /// Control names produced by the last refresh, so that the next refresh can remove controls
        /// whose editors are no longer listed.
        /// </summary>
        private List<string> interrogatorControlNames = new List<string>();
        /// <summary>
        /// True only while RefreshInterrogatorControls is writing values into controls, so that
        /// actions those writes fire are ignored.
        /// </summary>
        private bool selectionsChanging;
        private bool showHiddenEntries;

        public JobTypeSelectionDisplayer(JobTypeSelectionManager jobTypeSelectionManager, InterrogatorHandleDialog interrogatorHandleDialog)
        {
            this.jobTypeSelectionManager = jobTypeSelectionManager;
            this.interrogatorHandleDialog = interrogatorHandleDialog;
            // The delegates are kept in fields so that Dispose unsubscribes the very instances
            // added here.
            actionOccurredEventHandler = new ControlActionOccurred(Interrogator_ActionOccurred);
            confirmedEventHandler = new EventHandler(interrogatorHandleDialog_Confirmed);
            clickEventHandler = new EventHandler(interrogatorHandleDialog_Click);
            interrogatorHandleDialog.Interrogator.ActionOccurred += actionOccurredEventHandler;
            interrogatorHandleDialog.Confirmed += confirmedEventHandler;
            interrogatorHandleDialog.Click += clickEventHandler;
        }

        public void Dispose()
        {
            interrogatorHandleDialog.Interrogator.ActionOccurred -= actionOccurredEventHandler;
            interrogatorHandleDialog.Confirmed -= confirmedEventHandler;
            interrogatorHandleDialog.Click -= clickEventHandler;

        }

        private void interrogatorHandleDialog_Click(object sender, EventArgs e)
        {
            // A click confirms only on a non-expandable handle, which InitialiseHandle sets up
            // when the target job type has at most one valid configuration. With no target job
            // type the handle stays expandable, so a click does nothing.
            if (!interrogatorHandleDialog.AllowExpandCollapse)
            {

                IJobTypeConfiguration selectedConfiguration = jobTypeSelectionManager.GetMatchingConfiguration();

                // Falls back to the only valid configuration when the current ticks match none, so
                // a job type with exactly one configuration can be confirmed with nothing ticked.
                if (
                    selectedConfiguration == null &&
                    jobTypeSelectionManager.TargetJobType != null &&
                    jobTypeSelectionManager.TargetJobType.ValidJobTypeConfigurations != null &&
                    jobTypeSelectionManager.TargetJobType.ValidJobTypeConfigurations.Count == 1
                    )
                {
                    selectedConfiguration = jobTypeSelectionManager.TargetJobType.ValidJobTypeConfigurations[0];
                }

                if (selectedConfiguration != null)
                {
                    OnJobTypeConfigurationConfirmed(
                        new JobTypeConfigurationSelectedEventArgs(selectedConfiguration)
                        );
                }
            }
        }

        private void interrogatorHandleDialog_Confirmed(object sender, EventArgs e)
        {
            IJobTypeConfiguration selectedConfiguration = jobTypeSelectionManager.GetMatchingConfiguration();

            // Unlike a click, confirming has no single-configuration fallback, so nothing is
            // raised while the ticks match no configuration.
            if (selectedConfiguration != null)
            {
                OnJobTypeConfigurationConfirmed(
                    new JobTypeConfigurationSelectedEventArgs (selectedConfiguration)
                    );
            }
        }

        private void Interrogator_ActionOccurred(object sender, ControlActionOccurredEventArgs e)
        {
            if (!selectionsChanging) //Infinite recursion can occur with checkboxes that are not mutually exclusive
            {
                if (e.ControlType == controlType.ControlTypeCheckbox || e.ControlType == controlType.ControlTypeRadioButton)
                {
                    // A NewValue that is false, or is not a bool at all, is treated as a deselect.
                    if (e.NewValue is bool && (bool)e.NewValue)
                    {
                        jobTypeSelectionManager.SelectEditor(e.ControlName);
                    }
                    else
                    {
                        jobTypeSelectionManager.DeselectEditor(e.ControlName);
                    }                    
                }
                // The redraw and the change notification run for every control type, not only for
                // checkboxes and radio buttons.
                ShowCurrentState();
                OnJobTypeConfigurationSelectionChanged();
            }
        }

        public InterrogatorHandleDialog InterrogatorHandleDialog
        {
            get { return interrogatorHandleDialog; }
        }

        public IJobTypeSelectionManager JobTypeSelectionManager
        {
            get { return jobTypeSelectionManager; }
        }

        public bool ShowHiddenEntries
        {
            get { return showHiddenEntries; }
            set { showHiddenEntries = value; }
        }

        public void Initialise()
        {
            InitialiseHandle();
            ShowCurrentState();
        }

        private void InitialiseHandle()
        {
            bool showHandle = true;
            bool allowExpandCollapse = true;

            if (jobTypeSelectionManager.TargetJobType != null)
            {
                if (jobTypeSelectionManager.TargetJobType.ValidJobTypeConfigurations != null)
                {
                    // For example, three valid configurations give an expandable handle with an
                    // arrow and clicking disabled. One or zero give a fixed handle that confirms
                    // on click.
                    if (jobTypeSelectionManager.TargetJobType.ValidJobTypeConfigurations.Count > 1)
                    {
                        allowExpandCollapse = true;
                    }
                    else
                    {
                        allowExpandCollapse = false;
                    }

                }
                else
                {
                    showHandle = false;
                }
            }
            else
            {
                showHandle = false;
            }

            // When the handle is hidden, only Enabled is cleared and Visible is left as it was.
            interrogatorHandleDialog.Enabled = showHandle;
            if (showHandle)
            {
                interrogatorHandleDialog.Visible = true;
            }
            interrogatorHandleDialog.AllowExpandCollapse = allowExpandCollapse;
            interrogatorHandleDialog.DrawExpansionArrow = allowExpandCollapse;
            interrogatorHandleDialog.AllowClick = !allowExpandCollapse;
            // The default configuration is chosen after the handle is set up, and Initialise then
            // draws the resulting state.
            jobTypeSelectionManager.SelectDefaultConfiguration();
        }

        private void ShowCurrentState()
        {
            RefreshInterrogatorControls();
            RefreshDialogButtons();
        }

        private void OnJobTypeConfigurationConfirmed(JobTypeConfigurationSelectedEventArgs e)
        {
            if (JobTypeConfigurationConfirmed != null)
            {
                this.JobTypeConfigurationConfirmed(this, e);
            }
        }

        /// <summary>
        /// The event args may carry a null configuration when the current ticks match none;
        /// listeners must allow for that.
        /// </summary>
        private void OnJobTypeConfigurationSelectionChanged()
        {
            if (JobTypeConfigurationSelectionChanged != null)
                JobTypeConfigurationSelectionChanged(this, new JobTypeConfigurationSelectedEventArgs(jobTypeSelectionManager.GetMatchingConfiguration()));
        }
        public void Refresh()
        {
            ShowCurrentState();
        }

        private void RefreshDialogButtons()
        {
            // OK is enabled only while the current ticks resolve to a configuration.
            IJobTypeConfiguration selectedConfiguration = jobTypeSelectionManager.GetMatchingConfiguration();
            if (selectedConfiguration != null)
            {
                InterrogatorHandleDialog.OKEnabled = true;
            }
            else
            {
                InterrogatorHandleDialog.OKEnabled = false;
            }
        }

        private void RefreshInterrogatorControls()
        {
            List<string> updatedControlNames = new List<string>();
            selectionsChanging = true;

            foreach (EditorSelectionStatus selectionStatus in jobTypeSelectionManager.AvailableEditorsStatus)
            {
                // Editors that are NotAvailable are skipped entirely. Hidden editors appear only
                // when ShowHiddenEntries is set, and their text is marked with " (*)".
                if (selectionStatus.Availability != AvailabilityStatus.NotAvailable && (selectionStatus.IsVisible || ShowHiddenEntries))
                {
                    string controlDesc = selectionStatus.EditorDefinition.DisplayText;
                    if (!selectionStatus.IsVisible)
                    {
                        controlDesc += " (*)";
                    }

                    InterrogatorControl iControl;

                    if (!interrogatorHandleDialog.Interrogator.ContainsInterrogatorControl(selectionStatus.EditorDefinition.EditorID))
                    {
                        // The control type is fixed when the control is first created. An existing
                        // control keeps its type even if the editor's exclusivity later changes.
                        var setType = controlType.ControlTypeCheckbox;
                        if (selectionStatus.IsMutuallyExclusiveWithSiblings)
                        {
                            setType = controlType.ControlTypeRadioButton;
                        }

                        // Controls are created and looked up by EditorID, which also serves as the
                        // name that ActionOccurred later reports to SelectEditor.
                        iControl = interrogatorHandleDialog.Interrogator.AddInterrogatorControl(setType, selectionStatus.EditorDefinition.EditorID, controlDesc, "");

                    }
                    else
                    {
                        iControl = interrogatorHandleDialog.Interrogator.GetInterrogatorControl(selectionStatus.EditorDefinition.EditorID);
                        iControl.Description = controlDesc;
                    }

                    // A control is enabled only when its editor is both Available and enabled. Any
                    // other listed availability shows it greyed out but still visible.
                    if (selectionStatus.Availability == AvailabilityStatus.Available && selectionStatus.IsEnabled)
                    {
                        iControl.EnableControl = true;
                    }
                    else
                    {
                        iControl.EnableControl = false;
                    }

                    // Twenty units per indent level, so an editor at overall level 2 is indented
                    // by 40.
                    iControl.Indent = 20 * selectionStatus.EditorDefinition.GetOverallIndentLevel();

                    // Writing the value may raise ActionOccurred, which the selectionsChanging
                    // flag suppresses.
                    iControl.ShowValueInControl(selectionStatus.IsSelected);

                    updatedControlNames.Add(iControl.ControlName);
                }
            }

            // Any control from the previous pass that was not produced in this pass is removed
            // from the dialog.
            foreach (string controlName in interrogatorControlNames)
            {
                if (!updatedControlNames.Contains(controlName))
                {
                    interrogatorHandleDialog.Interrogator.RemoveInterrogatorControl(controlName);
                }
            }

            interrogatorControlNames = updatedControlNames;
            // Descriptions are refreshed only after every control has been added, updated or
            // removed.
            interrogatorHandleDialog.Interrogator.RefreshDescriptions();

            selectionsChanging = false;
        }


        /// <summary>
        /// These handler fields are assigned in the constructor and used again in Dispose.
        /// </summary>
        private ControlActionOccurred actionOccurredEventHandler;
        private EventHandler confirmedEventHandler;
        private EventHandler clickEventHandler;

    }

    /// <summary>
    /// Event args carrying the configuration that was resolved, which can be null for
    /// selection-change notifications.
    /// </summary>
    public class JobTypeConfigurationSelectedEventArgs : EventArgs
    {
        private IJobTypeConfiguration selectedConfiguration;

        public JobTypeConfigurationSelectedEventArgs(IJobTypeConfiguration selectedConfiguration)
        {
            SelectedConfiguration = selectedConfiguration;
        }

        public IJobTypeConfiguration SelectedConfiguration
        {
            get { return selectedConfiguration; }
            set { selectedConfiguration = value; }
        }

    }
}
