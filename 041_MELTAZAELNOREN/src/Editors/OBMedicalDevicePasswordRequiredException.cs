/*
 * Exception raised when a protected editor is opened without both a stored username and a
 * password; it keeps the editor ID.
 */
using System;

namespace MELTAZA.ELNOREN.Editors
{
	public class OBMedicalDevicePasswordRequiredException : Exception
	{
		private string editorID;
		public OBMedicalDevicePasswordRequiredException(string editorID):base() {
		  this.editorID = editorID;
		}
		public override string ToString() {
		  return "Password is required.";
		}
		
	  public string EditorID {
	    get { return editorID; }
	  }
	}
}
