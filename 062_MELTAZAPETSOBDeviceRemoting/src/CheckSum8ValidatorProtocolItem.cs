/*
 * Validates data with an 8-bit additive checksum. Listen adds each byte into crcSum, and Post
 * stores the sum as Value. IsValid compares the running sum with the Value read back from the
 * buffer.
 */
using System;

namespace MELTAZA.PETS.OBDeviceRemoting
{
    public class CheckSum8ValidatorProtocolItem : DataValidatorProtocolItem
    {

        private byte crcSum;


        


        public CheckSum8ValidatorProtocolItem()
        {
            
        }




        #region Public methods


        public override bool IsValid()
        {

            // An empty buffer holds no checksum to compare with, so it never passes.
            if (this.Buffer.Length == 0) return false;
            return (crcSum == this.Value);
        }

        public override void Reset()
        {
            base.Reset();

            crcSum = 0;

        }


        #endregion



        #region Private methods


        private void PutByte(byte ucByte)
        {
            // Byte addition wraps modulo 256: 0xF0 plus 0x20 leaves 0x10.
            crcSum += ucByte;


        }


  
        private void PutBytes(byte [] ucBytes,int iSize)
        {
            int i=0;

            for (i = 0; i < iSize; i++)
            {
                PutByte(ucBytes[i]);
            }


        }





        #endregion



        public override void Listen(byte data)
        {
            PutByte(data);
        }

        public override void Post()
        {
            base.Post();
            this.Value = crcSum;
        }



       


    }
}
