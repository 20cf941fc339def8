/*
 * Describes a property to look up. It holds the property's name, version and timestamp, the
 * package's name, version, timestamp and group, and two scope flags. The parameterless constructor
 * sets every string to "" and every timestamp to DateTime.MinValue, which matches the "no version"
 * defaults PropertyPackage uses. ToString joins all of these fields into one line.
 */
using System;

namespace MELTAZA.ELNOREN.Data
{
    /// <summary>
    /// Summary description for PropertyDescriptor.
    /// </summary>
    public class PropertyDescriptor
    {
        private string propertyName;
        private string propertyVersion;
        private DateTime propertyTimestamp;

        private string packageName;
        private string packageVersion;
        private DateTime packageTimestamp;
        private string packageGroupName;
        private bool currentPatientOnly;
        private bool currentJobTypeOnly;

        public PropertyDescriptor()
        {
            propertyName = "";
            propertyVersion = "";
            propertyTimestamp = DateTime.MinValue;
            packageName = "";
            packageVersion = "";
            packageTimestamp = DateTime.MinValue;
            packageGroupName = "";
            // The scope flags differ by default: CurrentPatientOnly starts true and
            // CurrentJobTypeOnly starts false.
            currentPatientOnly = true;
            currentJobTypeOnly = false;
        }

        /// <summary>
        /// Runs the parameterless constructor first so every other field gets its default, then
        /// sets only the name.
        /// </summary>
        public PropertyDescriptor (string propertyName)
            : this()
        {
            this.propertyName = propertyName;
        }

        //Properties
        public string PropertyName
        {
            get { return propertyName; }
            set { propertyName = value; }
        }

        public string PropertyVersion
        {
            get { return propertyVersion; }
            set { propertyVersion = value; }
        }

        public DateTime PropertyTimestamp
        {
            get { return propertyTimestamp; }
            set { propertyTimestamp = value; }
        }

        public string PackageName
        {
            get { return packageName; }
            set { packageName = value; }
        }

        public string PackageVersion
        {
            get { return packageVersion; }
            set { packageVersion = value; }
        }

        public DateTime PackageTimestamp
        {
            get { return packageTimestamp; }
            set { packageTimestamp = value; }
        }

        public string PackageGroupName
        {
            get { return packageGroupName; }
            set { packageGroupName = value; }
        }

        public bool CurrentPatientOnly
        {
            get { return currentPatientOnly; }
            set { currentPatientOnly = value; }
        }

        public bool CurrentJobTypeOnly
        {
            get { return currentJobTypeOnly; }
            set { currentJobTypeOnly = value; }
        }

        public override string ToString ()
        {
            // The timestamps use DateTime.ToString with the current culture, so the text varies by
            // locale. With name "Sph" and all defaults, the result is "Sph::" + MinValue + " - ::"
            // + MinValue + ":" + " CurrentPatientOnly:True CurrentJobTypeOnly:False".
            return PropertyName + ":"
                + propertyVersion + ":"
                + propertyTimestamp.ToString() + " - "
                + packageName + ":" + packageVersion + ":"
                + packageTimestamp.ToString() + ":" + packageGroupName
                + " CurrentPatientOnly:" + currentPatientOnly.ToString()
                + " CurrentJobTypeOnly:" + currentJobTypeOnly.ToString();
        }
    }
}
