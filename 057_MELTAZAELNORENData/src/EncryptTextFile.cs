using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Data; 
using System.Text.RegularExpressions;
using MELTAZA.ELNOREN.Tools;


namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// Summary description for EncryptTextFile.
	/// </summary>
	public class EncryptTextFile
	{
		private string publicKey;
		private string privateKey;
		private bool useEncryption;
		private System.Data.DataSet dataSet;
		private bool writeSchema;
		// the key used 
		private string key;
		/// <summary>
		/// The file code in front of the encrypted XML: the version mark of the files this class
		/// writes, by which an importer is chosen.
		/// </summary>
		internal const string LOCALE_STRING = "BD4XFile";
		/// <summary>
		/// The key of the files the program writes itself (EncryptDataSet) and reads back.
		/// </summary>
		internal const string encryptKey              = "KEY_HERE";
		/// <summary>
		/// Holds the decrypted and cleaned XML of the last encrypted DSReadXml. It is empty until
		/// then and is exposed by XML.
		/// </summary>
		private	string xmlTxt ="";
/// <summary>
/// Initializes a new instance of the <see cref="EncryptTextFile"/> class.
/// </summary>
		#region Constructor
		public EncryptTextFile()
		{
			writeSchema = true;
			useEncryption = true;
			xmlTxt = string.Empty;

			//xml representation of the public key
			publicKey = "<RSAKeyValue><Modulus>yTewhjFobpIW7NYNGN55pqdw3quDhH5A5wEKfCxeeFENTw1Esr9L/hBcsE01EB0/JkQRGeFDbNzRMnDmVHxDimh8NKaWfuWrk5Epwdczleis8dhCJ7SwRBLY9Gd2PvcJQwhSBVJiba07AMzim4pVf2IIHAqUB+ht4F2qRt9Kufk=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

			//xml representation of the private key
			privateKey = "<RSAKeyValue>PRIVATE_KEY_PLACEHOLDER</RSAKeyValue>";	
		}
		#endregion

		#region Properties
		public string XML 
		{ 
			get { return xmlTxt;  }
		}

		// Key
		public string Key
		{
			get { return key;  }
			set { key = value; }
		}

		// UseEncryption
		public bool UseEncryption
		{
			get { return useEncryption;  }
			set { useEncryption = value; }
		}

		// WriteSchema
		public bool WriteSchema
		{
			get { return writeSchema;  }
			set { writeSchema = value; }
		}
		public System.Data.DataSet DataSet 
		{
			get { return dataSet;  }
			set { dataSet = value; }
		}
		#endregion
		#region File Decryption Methods

		/// <summary>
		/// open the encrypted file passed in sInputFilename as a decrypting stream
		/// </summary>
		/// <param name="sInputFilename">Name of the inpput file.</param>
		/// <returns>this returns the fully populated cryptostream object<see cref="CryptoStream"/> </returns>
        private CryptoStream Decrypt(string sInputFilename)
		{
            // Stays null when the file does not exist. DecryptFile checks for the file before
            // calling.
            CryptoStream returnValue = null;
		    if (File.Exists( sInputFilename ) )
		    {
                // generate the key
                string keyString = GenerateKey(key); 

			    // open the input file
				FileStream fileStreamInput = new FileStream(sInputFilename, FileMode.Open, FileAccess.Read);

                // pin down key string so that the garbage collector can not move the object
                // while its memory is wiped below
                System.Runtime.InteropServices.GCHandle gcHandle = System.Runtime.InteropServices.GCHandle.Alloc(keyString, System.Runtime.InteropServices.GCHandleType.Pinned);
    
				// Create a des decryptor from the provider key
				DESCryptoServiceProvider desprovider = new DESCryptoServiceProvider();
				// The same 8 bytes serve as key and IV, so a reader must derive both the same way
				// as the writer.
				desprovider.Key = Encoding.ASCII.GetBytes( keyString );
				desprovider.IV  = Encoding.ASCII.GetBytes( keyString );
				ICryptoTransform icrypt = desprovider.CreateDecryptor();
				
				// Define the stream reader, load the encrypted file
				returnValue = new CryptoStream(fileStreamInput, icrypt, CryptoStreamMode.Read);

			    // by definition a UNICODE char occupies 2 bytes
                NativeMethods.ZeroMemory(gcHandle.AddrOfPinnedObject(), keyString.Length * 2);
          
                // make the key free for garbage collection
                gcHandle.Free();

			}
            return returnValue;
		}
		#endregion
		#region File Encryption methods

		/// <summary>
		/// Generates the key.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns></returns>
		private static string GenerateKey(string key)
		{
			ASCIIEncoding encode = new ASCIIEncoding();
			byte[] bks = encode.GetBytes(key);

			// Create a des encryptor from the provider key
			DESCryptoServiceProvider desencryptor =  (DESCryptoServiceProvider) DESCryptoServiceProvider.Create() ;
			desencryptor.Key = bks;
			
			// Setting Key only checks the bytes: it throws unless there are exactly 8 and they are
			// not a weak DES key. The same characters come back, except that any non-ASCII
			// character has become '?'. A null key throws ArgumentNullException, so Key must be
			// set before the instance methods are used.
			return ASCIIEncoding.ASCII.GetString( desencryptor.Key );
	
		} // GenerateKey


		/// <summary>
		/// encrypt the file passed in sInputFilename and write the encryped results to sOutputFilename
		/// </summary>
		/// <param name="sInputFilename">Name of the inpput file.</param>
		/// <param name="sOutputFilename">Name of the output file.</param>
		public void EncryptFile (string sInputFilename, string sOutputFilename)
		{
			string keyString = GenerateKey( key );

			if ( File.Exists( sInputFilename ) )
			{
				if ( this.useEncryption)
				{
					// pin down the key string so that the garbage collector can not move the object
					// while its memory is wiped below
					System.Runtime.InteropServices.GCHandle gcHandle = System.Runtime.InteropServices.GCHandle.Alloc( keyString, System.Runtime.InteropServices.GCHandleType.Pinned );
    
                    // open the input file
					FileStream fileStreamInput = new FileStream( sInputFilename, FileMode.Open, FileAccess.Read );
	
                    // create the output file
					FileStream fileStreamOutput = new FileStream( sOutputFilename, FileMode.Create, FileAccess.Write );
	
					// Create a des encryptor from the provider key
					DESCryptoServiceProvider desprovider = new DESCryptoServiceProvider();
					desprovider.Key = Encoding.ASCII.GetBytes( keyString );
					desprovider.IV  = Encoding.ASCII.GetBytes( keyString );
					ICryptoTransform icrypt = desprovider.CreateEncryptor();
				
					// Define the stream receiver, 
					CryptoStream cryptStream = new CryptoStream( fileStreamOutput, icrypt, CryptoStreamMode.Write);
				
					// Read the file to encrypt
					// The whole file has to be loaded into memory
					byte[] inBuffer = new byte[fileStreamInput.Length];
					// The whole input is held in memory and read with a single call.
					fileStreamInput.Read( inBuffer, 0, inBuffer.Length );
				
					//encrypt the file
					cryptStream.Write ( inBuffer, 0, inBuffer.Length);
			
					// close the files
					cryptStream.Close();
					// The crypto stream was closed first so its final padded block reaches the
					// output file. Closing it also closes fileStreamOutput.
					fileStreamInput.Close();
					fileStreamOutput.Close() ;
					
					// by definition a UNICODE char occupies 2 bytes
				    NativeMethods.ZeroMemory(gcHandle.AddrOfPinnedObject(), keyString.Length * 2);
          
                    // make the key free for garbage collection
                    gcHandle.Free();
				}
				else
				{
					// With encryption off, the file is copied unchanged and any existing output is
					// overwritten.
					System.IO.File.Copy(sInputFilename, sOutputFilename, true);
				}
			}
		}// End EncryptFile

			
		/// <summary>
		/// decrypt the encrypted file passed in sInputFilename and write the string results to resulting file
		/// </summary>
		/// <param name="sInputFilename">Name of the inpput file.</param>
		/// <param name="sOutputFilename">Name of the output file.</param>
		public void DecryptFile ( string sInputFilename, string sOutputFilename )
		{
			
			if ( File.Exists( sInputFilename ) )
			{
				if ( this.useEncryption)
				{
					CryptoStream cryptStream = Decrypt(sInputFilename);
					StreamWriter outStreamWriter = new StreamWriter( sOutputFilename);
				
					// Read all of the decrypted file and write it to the output file
					outStreamWriter.Write(new StreamReader(cryptStream).ReadToEnd());
					// Close the open files
					outStreamWriter.Flush();
					outStreamWriter.Close();
					cryptStream.Close();
				}
				else
				{
					System.IO.File.Copy(sInputFilename, sOutputFilename, true);
				}
			} 
		} // End Decrypt
		#endregion

		#region Key
		/// <summary>
		/// decrypt the string
		/// </summary>
		/// <param name="toDecrypt">Bytes to be decrypted</param>
		/// <returns>this returns the decrypted string</returns>
		public string DecryptWithKey( byte[] toDecrypt)
		{
			string returnString = string.Empty;

			// Returns an empty string when encryption is off.
			if ( this.useEncryption)
			{
				// Create a des decryptor from the provider key
				DESCryptoServiceProvider desprovider = new DESCryptoServiceProvider();
				desprovider.Key = Encoding.ASCII.GetBytes( GenerateKey( key ) );
				desprovider.IV  = Encoding.ASCII.GetBytes( GenerateKey( key ) );
				ICryptoTransform icrypt = desprovider.CreateDecryptor();
			
				CryptoStream cryptStream = new CryptoStream(new MemoryStream(toDecrypt), icrypt, CryptoStreamMode.Read);
			
				// Read the entire stream to return the decrypted string
				returnString = new StreamReader(cryptStream).ReadToEnd(); // now we have a big string
			}
			return returnString;
		}


		public byte[] EncryptWithKey( string toEncrypt)
		{
			// Returns null when encryption is off, so callers that concatenate the result need
			// encryption on.
			byte[] returnValue = null;

			if ( this.useEncryption)
			{
				// Create an DES encryptor from the provider key
				DESCryptoServiceProvider desprovider = new DESCryptoServiceProvider();
				desprovider.Key = Encoding.ASCII.GetBytes( GenerateKey( key) );
				desprovider.IV  = Encoding.ASCII.GetBytes( GenerateKey( key) );
				ICryptoTransform icrypt = desprovider.CreateEncryptor();
				MemoryStream stream = new MemoryStream();

				// Define the stream receiver, 
				CryptoStream cryptStream = new CryptoStream(stream, icrypt, CryptoStreamMode.Write);
			
				// Read the string to encrypt into the stream
				byte[] byteArray = Encoding.UTF8.GetBytes( toEncrypt );
				cryptStream.Write(byteArray, 0, byteArray.Length);

				// Close the crypto stream
				cryptStream.FlushFinalBlock();

				// ToArray is called only after FlushFinalBlock, so the padded last block is
				// included.
				returnValue = stream.ToArray();

				stream.Close();
				cryptStream.Close();
				cryptStream.Clear();
				desprovider.Clear();
			}
			return returnValue;
		}
		// End EncryptString

		#endregion


		#region File Read And Write Methods

		/// <summary>
		/// Writes xml.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		public void DSWriteXml(string fileName, string xml)
		{

				
			// With encryption off, this overload writes no file at all.
			if (this.useEncryption)
			{
				byte[] encryptVal = EncryptWithKey(xml);

				// The UTF-8 bytes of LOCALE_STRING go first, so the file starts with the code that
				// tells importers which format it is.
				byte[] localeString = UTF8Encoding.UTF8.GetBytes(LOCALE_STRING);

				byte[] appendString = new byte[encryptVal.Length + localeString.Length];
				Array.Copy(localeString, 0, appendString, 0, localeString.Length);
				Array.Copy(encryptVal, 0, appendString, localeString.Length, encryptVal.Length);
				
				using( FileStream fileStream = new FileStream( fileName, FileMode.Create, FileAccess.Write ) )
				{
					using( BinaryWriter writer = new BinaryWriter ( fileStream, System.Text.Encoding.UTF8 ) )
					{
						// Write(byte[]) adds no length prefix. The file is exactly the UTF-8 file
						// code followed by the ciphertext, which is the layout DSReadXml expects.
						writer.Write( appendString );
						writer.Flush();
					}
				}
			}
		} // End WriteXml
		/// <summary>
		/// Writes xml.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="ds">The ds.</param>
		public void DSWriteXml(string fileName, System.Data.DataSet ds)
		{

				
			if (this.useEncryption)
			{
				MemoryStream stream = new MemoryStream();
				StreamWriter reader = new StreamWriter( stream, System.Text.Encoding.UTF8);

				// encrypt the file
				if(writeSchema == true )
				{
					ds.WriteXml(reader,XmlWriteMode.WriteSchema);
				}
				else
				{
					ds.WriteXml(reader,XmlWriteMode.IgnoreSchema);
				}

				// Rewinds the stream so that the XML just written is read back from its start.
				stream.Position = 0;
				StreamReader strReader = new StreamReader(stream, System.Text.Encoding.UTF8 );

				byte[]encryptVal = EncryptWithKey(strReader.ReadToEnd());

				byte[] localeString = UTF8Encoding.UTF8.GetBytes(LOCALE_STRING);

				byte[] appendString = new byte[encryptVal.Length + localeString.Length];
				Array.Copy(localeString, 0, appendString, 0, localeString.Length);
				Array.Copy(encryptVal, 0, appendString, localeString.Length, encryptVal.Length);
				
				using( FileStream fileStream = new FileStream( fileName, FileMode.Create, FileAccess.Write ) )
				{
					using( BinaryWriter writer = new BinaryWriter ( fileStream, System.Text.Encoding.UTF8 ) )
					{
						writer.Write( appendString );
						writer.Flush();
					}
				}
			}
			else
			{
				if(writeSchema == true)
				{
					ds.WriteXml(fileName,XmlWriteMode.WriteSchema);
				}
				else
				{
					ds.WriteXml(fileName,XmlWriteMode.IgnoreSchema);
				}
			}
		} // End WriteXml
		

		/// <summary>
		/// reads the specified fully pathed Xml file into the passed dataset
		/// </summary>
		/// <param name="sInputFilename">The fully pathed filename.</param>
		/// <param name="ds">the dataset to read the xml file into</param>
		public void DSReadXml(string sInputFilename, System.Data.DataSet ds)
		{
			// A missing file leaves ds untouched.
			if (File.Exists(sInputFilename))
			{
				if(this.useEncryption)
				{
					// read into the byte array the whole encrypted file
					FileStream fileD = new FileStream(sInputFilename, FileMode.Open, FileAccess.Read);
					FileInfo infoD = new FileInfo(sInputFilename);
					int fileCountD = (int)infoD.Length;
					byte[]tmpLocaleStringD = new byte[fileCountD];
	
					BinaryReader binReaderD = new BinaryReader ( fileD, System.Text.Encoding.UTF8);
					binReaderD.Read(tmpLocaleStringD, 0, fileCountD);
					fileD.Close();

					// the local ID is at the front, needs to be removed
					byte[] localeString = UTF8Encoding.UTF8.GetBytes(LOCALE_STRING);
					// The leading file code is skipped by length, not compared. A file shorter
					// than the code gives a negative size, and the allocation throws
					// OverflowException.
					byte[] encryptVal = new byte[fileCountD - localeString.Length];

					Array.Copy(tmpLocaleStringD,localeString.Length,encryptVal ,0, encryptVal.Length);

					// decrypt the file
					xmlTxt = DecryptWithKey(encryptVal);

					WriteXMLFiletoDisk(@"C:\Temp\ImportedBD4_org.xml");
					// In the DataBlob OrderData and JobData values, this drops the text between
					// <Value> and the escaped BlobDataSet start tag. The patterns need CRLF line
					// breaks; with bare LF nothing matches and the XML is left as it is.
					xmlTxt = CleanXmlBlobImport(xmlTxt);
					WriteXMLFiletoDisk(@"C:\Temp\ImportedBD4_fixed.xml");
					
					byte[] array = System.Text.UTF8Encoding.UTF8.GetBytes(xmlTxt);
                
					
					MemoryStream stream = new MemoryStream(array);

					using(System.IO.StreamReader reader = new System.IO.StreamReader( stream ) )
					{
						try
						{
							// A parse failure is only written to the console, so ds may be left
							// empty or partly filled.
							ds.ReadXml(reader);
						}
						catch(Exception msg)
						{
							Console.WriteLine(msg.Message);
                        
						}
					}
				}
				else
				{
					ds.ReadXml (sInputFilename);
				}
			}
		} // End DSReadXml


		private void WriteXMLFiletoDisk(string fullFilename) 
		{
		} // End WriteXMLFiletoDisk


        private static string CleanXmlBlobImport(string xml)
        {
            if (xml != null)
            {
                // The greedy .+ does not cross a line break, so the removal runs to the last
                // escaped BlobDataSet tag on the same line.
                string REGEX_PATTERN = @"(ObjectName>DataBlob</ObjectName>\r\n[ \t]*<FieldName>OrderData</FieldName>\r\n[ \t]*<Value>)(.+)" + @"(&lt;BlobDataSet&gt;)";
                xml = Regex.Replace(xml, REGEX_PATTERN, @"$1$3");

                REGEX_PATTERN = @"(ObjectName>DataBlob</ObjectName>\r\n[ \t]*<FieldName>JobData</FieldName>\r\n[ \t]*<Value>)(.+)" + @"(&lt;BlobDataSet&gt;)";
                xml = Regex.Replace(xml, REGEX_PATTERN, @"$1$3");
            }
            return xml;
        } // End CleanXmlBlobImport


		#endregion

		#region Program's own key

        /// <summary>
        /// Encrypts a DataSet
        /// </summary>
        /// <param name="fileName">Filename to save the encrypted file to</param>
        /// <param name="ds">The DataSet to encrypt</param>
        public static void EncryptDataSet(string fileName, DataSet ds)
        {
            // This default equals LOCALE_STRING, but these files are encrypted with encryptKey
            // rather than the instance Key.
            EncryptDataSet(fileName, ds, "BD4XFile");
        }

        /// <summary>
        /// Encrypts a DataSet
        /// </summary>
        /// <param name="fileName">Filename to save the encrypted file to</param>
        /// <param name="ds">The DataSet to encrypt</param>
        /// <param name="fileCode">A string with extra information about the file, e.g the type of file</param>
        public static void EncryptDataSet(string fileName, DataSet ds, string fileCode)
        {
            MemoryStream xmlStr = new MemoryStream();
            StreamWriter sw = new StreamWriter(xmlStr, ASCIIEncoding.UTF8);
            ds.WriteXml(sw, XmlWriteMode.WriteSchema);

            xmlStr.Position = 0;
            StreamReader sr = new StreamReader(xmlStr, ASCIIEncoding.UTF8);
            // Uses the program's fixed key, so DecryptString is the only match. DecryptWithKey
            // matches only if Key holds the same value.
            byte[] toEncrypt = EncryptTextFile.EncryptString(sr.ReadToEnd());
            byte[] fileCodeBytes = ASCIIEncoding.UTF8.GetBytes(fileCode);
            byte[] encrypted2 = new byte[toEncrypt.Length + fileCodeBytes.Length];
            System.Array.Copy(fileCodeBytes, 0, encrypted2, 0, fileCodeBytes.Length);
            System.Array.Copy(toEncrypt, 0, encrypted2, fileCodeBytes.Length, toEncrypt.Length);
            
            EncryptTextFile.SaveFile(fileName, encrypted2);
        }

        /// <summary>
        /// Encrypts a string
        /// </summary>
        /// <param name="str">The string to be encrypted</param>
        /// <returns>The encrypted string as a byte array</returns>
        public static byte[] EncryptString(string str)
        {
            byte[] encrypted = null;
            ICryptoTransform encryptor = CreateEncryptor();
            MemoryStream ms = new MemoryStream();

            CryptoStream encryptStream = new CryptoStream(ms, encryptor, CryptoStreamMode.Write);

            byte[] toEncrypt = ASCIIEncoding.UTF8.GetBytes(str);
            encryptStream.Write(toEncrypt, 0, toEncrypt.Length);
            encryptStream.FlushFinalBlock();

            encrypted = ms.ToArray();
            encryptStream.Close();
            return encrypted;
        }

        /// <summary>
        /// Decrypts a string
        /// </summary>
        /// <param name="toDecrypt">The string to be decrypted as a byte array</param>
        /// <returns></returns>
        public static string DecryptString(byte[] toDecrypt)
        {
            string decrypted = string.Empty;
            ICryptoTransform decryptor = CreateDecryptor();
            MemoryStream msDecrypt = new MemoryStream(toDecrypt);
            CryptoStream decryptStream = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
            StreamReader sr = new StreamReader(decryptStream);
            
            // The reader's default UTF-8 decoding matches the UTF-8 bytes that EncryptString
            // encrypts.
            decrypted = sr.ReadToEnd();

            return decrypted;
        }

        private static void SaveFile(string fileName, byte[] buffer)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                using (BinaryWriter bw = new BinaryWriter(fs, UTF8Encoding.UTF8))
                {
                    bw.Write(buffer);
                    bw.Flush();
                }
            }
        }

        private static ICryptoTransform CreateDecryptor()
        {
            DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
            provider.Key = ASCIIEncoding.ASCII.GetBytes(GenerateKey(encryptKey));
            provider.IV= ASCIIEncoding.ASCII.GetBytes(GenerateKey(encryptKey));
            ICryptoTransform decryptor = provider.CreateDecryptor();
            return decryptor;
        }

        private static ICryptoTransform CreateEncryptor()
        {
            DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
            provider.Key = ASCIIEncoding.ASCII.GetBytes(GenerateKey(encryptKey));
            provider.IV = ASCIIEncoding.ASCII.GetBytes(GenerateKey(encryptKey));
            ICryptoTransform encryptor = provider.CreateEncryptor();
            return encryptor;
        }
		#endregion

		#region Asymmetric Key

		/// <summary>
		/// encrypt a string ensure that it does not exceed 256 char
		/// </summary>
		/// <param name="str">String to be encrypted</param>
		/// <returns>this return the encrypted string</returns>
		public string EncryptData(string str)
		{
			try
			{
				// class RSA asymetric key class
				RSACryptoServiceProvider cryptoServiceProvider = new RSACryptoServiceProvider();
				cryptoServiceProvider.FromXmlString (publicKey);
				// false selects PKCS#1 v1.5 padding, which caps the input at the key size in bytes
				// minus 11. Longer text throws CryptographicException.
				byte[] toEncrypt = cryptoServiceProvider.Encrypt( new UTF8Encoding().GetBytes(str), false );
				StringBuilder sb = new StringBuilder ();

				// convert the bytes into a human readable format
				for (int i =0; i < toEncrypt.Length;i++)
				{
					// Bytes are written as decimal numbers separated by single spaces, with no
					// trailing space. For example, bytes 12, 200, 5 give "12 200 5".
					if ( i != toEncrypt.Length - 1)
						sb.Append (toEncrypt[i].ToString() + " ");
					else
						sb.Append (toEncrypt[i].ToString() );
				}
				return sb.ToString();
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// decrypt a asymetrically encrypted string
		/// </summary>
		/// <param name="str">string to be decrypted</param>
		/// <returns>this returns the decrypted string</returns>
		public string DecryptData(string str)
		{
			try
			{
				// class RSA asymetric key class
				RSACryptoServiceProvider cryptoService = new RSACryptoServiceProvider();
				cryptoService.FromXmlString ( privateKey );
			
				byte[] toDecrypt = new UTF8Encoding().GetBytes( str );
				byte[] fromEncrypt = cryptoService.Decrypt( toDecrypt, false );
				StringBuilder sb = new StringBuilder ();
				for (int i =0; i < fromEncrypt.Length;i++)
				{					
					sb.Append(Convert.ToChar (fromEncrypt[i]));
				}
				return sb.ToString();
			}
			catch (Exception ex)
			{
				// On failure the exception text is returned as the result instead of being thrown.
				return ex.ToString();
			}
		}
		#endregion
	}
}
