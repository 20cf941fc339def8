/*
 * Designer extender that adds TranslationID, TranslationDefault and TranslationPropertyName
 * properties to every Control and records them as ControlTranslationInfo objects keyed by control.
 * The Set methods create an entry on the first meaningful value and remove it once both ID and
 * default are cleared, with int.MinValue meaning no ID. TranslateAll asks the assigned Translator
 * for each entry's text and writes it into the control's Text or, through reflection, into the
 * named property, so Translator must be set before it is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace MELTAZA.ELNOREN.Forms.Controls
{
    using MELTAZA.ELNOREN.Data;

    [ProvideProperty("TranslationPropertyName", typeof(Control))]
    [ProvideProperty("TranslationDefault", typeof(Control))]
    [ProvideProperty("TranslationID", typeof(Control))]
    public class TranslationExtender : Component, IExtenderProvider
    {
        #region "Members"

        private IOBTranslation translator;

        /// <summary>
        /// Holds only controls that received a value through a Set method; the Get methods return
        /// defaults for all others.
        /// </summary>
        private readonly Dictionary<Control,ControlTranslationInfo> translatedControls = new Dictionary<Control, ControlTranslationInfo>();

        private bool summaryTooltipsEnabled;

        #endregion

        public TranslationExtender()
        {
      
            InitializeComponent();
            // Required for Windows.Forms Class Composition Designer support
        }

        private void InitializeComponent()
        {
        }


        #region IExtenderProvider Members

        /// <summary>
        /// Any Control can be extended; other objects cannot.
        /// </summary>
        public bool CanExtend(object extendee)
        {
            bool extended = false;
            if (extendee is Control)
            {
                extended = true;
            }
            return extended;
        }

        #endregion


        [Category("Translation"),
        DefaultValue("")]
        public String GetTranslationID(Control control)
        {
            String strTranslationID = String.Empty;

            if (translatedControls.ContainsKey(control))
            {
                ControlTranslationInfo ti = translatedControls[control];
                if (ti != null)
                {
                    // int.MinValue marks an entry without an ID, which is shown as an empty
                    // string.
                    if(ti.TranslationID > int.MinValue)
                        strTranslationID = ti.TranslationID.ToString();
                }
            }

            return strTranslationID;
        }
        [
        DefaultValue(""),
        Category("Translation")]
        public String GetTranslationDefault(Control control)
        {
            String strTranslationDefault = String.Empty;

            if (translatedControls.ContainsKey(control))
            {
                ControlTranslationInfo ti = translatedControls[control];
                if (ti != null)
                {
                    if(!String.IsNullOrEmpty(ti.TranslationDefault))
                        strTranslationDefault = ti.TranslationDefault;
                }
            }

            return strTranslationDefault;
        }
        
        [Category("Translation"),
        DefaultValue("Text")]
        public String GetTranslationPropertyName(Control control)
        {
            // Falls back to "Text" for controls without an entry and for entries whose property
            // name is empty.
            String strTranslationPropertyName = "Text";

            if (translatedControls.ContainsKey(control))
            {
                ControlTranslationInfo ti = translatedControls[control];
                if (ti != null)
                {
                    if (!String.IsNullOrEmpty(ti.TargetControlProperty))
                        strTranslationPropertyName = ti.TargetControlProperty;
                }
            }

            return strTranslationPropertyName;
        }

        public void SetTranslationPropertyName(Control control, String propertyName)
        {

            // An existing entry is updated only while its current property name is non-empty.
            if (translatedControls.ContainsKey(control))
            {
                ControlTranslationInfo ti = translatedControls[control];

                if (ti != null)
                {

                    if (!String.IsNullOrEmpty(ti.TargetControlProperty))
                    {
                        ti.TargetControlProperty = propertyName;
                    }
                }
            }
            else
            {
                ControlTranslationInfo ti = new ControlTranslationInfo();
                ti.TargetControl = control;
                ti.TargetControlProperty = propertyName;

                translatedControls.Add(control, ti);

            }


        }

        public void SetTranslationID(Control control, String textID)
        {
            int translationID;
            // Text that parses as an int, e.g. "12", sets the ID; any other text, such as the
            // empty string from clearing the designer field, clears it.
            if (int.TryParse(textID, out translationID))
            {
                if (translatedControls.ContainsKey(control))
                {
                    ControlTranslationInfo ti = translatedControls[control];

                    ti.TranslationID = translationID;
                }
                else
                {
                    ControlTranslationInfo ti = new ControlTranslationInfo();
                    ti.TargetControl = control;
                    ti.TranslationID = translationID;

                    translatedControls.Add(control, ti);
                }

            }
            else // the string could not be parsed into an int, so we invalidate the current value that may be assigned for the translation id
            {
                if (translatedControls.ContainsKey(control))
                {
                    ControlTranslationInfo ti = translatedControls[control];
                    // Without a default the entry has nothing left and is removed; otherwise only
                    // the ID is reset to int.MinValue.
                    if (string.IsNullOrEmpty(ti.TranslationDefault))
                    {
                        translatedControls.Remove(control);
                    }
                    else
                    {
                        ti.TranslationID = int.MinValue;
                    }
                }
            }
        }

        public void SetTranslationDefault(Control control, String textDefault)
        {
            if (!string.IsNullOrEmpty(textDefault))
            {
                if (translatedControls.ContainsKey(control))
                {
                    ControlTranslationInfo ti = translatedControls[control];

                    ti.TranslationDefault = textDefault;
                }
                else
                {
                    ControlTranslationInfo ti = new ControlTranslationInfo();
                    ti.TranslationDefault = textDefault;
                    ti.TargetControl = control;
                    // An entry created from a default has no ID yet, so TranslateAll skips it
                    // until SetTranslationID gives it one.
                    ti.TranslationID = int.MinValue;
                    translatedControls.Add(control, ti);
                }
            }
            else // string provided has length of zero, so we remove the default
            {
                if (translatedControls.ContainsKey(control))
                {
                    ControlTranslationInfo ti = translatedControls[control];
                    if (ti.TranslationID == int.MinValue) // if there is no translation id assigned, we remove the control from the dictionary
                    {
                        translatedControls.Remove(control);
                    }
                    else // since there is a translation ID, we simply remove the default text
                    {
                        ti.TranslationDefault = String.Empty;
                    }
                }
            }

        }

        #region "Public Methods"
        /// <summary>
        /// Entries without an ID are skipped. A missing translation shows as marker plus default,
        /// e.g. "?42: OK" from OBTranslation. When no default is set, the control's current Text
        /// serves as the default, even when another property is the target.
        /// </summary>
        public void TranslateAll()
        {
            if (Translator != null)
            {
                foreach (KeyValuePair<Control, ControlTranslationInfo> k in translatedControls)
                {
                    Control control = k.Key;
                    ControlTranslationInfo val = k.Value;
                    if (control != null && val != null && val.TranslationID > int.MinValue)
                    {
                        string defaultText = val.TranslationDefault;
                        if (string.IsNullOrEmpty(defaultText))
                        {
                            defaultText = control.Text;
                        }
                        if (val.TargetControlProperty != "Text")
                        {
                            Type t = control.GetType();
                            // GetProperty finds a public property by exact name and the translated
                            // string is assigned to it, so the named property must accept a
                            // string.
                            PropertyInfo pi = t.GetProperty(val.TargetControlProperty);
                            string translatedVal = Translator.GetTranslation(val.TranslationID, defaultText);
                            pi.SetValue(control, translatedVal, null);
                        }
                        else
                        {
                            control.Text = Translator.GetTranslation(val.TranslationID, defaultText);
                        }
                    }
                }
            }
        }
        #endregion
        #region "Public Properties"

        [DefaultValue(false)]
        [Browsable(false)]
        public bool SummaryTooltipsEnabled
        {
            get { return summaryTooltipsEnabled; }
            set
            {

                // Applies only to entries that exist now; entries created later start with
                // tooltips off.
                summaryTooltipsEnabled = value;
                foreach (ControlTranslationInfo ti in translatedControls.Values)
                {
                    ti.SummaryTooltipsEnabled = value;
                }
            }
        }

        [Browsable(false)]
        public IOBTranslation Translator
        {
            // TranslateAll does nothing while this is null; any IOBTranslation, such as
            // OBTranslation, can be assigned.
            get { return translator; }
            set { translator = value; }
        }
      #endregion
    
    }
}
