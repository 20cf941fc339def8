/*
 * Collects validation problems for a form, each an InvalidElement pairing an optional control with
 * a message and a status, kept in an ArrayList in the order they were added. The AddInvalidElement
 * overloads create and store elements, filling in the collection's default highlight colours when
 * none are passed. Bulk highlight and unhighlight calls fan out to each element, and the message
 * properties group the stored messages by status, joining each group with newlines.
 */
using System;
using System.Collections.Generic;

using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace MELTAZA.ELNOREN.Forms
{
   /// A simple object to hold a collection of controls and messages to explain why
   /// the controls are invalid.
   internal class InvalidElements : IInvalidElementCollection, IEnumerable
   {
      /// <summary>
      /// Holds only elements created by the AddInvalidElement overloads, so every entry can be cast
      /// to IInvalidElement; insertion order decides which element is first for focus and for the
      /// single-message mode.
      /// </summary>
      private ArrayList invalidElementCollection;

      private Color defaultHighlightForeColour;
      private Color defaultHighlightBackColour;
      private bool constructCombinedValidationMessage;
      /// <summary>
      /// Only stored and returned here; it starts false and nothing in this class reads it.
      /// </summary>
      bool preventWarningDialog;
      
      /// <summary>
      /// Uses the system selection colours: Highlight as the back colour and HighlightText as the
      /// fore colour, matching the parameter order of the other constructor.
      /// </summary>
      public InvalidElements()
         : this(SystemColors.Highlight, SystemColors.HighlightText)
      {
      }

      public InvalidElements(Color highlightBackColour, Color highlightForeColour)
      {
         this.invalidElementCollection = new ArrayList();
         this.defaultHighlightBackColour = highlightBackColour;
         this.defaultHighlightForeColour = highlightForeColour;
         // Combined messages are the default; set CombinedValidationMessage to false to report
         // only the first element's message.
         this.constructCombinedValidationMessage = true;
      }

      #region IInvalidElementCollection Members

      /// <summary>
      /// The index is passed straight to the ArrayList, so an index outside 0 to Count - 1 throws
      /// ArgumentOutOfRangeException.
      /// </summary>
      public IInvalidElement this[int index]
      {
         get
         {
            return (IInvalidElement)(this.invalidElementCollection[index]);
         }
      }

      public int Count
      {
         get { return this.invalidElementCollection.Count; }
      }

      public bool CombinedValidationMessage
      {
         get
         {
            return constructCombinedValidationMessage;
         }
         set
         {
            constructCombinedValidationMessage = value;
         }
      }

      /// <summary>
      /// Elements built from a message alone have no highlighter, so the call does nothing for
      /// them.
      /// </summary>
      public void HighlightAllControls()
      {
         foreach (object o in this.invalidElementCollection)
         {
            IInvalidElement invalidElement = (IInvalidElement)o;
            invalidElement.HighlightControl();
         }
      }

      /// <summary>
      /// Restores each element's colours through its own highlighter, visiting elements in
      /// insertion order.
      /// </summary>
      public void UnHighlightAllControls()
      {
         foreach (object o in this.invalidElementCollection)
         {
            IInvalidElement invalidElement = (IInvalidElement)o;
            invalidElement.UnHighlightControl();
         }
      }

      /// <summary>
      /// Reads the default colours at the time of the call, so changing the defaults later does not
      /// recolour elements already added; the element gets the Invalid status.
      /// </summary>
      public IInvalidElement AddInvalidElement(Control control, string invalidityMessage)
      {
         return AddInvalidElement(control, invalidityMessage,
            this.DefaultHighlightBackColour, this.DefaultHighlightForeColour);
      }

      /// <summary>
      /// Same default colours as above but with a caller-chosen status, which decides whether its
      /// message lands in the error, strong warning or warning group.
      /// </summary>
      public IInvalidElement AddInvalidElement(Control control, string invalidityMessage, ValidStatus validStatus)
      {
         IInvalidElement newInvalidElement =
            new InvalidElement(control, invalidityMessage, this.DefaultHighlightBackColour, this.DefaultHighlightForeColour, validStatus);

         this.invalidElementCollection.Add(newInvalidElement);
         return newInvalidElement;
      }

      /// <summary>
      /// Explicit colours override the defaults for this element only; the status is always
      /// Invalid.
      /// </summary>
      public IInvalidElement AddInvalidElement(Control control, string invalidityMessage,
         Color highlightBackColour, Color highlightForeColour)
      {
         IInvalidElement newInvalidElement =
            new InvalidElement(control, invalidityMessage, highlightBackColour, highlightForeColour);

         this.invalidElementCollection.Add(newInvalidElement);
         return newInvalidElement;
      }

      /// <summary>
      /// No control is attached, so the element cannot be highlighted or focused and only
      /// contributes its message.
      /// </summary>
      public IInvalidElement AddInvalidElement(string invalidityMessage)
      {
         IInvalidElement newInvalidElement = new InvalidElement(invalidityMessage);

         this.invalidElementCollection.Add(newInvalidElement);
         return newInvalidElement;
      }

      /// <summary>
      /// The first added element is returned whatever its status or whether it has a control, so a
      /// message-only element here has no control to focus; null when the collection is empty.
      /// </summary>
      public IInvalidElement ControlForFocus
      {
         get
         {
            // The invalid element which gets focus is typically the first
            // in the collection
            if (this.invalidElementCollection.Count > 0)
            {
               return (IInvalidElement)this.invalidElementCollection[0];
            }
            return null;
         }
      }

      /// <summary>
      /// True as soon as any element has ForceUserPrompt set; false for an empty collection.
      /// </summary>
      public bool ForceUserPrompt
      {
         get
         {
            bool returnValue = false;

            foreach (IInvalidElement invalidElement in invalidElementCollection)
            {
               if (invalidElement.ForceUserPrompt)
               {
                  returnValue = true;
                  break;
               }
            }

            return returnValue;
         }
      }

      public Color DefaultHighlightForeColour
      {
         get
         {
            return this.defaultHighlightForeColour;
         }
         set
         {
            defaultHighlightForeColour = value;
         }
      }

      public Color DefaultHighlightBackColour
      {
         get
         {
            return this.defaultHighlightBackColour;
         }
         set
         {
            defaultHighlightBackColour = value;
         }
      }

      #endregion

      /// Returns the combined error messages of the Invalid elements in the collection.
      public string ValidationErrorMessage
      {
         // Unlike ValidationMessage, these three properties each return a single group and ignore
         // CombinedValidationMessage.
         get { return ErrorMessages(); }
      }

      /// Returns the combined warning messages of the Invalid elements in the collection.
      public string ValidationWarningMessage
      {
         get { return WarningMessages(); }
      }

      public string ValidationStrongWarningMessage
      {
         get { return StrongWarningMessages(); }
      }

      /// <summary>
      /// In combined mode the groups are joined in the fixed order errors, strong warnings,
      /// warnings, with a newline only when both sides are non-empty. Example: adding Warning "W1",
      /// Invalid "E1", StrongWarning "S1", Invalid "E2" yields "E1\nE2\nS1\nW1"; with combining off
      /// it yields "W1", the first added message whatever its status. An empty collection gives an
      /// empty string.
      /// </summary>
      public string ValidationMessage
      {
         get
         {
            string validationMessage = "";

            if (constructCombinedValidationMessage)
            {
               // Concatenate any Error messages in the collection
               validationMessage = ErrorMessages();

               // Concatenate any Strong Warning messages in the collection
               string strongWarnMessage = StrongWarningMessages();
               if (!String.IsNullOrEmpty(strongWarnMessage))
               {
                  if (!String.IsNullOrEmpty(validationMessage))
                  {
                     validationMessage = validationMessage + "\n" + strongWarnMessage;
                  }
                  else
                  {
                     validationMessage = strongWarnMessage;
                  }
               }

               // Concatenate any Warning messages in the collection
               string warnMessage = WarningMessages();
               if (!String.IsNullOrEmpty(warnMessage))
               {
                  if (!String.IsNullOrEmpty(validationMessage))
                  {
                     validationMessage = validationMessage + "\n" + warnMessage;
                  }
                  else
                  {
                     validationMessage = warnMessage;
                  }
               }
            }
            else
            {
               // Only the first message in the collection
               if (this.invalidElementCollection.Count > 0)
               {
                  IInvalidElement invalidElement = (IInvalidElement)this.invalidElementCollection[0];
                  validationMessage = invalidElement.ValidationMessage;
               }
            }

            return validationMessage;
         }
      }

      public bool PreventWarningDialog
      {
         get
         {
            return preventWarningDialog;
         }
         set
         {
            preventWarningDialog = value;
         }
      }

      #region IEnumerable Members

      /// <summary>
      /// Enumerates the underlying ArrayList directly, so adding elements during a foreach over the
      /// collection throws InvalidOperationException.
      /// </summary>
      public IEnumerator GetEnumerator()
      {
         return this.invalidElementCollection.GetEnumerator();
      }

      #endregion

      /// <summary>
      /// Treats every status other than Warning and StrongWarning as an error, not just Invalid;
      /// elements with null or empty messages are skipped, so they add no blank lines.
      /// </summary>
      private string ErrorMessages()
      {
         string consolidatedMessage = string.Empty;
         IInvalidElement currentInvalidElement = null;

         foreach (object o in this.invalidElementCollection)
         {
            currentInvalidElement = (IInvalidElement)o;
            if (currentInvalidElement.ValidityStatus != ValidStatus.Warning &&
               currentInvalidElement.ValidityStatus != ValidStatus.StrongWarning &&
               currentInvalidElement.ValidationMessage != null &&
               currentInvalidElement.ValidationMessage.Length > 0)
            {

               // The first accepted message starts the string, so the result never begins with a
               // newline.
               if (consolidatedMessage == null || consolidatedMessage.Length == 0)
               {
                  consolidatedMessage = currentInvalidElement.ValidationMessage;
               }
               else
               {
                  consolidatedMessage = consolidatedMessage + '\n' + currentInvalidElement.ValidationMessage;
               }
            }
         }
         return consolidatedMessage;
      }

      /// <summary>
      /// Same joining rule as the error group, restricted to StrongWarning elements with non-empty
      /// messages.
      /// </summary>
      private string StrongWarningMessages()
      {
         string warningMessage = string.Empty;
         IInvalidElement currentInvalidElement = null;

         foreach (object o in this.invalidElementCollection)
         {
            currentInvalidElement = (IInvalidElement)o;
            if (currentInvalidElement.ValidityStatus == ValidStatus.StrongWarning &&
               !string.IsNullOrEmpty(currentInvalidElement.ValidationMessage))
            {

               if (string.IsNullOrEmpty(warningMessage))
               {
                  warningMessage = currentInvalidElement.ValidationMessage;
               }
               else
               {
                  warningMessage = warningMessage + '\n' + currentInvalidElement.ValidationMessage;
               }
            }
         }
         return warningMessage;
      }

      /// <summary>
      /// Collects only Warning elements; StrongWarning elements are never counted here, so each
      /// element with a message lands in exactly one of the three groups.
      /// </summary>
      private string WarningMessages()
      {
         string warningMessage = string.Empty;
         IInvalidElement currentInvalidElement = null;

         foreach (object o in this.invalidElementCollection)
         {
            currentInvalidElement = (IInvalidElement)o;
            if (currentInvalidElement.ValidityStatus == ValidStatus.Warning
               && currentInvalidElement.ValidationMessage != null && currentInvalidElement.ValidationMessage.Length > 0)
            {

               if (warningMessage == null || warningMessage.Length == 0)
               {
                  warningMessage = currentInvalidElement.ValidationMessage;
               }
               else
               {
                  warningMessage = warningMessage + '\n' + currentInvalidElement.ValidationMessage;
               }
            }
         }
         return warningMessage;
      }
   }
}
