namespace MELTAZA.PETS.OBDeviceRemoting.OBCommPort
{
    using System;
    using System.Configuration;

    /// <summary>
    /// Reads the program's setting DeviceLinkStandIn (appSettings of the program's .config file):
    /// the full name of a type of <see cref="IVirtualDataSource"/> that stands in for a device at
    /// the far end of the line. <see cref="SerialPortEnum"/> lists it as one more port and
    /// <see cref="OBCommBusInitializer"/> puts it into that port's channel.
    /// </summary>
    public static class DeviceLinkStandIn
    {
        /// <summary>
        /// Reads a setting of the program's .config file; null when it is not set.
        /// </summary>
        public static string Setting(string key)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(typeof(DeviceLinkStandIn).Assembly.Location);
            KeyValueConfigurationElement setting = config.AppSettings.Settings[key];
            return setting == null || setting.Value.Length == 0 ? null : setting.Value;
        }

        /// <summary>
        /// A new stand-in of the type the setting names, or null when the setting is empty.
        /// </summary>
        public static IVirtualDataSource Create()
        {
            string typeName = Setting("DeviceLinkStandIn");
            return typeName == null ? null : (IVirtualDataSource)Activator.CreateInstance(Type.GetType(typeName, true));
        }
    }
}
