/*
 * Runs ArcazeCmd through UsbLib against the stub HidBoard, checking what the board holds after
 * each command sequence. xUnit makes a new instance for every test, so each test gets a fresh
 * board. That board is put into the static HidBoard.Plugged before FindArcaze runs, and cmd is
 * connected to it. Tests that read back through cmd see what earlier commands from any ArcazeCmd
 * left on that shared board.
 */
using System.Windows.Forms;
using Xunit;

namespace SyviRen.Tests
{
    /// <summary>
    /// ArcazeCmd through UsbLib on the stand-in board.
    /// </summary>
    public class BoardTests
    {
        HidBoard board = new HidBoard();
        /// <summary>
        /// The expected firmware 0x0105 equals the stub's default ReleaseNumber, so the
        /// constructor's FindArcaze gives Found.
        /// </summary>
        ArcazeCmd cmd = new ArcazeCmd(new ListBox(), null, 0x0105);

        public BoardTests()
        {
            // This must come before FindArcaze, which looks the board up through Plugged; being
            // static, it replaces the board of the previous test.
            HidBoard.Plugged = board;
            Assert.Equal(ArcazeCmd.FindResult.Found, cmd.FindArcaze());
        }

        /// <summary>
        /// Bytes wrap modulo 256, e.g. i = 40 with seed 3 gives 283, stored as 27.
        /// </summary>
        static byte[] Pattern(int length, int seed)
        {
            byte[] bytes = new byte[length];
            for (int i = 0; i < length; i++)
                bytes[i] = (byte)(i * 7 + seed);
            return bytes;
        }

        static void WriteRam(ArcazeCmd cmd, byte[] bytes)
        {
            // Writes in 60-byte chunks, and the last one takes only what remains.
            for (int offset = 0; offset < bytes.Length; offset += 60)
                cmd.cmdWriteRam(offset, bytes, offset, System.Math.Min(60, bytes.Length - offset));
        }

        [Fact]
        public void BytesWrittenToRamReadBack()
        {
            byte[] bytes = Pattern(50, 3);
            cmd.cmdClearRam();
            cmd.cmdWriteRam(0xFC0, bytes, 0, bytes.Length);
            cmd.cmdReadRam();
            for (int i = 0; i < bytes.Length; i++)
                Assert.Equal(bytes[i], cmd.Ram.Data[0xFC0 + i]);
            // The byte just before the written range must still hold the 0xFF that cmdClearRam
            // filled in.
            Assert.Equal(0xFF, cmd.Ram.Data[0xFBF]);
        }

        [Fact]
        public void ProgrammedSectorsCopyBackToRam()
        {
            int sector = 0, status = 0, padmode = 0;
            cmd.cmdClearFlash();
            WriteRam(cmd, Pattern(ArcazeCmd.RAM_SIZE, 1));
            cmd.cmdProgRamToFlash();
            WriteRam(cmd, Pattern(ArcazeCmd.RAM_SIZE, 2));
            cmd.cmdProgRamToFlash();
            cmd.cmdReadDebugInfo(ref sector, ref status, ref padmode);
            // Each cmdProgRamToFlash moves the sector count on by one, and nothing validated, so
            // the status stays EMPTY.
            Assert.Equal(2, sector);
            Assert.Equal((int)ArcazeCmd.ConfigStatus.EMPTY, status);

            cmd.cmdCopyFlashToRam(0);
            cmd.cmdReadRam();
            Assert.Equal(Pattern(ArcazeCmd.RAM_SIZE, 1), cmd.Ram.Data);
            // Sector 2 was never programmed after cmdClearFlash, so it reads back erased as 0xFF.
            cmd.cmdCopyFlashToRam(2);
            cmd.cmdReadRam();
            Assert.All(cmd.Ram.Data, b => Assert.Equal(0xFF, b));
        }

        [Fact]
        public void PortsAndPadmodeAreRead()
        {
            int portA = 0, portB = 0;
            board.PortA = 0x0012ABCD;
            board.PortB = 0x00080001;
            cmd.cmdSetPadmode(ArcazeCmd.Padmode.Config);
            // cmdReadPorts returns the pad mode that came in the same reply as both port words.
            Assert.Equal((int)ArcazeCmd.Padmode.Config, cmd.cmdReadPorts(ref portA, ref portB));
            Assert.Equal(0x0012ABCD, portA);
            Assert.Equal(0x00080001, portB);
            Assert.Equal(ArcazeCmd.Padmode.Config, cmd.cmdGetPadmode());
        }

        [Fact]
        public void StatusFollowsValidateAndInvalidate()
        {
            int status = 0;
            cmd.cmdValidateConfiguration();
            cmd.cmdReadStatus(ref status);
            Assert.Equal((int)ArcazeCmd.ConfigStatus.VALID, status);
            cmd.cmdInvalidateConfiguration();
            cmd.cmdReadStatus(ref status);
            Assert.Equal((int)ArcazeCmd.ConfigStatus.INVALID, status);
        }

        [Fact]
        public void SerialNumberByteOutsidePrintableReadsAsZero()
        {
            string serial = "";
            board.BootSerialNumber = "AB\u0001C\u0090";
            cmd.cmdReadBootSerialnumber(ref serial);
            // 0x01 and 0x90 fall outside the printable range and come out as '0'.
            Assert.Equal("AB0C0", serial);
        }

        [Fact]
        public void OtherFirmwareShutsTheBoardDown()
        {
            ArcazeCmd other = new ArcazeCmd(new ListBox(), null, 0x0200);
            // 0x0200 differs from the board's 0x0105, so the board is found but left disconnected.
            Assert.Equal(ArcazeCmd.FindResult.WrongFirmware, other.FindArcaze());
            Assert.False(other.Connected);
            other.cmdValidateConfiguration();
            // cmd is still connected to the same board, and its EMPTY status shows that other's
            // validate sent nothing.
            int status = 0;
            cmd.cmdReadStatus(ref status);
            Assert.Equal((int)ArcazeCmd.ConfigStatus.EMPTY, status);

            HidBoard.Plugged = null;
            // With Plugged null, Find gives null and FindArcaze reports NotFound.
            Assert.Equal(ArcazeCmd.FindResult.NotFound, other.FindArcaze());
        }
    }
}
