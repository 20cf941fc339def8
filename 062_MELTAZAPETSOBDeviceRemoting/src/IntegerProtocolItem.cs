/*
 * Reads and writes an integer of 1, 2 or 4 bytes in the inherited buffer, sized by BufferSize,
 * using the little-endian layout of BinaryWriter and BinaryReader. Flip swaps the two bytes of
 * 16-bit values through flipInt16; 1- and 4-byte values ignore it.
 */
using System;

namespace MELTAZA.PETS.OBDeviceRemoting
{
    public class IntegerProtocolItem : BufferProtocolItem
    {

        private bool bflip;
        public bool Flip
        {
            set
            {
                bflip = value;
            }
            get
            {
                return bflip;
            }
        }
        public IntegerProtocolItem()
            : base()
        {

        }

        /// <summary>
        /// Reverses the first size bytes into a new array; for size 2 this swaps the pair.
        /// </summary>
        private byte[] flipBytes(byte[] bytes, int size)
        {
            byte[] bRes = new byte[size];

            for (int i = 0; i < size;i++)
                bRes[bRes.Length - i-1] = bytes[i];

            return bRes;

        }


        /// <summary>
        /// Example: with Flip set, 0x1234 is written as 34 12, reversed to 12 34, and read back as
        /// 0x3412.
        /// </summary>
        private UInt16 flipInt16(UInt16 data)
        {
            if (!bflip) return data;
            System.IO.MemoryStream mstream = new System.IO.MemoryStream();
            System.IO.BinaryWriter   writer = new System.IO.BinaryWriter(mstream);
            System.IO.BinaryReader   reader = new System.IO.BinaryReader(mstream);
            writer.Write(data);

            byte[] bytes = flipBytes(mstream.GetBuffer(), 2);
            // Truncating to zero also moves the position to zero, so the reversed bytes overwrite
            // from the start. Position must still be reset after writing, before the read.
            mstream.SetLength(0);
            writer.Write(bytes);
            mstream.Position = 0;
            UInt16 res = reader.ReadUInt16();

            mstream.Close();

            return res;
            

        }


        /// <summary>
        /// Setting clears the buffer first. A 1-byte item keeps only the low byte, so 300 is stored
        /// as 44. A BufferSize of 3, or any other unlisted size, stores nothing, and reading such a
        /// size returns 0.
        /// </summary>
        public int Value
        {
            set
            {
                this.Buffer.SetLength(0);
                System.IO.BinaryWriter writer = new System.IO.BinaryWriter(this.Buffer);

                switch (this.BufferSize)
                {
                    case 1: writer.Write((byte)value); break;
                    case 2: writer.Write(flipInt16((UInt16)value)); break;
                    case 3: break;
                    case 4: writer.Write(value); break;
                }

            }
            get
            {
                System.IO.BinaryReader reader = new System.IO.BinaryReader(this.Buffer);
                // Reading always starts at the beginning, whatever position an earlier write left.
                reader.BaseStream.Position = 0;

                switch (this.BufferSize)
                {
                    case 1: return reader.ReadByte();
                    case 2: return flipInt16(reader.ReadUInt16());
                    case 4: return reader.ReadInt32();
                    default: return 0;
                }


            }
        }


    }
}
