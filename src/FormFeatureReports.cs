/*
 * A test form that sends single commands through the shared ArcazeCmd object and shows the
 * results. Values read back go to listBoxDebug. The RAM image in UsbCmd.Ram is dumped into
 * listBoxRam at 16 bytes per line. Text boxes supply a hex address, data text and a decimal sector
 * number.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

namespace SyviRen
{
    public partial class FormFeatureReports : Form
    {
        /// <summary>
        /// The creator must assign UsbCmd before the form is shown, because the Load handler and
        /// every button handler use it without a null check.
        /// </summary>
        public ArcazeCmd UsbCmd;
        public FormFeatureReports()
        {
            InitializeComponent();

        }

        private void buttonCmdReadPorts_Click(object sender, EventArgs e)
        {
            int portA, portB;
            portA = 0;
            portB = 0;
            // The ports are listed as two four-digit hex values.
            UsbCmd.cmdReadPorts(ref portA, ref portB);

            listBoxDebug.Items.Add(portA.ToString("X4") + " " + portB.ToString("X4")); 
           
        }

        private void buttonReadRam_Click(object sender, EventArgs e)
        {
            // The local image is redrawn only after the read, so the list shows whatever
            // cmdReadRam left in UsbCmd.Ram.
            UsbCmd.cmdReadRam();
            listBoxRam.Items.Clear();
            UsbCmd.Ram.WriteToListBox(listBoxRam, 0, 16, 256);
        }

        private void buttonClearRam_Click(object sender, EventArgs e)
        {
            UsbCmd.cmdClearRam();
        }

        private void buttonSetReadRam_Click(object sender, EventArgs e)
        {
            UsbCmd.cmdSetReadRam(0);
        }

        private void buttonWriteRam_Click(object sender, EventArgs e)
        {
            byte[] data = new byte[60];
            int startAddr, length;
            // The address is parsed as hex, so "1A0" becomes 416. Text that is not valid hex
            // throws FormatException.
            startAddr = Int32.Parse(textBoxAddr.Text, NumberStyles.HexNumber);
            length = textBoxData.Text.Length;
            for(int i = 0; i < length; i++)
            {
                // Each char contributes its low byte. The 60-byte array caps how much text can be
                // sent.
                data[i] = (byte) textBoxData.Text[i];
            }
            
            UsbCmd.cmdWriteRam(startAddr,  data, 0, length);
        }

        private void buttonReadDebugInfo_Click(object sender, EventArgs e)
        {
            int wSectNum, wStatus, wPadmode;
            wSectNum = 0;
            wStatus = 0;
            wPadmode = 0;
            UsbCmd.cmdReadDebugInfo(ref wSectNum, ref wStatus, ref wPadmode);
            listBoxDebug.Items.Add("SectorNumber: " + wSectNum.ToString());
            listBoxDebug.Items.Add("Status:       " + wStatus.ToString());
            listBoxDebug.Items.Add("Padmode:      " + wPadmode.ToString());

        }

        private void FormFeatureReports_Load(object sender, EventArgs e)
        {
            // Fills the image with 0xFF before the first dump, so the list starts showing FF bytes
            // before anything is read.
            UsbCmd.Ram.Clear(0xFF);
            listBoxRam.Items.Clear();
            UsbCmd.Ram.WriteToListBox(listBoxRam, 0, 16, 256);
        }

        private void buttonCopyFlashToRam_Click(object sender, EventArgs e)
        {
            int sector;
            // The sector is parsed as a decimal integer. The box starts at "0".
            sector= Int32.Parse(textBoxSector.Text, NumberStyles.Integer);
            UsbCmd.cmdCopyFlashToRam(sector);
        }

        private void buttonClearFlash_Click(object sender, EventArgs e)
        {
            UsbCmd.cmdClearFlash();
        }

        private void buttonProgRamToFlash_Click(object sender, EventArgs e)
        {
            UsbCmd.cmdProgRamToFlash();
        }

        private void buttonEnumerate_Click(object sender, EventArgs e)
        {
            UsbCmd.cmdEnumerate();
        }

        private void buttonReadStatus_Click(object sender, EventArgs e)
        {
            int Status;
            Status = 0;
            UsbCmd.cmdReadStatus(ref Status);
            listBoxDebug.Items.Add(Status.ToString("X2"));
        }

        private void buttonValidateConfig_Click(object sender, EventArgs e)
        {
            UsbCmd.cmdValidateConfiguration();
        }

        private void buttonInvalidateConfig_Click(object sender, EventArgs e)
        {
            UsbCmd.cmdInvalidateConfiguration();
        }

        /// <summary>
        /// Sets the pad mode and lists the mode that the board reads back.
        /// </summary>
        private void SetPadmode(ArcazeCmd.Padmode padmode)
        {
            UsbCmd.cmdSetPadmode(padmode);
            listBoxDebug.Items.Add("Padmode: " + UsbCmd.cmdGetPadmode().ToString());
        }

        private void buttonModeNormal_Click(object sender, EventArgs e)
        {
            SetPadmode(ArcazeCmd.Padmode.Normal);
        }

        private void buttonModeConfig_Click(object sender, EventArgs e)
        {
            SetPadmode(ArcazeCmd.Padmode.Config);
        }

        private void buttonReadConfigNumber_Click(object sender, EventArgs e)
        {
            string num = "";
            UsbCmd.cmdReadConfigNumber(ref num);
            listBoxDebug.Items.Add(num);
        }
    }
}
