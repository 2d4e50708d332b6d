/*
 * A macro entry is one command byte followed by up to seven data bytes. The low three bits of the
 * command give the data length when the entry is read back.
 */
using System;

namespace SyviRen
{
    public class MacroItem
    {
        public byte Command;
        public byte[] Data = new byte[7];
        public int Length;

        public MacroItem()
        {

        }
        public MacroItem(byte Command, byte[] Data, int Length)
        {
            this.Command = Command;
            this.Data = Data;
            this.Length = Length;
        }

        public int WriteBuffer(Buffer b)
        {
            b.WriteUInt8(Command);
            for( int i = 0; i < Length; i++ )
            {
                b.WriteUInt8(Data[i]);
            }
            return Length + 1;
        }
        public int ReadBuffer(Buffer b)
        {
            Command = (byte) b.ReadUInt8();
            // For example, command 0x23 gives length 3 and an item size of 4. Lengths 0 to 7
            // always fit the seven-byte Data array.
            Length = Command & 7;
            for (int i = 0; i < Length; i++)
            {
                Data[i] = (byte)b.ReadUInt8();
            }
            return Length + 1;
        }
        public int WriteBuffer(int addr, Buffer b)
        {
            b.WritePos = addr;
            return WriteBuffer(b);
        }

        public int GetItemSize()
        {
            return 1 + Length;
        }

    }
}
