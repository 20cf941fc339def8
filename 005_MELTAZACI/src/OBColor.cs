using System.Drawing;

namespace MELTAZA.CI
{
    /// <summary>
    /// Alle zulässigen Farben 
    /// </summary>
    public class OBColor
    {
        /// <summary>
        /// Each getter builds a new Color value on every read; nothing is stored, so all values
        /// compare equal by ARGB.
        /// </summary>
        public static Color Black
        {
            get { return System.Drawing.Color.FromArgb(0, 0, 0); }
        }
        public static Color Blue
        {
            get { return System.Drawing.Color.FromArgb(0, 30, 150); }
        }
        /// <summary>
        /// the most faint grey
        /// </summary>
        public static Color FaintGray
        {
            get { return System.Drawing.Color.FromArgb(239, 239, 239); }
        }

        /// <summary>
        /// Pure blue (0,0,255), unlike Blue, which is the darker (0,30,150).
        /// </summary>
        public static Color BlueMeasure
        {
            get { return System.Drawing.Color.FromArgb(0, 0, 255); }
        }
        public static Color Bronze
        {
            get { return System.Drawing.Color.FromArgb(170, 120, 80); }
        }
        /// <summary>
        /// Color to indicate disabled buttons .... 
        /// </summary>
        public static Color ControlBackDisabled
        {
            get { return System.Drawing.Color.FromArgb(235, 235, 228); }
        }
        /// <summary>
        /// used within the handle list to highlight the current selection and in 
        /// </summary>
        public static Color ComponentSelectionHighlight
        {
            // Shares its value with ComponentHoverHighlight; changing FaintGray changes both.
            get { return FaintGray; }
        }

        public static Color ButtonBack
        {
            // Named system colour, not an ARGB value; Color.Equals against FromArgb(0,0,139) is
            // false even though the RGB matches.
            get { return System.Drawing.Color.DarkBlue; }
        }
        public static Color ButtonBackHovered
        {
            get { return SilverGreyDark; }
        }
        /// <summary>
        /// The selection cursor with the orange
        /// </summary>
        public static Color ButtonBackHighlighted
        {
            get { return OrangeDark; }
        }



        /// <summary>
        /// When hovering over a handle the column header .... 
        /// </summary>
        public static Color ComponentHoverHighlight
        {
            get { return FaintGray; }
        }
        public static Color ComponentSelectionForeColor
        {
            // Alias chain: OrderItemSelectedFore, then ComponentSelectionForeColor, then
            // ControlsTextNormal, which is named Black.
            get { return OBColor.ControlsTextNormal; }
        }

        /// <summary>
        /// Weiß
        /// </summary>
        public static Color ControlsBackNormal
        {
            get { return System.Drawing.Color.FromArgb(255, 255, 255); }
        }
        /// <summary>
        /// grey... umrandung von fenstern?
        /// </summary>
        public static Color ControlsBorder
        {
            get { return System.Drawing.Color.FromArgb(127, 157, 185); }
        }

        /// <summary>
        /// AUFGRAUEN
        /// </summary>
        public static Color ControlsTextDisabled
        {
            get { return System.Drawing.Color.FromArgb(161, 161, 146); }
        }

        public static Color EditorBackColor
        {
            get { return OBColor.SilverGray50; }
        }
        public static Color EditorTextColor
        {
            get { return OBColor.ControlsTextNormal; }
        }

        /// <summary>
        /// Background of tab page .... 
        /// </summary>
        public static Color DialogBackColor
        {
            get { return White; }
        }
        /// <summary>
        /// OrangeDark (255,74,35), while DialogHandleExpandedBack uses the lighter Orange
        /// (250,110,80).
        /// </summary>
        public static Color DialogHandleHeaderExpandedBack
        {
            get { return OrangeDark; }
        }
        public static Color DialogHandleHeaderExpandedFore
        {
            get { return OBColor.White; }
        }
        public static Color DialogHandleCollapsedBack
        {
            // DialogHandleCollapsedBackDisabled (157,189,221) is slightly lighter than this value.
            get { return System.Drawing.Color.FromArgb(138, 170, 211); }
        }
        public static Color DialogHandleCollapsedBackDisabled
        {
            get { return System.Drawing.Color.FromArgb(157, 189, 221); }
        }


        public static Color DialogHandleCollapsedFore
        {
            get { return System.Drawing.Color.FromArgb(255, 255, 255); }
        }
        public static Color DialogHandleExpandedBack
        {
            get { return Orange; }
        }
        public static Color DialogHandleExpandedFore
        {
            get { return White; }
        }


        public static Color DialogHandleBorder
        {
            get { return White; }
        }

        /// <summary>
        /// Farbe des Panels im unteren Bereich der Reminder-Dialog unddie Überschrifrt im obereren Bereich
        /// </summary>
        public static Color HeaderPanelBack
        {
            // SilverGray is a light blue (140,170,210) despite its name; the header, filter box
            // and order header backs all share it.
            get { return OBColor.SilverGray; }
        }
        /// <summary>
        ///  Farbe des Panels im unteren Bereich der Reminder-Dialog unddie Überschrifrt im obereren Bereich
        /// </summary>
        public static Color HeaderPanelFore
        {
            get { return OBColor.White; }
        }

        /// <summary>
        /// zeichen im reminder-dialog ... das von REITER zu REITER
        /// </summary>
        public static Color FilterBoxFore
        {
            get { return White; }
        }
        public static Color FilterBoxBack
        {
            get { return OBColor.SilverGray; }
        }
        public static Color FilterBoxBackHighlighted
        {
            get { return Orange; }
        }
        public static Color FilterBoxForeHighlighted
        {
            get { return OBColor.White; }
        }


