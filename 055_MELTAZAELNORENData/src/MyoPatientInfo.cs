using System;
using System.Collections;
using System.Data;
using System.Text;

using MELTAZA.ELNOREN.Tools;

namespace MELTAZA.ELNOREN.Data
{
    /// <summary>
    /// Handles the decoding of myo specific patient information
    /// </summary>
    public class MyoPatientInfo
    {
        /// <summary>
        /// Fixed-width record read strictly in sequence by DecodePatientInfo; a null or empty block
        /// is never decoded.
        /// </summary>
        private byte[] patinfoTag;
        private string telephone;
        private string fax;
        private string profession;
        private DateTime amputationDate;
        private string insuranceNumber;
        private string insurance;
        private string note;
        private uint amputationType;
        private uint first;
        private string title;
        private string mobilePhone;
        private string email;
        private byte gender;

        /// <summary>
        /// Constructor of MyoPatientInfo
        /// </summary>
        /// <param name="patient"></param>
        public MyoPatientInfo(DataRow patient)
        {
            telephone = string.Empty;
            fax = string.Empty;
            profession = string.Empty;
            // Kept when the info block is missing or too short to reach the date field.
            amputationDate = DBUtilities.MinDate;
            insuranceNumber = string.Empty;
            insurance = string.Empty;
            note = string.Empty;
            title = string.Empty;
            mobilePhone = string.Empty;
            email = string.Empty;
            if (patient != null)
            {
                // The first name part is taken as the last name and the rest as first names.
                // "Last, First Second" gives last "Last" and first "First Second".
                firstName = GetFirstName(patient["Name"]);
                lastName = GetLastName(patient["Name"]);
                patinfoTag = DBUtilities.ConvertToByteArray(patient["Info"]);

                // A null or empty block leaves every decoded field at its default.
                if (patinfoTag != null && patinfoTag.Length > 0)
                {
                    DecodePatientInfo();
                }
            }
        }

        /// <summary>
        /// Property FirstName
        /// </summary>
        public string FirstName
        {
            get
            {
                return firstName;
            }
        }

        /// <summary>
        /// Property LastName
        /// </summary>
        public string LastName
        {
            get
            {
                return lastName;
            }
        }

        /// <summary>
        /// Property Telephone
        /// </summary>
        public string Telephone
        {
            get
            {
                return telephone;
            }
        }

        /// <summary>
        /// Property Fax
        /// </summary>
        public string Fax
        {
            get
            {
                return fax;
            }
        }

        /// <summary>
        /// Property Profession
        /// </summary>
        public string Profession
        {
            get
            {
                return profession;
            }
        }

        /// <summary>
        /// Property AmputationDate
        /// </summary>
        public DateTime AmputationDate
        {
            get
            {
                return amputationDate;
            }
        }

        /// <summary>
        /// Property InsuranceNumber
        /// </summary>
        public string InsuranceNumber
        {
            get
            {
                return insuranceNumber;
            }
        }

        /// <summary>
        /// Property Insurance
        /// </summary>
        public string Insurance
        {
            get
            {
                return insurance;
            }
        }

        /// <summary>
        /// Property Note
        /// </summary>
        public string Note
        {
            get
            {
                return note;
            }
        }

        /// <summary>
        /// Property AmputationType
        /// </summary>
        public uint AmputationType
        {
            get
            {
                return amputationType;
            }
        }

        /// <summary>
        /// Property First
        /// </summary>
        public uint First
        {
            get
            {
                return first;
            }
        }

        /// <summary>
        /// Property Title
        /// </summary>
        public string Title
        {
            get
            {
                return title;
            }
        }

        /// <summary>
        /// Property MobilePhone
        /// </summary>
        public string MobilePhone
        {
            get
            {
                return mobilePhone;
            }
        }

        /// <summary>
        /// Property Email
        /// </summary>
        public string Email
        {
            get
            {
                return email;
            }
        }

        /// <summary>
        /// Property Gender
        /// </summary>
        public byte Gender
        {
            get
            {
                return gender;
            }
        }

        /// <summary>
        /// Get the last name from myo patient info data
        /// </summary>
        /// <param name="objName">  name object </param>
        /// <returns>               name </returns>
        private static string GetLastName(object objName)
        {
            string lName = string.Empty;
            ArrayList nameList = Names(objName);
            if (nameList.Count > 0)
            {
                lName = (string)nameList[0];
            }
            return lName;
        }

