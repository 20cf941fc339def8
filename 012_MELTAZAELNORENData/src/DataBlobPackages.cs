/*
 * Identifies where a value belongs. IPackage exposes a group, a name, a version label and a
 * timestamp. PropertyPackage implements it read-only, and each of its shorter constructors chains
 * to the four-argument one, filling "" for a missing label and DateTime.MinValue for a missing
 * timestamp.
 */
using System;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// Summary description for DataBlobPackages.
	/// </summary>
	public interface IPackage
	{
		string PackageGroupName { get; }
		string PackageName { get; }
		string VersionLabel { get; }
		DateTime Timestamp { get; }
	}

	public class PropertyPackage : IPackage
    {
        private string packageName;
        private string packageGroupName;
        private string versionLabel;
        private DateTime timestamp;

        /// <summary>
        /// A package with no version label and no timestamp.
        /// </summary>
        public PropertyPackage(string packageGroupName, string packageName)
            : this(packageGroupName, packageName, "", DateTime.MinValue)
        {
        }

        /// <summary>
        /// The timestamp defaults to DateTime.MinValue, so this package is versioned by label only.
        /// </summary>
        public PropertyPackage(string packageGroupName, string packageName, string versionLabel)
            : this(packageGroupName, packageName, versionLabel, DateTime.MinValue)
        {
        }

        /// <summary>
        /// The version label defaults to "", so this package is versioned by timestamp only.
        /// </summary>
        public PropertyPackage(string packageGroupName, string packageName, DateTime timestamp)
            : this(packageGroupName, packageName, "", timestamp)
        {

        }

        /// <summary>
        /// Arguments are stored as given, with no checks, so null group or package names pass
        /// through unchanged.
        /// </summary>
        public PropertyPackage( string packageGroupName, string packageName, string versionLabel, DateTime timestamp )
        {
            this.packageGroupName = packageGroupName;
            this.packageName      = packageName;
            this.versionLabel     = versionLabel;
            this.timestamp        = timestamp;
        }

        #region	IDataBlobPackage Members

        public string PackageName
        {
            get{ return packageName; }
        }

        public string PackageGroupName
        {
            get{ return packageGroupName; }
        }

        public string VersionLabel
        {
            get{ return versionLabel; }
        }

        public DateTime Timestamp
        {
            get{ return timestamp; }
        }

        #endregion

        #region	Object Members
        /// <summary>
        /// Only the group and name are used, so group "A", name "B" gives "A:B" whatever the label
        /// or timestamp are. Packages that differ only by version therefore print the same.
        /// </summary>
        public override string ToString() 
        {
            return packageGroupName + ":" + packageName;
        }

        #endregion	Object Members
    }
}
