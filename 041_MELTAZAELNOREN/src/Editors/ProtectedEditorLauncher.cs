/*
 * Base for editors that open only after a password check. LaunchEditor decrypts the stored
 * credentials and checks them with the native obdlib.dll. On success it lets the subclass create
 * the editor and records the granted level in the data state. Subclasses supply
 * LaunchAppropriateEditor and the editor ID.
 */
using System.IO;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.ELNOREN.Data;

namespace MELTAZA.ELNOREN.Editors
{
	public abstract class ProtectedEditorLauncher : IEditorLauncher
	{
	  #region IEditorLauncher Members

	  public IEditor LaunchEditor(IDataAccessible datablob)
	  {
	    IEditor launchedEditor = null;
	    Crypto crypto = new Crypto();
	    string levelUname = (string) datablob.GetStateValue("uName", "");
	    string levelPass = (string) datablob.GetStateValue("uPass", "");
	    string strUname = "";
      string strPass = "";
	    if (!string.IsNullOrEmpty(levelUname)) {
	      strUname = crypto.DecryptPwd(levelUname);
	    }
	    if (!string.IsNullOrEmpty(levelPass)) {
	      strPass = crypto.DecryptPwd(levelPass);
	    }
	    // A credential that is missing, or empty after decryption, stops here before the native
	    // library is loaded.
	    if (string.IsNullOrEmpty(strUname) || string.IsNullOrEmpty(strPass))
	    {
			  throw new OBMedicalDevicePasswordRequiredException(ProtectedEditorID);
			}
			
			// Sets the level to -1 first, so a failed or throwing check leaves no earlier level in
			// the state.
			datablob.SetStateValue("uLevel", -1, Category.Technical, ProtectedEditorID);
			
			string fullPath = Path.Combine(Application.StartupPath, "obdlib.dll");

			OBDLibWrap obdlib = new OBDLibWrap(fullPath);
      int uLevel = obdlib.CheckPassword(string.Empty, ProtectedEditorID, strUname, strPass);
      obdlib.Dispose();
      
      // Only levels 0 through 15 count as a valid login; any other return, such as -1, throws the
      // invalid exception.
      if (uLevel >= 0 && uLevel <= 15) {
        launchedEditor = LaunchAppropriateEditor(datablob);
        datablob.SetStateValue("uLevel", uLevel, Category.Technical, ProtectedEditorID);
        datablob.SetStateValue("uName", levelUname, Category.Technical, ProtectedEditorID);
        datablob.SetStateValue("editorID", ProtectedEditorID, Category.Technical, ProtectedEditorID);
      }
      else {
        throw new OBMedicalDevicePasswordInvalidException(ProtectedEditorID);
      }
	  	return launchedEditor;
	  }

    #endregion
    
    protected abstract IEditor LaunchAppropriateEditor(IDataAccessible datablob);
    protected virtual string ProtectedEditorID { 
      get { return ""; }
    }
	}
	
}
