/*
 * Dialog that sets up a counter macro on a keyboard grid row: the user picks an input, an up key
 * and a down key on a clickable keyboard image, and a step size. StepSize reads and writes
 * row.Macro.Config at once, so a typed step size stays in the row even if the dialog is cancelled.
 * Counter and the two key codes stay local until OK. On OK the macro items are rebuilt from the up
 * and down keys and the row's cells are refreshed. The highlighted text box decides which key code
 * a keyboard click updates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SyviRen
{
  public class WizardCounter : Form
  {
    private IContainer components;
    private Button buttonOK;
    private Button buttonCancel;
    private PictureBox pictureBoxKeyboard;
    private ComboBox comboBox1;
    private TextBox textBoxScanCodeUp;
    private TextBox textBoxScanCodeDown;
    private Label label1;
    private Label label2;
    private TextBox textBoxStepSize;
    private Label label3;

    private Keyboard keyboard;
    /// <summary>
    /// Which of the two key boxes receives keyboard clicks; it starts as the up box, highlighted
    /// yellow.
    /// </summary>
    private TextBox selectedTextBox;
    /// <summary>
    /// Up and down key codes, written into the macro only by buttonOK_Click.
    /// </summary>
    private KeyCode keyCodeUp = new KeyCode ();
    private KeyCode keyCodeDown = new KeyCode ();
    private MyDataGridViewRow row;
    private int interfaceNum;
    /// <summary>
    /// Within this class only its Inputs are read, to fill the input combo box; all edits go to
    /// row.Macro.
    /// </summary>
    private MacroKeyboard macro = new MacroKeyboard(MacroKeyboard.Types.Counter);

    public int StepSize
    {
      set
      {
        // StepSize lives in bits 20-23 of Config; only the low four bits of the value are kept,
        // so the other bits stay as they are. Example: 3 gives 0x00300000.
        row.Macro.Config = (row.Macro.Config & ~(uint)MacroKeyboard.ConfigBit.StepSizeMsk)
          | (((uint)value << (int)MacroKeyboard.ConfigBit.StepSizePos) & (uint)MacroKeyboard.ConfigBit.StepSizeMsk);
      }
      // Reverse of the setter: masks the step-size field out of Config and shifts it down to a
      // plain number.
      get
      {
        return (int)(row.Macro.Config & (uint)MacroKeyboard.ConfigBit.StepSizeMsk) >> (int)MacroKeyboard.ConfigBit.StepSizePos;
      }
    }

    /// <summary>
    /// One-based input number chosen in the combo box; it is written to row.Macro.Input on OK.
    /// </summary>
    private int counter = 1;
    public int Counter
    {
      set
      {
        counter = value;
      }
      get
      {
        return counter;
      }
    }

    public Macro Macro
    {
      get
      {
        return macro;
      }
    }

    protected override void Dispose (bool disposing)
    {
      if (disposing && components != null)
        components.Dispose ();
      base.Dispose (disposing);
    }

    /// <summary>
    /// A row without a macro gets a new counter macro with defaults: endless trigger, keyboard HID,
    /// delay 3, pulse on, input 1, step size 1. An existing macro has its keys read back from its
    /// first item. In both cases the controls are then filled from row.Macro.
    /// </summary>
    public WizardCounter (int interfaceNum, MyDataGridViewRow row)
    {
      InitializeComponent ();
      selectedTextBox = textBoxScanCodeUp;
      selectedTextBox.BackColor = Color.Yellow;

      keyboard = new Keyboard (this.pictureBoxKeyboard, Keyboard.Types.Keyboard);
      this.row = row;
      this.interfaceNum = interfaceNum;

      if (row.Macro == null)
      {
        row.Macro = new MacroKeyboard(MacroKeyboard.Types.Counter);
        row.Macro.SetInputsToComboBox((DataGridViewComboBoxCell)row.Cells[(int)MacroKeyboard.GridCol.INPUT]);
        row.Macro.Trigger = Macro.Triggers.Endless;
        row.Macro.HidType = Macro.HIDTypes.Keyboard;
        row.Macro.Delay = 3;
        row.Macro.Config = (row.Macro.Config & ~(uint)MacroKeyboard.ConfigBit.StepSizeMsk) | ((uint)StepSize << (int)MacroKeyboard.ConfigBit.StepSizePos);
        row.Macro.PulseBool = true;
        row.Macro.Input = 1;
        row.Macro.UsbInterfaceNum = (uint)interfaceNum;
        // StepSize writes into row.Macro.Config, so it can only be used after row.Macro has been
        // created above.
        StepSize = 1;
      }
      else
      {
        // The first item's data is read as up modifier, up scan code, down modifier, down scan
        // code, so an existing macro needs at least one item with four data bytes.
        keyCodeUp.ScanCode = row.Macro.MacroItemList[0].Data[1];
        keyCodeUp.Modifier = row.Macro.MacroItemList[0].Data[0];
        keyCodeDown.ScanCode = row.Macro.MacroItemList[0].Data[3];
        keyCodeDown.Modifier = row.Macro.MacroItemList[0].Data[2];

        // Shows the up key on the keyboard image, to match the up box that starts selected.
        keyboard.KeyCode.ScanCode = keyCodeUp.ScanCode;
        keyboard.KeyCode.Modifier = keyCodeUp.Modifier;
        this.pictureBoxKeyboard.Refresh();
      }

      // Setting Text raises TextChanged, which parses it and writes the same value back through
      // StepSize.
      textBoxStepSize.Text = StepSize.ToString();

      this.comboBox1.Items.Clear();
      this.comboBox1.Items.AddRange(this.Macro.Inputs);
      // Input is one-based while the combo index is zero-based, so input 1 selects the first
      // entry. Setting the index raises comboBox1_SelectedIndexChanged, which copies it into
      // Counter, so Counter starts from the macro's current input.
      this.comboBox1.SelectedIndex = (int)row.Macro.Input - 1;
      this.textBoxScanCodeUp.Text = keyCodeUp.ToString();
      this.textBoxScanCodeDown.Text = keyCodeDown.ToString();
    }

    /// <summary>
    /// Both key boxes are read-only and share OnEnter, and clicks on the keyboard image go to
    /// OnMouseClick, so keys are chosen only by clicking the image.
    /// </summary>
    private void InitializeComponent ()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (WizardCounter));
      this.buttonOK = new System.Windows.Forms.Button ();
      this.buttonCancel = new System.Windows.Forms.Button ();
      this.pictureBoxKeyboard = new System.Windows.Forms.PictureBox ();
      this.comboBox1 = new System.Windows.Forms.ComboBox ();
      this.textBoxScanCodeUp = new System.Windows.Forms.TextBox ();
      this.textBoxScanCodeDown = new System.Windows.Forms.TextBox ();
      this.label1 = new System.Windows.Forms.Label ();
      this.label2 = new System.Windows.Forms.Label ();
      this.textBoxStepSize = new System.Windows.Forms.TextBox ();
      this.label3 = new System.Windows.Forms.Label ();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxKeyboard)).BeginInit ();
      this.SuspendLayout ();
      // 
      // buttonOK
      // 
      this.buttonOK.Location = new System.Drawing.Point (668, 197);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size (75, 23);
      this.buttonOK.TabIndex = 0;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler (this.buttonOK_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.Location = new System.Drawing.Point (586, 197);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size (75, 23);
      this.buttonCancel.TabIndex = 1;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler (this.buttonCancel_Click);
      // 
      // pictureBoxKeyboard
      // 
      this.pictureBoxKeyboard.Image = ((System.Drawing.Image)(resources.GetObject ("pictureBoxKeyboard.Image")));
      this.pictureBoxKeyboard.InitialImage = ((System.Drawing.Image)(resources.GetObject ("pictureBoxKeyboard.InitialImage")));
      this.pictureBoxKeyboard.Location = new System.Drawing.Point (12, 39);
      this.pictureBoxKeyboard.Name = "pictureBoxKeyboard";
      this.pictureBoxKeyboard.Size = new System.Drawing.Size (568, 181);
      this.pictureBoxKeyboard.TabIndex = 3;
      this.pictureBoxKeyboard.TabStop = false;
      this.pictureBoxKeyboard.MouseClick += new System.Windows.Forms.MouseEventHandler (this.OnMouseClick);
      // 
      // comboBox1
      // 
      this.comboBox1.FormattingEnabled = true;
      this.comboBox1.Location = new System.Drawing.Point (586, 39);
      this.comboBox1.Name = "comboBox1";
      this.comboBox1.Size = new System.Drawing.Size (157, 21);
      this.comboBox1.TabIndex = 4;
      this.comboBox1.SelectedIndexChanged += new System.EventHandler (this.comboBox1_SelectedIndexChanged);
      // 
      // textBoxScanCodeUp
      // 
      this.textBoxScanCodeUp.Location = new System.Drawing.Point (586, 114);
      this.textBoxScanCodeUp.Name = "textBoxScanCodeUp";
      this.textBoxScanCodeUp.ReadOnly = true;
      this.textBoxScanCodeUp.Size = new System.Drawing.Size (157, 20);
      this.textBoxScanCodeUp.TabIndex = 5;
      this.textBoxScanCodeUp.Enter += new System.EventHandler (this.OnEnter);
      // 
      // textBoxScanCodeDown
      // 
      this.textBoxScanCodeDown.Location = new System.Drawing.Point (586, 153);
      this.textBoxScanCodeDown.Name = "textBoxScanCodeDown";
      this.textBoxScanCodeDown.ReadOnly = true;
      this.textBoxScanCodeDown.Size = new System.Drawing.Size (157, 20);
      this.textBoxScanCodeDown.TabIndex = 6;
      this.textBoxScanCodeDown.Enter += new System.EventHandler (this.OnEnter);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point (586, 98);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size (21, 13);
      this.label1.TabIndex = 7;
      this.label1.Text = "Up";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point (583, 137);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size (35, 13);
      this.label2.TabIndex = 8;
      this.label2.Text = "Down";
      // 
      // textBoxStepSize
      // 
      this.textBoxStepSize.Location = new System.Drawing.Point (668, 67);
      this.textBoxStepSize.Name = "textBoxStepSize";
      this.textBoxStepSize.Size = new System.Drawing.Size (75, 20);
      this.textBoxStepSize.TabIndex = 9;
      this.textBoxStepSize.TextChanged += new System.EventHandler (this.textBoxStepSize_TextChanged);
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point (583, 70);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size (52, 13);
      this.label3.TabIndex = 10;
      this.label3.Text = "Step Size";
      // 
      // WizardCounter
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size (792, 290);
      this.Controls.Add (this.label3);
      this.Controls.Add (this.textBoxStepSize);
      this.Controls.Add (this.label2);
      this.Controls.Add (this.label1);
      this.Controls.Add (this.textBoxScanCodeDown);
      this.Controls.Add (this.textBoxScanCodeUp);
      this.Controls.Add (this.comboBox1);
      this.Controls.Add (this.pictureBoxKeyboard);
      this.Controls.Add (this.buttonCancel);
      this.Controls.Add (this.buttonOK);
      this.Name = "WizardCounter";
      this.Text = "Add New Counter To Keyboard";
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxKeyboard)).EndInit ();
      this.ResumeLayout (false);
      this.PerformLayout ();

    }

    /// <summary>
    /// Leaves the macro items and Input as they were.
    /// </summary>
    private void buttonCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
      // Rebuilds the item list with Clear and AddCounter, which needs row.Macro to be a
      // MacroKeyboard. Counter is then copied into Input and each shown cell of the row is
      // refreshed from the macro.
      row.Macro.Clear();
      (row.Macro as MacroKeyboard).AddCounter(keyCodeUp, keyCodeDown);
      row.Macro.Input = (uint)Counter;
      ((DataGridViewImageCell)row.Cells[0]).ValueIsIcon = true;
      // Column 0 shows the counter icon, with ValueIsIcon set on the cell just before.
      row.Cells[0].Value = global::SyviRen.Properties.Resources.Counter;
      row.Cells[(int)MacroKeyboard.GridCol.INPUT].Value = row.Macro.GetPortString();
      row.Cells[(int)MacroKeyboard.GridCol.PULSE_LEVEL].Value = row.Macro.GetPulseString();
      row.Cells[(int)MacroKeyboard.GridCol.PULSE_TIME].Value = row.Macro.Delay.ToString();
      row.Cells[(int)MacroKeyboard.GridCol.TRIGGER].Value = row.Macro.GetEventString();
      row.Cells[(int)MacroKeyboard.GridCol.CONFIG].Value = row.Macro.Description;
      row.Cells[(int)MacroKeyboard.GridCol.STATUS].Value = row.Macro.ToString(false);
      // Pulse level and trigger are fixed for counters, so both cells are greyed and locked
      // against editing.
      row.Cells[(int)MacroKeyboard.GridCol.PULSE_LEVEL].Style.ForeColor = Color.Gray;
      row.Cells[(int)MacroKeyboard.GridCol.PULSE_LEVEL].ReadOnly = true;
      row.Cells[(int) MacroKeyboard.GridCol.TRIGGER].Style.ForeColor = Color.Gray;
      row.Cells[(int) MacroKeyboard.GridCol.TRIGGER].ReadOnly = true;
      DialogResult = DialogResult.OK;
      Close();
    }

    /// <summary>
    /// Lets keyboard work out the clicked key, shows it in the selected box, and copies its scan
    /// code and modifier into the key code that belongs to that box.
    /// </summary>
    private void OnMouseClick(object sender, MouseEventArgs e)
    {
      keyboard.OnMouseClick(e);
      selectedTextBox.Text = keyboard.KeyCode.ToString();

      if (selectedTextBox == textBoxScanCodeUp)
      {
        keyCodeUp.ScanCode = keyboard.KeyCode.ScanCode;
        keyCodeUp.Modifier = keyboard.KeyCode.Modifier;
      }

      if (selectedTextBox == textBoxScanCodeDown)
      {
        keyCodeDown.ScanCode = keyboard.KeyCode.ScanCode;
        keyCodeDown.Modifier = keyboard.KeyCode.Modifier;
      }
    }

    /// <summary>
    /// Moves the yellow highlight to the entered box and points keyboard at that box's key code, so
    /// the image shows and edits the right key.
    /// </summary>
    private void OnEnter(object sender, EventArgs e)
    {
      if (sender is TextBox)
      {
        selectedTextBox.BackColor = SystemColors.Control;
        selectedTextBox = sender as TextBox;
        selectedTextBox.BackColor = Color.Yellow;

        if (sender == textBoxScanCodeUp)
          keyboard.KeyCode = keyCodeUp;
        else
          keyboard.KeyCode = keyCodeDown;
      }
    }

    private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Combo index 0 maps to counter input 1.
      Counter = comboBox1.SelectedIndex + 1;
    }

    private void textBoxStepSize_TextChanged(object sender, EventArgs e)
    {
      int stepSize;
      // Text that is not an integer is ignored and the last step size stays. Integer style also
      // accepts a leading sign and surrounding white space. A value wider than the field is cut
      // down by the setter's mask.
      if (int.TryParse(textBoxStepSize.Text, System.Globalization.NumberStyles.Integer, null, out stepSize))
        StepSize = stepSize;
    }
  }
}
