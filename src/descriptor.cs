using System.Windows.Forms;

namespace SyviRen
{
    /// <summary>
    /// The USB descriptors of the device that the user set up, and their registration table.
    /// WriteBuffer writes, from the address given: the device descriptor (18 bytes); the
    /// configuration descriptor (9) followed, for each active interface, by its interface
    /// descriptor (9), its HID class descriptor (9) and its interrupt IN endpoint descriptor (7);
    /// the report descriptor of each active interface (keyboard, gamepad or mouse, as its ComboBox
    /// says); the string descriptors: language id (index 0), manufacturer (1), product (2), serial
    /// number (3) and the interface names (4 on), in UTF-16LE.
    /// WriteBufferTab writes the table at the address given and puts that address at
    /// CFGS_OFFS_PTR_DESCR_TAB: a header of CFGS_DESCR_HEADER_SIZE bytes with the addresses of the
    /// device (0x00), configuration (0x04) and string descriptors (0x08), then their lengths
    /// (0x0C, 0x10, 0x14); then an entry of CFGS_DESCR_INTERFACE_SIZE bytes for each of the five
    /// interfaces: the address (0x00) and length (0x04) of its report descriptor, its used flag
    /// (0x08), the address of its HID class descriptor (0x0C) and its device id (0x10). All
    /// values take 4 bytes, little-endian; those of an unused interface are 0.
    /// </summary>
    public class descriptor
    {
        public const int NUM_INTERFACES = 5;
        const int DEVICE_DESC_SIZE = 18;
        const int CONFIG_DESC_SIZE = 9;
        const int INTERFACE_DESC_SIZE = 9;
        const int ENDPOINT_DESC_SIZE = 7;
        const int ENDPOINT_PACKET_SIZE = 8;

        /// <summary>
        /// Indexed by the device type ComboBox: keyboard, gamepad, mouse.
        /// </summary>
        static readonly int[] deviceIds = { ConfigSector.CFS_DESCR_DEVID_KEYBOARD, ConfigSector.CFS_DESCR_DEVID_GAMEPAD, ConfigSector.CFS_DESCR_DEVID_MOUSE };
        static readonly byte[][] reportDescriptors = {
            new byte[] {
                0x05, 0x01, 0x09, 0x06, 0xA1, 0x01,             // Generic Desktop, Keyboard, Collection (Application)
                0x05, 0x07, 0x19, 0xE0, 0x29, 0xE7,             //   Key Codes 0xE0 to 0xE7: the modifier byte
                0x15, 0x00, 0x25, 0x01, 0x75, 0x01, 0x95, 0x08, 0x81, 0x02,
                0x75, 0x08, 0x95, 0x01, 0x81, 0x01,             //   the reserved byte
                0x15, 0x00, 0x25, 0x65, 0x19, 0x00, 0x29, 0x65, //   six key codes 0 to 0x65
                0x75, 0x08, 0x95, 0x06, 0x81, 0x00,
                0xC0 },
            new byte[] {
                0x05, 0x01, 0x09, 0x05, 0xA1, 0x01,             // Generic Desktop, Gamepad, Collection (Application)
                0x09, 0x30, 0x09, 0x31, 0x09, 0x32, 0x09, 0x35, //   X, Y, Z, Rz from 0 to 255
                0x15, 0x00, 0x26, 0xFF, 0x00, 0x75, 0x08, 0x95, 0x04, 0x81, 0x02,
                0x05, 0x09, 0x19, 0x01, 0x29, 0x20,             //   buttons 1 to 32
                0x15, 0x00, 0x25, 0x01, 0x75, 0x01, 0x95, 0x20, 0x81, 0x02,
                0xC0 },
            new byte[] {
                0x05, 0x01, 0x09, 0x02, 0xA1, 0x01,             // Generic Desktop, Mouse, Collection (Application)
                0x09, 0x01, 0xA1, 0x00,                         //   Pointer, Collection (Physical)
                0x05, 0x09, 0x19, 0x01, 0x29, 0x03,             //     buttons 1 to 3 and 5 bits padding
                0x15, 0x00, 0x25, 0x01, 0x75, 0x01, 0x95, 0x03, 0x81, 0x02,
                0x75, 0x05, 0x95, 0x01, 0x81, 0x01,
                0x05, 0x01, 0x09, 0x30, 0x09, 0x31,             //     X, Y relative, -127 to 127
                0x15, 0x81, 0x25, 0x7F, 0x75, 0x08, 0x95, 0x02, 0x81, 0x06,
                0xC0, 0xC0 }
        };

        public MyDataGridView[] m_DataGridViewList;
        public ComboBox[] m_ComboBoxList;
        public TextBox[] m_TextBoxList;
        public string m_Manufacturer = "";
        public string m_Product = "";
        public string m_Serialnumber = "";
        public int ActiveInterfaces;

        // Where each part landed in the buffer, and how long it is.
        int deviceAddr;
        int configAddr;
        int configLength;
        int stringAddr;
        int stringLength;
        int[] classAddr = new int[NUM_INTERFACES];
        int[] reportAddr = new int[NUM_INTERFACES];

        byte[] Report(int interfaceNum)
        {
            return reportDescriptors[m_ComboBoxList[interfaceNum].SelectedIndex];
        }

