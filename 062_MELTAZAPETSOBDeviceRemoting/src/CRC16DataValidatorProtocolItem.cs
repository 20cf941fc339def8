/*
 * Computes a 16-bit CRC over bytes handed in one at a time by Listen, most significant bit first,
 * with generator 0x1021 and a register that Reset sets to zero. Post stores the register as the
 * item's Value. IsValid feeds the two received CRC bytes through the same register and accepts
 * when it ends at zero.
 */
using System;
using System.IO;

namespace MELTAZA.PETS.OBDeviceRemoting
{
    public class CRC16DataValidatorProtocolItem : DataValidatorProtocolItem
    {
        private UInt16 crcReg;
        /// <summary>
        /// Generator polynomial; PutByte XORs it in whenever the bit shifted out of the top was
        /// set.
        /// </summary>
        private UInt16 key = 0x1021;

        public CRC16DataValidatorProtocolItem()
        {
            // With Flip set, IsValid feeds the buffer's second byte first, and Value stores 16-bit
            // numbers byte-swapped.
            Flip = true;
        }



        #region Public methods


        /// <summary>
        /// Running a correct CRC through the register that produced it leaves zero, which is the
        /// test here. IsValid changes crcReg, so call it once per frame and Reset before the next
        /// frame. With a Width other than 2 no byte is fed, and the result only says whether the
        /// data alone left the register at zero.
        /// </summary>
        public override bool IsValid()
        {
            byte[] data;
            data = this.Buffer.GetBuffer();

            if (this.Width == 2 && this.Flip == true)
            {
                PutByte(data[1]);
                PutByte(data[0]);
            }
            else if (this.Width == 2)
            {
                PutByte(data[0]);
                PutByte(data[1]);
            }

            if (crcReg == 0) return(true);
                return(false);
        }

        public override void Reset()
        {
            base.Reset();

            crcReg = 0;

        }


        #endregion



        #region Private methods


        /// <summary>
        /// Example from a cleared register: byte 0x01 puts 0x0100 in the register, and seven shifts
        /// move the bit to 0x8000. The eighth shift pushes it out and XORs in 0x1021, leaving
        /// 0x1021.
        /// </summary>
        private void PutByte(byte ucByte)
        {
            crcReg = (UInt16)(crcReg ^ (ucByte << 8));
            
            for (int i = 0; i < 8; i++)
            {
                if ((crcReg & 0x8000) > 0)
                {
                    crcReg <<= 1;
                    crcReg = (UInt16)(crcReg ^ key);
                   
                }
                else
                {
		            crcReg <<= 1;
                }
            }
        }


  
        private void PutBytes(byte [] ucBytes,int iSize)
        {
            int i=0;

            for (i = 0; i < iSize; i++)
            {
                PutByte(ucBytes[i]);
            }


        }


        /// <summary>
        /// BinaryWriter writes little-endian, so buffer[0] is the low byte; with bFlip the high
        /// byte goes in first.
        /// </summary>
        private void PutCRC(bool bFlip, UInt16 uiCRC)
        {
            MemoryStream mstream;
            mstream = new MemoryStream();

            BinaryWriter writer = new BinaryWriter(mstream);

            writer.Write(uiCRC);

            byte[] buffer;
            buffer = mstream.GetBuffer();

            if (bFlip)
            {
                int i;
                for (i = 1; i >=0; i--)
                {
                    PutByte(buffer[i]);
                }
            }
            else
            {
                int i;
                for (i = 0; i < 2; i++)
                {
                    PutByte(buffer[i]);
                }
            }

            mstream.Close(); 

        }




        #endregion



        public override void Listen(byte data)
        {
            PutByte(data);
        }

        public override void Post()
        {
            base.Post();
            this.Value = crcReg;
        }

    }
}
