/*
 * Windows Forms dialog that only builds and lays out a single grid, whose rows pair a command
 * picked from SCANCODE or NOKEY with free-text data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FenteVo
{
  public class AddMacroKB : Form
  {
    private IContainer components;
    private DataGridView dataGridView1;
    private DataGridViewComboBoxColumn Command;
    private DataGridViewTextBoxColumn Data;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      dataGridView1 = new DataGridView();
      Command = new DataGridViewComboBoxColumn();
      Data = new DataGridViewTextBoxColumn();
      ((ISupportInitialize)dataGridView1).BeginInit();
      SuspendLayout();
      dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      dataGridView1.Columns.AddRange(new DataGridViewColumn[]{Command,Data});
      dataGridView1.Location = new Point(12, 404);
      dataGridView1.Name = "dataGridView1";
      dataGridView1.Size = new Size(768, 150);
      dataGridView1.TabIndex = 0;
      Command.HeaderText = "Command";
      Command.Items.AddRange(new object[]{"SCANCODE","NOKEY"});
      Command.Name = "Command";
      Data.HeaderText = "Data";
      Data.Name = "Data";
      AutoScaleDimensions = new SizeF(6, 13);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(792, 566);
      Controls.Add(dataGridView1);
      Name = "AddMacroKB";
      Text = "AddMacroKB";
      ((ISupportInitialize)dataGridView1).EndInit();
      ResumeLayout(false);
    }

    public AddMacroKB()
    {
      InitializeComponent();
    }

    private void button3_Click(object sender, EventArgs e)
    {
    }
  }
}
