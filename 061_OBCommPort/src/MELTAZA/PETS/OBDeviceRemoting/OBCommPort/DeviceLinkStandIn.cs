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

        private static IVirtualDataSource device;

        /// <summary>
        /// The stand-in of the type the setting names, or null when the setting is empty. It is
        /// created once: like a device, the one stand-in serves the program's run and keeps what
        /// was written to it from one connect to the next.
        /// </summary>
        public static IVirtualDataSource Device()
        {
            string typeName = Setting("DeviceLinkStandIn");
            if (device == null && typeName != null)
            {
                device = (IVirtualDataSource)Activator.CreateInstance(Type.GetType(typeName, true));
            }
            return device;
        }
    }
}
