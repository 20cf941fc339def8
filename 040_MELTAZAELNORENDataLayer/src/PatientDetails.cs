/*
 * Holds one patient record in memory and turns it into parameterized SQL commands against the
 * PatientDetails table. Each property setter stores its value, cuts strings to their column
 * widths, and sets a shared changed flag when the value differs. It also appends the field name to
 * changedReason, so callers can tell whether a save is needed and why. BuildInsertCmd,
 * BuildSelectCmd and BuildUpdateCmd read the current fields. They include only the columns whose
 * values differ from the constructor's "not set" markers (-1, empty string, Guid.Empty, MinDate,
 * Unknown, null), then build the statement text from those columns. The static methods build list
 * queries for all patients, or for a job type group, smart group or data row passed in as an
 * object.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Collections;
using System.Data;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.ELNOREN.Applications;


namespace MELTAZA.ELNOREN.DataLayer
{
    internal class PatientDetails : IPatientDetails
    {
        /// <summary>
        /// Null until a list is assigned. ImageListContainsKey treats a null list as holding no
        /// images.
        /// </summary>
        private List<IImages> imageList;

        /// <summary>
        /// Both arrays stay null until set, and their setters compare them with
        /// DBUtilities.ByteArrayCompareWithHash. BuildInsertCmd sends photo only when it is not
        /// null, and no command here sends timeStamp.
        /// </summary>
        private byte[] photo;
        private byte[] timeStamp;
        /// <summary>
        /// Stores a string describing why the Changed flag was set
        /// </summary>
        private string changedReason;
        private string insuranceNumber;
        private string firstName;
        private string lastName;
        private string notes;
        private bool changed;
        /// <summary>
        /// -1 means not set. BuildInsertCmd writes it only when it is above 0, but BuildSelectCmd
        /// filters on it from 0 upward, so an ID of 0 is searched for but never inserted.
        /// </summary>
        private int importID;
        /// <summary>
        /// -1 until set. BuildUpdateCmd returns null while it is negative, and BuildSelectCmd uses
        /// it as a lookup key only when it is above 0.
        /// </summary>
        private int patientID;
        private int companyID;
        /// <summary>
        /// Unlike the other IDs, 0 counts as set here: the insert, select and update commands all
        /// include AddressID whenever it is 0 or more.
        /// </summary>
        private int addressID;
        /// <summary>
        /// Unknown marks "not set", so none of the three commands include Gender while it holds
        /// Unknown.
        /// </summary>
        private PatientGender gender;
        private DateTime lastAccess;
        private DateTime dateOfBirth;
        /// <summary>
        /// Guid.Empty marks "not set". When it is set, it outranks patientID as the key in
        /// BuildSelectCmd.
        /// </summary>
        private Guid patientGUID;
        /// <summary>
        /// Count of the last non-null list given to ImageList; it starts at 0. The ImageList setter
        /// compares against it to decide whether the change flag is raised.
        /// </summary>
        private int imageCount;

        public PatientDetails()
        {
            changedReason = string.Empty;
            imageList = null;
            lastAccess = DateTime.Now;
            insuranceNumber = string.Empty;
            importID = -1;
            patientID = -1;
            dateOfBirth = DBUtilities.MinDate;
            firstName = string.Empty;
            lastName = string.Empty;
            notes = string.Empty;
            patientGUID = Guid.Empty;
            addressID = -1;
            gender = PatientGender.Unknown;
            photo = null;
            timeStamp = null;
            companyID = -1;
            changed = false;
        }

        #region Static Members
        /// <summary>
        /// Only builds the command; the caller must attach a connection. The inner join returns
        /// only patients whose CompanyID matches a row in CompanyDetails, sorted by last name and
        /// then first name.
        /// </summary>
        public static SqlCommand AllPatients()
        {
            SqlCommand retVal = new SqlCommand();
            retVal.CommandType = CommandType.Text;
            retVal.CommandText = "SELECT PatientDetails.*";
            retVal.CommandText += " FROM  CompanyDetails INNER JOIN ";
            retVal.CommandText += "PatientDetails ON CompanyDetails.CompanyID = PatientDetails.CompanyID";
            retVal.CommandText += " ORDER BY PatientDetails.LastName, PatientDetails.FirstName";

            return retVal;
        }

        /// <summary>
        /// Returns the first maxLength characters of checkString, or the string itself if it
        /// already fits. For example, a 35-character name with maxLength 30 keeps characters 0 to
        /// 29. A null checkString throws at the Length test, so the string setters that call this
        /// reject null.
        /// </summary>
        private static string CheckStringLength(string fieldName, string checkString, int maxLength)
        {
            string retVal = checkString;
            if (checkString.Length > maxLength)
            {
                retVal = checkString.Substring(0, maxLength);
            }

            return retVal;
        }

        /// <summary>
        /// Picks a query builder by runtime type. The tests run in the order JobTypeGroup,
        /// ISmartGroups, DataRow, so an object matching more than one goes to the first match. A
        /// null reference, or any other type, returns null.
        /// </summary>
        public static SqlCommand PatientGetSelectCmd(Object reference, DateTime lastAccess)
        {
            SqlCommand cmd = null;
            if (reference is JobTypeGroup)
            {
                JobTypeGroup jobTypeGrp = reference as JobTypeGroup;
                if (jobTypeGrp != null)
                {
                    cmd = SelectWithJobTypeGroup(jobTypeGrp, lastAccess);
                }
            }
            else if (reference is ISmartGroups)
            {
                ISmartGroups smartGrp = reference as ISmartGroups;
                if (smartGrp != null)
                {
                    cmd = SelectWithSmartGroup(smartGrp, lastAccess);
                }
            }
            else if (reference is DataRow)
            {
                DataRow row = reference as DataRow;
                if (row != null)
                {
                    cmd = SelectWithDataRow(row, lastAccess);
                }
            }
            return cmd;
        }

        /// <summary>
        /// Uses the text in the row's "query" column as the whole statement, and returns null when
        /// the table has no such column. The appended " AND ..." means the stored query must end
        /// where another AND condition can follow. The filter is added only when lastAccess is
        /// after MinDate, so passing MinDate runs the stored query as it is.
        /// </summary>
        private static SqlCommand SelectWithDataRow(DataRow row, DateTime lastAccess)
        {
            SqlCommand retVal = null;
            if (row.Table.Columns.Contains("query"))
            {
                retVal = new SqlCommand();
                retVal.CommandType = CommandType.Text;
                retVal.CommandText = row["query"] as string;
                if (lastAccess > DBUtilities.MinDate)
                {
                    retVal.CommandText += " AND LastAccess>@LastAccess";
                    retVal.Parameters.AddWithValue(@"@LastAccess", lastAccess);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Selects patients who have at least one JobIndex row with the group's job type name. A
        /// CompanyID of 0 or less drops the company condition. Unlike the other builders, this one
        /// always applies the LastAccess filter.
        /// </summary>
        private static SqlCommand SelectWithJobTypeGroup(JobTypeGroup smartGrp, DateTime lastAccess)
        {
            SqlCommand retVal = new SqlCommand();
            retVal.CommandType = CommandType.Text;

            if (smartGrp.CompanyID <= 0)
            {
                retVal.CommandText = "SELECT PatientDetails.* FROM PatientDetails ";
                retVal.CommandText += "WHERE PatientDetails.PatientID = ANY (SELECT DISTINCT PatientID FROM JobIndex ";
                retVal.CommandText += "WHERE ((JobIndex.JobType=@JobTypeName))) ";
                retVal.CommandText += "AND (LastAccess>@LastAccess) ";
                retVal.CommandText += "ORDER BY LastName, FirstName";
                // Only the date part is sent. For example, a lastAccess of 14:30 on some day
                // becomes midnight of that day, so patients accessed earlier that same day still
                // pass LastAccess>@LastAccess.
                retVal.Parameters.AddWithValue(@"@LastAccess", lastAccess.Date);
                retVal.Parameters.AddWithValue(@"@JobTypeName", smartGrp.JobTypeName);
            }
            else
            {
                retVal.CommandText = "SELECT PatientDetails.* FROM PatientDetails ";
                retVal.CommandText += "WHERE PatientDetails.PatientID = ANY (SELECT DISTINCT PatientID FROM JobIndex ";
                retVal.CommandText += "WHERE ((JobIndex.JobType=@JobTypeName) ";
                retVal.CommandText += "AND CompanyID=@CompanyID)) ";
                retVal.CommandText += "AND (LastAccess>@LastAccess) ";
                retVal.CommandText += "ORDER BY LastName, FirstName";
                retVal.Parameters.AddWithValue(@"@JobTypeName", smartGrp.JobTypeName);
                retVal.Parameters.AddWithValue(@"@CompanyID", smartGrp.CompanyID);
                retVal.Parameters.AddWithValue(@"@LastAccess", lastAccess.Date);
            }

            return retVal;
        }


        /// <summary>
        /// Same pattern as SelectWithDataRow, but the base text comes from smartGrp.SqlCommand. It
        /// always returns a command, never null.
        /// </summary>
        private static SqlCommand SelectWithSmartGroup(ISmartGroups smartGrp, DateTime lastAccess)
        {
            SqlCommand retVal = new SqlCommand();
            retVal.CommandType = CommandType.Text;

            retVal.CommandText = smartGrp.SqlCommand;
            if (lastAccess > DBUtilities.MinDate)
            {
                retVal.CommandText += " AND LastAccess>@LastAccess";
                retVal.Parameters.AddWithValue(@"@LastAccess", lastAccess);
            }

            return retVal;
        }
        #endregion

        /// <summary>
        /// Trims both names. Last "Smith" and first " John " give "Smith, John". An empty last name
        /// with first "John" gives "?, John", and two empty names give just "?".
        /// </summary>
        private string BuildDisplayName()
        {
            string retVal = "?";
            if (lastName.Trim().Length > 0)
                retVal = lastName.Trim();

            if (firstName.Trim().Length > 0)
                retVal = retVal + ", " + firstName.Trim();

            return retVal;
        }

        /// <summary>
        /// Adds a parameter for each set field, then derives both the column list and the VALUES
        /// list from the same parameter collection. This keeps the two lists in the same order and
        /// the same length. Each column name is the parameter name without its "@". PatientID and
        /// TimeStamp are never sent.
        /// </summary>
        public SqlCommand BuildInsertCmd()
        {
            SqlCommand retVal = new SqlCommand();
            retVal.CommandType = CommandType.Text;

            SqlParameter param;

            if (companyID > 0)
            {
                param = new SqlParameter("@CompanyID", SqlDbType.Int);
                param.Value = companyID;
                retVal.Parameters.Add(param);
            }

            if (importID > 0)
            {
                param = new SqlParameter("@ImportedPatientID", SqlDbType.Int);
                param.Value = importID;
                retVal.Parameters.Add(param);
            }

            // DateOfBirth is always sent: any date at or below MinDate is written as MinDate
            // itself.
            if (dateOfBirth > DBUtilities.MinDate)
            {
                param = new SqlParameter("@DateOfBirth", SqlDbType.DateTime);
                param.Value = dateOfBirth;
                retVal.Parameters.Add(param);
            }
            else
            {
                param = new SqlParameter("@DateOfBirth", SqlDbType.DateTime);
                param.Value = DBUtilities.MinDate;
                retVal.Parameters.Add(param);
            }

            if (patientGUID != System.Guid.Empty)
            {
                param = new SqlParameter("@PatientGUID", SqlDbType.UniqueIdentifier);
                param.Value = patientGUID;
                retVal.Parameters.Add(param);
            }

            if (firstName.Length > 0)
            {
                param = new SqlParameter("@FirstName", SqlDbType.NVarChar, 30);
                param.Value = firstName;
                retVal.Parameters.Add(param);
            }

            if (lastName.Length > 0)
            {
                param = new SqlParameter("@LastName", SqlDbType.NVarChar, 30);
                param.Value = lastName;
                retVal.Parameters.Add(param);
            }

            if (notes.Length > 0)
            {
                param = new SqlParameter("@Notes", SqlDbType.NText);
                param.Value = notes;
                retVal.Parameters.Add(param);
            }

            if (addressID >= 0)
            {
                param = new SqlParameter("@AddressID", SqlDbType.Int);
                param.Value = addressID;
                retVal.Parameters.Add(param);
            }

            if (insuranceNumber.Length > 0)
            {
                param = new SqlParameter("@InsuranceNumber", SqlDbType.NVarChar, 50);
                param.Value = insuranceNumber;
                retVal.Parameters.Add(param);
            }

            if (gender != PatientGender.Unknown)
            {
                param = new SqlParameter("@Gender", SqlDbType.SmallInt);
                param.Value = (int)gender;
                retVal.Parameters.Add(param);
            }

            if (photo != null)
            {
                param = new SqlParameter("@Photo", SqlDbType.Image);
                param.Value = photo;
                retVal.Parameters.Add(param);
            }

            // LastAccess is added unconditionally, so the column list is never empty.
            param = new SqlParameter("@LastAccess", SqlDbType.DateTime);
            param.Value = lastAccess;
            retVal.Parameters.Add(param);

            // Now form the command text
            StringBuilder varNames = new StringBuilder();
            StringBuilder paramNames = new StringBuilder();
            // i serves only as a first-item flag for the comma separator. For example, with only
            // companyID set, the result is INSERT INTO PatientDetails (CompanyID, DateOfBirth,
            // LastAccess) VALUES (@CompanyID, @DateOfBirth, @LastAccess).
            int i = 0;
            foreach (SqlParameter p in retVal.Parameters)
            {
                if (i == 0)
                {
                    paramNames.Append(p.ParameterName);
                    varNames.Append(p.ParameterName.Replace("@", string.Empty));
                    i++;
                }
                else
                {
                    paramNames.Append(", " + p.ParameterName);
                    varNames.Append(", " + p.ParameterName.Replace("@", string.Empty));
                }
            }

            retVal.CommandText = "INSERT INTO PatientDetails" + " (" + varNames.ToString() + ") VALUES (" + paramNames.ToString() + ")";

            return retVal;
        }

        /// <summary>
        /// The key takes precedence in this order: a non-empty PatientGUID, then a PatientID above
        /// 0. Either one alone becomes the WHERE clause, and every other field is ignored. Only
        /// when neither is set are all set attributes ANDed together.
        /// </summary>
        public SqlCommand BuildSelectCmd()
        {
            ArrayList varNames = new ArrayList();
            StringBuilder retVal = new StringBuilder();
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            SqlParameter param;

            if (patientGUID != Guid.Empty)
            {
                varNames.Add("PatientGUID=@PatientGUID");
                param = new SqlParameter("@PatientGUID", SqlDbType.UniqueIdentifier);
                param.Value = patientGUID;
                cmd.Parameters.Add(param);
            }
            else if (patientID > 0)
            {
                varNames.Add("PatientID=@PatientID");
                param = new SqlParameter("@PatientID", SqlDbType.Int);
                param.Value = patientID;
                cmd.Parameters.Add(param);
            }
            else
            {
                if (companyID > 0)
                {
                    varNames.Add("CompanyID=@CompanyID");
                    param = new SqlParameter("@CompanyID", SqlDbType.Int);
                    param.Value = companyID;
                    cmd.Parameters.Add(param);
                } //end if

                if (dateOfBirth > DBUtilities.MinDate)
                {
                    varNames.Add("DateOfBirth=@DateOfBirth");
                    param = new SqlParameter("@DateOfBirth", SqlDbType.DateTime);
                    param.Value = dateOfBirth;
                    cmd.Parameters.Add(param);
                } //end if

                if (firstName.Length > 0)
                {
                    varNames.Add("FirstName=@FirstName");
                    param = new SqlParameter("@FirstName", SqlDbType.NVarChar, 30);
                    param.Value = firstName;
                    cmd.Parameters.Add(param);
                } //end if

                if (lastName.Length > 0)
                {
                    varNames.Add("LastName=@LastName");
                    param = new SqlParameter("@LastName", SqlDbType.NVarChar, 30);
                    param.Value = lastName;
                    cmd.Parameters.Add(param);
                } //end if

                // This is the only attribute tested with ">" rather than "=", so it narrows to
                // rows accessed after lastAccess.
                if (lastAccess > DBUtilities.MinDate)
                {
                    varNames.Add("LastAccess>@LastAccess");
                    param = new SqlParameter("@LastAccess", SqlDbType.DateTime);
                    param.Value = lastAccess;
                    cmd.Parameters.Add(param);
                } //end if

                if (addressID >= 0)
                {
                    varNames.Add("AddressID=@AddressID");
                    param = new SqlParameter("@AddressID", SqlDbType.Int);
                    param.Value = addressID;
                    cmd.Parameters.Add(param);
                } //end if

                if (insuranceNumber.Length > 0)
                {
                    varNames.Add("InsuranceNumber=@InsuranceNumber");
                    param = new SqlParameter("@InsuranceNumber", SqlDbType.NVarChar, 50);
                    param.Value = insuranceNumber;
                    cmd.Parameters.Add(param);
                } //end if

                //Gender cannot be found with the unknown value
                if (gender != PatientGender.Unknown)
                {
                    varNames.Add("Gender=@Gender");
                    param = new SqlParameter("@Gender", SqlDbType.SmallInt);
                    param.Value = (int)gender;
                    cmd.Parameters.Add(param);
                } //end if

                if (importID >= 0)
                {
                    varNames.Add("ImportedPatientID=@ImportedPatientID");
                    param = new SqlParameter("@ImportedPatientID", SqlDbType.Int);
                    param.Value = importID;
                    cmd.Parameters.Add(param);
                } //end if
            }// end if primary Key was not given

            // With no conditions at all, CommandText stays an empty string rather than an
            // unfiltered SELECT.
            if (varNames.Count > 0)
            {
                retVal.Append("SELECT * from PatientDetails WHERE ");
                // Example: FirstName "Ann", LastName "Lee" and every other field at its
                // constructor default. That gives SELECT * from PatientDetails WHERE
                // FirstName=@FirstName AND LastName=@LastName AND LastAccess>@LastAccess.
                // LastAccess counts because it defaults to the current time.
                for (int i = 0; i < varNames.Count; i++)
                {
                    if (i == 0)
                    {
                        retVal.Append(varNames[i].ToString());
                    }
                    else
                    {
                        retVal.Append(" AND " + varNames[i].ToString());
                    }
                } //end for
            } //end if

            cmd.CommandText = retVal.ToString();
            return cmd;
        }//end function GetSelectCommand()

        /// <summary>
        /// Returns null when patientID is negative; 0 is accepted here, though BuildSelectCmd does
        /// not use 0 as a key. Only set fields go into the SET list, so an empty name, empty notes
        /// or Unknown gender leave the stored column untouched. Photo and ImportedPatientID are
        /// never written by this command.
        /// </summary>
        public SqlCommand BuildUpdateCmd()

        {
            ArrayList varNames = new ArrayList();
            StringBuilder retVal = new StringBuilder();
            string postString = string.Empty;
            SqlCommand cmd = null;

            if (patientID >= 0)
            {
                cmd = new SqlCommand();
                cmd.CommandType = CommandType.Text;
                postString = " WHERE PatientID=@PatientID";
                // This constructor takes the value as an object and infers the SQL type from the
                // int, unlike the explicitly typed parameters below.
                SqlParameter param = new SqlParameter("@PatientID", patientID);
                cmd.Parameters.Add(param);

                if (patientGUID != Guid.Empty)
                {
                    varNames.Add("PatientGUID=@PatientGUID");
                    param = new SqlParameter("@PatientGUID", SqlDbType.UniqueIdentifier);
                    param.Value = patientGUID;
                    cmd.Parameters.Add(param);
                }

                if (companyID > 0)
                {
                    varNames.Add("CompanyID=@CompanyID");
                    param = new SqlParameter("@CompanyID", SqlDbType.Int);
                    param.Value = companyID;
                    cmd.Parameters.Add(param);
                } //end if

                // At or above MinDate, unlike the strictly-greater tests elsewhere, so a birth
                // date equal to MinDate is written back. CheckDateTimeForNullValue in the setter
                // raises lower values to MinDate.
                if (dateOfBirth >= DBUtilities.MinDate)
                {
                    varNames.Add("DateOfBirth=@DateOfBirth");
                    param = new SqlParameter("@DateOfBirth", SqlDbType.DateTime);
                    param.Value = dateOfBirth;
                    cmd.Parameters.Add(param);
                } //end if

                if (firstName.Length > 0)
                {
                    varNames.Add("FirstName=@FirstName");
                    param = new SqlParameter("@FirstName", SqlDbType.NVarChar, 30);
                    param.Value = firstName;
                    cmd.Parameters.Add(param);
                } //end if

                if (lastName.Length > 0)
                {
                    varNames.Add("LastName=@LastName");
                    param = new SqlParameter("@LastName", SqlDbType.NVarChar, 30);
                    param.Value = lastName;
                    cmd.Parameters.Add(param);
                }

                // LastAccess is always in the SET list, so varNames is never empty and the UPDATE
                // text below is always built.
                varNames.Add("LastAccess=@LastAccess");
                param = new SqlParameter("@LastAccess", SqlDbType.DateTime);
                param.Value = lastAccess;
                cmd.Parameters.Add(param);

                // The update sends Notes as NText with no size, as the insert does. The setter
                // trims notes to 1073741823 characters, which matches the NText limit.
                if (notes.Length > 0)
                {
                    varNames.Add("Notes=@Notes");
                    param = new SqlParameter("@Notes", SqlDbType.NText);
                    param.Value = notes;
                    cmd.Parameters.Add(param);
                } //end if

                if (addressID >= 0)
                {
                    varNames.Add("AddressID=@AddressID");
                    param = new SqlParameter("@AddressID", SqlDbType.Int);
                    param.Value = addressID;
                    cmd.Parameters.Add(param);
                } //end if

                if (insuranceNumber.Length > 0)
                {
                    varNames.Add("InsuranceNumber=@InsuranceNumber");
                    param = new SqlParameter("@InsuranceNumber", SqlDbType.NVarChar, 50);
                    param.Value = insuranceNumber;
                    cmd.Parameters.Add(param);
                } //end if

                if (gender != PatientGender.Unknown)
                {
                    varNames.Add("Gender=@Gender");
                    param = new SqlParameter("@Gender", SqlDbType.SmallInt);
                    param.Value = (int)gender;
                    cmd.Parameters.Add(param);
                } //end if

                if (varNames.Count > 0)
                {
                    retVal.Append("UPDATE PatientDetails SET ");
                    for (int i = 0; i < varNames.Count; i++)
                    {
                        if (i == 0)
                        {
                            retVal.Append(varNames[i].ToString());
                        }
                        else
                        {
                            retVal.Append(", " + varNames[i].ToString());
                        }
                    } //end for
                    // The WHERE clause is appended last, after every SET assignment.
                    retVal.Append(postString);
                } //end if
                cmd.CommandText = retVal.ToString();
            }
            return cmd;

        }

        /// <summary>
        /// MemberwiseClone copies fields shallowly. The photo and timeStamp arrays and the image
        /// list are therefore shared with the copy, while changed and changedReason are copied as
        /// they are.
        /// </summary>
        public IPatientDetails Clone()
        {
            return (this.MemberwiseClone() as IPatientDetails);
        }

        #region IPatientDetails Members

        public List<IImages> ImageList
        {
            get
            {
                return imageList;
            }
            // The flag is raised only when a non-null list's count differs from imageCount. For
            // example, imageCount 0 and a list of 3 flags a change and stores 3, but a later,
            // different list of 3 does not. A null list never flags and leaves imageCount as it
            // was, yet changedReason is appended on every assignment.
            set
            {
                if (value != null)
                {
                    if (value.Count != imageCount)
                    {
                        changed = true;
                        imageCount = value.Count;
                    }
                }
                imageList = value;
                changedReason += "ImageList ";
            }
        }

        /// <summary>
        /// Matches image names case-insensitively under the current culture and stops at the first
        /// hit.
        /// </summary>
        public bool ImageListContainsKey(string key)
        {
            bool retVal = false;

            if (imageList != null)
            {
                foreach (IImages image in imageList)
                {
                    if (string.Compare(image.Name, key, true, System.Globalization.CultureInfo.CurrentCulture) == 0)
                    {
                        retVal = true;
                        break;
                    }
                }
            }

            return retVal;
        }

        //The ID in the database
        public int PatientID
        {
            get
            {
                return patientID;
            }
            set
            {
                // Same pattern as the other ID setters: the value is stored and the flag and
                // reason are updated only when it differs. changedReason keeps growing until the
                // Changed setter resets it.
                if (patientID != value)
                {
                    patientID = value;
                    changed = true;
                    changedReason += "PatientID ";
                }
            }
        }

        public int CompanyID
        {
            get
            {
                return companyID;
            }
            set
            {
                if (companyID != value)
                {
                    companyID = value;
                    changed = true;
                    changedReason += "CompanyID ";
                }
            }
        }

        //The ID in the Job report
        public int ImportID
        {
            get
            {
                return importID;
            }
            set
            {
                if (importID != value)
                {
                    importID = value;
                    changed = true;
                    changedReason += "ImportID ";
                }

            }
        }

        public bool Changed
        {
            get
            {
                return changed;
            }
            // Assigning either true or false resets changedReason to "Changed ". Clearing the flag
            // after a save therefore also discards the list of changed fields.
            set
            {
                changed = value;
                changedReason = string.Empty;
                changedReason += "Changed ";
            }
        }

        public DateTime DateOfBirth
        {
            get
            {
                return dateOfBirth;
            }
            set
            {
                // The change test compares the raw value, but the stored value is whatever
                // CheckDateTimeForNullValue returns. A value that it adjusts can therefore flag a
                // change even when the stored date ends up the same.
                if (dateOfBirth.CompareTo(value) != 0)
                {
                    changed = true;
                    changedReason += "DateOfBirth ";
                }

                dateOfBirth = DBUtilities.CheckDateTimeForNullValue(value);
            }
        }

        public String FirstName
        {
            get
            {
                return firstName;
            }
            // The comparison ignores case, so changing "smith" to "Smith" stores the new casing
            // without flagging a change. It compares the untruncated value, so a 40-character
            // value whose first 30 characters equal the stored name still flags one.
            set
            {
                if (string.Compare(firstName, value, true, System.Globalization.CultureInfo.CurrentCulture) != 0)
                {
                    changed = true;
                    changedReason += "FirstName ";
                }

                // check the length of the string for the database
                firstName = CheckStringLength("FirstName", value, 30);
            }
        }

        public String LastName
        {
            get
            {
                return lastName;
            }
            set
            {
                if (string.Compare(lastName, value, true, System.Globalization.CultureInfo.CurrentCulture) != 0)
                {
                    changed = true;
                    changedReason += "LastName ";
                }

                // check the length of the string for the database
                lastName = CheckStringLength("LastName", value, 30);
            }
        }

        public String Notes
        {
            get
            {
                return notes;
            }
            set
            {
                // Same case-insensitive test as FirstName. A null value throws in
                // CheckStringLength after the flag may already have been set.
                if (string.Compare(notes, value, true, System.Globalization.CultureInfo.CurrentCulture) != 0)
                {
                    changed = true;
                    changedReason += "Notes ";
                }

                // check the length of the string for the database
                notes = CheckStringLength("Notes", value, 1073741823);
            }
        }

        public String InsuranceNumber
        {
            get
            {
                return insuranceNumber;
            }
            set
            {
                if (string.Compare(insuranceNumber, value, true, System.Globalization.CultureInfo.CurrentCulture) != 0)
                {
                    changed = true;
                    changedReason += "InsuranceNumber ";
                }

                // check the length of the string for the database
                insuranceNumber = CheckStringLength("InsuranceNumber", value, 50);
            }
        }

        public DateTime LastAccess
        {
            get
            {
                return lastAccess;
            }
            set
            {
                // Compares exact DateTime values down to the tick, so two values in the same
                // second but with different ticks count as a change.
                if (lastAccess.CompareTo(value) != 0)
                {
                    lastAccess = value;
                    changed = true;
                    changedReason += "LastAccess ";
                }

                return;
            }

        }

        /// <summary>
        /// Unlike ToString, this trims the names and gives "?" alone when both are empty, where
        /// ToString gives "?, ?".
        /// </summary>
        public string DisplayName
        {
            get
            {
                return BuildDisplayName();
            }
        }

        public Guid PatientGUID
        {
            get
            {
                return patientGUID;
            }
            set
            {
                if (!patientGUID.Equals(value))
                {
                    patientGUID = value;
                    changed = true;
                    changedReason += "PatientGUID ";
                }
            }
        }
        public int AddressID
        {
            get
            {
                return addressID;
            }
            set
            {
                if (addressID != value)
                {
                    addressID = value;
                    changed = true;
                    changedReason += "AddressID ";
                } //end if

                return;
            }

        }
        public byte[] Photo
        {
            get
            {
                return photo;
            }
            set
            {
                // The array is replaced and flagged only when ByteArrayCompareWithHash reports
                // that the new and old arrays differ.
                if (!MELTAZA.ELNOREN.Tools.DBUtilities.ByteArrayCompareWithHash(value, photo))
                {
                    photo = value;
                    changed = true;
                    changedReason += "Photo ";
                } //end if

                return;
            }

        }
        public PatientGender Gender
        {
            get
            {
                return gender;
            }
            set
            {
                // Unlike most setters here, the value is assigned even when it is equal, which
                // leaves the field unchanged.
                if (gender != value)
                {
                    changed = true;
                    changedReason += "Gender ";
                } //end if
                gender = value;

                return;
            }
        }

        public string GenderString
        {
            get
            {
                // Enum ToString gives the member name. A numeric value with no named member comes
                // back as its number in text form.
                return (string)Gender.ToString();
            }
        }

        public byte[] TimeStamp
        {
            get
            {
                return timeStamp;
            }
            set
            {
                // changedReason still records TimeStamp, so it can name this field while Changed
                // stays false.
                if (!MELTAZA.ELNOREN.Tools.DBUtilities.ByteArrayCompareWithHash(value, timeStamp))
                {
                    timeStamp = value;
                    // Note that changing the database auto-updates
                    // the Timestamp field, so we do not 
                    // set the changed flag here
                    changedReason += "TimeStamp ";
                } //end if

                return;
            }
        }
        #endregion

        /// <summary>
        /// Unlike DisplayName, this keeps the names untrimmed and always adds a first-name part.
        /// For example, last "Lee" with an empty first name gives "Lee, ?", and two empty names
        /// give "?, ?".
        /// </summary>
        public override string ToString()
        {
            string retVal = string.Empty;

            // Add the last name
            if (lastName.Trim().Length > 0)
                retVal = lastName;
            else
                retVal = "?";

            // Add a separator
            if (firstName.Trim().Length > 0)
                retVal = retVal + ", " + firstName;
            else
                retVal = retVal + ", ?";

            return retVal;
        }
    }
}
