using System.Threading;
using System.Windows.Forms;

namespace SyviRen
{
    /// <summary>
    /// The USB HID layer: finds the board by its vendor and product id and exchanges 65-byte
    /// feature reports with it (report id in byte 0, command in byte 1). With no board found the
    /// calls send nothing and leave the report as it is.
    /// </summary>
    public class UsbLib
    {
        public const int VendorId = 0x1209;
        public const int ProductId = 0x0001;
        /// <summary>
        /// GetFeatureReportWait asks this many times at the most, this many ms apart.
        /// </summary>
        const int WAIT_TRIES = 100;
        const int WAIT_PAUSE = 10;

        public bool _MyDeviceDetected;
        public ListBox lstResults;
        public Form frmMain;
        /// <summary>
        /// The board's release number in BCD, e.g. 0x0105 for V1.05.
        /// </summary>
        public int FirmwareVersion;

        HidBoard device;
        int lastCommand;

        public void FindTheHid()
        {
            Shutdown();
            device = HidBoard.Find(VendorId, ProductId);
            _MyDeviceDetected = (device != null);
            string ids = "VID " + VendorId.ToString("X4") + " PID " + ProductId.ToString("X4");
            if (_MyDeviceDetected)
            {
                FirmwareVersion = device.ReleaseNumber;
                lstResults.Items.Add("Device found: " + ids + ", release " + FirmwareVersion.ToString("X4"));
            }
            else
            {
                lstResults.Items.Add("Device not found: " + ids);
            }
        }

        public void Shutdown()
        {
            if (device != null)
            {
                device.Close();
                device = null;
            }
            _MyDeviceDetected = false;
        }

        void ListReport(string name, byte[] report)
        {
            Buffer buffer = new Buffer(report.Length);
            buffer.Data = report;
            lstResults.Items.Add(name);
            buffer.WriteToListBox(lstResults, 0, 16, 0);
        }

        public void SetFeatureReport(byte[] report, bool list)
        {
            if (!_MyDeviceDetected)
            {
                return;
            }
            lastCommand = report[1];
            device.SetFeature(report);
            if (list)
            {
                ListReport("SetFeatureReport", report);
            }
        }

        public void GetFeatureReport(byte[] report, bool list)
        {
            if (!_MyDeviceDetected)
            {
                return;
            }
            device.GetFeature(report);
            if (list)
            {
                ListReport("GetFeatureReport", report);
            }
        }

        /// <summary>
        /// Fetches until the reply answers the command last sent, so that no command goes out
        /// while the board still erases or programs flash.
        /// </summary>
        public void GetFeatureReportWait(byte[] report, bool list)
        {
            for (int i = 0; i < WAIT_TRIES && _MyDeviceDetected; i++)
            {
                GetFeatureReport(report, list);
                if (report[1] == lastCommand)
                {
                    return;
                }
                Thread.Sleep(WAIT_PAUSE);
            }
        }
    }
}
