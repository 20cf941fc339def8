using System;
using System.Data;
using System.Data.SqlTypes;
using System.Globalization;
using System.Text;
using System.Resources;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

namespace MELTAZA.ELNOREN.Tools
{
	/// <summary>
	/// Static helpers for converting and validating database values.
	/// </summary>
	public class DBUtilities
	{
		/// <summary>
		/// egal, wie ein string in einen String und ein Objekt in ein String.
		/// werden konverter verwendet, die im assembly Basistypen hinterlegt sind
		/// </summary>
		/// <param name="o">zu konvertierendes Objekt</param>
		/// <returns>string Wert des Objektes</returns>
		public static string ObjToString(object o)
		{
			return TypeDescriptor.GetConverter( o ).ConvertToString(o);
		}

		/// <summary>
		/// gibt Objekt anhand passenden Konverters zurück
		/// </summary>
		/// <typeparam name="T">Rückgabetyp der Konvertierung</typeparam>
		/// <param name="s">String des Objekts</param>
		/// <returns>zu konvertierendes Objekt</returns>
		public static T StringToObj<T>(string s)
		{
			TypeConverter tConv = TypeDescriptor.GetConverter( typeof(T) );
			return (T)tConv.ConvertFromString(s);
		}

        /// <summary>
        /// DataSet aus XML-Beschreibung created
        /// </summary>
        /// <param name="strData">der XML-Beschreibungsstring</param>
        /// <returns>leeres DataSet mit eingelesenem Tabellen-Schema </returns>
        public static DataSet DsReadXML(string strData)
        {
            DataSet ds = new DataSet("Import");
            ds.Locale = System.Globalization.CultureInfo.InvariantCulture;
            try
            {
                // On malformed XML the exception is swallowed and whatever was read before the
                // failure is returned, so callers get a partly filled or empty "Import" DataSet
                // rather than an error.
                StringReader objReader = new StringReader(strData);
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are refused and no resolver is set, so the input cannot pull in external
                // entities or files.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                ds.ReadXml(XmlReader.Create(objReader, settings), XmlReadMode.ReadSchema);
            }
            catch (Exception)
            {
            }
            return ds;
        }

        /// <summary>
        /// DataSet in XML-Beschreibung serialized
        /// </summary>
        /// <param name="ds">das DataSet</param>
        /// <returns>seriailzed als string</returns>
        public static string DsWriteXml(DataSet ds)
        {
            string strData = string.Empty;

            MemoryStream stream = new MemoryStream();
            XmlTextWriter writer = new XmlTextWriter(stream, null);
            ds.WriteXml(writer, XmlWriteMode.WriteSchema);
            // Rewind before reading, otherwise the read starts at the end of what WriteXml wrote
            // and returns nothing.
            stream.Position = 0;
            byte[] data = new byte[stream.Length];
            stream.Read(data, 0, data.Length);
            strData = System.Text.Encoding.UTF8.GetString(data);
            return strData;
        }

        /// <summary>
        /// Encodes the file name so that it doesn't have any invalid characters
        /// </summary>
        /// <param name="fileName">The file name, namely the client_name for now</param>
        /// <returns>New name in case it was originally invalid, or the same filename if the filename was valid</returns>
        static public string ConvertToFileName(string fileName)
        {
            string retVal = fileName;

            // An empty name is returned as it is; a null name throws on Length.
            if (fileName.Length > 0)
            {
                ASCIIEncoding ascii = new ASCIIEncoding();

                // ASCIIEncoding turns every non-ASCII character into '?', which the loop then
                // replaces with '_', so "Müller" becomes "M_ller"; the check for bytes above 127
                // never fires for the same reason.
                byte[] bytes = ascii.GetBytes(fileName);

                for(int i=0;i<bytes.Length;i++)
                {
                    // Space, double quote, '*', '/', ':', '<', '>', '?', '\' and '|' are replaced
                    // by '_'; other characters, including control characters, pass through
                    // unchanged.
                    if ((bytes[i] > 127) || (bytes[i] < 0) || (bytes[i]==32) || (bytes[i]==34) || (bytes[i]==42) || (bytes[i]==47) || (bytes[i]==58) || (bytes[i]==60) || (bytes[i]==62) || (bytes[i]==63) || (bytes[i]==92) || (bytes[i]==124) )
                    {
                        bytes[i]=95;
                    }
                }
                retVal = ascii.GetString(bytes);
            }
            return retVal;
        }


		/// <summary>
		/// Performs a case-insensitive comparison of two strings
		/// </summary>
		/// <param name="s1">first string</param>
		/// <param name="s2">second string</param>
		/// <returns>True if both were the same, false if not</returns>
		static public bool StrEq(string s1,string s2)
		{
			bool equalStrings = false;

			if(string.Compare(s1,s2,true)==0)
				equalStrings = true;
			return equalStrings;
		}

		/// <summary>
		/// Converts the old job types to the new constants
		/// </summary>
		/// <param name="oldJobTypeObject">Old job type string</param>
		/// <returns>New job type string</returns>
		static public string ConvertJobType(object oldJobTypeObject)
		{
			string retVal = string.Empty;

			string oldJobType = oldJobTypeObject as string;

			if(oldJobType!=null)
			{
				// The mapping is not one-way: "TFSocket" becomes "TF" while "TF" becomes
				// "TFSocket", so calling this twice on the same value swaps it back. Unknown or
				// non-string input yields an empty string.
				if(string.Compare("TFSocket",oldJobType,StringComparison.OrdinalIgnoreCase)==0)
				{
					retVal="TF";
				}
				else if(string.Compare("TTSocket",oldJobType,StringComparison.OrdinalIgnoreCase)==0)
				{
					retVal="TT";
				}
				else if(string.Compare("TFCosmesis",oldJobType,StringComparison.OrdinalIgnoreCase)==0)
				{
					retVal="TF";
				}
				else if(string.Compare("ShapeSystem",oldJobType,StringComparison.OrdinalIgnoreCase)==0)
				{
					retVal=oldJobType;
				}
				else if(string.Compare("TF",oldJobType,StringComparison.OrdinalIgnoreCase)==0)
				{
					retVal="TFSocket";
				}
				else if(string.Compare("TT",oldJobType,StringComparison.OrdinalIgnoreCase)==0)
				{
					retVal="TTSocket";
				}
				else if(string.Compare("TTOGLiner",oldJobType,StringComparison.OrdinalIgnoreCase)==0)
				{
					retVal="TT";
				}
				else if(string.Compare("ZenvaLia",oldJobType,StringComparison.OrdinalIgnoreCase)==0)
				{
					retVal="ZenvaLia";
				}
			}
			return retVal;
		}

