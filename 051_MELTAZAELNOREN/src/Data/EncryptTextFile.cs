namespace MELTAZA.ELNOREN.Data
{
    using System;
    using System.Data;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// This class handles encryption and decryption of XML
    /// </summary>
    public class EncryptTextFile
    {
        private string publicKey;
        private string privateKey;

        private const string encryptKey              = "KEY_HERE";
        private bool useEncryption;
        private DataSet dataSet;
        private bool writeSchema;
        private string key;
        private string xmlTxt;

        /// <summary>
        /// Constructs an instance of EncryptTextFile with certification and key for en-/decryption
        /// </summary>
        public EncryptTextFile()
        {
            this.writeSchema = true;
            this.useEncryption = true;
            this.xmlTxt = string.Empty;
            this.publicKey = "<RSAKeyValue><Modulus>PUBLIC_KEY_PLACEHOLDER</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
            this.privateKey = "<RSAKeyValue>PRIVATE_KEY_PLACEHOLDER</RSAKeyValue>";
        }


        /// <summary>
        /// Encrypts a DataSet
        /// </summary>
        /// <param name="fileName">Filename to save the encrypted file to</param>
        /// <param name="ds">The DataSet to encrypt</param>
        public static void EncryptDataSet(string fileName, DataSet ds)
        {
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
            
            decrypted = sr.ReadToEnd();

            return decrypted;
        }

        #region private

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

        private static string GenerateKey(string key)
        {
            ASCIIEncoding cod = new ASCIIEncoding();
            byte[] data = cod.GetBytes(key);

            DESCryptoServiceProvider des =
                (DESCryptoServiceProvider)DESCryptoServiceProvider.Create();
            des.Key = data;
            return ASCIIEncoding.ASCII.GetString(des.Key);
        }
        #endregion


    }
}