        /// <summary>
        /// Get the first name from myo patient info data
        /// </summary>
        /// <param name="objName">  name object </param>
        /// <returns>               name </returns>
        private static string GetFirstName(object objName)
        {
            string fName = string.Empty;
            ArrayList nameList = Names(objName);

            if (nameList.Count > 1)
            {
                for (int j = 1; j < nameList.Count; j++)
                {
                    // Parts are joined with single spaces and the trailing space is trimmed, so
                    // any original spacing is lost.
                    fName = fName + (string)nameList[j] + " ";
                }
            }
            return fName.Trim();
        }

        /// <summary>
        /// Split a name into its parts (separated by " " or ",")
        /// </summary>
        /// <param name="objName"></param>
        /// <returns></returns>
        private static ArrayList Names(object objName)
        {
            ArrayList nameList = new ArrayList();

            string name = DBUtilities.ConvertToString(objName);
            string fullName = name.Trim();
            char[] delimiters = { ' ', ',' };

            if (fullName.Length > 0)
            {
                // A comma followed by a space yields an empty token, which the length check below
                // drops.
                string[] tokens = fullName.Split(delimiters);
                if (tokens.Length > 0)
                {
                    foreach (string token in tokens)
                    {
                        string n = token.Trim();
                        n = n.Replace(",", string.Empty);
                        if (n.Length > 0)
                        {
                            nameList.Add(n.Trim());
                        }
                    }
                }
            }
            return nameList;
        }

        /// <summary>
        /// Running read offset into patinfoTag. It starts at 0 and only ever grows, so the block
        /// can be decoded only once per instance.
        /// </summary>
        private int index;
        private string firstName;
        private string lastName;

        /// <summary>
        /// Extracts specific data from the patient info data
        /// </summary>
        private void DecodePatientInfo()
        {
            // Order and widths define the layout. Telephone is at 0, note at 156, amputation type
            // at 412, email at 472 and gender at 553, for 554 bytes in total. Changing one width
            // shifts every later field.
            telephone = GetStringField(21);
            fax = GetStringField(21);
            profession = GetStringField(41);
            amputationDate = DBUtilities.ConvertToDateTimeSQL(GetStringField(11));
            insuranceNumber = GetStringField(31);
            insurance = GetStringField(31);
            note = GetStringField(256);
            amputationType = GetUIntField(4);
            first = GetUIntField(4);
            title = GetStringField(31);
            mobilePhone = GetStringField(21);
            email = GetStringField(81);
            gender = GetByteField(1);
        }

        /// <summary>
        /// Extracts the n-th string from the patient info data
        /// </summary>
        /// <param name="count"> number of data </param>
        /// <returns>            string from patient info data </returns>
        private string GetStringField(int count)
        {
            string ret = string.Empty;
            string s = string.Empty;

            // A field that does not fit is returned empty, but the offset still advances. Once one
            // field overruns, all later fields also come back empty or zero.
            if (index + count <= patinfoTag.Length)
            {
                // ASCII decoding turns any byte above 127 into '?'.
                s = System.Text.Encoding.ASCII.GetString(patinfoTag, index, count);
                // Removes every NUL, including embedded ones, so "12\0\034" becomes "1234", not
                // "12".
                ret = s.Replace("\0", string.Empty);
            }
            index += count;
            return ret;
        }

        /// <summary>
        /// Extracts the n-th byte from the patient info data
        /// </summary>
        /// <param name="count">  number of data </param>
        /// <returns>             byte from patient info data </returns>
        private byte GetByteField(int count)
        {
            byte ret = 0;
            if (index + count <= patinfoTag.Length)
            {
                // Only the first byte is read; count just sets the bounds check and the advance.
                ret = patinfoTag[index];
            }
            index += count;
            return ret;
        }

        /// <summary>
        /// Extracts the n-th unsigned int from the patient info data
        /// </summary>
        /// <param name="count">    number of data </param>
        /// <returns>               unsigned int from patient info data </returns>
        private uint GetUIntField(int count)
        {
            uint ret = 0;
            if (index + count <= patinfoTag.Length)
            {
                // BitConverter uses machine byte order, which is little-endian on the Windows
                // platforms this runs on. It reads 4 bytes whatever count is.
                ret = BitConverter.ToUInt32(patinfoTag, index);
            }
            index += count;
            return ret;
        }
    }
}