		/// <summary>
		/// Static method that converts the enum osComparisonType to SQL operators
		/// </summary>
		/// <param name="whichComparisonType">Operator type, osComparisonType</param>
		/// <returns>String representation of the type</returns>
		static public string getComparisonString(osComparisonType whichComparisonType)
		{
			switch(whichComparisonType)
			{
				case osComparisonType.ctEqualTo:
					return "=";
				case osComparisonType.ctGreaterThan:
					return ">";
				case osComparisonType.ctLessThan:
					return "<";
				case osComparisonType.ctLike:
					// LIKE carries surrounding spaces so it can be glued between a column name and
					// a value; the symbolic operators do not need them.
					return " LIKE ";
				case osComparisonType.ctNotEqualTo:
					return "<>";
				case osComparisonType.ctGreaterThanEqualTo:
					return ">=";
				case osComparisonType.ctLessThanEqualTo:
					return "<=";
				default:
					// Any enum value without a case here, including values added to
					// osComparisonType later, throws instead of producing SQL.
					throw new Exception("Comparison type not supplied for SQL generation");
			}
		}

		/// <summary>
		/// Determines if a column named "colName" exists in supplied datatable
		/// </summary>
		/// <param name="dt">datatable to inspect</param>
		/// <param name="colName">column name to search for</param>
		/// <returns>true of false</returns>
		static public bool DoesColumnExist(DataTable dt ,string colName)
		{
			bool isColumnInTable = false;

			foreach(DataColumn dc in dt.Columns)
			{
				if(string.Compare(dc.ColumnName,colName,true)==0)
				{
					isColumnInTable=true;
					break;
				}
			}
			return isColumnInTable;
		}

