namespace MELTAZA.ELNOREN.Forms {

  /// <summary>
  /// The sections of the system information (SystemInfoForm), one an entry of its selection list.
  /// </summary>
  internal enum SystemSelection {
    SystemInformation,
    OperationSystem,
    Database,
    AssemblyInfo,
    ApplicationInfo,
    JobTpyeInfo
  }
}
