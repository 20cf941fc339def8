/*
 * Decides whether a text passes a filter made of comma-separated tokens, and carries that filter
 * through .NET serialization. Match splits the filter and trims each token, then tests each token
 * case-insensitively against the source. It combines the results by MatchMethod and inverts them
 * when MatchMode is Exclusive. GetObjectData and the serialization constructor write and read the
 * same keys.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace MELTAZA.PETS.OBDeviceRemoting
{
    [Serializable()]
    public class BusFilterItem : ISerializable,ICloneable
    {
        private MatchMode MatchMode_;
        private MatchMethod MatchMethod_;
        /// <summary>
        /// Name is not serialized, so after a round trip it is back to "BusFilterItem".
        /// </summary>
        private string Name_ = "BusFilterItem";

        private string Filter_ = "";
        public string Filter
        {
            get { return Filter_; }
            set { Filter_ = value; }
        }

        private int WaitTime_ = 7000;
        public int WaitTime
        {
            set {
                if (value <= 0) throw new Exception("Wert muss größer als 0 sein!");
                WaitTime_ = value; }
            get { return WaitTime_; }
        }

        public MatchMode MatchMode
        {
            set { MatchMode_ = value; }
            get { return MatchMode_; }
        }

        public MatchMethod MatchMethod
        {
            set { MatchMethod_ = value; }
            get { return MatchMethod_; }
        }



        public string Name
        {
            set { Name_ = value; }
            get { return Name_; }
        }



        /// <summary>
        /// Example: Filter "ECU, abs" gives the tokens "ECU" and "abs". The source "ABS-ECU ok"
        /// contains both once lowercased, so the result is true. With And, the source "ECU ok"
        /// fails on "abs" and stops at false. With any other MatchMethod one hit is enough, since a
        /// miss never clears bRes. An empty token, as from an empty Filter or a trailing comma, is
        /// contained in every string and so always matches. Only spaces are trimmed, not tabs.
        /// </summary>
        public virtual bool Match(string source)
        {
            string[] tokens = this.Filter.Split(',');
            if (tokens.Length == 0) tokens = new string[] { this.Filter };
            
            for (int i = 0; i < tokens.Length; i++)
            {
                tokens[i] = tokens[i].TrimStart(' ');
                tokens[i] = tokens[i].TrimEnd(' ');
            }

            bool bRes = false;
            for (int i = 0; i < tokens.Length; i++)
            {
                if (source.ToLower().Contains(tokens[i].ToLower()) || (tokens[i] == "*"))
                {
                    bRes = true;
                }
                else
                {
                    if (MatchMethod_ == MatchMethod.And)
                    {
                        bRes = false;
                        break;
                    }
                }
            }

            // Exclusive turns the filter into a block list: a source that would match is rejected.
            if (this.MatchMode == MatchMode.Exclusive) bRes = !bRes;
            return bRes;
        }



        public BusFilterItem()
            : base()
        { }


        /// <summary>
        /// The WaitTime property setter runs here, so a stored value of zero or less throws. The
        /// empty catch swallows that, and WaitTime, MatchMode and MatchMethod keep their defaults.
        /// A missing key has the same effect on every field read after it.
        /// </summary>
        public BusFilterItem(SerializationInfo info, StreamingContext context)
        {
            try
            {
                double Version = info.GetDouble("version");
                Filter = info.GetString("Filter");
                WaitTime = info.GetInt32("WaitTime");
                // GetType on the field's default value yields the enum type that GetValue needs.
                MatchMode_ = (MatchMode)info.GetValue("MatchMode", MatchMode_.GetType());
                MatchMethod_ = (MatchMethod)info.GetValue("MatchMethod", MatchMethod_.GetType());
            }
            catch { }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            double Version = 1.0d;
            info.AddValue("version", Version);
            info.AddValue("Filter", Filter);
            info.AddValue("WaitTime", WaitTime);
            info.AddValue("MatchMode", MatchMode_);
            info.AddValue("MatchMethod", MatchMethod_);
        }





        #region ICloneable Members

        public object Clone()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