        /// <summary>
        /// Textschrift auf den ÜBERSCHRIFTEN .... 
        /// </summary>
        public static Color OrderHeaderFore
        {
            get { return OBColor.Black; }
        }
        public static Color OrderHeaderSelectedBack
        {
            // Selected headers use SilverGray75 (169,191,221), which lies between SilverGray and
            // SilverGray50.
            get { return OBColor.SilverGray75; }
        }
        public static Color OrderHeaderSelectedFore
        {
            // Follows OrderItemFore, so item and selected-header text change together.
            get { return OBColor.OrderItemFore; }
        }
        public static Color OrderHeaderBack
        {
            get { return OBColor.SilverGray; }
        }


        /// <summary>
        /// Textschrift in den Itemzellen ....
        /// </summary>
        public static Color OrderItemFore
        {
            get { return Black; }
        }
        public static Color OrderItemBack
        {
            get { return White; }
        }
        public static Color OrderItemSelectedFore
        {
            get { return OBColor.ComponentSelectionForeColor; }
        }
        public static Color OrderItemSelectedBack
        {
            get { return OBColor.ComponentSelectionHighlight; }
        }



        public static Color ControlsTextNormal
        {
            // Named system Black, unlike Black above, which is FromArgb(0,0,0); equality checks
            // between the two fail.
            get { return System.Drawing.Color.Black; }
        }

        public static Color Green
        {
            get { return System.Drawing.Color.FromArgb(40, 160, 120); }
        }
        public static Color Manikin
        {
            get { return System.Drawing.Color.FromArgb(174, 183, 195); }
        }
        public static Color Orange
        {
            get { return System.Drawing.Color.FromArgb(250, 110, 80); }
        }
        public static Color OrangeDark
        {
            get { return System.Drawing.Color.FromArgb(255, 74, 35); }
        }
        public static Color Pink
        {
            get { return System.Drawing.Color.FromArgb(255, 206, 201); }
        }
        public static Color Red
        {
            get { return System.Drawing.Color.FromArgb(255, 0, 0); }
        }
        public static Color SilverGray
        {
            get { return System.Drawing.Color.FromArgb(140, 170, 210); }
        }
        /// <summary>
        /// rubberbanding selectionor?
        /// -- grey interface background...
        /// </summary>
        public static Color SilverGray50
        {
            get { return System.Drawing.Color.FromArgb(197, 212, 232); }
        }
        /// <summary>
        /// Header Color in ListView-Objects Header bar 
        /// </summary>
        public static Color SilverGray75
        {
            get { return System.Drawing.Color.FromArgb(169, 191, 221); }
        }
        /// <summary>
        /// .. "das ist doch nur aus der CI ABers HINTERGRUND" button back normal
        /// </summary>
        public static Color SilverGreyDark
        {
            get { return System.Drawing.Color.FromArgb(133, 159, 194); }
        }
        public static Color Socket
        {
            get { return System.Drawing.Color.FromArgb(118, 139, 199); }
        }



        public static Color White
        {
            get { return System.Drawing.Color.FromArgb(255, 255, 255); }
        }

        #region Safety-Critical Colors
        /// <summary>
        /// Die für die Farbsymbole (Art der Sicherheit) verwendeten Farben gem. SEAMAT-Definition
        /// definiert anstelle "White" (weißer Hintergrund der Meldungsanzeige) verwendet werden soll
        /// </summary>
        public static Color SafetyCriticalMessageBackground
        {
            // The message text and background stay plain White and Black; only the header colours
            // separate the five severity levels.
            get { return White; }
        }
        /// <summary>
        /// Die für die Farbsymbole (Art der Sicherheit) verwendeten Farben gem. SEAMAT-Definition
        /// definiert anstelle "Schwarz" (Schrift-/Ziffernfarbe der Meldungsanzeige)
        /// verwendet werden soll...
        /// Es wird das RGB-Project Smoke gem. SEAMAT, "Colors to convey safety critical messages"
        /// definiert
        /// </summary>
        public static Color SafetyCriticalMessageForeground
        {
            get { return Black; }
        }
        /// <summary>
        /// Farben des Hintergrundes im Header bei einem entsprechenden "safety critical message businessObject"
        /// </summary>
        public static Color SafetyCriticalHeaderInformationFore
        {
            get { return Black; }
        }
        /// <summary>
        /// Notice and Danger use white text because their backs (Blue, Red) are dark; the other
        /// three levels use black text.
        /// </summary>
        public static Color SafetyCriticalHeaderNoticeFore
        {
            get { return White; }
        }
        public static Color SafetyCriticalHeaderWarningFore
        {
            get { return Black; }
        }
        public static Color SafetyCriticalHeaderCautionFore
        {
            get { return Black; }
        }
        public static Color SafetyCriticalHeaderDangerFore
        {
            get { return White; }
        }
        public static Color SafetyCriticalHeaderInformationBack
        {
            get { return White; }
        }
        /// <summary>
        /// The header backs use named system colours (Blue, Orange, Yellow, Red), not the CI
        /// palette Blue, Orange and Red defined above.
        /// </summary>
        public static Color SafetyCriticalHeaderNoticeBack
        {
            get { return System.Drawing.Color.Blue; }
        }
        public static Color SafetyCriticalHeaderWarningBack
        {
            get { return System.Drawing.Color.Orange; }
        }
        public static Color SafetyCriticalHeaderCautionBack
        {
            get { return System.Drawing.Color.Yellow; }
        }
        public static Color SafetyCriticalHeaderDangerBack
        {
            get { return System.Drawing.Color.Red; }
        }
        /// <summary>
        /// Not a safety colour, even though it lies inside this region.
        /// </summary>
        public static Color ComponentSelectionRowHeaderForeColor
        {
            get { return OBColor.Blue; }
        }



        #endregion


    }
}
