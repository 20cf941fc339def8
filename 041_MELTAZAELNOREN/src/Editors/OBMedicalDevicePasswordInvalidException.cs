/*
 * Exception raised when a protected editor's username and password check fails; it carries that
 * editor's ID.
 */
using System;

namespace MELTAZA.ELNOREN.Editors
{
  public class OBMedicalDevicePasswordInvalidException : Exception
  {
    private string editorID;
    public OBMedicalDevicePasswordInvalidException(string editorID):base() {
      this.editorID = editorID;
    }
    /// <summary>
    /// Returns a fixed message instead of the exception details.
    /// </summary>
    public override string ToString() {
      return "Username/Password is invalid.";
    }

    public string EditorID {
      get { return editorID; }
    }
  }
}
