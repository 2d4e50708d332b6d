/*
 * Builds one tab page per USB interface, each with a device-type box, a name box and a macro grid,
 * then creates the ArcazeCmd that every board command goes through. The menu handlers copy the
 * form's fields into a ConfigSector through CreateConfigSector, either to write the flash or to
 * read it back and rebuild the grid rows from its macro descriptors. Adding or double-clicking a
 * row opens a gamepad or counter wizard that fills that row in place. The three control arrays,
 * the tab pages and a macro's UsbInterfaceNum all share one index, the interface number, so they
 * must stay in step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyviRen
{
    /// <summary>
    /// The main window: the product settings, one page for each USB interface with its device
    /// type, its name and its macro grid, and the commands that reach the board through ArcazeCmd.
    /// </summary>
    public partial class FormMain : Form
    {
        /// <summary>
        /// The board's firmware that this program is made for, as its release number in BCD.
        /// </summary>
        const int FIRMWARE_VERSION_NEEDED = 0x0105;

        ArcazeCmd usbCmd;
        /// <summary>
        /// Each array has one slot per interface; slot i belongs to tab page i, because the
        /// constructor adds the pages in loop order.
        /// </summary>
        ComboBox[] comboBoxDeviceTypes = new ComboBox[descriptor.NUM_INTERFACES];
        TextBox[] textBoxInterfaceNames = new TextBox[descriptor.NUM_INTERFACES];
        MyDataGridView[] dataGridViews = new MyDataGridView[descriptor.NUM_INTERFACES];

        public FormMain()
        {
            InitializeComponent();
            for (int i = 0; i < descriptor.NUM_INTERFACES; i++)
            {
                TabPage page = new TabPage("Interface " + i);
                comboBoxDeviceTypes[i] = new ComboBox();
                comboBoxDeviceTypes[i].DropDownStyle = ComboBoxStyle.DropDownList;
                comboBoxDeviceTypes[i].Items.AddRange(new object[] { "Keyboard", "Gamepad", "Mouse" });
                // Cycles through the three types, so interfaces 0, 1, 2 and 3 start as Keyboard,
                // Gamepad, Mouse and Keyboard.
                comboBoxDeviceTypes[i].SelectedIndex = i % 3;
                comboBoxDeviceTypes[i].Location = new Point(6, 6);
                textBoxInterfaceNames[i] = new TextBox();
                textBoxInterfaceNames[i].Text = "Interface " + i;
                textBoxInterfaceNames[i].Location = new Point(133, 6);
                textBoxInterfaceNames[i].Width = 200;
                dataGridViews[i] = new MyDataGridView();
                dataGridViews[i].Location = new Point(6, 33);
                // With the designer's 768x340 tab control, the grid is 748x275 and leaves room for
                // the boxes above it. The anchor then lets it grow with the page.
                dataGridViews[i].Size = new Size(tabControlInterfaces.Width - 20, tabControlInterfaces.Height - 65);
                dataGridViews[i].Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                dataGridViews[i].CellDoubleClick += new DataGridViewCellEventHandler(dataGridView_CellDoubleClick);
                page.Controls.AddRange(new Control[] { comboBoxDeviceTypes[i], textBoxInterfaceNames[i], dataGridViews[i] });
                tabControlInterfaces.TabPages.Add(page);
            }
            // Created after InitializeComponent, because it takes the results list box and the
            // form.
            usbCmd = new ArcazeCmd(listBoxResults, this, FIRMWARE_VERSION_NEEDED);
        }

        /// <summary>
        /// The sector gets the form's own control arrays, so reading it and filling it work
        /// directly on the grids and boxes on screen. ActiveInterfaces comes from the up-down
        /// control, which is limited to 1 to 5.
        /// </summary>
        private ConfigSector CreateConfigSector()
        {
            ConfigSector configSector = new ConfigSector();
            configSector.m_dataGridViewList = dataGridViews;
            configSector.m_ComboBoxList = comboBoxDeviceTypes;
            configSector.m_TextBoxList = textBoxInterfaceNames;
            configSector.m_Product = textBoxProduct.Text;
            configSector.m_SerialNumber = textBoxSerialNumber.Text;
            configSector.ActiveInterfaces = (int)numericUpDownInterfaces.Value;
            configSector.UsbCmd = usbCmd;
            return configSector;
        }

        private void findBoardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ArcazeCmd.FindResult result = usbCmd.FindArcaze();
            listBoxResults.Items.Add("Find board: " + result);
            // When the board is not found, nothing else is logged.
            if (result == ArcazeCmd.FindResult.NotFound)
            {
                return;
            }
            listBoxResults.Items.Add("Firmware: " + usbCmd.FirmwareVersionStr);
            // The serial numbers are read only for a plain Found result. Other results log just
            // the firmware version.
            if (result == ArcazeCmd.FindResult.Found)
            {
                string serialNumber = "";
                usbCmd.cmdReadBootSerialnumber(ref serialNumber);
                listBoxResults.Items.Add("Boot serial number: " + serialNumber);
                usbCmd.cmdReadConfigSerialnumber(ref serialNumber);
                listBoxResults.Items.Add("Config serial number: " + serialNumber);
            }
        }

        private void writeConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The using block disposes the sector as soon as the write returns.
            using (ConfigSector configSector = CreateConfigSector())
            {
                configSector.WriteConfiguration();
            }
            listBoxResults.Items.Add("Configuration written");
        }

        /// <summary>
        /// Reads the flash and puts its macros back into the grids: the address at 0x00 leads to
        /// the macro descriptors, which end with the one marked last; erased flash holds none.
        /// </summary>
        private void readConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Stops before any sector is built when no board is connected.
            if (!usbCmd.Connected)
            {
                listBoxResults.Items.Add("Read configuration: no board");
                return;
            }
            int count = 0;
            using (ConfigSector configSector = CreateConfigSector())
            {
                configSector.ReadConfiguration();
                Buffer buffer = configSector.BufferConfigSector;
                foreach (MyDataGridView grid in dataGridViews)
                {
                    // Every grid is cleared first, so a second read does not stack duplicate rows.
                    grid.Rows.Clear();
                }
                int address = buffer.ReadUInt32(ConfigSector.CFGS_OFFS_PTR_MACRO_TAB);
                // An address of -1 means erased flash, so the loop never runs and the count stays
                // 0.
                bool last = (address == -1);
                buffer.ReadPos = address;
                while (!last)
                {
                    Macro read = new Macro();
                    // Returns true for the descriptor marked last. That macro is still added
                    // before the loop ends.
                    last = read.ReadDescriptor(buffer);
                    Macro macro;
                    // Only the Gamepad HID type becomes a MacroGamepad; every other type is
                    // treated as a MacroKeyboard.
                    if (read.HidType == Macro.HIDTypes.Gamepad)
                    {
                        macro = new MacroGamepad(read);
                    }
                    else
                    {
                        macro = new MacroKeyboard(read);
                    }
                    // The items are read from the buffer's current position, right after the
                    // descriptor, so this step must follow ReadDescriptor.
                    macro.ReadMacroItems(buffer);
                    // The macro's interface number picks the grid, so it must lie below
                    // descriptor.NUM_INTERFACES.
                    ShowMacro(dataGridViews[macro.UsbInterfaceNum].AddRow(), macro);
                    count++;
                }
            }
            listBoxResults.Items.Add("Read configuration: " + count + " macros");
        }

        /// <summary>
        /// Fills a row's cells from its macro, as the wizards' OK does.
        /// </summary>
        private void ShowMacro(MyDataGridViewRow row, Macro macro)
        {
            // Only a keyboard macro of type Counter counts as a counter. Gamepad macros always get
            // the button icon.
            bool counter = (macro is MacroKeyboard) && ((MacroKeyboard)macro).Type == MacroKeyboard.Types.Counter;
            row.Macro = macro;
            // The input column's choices are set before its value, because a combo box cell
            // accepts only a value that is among its items.
            macro.SetInputsToComboBox((DataGridViewComboBoxCell)row.Cells[(int)MacroKeyboard.GridCol.INPUT]);
            ((DataGridViewImageCell)row.Cells[0]).ValueIsIcon = true;
            row.Cells[0].Value = counter ? Properties.Resources.Counter : Properties.Resources.Button;
            row.Cells[(int)MacroKeyboard.GridCol.INPUT].Value = macro.GetPortString();
            row.Cells[(int)MacroKeyboard.GridCol.PULSE_TIME].Value = macro.Delay.ToString();
            row.Cells[(int)MacroKeyboard.GridCol.PULSE_LEVEL].Value = macro.GetPulseString();
            row.Cells[(int)MacroKeyboard.GridCol.TRIGGER].Value = macro.GetEventString();
            row.Cells[(int)MacroKeyboard.GridCol.CONFIG].Value = macro.Description;
            row.Cells[(int)MacroKeyboard.GridCol.STATUS].Value = macro.ToString(false);
            // A counter has no use for pulse level or trigger, so those cells are greyed out and
            // locked.
            if (counter)
            {
                foreach (MacroKeyboard.GridCol col in new MacroKeyboard.GridCol[] { MacroKeyboard.GridCol.PULSE_LEVEL, MacroKeyboard.GridCol.TRIGGER })
                {
                    row.Cells[(int)col].Style.ForeColor = Color.Gray;
                    row.Cells[(int)col].ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Runs a wizard on a new row of the current page's grid; without OK the row goes again.
        /// </summary>
        private void AddMacro(bool gamepad)
        {
            // The selected tab index is the interface number, since the pages were added in order.
            int interfaceNum = tabControlInterfaces.SelectedIndex;
            MyDataGridViewRow row = dataGridViews[interfaceNum].AddRow();
            Form wizard;
            if (gamepad)
            {
                wizard = new WizardGamepad(interfaceNum, row);
            }
            else
            {
                wizard = new WizardCounter(interfaceNum, row);
            }
            // The wizard edits the row in place. If the dialog closes without OK, the empty row is
            // removed.
            if (wizard.ShowDialog(this) != DialogResult.OK)
            {
                dataGridViews[interfaceNum].Rows.Remove(row);
            }
        }

        private void addCounterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddMacro(false);
        }

        private void addGamepadMacroToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddMacro(true);
        }

        private void dataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double click on the header row gives RowIndex -1.
            if (e.RowIndex < 0)
            {
                return;
            }
            // The grid that raised the event gives the interface number by its place in the array.
            int interfaceNum = Array.IndexOf(dataGridViews, sender);
            MyDataGridViewRow row = (MyDataGridViewRow)dataGridViews[interfaceNum].Rows[e.RowIndex];
            // Any macro that is not a gamepad macro opens the counter wizard.
            if (row.Macro is MacroGamepad)
            {
                // Here the row stays even if the dialog is cancelled, unlike in AddMacro.
                new WizardGamepad(interfaceNum, row).ShowDialog(this);
            }
            else
            {
                new WizardCounter(interfaceNum, row).ShowDialog(this);
            }
        }

        private void keyboardMacroToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new FenteVo.AddMacroKB().Show();
        }

        private void featureReportsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormFeatureReports formFeatureReports = new FormFeatureReports();
            // The feature-report window uses the same ArcazeCmd, and so the same board connection.
            formFeatureReports.UsbCmd = usbCmd;
            formFeatureReports.Show();
        }

        private void configSectorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The sector is built from the current fields as for writing, but here it is shown as
            // a window and not placed in a using block.
            CreateConfigSector().Show();
        }

        private void testWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new TestWindow().Show();
        }
    }
}
