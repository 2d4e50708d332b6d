/*
 * A fixed-size byte array with separate read and write cursors that serves as a memory image.
 * Typed accessors move the cursors little-endian, byte by byte. The same image can be filled or
 * cleared, shown as a hex dump, exported as a C array, or saved to and loaded from Intel HEX text.
 * The address overloads only set the matching cursor and then call the cursor-based version, so
 * later calls continue from where the last one stopped.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace SyviRen
{
    public class Buffer  
    {
        /// <summary>
        /// Intel HEX record types. Only Data and ExtLin change anything when a file is loaded.
        /// </summary>
        enum hexRecordType {  Data = 0, Eof = 1, ExtSeg = 2, ExtLin = 4 }
        protected Byte[] data;
        /// <summary>
        /// Set only by the constructor; replacing the array through Data leaves it unchanged, and
        /// dumps and saves use it as the limit.
        /// </summary>
        int size;
        int writePos;
        int readPos;
        /// <summary>
        /// Upper address bits from the last type-04 record. It is never reset, so it carries over
        /// between lines and between loads.
        /// </summary>
        int hexBaseAddress;
        public int WritePos
        {
            get { return writePos; }
            set { writePos = value; }
        }
        public int ReadPos
        {
            get { return readPos; }
            set { readPos = value; }
        }
        public int Size
        {
            get { return size; }
        }
        public Byte[] Data
        {
            get { return data; }
            set { data = value; }
        }
        public Buffer(Int32 size)
        {
            data = new Byte[size];
            this.size = size;

        }
        /// <summary>
        /// Writes without a bounds check and leaves writePos just past the filled range.
        /// </summary>
        public int Fill( int value, int numBytes)
        {
            for (int i = 0; i < numBytes; i++)
            {
                data[writePos++] = (byte)value;
            }
            return numBytes;
        }
        public int Fill(int addr,  int value, int numBytes)
        {
            WritePos = addr;
            return Fill(value, numBytes);
        }




        /// <summary>
        /// Resets writePos but not readPos.
        /// </summary>
        public void Clear(byte value)
        {
            writePos = 0;

            for (int i = 0; i < size; i++)
            {
                this.data[i] = value;


            }

        }
        public void Clear()
        {
            this.Clear(0);
        }
  
        public int WriteUInt8(int addr, Int32 Value)
        {
            writePos = addr;
            return WriteUInt8(Value);
        }
        public int WriteUInt16(int addr, Int32 Value)
        {
            writePos = addr;
            return WriteUInt16(Value);
        }
        public int WriteUInt32(int addr, Int32 Value)
        {
            writePos = addr;
            return WriteUInt32(Value);
        }
        /// <summary>
        /// At the end of the array the byte is dropped, the cursor stays put and the method returns
        /// 0. Callers sum these returns to get the count of bytes actually written.
        /// </summary>
        public int WriteUInt8(Int32 Value)
        {
            if( writePos < data.Length )
            {
                data[writePos++] = (byte)Value;
                return 1;
            }
            return 0;
        }
        public int WriteUInt16(Int32 Value)
        {

            // Low byte first. For example, 0x1234 is stored as 34 12.
            return WriteUInt8(Value) + WriteUInt8(Value >> 8);

        }
        public int WriteUInt32(Int32 Value)
        {

            return WriteUInt8(Value) + WriteUInt8(Value >> 8) + WriteUInt8(Value >> 16) + WriteUInt8(Value >> 24);

        }
        /// <summary>
        /// Reading past the end yields 0 without moving the cursor, so callers cannot tell this
        /// from a real zero byte.
        /// </summary>
        public int ReadUInt8()
        {
            if( readPos < data.Length )
            {
              return data[readPos++]  ;
            }
            else
            {
                return 0;
            }

        }
        public int ReadUInt8(int addr)
        {
            ReadPos = addr;
            return ReadUInt8();
        }
        public int ReadUInt16()
        {
            // C# evaluates operands left to right, so the first byte read becomes the low byte.
            // Bytes 34 12 give 0x1234.
            return (ReadUInt8() + (ReadUInt8() << 8)) ;

        }
         public int ReadUInt16(int addr)
        {
            ReadPos = addr;
            return ReadUInt16();
        }
       public int ReadUInt32()
        {
            // Built from two 16-bit halves. A high half of 0x8000 or more yields a negative int.
            return ReadUInt16() + (ReadUInt16() << 16) ;
        }
        public int ReadUInt32(int addr)
        {
            ReadPos = addr;
            return ReadUInt32();
        }

        public int WriteString(int addr, String str, bool unicode)
        {
            this.writePos = addr;
            return this.WriteString(str, unicode);
        }

        // read and write string to buffer
        public int WriteString(String str, bool unicode)
        {
            int i;
            int bytesPerChar;
            if(unicode)
            {
                bytesPerChar = 2;
            }
            else
            {
                bytesPerChar = 1;
            }
            for( i = 0; i < str.Length; i++)
            {
                this.WriteUInt8(str[i]);
                if(unicode)
                {
                    this.WriteUInt8(0);
                }
            }
            return str.Length * bytesPerChar;
        }
        /// <summary>
        /// Collects bytes up to a zero byte and returns the bytes consumed, including that zero.
        /// Past the end, ReadUInt8 returns 0 and ends the loop.
        /// </summary>
        public int ReadString(ref string str)
        {
            str = "";
            char c = ' ';
            int start = this.readPos;
            do
            {
          
                c = (char)this.ReadUInt8();
                if( c != 0)
                {
                str += c;
                }
            } while (c != 0);
            return this.readPos - start;
        }


        // hex dump
        public string ToString(int addr, int numBytes)
        {
            int i;
            string strLeft = addr.ToString("X4") + ": ";
            string strRight = "";
            for (i = 0; i < numBytes; i++ )
            {
                strLeft += data[addr + i].ToString("X2") + " ";
                char key = (char)data[addr + i];
                if (key > 32 && key < 128)
                {
                    strRight = strRight + key;
                }
                else
                {
                    strRight += ".";

                }
            }
            return strLeft + strRight;
        }
        
        /// <summary>
        /// Adds lines from addr up to size, with a shorter final line. For size 40 at 16 per line,
        /// this gives lines of 16, 16 and 8 bytes; then lineLength becomes 0 and the loop stops.
        /// </summary>
        public void WriteToListBox(ListBox lstBox, int addr, int numBytesLine, int numLines)
        {
            int lineLength;
            int i = addr;
            do
            {
                lineLength = numBytesLine;
                if(i + numBytesLine > size )
                {
                    lineLength = size - i;
                }
                if(lineLength > 0)
                { 
lstBox.Items.Add(this.ToString( i, lineLength ) );
                }
                i += lineLength;
            } while (lineLength > 0);
        }

        public void ExportToFile(string filename, int addr, int numBytesLine, int numLines)
        {
            FileInfo file = new FileInfo(filename);
            FileStream stream = file.Open(FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            StreamWriter writer = new StreamWriter(stream);
            int i, u;
            try
            {
                writer.WriteLine("#include " + '"' + "config.h" + '"');
                writer.WriteLine("#include " + '"' + "arcazeconfig.h" + '"');
                writer.WriteLine("tMacro* ptrMacroTab = 0;");
            
                writer.WriteLine("const U8 MacroTab[] __attribute__((at(CONFIGSECTOR_ADDR))) =");
                writer.WriteLine("{");

            

                // Bytes are taken from index 0 row by row. Only the very last byte has no trailing
                // comma.
                for (i = 0; i < numLines; i++)
                {
                    writer.Write("  ");
                    for (u = 0; u < numBytesLine; u++)
                    {
                        writer.Write("0x" + data[i * numBytesLine + u].ToString("X2"));
                        writer.Write((u == (numBytesLine - 1)) && (i == (numLines - 1)) ? "" : ",");
                    }
                    writer.WriteLine("");
                }
                writer.WriteLine("};");
            }
            finally
            {
                writer.Close();
            }
        }

        public int WriteArray(byte[] b, int startaddr, int length)
        {
            for (int i = 0; i < length; i++)
            {
                WriteUInt8(b[i + startaddr]);

            }
            return length;
        }
        public int WriteArray(int addr, byte[] b, int startaddr, int length)
        {
            writePos = addr;
            return WriteArray(b, startaddr, length);
        }




        /// <summary>
        /// Writes the whole buffer as Intel HEX records of bytesPerLine bytes each. If size is not
        /// a multiple of bytesPerLine, the last record is padded with the zeros ReadUInt8 returns
        /// past the end.
        /// </summary>
        public void SaveHexFile(string filename, int bytesPerLine)
        {
            FileInfo file = new FileInfo(filename);
            FileStream stream = file.Open(FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            StreamWriter writer = new StreamWriter(stream);



            int i;
            int addr = 0;
            int sum = 0;
            int prevSegment = 0;
            int segment = 0;
            string line;

            try
            {
                readPos = 0;
                while( readPos < size)
                {



                    line = "";
                    sum = 0;

                    // prevSegment starts at 0, so no type-04 record is emitted for the first 64
                    // KB. A record is written each time the upper 16 bits of readPos change.
                    prevSegment = segment;



                    segment = readPos >> 16 & 0xFFFF;
                    addr = readPos & 0xFFFF;
                    if(prevSegment != segment)
                    {

                   // The checksum is the two's complement of the byte sum. For segment 1:
                   // 2+0+0+4+0+1 = 7, and -7 & 0xFF = F9, giving ":020000040001F9".
                   sum = 6 + (segment & 0xFF) + (segment >> 8 & 0xFF); 
                   writer.WriteLine(":02000004" + ((segment & 0xFFFF).ToString("X4")) + ((-sum & 0xFF).ToString("X2")) );
                    }

                    // The byte count plus both address bytes, with record type 00 adding nothing;
                    // each data byte is added in the loop.
                    sum = bytesPerLine + (addr >> 8 & 0xFF) + (addr & 0xFF);
                    for (i = 0; i < bytesPerLine; i++)
                    {
                        int item = ReadUInt8();
                        sum += item;
                        line += item.ToString("X2");
                    }

                    writer.WriteLine( ":" + bytesPerLine.ToString("X2") + addr.ToString("X4") + "00" + line + (((-sum) & 0xFF).ToString("X2"))  );


                }
                writer.WriteLine(":00000001FF");
            }
            finally
            {
                writer.Close();
            }
        }
        /// <summary>
        /// Returns 0 if the file does not exist. Otherwise it returns the total number of data
        /// bytes in all records, written at each record's address plus the current base.
        /// </summary>
        public int LoadHexFile(String FileName)
        {
            FileInfo file = new FileInfo(FileName);
            FileStream stream;

            StreamReader reader;
            int NumBytesWritten = 0;
            // CHECK IF FILE EXISTS
            if (!file.Exists)
            {
                return 0;
            }

            // OPEN FILE IF EXISTS
            
            stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            reader = new StreamReader(stream);

            try
            {
                while (!reader.EndOfStream)
                {
                    NumBytesWritten += this.WriteHexLine(reader.ReadLine());
                }
            }
            finally
            {
                reader.Close();
            }

            return NumBytesWritten;
        }

        /// <summary>
        /// Fields are read at fixed offsets after the leading ':': length at 1–2, address at 3–6,
        /// type at 7–8, data from 9. An empty line returns 0, and a line that is too short throws
        /// from Substring.
        /// </summary>
        public int WriteHexLine(string strLine)
        {
            if (strLine.Length > 0)
            {

     
                string strLength;
                string strAddr;
                string strType;
                string strData;
                strType = strLine.Substring(7, 2);
                hexRecordType Type;
                Type = (hexRecordType)byte.Parse(strType, System.Globalization.NumberStyles.HexNumber);

                strLength = strLine.Substring(1, 2);
                int Length;
                Length = Int16.Parse(strLength, System.Globalization.NumberStyles.HexNumber);

                strAddr = strLine.Substring(3, 4);
                strData = strLine.Substring(9, 2 * Length);


                // Only Data records write bytes and count toward the return value. EOF and ExtSeg
                // records fall through and return 0.
                if (Type == hexRecordType.Data)
                {
                    this.WritePos = this.hexBaseAddress + UInt16.Parse(strAddr, System.Globalization.NumberStyles.HexNumber);

                    for (int i = 0; i < Length; i++)
                    {
                        this.WriteUInt8(byte.Parse(strData.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber));
                    }
                    return Length;
                }
                else if (Type == hexRecordType.ExtLin)
                {
                    // For example, ":020000040001F9" sets the base to 0x10000, and later data
                    // addresses are added to it.
                    this.hexBaseAddress = int.Parse(strData, System.Globalization.NumberStyles.HexNumber) << 16;


                }
            }
            return 0;
        }
    }
}
