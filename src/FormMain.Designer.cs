namespace SyviRen
{
    partial class FormMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem boardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem macroToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem debugToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findBoardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem writeConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem readConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addCounterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addGamepadMacroToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem keyboardMacroToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem featureReportsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configSectorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testWindowToolStripMenuItem;
        private System.Windows.Forms.Label labelProduct;
        private System.Windows.Forms.TextBox textBoxProduct;
        private System.Windows.Forms.Label labelSerialNumber;
        private System.Windows.Forms.TextBox textBoxSerialNumber;
        private System.Windows.Forms.Label labelInterfaces;
        private System.Windows.Forms.NumericUpDown numericUpDownInterfaces;
        private System.Windows.Forms.TabControl tabControlInterfaces;
        private System.Windows.Forms.ListBox listBoxResults;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.boardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.macroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.debugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findBoardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.writeConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.readConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addCounterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addGamepadMacroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.keyboardMacroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.featureReportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configSectorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelProduct = new System.Windows.Forms.Label();
            this.textBoxProduct = new System.Windows.Forms.TextBox();
            this.labelSerialNumber = new System.Windows.Forms.Label();
            this.textBoxSerialNumber = new System.Windows.Forms.TextBox();
            this.labelInterfaces = new System.Windows.Forms.Label();
            this.numericUpDownInterfaces = new System.Windows.Forms.NumericUpDown();
            this.tabControlInterfaces = new System.Windows.Forms.TabControl();
            this.listBoxResults = new System.Windows.Forms.ListBox();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInterfaces)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.boardToolStripMenuItem,
            this.macroToolStripMenuItem,
            this.debugToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(792, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // boardToolStripMenuItem
            // 
            this.boardToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.findBoardToolStripMenuItem,
            this.writeConfigurationToolStripMenuItem,
            this.readConfigurationToolStripMenuItem});
            this.boardToolStripMenuItem.Name = "boardToolStripMenuItem";
            this.boardToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.boardToolStripMenuItem.Text = "Board";
            // 
            // findBoardToolStripMenuItem
            // 
            this.findBoardToolStripMenuItem.Name = "findBoardToolStripMenuItem";
            this.findBoardToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.findBoardToolStripMenuItem.Text = "Find Board";
            this.findBoardToolStripMenuItem.Click += new System.EventHandler(this.findBoardToolStripMenuItem_Click);
            // 
            // writeConfigurationToolStripMenuItem
            // 
            this.writeConfigurationToolStripMenuItem.Name = "writeConfigurationToolStripMenuItem";
            this.writeConfigurationToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.writeConfigurationToolStripMenuItem.Text = "Write Configuration";
            this.writeConfigurationToolStripMenuItem.Click += new System.EventHandler(this.writeConfigurationToolStripMenuItem_Click);
            // 
            // readConfigurationToolStripMenuItem
            // 
            this.readConfigurationToolStripMenuItem.Name = "readConfigurationToolStripMenuItem";
            this.readConfigurationToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.readConfigurationToolStripMenuItem.Text = "Read Configuration";
            this.readConfigurationToolStripMenuItem.Click += new System.EventHandler(this.readConfigurationToolStripMenuItem_Click);
            // 
            // macroToolStripMenuItem
            // 
            this.macroToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addCounterToolStripMenuItem,
            this.addGamepadMacroToolStripMenuItem,
            this.keyboardMacroToolStripMenuItem});
            this.macroToolStripMenuItem.Name = "macroToolStripMenuItem";
            this.macroToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.macroToolStripMenuItem.Text = "Macro";
            // 
            // addCounterToolStripMenuItem
            // 
            this.addCounterToolStripMenuItem.Name = "addCounterToolStripMenuItem";
            this.addCounterToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.addCounterToolStripMenuItem.Text = "Add Counter";
            this.addCounterToolStripMenuItem.Click += new System.EventHandler(this.addCounterToolStripMenuItem_Click);
            // 
            // addGamepadMacroToolStripMenuItem
            // 
            this.addGamepadMacroToolStripMenuItem.Name = "addGamepadMacroToolStripMenuItem";
            this.addGamepadMacroToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.addGamepadMacroToolStripMenuItem.Text = "Add Gamepad Macro";
            this.addGamepadMacroToolStripMenuItem.Click += new System.EventHandler(this.addGamepadMacroToolStripMenuItem_Click);
            // 
            // keyboardMacroToolStripMenuItem
            // 
            this.keyboardMacroToolStripMenuItem.Name = "keyboardMacroToolStripMenuItem";
            this.keyboardMacroToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.keyboardMacroToolStripMenuItem.Text = "Keyboard Macro";
            this.keyboardMacroToolStripMenuItem.Click += new System.EventHandler(this.keyboardMacroToolStripMenuItem_Click);
            // 
            // debugToolStripMenuItem
            // 
            this.debugToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.featureReportsToolStripMenuItem,
            this.configSectorToolStripMenuItem,
            this.testWindowToolStripMenuItem});
            this.debugToolStripMenuItem.Name = "debugToolStripMenuItem";
            this.debugToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.debugToolStripMenuItem.Text = "Debug";
            // 
            // featureReportsToolStripMenuItem
            // 
            this.featureReportsToolStripMenuItem.Name = "featureReportsToolStripMenuItem";
            this.featureReportsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.featureReportsToolStripMenuItem.Text = "Feature Reports";
            this.featureReportsToolStripMenuItem.Click += new System.EventHandler(this.featureReportsToolStripMenuItem_Click);
            // 
            // configSectorToolStripMenuItem
            // 
            this.configSectorToolStripMenuItem.Name = "configSectorToolStripMenuItem";
            this.configSectorToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.configSectorToolStripMenuItem.Text = "Config Sector";
            this.configSectorToolStripMenuItem.Click += new System.EventHandler(this.configSectorToolStripMenuItem_Click);
            // 
            // testWindowToolStripMenuItem
            // 
            this.testWindowToolStripMenuItem.Name = "testWindowToolStripMenuItem";
            this.testWindowToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.testWindowToolStripMenuItem.Text = "Test Window";
            this.testWindowToolStripMenuItem.Click += new System.EventHandler(this.testWindowToolStripMenuItem_Click);
            // 
            // labelProduct
            // 
            this.labelProduct.AutoSize = true;
            this.labelProduct.Location = new System.Drawing.Point(12, 36);
            this.labelProduct.Name = "labelProduct";
            this.labelProduct.Size = new System.Drawing.Size(44, 13);
            this.labelProduct.TabIndex = 1;
            this.labelProduct.Text = "Product";
            // 
            // textBoxProduct
            // 
            this.textBoxProduct.Location = new System.Drawing.Point(62, 33);
            this.textBoxProduct.Name = "textBoxProduct";
            this.textBoxProduct.Size = new System.Drawing.Size(200, 20);
            this.textBoxProduct.TabIndex = 2;
            this.textBoxProduct.Text = "Input Board";
            // 
            // labelSerialNumber
            // 
            this.labelSerialNumber.AutoSize = true;
            this.labelSerialNumber.Location = new System.Drawing.Point(280, 36);
            this.labelSerialNumber.Name = "labelSerialNumber";
            this.labelSerialNumber.Size = new System.Drawing.Size(73, 13);
            this.labelSerialNumber.TabIndex = 3;
            this.labelSerialNumber.Text = "Serial Number";
            // 
            // textBoxSerialNumber
            // 
            this.textBoxSerialNumber.Location = new System.Drawing.Point(359, 33);
            this.textBoxSerialNumber.Name = "textBoxSerialNumber";
            this.textBoxSerialNumber.Size = new System.Drawing.Size(120, 20);
            this.textBoxSerialNumber.TabIndex = 4;
            this.textBoxSerialNumber.Text = "00000001";
            // 
            // labelInterfaces
            // 
            this.labelInterfaces.AutoSize = true;
            this.labelInterfaces.Location = new System.Drawing.Point(497, 36);
            this.labelInterfaces.Name = "labelInterfaces";
            this.labelInterfaces.Size = new System.Drawing.Size(54, 13);
            this.labelInterfaces.TabIndex = 5;
            this.labelInterfaces.Text = "Interfaces";
            // 
            // numericUpDownInterfaces
            // 
            this.numericUpDownInterfaces.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownInterfaces.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownInterfaces.Location = new System.Drawing.Point(557, 33);
            this.numericUpDownInterfaces.Name = "numericUpDownInterfaces";
            this.numericUpDownInterfaces.Size = new System.Drawing.Size(50, 20);
            this.numericUpDownInterfaces.TabIndex = 6;
            this.numericUpDownInterfaces.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // tabControlInterfaces
            // 
            this.tabControlInterfaces.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlInterfaces.Location = new System.Drawing.Point(12, 62);
            this.tabControlInterfaces.Name = "tabControlInterfaces";
            this.tabControlInterfaces.Size = new System.Drawing.Size(768, 340);
            this.tabControlInterfaces.TabIndex = 7;
            this.tabControlInterfaces.SelectedIndex = 0;
            // 
            // listBoxResults
            // 
            this.listBoxResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxResults.FormattingEnabled = true;
            this.listBoxResults.Location = new System.Drawing.Point(12, 410);
            this.listBoxResults.Name = "listBoxResults";
            this.listBoxResults.Size = new System.Drawing.Size(768, 147);
            this.listBoxResults.TabIndex = 8;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Controls.Add(this.listBoxResults);
            this.Controls.Add(this.tabControlInterfaces);
            this.Controls.Add(this.numericUpDownInterfaces);
            this.Controls.Add(this.labelInterfaces);
            this.Controls.Add(this.textBoxSerialNumber);
            this.Controls.Add(this.labelSerialNumber);
            this.Controls.Add(this.textBoxProduct);
            this.Controls.Add(this.labelProduct);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormMain";
            this.Text = "SyviRen";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInterfaces)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
