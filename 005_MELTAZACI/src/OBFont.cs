/*
 * Supplies the application's shared Arial fonts, which are given in pixel sizes and converted to
 * points for the current display DPI. Each public property calls myFont, which builds a font once
 * per name, size and style and returns that same Font instance on later calls. Properties with
 * equal parameters, such as Standard and HandleStandard, therefore share one object, and disposing
 * it would affect every user. RecursivelyChangeFont pushes one font through a control tree and
 * uses Standard by default.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace MELTAZA.CI
{
    /// <summary>
    /// Collection of all font types in the cabin application gui
    /// </summary>
    public class OBFont
    {
        private const string fontName = "Arial";

        public static Font Standard
        {
            get { return myFont(fontName, 12, FontStyle.Regular); }
        }
        /// <summary>
        /// the REMINDER-TEXT in each item / handle
        /// </summary>
        public static Font StandardBold
        {
            get { return myFont(fontName, 12, FontStyle.Bold); }
        }
        public static Font HandleStandard
        {
            get { return myFont(fontName, 12, FontStyle.Regular); }
        }
        public static Font HandleBold
        {
            get { return myFont(fontName, 12, FontStyle.Bold); }
        }
        public static Font TabModalDialog
        {
            get { return myFont(fontName, 14, FontStyle.Bold); }
        }
        /// <summary>
        /// the TABPAGE-POINTER for selecting TAB-PAGES in the REMINDER DIALOG
        /// </summary>
        public static Font TabSelected
        {
            get { return myFont(fontName, 12, FontStyle.Bold); }
        }
        public static Font ComponentDimension
        {
            get { return myFont(fontName, 10, FontStyle.Regular); }
        }
        public static Font ComponentTitle
        {
            get { return myFont(fontName, 10, FontStyle.Regular); }
        }
        public static Font ComponentRowHeader
        {
            get { return myFont(fontName, 11, FontStyle.Bold); }
        }


        public static void RecursivelyChangeFont(System.Windows.Forms.Control control)
        {
            RecursivelyChangeFont(control, OBFont.Standard);
        }

        /// <summary>
        /// Gives all controls in a Control-Container the same font.
        /// </summary>
        /// <param name="control"></param>
        public static void RecursivelyChangeFont(System.Windows.Forms.Control control, Font myFont)
        {
            // Each pass assigns the font to control itself, once per child, and then recurses into
            // child i. A control with no children is never assigned directly and shows its
            // parent's font only through Windows Forms font inheritance.
            for (int i = 0; i < control.Controls.Count; i++)
            {
                control.Font = myFont;
                if (control.Controls.Count > 0)
                    RecursivelyChangeFont(control.Controls[i], myFont);
            }
        }

        private static Hashtable createdFonts;
        private static Font myFont(string myfontName, int myfontSizePx, FontStyle myStlye)
        {
            // At 96 DPI the ratio is 72/96 = 0.75, so 12 px becomes 9 pt. At 120 DPI, 12 px
            // becomes 7.2 pt.
            float fontPointSize = (float)(myfontSizePx * PointsPerPizel);

            // The key uses the pixel size rather than the point size, for example "Arial-12-Bold".
            // It does not depend on DPI, which is read only once anyway.
            string name = "" + myfontName + "-" + myfontSizePx + "-" + myStlye;
            if (createdFonts == null)
            {
                createdFonts = new Hashtable();
                Font fnt = new Font(myfontName, fontPointSize, myStlye);
                createdFonts.Add(name, fnt);
                return fnt;
            }
            else
            {
                if (createdFonts.ContainsKey(name))
                {
                    return (Font)createdFonts[name];
                }
                else
                {
                    Font fnt = new Font(myfontName, fontPointSize, myStlye);
                    createdFonts.Add(name, fnt);
                    return fnt;
                }
            }

        }


        private static double cachedPointsPerPixel;
        private static double PointsPerPizel
        {
            get
            {
                // A value of 0 means the ratio is not computed yet. From the first font onward,
                // every font uses this fixed ratio.
                if (cachedPointsPerPixel == 0)
                {
                    double pixelsPerInch = 96d;
                    try
                    {
                        pixelsPerInch = CISystemInfo.DPI;
                    }
                    catch (Exception)
                    {
                    }
                    double pointsPerInch = 72;
                    cachedPointsPerPixel = pointsPerInch / pixelsPerInch;
                }
                return cachedPointsPerPixel;
            }
        }

    }
}