		/// <summary>
		/// Checks the supplied object for a null value, and prevent DBNULL imports.
		/// </summary>
		/// <param name="input">Object, assumes DateTime type</param>
		/// <returns>If object = System.DateTime then Object, else Jan 1 1850</returns>
		static public DateTime CheckDateTimeForNullValue(object input)
		{
			//default to somewhere ages ago, pre-100 years ago
			DateTime cutOffDate = new DateTime(1850,1,1);

			//default to Jan 1 1850 - this prevents teh SQL DateTime issue
			DateTime retVal = cutOffDate;

			// Only a boxed DateTime is accepted; strings and other types yield 1 Jan 1850. A null
			// input throws on GetType.
			if(input.GetType().ToString()=="System.DateTime")
			{
				try
				{
					//convert the input object to a DateTime
					//and make sure the date isn't completely bogus
					DateTime tmpDateTime = Convert.ToDateTime(input);
					// Dates on or before 1 Jan 1850 are replaced by that same date, so the result
					// is never earlier than MinDate.
					if(tmpDateTime>cutOffDate)
					{
						//the date is good, so return it
						retVal = tmpDateTime;
					}
				}
				catch(Exception ex)
				{
					//any type of exception means the date is bogus
					string msg = ex.Message;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Checks the supplied object for a DBNull value
		/// </summary>
		/// <param name="input">Object, assumes an integer, hense -1 since a patientid cannot be a minus value</param>
		/// <returns></returns>
		static public int CheckIntForNullValue(object input)
		{
			//value to use as default in the event we need to do so
			//negative so that an error can be told apart from valid data
			int retVal = -1;

			// Only a boxed Int32 is read; short, long, string or DBNull all give -1. A null input
			// throws on GetType.
			if(input.GetType().ToString()=="System.Int32")
			{
				try
				{
					//convert the passed in object parameter to an integer
					retVal=Convert.ToInt32(input);
				}
				catch(Exception ex)
				{
					string msg = ex.Message;
				}
			}
			return retVal;
		}


        /// <summary>
        /// converts the passed object to where it should be Guid.Empty
        /// in case of incorrect value.
        /// </summary>
        /// <param name="stringGuid">object, assumes a string prepresentation only</param>
        /// <returns>valid guid if object was correct, Guid.Empty if object wasn't valid</returns>
        static public Guid ConvertStringToGuid(object stringGuid)
        {
            // preset value to return as empty guid
            Guid inputGuid = Guid.Empty;

            // if we have a string value
            if (stringGuid is string)
            {
                // try to convert it
                try
                {
                    // casting to string for internal membervariable use
                    string tmpGuid = stringGuid.ToString();
                    // if the string is long enough
                    if (tmpGuid.Length >= 32)
                    {
                        // create a new Guid using the given value (which shoudl be a GUID in string representation)
                        inputGuid = new Guid(tmpGuid);
                    }
                }
                catch (Exception ex)
                {
                    string msg = ex.Message;
                }
            }

            // return guidvalue (empty oder really converted)
            return inputGuid;
        }

		/// <summary>
		/// Checks the length of a string to make sure it will not generate an exception once passed into the database
		/// </summary>
		/// <param name="fieldName">name of the field we are checking</param>
		/// <param name="checkString">the string we are checking</param>
		/// <param name="maxLength">the maximum allowable length for the string</param>
		/// <returns></returns>
		static public string CheckStringLength(string fieldName, string checkString, int maxLength)
		{
			string retVal;

			// A null checkString throws on Length rather than with the field message.
			if(checkString.Length>maxLength)
			{
				throw new System.FormatException(fieldName + " is longer than " + maxLength.ToString() + " characters!");
			}
			else
			{
				retVal = checkString;
			}

			return retVal;
		}

		/// <summary>
		/// Checks the input object for a DBNull value, and replaced the %% symbols
		/// inserted by CAD/CAM with an empty string.
		/// </summary>
		/// <param name="inputString">Object, assumes a string</param>
		/// <returns>if object is System.String, it returns it, else if returns nullstring</returns>
		static public string CheckStringForNullValue(object inputString)
		{
			string retVal = string.Empty;

			if(	(inputString != null)&&
				(inputString != DBNull.Value)&&
				(inputString.GetType().ToString()=="System.String")
				)
			{
				string tmpString = inputString.ToString();
				// Only an exact "%%" is cleared; the comparison is culture-sensitive, unlike the
				// ordinal-style checks elsewhere.
				if(tmpString.CompareTo("%%")==0)
					tmpString=string.Empty;
				retVal = tmpString;
			}
			return retVal;
		}

		/// <summary>
		/// Used to get the next highest primary key value from supplied datatable
		/// </summary>
		/// <param name="dt">DataTable to perform the operation on</param>
		/// <returns>The next highest primary key value</returns>
		static public int GetNewPrimaryKeyValue(DataTable dt)
		{
			//Set the initial ID to ZERO
			int rv = 0;

			//Create a sorted copy of the view.
			//NOTE: you CANNOT sort the table in place,
			//because that would mess up the DataRowCollection
			//which maintains the row states.  Sorting the
			//DefaultView does not.
			DataView dv = dt.DefaultView;
			// The first column is taken as the key; sorting the view rather than the table leaves
			// row states untouched. The view keeps this sort after the call.
			dv.Sort = dt.Columns[0].ColumnName;
			//Check to see if there are records in the table.
			if(dv.Count>0)
			{
				//record the last row.
				rv = Convert.ToInt32(dv[dv.Count-1].Row[0]);
				rv++;
			}
			return rv;
		}

		/// <summary>
		/// Used to get the row errors for all DataTable's  in the supplied DataSet
		/// </summary>
		/// <param name="dataset">The DataSet to gather the errors from</param>
		/// <returns>String representation of the table name, and the field errors</returns>
		static public string GetRowErrors(DataSet dataset)
		{
			string errors = string.Empty;
			DataColumn[] errCols;

			//iterate through all DataTables
			foreach(DataTable dt in dataset.Tables)
			{
				//Check to see if the Row has errors
				if(dt.HasErrors)
				{
					//iterate through all columns with errors
					foreach(DataRow dr in dt.Rows)
					{
						if(dr.HasErrors)
						{
							errCols = dr.GetColumnsInError();
								// One line is appended per column in error, but each line repeats
								// the same row text, so a row with two bad columns appears twice.
								for(int x=0;x<errCols.Length;x++)
								{
									// dr[0] is the first column's value, used to name the row in
									// the message.
									errors+="[" + dt.TableName + "] " + dr[0].ToString() + " " + dr.RowError + System.Environment.NewLine;
								}
						}
					}
				}
			}
			return errors;
		}

        /// <summary>
        /// convert any value to a string representation
        /// </summary>
        /// <param name="val">any value</param>
        /// <returns>string representation or empty string</returns>
        static public string ConvertToString(object val)
        {
            string retValue = string.Empty;
            //Check to see if the value is null or DBNull
            //this covers a SQLnull.value

            if ((val != null) && (val != DBNull.Value))
            {
                // Only strings and ints are converted; other types, such as double or DateTime,
                // return an empty string.
                if (val is string)
                {
                    //if so, it's a string
                    retValue = Convert.ToString(val);

                    // the %%-String is the replacement for empty in old databases
                    if (string.Compare(retValue, "%%", true) == 0)
                    {
                        // set to empty to follow our own convention
                        retValue = String.Empty;
                    }
                }
                else if (val is int)
                {
                    // if so, it's an int, convert to string without format
                    retValue = val.ToString();
                }
            }

            return retValue;
        }

        /// <summary>
        /// Converts CAD/CAM countries from english names to ISO codes
        /// </summary>
        /// <param name="val">Value to be converted</param>
        /// <returns>Returns the ISO code</returns>
        static public string ConvertAustriaCountriesToString(object val)
        {
            string retValue=String.Empty;
            //Check to see if the value is null or DBNull
            //this covers a SQLnull.value

            if (  (val != null) 
                && (val != DBNull.Value) 
                && (val.GetType().Equals(typeof(String)))
               )
            {
                //if so, it's a string
                retValue = Convert.ToString(val);

                if (string.Compare(retValue, "%%", true) == 0)
                    retValue = String.Empty;

                // Checks run one after another on the trimmed text; any name not listed is
                // returned untrimmed and unchanged.
                if (String.Compare("Austria", retValue.Trim(), true)==0)
                {
                    retValue="AT";                    
                }

                if (String.Compare("Österreich", retValue.Trim(), true)==0)
                {
                    retValue="AT";
                }

                if (String.Compare("Deutschland", retValue.Trim(), true)==0)
                {
                    retValue="DE";
                }

                if (String.Compare("Germany", retValue.Trim(), true)==0)
                {
                    retValue="DE";
                }
            }
            return retValue;
        }

		/// <summary>
		/// Used to convert a string representation to a boolean value, assumes a field with a value or true, else returns false
		/// </summary>
		/// <param name="val">object containing a string</param>
		/// <returns>true if string was equal to true, otherwise false</returns>
		static public bool ConvertStringToBool(object val)
		{
			bool retValue;

			//set default to false
			retValue = false;
			
			// A null input throws on GetType; DBNull and non-strings give false.
			if( val != DBNull.Value && val.GetType().Equals(typeof(System.String)) )
			{
				string strVal = Convert.ToString(val);
				if(string.Compare(strVal,"true",true)==0)
				{
					retValue = true;
				}
			}
			return retValue;
		}

		/// <summary>
		/// Used to convert objects to DateTime objects, assumes that the object specfied was either a DateTime,
		/// or a smalldatetime, both of which are smaller than the DateTime struct
		/// </summary>
		/// <param name="val">value object passed in</param>
		/// <returns>a valid DateTime or a lowest base int date</returns>
		static public DateTime ConvertToDateTime(object val)
		{
			//Set default - not SQL value default but VS.NET default
            DateTime retValue = DateTime.MinValue;

			//Checkfor null and DBNull
			if( val != DBNull.Value )
			{
				//check for DateTime first
				if(val is DateTime)
				{
					//convert to DateTime, just in case we have a smalldatetime
					retValue = Convert.ToDateTime(val, DateTimeFormatInfo.CurrentInfo);

                    // because of timezone conversions, datetimes directly from SQL could be less than our minDate boundary
                    if( retValue <= MinDate )
                    {
                        retValue = DateTime.MinValue;
                    }
				}
                else if( val is string )
                {
                    // we were passed a DateTime as a string (from 
                    // database so convert it using the invariant culture
                    try
                    {
                        // Invariant culture is tried first; only a FormatException falls back to
                        // en-GB, e.g. "25/12/2010" fails invariant (month 25) and succeeds as
                        // day/month.
                        retValue = DateTime.Parse((string)val, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch (FormatException)
                    {
                        string data_as_string = (string) val;
                        // Check to see if it's a date in en-GB format
                        DateTime tmpDate;
                        if (DateTime.TryParse(data_as_string, new CultureInfo("en-GB"), DateTimeStyles.None, out tmpDate))
                        {
                            retValue = tmpDate;
                        }
                    }

                    // because of timezone conversions, datetimes directly from SQL could be less than our minDate boundary
                    if( retValue <= MinDate )
                        retValue = DateTime.MinValue;
                }
            }

			return retValue; 
		}

        /// <summary>
        /// Converts a C time value (seconds since 1970-01-01) to a local DateTime
        /// </summary>
        /// <param name="val">value object passed in, assumes a long or an int</param>
        /// <returns>the local DateTime or MinDate</returns>
        static public DateTime ConvertCTimeTicksToDateTime(object val)
        {
            DateTime retValue = MinDate;

            // Any other type, including DBNull, returns MinDate.
            if (val is long)
            {
                // The epoch DateTime has unspecified kind, which ToLocalTime treats as UTC; e.g.
                // 86400 becomes 2 Jan 1970 00:00 UTC shown in local time.
                TimeSpan span = TimeSpan.FromSeconds((long)val);
                retValue = new DateTime(1970, 1, 1).Add(span).ToLocalTime();
            }
            else if (val is int)
            {
                TimeSpan span = TimeSpan.FromSeconds((int)val);
                retValue = new DateTime(1970, 1, 1).Add(span).ToLocalTime();
            }

            return retValue;
        }

        /// <summary>
        /// Used to convert objects to DateTime objects, assumes that the object specfied was either a DateTime,
        /// writing it back to the orientos SQL DB, where it has to be greater/equal 1753-01-01 12:00:00 AM
        /// </summary>
        /// <param name="val">value object passed in</param>
        /// <returns>a valid DateTime or a lowest base int date</returns>
        static public DateTime ConvertToDateTimeSQL(object val)
        {
            //Set default - orientos SQL Server base time
            DateTime retValue = MinDate;

            //Checkfor null and DBNull
            if (val != null && val != DBNull.Value)
            {
                //check for DateTime first
                if (val is DateTime)
                {
                    //convert to DateTime, just in case we have a smalldatetime
                    retValue = Convert.ToDateTime(val);

                    // because of timezone conversions, datetimes directly from SQL could be less than our minDate boundary
                    if (retValue < MinDate)
                    {
                        retValue = MinDate;
                    }
                }
                else if (val is string)
                {
                    string dtData = (string)val;

                    // only try to convert if there's string data at all
                    if (dtData.Length > 0)
                    {
                        try
                        {
                            DateTime tmpDate = MinDate;
                            
                            try
                            {
                                tmpDate = DateTime.Parse(dtData, CultureInfo.InvariantCulture);
                            }
                            catch (FormatException)
                            {
                                // because the labdata.xml file had 2 different cultires, see if we match en-gb, too.
                                DateTime tmpDateEngUK;
                                if (DateTime.TryParse(((string)val), new CultureInfo ("en-GB"), DateTimeStyles.None, out tmpDateEngUK))
                                {
                                    tmpDate = tmpDateEngUK;
                                }
                            }
                            // merely until min date checks are resolved in the labdata.xml files
                            if (tmpDate > MinDate)
                            {
                                retValue = Convert.ToDateTime(tmpDate, CultureInfo.InvariantCulture);
                            }
                        }
                        catch (Exception convEx)
                        {
                            Console.WriteLine(convEx.Message);
                            retValue = MinDate;
                        }
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Converts a byte array represented by a string back into a byte array
        /// </summary>
        /// <param name="str">String representation of a byte array</param>
        /// <returns>byte array represented by the string</returns>
        static public byte[] StringToByteArray(string str)
        {
            // Input must be decimal byte values separated by single spaces, e.g. "1 255 16"; a
            // double space or trailing space makes an empty entry and Convert.ToByte throws.
            string[] bytes = str.Split(" ".ToCharArray());

            byte[] outBytes = new byte[bytes.Length];

            for (int n = 0; n < bytes.Length; n++)
                outBytes[n] = Convert.ToByte(bytes[n]);

            return outBytes;
        }

		/// <summary>
		/// Used to safely convert a value that either a value is present of not to and integer
		/// </summary>
		/// <param name="val">An value from the database</param>
		/// <returns>an enum value for PatientGender</returns>
		static public PatientGender ConvertToGender(object val)
		{
			PatientGender retValue = PatientGender.Unknown;

			//Checkfor null and DBNull
			if( val != DBNull.Value )
			{
                if (val is PatientGender)
                {
                    retValue = (PatientGender)val;
                }
				else if( val is int )
				{
					int gendertype = (int)val;
					// For int and short, 1 is female and 2 is male; anything else, including 0,
					// stays unknown.
					switch(gendertype)
					{
						case 0:
							break;
						case 1:
							retValue = PatientGender.Female;
							break;
						case 2:
							retValue = PatientGender.Male;
							break;
					}
				}
				else if( val is short )
				{
					int gendertype = Convert.ToInt32(val);
					switch(gendertype)
					{
						case 0:
							break;
						case 1:
							retValue = PatientGender.Female;
							break;
						case 2:
							retValue = PatientGender.Male;
							break;
					}
				}
				else if( val is byte )
				{
					byte gendertype = (byte)val;
					// The byte encoding is the reverse of int and short: 1 is male and 2 is
					// female. Keep these apart when changing either.
					switch(gendertype)
					{
						case 0:
							break;
						case 1:
							retValue = PatientGender.Male;
							break;
						case 2:
							retValue = PatientGender.Female;
							break;
					}
				}
                else if (val is string)
                {
                    string gendertype = (string)val;
                    // Strings accept "male"/"female" in any case or "2"/"1", matching the int
                    // encoding, not the byte one.
                    if (string.Compare(gendertype, "male", true) == 0 || gendertype == "2")
                    {
                        retValue = PatientGender.Male;
                    }
                    else if (string.Compare(gendertype, "female", true) == 0 || gendertype == "1")
                    {
                        retValue = PatientGender.Female;
                    }
                }
			}

			return retValue;
		}

        /// <summary>
        /// Puts a GUID into its N-type (undashed) string representation,
        /// accepting Guid values as well as N-type and D-type strings.
        /// </summary>
        /// <param name="val">text encoded form of guid or a Guid</param>
        /// <returns>guid in string form or empty string</returns>
        static public string ConvertToGUIDString(object val)
        {
            string rv= String.Empty;

            //Checkfor null and DBNull
            if (val != DBNull.Value)
            {
                //check for Guid first
                if (val is Guid)
                {
                    rv = ((Guid)val).ToString("N");
                }
                else if (val is String)
                {
                    String tmpGUID = (String)val;
                    // check if the string value we have in the column is N-type, which has 32 chars, or D-type, which has 36

                    if (tmpGUID.Length == 32)
                    {
                        // is N-type
                        rv = tmpGUID;
                    }
                    else if (tmpGUID.Length == 36)
                    {
                        // is D-type
                        Guid gd = new Guid(tmpGUID);
                        rv = gd.ToString("N");
                    }
                }
            }

            return rv;
        }


        /// <summary>
        /// Converts a database value holding either a D-GUID (with dashes) or an N-GUID
        /// (raw, without dashes) into a Guid.
        /// </summary>
        /// <param name="val">any input accepted, db value expected</param>
        /// <returns>the converted GUID or empty GUID</returns>
        static public Guid ConvertToGUID(object val)
        {
            Guid rv = Guid.Empty;
            //Checkfor null and DBNull
            if (val != DBNull.Value)
            {
                //check for Guid first
                if (val is Guid)
                {
                    rv = (Guid)val;
                }
                else if (val is String)
                {
                    String guid = (String)val;
                    // Shorter strings give Guid.Empty, but a long invalid string throws, unlike
                    // ConvertStringToGuid which swallows the error.
                    if (guid.Length >= 32)
                        rv = new Guid(guid);
                }
            }
            return rv;
        }

		/// <summary>
		/// Used to safely convert a value that either a value is present of not to an enum for DeliverablesType
		/// </summary>
		/// <param name="val">value from the database, expected to map indirectly to an enum value</param>
		/// <returns>an enum DeliverablesType value</returns>
		static public DeliverablesType ConvertToDeliverablesType(object val)
		{
			DeliverablesType retVal = DeliverablesType.unknown;

            if (val != DBNull.Value)
            {
				if		( val is System.Int32 )
				{
                    // Any int or short value is cast, even one with no named DeliverablesType
                    // member; other types give unknown.
                    retVal = (DeliverablesType)val;
				}
                else if (val is System.Int16)
                {
                    retVal = (DeliverablesType)Convert.ToInt32(val);
                }
			}

			return retVal;
		}

		/// <summary>
		/// Used to safely convert a string to a float 
		/// </summary>
		/// <param name="val">value from the database, assumes a string is passed in</param>
		/// <returns>converted float value</returns>
		static public float ConvertToFloat(object val)
		{
			float retVal=0;
			try
			{
				// Convert.ToSingle returns 0 for null; strings are parsed with the current
				// culture, and any failure also gives 0.
				retVal = Convert.ToSingle(val);
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
				retVal = 0;
			}
			return retVal;
		}

        /// <summary>
        /// Used to safely convert a value to an int ID,
        /// accepting string, double, int, short, byte and long data
        /// </summary>
        /// <param name="val">value from the database</param>
        /// <returns>the int value, or -1</returns>
        static public int ConvertToID( object val )
        {
            // -1 is the fallback so a failed conversion can be told apart from a real ID, which is
            // never negative.
            return ConvertToInt( -1, val );
        }

        /// <summary>
        /// Used to safely convert a value to an int,
        /// accepting string, double, int, short, byte and long data
        /// </summary>
        /// <param name="val">value from the database</param>
        /// <returns>the int value, or 0</returns>
        static public int ConvertToInt(object val)
        {
            return ConvertToInt(0, val);
        }


        /// <summary>
        /// Used to safely convert a value to an int,
        /// accepting string, double, int, short, byte and long data
        /// </summary>
        /// <param name="rv">default value</param>
        /// <param name="val">value from the database</param>
        /// <returns>the int value, or the default value</returns>
        static private int ConvertToInt( int rv, object val )
        {
            if (val != DBNull.Value)
            {
                if (val is string)
                {
                    // try invariant (typical static/english but no decimal separator in numbers)
                    // then floats/doubles in the current culture
                    String intResult = (String)val;
                    // Whole numbers are parsed invariantly first so "1,000"-style group separators
                    // are refused; only then is the current culture tried, so "2,5" in a German
                    // culture reads as 2.5 and rounds to 2.
                    int intValue;
                    bool intResultParse = int.TryParse(intResult, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue);

                    if (intResultParse == true)
                    {
                        return intValue;
                    }

                    double doubleResult;
                    intResultParse = double.TryParse(intResult, NumberStyles.Float, CultureInfo.CurrentCulture, out doubleResult);
                    if (intResultParse == true)
                    {
                        rv = DoubleToInt32(doubleResult);
                        return rv;
                    }
                }

                if (val is double)
                {
                    rv = DoubleToInt32((double)val);
                    return rv;
                }

                if (val is short || val is byte)
                {
                    // SHORT is expected to work
                    rv = Convert.ToInt32(val);
                    return rv;
                }

                if (val is Int32)
                {
                    // INT is expected to work
                    rv = Convert.ToInt32(val);
                    return rv;
                }

                if (val is Int64)
                {
                    // LONG should work, if wihtin INT bouderies
                    long tmpVal = (long)val;
                    // Longs outside the Int32 range fall through to the default instead of
                    // overflowing.
                    if (tmpVal <= Int32.MaxValue && tmpVal >= Int32.MinValue)
                    {
                        rv = Convert.ToInt32(val);
                        return rv;
                    }
                }
            }

            // fallback
            return rv;
        }

        /// <summary>
        /// convert a double to an int32 value rounding it up, or a default value
        /// if the value is out of bounds for Int32
        /// </summary>
        /// <param name="val">double value</param>
        /// <returns>int value</returns>
        static private int DoubleToInt32(double val)
        {
            int rv = 0;

            // Out-of-range values and NaN give 0, not the caller's default.
            if (val <= Int32.MaxValue && val >= Int32.MinValue)
            {
                // Rounds half to even: 2.5 gives 2, 3.5 gives 4.
                rv = Convert.ToInt32( Math.Round( val, MidpointRounding.ToEven ) );
            }

            return rv;
        }



		/// <summary>
		/// Used to safely convert a string to a double 
		/// </summary>
		/// <param name="val">value from the database, assumes a string is passed in</param>
		/// <returns>converted float value</returns>
		static public double ConvertToDouble(object val)
		{
			double retVal = 0;
            //Checkfor null and DBNull
            if (val != null && val != DBNull.Value)
            {
                //check for string first
                if (val is string)
                {
                    string tmpVal = (string)val;
                    // If parsing fails TryParse leaves 0; the current culture decides the decimal
                    // separator.
                    double.TryParse(tmpVal, NumberStyles.Number, CultureInfo.CurrentCulture, out retVal);
                }
                else if (val is double)
                {
                    retVal = Convert.ToDouble(val);
                }
                else if (val is int)
                {
                    retVal = Convert.ToDouble(val);
                }
            }
			return retVal;
		}

        /// <summary>
        /// converts a bool value to an "SQL optimized" bit value
        /// </summary>
        /// <param name="val">persisted bool value</param>
        /// <returns>0 or 1</returns>
        static public int ConvertToBit(object val)
        {
            int rv = 0;

            if (val is bool)
            {
                bool tmpVal = (bool)val;
                if (tmpVal)
                {
                    rv = 1;
                }
                else
                {
                    rv = 0;
                }
            }

            return rv;
        }

		/// <summary>
		/// converts a sql value which may or may not be a boolean to a valid boolean
		/// </summary>
		/// <param name="val">the database field value</param>
		/// <returns></returns>
		static public bool ConvertToBool(object val)
		{
			bool retVal = false;
			
			//Check for null or DBNull
            if( val != null && val != DBNull.Value )
            {
                //Check for bools first
                if (val is bool)
                {
                    // use what we got, so it's reliably saved back the same way, if written to the DB
                    retVal = (bool)val;
                }
                else if ( val is String )
                {
                    string strVal = (string)val;
                    if( string.Compare(strVal,"true",true)==0 )
                        retVal = true;
                }
                else if (val is int)
                {
                    // true is represented as -1 in some SQL tables
                    int intVal = (int)val;
                    // Only -1 counts as true for ints; 1 and any other value give false.
                    if (intVal == -1)
                        retVal = true;
                }
                else if (val is byte)
                {
                    // any positive byte value counts as true
                    byte it = (byte)val;
                    // Any non-zero byte is true, which differs from the int rule above.
                    if (it > 0)
					    retVal = true;
                }

			}

			return retVal;
		}

		/// <summary>
		/// Used to safely convert a value to a byte array.  Assumes that the the value is
		/// a byte array, 
		/// </summary>
		/// <param name="val">value from the database, assumes a byte array</param>
		/// <returns>a byte array from the database</returns>
        static public byte[] ConvertToByteArray(object val)
        {
            // Anything other than DBNull or a byte array, null aside, throws an
            // InvalidCastException on the cast.
            if (val == DBNull.Value)
                return null;
            else
                return (byte[])val;
        }

		/// <summary>
		/// Performes a bit level comparison between two byte arrays
		/// </summary>
		/// <param name="arr1">the first byte array</param>
		/// <param name="arr2">the second byte array</param>
		/// <returns>true if they are the same, else false</returns>
		static public bool ByteArrayCompare( byte[] arr1, byte[] arr2 )
		{
			bool sameArrays = true;

			// Two null arrays count as equal, null and non-null as different.
			if( arr1!=null && arr2!=null )
			{
				//if lengths are not the same, the arrays aren't the same
				if( arr1.Length==arr2.Length )
				{
					for(int n=0; n<arr1.Length; n++)
					{
						if( arr1[n]!=arr2[n] )
						{
							sameArrays = false;
							break;
						}
					}
				}
				else
				{
					sameArrays = false;
				}
			}
			else if( arr1!=null || arr2!=null )
			{
				sameArrays = false;
			}

			return sameArrays;
		}
        /// <summary>
        /// Performes a comparison of the hashes of two byte arrays
        /// </summary>
        /// <param name="arr1">the first byte array</param>
        /// <param name="arr2">the second byte array</param>
        /// <returns>true if they are the same, else false</returns>
        static public bool ByteArrayCompareWithHash(byte[] arr1, byte[] arr2)
        {
            bool sameArrays = true;

            // Two null arrays count as equal, null and non-null as different.
            if (arr1 != null && arr2 != null)
            {
                // Equal hashes are taken as equal contents; both arrays are hashed in full, so
                // this is never faster than the direct comparison.
                Byte[] arr1hash = new MD5CryptoServiceProvider().ComputeHash(arr1);
                Byte[] arr2hash = new MD5CryptoServiceProvider().ComputeHash(arr2);

                sameArrays = false;

                //if lengths are not the same, the arrays aren't the same
                if (arr1hash.Length == arr2hash.Length)
                {
                    int n = 0;
                    while (n < arr1hash.Length)
                    {
                        if (arr1hash[n] != arr2hash[n])
                        {
                            break;
                        }
                        n++;
                    }
                    if (n == arr1hash.Length)
                    {
                        sameArrays = true; 
                    }
                }
            }

            else if (arr1 == null && arr2 != null)
                sameArrays = false;

            else if (arr1 != null && arr2 == null)
                sameArrays = false;

            return sameArrays;
        }

		/// <summary>
		/// Check to see if a string is an RTF string
		/// </summary>
		/// <param name="txt">the string to check</param>
		/// <returns>true if it is an RTF string</returns>
		static public bool IsRtfString(string txt)
		{
			bool isRtf = false;
		
			// if not null and has characters, proceed to rtf text check
			if ( txt.Length>0 && System.Text.RegularExpressions.Regex.IsMatch(txt, @"\\rtf1\\", RegexOptions.IgnoreCase))
			{
				isRtf = true;
			}
			return isRtf;
		}

		//Regular Expressions used to validate name, email, and phone field
		//to help curb string insert sql injection attacks
		// ' - ' used so that hyphenated last names can be added
        static public bool ValidateName(string name)
        {
            bool rv = false;

            // Accepts 1 to 40 ASCII letters, apostrophes, hyphens and whitespace; accented letters
            // are refused.
            if (Regex.IsMatch(name, @"^[a-zA-Z'\-\s]{1,40}$"))
            {
                rv = true;
            }

            return rv;
        }

		/// <summary>
		/// Validates an email using a Regular Expression, useful to protect against string insert
		/// SQL injection attacks.
		/// </summary>
		/// <param name="email">the email to validate</param>
		/// <returns>true or false</returns>
		static public bool ValidateEmail(string email)
		{
			bool retVal = false;
			// Umlauts and ß are allowed in the local part and domain, and the top-level domain
			// must be 2 to 9 letters.
			if(System.Text.RegularExpressions.Regex.IsMatch(email, @"^([0-9a-zA-ZäÄöÖüÜß]([-.\w]*[0-9a-zA-ZäÄöÖüÜß])*@([0-9a-zA-ZäÄöÖüÜß][-\w]*[0-9a-zA-ZäÄöÖüÜß]\.)+[a-zA-ZäÄöÖüÜß]{2,9})$") )
			{
				retVal = true;
			}
			return retVal;
		}

		/// <summary>
		/// Determines if a string has a valid phone number
		/// </summary>
		/// <param name="phone">phone number to check</param>
		/// <returns>true or false</returns>
		static public bool ValidatePhone(string phone)
		{
			bool retVal = false;
			// Digits, spaces and the signs ( ) - + only, at least one character; letters or other
			// signs are refused.
			if(System.Text.RegularExpressions.Regex.IsMatch(phone,@"^[()\-+0-9 ]+$"))
			{
				retVal=true;
			}
			return retVal;
		}

		/// <summary>
		/// Uses Regular Expression to determine if "Number" is a valid number,
		/// useful to protec against string insert SQL injection attacks.
		/// </summary>
		/// <param name="number">the number to validate</param>
		/// <returns>true or false</returns>
		static public bool ValidateNumber(string number)
		{
			bool retVal = false;
			// Digits only, at least one; no sign, separator or whitespace.
			if(System.Text.RegularExpressions.Regex.IsMatch(number,@"^\d+$"))
			{
				retVal=true;
			}
			return retVal;
		}

		/// <summary>
		/// Uses Regular Expression to determine if "Number" is a valid floating point number,
		/// useful to protec against string insert SQL injection attacks.
		/// </summary>
		/// <param name="number">the number to validate</param>
		/// <returns>true or false</returns>
		static public bool ValidateFloatingPointNumber(string number)
		{
			bool retVal = false;
			// Also matches an empty string, a lone "-" or "."; commas may appear anywhere in the
			// integer part.
			if(System.Text.RegularExpressions.Regex.IsMatch(number,@"^(\d|-)?(\d|,)*\.?\d*$"))
			{
				retVal=true;
			}
			return retVal;
		}

		/// <summary>
		/// Uses Regular Expression to determine if "String" is zero value,
		/// useful to protec against string insert SQL injection attacks.
		/// </summary>
		/// <param name="number">the number to validate</param>
		/// <returns>true or false</returns>
		static public bool ValidateStringIsZeroValue(string number)
		{
			bool retVal = false;
			// An empty string counts as zero, as does any mix of '0', ',' and '.'.
			if(System.Text.RegularExpressions.Regex.IsMatch(number,@"^[0,.]*$"))
			{
				retVal=true;
			}
			return retVal;
		}

		/// <summary>
		/// Replace the "double percent" replacement character with null string
		/// </summary>
		/// <param name="str">Orignial string with replacement character</param>
		/// <returns>string with replacement character removed</returns>
		static public string RemoveReplacementChar(string str)
		{
			//Remvoe the replacement character and replace with empty string
			string retVal = str;
			// Every single '%' is removed, not only the "%%" pair, so "50%" becomes "50".
			retVal = str.Replace("%", string.Empty);

			//return the converted string
			return retVal;
		}

		/// <summary>
		/// Converts old CAD/CAM country ids to new ones.  The old ones are not ISO series.
		/// </summary>
		/// <param name="obj">The value from the database, assumes a string</param>
		/// <returns>A string which uses the ISO series for country naming</returns>
		static public string ConvertCountryIDs(object obj)
		{
			string ret = string.Empty;
			string oldCountry = string.Empty;

			if(obj != DBNull.Value && obj is string)
			{
				oldCountry = (string)obj;
				// An unknown code is returned as given, in its original case.
				ret = oldCountry;
				if(oldCountry.Length>0)
				{
					// ISO 3166 2 letter codes for countries
					switch(oldCountry.ToUpper())
					{
						case "RA":	// REPUBLIC ARGENTINIA
							ret = "AR";
							break;
						case "A":	// AUSTRIA
							ret = "AT";
							break;
						case "AUS":	// AUSTRALIA
							ret = "AU";
							break;
						case "BIH":	// BOSNIA
							ret = "BA";
							break;
						case "B":	// BELGIUM
							ret = "BE";
							break;
						case "BR":	// BRAZIL
							ret = "BR";
							break;
						case "CDN":	// CANADA
							ret = "CA";
							break;
						case "CH":	// SWITZERLAND
							ret = "CH";
							break;
						case "PRC":	// CHINA
							ret = "CN";
							break;
						case "CZ":	// CZECH REPUBLIC
							ret = "CZ";
							break;
						case "D":	// DEUTSCHLAND
							ret = "DE";
							break;
						case "DK":	// DENMARK
							ret = "DK";
							break;
						case "ET":	// EGYPT
							ret = "EG";
							break;
						case "E":	// SPAIN
							ret = "ES";
							break;
						case "FIN":	// FINLAND
							ret = "FI";
							break;
						case "F":	// FRANCE
							ret = "FR";
							break;
						case "GB":	// UNITED KINGDOM
							ret = "GB";
							break;
						case "GR":	// GREECE
							ret = "GR";
							break;
						case "HK":	// HONG KONG
							ret = "HK";
							break;
						case "HR":	// CROATIA
							ret = "HR";
							break;
						case "H":	// HUNGARY
							ret = "HU";
							break;
						case "RI":	// INDONESIA
							ret = "ID";
							break;
						case "IRL":	// IRELAND
							ret = "IE";
							break;
						case "IND":	// INDIA
							ret = "IN";
							break;
						case "IS":
							ret = "IS";
							break;
						case "I":	// ITALY
							ret = "IT";
							break;
						case "J":	// JAPAN
							ret = "JP";
							break;
						case "K":	// CAMBODIA
							ret = "KH";
							break;
						case "ROK":	// KOREA
							ret = "KR";
							break;
						case "LAO":	// LAOS
							ret = "LA";
							break;
						case "FL":	// LIECHTENSTEIN
							ret = "LI";
							break;
						case "L":	// LUXEMBURG
							ret = "LU";
							break;
						case "MAY":
							ret = "MM";
							break;
						case "MEX":	// MEXICO
							ret = "MX";
							break;
						case "MAL":
							ret="MY";
							break;
						case "NL":	// NETHERLANDS
							ret = "NL";
							break;
						case "N":	// NORWAY
							ret = "NO";
							break;
						case "PL":	// POLAND
							ret = "PL";
							break;
						case "P":	// PORTUGAL
							ret = "PT";
							break;
						case "RUS":	// RUSSIA
							ret = "RU";
							break;
						case "S":	// SWEDEN
							ret = "SE";
							break;
						case "SGP":	// SINGAPORE
							ret = "SG";
							break;
						case "T":
							ret = "TH";
							break;
						case "TN":	// TUNISIA
							ret = "TN";
							break;
						case "TR":	// TURKEY
							ret = "TR";
							break;
						case "USA":	// UNITED STATES
							ret = "US";
							break;
						case "VN":	// VIETNAM
							ret = "VN";
							break;
						case "ZA":	// SOUTH AFRICA
							ret = "ZA";
							break;
						default:
							// unknown ids are returned unchanged
							break;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// used to get a MinDate, the lowest date accepted by this application
		/// </summary>
		static public DateTime MinDate
		{
			get
			{
				// A new value is built on each access; it is the same 1 Jan 1850 used by
				// CheckDateTimeForNullValue.
				return new DateTime(1850,1,1);
			}
		}

	}
}
