using System;
using System.Runtime.InteropServices;

#if AUTOVERSION
[assembly: System.Reflection.AssemblyVersion("1.8.*")]
#endif

namespace MELTAZA.ELNOREN.Tools
{
    public interface IApplicationSettings
    {
        #region functions for checking the successfull reading af the configuration, machine based or user based
        
        /// <summary>
        /// Check whether therre are valid settings in the machine based configuration file
        /// </summary>
        /// <returns>
        /// true if there are valid settings, false if there aren't any valid settings
        /// </returns>
        Boolean ConfigFileExistAllUser();

        /// <summary>
        /// Check whether therre are valid settings in the user based configuration file
        /// </summary>
        /// <returns>
        /// true if there are valid settings, false if there aren't any valid settings
        /// </returns>
        Boolean ConfigFileExistcurrentUser();


        #endregion functions for checking the successfull reading af the configuration, machine based or user based

        #region functions maintaing variables for machine based settings
        
        string GetMachineSetting(string setting);

        String GetMachineSetting(String setting, String defaultValue);

        Boolean getMachineSettingBoolean(String setting, Boolean defaultValue);

        Double getMachineSettingDouble(String setting, Double defaultValue);

        Single getMachineSettingFloat(String setting, Single defaultValue);

        int getMachineSettingInt(String setting, int defaultValue);

        long getMachineSettingLong(String setting, long defaultValue);

        Boolean SetMachineSetting(String setting, Boolean newValue);

        Boolean SetMachineSetting(String setting, Double newValue);

        Boolean SetMachineSetting(String setting, int newValue);

        Boolean SetMachineSetting(String setting, long newValue);

        Boolean SetMachineSetting(String setting, Single newValue);

        Boolean SetMachineSetting(String setting, String newValue);

        Boolean SetMachineSetting(String setting, String newValue, Boolean writeSettingImmediately);

        #endregion

        #region functions maintaing variables for user based settings
        
        String GetUserSetting(String setting);

        String GetUserSetting(String setting, String defaultValue);

        Boolean GetUserSettingBool(String setting, Boolean defaultValue);

        Double GetUserSettingDouble(String setting, Double defaultValue);

        Single GetUserSettingFloat(String setting, Single defaultValue);

        Guid GetUserSettingGUID(String setting, Guid defaultValue);

        int GetUserSettingInt(String setting, int defaultValue);

        long GetUserSettingLong(String setting, long defaultValue);

        Boolean SetUserSetting(String setting, Boolean newValue);

        Boolean SetUserSetting(String setting, Double newValue);

        Boolean SetUserSetting(String setting, int newValue);

        Boolean SetUserSetting(String setting, long newValue);

        Boolean SetUserSetting(String setting, Single newValue);

        Boolean SetUserSetting(String setting, String newValue);

        Boolean SetUserSetting(String setting, String newValue, Boolean writeSettingImmediately);
        #endregion

        String PathAllUsers
        {
            get;
        }
        String PathCurrentUser
        {
            get;
        }
        /// <summary>
        /// Reds settings from machine bases and from user bases into the 
        /// dictionaries for machine based and user bases configuration
        /// </summary>
        void ReadSettings();
        
        /// <summary>
        /// Is writing the dictionaries into the xml files depending on the current user role
        /// </summary>
        void WriteSettings();
    }
}