        void WriteStringDescriptor(Buffer b, string text)
        {
            b.WriteUInt8(2 + 2 * text.Length);
            b.WriteUInt8(DescriptorType.USB_STRING_DESC_TYPE);
            b.WriteString(text, true);
        }

        public int WriteBuffer(int addr, Buffer b)
        {
            b.WritePos = addr;
            deviceAddr = addr;
            b.WriteUInt8(DEVICE_DESC_SIZE);
            b.WriteUInt8(DescriptorType.USB_DEVICE_DESC_TYPE);
            b.WriteUInt16(0x0200);                  // bcdUSB
            b.WriteUInt8(0);                        // class, subclass and protocol: per interface
            b.WriteUInt8(0);
            b.WriteUInt8(0);
            b.WriteUInt8(64);                       // bMaxPacketSize0
            b.WriteUInt16(UsbLib.VendorId);
            b.WriteUInt16(UsbLib.ProductId);
            b.WriteUInt16(0x0100);                  // bcdDevice
            b.WriteUInt8(1);                        // iManufacturer
            b.WriteUInt8(2);                        // iProduct
            b.WriteUInt8(3);                        // iSerialNumber
            b.WriteUInt8(1);                        // bNumConfigurations

            configAddr = b.WritePos;
            configLength = CONFIG_DESC_SIZE + ActiveInterfaces * (INTERFACE_DESC_SIZE + classDescriptor.m_bLength + ENDPOINT_DESC_SIZE);
            b.WriteUInt8(CONFIG_DESC_SIZE);
            b.WriteUInt8(DescriptorType.USB_CONFIG_DESC_TYPE);
            b.WriteUInt16(configLength);
            b.WriteUInt8(ActiveInterfaces);
            b.WriteUInt8(1);                        // bConfigurationValue
            b.WriteUInt8(0);                        // iConfiguration
            b.WriteUInt8(0x80);                     // bus powered
            b.WriteUInt8(50);                       // 100 mA
            for (int i = 0; i < ActiveInterfaces; i++)
            {
                b.WriteUInt8(INTERFACE_DESC_SIZE);
                b.WriteUInt8(DescriptorType.USB_INTERFACE_DESC_TYPE);
                b.WriteUInt8(i);                    // bInterfaceNumber
                b.WriteUInt8(0);                    // bAlternateSetting
                b.WriteUInt8(1);                    // bNumEndpoints
                b.WriteUInt8(3);                    // HID, no subclass, no protocol
                b.WriteUInt8(0);
                b.WriteUInt8(0);
                b.WriteUInt8(4 + i);                // iInterface
                classAddr[i] = b.WritePos;
                new classDescriptor(Report(i).Length).WriteBuffer(b);
                b.WriteUInt8(ENDPOINT_DESC_SIZE);
                b.WriteUInt8(DescriptorType.USB_ENDPOINT_DESC_TYPE);
                b.WriteUInt8(0x81 + i);             // IN endpoint i + 1
                b.WriteUInt8(3);                    // interrupt
                b.WriteUInt16(ENDPOINT_PACKET_SIZE);
                b.WriteUInt8(10);                   // bInterval, ms
            }

            for (int i = 0; i < ActiveInterfaces; i++)
            {
                reportAddr[i] = b.WritePos;
                b.WriteArray(Report(i), 0, Report(i).Length);
            }

            stringAddr = b.WritePos;
            b.WriteUInt8(4);
            b.WriteUInt8(DescriptorType.USB_STRING_DESC_TYPE);
            b.WriteUInt16(0x0409);                  // English (United States)
            WriteStringDescriptor(b, m_Manufacturer);
            WriteStringDescriptor(b, m_Product);
            WriteStringDescriptor(b, m_Serialnumber);
            for (int i = 0; i < ActiveInterfaces; i++)
            {
                WriteStringDescriptor(b, m_TextBoxList[i].Text);
            }
            stringLength = b.WritePos - stringAddr;
            return b.WritePos - addr;
        }

        public void WriteBufferTab(int addr, Buffer b)
        {
            b.WriteUInt32(ConfigSector.CFGS_OFFS_PTR_DESCR_TAB, addr);
            b.WriteUInt32(addr, deviceAddr);
            b.WriteUInt32(configAddr);
            b.WriteUInt32(addr + ConfigSector.CFGS_DESCR_OFFSET_STRINGDESC, stringAddr);
            b.WriteUInt32(DEVICE_DESC_SIZE);
            b.WriteUInt32(configLength);
            b.WriteUInt32(stringLength);
            for (int i = 0; i < NUM_INTERFACES; i++)
            {
                int entry = addr + ConfigSector.CFGS_DESCR_HEADER_SIZE + i * ConfigSector.CFGS_DESCR_INTERFACE_SIZE;
                bool used = i < ActiveInterfaces;
                b.WriteUInt32(entry, used ? reportAddr[i] : 0);
                b.WriteUInt32(used ? Report(i).Length : 0);
                b.WriteUInt32(entry + ConfigSector.CFGS_DESCR_OFFSET_USED, used ? 1 : 0);
                b.WriteUInt32(used ? classAddr[i] : 0);
                b.WriteUInt32(entry + ConfigSector.CFGS_DESCR_OFFSET_DEVICE_ID, used ? deviceIds[m_ComboBoxList[i].SelectedIndex] : 0);
            }
        }
    }
}
