/*
 * Pairs a validation message and status with an optional control, handing colour changes to a
 * ControlHighlighter built from that control and the given colours. The two control constructors
 * differ only in status, which defaults to Invalid. The message-only constructor leaves both
 * control and highlighter null, so highlighting does nothing and focusing returns false.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MELTAZA.ELNOREN.Forms
{
   /// A simple object to hold a control and a message to explain why it's invalid.
   internal class InvalidElement : IInvalidElement
   {

      /// <summary>
      /// Decides which message group the owning collection puts this element in; it cannot be
      /// changed after construction.
      /// </summary>
      private ValidStatus validStatus;

      private System.Windows.Forms.Control control;
      private string invalidityMessage;
      private ControlHighlighter highlighter;

      /// <summary>
      /// No constructor sets this, so it starts false until a caller sets ForceUserPrompt.
      /// </summary>
      private bool forceUserPrompt;

      public InvalidElement(Control whichControl, string invalidityMessage, Color highlightBackColour, Color highlightForeColor)
      {
         this.validStatus = ValidStatus.Invalid;
         this.control = whichControl;
         this.invalidityMessage = invalidityMessage;
         this.highlighter = new ControlHighlighter(this.control, highlightBackColour, highlightForeColor);
      }

      public InvalidElement(Control whichControl, string invalidityMessage, Color highlightBackColour, Color highlightForeColor, ValidStatus validStatus)
      {
         this.validStatus = validStatus;
         this.control = whichControl;
         this.invalidityMessage = invalidityMessage;
         this.highlighter = new ControlHighlighter(this.control, highlightBackColour, highlightForeColor);
      }

      /// <summary>
      /// Used for problems with no control to point at; see the null checks in the highlight
      /// methods.
      /// </summary>
      public InvalidElement(string invalidityMessage)
      {
         this.validStatus = ValidStatus.Invalid;
         this.control = null;
         this.invalidityMessage = invalidityMessage;
         this.highlighter = null;
      }


      /// <summary>
      /// Returns true only when a control exists, is visible and Focus was called without throwing;
      /// hidden or absent controls return false without an attempt.
      /// </summary>
      public bool SetFocus()
      {
         // Assume setting the focus is going to fail
         bool hasSetFocus = false;
         try
         {
            if (control != null && control.Visible)
            {
               control.Focus();
               hasSetFocus = true;
            }
         }
         catch (Exception)
         {
            // Typically as long as the control has been set and isn't null
            // this code always succeeds. Justing catching things just in case
            // but they should be the 99% case!
            hasSetFocus = false;
         }
         return hasSetFocus;
      }

      #region IInvalidElement Members

      public ValidStatus ValidityStatus
      {
         get
         {
            return validStatus;
         }
      }

      public string ValidationMessage
      {
         get
         {
            return invalidityMessage;
         }
      }

      public void HighlightControl()
      {
         if (highlighter != null)
         {
            highlighter.HighlightControl();
         }
      }

      public void UnHighlightControl()
      {
         if (highlighter != null)
         {
            highlighter.UnHighlightControl();
         }
      }


      /// <summary>
      /// These colour properties go straight to the highlighter without the null check used above,
      /// so they need an element constructed with a control.
      /// </summary>
      public Color UnHighlightForeColour
      {
         get { return highlighter.UnHighlightForeColour; }
      }

      public Color UnHighlightBackColour
      {
         get { return highlighter.UnHighlightBackColour; }
      }

      public Color HighlightBackColour
      {
         get { return highlighter.HighlightBackColour; }
         set { highlighter.HighlightBackColour = value; }
      }

      public Color HighlightForeColour
      {
         get { return highlighter.HighlightForeColour; }
         set { highlighter.HighlightForeColour = value; }
      }


      #endregion

      /// <summary>
      /// The collection's ForceUserPrompt is true when any one element sets this.
      /// </summary>
      public bool ForceUserPrompt
      {
         get
         {
            return forceUserPrompt;
         }
         set
         {
            forceUserPrompt = value;
         }
      }
   }
}
