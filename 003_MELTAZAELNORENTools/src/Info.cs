using System;
using System.IO;
using System.Collections;

namespace MELTAZA.ELNOREN.Tools{
	/// <summary>
	/// Info helps to extract informations from given Applications (Assemblies). 
	/// </summary>
	public class Info{
		public Info(){}
		
		/// <summary>
		/// shows all informations to assemblies beginning on a start directory.
		/// </summary>
		/// <param name="startDir">start directory</param>
		/// <returns>Informations</returns>
		public string GetInfo(string startDir){

			ArrayList _dlls = new ArrayList();

			GetAllAssemblies(startDir, _dlls);
      return GetAssemblyInfo(_dlls);
		}
    /// <summary>
    /// shows all informations to given assemblies in a list.
    /// </summary>
    /// <param name="dlls">Assemblies to inspect</param>
    /// <returns>Informations</returns>
    public string GetInfo(ArrayList dlls) {
      return GetAssemblyInfo(dlls);
    }

    /// <summary>
    /// extracts all *.dll and *.exe from a startpoint and all his subdirectories.
    /// </summary>
    /// <param name="startDir">the startpoint</param>
    /// <param name="dlls">list the found assemblies are added to.</param>
    private void GetAllAssemblies(string startDir, ArrayList dlls) {
      // first all *.dll
      string[] _files = Directory.GetFiles(startDir, "*.dll");
      foreach (string _file in _files) {
        dlls.Add(_file);
      }
      //then all *.exe
      _files = Directory.GetFiles(startDir, "*.exe");
      foreach (string _file in _files) {
        dlls.Add(_file);
      }

      // then we call the subdirectories
      string[] _subDirs =Directory.GetDirectories(startDir);
      foreach (string _subdir in _subDirs) {
        GetAllAssemblies(_subdir, dlls);
      }
    }

    /// <summary>
    /// extracts informations from a list of assemblies
    /// </summary>
    /// <param name="dlls">Assemblies to inspect</param>
    /// <returns>Informations</returns>
    private string GetAssemblyInfo(ArrayList dlls) {
      string _strRet = string.Empty;
      AppDomainSetup _ads = new AppDomainSetup();

			// The temporary domain uses this domain's base directory so it can resolve the helper
			// assembly.
			_ads.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
      System.Security.Policy.Evidence _ev = AppDomain.CurrentDomain.Evidence;
      System.Security.Policy.Evidence _evidence =
        new System.Security.Policy.Evidence(_ev);
      AppDomain _domain = AppDomain.CreateDomain("TempDomain",
        _evidence, _ads);

      try {
        
        // The helper is created from the assembly named AssemblyInfo inside the temporary domain,
        // so files loaded through it stay out of this domain.
        System.Runtime.Remoting.ObjectHandle _handle = _domain.CreateInstance("AssemblyInfo", "MELTAZA.ELNOREN.Tools.Helper");
        Helper _helper = (Helper)_handle.Unwrap();

        if ( dlls.Count > 0 ) {
          foreach (string dll in dlls) {
            try {
              // Each entry is path, '|', identity, then '#'; a file that throws is left out of the
              // result.
              _strRet +=  dll + "|" + _helper.InfoAssembly(dll) +"#";
            } catch(Exception ex) {
              string _debug = ex.Message;
            }
          }
        
        }
        
      }catch(Exception ex) {
        string _exDebug = ex.Message;
      }finally{
      // Unloading the domain releases every assembly loaded during the scan, even when creating
      // the helper failed.
      AppDomain.Unload( _domain );
      } 
      // If the helper cannot be created, an empty string is returned.
      return _strRet;
    }

    private void domTemp_DomainUnload(object sender, EventArgs e) {

    }
}

}
