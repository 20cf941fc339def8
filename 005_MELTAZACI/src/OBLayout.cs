using System;

namespace MELTAZA.CI
{
 /// <summary>
 /// Changes controls to FlatStyle.System so Windows draws them in the visual style chosen by the
 /// application manifest.
 /// </summary>
 public   class OBLayout
    {

        /// <summary>
        /// loops through all child controls and switches the style
        /// </summary>
        /// <param name="control"></param>
        private static void RecursivelyFormatForWinXP(System.Windows.Forms.Control control)
        {
            for (int index = 0; index < control.Controls.Count; index++)
            {
                //+++++++ Make button appear with xp style.
                if (control.Controls[index].GetType().BaseType == typeof(System.Windows.Forms.ButtonBase))
                    ((System.Windows.Forms.ButtonBase)control.Controls[index]).FlatStyle = System.Windows.Forms.FlatStyle.System;

                if (control.Controls[index].GetType() == typeof(System.Windows.Forms.GroupBox))
                    ((System.Windows.Forms.GroupBox)control.Controls[index]).FlatStyle = System.Windows.Forms.FlatStyle.System;

                // Restyles the parent GroupBox on every pass through the loop, and only when it
                // has children; one assignment would give the same result.
                if (control.GetType() == typeof(System.Windows.Forms.GroupBox))
                    ((System.Windows.Forms.GroupBox)control).FlatStyle = System.Windows.Forms.FlatStyle.System;
                if (control.Controls.Count > 0)
                    RecursivelyFormatForWinXP(control.Controls[index]);
            }
        }




        /// <summary>
        /// Make forms behave in usual XP style.
        /// </summary>
        /// <param name="frm"></param>
        public static void ActivateXPStyle(System.Windows.Forms.Form frm)
        {
            // The non-short-circuit & always evaluates every operand, including File.Exists. Minor
            // > 0 also rejects versions such as 6.0 and 10.0, so styling is skipped there.
            if (System.Environment.OSVersion.Version.Major > 4 &  //Windows 98 = 4.10; Windows XP = 5.1 
                System.Environment.OSVersion.Version.Minor > 0 &  // not W98
                System.IO.File.Exists(System.Windows.Forms.Application.ExecutablePath + ".manifest"))  //manifest is typically in main folder...

                for (int index = 0; index < frm.Controls.Count; index++)
                {
                    //++++++++ Make control button appear with xp style
                    if (frm.Controls[index].GetType().BaseType == typeof(System.Windows.Forms.ButtonBase))
                        ((System.Windows.Forms.ButtonBase)frm.Controls[index]).FlatStyle = System.Windows.Forms.FlatStyle.System;

                    // Recurses only into the children of each top-level control; the top-level
                    // control itself is not checked for GroupBox.
                    RecursivelyFormatForWinXP(frm.Controls[index]);
                }
        }



        public static void ActivateXPStyle(System.Windows.Forms.UserControl ctrl)
        {
            if (System.Environment.OSVersion.Version.Major > 4 &  //Windows 98 = 4.10; Windows XP = 5.1 
                System.Environment.OSVersion.Version.Minor > 0 &  // not W98
                System.IO.File.Exists(System.Windows.Forms.Application.ExecutablePath + ".manifest"))  //manifest is typically in main folder...
            {
                // Unlike the Form overload, buttons placed directly on the UserControl are handled
                // inside the recursion.
                RecursivelyFormatForWinXP(ctrl);
            }
        }
    }
}
