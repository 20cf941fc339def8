namespace MELTAZA.ELNOREN.Applications
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Data;
    using System.Data.SqlClient;

    #region Description
    /// <summary>
	/// Object to hold an image and its owner information.
	/// </summary>
    #endregion
    public class Images:IImages, IDisposable
	{
        #region Private Vars
        private byte[] image;
        private string fileName;
        private bool disposed;
        private ImageStatus status;
        private int imageID;
        private int ownerID;
        private string owner;
        private string name;
        #endregion // Private Vars

        #region Public Methods
        public Images()
		{
			this.disposed = false;
			// Members start as unknown, with -1 ids and empty strings, so the Build* methods pick
			// the right filters; fileName stays null.
			this.status = ImageStatus.unknwon;
			this.ownerID = -1;
			this.imageID = -1;
			this.owner = String.Empty;
			this.name = String.Empty;
		}
        #endregion // Public Methods

        #region Public Properties
        #region OriginalFilename
        #region Description
        /// <summary>
		/// Image file name.
		/// </summary>
        #endregion
        public string OriginalFilename
		{
			get {return fileName;  }
			set { fileName = value; }
		}
        #endregion // OriginalFilename
        #region Owner
        #region Description
        /// <summary>
		/// Owner of the image.
		/// </summary>
        #endregion
        public string Owner
		{
			//Table : Patient, where the imagename is = (Patient.Name).png 
			//Table : Images,  where the imagename is = (Images.Name).png app. only used by photos
			//Table : Customer, where the imagename is = (Customer.companyKey).png
			get 
			{
				return owner;
			}
			set 
			{  
				owner = value;
				// Assigning null throws here. Values over 50 characters are cut to 49, so a
				// 60-character owner is stored as its first 49.
				if (owner.Length > 50)
				{
                    owner = owner.Substring(0, 49);
				}
			}
		}
        #endregion // Owner
        #region Name
        #region Description
        /// <summary>
		/// The name of the image.
		/// </summary>
		/// <remarks>Name is unique per Owner and OwnerID</remarks>
        #endregion
        public string Name
		{
			get 
			{  
				return name; 
			}
			set 
			{
                // Trims before and after cutting: 55 characters become 49, then trailing blanks
                // are taken off. Assigning null throws.
                string tmp = value.Trim();
                if (tmp.Length > 50)
                {
                    tmp = tmp.Substring(0, 49);
                }
                name = tmp.Trim();
			}
		}
        #endregion // Name
        #region ImageID
        /// <summary>
		/// Unique ID per image
		/// </summary>
		/// <remarks>Unique table Images</remarks>
        public int ImageID
		{
			get 
			{  
				return imageID; 
			}
			set 
			{  
				imageID = value; 
			}
		}
        #endregion // ImageID
        #region ImageStatus
        #region Description
        /// <summary>
		/// Storage status of the image.
		/// </summary>
        #endregion
        public ImageStatus Status
		{
			get 
			{  
				return status; 
			}
			set 
			{  
				status = value; 
			}
		}
        #endregion // ImageStatus
        #region ImageBmp
        #region Description
        /// <summary>
		/// The photo bitmap image ready for presentation.
		/// </summary>
        #endregion
        public Bitmap ImageBmp
		{
			get 
			{  
				// Decodes the bytes on every get and returns a new Bitmap each time, which the
				// caller owns; with no image set this throws.
				return GetBitmap(image);  
			}
			set 
			{  
				// Stores the image as BMP bytes whatever its source format was.
				image = GetPhoto(value); 
			}
        }
        #endregion // ImageBmp
        #region OwnerID
        #region Description
        /// <summary>
		/// ID for the Owner, ie. PatientID
		/// </summary>
		/// <remarks>non unique ID only unique combined with Owner and name</remarks>
        #endregion
        public int OwnerID
		{
			get { return ownerID; }
			set { ownerID = value; }
		}
        #endregion // OwnerID
        #region ImageByte
        #region Description
        /// <summary>
		/// Byteaary representing an image.
		/// </summary>
		/// <remarks>Only change, when it is strictly required.</remarks>
        #endregion
        public object ImageByte
		{
			get{return this.image;}
			set
			{
				// Any value that is not an array, null included, is ignored and leaves the old
				// bytes in place; a non-byte array fails the cast.
				if(value is Array)
				{
					image = (byte[])value;
				}
			}
        }
        #endregion // ImageByte
        #endregion // Public Properties

		#region Private Methods
        #region GetBitmap
        #region Description
        /// <summary>
		/// Convert a byte array to a bitmap.
		/// </summary>
        #endregion
        private static Bitmap GetBitmap(byte[] photo)
		{
			// The stream stays open because a Bitmap needs its source stream for as long as the
			// Bitmap lives.
			MemoryStream ms = new MemoryStream(photo);
			Bitmap tmpbmp = new Bitmap(ms);
			return tmpbmp;
		}
        #endregion // GetBitmap
        #region GetPhoto
        #region Description
        /// <summary>
		/// Convert Bitmap to byte array.
		/// </summary>
		/// <returns>Byte array</returns>
        #endregion
        private static byte[] GetPhoto(Bitmap bmp)
		{
			byte[] tmpPhoto = null;
			MemoryStream ms = new MemoryStream();

			bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
			tmpPhoto = ms.ToArray();
						
			return (tmpPhoto);
        }
        #endregion // GetPhoto
        #endregion // Private Methods

        #region Public Methods
        #region ToString
        #region Description
        /// <summary>
		/// ToString() override.
		/// </summary>
        #endregion
        public override string ToString()
		{
			// Falls back from Name to the file name to the type name; fileName is null unless set,
			// and a null or empty file name is skipped.
			string ret = base.ToString();
			if (name.Length > 0)
			{
				ret = name;
			}
			else if (!String.IsNullOrEmpty(fileName))
			{
				ret = fileName;
			}
			return ret;
        }
        #endregion // ToString
        #region BuildDeleteCmd
        #region Description
        /// <summary>
		/// Build a delete command.
		/// </summary>
		/// <returns>SqlCommand</returns>
        #endregion
        public SqlCommand BuildDeleteCmd()
		{
			SqlParameter sqlParam = null;
			SqlCommand sqlCmd = null;

			// Prefers deleting by ImageID. Otherwise it needs Owner, Name and OwnerID all set; if
			// none apply it returns null, so callers must check.
			if (imageID >= 0)
			{
				sqlCmd = new SqlCommand();
				sqlCmd.CommandText = "DELETE FROM Images WHERE ImageID=@ImageID";
				sqlCmd.CommandType = CommandType.Text;				
				sqlParam = sqlCmd.Parameters.Add("@ImageID", SqlDbType.Int);
				sqlParam.Value =  imageID;
			}
			else if (name.Length > 0 && owner.Length > 0 && ownerID >= 0)
			{
				sqlCmd = new SqlCommand();
				sqlCmd.CommandText = "DELETE FROM Images WHERE Owner=@Owner AND Name=@Name AND OwnerID=@OwnerID";
				sqlCmd.CommandType = CommandType.Text;
				sqlParam = sqlCmd.Parameters.Add("@Owner", SqlDbType.NVarChar, 50);
				sqlParam.Value = owner;
				sqlParam = sqlCmd.Parameters.Add("@Name", SqlDbType.NVarChar, 50);
				sqlParam.Value = name;
				sqlParam = sqlCmd.Parameters.Add("@OwnerID", SqlDbType.Int);
				sqlParam.Value =  ownerID;
			}
			
			return sqlCmd;

        }
        #endregion // BuildDeleteCmd
        #region BuildInsertCmd
        #region Description
        /// <summary>
		/// Build insert command.
		/// </summary>
        #endregion
        public SqlCommand BuildInsertCmd()
		{
			SqlCommand sqlCmd = null;

			// Returns null when no image bytes are present. The database is expected to assign
			// ImageID.
			if (image != null)
			{
				SqlParameter sqlParam = null;

				sqlCmd = new SqlCommand();
				sqlCmd.CommandType = CommandType.Text;
				sqlCmd.CommandText = "Insert into Images (Owner, Image, Name, OwnerID) "
					+ "values (@Owner, @Image, @Name, @OwnerID)";
				sqlParam = sqlCmd.Parameters.Add("@Owner", SqlDbType.NChar);
				sqlParam.Value = owner;
				sqlParam = sqlCmd.Parameters.Add("@Image", SqlDbType.Image,image.Length);
				sqlParam.Value = this.image;			
				sqlParam = sqlCmd.Parameters.Add("@Name", SqlDbType.NChar);
				sqlParam.Value = name;
				sqlParam = sqlCmd.Parameters.Add("@OwnerID", SqlDbType.Int);
				sqlParam.Value = ownerID;
            }
			
			return sqlCmd;
        }
        #endregion // BuildInsertCmd
        #region BuildSelectCmd
        #region Description
        /// <summary>
		/// Build Select command.
		/// </summary>
        #endregion
        public SqlCommand BuildSelectCmd()
		{
			SqlParameter sqlPara = null;			
			SqlCommand sqlCmd = new SqlCommand();			
			// Filters on every member that is set, combined with AND; with none set it selects
			// every row.
			sqlCmd.CommandText = "SELECT * FROM Images";			
			sqlCmd.CommandType = CommandType.Text;
			
			if(imageID >= 0)
			{				
				sqlPara = sqlCmd.Parameters.Add("@ImageID", SqlDbType.Int);
				sqlPara.Value = imageID;
            }
			if(owner.Length > 0)
			{				
				sqlPara = sqlCmd.Parameters.Add("@Owner", SqlDbType.NVarChar);
				sqlPara.Value = owner;
			}
			if(name.Length > 0)
			{
				sqlPara = sqlCmd.Parameters.Add("@Name", SqlDbType.NVarChar);
				sqlPara.Value = name;
            }
			if (ownerID >= 0)
			{				
				sqlPara = sqlCmd.Parameters.Add("@OwnerID", SqlDbType.Int);
				sqlPara.Value = ownerID;
			}

			if(sqlCmd.Parameters.Count > 0)
			{
				sqlCmd.CommandText += " WHERE ";
				for (int i = 0; i < sqlCmd.Parameters.Count; i++)
				{
					sqlPara = sqlCmd.Parameters[i];
					// The column name is taken from the parameter name, e.g. "@OwnerID" gives
					// "OwnerID=@OwnerID".
					string paras = sqlPara.ParameterName.Replace("@",String.Empty);

					if (i == 0)
					{
						sqlCmd.CommandText += paras + "="  + sqlPara.ParameterName;
					}
					else
					{
						sqlCmd.CommandText +=  " AND " + paras + "="  + sqlPara.ParameterName;
					}
				}
			}
			return sqlCmd;
        }
        #endregion // BuildSelectCmd
        #region BuildUpdateCmd
        #region Description
        /// <summary>
		/// Build update command.
		/// </summary>
        #endregion
        public SqlCommand BuildUpdateCmd()
		{
			SqlParameter sqlParam = null;
			SqlCommand sqlCmd = new SqlCommand();
			
			sqlCmd.CommandType = CommandType.Text;
			// Every column is written, so all members must be loaded before the update or stored
			// values are overwritten.
			sqlCmd.CommandText = "UPDATE Images SET Owner=@Owner, Image=@Image, Name=@Name, OwnerID=@OwnerID ";
			sqlCmd.CommandText += "WHERE ImageID=@ImageID";				
			sqlParam = sqlCmd.Parameters.Add("@Owner", SqlDbType.NVarChar,50);
			sqlParam.Value = owner;
			sqlParam = sqlCmd.Parameters.Add("@Image", SqlDbType.Image);
			sqlParam.Value =  image;
			sqlParam = sqlCmd.Parameters.Add("@Name", SqlDbType.NVarChar,50);
			sqlParam.Value = name;
			sqlParam = sqlCmd.Parameters.Add("@ImageID", SqlDbType.Int);
			sqlParam.Value = imageID;
			sqlParam = sqlCmd.Parameters.Add("@OwnerID", SqlDbType.Int);
			sqlParam.Value = ownerID;
			
			return sqlCmd;
        }
        #endregion // BuildUpdateCmd
        #region Dispose
        #region Description
        /// <summary>
		/// Marks the object as disposed.
		/// </summary>
        #endregion
        public void Dispose()
		{
			// Only sets a flag; it frees nothing and no member checks the flag.
			if (!this.disposed)
			{
				this.disposed = true;
			}
        }
        #endregion // Dispose
        #endregion // Public Methods
    }
}
