/*
 * Builds a 32 KB configuration image in memory, shows it as a hex dump and moves it between the
 * device's flash and that image, 4 KB at a time, through USB commands. WriteConfigurationToBuffer
 * fills the image with 0xFF, has the descriptor object write its data at 0x100 and its table at
 * 0x20, then writes the macro bodies from 0x500 and stores a pointer to the macro table at offset
 * 0. The interface grids, ActiveInterfaces and UsbCmd are public fields that the shown code never
 * assigns, so they must be set before any write or flash call. BufferConfigSector and its WritePos
 * cursor are shared by every path.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace SyviRen
{
    public class ConfigSector : Form
    {
        public const int CFGS_OFFS_PTR_MACRO_TAB = 0x00; // Pointer to the macro registration table (4 bytes)
        public const int CFGS_OFFS_PTR_DESCR_TAB = 0x04; // Pointer to the descriptor registration table (4 bytes)
        public const int CFGS_DESCR_OFFSET_STRINGDESC = 0x08; // Offset of the stringdescriptors
        public const int CFGS_DESCR_HEADER_SIZE = 0x18; 
        public const int CFGS_DESCR_INTERFACE_SIZE = 0x14; 
        public const int CFGS_DESCR_OFFSET_USED = 0x08; 
        public const int CFGS_DESCR_OFFSET_DEVICE_ID = 0x10; 
        public const int CFS_DESCR_DEVID_KEYBOARD = 0x10;
        public const int CFS_DESCR_DEVID_GAMEPAD = 0x20;
        public const int CFS_DESCR_DEVID_MOUSE = 0x30; 

        public const int CONFIG_SECTOR_SIZE = 0x8 * 0x1000; // 32kBytes
        public const int BYTES_PER_LINE = 32;
        public const int NUM_LINES = CONFIG_SECTOR_SIZE / BYTES_PER_LINE; // 1024 lines
        /// <summary>
        /// writeMacros starts writing macro bodies at this address, above the descriptor data
        /// written at 0x20 and 0x100.
        /// </summary>
        public const int MACROTAB_START_ADDR = 0x500;
        public enum Status
        {
            SUCCESS,
            ERROR
        }

        /// <summary>
        /// One grid per interface; writeMacros reads only indices 0 to ActiveInterfaces-1, so those
        /// slots must hold grids whose rows are MyDataGridViewRow.
        /// </summary>
        public MyDataGridView[] m_dataGridViewList = new MyDataGridView[descriptor.NUM_INTERFACES];
        public ComboBox[] m_ComboBoxList = new ComboBox[descriptor.NUM_INTERFACES];
        public TextBox[] m_TextBoxList = new TextBox[descriptor.NUM_INTERFACES];
        public string m_Product = "";
        public string m_SerialNumber = "";
        public descriptor Descriptor = new descriptor();
        /// <summary>
        /// Holds the whole image; the flash routines treat it as eight 0x1000-byte sectors.
        /// </summary>
        public Buffer BufferConfigSector = new Buffer(CONFIG_SECTOR_SIZE);
        public int ActiveInterfaces = 0;
        public ArcazeCmd UsbCmd;

		private System.ComponentModel.IContainer components;
		private ListBox listBoxConfigSector;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem clearSectorToolStripMenuItem;
        private ListBox listBoxDebug;
        private ToolStripMenuItem writeMacrosToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripMenuItem writeDescriptorToolStripMenuItem;
        private ToolStripMenuItem flashToolStripMenuItem;
        private ToolStripMenuItem writeConfigurationToolStripMenuItem;
        private ToolStripMenuItem showMacroListToolStripMenuItem;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		private void InitializeComponent()
		{
			this.listBoxConfigSector = new System.Windows.Forms.ListBox();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearSectorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.writeMacrosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.writeDescriptorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.listBoxDebug = new System.Windows.Forms.ListBox();
			this.flashToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.writeConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showMacroListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// listBoxConfigSector
			// 
			this.listBoxConfigSector.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listBoxConfigSector.FormattingEnabled = true;
			this.listBoxConfigSector.ItemHeight = 14;
			this.listBoxConfigSector.Location = new System.Drawing.Point(12, 33);
			this.listBoxConfigSector.Name = "listBoxConfigSector";
			this.listBoxConfigSector.Size = new System.Drawing.Size(986, 410);
			this.listBoxConfigSector.TabIndex = 0;
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.flashToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(1010, 24);
			this.menuStrip1.TabIndex = 1;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// exportToolStripMenuItem
			// 
			this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
			this.exportToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.exportToolStripMenuItem.Text = "export";
			this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearSectorToolStripMenuItem,
            this.writeMacrosToolStripMenuItem,
            this.writeDescriptorToolStripMenuItem,
            this.showMacroListToolStripMenuItem});
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.editToolStripMenuItem.Text = "Edit";
			// 
			// clearSectorToolStripMenuItem
			// 
			this.clearSectorToolStripMenuItem.Name = "clearSectorToolStripMenuItem";
			this.clearSectorToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
			this.clearSectorToolStripMenuItem.Text = "Clear Sector";
			this.clearSectorToolStripMenuItem.Click += new System.EventHandler(this.clearSectorToolStripMenuItem_Click);
			// 
			// writeMacrosToolStripMenuItem
			// 
			this.writeMacrosToolStripMenuItem.Name = "writeMacrosToolStripMenuItem";
			this.writeMacrosToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
			this.writeMacrosToolStripMenuItem.Text = "Write Macros";
			this.writeMacrosToolStripMenuItem.Click += new System.EventHandler(this.writeMacrosToolStripMenuItem_Click);
			// 
			// writeDescriptorToolStripMenuItem
			// 
			this.writeDescriptorToolStripMenuItem.Name = "writeDescriptorToolStripMenuItem";
			this.writeDescriptorToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
			this.writeDescriptorToolStripMenuItem.Text = "Write Descriptor";
			this.writeDescriptorToolStripMenuItem.Click += new System.EventHandler(this.writeDescriptorToolStripMenuItem_Click);
			// 
			// showMacroListToolStripMenuItem
			// 
			this.showMacroListToolStripMenuItem.Name = "showMacroListToolStripMenuItem";
			this.showMacroListToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
			this.showMacroListToolStripMenuItem.Text = "Show Macro List";
			this.showMacroListToolStripMenuItem.Click += new System.EventHandler(this.showMacroListToolStripMenuItem_Click);
			// 
			// listBoxDebug
			// 
			this.listBoxDebug.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listBoxDebug.FormattingEnabled = true;
			this.listBoxDebug.ItemHeight = 14;
			this.listBoxDebug.Location = new System.Drawing.Point(12, 452);
			this.listBoxDebug.Name = "listBoxDebug";
			this.listBoxDebug.Size = new System.Drawing.Size(986, 116);
			this.listBoxDebug.TabIndex = 2;
			// 
			// flashToolStripMenuItem
			// 
			this.flashToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.writeConfigurationToolStripMenuItem});
			this.flashToolStripMenuItem.Name = "flashToolStripMenuItem";
			this.flashToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.flashToolStripMenuItem.Text = "Flash";
			// 
			// writeConfigurationToolStripMenuItem
			// 
			this.writeConfigurationToolStripMenuItem.Name = "writeConfigurationToolStripMenuItem";
			this.writeConfigurationToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
			this.writeConfigurationToolStripMenuItem.Text = "Write Configuration";
			this.writeConfigurationToolStripMenuItem.Click += new System.EventHandler(this.writeConfigurationToolStripMenuItem_Click);
			// 
			// ConfigSector
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1010, 580);
			this.Controls.Add(this.listBoxDebug);
			this.Controls.Add(this.listBoxConfigSector);
			this.Controls.Add(this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "ConfigSector";
			this.Text = "ConfigSector";
			this.Load += new System.EventHandler(this.ConfigSector_Load);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
        /// <summary>
        /// Copies the form's grids, boxes, strings and interface count into Descriptor and has it
        /// serialize them. The manufacturer string is fixed, and the result is SUCCESS in every
        /// case.
        /// </summary>
        private Status writeDescriptors()
        {
            Descriptor.m_DataGridViewList = this.m_dataGridViewList;
            Descriptor.m_ComboBoxList = this.m_ComboBoxList;
            Descriptor.m_Manufacturer = "SyviRen";
            Descriptor.m_Product = this.m_Product;
            Descriptor.m_Serialnumber = this.m_SerialNumber;
            Descriptor.m_TextBoxList = this.m_TextBoxList;
            Descriptor.ActiveInterfaces = this.ActiveInterfaces;
            Descriptor.WriteBuffer(0x100, BufferConfigSector);
            Descriptor.WriteBufferTab(0x20, BufferConfigSector);

            return Status.SUCCESS;
        }

        /// <summary>
        /// Works in two passes. The first writes every macro body in order from 0x500 and sets
        /// lastActiveInterface to one past the last interface that has rows. The second writes one
        /// table entry per macro right after the bodies.
        /// </summary>
        private Status writeMacros()
        {
            int lastActiveInterface = 0;
            BufferConfigSector.WritePos = MACROTAB_START_ADDR;
            for (int i = 0; i < ActiveInterfaces; i++)
            {
                if (m_dataGridViewList[i].Rows.Count > 0)
                {
                    lastActiveInterface = i + 1;
                }
                for (int u = 0; u < m_dataGridViewList[i].Rows.Count; u++)
                {
                    ((MyDataGridViewRow)(m_dataGridViewList[i].Rows[u])).Macro.WriteBuffer(BufferConfigSector);
                }
            }
            int macroListEnd = BufferConfigSector.WritePos;
            for (int i = 0; i < lastActiveInterface; i++)
            {
                for (int u = 0; u < m_dataGridViewList[i].Rows.Count; u++)
                {
                    // Only the final row of the last interface that has rows is flagged; with 2
                    // rows in interface 0 and none in interface 1, lastActiveInterface is 1, so
                    // only row 1 of interface 0 gets true.
                    bool lastEl = (i == (lastActiveInterface - 1)) && (u == (m_dataGridViewList[i].Rows.Count - 1));
                    ((MyDataGridViewRow)(m_dataGridViewList[i].Rows[u])).Macro.WriteDescriptor(BufferConfigSector, lastEl);
                } // for 
            } // for
            int descriptorListEnd = BufferConfigSector.WritePos;
            // When no entries were written, both positions are equal and offset 0 keeps its 0xFF
            // fill; otherwise it points to the start of the entry table.
            if (macroListEnd != descriptorListEnd)
            {
                BufferConfigSector.WriteUInt32(CFGS_OFFS_PTR_MACRO_TAB, macroListEnd);
            }
            // Puts WritePos back at the end of the entry table, whatever the positioned pointer
            // write did to the cursor.
            BufferConfigSector.WritePos = descriptorListEnd;
            return Status.SUCCESS;
        }
        /// <summary>
        /// Clears device RAM and sends one 0x1000-byte sector from the image in chunks of at most
        /// 60 bytes, then programs RAM into flash.
        /// </summary>
        private void WriteSectorToFlash(int SectorNumber)
        {
            int Offset = 0;
            int NumBytes = 0;

            // prepare buffer
            UsbCmd.cmdClearRam();
            do
            {
                // With 4096 bytes this gives 68 chunks of 60 and one of 16; the next pass sends 0
                // bytes, which ends the loop.
                NumBytes = 0x1000 - Offset;
                if (NumBytes > 60)
                {
                    NumBytes = 60;
                }
                UsbCmd.cmdWriteRam(Offset, BufferConfigSector.Data, (SectorNumber * 0x1000) + Offset, NumBytes);
                Offset += NumBytes;
            } while (NumBytes > 0);
            UsbCmd.cmdProgRamToFlash();
        }
        /// <summary>
        /// Has the device copy a sector into its RAM, then reads chunks until the reported length
        /// is 0. Each chunk lands at the sector base plus the index the device returns.
        /// </summary>
        private void ReadSectorFromFlash(int SectorNumber) 
        {
            byte[] rdBuf = new byte[64];
            int Index = 0;
            int Length = 0;
            UsbCmd.cmdCopyFlashToRam(SectorNumber);
            do
            {
                UsbCmd.cmdReadRam(rdBuf, ref Index, ref Length);
                BufferConfigSector.WritePos = (SectorNumber * 0x1000) +  Index;
                for (int i = 0; i < Length; i++)
                {
                    BufferConfigSector.WriteUInt8(rdBuf[i]);
                }
                Index += Length;
            } while (Length > 0);
        }

        public void ReadConfiguration()
        {
            // Eight 0x1000-byte sectors make up the whole 32 KB image.
            for (int i = 0; i < 8; i++)
            {
                ReadSectorFromFlash(i);
            }
        }
        public void WriteConfiguration()
        {
            // Flash is erased only after the image has been built; sectors 0 through 6 are then
            // written.
            if (WriteConfigurationToBuffer() == Status.SUCCESS)
            {
                UsbCmd.cmdClearFlash();
                for (int i = 0; i < 7; i++)
                {
                    WriteSectorToFlash(i);
                }
            }
        }
        public Status WriteConfigurationToBuffer()
        {
            // Filling with 0xFF first means bytes the writers don't touch read as 0xFF. Because &&
            // stops early, macros are written only after the descriptors.
            BufferConfigSector.Clear(0xFF);
            if ((writeDescriptors() == Status.SUCCESS) && (writeMacros() == Status.SUCCESS))
            {
                return Status.SUCCESS;
            }
            return Status.ERROR;
        }
        public ConfigSector()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Sends sector 0 of the current image as it is, without rebuilding it or erasing flash.
        /// </summary>
        private void writeConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WriteSectorToFlash(0);
        }

        private void writeDescriptorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            writeDescriptors();
            ShowSectorImage();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            // Commits a pending cell edit in the first grid before the dialog opens.
            this.m_dataGridViewList[0].CommitEdit(DataGridViewDataErrorContexts.Commit);
            // Turned off so the user can type the name of a new file.
            dlg.CheckFileExists = false;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // Exports 50 lines of 32 bytes, that is the first 1600 bytes from address 0.
                this.BufferConfigSector.ExportToFile(dlg.FileName, 0, BYTES_PER_LINE, 50);
            }
        }

        private void ConfigSector_Load(object sender, EventArgs e)
        {
            this.listBoxDebug.Items.Add(ActiveInterfaces.ToString());
            ShowSectorImage();
        }
        public void ShowSectorImage()
        {
            // BeginUpdate stops repaints while the 1024 hex lines are added.
            this.listBoxConfigSector.BeginUpdate();
            this.listBoxConfigSector.Items.Clear();
            BufferConfigSector.WriteToListBox(this.listBoxConfigSector, 0, BYTES_PER_LINE, NUM_LINES); // lines to write
            this.listBoxConfigSector.EndUpdate();
        }

        private void clearSectorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClearSectorImage();
            ShowSectorImage();
        }

        private void showMacroListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Lists the macros of interface 0 only.
            for (int i = 0; i < this.m_dataGridViewList[0].Rows.Count; i++)
            {
                listBoxDebug.Items.Add(((MyDataGridViewRow)(m_dataGridViewList[0].Rows[i])).Macro.ToString(true)); 
            }
        }
        /// <summary>
        /// Resets only the in-memory image; flash is not changed.
        /// </summary>
        public void ClearSectorImage()
        {
            BufferConfigSector.Clear(0xFF);
        }

        private void writeMacrosToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Writes over the current image without clearing it first, so bytes from earlier
            // writes outside the macro area stay.
            writeMacros();
            ShowSectorImage();
        }
    } // public class ConfigSector : Form
} // namespace SyviRen
