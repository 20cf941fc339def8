/*
 * Describes a device by ID, class, serial number, vendor, programmer and hardware and software
 * versions, and tests another description against it field by field.
 * DeviceInformationCompareMethod is a set of flags choosing which fields CompareTo checks and how
 * versions must relate. The type serializes itself under fixed keys and clones by memberwise copy.
 * DeviceInformationSerializationBinder resolves serialized type names against the assembly that
 * holds the binder.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace MELTAZA.PETS.OBDeviceRemoting
{
    [Serializable()]
    public class DeviceInformation : IComparable<DeviceInformation>, ISerializable,ICloneable
    {
        /// <summary>
        /// Its zero value sets no flag, so CompareTo then accepts any other description.
        /// </summary>
        private DeviceInformationCompareMethod DeviceInformationCompareMethod_;
        public DeviceInformationCompareMethod DeviceInformationCompareMethod 
        {
            get { return DeviceInformationCompareMethod_; }
            set { DeviceInformationCompareMethod_ = value; }
        }


        public DeviceInformation()
        { }

        private string DeviceID_ = "Unknown";
        public string DeviceID
        {
            get { return DeviceID_; }
            set { DeviceID_ = value; }
        }

        private string DeviceClassID_ = "Unknown";
        public string DeviceClassID
        {
            get { return DeviceClassID_; }
            set { DeviceClassID_ = value; }
        }

        private string SerialNumber_ = "Unknown";
        public string SerialNumber
        {
            get { return SerialNumber_; }
            set { SerialNumber_ = value; }
        }



        private string VendorID_ = "Unknown";
        public string VendorID
        {
            get { return VendorID_; }
            set { VendorID_ = value; }
        }

        private string Programmer_ = "Unknown";
        public string Programmer
        {
            get { return Programmer_; }
            set { Programmer_ = value; }
        }

        private Version HardwareVersion_ = new Version();
        public Version HardwareVersion
        {
            get { return HardwareVersion_; }
            set { HardwareVersion_ = value; }
        }

        private Version SoftwareVersion_ = new Version();
        public Version SoftwareVersion
        {
            get { return SoftwareVersion_; }
            set { SoftwareVersion_ = value; }
        }


        /// <summary>
        /// Returns 0 when every selected check passes and 1 otherwise, never a negative value. It
        /// therefore tells a match from a mismatch but cannot order a list. The flags of this
        /// instance, not of other, choose the checks, and other must not be null. The version flags
        /// test other against this: with SoftwareVersionLess and this.SoftwareVersion 2.0, a device
        /// reporting 1.5 passes and one reporting 2.0 fails. Setting both Less and Greater for the
        /// same version can never pass.
        /// </summary>
        public int CompareTo(DeviceInformation other)
        {
            bool bRes=true;

            if ( (( DeviceInformationCompareMethod_ & DeviceInformationCompareMethod.DeviceID) > 0) && (other.DeviceID != DeviceID)) bRes = false;
            if ( ((DeviceInformationCompareMethod_ & DeviceInformationCompareMethod.SerialNumber) > 0) && (other.SerialNumber != SerialNumber)) bRes = false;
            if ( ((DeviceInformationCompareMethod_ & DeviceInformationCompareMethod.DeviceClassID) > 0) && (other.DeviceClassID != DeviceClassID)) bRes = false;
            if ( ((DeviceInformationCompareMethod_ & DeviceInformationCompareMethod.VendorID) > 0) && (other.VendorID != VendorID)) bRes = false;
            if ( ((DeviceInformationCompareMethod_ & DeviceInformationCompareMethod.SoftwareVersionLess) > 0) &&  (!(other.SoftwareVersion < this.SoftwareVersion))) bRes=false;
            if ( ((DeviceInformationCompareMethod_ & DeviceInformationCompareMethod.SoftwareVersionEqual) > 0) && (other.SoftwareVersion != this.SoftwareVersion)) bRes=false;
            if ( ((DeviceInformationCompareMethod_ & DeviceInformationCompareMethod.SoftwareVersionGreater) > 0) && (!(other.SoftwareVersion > this.SoftwareVersion))) bRes=false;
            if ( ((DeviceInformationCompareMethod_ & DeviceInformationCompareMethod.HardwareVersionLess) > 0) && ( !(other.HardwareVersion < this.HardwareVersion))) bRes = false;
            if ( ((DeviceInformationCompareMethod_ & DeviceInformationCompareMethod.HardwareVersionEqual) > 0) && (other.HardwareVersion != this.HardwareVersion)) bRes = false;
            if ( ((DeviceInformationCompareMethod_ & DeviceInformationCompareMethod.HardwareVersionGreater) > 0) && ( !(other.HardwareVersion > this.HardwareVersion))) bRes = false;

            if (bRes == false) return 1;
            return 0;
        }
        #region ISerializable Members

        /// <summary>
        /// Writes a format version of 1.0 alongside every field. The constructor reads the same
        /// keys and needs all of them, because SerializationInfo throws on a missing key.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            double Version = 1.0d;
            info.AddValue("Version", Version);

            info.AddValue("DeviceInformationCompareMethod", DeviceInformationCompareMethod_);
            info.AddValue("DeviceID", DeviceID_);
            info.AddValue("DeviceClassID", DeviceClassID_);
            info.AddValue("SerialNumber", SerialNumber_);
            info.AddValue("VendorID", VendorID_);
            info.AddValue("Programmer", Programmer_);
            info.AddValue("HardwareVersion", HardwareVersion_);
            info.AddValue("SoftwareVersion", SoftwareVersion_);
        }

        public DeviceInformation(SerializationInfo info, StreamingContext context )
        {
            // The format version is read, but nothing here depends on it.
            double Version = info.GetDouble("Version");
            // The property still holds its default here; GetType only supplies the enum type
            // GetValue asks for. The Version fields are likewise non-null from their initializers,
            // so HardwareVersion.GetType() works before they are replaced.
            DeviceInformationCompareMethod = (DeviceInformationCompareMethod)info.GetValue("DeviceInformationCompareMethod", DeviceInformationCompareMethod.GetType());
            DeviceID_=info.GetString("DeviceID");
            DeviceClassID_=info.GetString("DeviceClassID");
            SerialNumber_=info.GetString("SerialNumber");
            VendorID_ = info.GetString("VendorID");
            Programmer_ = info.GetString("Programmer");
            HardwareVersion_ = (Version)info.GetValue("HardwareVersion", HardwareVersion.GetType());
            SoftwareVersion_ = (Version)info.GetValue("SoftwareVersion", SoftwareVersion.GetType());
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // Strings and Version objects are immutable, so a shallow copy is a full copy
            DeviceInformation copy = (DeviceInformation)this.MemberwiseClone();

            return copy;

        }
        #endregion
    }

    public class DeviceInformationSerializationBinder:System.Runtime.Serialization.SerializationBinder
    {
        /// <summary>
        /// Ignores the assembly name recorded in the stream and looks the type name up in the
        /// assembly containing this binder, so types bind by name alone. Type.GetType returns null
        /// when no such type exists there.
        /// </summary>
        public override  Type  BindToType(string assemblyName,string typeName)
        {
            Type typeToDeserialize = null;


            string exeAssembly = System.Reflection.Assembly.GetAssembly(this.GetType()).FullName;
            string appName = typeName;

            string target = string.Format("{0}, {1}", appName, exeAssembly);

            typeToDeserialize = Type.GetType(target);

            return typeToDeserialize;
        }
    }
}
