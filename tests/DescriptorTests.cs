/*
 * Builds a configuration of five interfaces in memory, with only the first two active, and writes
 * it to the config-sector buffer. It then walks that buffer as a USB host would: from the
 * descriptor-table pointer to the device and configuration descriptors, through each interface
 * entry to its report, interface, HID and endpoint descriptors, and on to the string descriptors,
 * where the product name must come back.
 */
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace SyviRen.Tests
{
    public class DescriptorTests
    {
        [Fact]
        public void TableLeadsToTheDescriptorsOfTheActiveInterfaces()
        {
            ConfigSector configSector = new ConfigSector();
            for (int i = 0; i < 5; i++)
            {
                configSector.m_ComboBoxList[i] = new ComboBox();
                configSector.m_ComboBoxList[i].Items.AddRange(new object[] { "Keyboard", "Gamepad", "Mouse" });
                // Interface 1 picks Gamepad and the others pick Mouse. Interface 0 is switched to
                // Keyboard below, so the two active interfaces are keyboard, then gamepad.
                configSector.m_ComboBoxList[i].SelectedIndex = i == 1 ? 1 : 2;
                configSector.m_TextBoxList[i] = new TextBox();
                configSector.m_TextBoxList[i].Text = "If" + i;
                configSector.m_dataGridViewList[i] = new MyDataGridView();
            }
            configSector.m_ComboBoxList[0].SelectedIndex = 0;
            configSector.m_Product = "Test Pad";
            configSector.ActiveInterfaces = 2;
            Assert.Equal(ConfigSector.Status.SUCCESS, configSector.WriteConfigurationToBuffer());
            Buffer b = configSector.BufferConfigSector;

            int table = b.ReadUInt32(ConfigSector.CFGS_OFFS_PTR_DESCR_TAB);
            Assert.Equal(0x20, table);
            int device = b.ReadUInt32(table);
            Assert.Equal(0x100, device);
            Assert.Equal(18, b.ReadUInt8(device));
            Assert.Equal(DescriptorType.USB_DEVICE_DESC_TYPE, b.ReadUInt8(device + 1));
            int config = b.ReadUInt32(table + 4);
            Assert.Equal(DescriptorType.USB_CONFIG_DESC_TYPE, b.ReadUInt8(config + 1));
            // wTotalLength is the 9-byte configuration descriptor plus 25 bytes per active
            // interface: a 9-byte interface, a 9-byte HID and a 7-byte endpoint descriptor. Here
            // that is 9 + 50 = 59. Byte 4 is bNumInterfaces.
            Assert.Equal(9 + 2 * 25, b.ReadUInt16(config + 2));
            Assert.Equal(2, b.ReadUInt8(config + 4));

            int[] deviceIds = { ConfigSector.CFS_DESCR_DEVID_KEYBOARD, ConfigSector.CFS_DESCR_DEVID_GAMEPAD };
            int[] usages = { 0x06, 0x05 };
            for (int i = 0; i < 5; i++)
            {
                // Entries follow the table header at a fixed stride, so entry i sits at table +
                // header + i * size whether or not the interface is used.
                int entry = table + ConfigSector.CFGS_DESCR_HEADER_SIZE + i * ConfigSector.CFGS_DESCR_INTERFACE_SIZE;
                bool used = i < 2;
                Assert.Equal(used ? 1 : 0, b.ReadUInt32(entry + ConfigSector.CFGS_DESCR_OFFSET_USED));
                if (!used)
                    continue;
                Assert.Equal(deviceIds[i], b.ReadUInt32(entry + ConfigSector.CFGS_DESCR_OFFSET_DEVICE_ID));
                int report = b.ReadUInt32(entry);
                int length = b.ReadUInt32(entry + 4);
                int hidClass = b.ReadUInt32(entry + 12);
                // The interface descriptor must lie directly before the HID descriptor, so its
                // bInterfaceNumber at byte 2 has to equal the entry index.
                Assert.Equal(DescriptorType.USB_INTERFACE_DESC_TYPE, b.ReadUInt8(hidClass - 9 + 1));
                Assert.Equal(i, b.ReadUInt8(hidClass - 9 + 2));
                Assert.Equal(DescriptorType.USB_HIDCLASS_DESC_TYPE, b.ReadUInt8(hidClass + 1));
                // wDescriptorLength at byte 7 of the HID descriptor must match the report length
                // stored in the entry.
                Assert.Equal(length, b.ReadUInt16(hidClass + 7));
                Assert.Equal(DescriptorType.USB_ENDPOINT_DESC_TYPE, b.ReadUInt8(hidClass + 9 + 1));
                // Byte 3 of the report holds the HID usage: 0x06 for keyboard, 0x05 for gamepad.
                // The report's last byte, 0xC0, is End Collection.
                Assert.Equal(usages[i], b.ReadUInt8(report + 3));
                Assert.Equal(0xC0, b.ReadUInt8(report + length - 1));
            }
            // All five entries, used or not, must end at 0x9C.
            Assert.Equal(0x9C, table + ConfigSector.CFGS_DESCR_HEADER_SIZE + 5 * ConfigSector.CFGS_DESCR_INTERFACE_SIZE);

            int strings = b.ReadUInt32(table + ConfigSector.CFGS_DESCR_OFFSET_STRINGDESC);
            // The string block, as long as the word at table + 0x14 says, must end before the
            // macro table starts.
            Assert.True(strings + b.ReadUInt32(table + 0x14) < ConfigSector.MACROTAB_START_ADDR);
            int product = strings;
            // Each string descriptor starts with its own length byte, so adding it twice skips the
            // first two descriptors and lands on the third, the product string. For "Test Pad"
            // that length is 2 + 8 * 2 = 18.
            for (int s = 0; s < 2; s++)
                product += b.ReadUInt8(product);
            Assert.Equal(DescriptorType.USB_STRING_DESC_TYPE, b.ReadUInt8(product + 1));
            // String descriptors carry UTF-16LE text after their 2-byte header, which
            // Encoding.Unicode decodes.
            string text = Encoding.Unicode.GetString(b.Data, product + 2, b.ReadUInt8(product) - 2);
            Assert.Equal("Test Pad", text);
        }
    }
}
