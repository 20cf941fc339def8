/*
 * Supplies the shared look of Windows Forms screens: a palette of fixed colours, a set of Arial
 * fonts built on demand and cached, and helpers that walk a control tree to apply a font or the
 * system flat style. Colours are static getters, and many of them return another getter of the
 * same class, so changing a base colour such as SilverGray or White changes every role that
 * aliases it. Fonts go through one private factory that turns a requested pixel size into a
 * smaller pixel font and keeps one instance per name, size and style. The layout helpers act only
 * when an OS version test and a manifest file beside the executable both pass.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace IxmeVik
{
    /// <summary>
    /// Holds no state: every member is a static read-only property, so each read yields a Color
    /// value built from fixed components or taken from another member.
    /// </summary>
    public class OBColor
    {
        /// <summary>
        /// FromArgb yields an unnamed colour, so with == this is unequal to Color.Black, which
        /// ControlsTextNormal returns, even though both have the ARGB components 0, 0, 0 at full
        /// alpha.
        /// </summary>
        public static System.Drawing.Color Black
        {
            get
            {
                return System.Drawing.Color.FromArgb(0, 0, 0);
            }
        }
        public static System.Drawing.Color Blue
        {
            get
            {
                return System.Drawing.Color.FromArgb(0, 30, 150);
            }
        }
        public static System.Drawing.Color FaintGray
        {
            get
            {
                return System.Drawing.Color.FromArgb(239, 239, 239);
            }
        }
        public static System.Drawing.Color BlueMeasure
        {
            get
            {
                return System.Drawing.Color.FromArgb(0, 0, 255);
            }
        }
        public static System.Drawing.Color Bronze
        {
            get
            {
                return System.Drawing.Color.FromArgb(170, 120, 80);
            }
        }
        public static System.Drawing.Color ControlBackDisabled
        {
            get
            {
                return System.Drawing.Color.FromArgb(235, 235, 228);
            }
        }

        /// <summary>
        /// Selection and hover highlights both resolve to FaintGray (239, 239, 239), so giving
        /// either its own colour means replacing the alias here rather than editing FaintGray.
        /// </summary>
        public static System.Drawing.Color ComponentSelectionHighlight
        {
            get { return OBColor.FaintGray; }
        }
        /// <summary>
        /// Returns a named system colour rather than one built from components.
        /// </summary>
        public static System.Drawing.Color ButtonBack
        {
            get
            {
                return Color.DarkBlue;
            }
        }
        public static System.Drawing.Color ComponentHoverHighlight
        {
            get
            {
                return OBColor.FaintGray;
            }
        }
        /// <summary>
        /// Chains to ControlsTextNormal, so this role, and OrderItemSelectedFore through it, ends
        /// up as Color.Black.
        /// </summary>
        public static System.Drawing.Color ComponentSelectionForeColor
        {
            get
            {
                return OBColor.ControlsTextNormal;
            }
        }
        /// <summary>
        /// Same components as White, but a separate member, so the two can be changed
        /// independently.
        /// </summary>
        public static System.Drawing.Color ControlsBackNormal
        {
            get
            {
                return System.Drawing.Color.FromArgb(255, 255, 255);
            }
        }
        public static System.Drawing.Color ControlsBorder
        {
            get
            {
                return System.Drawing.Color.FromArgb(127, 157, 185);
            }
        }
        public static System.Drawing.Color ControlsTextDisabled
        {
            get
            {
                return System.Drawing.Color.FromArgb(161, 161, 146);
            }
        }

        /// <summary>
        /// Aliases SilverGray50, so the editor background is 197, 212, 232.
        /// </summary>
        public static System.Drawing.Color EditorBackColor
        {
            get
            {
                return OBColor.SilverGray50;
            }
        }
        public static System.Drawing.Color EditorTextColor
        {
            get
            {
                return OBColor.ControlsTextNormal;
            }
        }
        public static System.Drawing.Color DialogBackColor
        {
            get
            {
                return OBColor.White;
            }
        }
        /// <summary>
        /// The expanded header uses OrangeDark (255, 74, 35), while DialogHandleExpandedBack uses
        /// Orange (250, 110, 80).
        /// </summary>
        public static System.Drawing.Color DialogHandleHeaderExpandedBack
        {
            get
            {
                return OBColor.OrangeDark;
            }
        }
        public static System.Drawing.Color DialogHandleHeaderExpandedFore
        {
            get
            {
                return OBColor.White;
            }
        }
        public static System.Drawing.Color DialogHandleCollapsedBack
        {
            get
            {
                return System.Drawing.Color.FromArgb(138, 170, 211);
            }
        }
        public static System.Drawing.Color DialogHandleCollapsedBackDisabled
        {
            get
            {
                return System.Drawing.Color.FromArgb(157, 189, 221);
            }
        }
        public static System.Drawing.Color DialogHandleCollapsedFore
        {
            get
            {
                return OBColor.White;
            }
        }
        public static System.Drawing.Color DialogHandleExpandedBack
        {
            get
            {
                return OBColor.Orange;
            }
        }
        public static System.Drawing.Color DialogHandleExpandedFore
        {
            get
            {
                return OBColor.White;
            }
        }
        public static System.Drawing.Color DialogHandleBorder
        {
            get
            {
                return OBColor.White;
            }
        }

        /// <summary>
        /// HeaderPanelBack, FilterBoxBack and OrderHeaderBack all alias SilverGray, so a change
        /// there recolours all three.
        /// </summary>
        public static System.Drawing.Color HeaderPanelBack
        {
            get
            {
                return OBColor.SilverGray;
            }
        }
        public static System.Drawing.Color HeaderPanelFore
        {
            get
            {
                return OBColor.White;
            }
        }

        public static System.Drawing.Color FilterBoxFore
        {
            get
            {
                return OBColor.White;
            }
        }
        public static System.Drawing.Color FilterBoxBack
        {
            get
            {
                return OBColor.SilverGray;
            }
        }
        public static System.Drawing.Color FilterBoxBackHighlighted
        {
            get
            {
                return OBColor.Orange;
            }
        }
        public static System.Drawing.Color FilterBoxForeHighlighted
        {
            get
            {
                return OBColor.White;
            }
        }

        public static System.Drawing.Color OrderHeaderFore
        {
            get
            {
                return OBColor.Black;
            }
        }
        public static System.Drawing.Color OrderHeaderBack
        {
            get
            {
                return OBColor.SilverGray;
            }
        }
        public static System.Drawing.Color OrderItemFore
        {
            get
            {
                return OBColor.Black;
            }
        }
        public static System.Drawing.Color OrderItemBack
        {
            get
            {
                return OBColor.White;
            }
        }

        /// <summary>
        /// Two-level aliases: the fore colour resolves through ComponentSelectionForeColor and
        /// ControlsTextNormal to Color.Black, and the back colour resolves through
        /// ComponentSelectionHighlight to FaintGray.
        /// </summary>
        public static System.Drawing.Color OrderItemSelectedFore
        {
            get { return OBColor.ComponentSelectionForeColor; }
        }
        public static System.Drawing.Color OrderItemSelectedBack
        {
            get { return OBColor.ComponentSelectionHighlight; }
        }

        public static System.Drawing.Color ControlsTextNormal
        {
            get
            {
                return System.Drawing.Color.Black;
            }
        }
        public static System.Drawing.Color Green
        {
            get
            {
                return System.Drawing.Color.FromArgb(40, 160, 120);
            }
        }
        public static System.Drawing.Color Manikin
        {
            get
            {
                return System.Drawing.Color.FromArgb(174, 183, 195);
            }
        }
        public static System.Drawing.Color Orange
        {
            get
            {
                return System.Drawing.Color.FromArgb(250, 110, 80);
            }
        }
        public static System.Drawing.Color OrangeDark
        {
            get
            {
                return System.Drawing.Color.FromArgb(255, 74, 35);
            }
        }
        public static System.Drawing.Color Pink
        {
            get
            {
                return System.Drawing.Color.FromArgb(255, 206, 201);
            }
        }
        public static System.Drawing.Color Red
        {
            get
            {
                return System.Drawing.Color.FromArgb(255, 0, 0);
            }
        }
        /// <summary>
        /// Base of the SilverGray members; SilverGray75 and SilverGray50 use higher components, and
        /// SilverGreyDark uses lower ones.
        /// </summary>
        public static System.Drawing.Color SilverGray
        {
            get
            {
                return System.Drawing.Color.FromArgb(140, 170, 210);
            }
        }
        public static System.Drawing.Color SilverGray50
        {
            get
            {
                return System.Drawing.Color.FromArgb(197, 212, 232);
            }
        }
        public static System.Drawing.Color SilverGray75
        {
            get
            {
                return System.Drawing.Color.FromArgb(169, 191, 221);
            }
        }
        public static System.Drawing.Color SilverGreyDark
        {
            get
            {
                return System.Drawing.Color.FromArgb(133, 159, 194);
            }
        }
        public static System.Drawing.Color Socket
        {
            get
            {
                return System.Drawing.Color.FromArgb(118, 139, 199);
            }
        }
        public static System.Drawing.Color White
        {
            get
            {
                return System.Drawing.Color.FromArgb(255, 255, 255);
            }
        }
    }
    /// <summary>
    /// Every size given by these properties is a pixel size that myFont scales down. Each read
    /// builds a Font or fetches one already cached.
    /// </summary>
    public class OBFont
    {
        /// <summary>
        /// Used by every cached font and made part of each cache key; OBStdFont2010 passes its own
        /// literal instead.
        /// </summary>
        private const string fontName = "Arial";

        /// <summary>
        /// The 12 requested here becomes a 9 px Arial Regular font in myFont.
        /// </summary>
        public static System.Drawing.Font Standard
        {
            get { return myFont(fontName, 12, System.Drawing.FontStyle.Regular); }
        }

        public static System.Drawing.Font StandardBold
        {
            get { return myFont(fontName, 12, System.Drawing.FontStyle.Bold); }
        }

        /// <summary>
        /// Same name, size and style as Standard, so both properties return the same cached Font
        /// object.
        /// </summary>
        public static System.Drawing.Font HandleStandard
        {
            /* NEED THIS EVEN FOR LINUX CONSTRAINTS */
            get { return myFont(fontName, 12, System.Drawing.FontStyle.Regular); }
        }
        /// <summary>
        /// Shares the key "Arial-12-Bold" with StandardBold and TabSelected, so all three return
        /// one object.
        /// </summary>
        public static System.Drawing.Font HandleBold
        {
            /* NEED THIS EVEN FOR LINUX CONSTRAINTS */
            get { return myFont(fontName, 12, System.Drawing.FontStyle.Bold); }
        }

        /// <summary>
        /// 14 times 0.75 is 10.5, which truncates to a 10 px bold font.
        /// </summary>
        public static System.Drawing.Font TabModalDialog
        {
            /* NEED THIS EVEN FOR LINUX CONSTRAINTS */
            get { return myFont(fontName, 14, System.Drawing.FontStyle.Bold); }
        }
        public static System.Drawing.Font TabSelected
        {
            /* NEED THIS EVEN FOR LINUX CONSTRAINTS */
            get { return myFont(fontName, 12, System.Drawing.FontStyle.Bold); }
        }
        /// <summary>
        /// ComponentDimension and ComponentTitle share the key "Arial-10-Regular", so both return
        /// the same 7 px font (7.5 truncated).
        /// </summary>
        public static System.Drawing.Font ComponentDimension
        {
           get { return myFont(fontName, 10, System.Drawing.FontStyle.Regular); }
        }
        public static System.Drawing.Font ComponentTitle
        {
            get { return myFont(fontName, 10, System.Drawing.FontStyle.Regular); }
        }
        /// <summary>
        /// 11 times 0.75 is 8.25, which gives an 8 px bold font.
        /// </summary>
        public static System.Drawing.Font ComponentRowHeader
        {
            get { return myFont(fontName, 11, System.Drawing.FontStyle.Bold); }
        }

        /// <summary>
        /// Created by the first myFont call. It maps keys such as "Arial-12-Bold" to the Font built
        /// for them, and nothing in the class removes an entry.
        /// </summary>
        private static System.Collections.Hashtable createdFonts = null;

        /// <summary>
        /// Recursive routine for changing fonts on all controls in a window
        /// </summary>
        /// <param name="control"></param>
        public static void RecursivelyChangeFont(System.Windows.Forms.Control control)
        {
            // Applies Standard, the cached 9 px Arial Regular font.
            OBFont.RecursivelyChangeFont(control, OBFont.Standard);
        }

        /// <summary>
        /// Recursive routine for changing fonts on all controls in a window
        /// </summary>
        /// <param name="control"></param>
        public static void RecursivelyChangeFont(System.Windows.Forms.Control control, System.Drawing.Font myFont)
        {
            // Runs once per direct child. Each pass assigns the font to this container and then
            // descends into child i, so a control with no children is not assigned here. Under
            // Windows Forms ambient fonts, such a control shows its parent's font only if its own
            // Font was never set.
            for (int i = 0; i < control.Controls.Count; i++)
            {
                control.Font = myFont;

                if (control.Controls.Count > 0)
                {
                    OBFont.RecursivelyChangeFont(control.Controls[i], myFont);
                }
            }
        }

        /// <summary>
        /// Find a .NET font from the givenspecification.
        /// 09-SEP-2008 : We assume MONO views point sizes as being PIXELS while .NET GraphicsUnit.Point
        /// 09-SEP-2008 : We want point size to be in PIXELS
        /// 09-SEP-2008 : So let's create a GraphicsUnit.Pixel.
        /// 09-SEP-2008 : But using raw PIXEL sizes (like 12 instead of 9) makes .NET fonts too large.
        /// 09-SEP-2008 : So we scale the pixel size by 0.75
        /// </summary>
        /// <param name="myFont"></param>
        /// <returns></returns>
        private static System.Drawing.Font myFont(string myfontName, int myfontSizePx, System.Drawing.FontStyle myStlye)
        {
            // Scales by 0.75, and the int cast drops the fraction: 12 gives 9, 10 gives 7, 11
            // gives 8 and 14 gives 10. The Font is then built in GraphicsUnit.Pixel at that size.
            int myPointSize = (int)(myfontSizePx * .75);
            System.Drawing.Font aFont = null;
            // The key holds the requested size, not the scaled one, so 12 and 13, which both
            // truncate to 9, still get separate entries and separate Font objects.
            string fontKey = myfontName + "-" + ((int)myfontSizePx).ToString() + "-" + myStlye.ToString();
            
            // The first call creates the table and skips the lookup, since the new table is empty.
            // If the Font constructor throws, the table stays created but empty, and later calls
            // take the else-if or else path.
            if (null == createdFonts)
            {
                createdFonts = new System.Collections.Hashtable();

                aFont = new System.Drawing.Font(
                    myfontName,
                    myPointSize,
                    myStlye,
                    System.Drawing.GraphicsUnit.Pixel,
                    ((byte)(0)));
                // ADD ONLY AFTER WE KNOW .NET WILL BE OK
                createdFonts.Add(fontKey, aFont);
            }
            else if (createdFonts.ContainsKey(fontKey))
            {
                // A cache hit hands back the very object given to earlier callers, so every caller
                // shares one Font and none of them owns it alone.
                aFont = (System.Drawing.Font)createdFonts[fontKey];
            }
            else
            {
                // A miss builds the font and then stores it under the key, and the ContainsKey
                // test just above keeps Add from meeting that key within one call.
                aFont = new System.Drawing.Font(
                    myfontName,
                    myPointSize,
                    myStlye,
                    System.Drawing.GraphicsUnit.Pixel,
                    ((byte)(0)));
                createdFonts.Add(fontKey, aFont);
            }

            return aFont;
        }

        /// <summary>
        /// Built once during OBFont's type initialisation and kept out of createdFonts. Its 12 is
        /// used directly as a pixel size without the 0.75 scaling, so it is larger than Standard's
        /// 9 px.
        /// </summary>
        public static System.Drawing.Font OBStdFont2010 = new System.Drawing.Font(
            "Arial", 12, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
    }
    /// <summary>
    /// Static helpers that set FlatStyle.System across a control tree.
    /// </summary>
    public class OBLayout
    {
        /// <summary>
        /// Recursive routine for changing fonts on all controls in a window
        /// </summary>
        /// <param name="control"></param>
        private static void RecursivelyFormatForWinXP(System.Windows.Forms.Control control)
        {
            // Checks each direct child and then recurses into it. The container itself is changed
            // only when it is a GroupBox with children, so a GroupBox with no children is never
            // set by its own call.
            for (int i = 0; i < control.Controls.Count; i++)
            {
                // Compares only the immediate base type. Button, CheckBox and RadioButton derive
                // straight from ButtonBase and match, while a class derived from Button has Button
                // as its base and is skipped.
                if (control.Controls[i].GetType().BaseType == typeof(System.Windows.Forms.ButtonBase))
                {
                    ((System.Windows.Forms.ButtonBase)(control.Controls[i])).FlatStyle = FlatStyle.System;
                }
                // Exact type test, so a class derived from GroupBox does not match.
                if (control.Controls[i].GetType() == typeof(System.Windows.Forms.GroupBox))
                {
                    ((System.Windows.Forms.GroupBox)(control.Controls[i])).FlatStyle = FlatStyle.System;
                }
                // Evaluated once per child, assigning the same value each time.
                if (control.GetType() == typeof(System.Windows.Forms.GroupBox))
                {
                    ((System.Windows.Forms.GroupBox)(control)).FlatStyle = FlatStyle.System;
                }



                if (control.Controls.Count > 0)
                {
                    OBLayout.RecursivelyFormatForWinXP(control.Controls[i]);

                }
            }
        }

        /// <summary>
        /// Activate XP Style Buttons ONLY If ACCEPTING XP MANIFEST
        /// </summary>
        /// <param name="frm"></param>
        public static void ActivateXPStyle(System.Windows.Forms.Form frm)
        {
            // Passes only when the major version exceeds 4 and the minor version exceeds 0; for
            // example, 5.1 passes while 5.0 and 6.0 do not. A file named after the executable path
            // plus ".manifest" must also exist.
            if ((Environment.OSVersion.Version.Major > 4) && (Environment.OSVersion.Version.Minor > 0)
                && (System.IO.File.Exists(Application.ExecutablePath + ".manifest")))
            {
                // Top-level buttons are handled here because the recursive helper inspects only
                // the children of the control it is given.
                for (int i = 0; i < frm.Controls.Count; i++)
                {
                    if (frm.Controls[i].GetType().BaseType == typeof(System.Windows.Forms.ButtonBase))
                    {
                        ((System.Windows.Forms.ButtonBase)(frm.Controls[i])).FlatStyle = FlatStyle.System;
                    }

                    // Descends into every top-level child, whatever its type, so nested buttons
                    // and group boxes are reached.
                    OBLayout.RecursivelyFormatForWinXP(frm.Controls[i]);
                }

            }
        }
        /// <summary>
        /// Activate XP Style Buttons ONLY If ACCEPTING XP MANIFEST
        /// </summary>
        /// <param name="ctrl"></param>
        public static void ActivateXPStyle(System.Windows.Forms.UserControl ctrl)
        {
            // Same version and manifest test as the Form overload.
            if ((Environment.OSVersion.Version.Major > 4) && (Environment.OSVersion.Version.Minor > 0)
                && (System.IO.File.Exists(Application.ExecutablePath + ".manifest")))
            {
                // Passes the user control itself, so its direct children are inspected, but the
                // control is changed only if it is a GroupBox.
                OBLayout.RecursivelyFormatForWinXP(ctrl);
            }
        }
    }
}
