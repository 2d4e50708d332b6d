/*
 * A dialog that builds the gamepad step list of one grid row's macro through clicks on a gamepad
 * picture. The constructor gives the row a new MacroGamepad with defaults, or shows the steps it
 * already has. On load, a lone X-only or Y-only step is widened to an XY step with the other axis
 * centred. Each click on the picture becomes a scan code and is appended as a step, and Delete
 * removes the selected step. OK narrows a lone XY step back to one axis when the other is centred,
 * writes the macro's summaries into the row's cells, and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace SyviRen
{
    public class WizardGamepad : System.Windows.Forms.Form
    {
        /// <summary>
        /// Turns clicks on the gamepad picture into a KeyCode.
        /// </summary>
        Keyboard keyboard;
        /// <summary>
        /// Index of the selected step, kept up to date by SelectionChanged for use by Delete.
        /// </summary>
        int selectedRow;
        int interfaceNum;
        private System.Windows.Forms.GroupBox groupBoxMacro;
        private System.Windows.Forms.DataGridView dataGridViewMacroSteps;
        private System.Windows.Forms.GroupBox groupBoxEdit;
        private System.Windows.Forms.TextBox textBoxSelectedRow;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.PictureBox pictureBoxGamepad;
        private System.Windows.Forms.TextBox textBoxIndex;
        private System.Windows.Forms.TextBox textBoxScanCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnStep;
        private System.Windows.Forms.Button buttonMoveDown;
        private System.Windows.Forms.Button buttonMoveUp;
        /// <summary>
        /// Grid row whose Macro this dialog edits; changes go straight into that macro.
        /// </summary>
        MyDataGridViewRow row;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public WizardGamepad(int interfaceNum, MyDataGridViewRow row)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            keyboard = new Keyboard(pictureBoxGamepad, Keyboard.Types.Gamepad);
            this.row = row;
            this.interfaceNum = interfaceNum;
            if (row.Macro == null)
            {
                row.Macro = new MacroGamepad();
                // The input cell's choices are filled from the new macro's inputs.
                row.Macro.SetInputsToComboBox((DataGridViewComboBoxCell)row.Cells[(int)MacroKeyboard.GridCol.INPUT]);
                row.Macro.Trigger = Macro.Triggers.Repeat;
                row.Macro.HidType = Macro.HIDTypes.Gamepad;
                // Delay 3 followed by PulseBool false leaves delay 3 and pulse 4, so the pulse is
                // off.
                row.Macro.Delay = 3;
                row.Macro.PulseBool = false;
                row.Macro.Input = 1;
                row.Macro.UsbInterfaceNum = (uint)interfaceNum;
            }
            else
            {
                LoadMacro();
            }
        }

        private void LoadMacro()
        {
            // Rebuilds the step grid as one text row per item, so grid row i always matches item
            // i.
            dataGridViewMacroSteps.Rows.Clear();
            for (int i = 0; i < row.Macro.MacroItemList.Count; i++)
            {
                dataGridViewMacroSteps.Rows.Add(row.Macro.MacroItemList[i].ToString());
            }
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // A single XY step with one axis centred is stored as a one-axis step instead.
            if (row.Macro.MacroItemList.Count == 1)
            {
                ItemGamepad.Commands cmd = (ItemGamepad.Commands)row.Macro.MacroItemList[0].Command;
                if (cmd == ItemGamepad.Commands.ButtonXY)
                {
                    ItemGamepad.PositionX posX = (ItemGamepad.PositionX)row.Macro.MacroItemList[0].Data[0];
                    ItemGamepad.PositionY posY = (ItemGamepad.PositionY)row.Macro.MacroItemList[0].Data[1];
                    // posX and posY are read before the list is cleared. If both axes are Mid,
                    // both branches run and the second wins, so the macro ends as an X step at
                    // Mid.
                    if (posX == ItemGamepad.PositionX.Mid)
                    {
                        row.Macro.MacroItemList.Clear();
                        ((MacroGamepad)row.Macro).AddStepY(posY);
                    }
                    if (posY == ItemGamepad.PositionY.Mid)
                    {
                        row.Macro.MacroItemList.Clear();
                        ((MacroGamepad)row.Macro).AddStepX(posX);
                    }
                }
            }
            ((DataGridViewImageCell)row.Cells[0]).ValueIsIcon = true;
            // Cell 0 shows the button icon.
            row.Cells[0].Value = Properties.Resources.Button;

            row.Cells[(int)MacroKeyboard.GridCol.INPUT].Value = row.Macro.GetPortString();
            row.Cells[(int)MacroKeyboard.GridCol.PULSE_TIME].Value = row.Macro.Delay.ToString();
            row.Cells[(int)MacroKeyboard.GridCol.PULSE_LEVEL].Value = row.Macro.GetPulseString();
            row.Cells[(int)MacroKeyboard.GridCol.TRIGGER].Value = row.Macro.GetEventString();
            row.Cells[(int)MacroKeyboard.GridCol.CONFIG].Value = row.Macro.Description;
            // The status cell shows only the step texts, without the header.
            row.Cells[(int)MacroKeyboard.GridCol.STATUS].Value = row.Macro.ToString(false);
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonDelete_Click(object sender, System.EventArgs e)
        {
            if (row.Macro.MacroItemList.Count > 0)
            {
                // The index is copied before the grid is rebuilt, then clamped to the new last
                // row. For example, deleting item 2 of 3 selects row 1; emptying the list leaves
                // the index at -1 and nothing selected.
                int selectedRow = this.selectedRow;
                row.Macro.MacroItemList.RemoveAt(this.selectedRow);
                LoadMacro();
                dataGridViewMacroSteps.ClearSelection();
                if (selectedRow > dataGridViewMacroSteps.Rows.Count -1)
                {
                    selectedRow = dataGridViewMacroSteps.Rows.Count -1;
                }
                if (selectedRow >= 0)
                {
                    dataGridViewMacroSteps.Rows[selectedRow].Selected = true;
                }
            }
        }

        private void SelectionChanged(object sender, System.EventArgs e)
        {
            if (dataGridViewMacroSteps.SelectedCells.Count > 0)
            {
                // Uses the row of the first selected cell. With nothing selected, the previous
                // index stays.
                selectedRow = dataGridViewMacroSteps.SelectedCells[0].RowIndex;
                textBoxSelectedRow.Text = selectedRow.ToString();
            }
        }

        /// <summary>
        /// Scan codes the gamepad picture yields for the stick and axis regions.
        /// </summary>
        private enum ScanCodes
        {
            Right = 0x40,
            Left = 0x41,
            Up = 0x43,
            Down = 0x42,
            LeftUp = 0x47,
            RightUp = 0x46,
            LeftDown = 0x45,
            RightDown = 0x44,
            ZUp = 0x49,
            ZDown = 0x48,
            RUp = 0x4B,
            RDown = 0x4A
        };

        private void OnLoadWizard(object sender, System.EventArgs e)
        {
            ItemGamepad.Commands cmd;
            byte[] data = new byte[2];
            // Widens a lone one-axis step to ButtonXY with the other axis at Mid; buttonOK_Click
            // reverses this on close.
            if (row.Macro.MacroItemList.Count == 1)
            {
                cmd = (ItemGamepad.Commands)row.Macro.MacroItemList[0].Command;
                data = row.Macro.MacroItemList[0].Data;
                if (cmd == ItemGamepad.Commands.ButtonX)
                {
                    row.Macro.MacroItemList.Clear();
                    ItemGamepad.PositionX posX = (ItemGamepad.PositionX)data[0];
                    ((MacroGamepad)row.Macro).AddStepXY(posX, ItemGamepad.PositionY.Mid);
                }
                if (cmd == ItemGamepad.Commands.ButtonY)
                {
                    row.Macro.MacroItemList.Clear();
                    ItemGamepad.PositionY posY = (ItemGamepad.PositionY)data[0];
                    ((MacroGamepad)row.Macro).AddStepXY(ItemGamepad.PositionX.Mid, posY);
                }
            }
            LoadMacro();
        }

        private void pictureBoxGamepad_MouseClick(object sender, MouseEventArgs e)
        {
            // Resolves the click into keyboard.KeyCode, whose scan code is then shown in hex.
            keyboard.OnMouseClick(e);
            textBoxScanCode.Text = keyboard.KeyCode.ScanCode.ToString("X");
            int code = keyboard.KeyCode.ScanCode;
            switch ((ScanCodes)code)
            {
                case ScanCodes.Left:
                    ((MacroGamepad)row.Macro).AddStepXY(ItemGamepad.PositionX.Left, ItemGamepad.PositionY.Mid);
                    break;
                case ScanCodes.Right:
                    ((MacroGamepad)row.Macro).AddStepXY(ItemGamepad.PositionX.Right, ItemGamepad.PositionY.Mid);
                    break;
                case ScanCodes.Up:
                    ((MacroGamepad)row.Macro).AddStepXY(ItemGamepad.PositionX.Mid, ItemGamepad.PositionY.Up);
                    break;
                case ScanCodes.Down:
                    ((MacroGamepad)row.Macro).AddStepXY(ItemGamepad.PositionX.Mid, ItemGamepad.PositionY.Down);
                    break;
                case ScanCodes.LeftUp:
                    ((MacroGamepad)row.Macro).AddStepXY(ItemGamepad.PositionX.Left, ItemGamepad.PositionY.Up);
                    break;
                case ScanCodes.RightUp:
                    ((MacroGamepad)row.Macro).AddStepXY(ItemGamepad.PositionX.Right, ItemGamepad.PositionY.Up);
                    break;
                case ScanCodes.LeftDown:
                    ((MacroGamepad)row.Macro).AddStepXY(ItemGamepad.PositionX.Left, ItemGamepad.PositionY.Down);
                    break;
                case ScanCodes.RightDown:
                    ((MacroGamepad)row.Macro).AddStepXY(ItemGamepad.PositionX.Right, ItemGamepad.PositionY.Down);
                    break;
                case ScanCodes.ZUp:
                    ((MacroGamepad)row.Macro).AddZ(ItemGamepad.PositionZ.Up);
                    break;
                case ScanCodes.ZDown:
                    ((MacroGamepad)row.Macro).AddZ(ItemGamepad.PositionZ.Down);
                    break;
                case ScanCodes.RUp:
                    ((MacroGamepad)row.Macro).AddR(ItemGamepad.PositionR.Up);
                    break;
                case ScanCodes.RDown:
                    ((MacroGamepad)row.Macro).AddR(ItemGamepad.PositionR.Down);
                    break;
                default:
                    // Other codes from 1 to 32 become button steps; any other code adds nothing.
                    if (code > 0 && code <= 32)
                    {
                        ((MacroGamepad)row.Macro).AddStepKey(code);

                    }
                    break;
            }
            // Each click appends at most one step, then the grid is refreshed.
            LoadMacro();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not from the
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardGamepad));
            this.groupBoxMacro = new System.Windows.Forms.GroupBox();
            this.dataGridViewMacroSteps = new System.Windows.Forms.DataGridView();
            this.ColumnStep = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBoxEdit = new System.Windows.Forms.GroupBox();
            this.buttonMoveDown = new System.Windows.Forms.Button();
            this.buttonMoveUp = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.textBoxIndex = new System.Windows.Forms.TextBox();
            this.textBoxSelectedRow = new System.Windows.Forms.TextBox();
            this.textBoxScanCode = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.pictureBoxGamepad = new System.Windows.Forms.PictureBox();
            this.groupBoxMacro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMacroSteps)).BeginInit();
            this.groupBoxEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGamepad)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxMacro
            // 
            this.groupBoxMacro.Controls.Add(this.dataGridViewMacroSteps);
            this.groupBoxMacro.Location = new System.Drawing.Point(32, 210);
            this.groupBoxMacro.Name = "groupBoxMacro";
            this.groupBoxMacro.Size = new System.Drawing.Size(444, 235);
            this.groupBoxMacro.TabIndex = 6;
            this.groupBoxMacro.TabStop = false;
            this.groupBoxMacro.Text = "Macro";
            // 
            // dataGridViewMacroSteps
            // 
            this.dataGridViewMacroSteps.AllowUserToAddRows = false;
            this.dataGridViewMacroSteps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewMacroSteps.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewMacroSteps.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnStep});
            this.dataGridViewMacroSteps.Location = new System.Drawing.Point(6, 19);
            this.dataGridViewMacroSteps.Name = "dataGridViewMacroSteps";
            this.dataGridViewMacroSteps.Size = new System.Drawing.Size(432, 210);
            this.dataGridViewMacroSteps.TabIndex = 0;
            this.dataGridViewMacroSteps.SelectionChanged += new System.EventHandler(this.SelectionChanged);
            // 
            // ColumnStep
            // 
            this.ColumnStep.HeaderText = "Step";
            this.ColumnStep.Name = "ColumnStep";
            this.ColumnStep.Width = 380;
            // 
            // groupBoxEdit
            // 
            this.groupBoxEdit.Controls.Add(this.buttonMoveDown);
            this.groupBoxEdit.Controls.Add(this.buttonMoveUp);
            this.groupBoxEdit.Controls.Add(this.buttonDelete);
            this.groupBoxEdit.Location = new System.Drawing.Point(482, 210);
            this.groupBoxEdit.Name = "groupBoxEdit";
            this.groupBoxEdit.Size = new System.Drawing.Size(118, 118);
            this.groupBoxEdit.TabIndex = 5;
            this.groupBoxEdit.TabStop = false;
            this.groupBoxEdit.Text = "Edit";
            // 
            // buttonMoveDown
            // 
            this.buttonMoveDown.Enabled = false;
            this.buttonMoveDown.Location = new System.Drawing.Point(9, 89);
            this.buttonMoveDown.Name = "buttonMoveDown";
            this.buttonMoveDown.Size = new System.Drawing.Size(100, 23);
            this.buttonMoveDown.TabIndex = 6;
            this.buttonMoveDown.Text = "Move Down";
            this.buttonMoveDown.UseVisualStyleBackColor = true;
            // 
            // buttonMoveUp
            // 
            this.buttonMoveUp.Enabled = false;
            this.buttonMoveUp.Location = new System.Drawing.Point(9, 60);
            this.buttonMoveUp.Name = "buttonMoveUp";
            this.buttonMoveUp.Size = new System.Drawing.Size(100, 23);
            this.buttonMoveUp.TabIndex = 5;
            this.buttonMoveUp.Text = "Move Up";
            this.buttonMoveUp.UseVisualStyleBackColor = true;
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(8, 22);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(100, 23);
            this.buttonDelete.TabIndex = 4;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // textBoxIndex
            // 
            this.textBoxIndex.Location = new System.Drawing.Point(490, 360);
            this.textBoxIndex.Name = "textBoxIndex";
            this.textBoxIndex.Size = new System.Drawing.Size(100, 20);
            this.textBoxIndex.TabIndex = 7;
            this.textBoxIndex.Visible = false;
            // 
            // textBoxSelectedRow
            // 
            this.textBoxSelectedRow.Location = new System.Drawing.Point(490, 386);
            this.textBoxSelectedRow.Name = "textBoxSelectedRow";
            this.textBoxSelectedRow.Size = new System.Drawing.Size(100, 20);
            this.textBoxSelectedRow.TabIndex = 5;
            this.textBoxSelectedRow.Visible = false;
            // 
            // textBoxScanCode
            // 
            this.textBoxScanCode.Location = new System.Drawing.Point(490, 334);
            this.textBoxScanCode.Name = "textBoxScanCode";
            this.textBoxScanCode.Size = new System.Drawing.Size(100, 20);
            this.textBoxScanCode.TabIndex = 6;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(490, 416);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(100, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // pictureBoxGamepad
            // 
            this.pictureBoxGamepad.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxGamepad.Image")));
            this.pictureBoxGamepad.Location = new System.Drawing.Point(32, 12);
            this.pictureBoxGamepad.Name = "pictureBoxGamepad";
            this.pictureBoxGamepad.Size = new System.Drawing.Size(568, 181);
            this.pictureBoxGamepad.TabIndex = 12;
            this.pictureBoxGamepad.TabStop = false;
            this.pictureBoxGamepad.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxGamepad_MouseClick);
            // 
            // WizardGamepad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(629, 462);
            this.Controls.Add(this.textBoxIndex);
            this.Controls.Add(this.pictureBoxGamepad);
            this.Controls.Add(this.textBoxSelectedRow);
            this.Controls.Add(this.groupBoxMacro);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxScanCode);
            this.Controls.Add(this.groupBoxEdit);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(637, 496);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(637, 496);
            this.Name = "WizardGamepad";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Gamepad Wizard";
            this.Load += new System.EventHandler(this.OnLoadWizard);
            this.groupBoxMacro.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMacroSteps)).EndInit();
            this.groupBoxEdit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGamepad)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
