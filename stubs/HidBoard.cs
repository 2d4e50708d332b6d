// Stand-in for the board and for the operating system's HID access to it, neither of which can be
// had here. It offers UsbLib the calls that it needs (find by vendor and product id, release
// number, set and get a feature report, close) and plays the board from ArcazeCmd's command codes
// and the reply layouts that ArcazeCmd parses. Each reply carries in byte 1 the command it answers.
using System;

namespace SyviRen
{
    public class HidBoard
    {
        const int SECTOR_SIZE = 0x1000;
        const int NUM_SECTORS = 8;
        const int CHUNK_SIZE = 60;

        /// <summary>
        /// The board on the bus; null when none is plugged in.
        /// </summary>
        public static HidBoard Plugged = new HidBoard();

        public int VendorId = 0x1209;
        public int ProductId = 0x0001;
        public int ReleaseNumber = 0x0105;
        public string BootSerialNumber = "SR000001";
        public string ConfigSerialNumber = "SR000001";
        public string ConfigNumber = "1";
        /// <summary>
        /// The input levels of the board's ports.
        /// </summary>
        public int PortA;
        public int PortB;

        byte[] ram = new byte[ArcazeCmd.RAM_SIZE];
        byte[] flash = new byte[NUM_SECTORS * SECTOR_SIZE];
        int sectorNumber;
        int configStatus = (int)ArcazeCmd.ConfigStatus.EMPTY;
        int padmode = (int)ArcazeCmd.Padmode.Normal;
        byte[] reply = new byte[65];

        public HidBoard()
        {
            Fill(flash, 0xFF);
        }

        public static HidBoard Find(int vendorId, int productId)
        {
            HidBoard board = Plugged;
            if (board != null && board.VendorId == vendorId && board.ProductId == productId)
            {
                return board;
            }
            return null;
        }

        /// <summary>
        /// Nothing is released in this stub, unlike a real HID device handle, which the operating
        /// system frees on close; the board keeps its RAM, flash and status, so a later Find
        /// returns it unchanged.
        /// </summary>
        public void Close()
        {
        }

        public void GetFeature(byte[] report)
        {
            Array.Copy(reply, report, reply.Length);
        }

        static void Fill(byte[] bytes, byte value)
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = value;
            }
        }

        void ReplyText(string text)
        {
            reply[2] = (byte)text.Length;
            for (int i = 0; i < text.Length; i++)
            {
                reply[3 + i] = (byte)text[i];
            }
        }

        public void SetFeature(byte[] report)
        {
            Array.Clear(reply, 0, reply.Length);
            reply[1] = report[1];
            int addr = report[2] | (report[3] << 8);
            int length;
            switch ((ArcazeCmd.cmd)report[1])
            {
                case ArcazeCmd.cmd.CMD_WRITE_TO_RAM:
                    length = Math.Min(Math.Min((int)report[4], CHUNK_SIZE), ram.Length - addr);
                    for (int i = 0; i < length; i++)
                    {
                        ram[addr + i] = report[5 + i];
                    }
                    break;
                case ArcazeCmd.cmd.CMD_READ_RAM:
                    length = Math.Max(0, Math.Min(CHUNK_SIZE, ram.Length - addr));
                    reply[2] = report[2];
                    reply[3] = report[3];
                    reply[4] = (byte)length;
                    Array.Copy(ram, addr, reply, 5, length);
                    break;
                case ArcazeCmd.cmd.CMD_CLEAR_RAM:
                    Fill(ram, 0xFF);
                    break;
                case ArcazeCmd.cmd.CMD_COPY_FLASH_TO_RAM:
                    if (report[2] < NUM_SECTORS)
                    {
                        Array.Copy(flash, report[2] * SECTOR_SIZE, ram, 0, SECTOR_SIZE);
                    }
                    break;
                case ArcazeCmd.cmd.CMD_CLEAR_FLASH:
                    Fill(flash, 0xFF);
                    sectorNumber = 0;
                    configStatus = (int)ArcazeCmd.ConfigStatus.EMPTY;
                    break;
                case ArcazeCmd.cmd.CMD_PROG_RAM_TO_FLASH:
                    if (sectorNumber < NUM_SECTORS)
                    {
                        Array.Copy(ram, 0, flash, sectorNumber * SECTOR_SIZE, SECTOR_SIZE);
                    }
                    sectorNumber++;
                    break;
                case ArcazeCmd.cmd.CMD_READ_DEBUG_INFO:
                    reply[2] = (byte)sectorNumber;
                    reply[3] = (byte)configStatus;
                    reply[4] = (byte)padmode;
                    break;
                case ArcazeCmd.cmd.CMD_READ_STATUS:
                    reply[2] = (byte)configStatus;
                    break;
                case ArcazeCmd.cmd.CMD_VALIDATE_CONFIG:
                    configStatus = (int)ArcazeCmd.ConfigStatus.VALID;
                    break;
                case ArcazeCmd.cmd.CMD_INVALIDATE_CONFIG:
                    configStatus = (int)ArcazeCmd.ConfigStatus.INVALID;
                    break;
                case ArcazeCmd.cmd.CMD_SET_PAD_MODE:
                    padmode = report[2];
                    break;
                case ArcazeCmd.cmd.CMD_GET_PAD_MODE:
                    reply[2] = (byte)padmode;
                    break;
                case ArcazeCmd.cmd.CMD_READ_PORTS:
                    BitConverter.GetBytes(PortA).CopyTo(reply, 2);
                    BitConverter.GetBytes(PortB).CopyTo(reply, 6);
                    reply[10] = (byte)padmode;
                    break;
                case ArcazeCmd.cmd.CMD_READ_BOOT_SERIALNUMBER:
                    ReplyText(BootSerialNumber);
                    break;
                case ArcazeCmd.cmd.CMD_READ_CONFIG_SERIALNUMBER:
                    ReplyText(ConfigSerialNumber);
                    break;
                case ArcazeCmd.cmd.CMD_READ_CONFIG_NUMBER:
                    ReplyText(ConfigNumber);
                    break;
            }
        }
    }
}
