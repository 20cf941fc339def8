using System;
using System.Reflection;
using System.IO;

namespace MELTAZA.ELNOREN.Tools{

/// <summary>
/// Helper helps to extract informations to a given assembly.
/// </summary>
	public sealed class Helper:MarshalByRefObject{
    /// <summary>
    /// Derives from MarshalByRefObject so callers in another domain get a proxy and the assembly
    /// loads stay in the helper's domain.
    /// </summary>
    public Helper(){}

    /// <summary>
    /// get informations about an assembly
    /// </summary>
    /// <param name="fileName">path to assembly</param>
    /// <returns>the full name of the assembly, or the file name if it could not be loaded</returns>
    public string InfoAssembly(string fileName) {
       
      string _info = string.Empty;
      Assembly _assembly = null;

      try{
          // A failed load is only written to the console; the file name is returned instead.
          _assembly = Assembly.LoadFrom(fileName);
        }catch(Exception ex){
          Console.WriteLine (ex.Message);
        }

      if (_assembly == null) {
        // An empty path yields an empty string rather than a name.
        if (fileName.Length > 0) {
          _info = Path.GetFileName(fileName);
        }
      }else{
        _info =  _assembly.FullName;
      }
      return _info;
    }

}

}
