/*
 * Holds the base editor for a prosthesis configuration UI, together with two small data types.
 * Slider carries one adjustable parameter with its range, step size and mode flags, and Command
 * pairs a basic command string with a complex command. BaseEditor reacts to connection and
 * zero-setting events from the shared BackgroundEditor.Me. It checks the device type against the
 * user level and shows a reused dialog on a mismatch. It moves slider values between the job data
 * and BackgroundEditor as a name list plus one job value per name. It also offers recursive
 * helpers that enable, disable or fill controls by name prefix or type.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using MELTAZA.ELNOREN.Editors;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Forms;
using MELTAZA.ELNOREN.Editors.ZenvaLiaControls;
using MELTAZA.ELNOREN.Communication;
using MELTAZA.ELNOREN.License;

namespace MELTAZA.ELNOREN.Editors
{
    /// <summary>
    /// Slider parameter; _nr, _value and _name default to -1 and empty strings when the shorter
    /// constructors are used.
    /// </summary>
    public class Slider { 
        public int _nr = -1;
        public string _internalName = "";
        public int _value = -1;
        public string _name = "";
        public int _minValue;
        public int _maxValue;
        public int _stepsize;
        /// <summary>
        /// These flags are written to and read from the job data as a "*2" or "*3" suffix on the
        /// internal name.
        /// </summary>
        public bool _2ndMode;
        public bool _3rdMode;

        public Slider(int nr, string internalName, int value, int minValue, int maxValue, int stepsize, string name)
        {
            _nr = nr;
            _internalName = internalName;
            _value = value;
            _minValue = minValue;
            _maxValue = maxValue;
            _stepsize = stepsize;
            _name = name;
        } 

        public Slider(int nr)
        {
            _nr = nr;
        }

        public Slider(int nr, string internalName)
        {
            _nr = nr;
            _internalName = internalName;
        }

        public override string ToString()
        {
            return _internalName + "= " + _value;
        }

        /// <summary>
        /// Only the internal name is compared for objects whose exact type is Slider, so two
        /// sliders with different values or numbers are equal. For any other type, base reference
        /// equality applies.
        /// </summary>
        public override bool Equals(Object obj)
        { // we are checking here only the internal name - NOT the value
            if (obj.GetType() == typeof(Slider)) {
                return this._internalName.Equals(((Slider)obj)._internalName);
            }
            return base.Equals(obj);  
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    }

    internal class Command
    {
        public string _basicCommand;
        public complexCommands _complexCommand;
        public bool _waitForAnswer;

        /// <summary>
        /// This overload always waits for an answer; use the three-argument overload to turn that
        /// off.
        /// </summary>
        public Command(string basicCommand, complexCommands complexCommand)
        {
            _basicCommand = basicCommand;
            _complexCommand = complexCommand;
            _waitForAnswer = true;
        }

        public Command(string basicCommand, complexCommands complexCommand, bool waitForAnswer)
        {
            _basicCommand = basicCommand;
            _complexCommand = complexCommand;
            _waitForAnswer = waitForAnswer;
        }

        /// <summary>
        /// Only the complex command is compared; the basic command string and the wait flag are
        /// ignored.
        /// </summary>
        public bool Equals(Command other)
        {
            return _complexCommand.Equals(other._complexCommand);
        }
    }



    public class BaseEditor : Editor
    {
        #region basic functions and constructor

        private bool licenseOK = false;
        /// <summary>
        /// One dialog instance is reused for every type-mismatch message in this editor, with its
        /// text set just before each ShowDialog.
        /// </summary>
        MELTAZA.ELNOREN.Forms.FrmSafetyCritical box_info = new FrmSafetyCritical(SafetyCriticalDialogType.CheckReconnect);

        public BaseEditor()
            : base()
        {
        }

        public override string MyDisplayName
        {
            get
            {
                return GetTranslation(200);
            }
        }

        public override string MyName
        {
            get
            {
                return "BaseEditor";
            }
        }

        /// <summary>
        /// The text database depends on the device type, so a change to CLegType matters only when
        /// the translator is rebuilt.
        /// </summary>
        protected override string TextDBFilename
        {
            get
            {
                if (BackgroundEditor.Me.CLegType == cLegTypes.CBrace || BackgroundEditor.Me.CLegType == cLegTypes.CBraceUndefined)
                {
                    return "CBraceText.dat";
                }
                else
                {
                    return "ZenvaLiaText.dat";
                }
            }
        }

        protected override bool TextDBXML
        {
            get
            {
                return true;
            }
        }

        public override bool UseDefaultValidationIcons
        {
            get
            {
                if (BackgroundEditor.Me.ZeroSetting == ZeroSetting.OKNoError)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// The event handlers are attached after base initialisation, and they are not detached
        /// anywhere in this class.
        /// </summary>
        public override bool Initialise()
        {
            bool setting = base.Initialise();

            BackgroundEditor.Me.ConnectionChanged += new BackgroundEditor.ConnectionChangedDelegate(Me_ConnectionChanged);
            BackgroundEditor.Me.ZeroSettingChanged += new BackgroundEditor.ZeroSettingChangedDelegate(Me_ZeroSettingChanged);
            return setting;
        }

        /// <summary>
        /// Both zero-setting states listed here send the user to the calibration editor tab.
        /// </summary>
        private void Me_ZeroSettingChanged(ZeroSetting zeroState)
        {
            if (zeroState == ZeroSetting.DMSLost || zeroState == ZeroSetting.KniewiNeg)
            {
                OnTabSwitchRequest(new TabSwitchRequestedEventArgs("CalibrationEditor"));
            }
        }

        protected override void TranslateUI()
        {
            // The shared dialog button texts are set before base.TranslateUI runs.
            RoundedRectangleForm.CancelText = GetTranslation(112L);
            RoundedRectangleForm.OKText = GetTranslation(3018L);

            base.TranslateUI();
        }

        private void Me_ConnectionChanged(ZenvaLiaConnectionState connectionState)
        {
            if (connectionState == ZenvaLiaConnectionState.Connected)
            {
                OnEditorAvailabilityChanged();
        }
        }

        /// <summary>
        /// Reconciles the device type with the user level read from the state data. At level 4 an
        /// undefined type becomes CBraceUndefined. A level-4 user with a non-CBrace device, or any
        /// other user with a CBrace device, gets message 3004 once while the job is CSExisting, and
        /// the job is then marked invalid. Afterwards the translator is rebuilt, because CLegType
        /// may have changed and TextDBFilename picks its file from it.
        /// </summary>
        public override bool CompleteJobInitialisation()
        {
            // A missing uLevel reads as -1, which takes the non-level-4 branch.
            int level = (int)MyDataBlob.GetStateValue("uLevel", -1);

            if (level == 4)
            {
                if (BackgroundEditor.Me.CLegType == cLegTypes.Undefined || BackgroundEditor.Me.CLegType == cLegTypes.CBraceUndefined)
                {
                    BackgroundEditor.Me.CLegType = cLegTypes.CBraceUndefined;
                }
                else
                {
                    if (BackgroundEditor.Me.CLegType != cLegTypes.CBrace && BackgroundEditor.Me.LJob == LicenseJob.CSExisting)
                    {
                        box_info.CancelButtonText = "";
                        box_info.MessageText = GetTranslation(3004L);
                        box_info.ShowDialog(this);
                        BackgroundEditor.Me.LJob = LicenseJob.invalid;
                    }
                }
            }
            else
            {
                if (BackgroundEditor.Me.CLegType == cLegTypes.CBrace && BackgroundEditor.Me.LJob == LicenseJob.CSExisting)
                {
                    box_info.CancelButtonText = "";
                    box_info.MessageText = GetTranslation(3004L);
                    box_info.ShowDialog(this);
                    BackgroundEditor.Me.LJob = LicenseJob.invalid;
                }
            }

            BackgroundEditor.Me.FireRegFinished();



            Translator = null;
            InitialiseTranslator();

            BatchTranslationBegin();
            TranslateUI();
            BatchTranslationEnd();
            OnEditorAvailabilityChanged();

            return base.CompleteJobInitialisation();
        }


        /// <summary>
        /// Rebuilds the slider list and device data from the job data only while BackgroundEditor
        /// requests a load or the job data is not dirty. The type check is repeated for the loaded
        /// CLegType, and the request flag is cleared after one reload. If the editor tab is hidden,
        /// it requests the overview tab and returns false without calling base.
        /// </summary>
        public override bool JobDataToControlValues()
        {
            if (BackgroundEditor.Me.LoadDataList || !MyDataBlob.JobDataDirty)
            {
                BackgroundEditor.Me.SetCurrentUserName(((object)MyDataBlob.GetStateValue("uName", "")).ToString());

                if (MyDataBlob.JobValueExists("SliderNames"))
                {

                    BackgroundEditor.Me.JobDataList.Clear();
                    String name = GetJobValue("SliderNames").ToString();
                    String[] names;
                    // The list is written as "_A_B*2" with a leading separator; RemoveEmptyEntries
                    // drops the empty first piece, which gives ["A", "B*2"].
                    names = name.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (String tmp in names)
                    {
                        Slider s = new Slider(0);

                        // The value is read under the suffixed key, for example "B*2", while the
                        // slider is stored under the bare name "B".
                        s._value = Convert.ToInt32(GetJobValue(tmp));

                        if (tmp.EndsWith("*2"))
                        { s._2ndMode = true; s._internalName = tmp.Substring(0, tmp.IndexOf("*")); }
                        else if (tmp.EndsWith("*3"))
                        { s._3rdMode = true; s._internalName = tmp.Substring(0, tmp.IndexOf("*")); }
                        else
                        { s._internalName = tmp; }


                        // Entries are keyed by the bare internal name, so "B" and "B*2" in one
                        // list map to the same key.
                        BackgroundEditor.Me.JobDataList.Add(s._internalName, s);

                    }

                }

                if (MyDataBlob.JobValueExists("CLegType"))
                {
                    // Enum.Parse throws if the stored CLegType text is not a member name of
                    // cLegTypes.
                    BackgroundEditor.Me.CLegType = (cLegTypes)Enum.Parse(typeof(cLegTypes), ((object)MyDataBlob.GetJobValue("CLegType")).ToString());

                    int level = (int)MyDataBlob.GetStateValue("uLevel", -1);

                    if ((BackgroundEditor.Me.CLegType == cLegTypes.CBrace && level != 4) ||
                        (BackgroundEditor.Me.CLegType != cLegTypes.CBrace && level == 4))
                    {
                        // Setting LJob to invalid makes the dialog and re-translation run only
                        // once per mismatch.
                        if (BackgroundEditor.Me.LJob != LicenseJob.invalid)
                        {
                            box_info.CancelButtonText = "";
                            box_info.MessageText = GetTranslation(3004L);
                            box_info.ShowDialog(this);
                            BackgroundEditor.Me.LJob = LicenseJob.invalid;

                            BackgroundEditor.Me.FireRegFinished();


                            Translator = null;
                            InitialiseTranslator();

                            BatchTranslationBegin();
                            TranslateUI();
                            BatchTranslationEnd();
                        }

                    }




                }
                if (MyDataBlob.JobValueExists("Ruleset"))
                {
                    BackgroundEditor.Me.Rulseset = ((object)GetJobValue("Ruleset")).ToString();
                }

                if (MyDataBlob.JobValueExists("Serialnumber"))
                {
                    BackgroundEditor.Me.SerialNumber = ((object)GetJobValue("Serialnumber")).ToString();
                }



                // Clearing the flag stops further reloads until something sets LoadDataList again,
                // even if the job data later becomes clean.
                BackgroundEditor.Me.LoadDataList = false;
                BackgroundEditor.Me.SendReloadJob();

                OnEditorAvailabilityChanged();
            }

            if (!EditorTabVisible)
            {
                OnTabSwitchRequest(new TabSwitchRequestedEventArgs("Overview Editor", true));
                return false;
            }
            return base.JobDataToControlValues();
        }

        /// <summary>
        /// Writes each slider value under its name plus mode suffix, and records the joined names
        /// in "SliderNames" in the format JobDataToControlValues parses. Nothing is written when
        /// the slider list is empty. An existing CLegType is kept, while the ruleset, serial number
        /// and electronic number are always overwritten.
        /// </summary>
        public override bool ControlValuesToJobData()
        {

            List<MELTAZA.ELNOREN.Editors.Slider> list = BackgroundEditor.Me.GetSliderList();
            if (list.Count > 0)
            {
                String slidernames = "";
                String tmp;
                foreach (MELTAZA.ELNOREN.Editors.Slider item in list)
                {
                    tmp = "";
                    if (item._2ndMode)
                    {
                        tmp = item._internalName + "*2";
                    }
                    else
                        if (item._3rdMode)
                        {
                            tmp = item._internalName + "*3";
                        }
                        else
                        {
                            tmp = item._internalName;
                        }

                    SetJobValue(tmp, item._value, Category.InternalParameters);
                    // Each name is prefixed with '_', so the sliders A and B (2nd mode) give
                    // "_A_B*2".
                    slidernames = slidernames + "_" + tmp;
                }

                SetJobValue("SliderNames", slidernames, Category.InternalParameters);

              

                if (!MyDataBlob.JobValueExists("CLegType"))
                {
                    SetJobValue("CLegType", ((object)BackgroundEditor.Me.CLegType).ToString(), Category.InternalParameters);
                }

                SetJobValue("Ruleset", BackgroundEditor.Me.Rulseset, Category.InternalParameters);
                SetJobValue("Serialnumber", BackgroundEditor.Me.SerialNumber, Category.InternalParameters);
                SetJobValue("Electronic", BackgroundEditor.Me.MainElectronicNr , Category.InternalParameters);

            }

            return base.ControlValuesToJobData();
        }


        /// <summary>
        /// Visits every descendant depth-first and disables each control whose name starts with
        /// "btn" or "sld", including those nested inside matched controls.
        /// </summary>
        protected virtual void DeactivateControls(Control co)
        {
            foreach (Control ctrl in co.Controls)
            {
                if (ctrl.Name.StartsWith("btn") == true
                    || ctrl.Name.StartsWith("sld") == true)
                {
                    ctrl.Enabled = false;
                }
                DeactivateControls(ctrl);
            }
        }


        /// <summary>
        /// Mirror of DeactivateControls, with the same traversal, that re-enables the controls
        /// matching "btn" or "sld".
        /// </summary>
        protected virtual void ActivateControls(Control co)
        {
            foreach (Control ctrl in co.Controls)
            {
                if (ctrl.Name.StartsWith("btn") == true
                    || ctrl.Name.StartsWith("sld") == true)
                {
                    ctrl.Enabled = true;
                }

                ActivateControls(ctrl);
            }
        }

        protected void SetColoredSliderValues(Control co)
        {
            ColoredSlider slider;
            Slider s;
            foreach (Control ctrl in co.Controls)
            {

                // The exact type is compared, so controls derived from ColoredSlider are not
                // filled, although their children are still visited.
                if (ctrl.GetType() == typeof(ColoredSlider))
                {
                    slider = (ColoredSlider)ctrl;
					s = BackgroundEditor.Me.GetSliderValues(slider.InternalSliderName);
                    if (s != null)
                    {
                        // Sliders for which GetSliderValues returns null keep their current range
                        // and value.
                        slider.setValues(s._maxValue, s._minValue, s._value, s._stepsize);
                    }

                }

                SetColoredSliderValues(ctrl);
            }
        }

        /// <summary>
        /// Searches depth-first for the ColoredSlider whose InternalSliderName matches the changed
        /// slider, sets its value, enables it and returns it. Recursion into a container stops as
        /// soon as that container yields a match.
        /// </summary>
        protected ColoredSlider SetColoredSliderValues(Control co, Slider changedSlider)
        {
            ColoredSlider slider = null;
            ColoredSlider slider2;
            foreach (Control ctrl in co.Controls)
            {

                if (ctrl.GetType() == typeof(ColoredSlider))
                {
                    slider2 = (ColoredSlider)ctrl;
                    if (slider2.InternalSliderName == changedSlider._internalName)
                    {
                        slider2.Value = changedSlider._value;
                        slider2.Enabled = true;
                        slider = slider2;
                    }

                }
                else
                {
                    slider = SetColoredSliderValues(ctrl, changedSlider);

                    if (slider != null)
                    {
                        break;
                    }
                }
            }
            return slider;
        }

        protected override string GetTranslation(long id)
        {
            // Turns bare "\n" in translated texts into the platform line break, which is "\r\n" on
            // Windows.
            return base.GetTranslation(id).Replace("\n", Environment.NewLine);
        }

        protected override string GetTranslation(long id, string defaultValue)
        {
            return base.GetTranslation(id, defaultValue).Replace("\n", Environment.NewLine);
        }
        #endregion

        /// <summary>
        /// Maps an internal slider name to its translated label; the "3" variants share the text of
        /// their base name.
        /// </summary>
        protected string getTranslationForSlider(string internalSliderName)
        {
            switch (internalSliderName)
            {

                case "StanceExtension": return GetTranslation(609);
                case "SwingExtension": return GetTranslation(607);
                case "BasicFlexion": return GetTranslation(611);
                case "BasicFlexion3": return GetTranslation(611);
                case "IncreasedDamping": return GetTranslation(612);
                case "IncreasedDamping3": return GetTranslation(612);
                case "StanceFlexion": return GetTranslation(604);
                case "InitialSwingFlex": return GetTranslation(608);
                case "KneeAngleThres": return GetTranslation(606);
                case "DynamicFactor": return GetTranslation(605);
                case "MaxToeHeelLoad": return GetTranslation(603); //Max Toe-Heel load sensitivity not max load ability
                case "StandMode": return GetTranslation(800);
                case "SecureMode": return GetTranslation(901);
                case "SwingPhaseDamping": return GetTranslation(383);

                case "StanceFlexionPlus": return GetTranslation(632);
                case "StanceFlexionPlusTime": return GetTranslation(633);
                case "StanceFunctionTimer": return GetTranslation(631);

                // Unknown names are shown untranslated as their internal name.
                default: return internalSliderName;
            }
        }


        /// <summary>
        /// The help text 1000 is shown as the title and the text helpID as the body of the message
        /// box.
        /// </summary>
        protected void ZenvaLiaShowHelp(long helpID)
        {
            ZenvaLiaMsgBox.Show(this, GetTranslation(1000), GetTranslation(helpID));
        }

    }
}
