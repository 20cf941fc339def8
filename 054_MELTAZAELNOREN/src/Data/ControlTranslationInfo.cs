/*
 * Holds the translation settings for one Windows Forms control: a translation ID, a default text,
 * the control itself and the name of the property to translate. When SummaryTooltipsEnabled is on,
 * a MouseHover handler on the target control shows a balloon tooltip with SummaryText. The
 * TargetControl and SummaryTooltipsEnabled setters work together so that at most one handler stays
 * attached, and only to the current control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Data
{
    public class ControlTranslationInfo
    {
        #region "Members"

        private int translationID;
        private string translationDefault;
        private Control targetControl;
        private string targetControlProperty = "Text";

        private bool summaryTooltipsEnabled = false;
        /// <summary>
        /// Kept so that DetachControlEvents can remove the exact delegate that AttachControlEvents
        /// added.
        /// </summary>
        private EventHandler mouseHoverHandler;

        /// <summary>
        /// Created on the first hover and reused for later hovers.
        /// </summary>
        ToolTip tooltip;
        #endregion

        /// <summary>
        /// Shows the summary centred on the control for 10000 ms; nothing happens when no control
        /// is assigned.
        /// </summary>
        private void ShowTooltip()
        {
            if (TargetControl != null)
            {
                if (tooltip == null)
                {
                    tooltip = new ToolTip();
                    tooltip.ShowAlways = true;
                    tooltip.IsBalloon = true;
                    tooltip.ToolTipTitle = "Translation Information";
                    tooltip.Show(SummaryText, TargetControl, targetControl.Width/2, TargetControl.Height/2, 10000);
                }
                
                tooltip.Show(SummaryText, TargetControl, targetControl.Width / 2, TargetControl.Height / 2, 10000);
            }
        }

        public override string ToString()
        {
            return SummaryText;
        }

        public int TranslationID
        {
            get { return translationID; }
            set { translationID = value; }
        }

        public string TranslationDefault
        {
            get { return translationDefault; }
            set { translationDefault = value; }
        }

        public Control TargetControl
        {
            get { return targetControl; }
            // While tooltips are enabled, the handler moves from the old control to the new one;
            // without the detach the old control would keep showing tooltips for this object.
            set
            {
                if (SummaryTooltipsEnabled)
                {
                    DetachControlEvents();
                }
                targetControl = value;
                if (SummaryTooltipsEnabled)
                {
                    AttachControlEvents();
                }
            }
        }

        public bool SummaryTooltipsEnabled
        {
            get { return summaryTooltipsEnabled; }
            set 
            {
                // Acts only on a change of state, so setting true twice does not subscribe the
                // handler twice.
                if (value && !summaryTooltipsEnabled) // add the event handler
                {
                    AttachControlEvents();
                }
                else if (summaryTooltipsEnabled && !value) // remove the event handler
                {
                    DetachControlEvents();
                }
                summaryTooltipsEnabled = value;
            }
        }

        private void AttachControlEvents()
        {
            if (TargetControl != null)
            {
                mouseHoverHandler = new EventHandler(TargetControl_MouseHover);
                TargetControl.MouseHover += mouseHoverHandler;
            }
        }

        /// <summary>
        /// Does nothing when no control is set; the handler field is cleared so a later attach
        /// creates a fresh delegate.
        /// </summary>
        private void DetachControlEvents()
        {
            if (TargetControl != null)
            {
                TargetControl.MouseHover -= mouseHoverHandler;
                mouseHoverHandler = null;
            }
        }

        /// <summary>
        /// Reads the control's Text, not the property named by TargetControlProperty; null when no
        /// control is assigned.
        /// </summary>
        public string CurrentText
        {
            get
            {
                string strText = null;
                if (TargetControl != null)
                {
                    strText = TargetControl.Text;
                }
                return strText;
            }
        }

        /// <summary>
        /// Example: control "btnOk" with ID 12 and default "OK" gives the lines "Control: btnOk",
        /// "Assigned Translation ID: 12", "Assigned Translation Default: OK" and "Current Text: "
        /// followed by the current text; the first line is left out when no control is set.
        /// </summary>
        public string SummaryText
        {
            get
            {
                string strVal = "";
                if (TargetControl != null)
                {
                    strVal = "Control: " + TargetControl.Name + Environment.NewLine;
                }
                strVal += "Assigned Translation ID: " + TranslationID + Environment.NewLine;
                strVal += "Assigned Translation Default: " + TranslationDefault + Environment.NewLine;
                strVal += "Current Text: " + CurrentText;
                return strVal;
            }
        }

        /// <summary>
        /// Name of the control property that TranslationExtender.TranslateAll writes the
        /// translation into; "Text" is set directly, any other name through reflection.
        /// </summary>
        [DefaultValue("Text")]
        public string TargetControlProperty
        {
            get { return targetControlProperty; }
            set { targetControlProperty = value; }
        }

        private void TargetControl_MouseHover(object sender, EventArgs e)
        {
            ShowTooltip();
        }
    }
}
