using System;

namespace MELTAZA.PETS.OBDeviceRemoting
{
    /// <summary>
    /// Base for checksum and CRC fields: Listen is fed each incoming byte, Post stores the result
    /// in Value, and IsValid compares it; this base accepts everything.
    /// </summary>
    public class DataValidatorProtocolItem:IntegerProtocolItem
    {
        public DataValidatorProtocolItem()
        {
        }




        #region Public methods


        /// <summary>
        /// Liest die ankommenden Protokoll-Daten 
        /// </summary>
        /// <param name="data">(Byte) Angekommenes Datenbyte</param>
        public virtual void Listen(byte data)
        {
            
        }




        /// <summary>
        /// Überprüft, ob die Daten noch valide sind
        /// </summary>
        /// <returns>(Boolean):  = true, wenn Daten Ok sind</returns>
        public virtual bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// Definiert die Byteanzahl der gültigen Daten
        /// </summary>
        public int Width
        {
            // Width is just another name for BufferSize, so it also selects how the inherited
            // Value is encoded.
            set { this.BufferSize = value; }
            get { return this.BufferSize; }
        }


        /// <summary>
        /// Wird aufgerufen nachdem die Daten hereinsind (Listen wird mehrmals aufgerufen, dann ist einmal Post fällig)
        /// </summary>
        public virtual void Post()
        {

        }





        #endregion






       


    }
}
