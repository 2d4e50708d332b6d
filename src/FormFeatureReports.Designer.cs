namespace SyviRen
{
    partial class FormFeatureReports
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox listBoxRam;
        private System.Windows.Forms.ListBox listBoxDebug;
        private System.Windows.Forms.Button buttonCmdReadPorts;
        private System.Windows.Forms.Button buttonReadRam;
        private System.Windows.Forms.Button buttonClearRam;
        private System.Windows.Forms.Button buttonSetReadRam;
        private System.Windows.Forms.Button buttonWriteRam;
        private System.Windows.Forms.TextBox textBoxAddr;
        private System.Windows.Forms.TextBox textBoxData;
        private System.Windows.Forms.Button buttonReadDebugInfo;
        private System.Windows.Forms.Button buttonCopyFlashToRam;
        private System.Windows.Forms.Button buttonClearFlash;
        private System.Windows.Forms.Button buttonProgRamToFlash;
        private System.Windows.Forms.Button buttonModeNormal;
        private System.Windows.Forms.Button buttonModeConfig;
        private System.Windows.Forms.Button buttonEnumerate;
        private System.Windows.Forms.TextBox textBoxSector;
        private System.Windows.Forms.Button buttonReadStatus;
        private System.Windows.Forms.Button buttonValidateConfig;
        private System.Windows.Forms.Button buttonInvalidateConfig;
        private System.Windows.Forms.Button buttonReadConfigNumber;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.listBoxRam = new System.Windows.Forms.ListBox();
            this.listBoxDebug = new System.Windows.Forms.ListBox();
            this.buttonCmdReadPorts = new System.Windows.Forms.Button();
            this.buttonReadRam = new System.Windows.Forms.Button();
            this.buttonClearRam = new System.Windows.Forms.Button();
            this.buttonSetReadRam = new System.Windows.Forms.Button();
            this.buttonWriteRam = new System.Windows.Forms.Button();
            this.textBoxAddr = new System.Windows.Forms.TextBox();
            this.textBoxData = new System.Windows.Forms.TextBox();
            this.buttonReadDebugInfo = new System.Windows.Forms.Button();
            this.buttonCopyFlashToRam = new System.Windows.Forms.Button();
            this.buttonClearFlash = new System.Windows.Forms.Button();
            this.buttonProgRamToFlash = new System.Windows.Forms.Button();
            this.buttonModeNormal = new System.Windows.Forms.Button();
            this.buttonModeConfig = new System.Windows.Forms.Button();
            this.buttonEnumerate = new System.Windows.Forms.Button();
            this.textBoxSector = new System.Windows.Forms.TextBox();
            this.buttonReadStatus = new System.Windows.Forms.Button();
            this.buttonValidateConfig = new System.Windows.Forms.Button();
            this.buttonInvalidateConfig = new System.Windows.Forms.Button();
            this.buttonReadConfigNumber = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBoxRam
            // 
            this.listBoxRam.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxRam.FormattingEnabled = true;
            this.listBoxRam.ItemHeight = 14;
            this.listBoxRam.Location = new System.Drawing.Point(12, 341);
            this.listBoxRam.Name = "listBoxRam";
            this.listBoxRam.Size = new System.Drawing.Size(768, 200);
            this.listBoxRam.TabIndex = 0;
            // 
            // listBoxDebug
            // 
            this.listBoxDebug.FormattingEnabled = true;
            this.listBoxDebug.Location = new System.Drawing.Point(12, 162);
            this.listBoxDebug.Name = "listBoxDebug";
            this.listBoxDebug.Size = new System.Drawing.Size(768, 173);
            this.listBoxDebug.TabIndex = 1;
            // 
            // buttonCmdReadPorts
            // 
            this.buttonCmdReadPorts.Location = new System.Drawing.Point(12, 12);
            this.buttonCmdReadPorts.Name = "buttonCmdReadPorts";
            this.buttonCmdReadPorts.Size = new System.Drawing.Size(75, 23);
            this.buttonCmdReadPorts.TabIndex = 2;
            this.buttonCmdReadPorts.Text = "ReadPorts";
            this.buttonCmdReadPorts.UseVisualStyleBackColor = true;
            this.buttonCmdReadPorts.Click += new System.EventHandler(this.buttonCmdReadPorts_Click);
            // 
            // buttonReadRam
            // 
            this.buttonReadRam.Location = new System.Drawing.Point(12, 41);
            this.buttonReadRam.Name = "buttonReadRam";
            this.buttonReadRam.Size = new System.Drawing.Size(75, 23);
            this.buttonReadRam.TabIndex = 3;
            this.buttonReadRam.Text = "ReadRam";
            this.buttonReadRam.UseVisualStyleBackColor = true;
            this.buttonReadRam.Click += new System.EventHandler(this.buttonReadRam_Click);
            // 
            // buttonClearRam
            // 
            this.buttonClearRam.Location = new System.Drawing.Point(12, 70);
            this.buttonClearRam.Name = "buttonClearRam";
            this.buttonClearRam.Size = new System.Drawing.Size(75, 23);
            this.buttonClearRam.TabIndex = 4;
            this.buttonClearRam.Text = "ClearRam";
            this.buttonClearRam.UseVisualStyleBackColor = true;
            this.buttonClearRam.Click += new System.EventHandler(this.buttonClearRam_Click);
            // 
            // buttonSetReadRam
            // 
            this.buttonSetReadRam.Location = new System.Drawing.Point(93, 41);
            this.buttonSetReadRam.Name = "buttonSetReadRam";
            this.buttonSetReadRam.Size = new System.Drawing.Size(104, 23);
            this.buttonSetReadRam.TabIndex = 5;
            this.buttonSetReadRam.Text = "SetReadRam";
            this.buttonSetReadRam.UseVisualStyleBackColor = true;
            this.buttonSetReadRam.Click += new System.EventHandler(this.buttonSetReadRam_Click);
            // 
            // buttonWriteRam
            // 
            this.buttonWriteRam.Location = new System.Drawing.Point(12, 134);
            this.buttonWriteRam.Name = "buttonWriteRam";
            this.buttonWriteRam.Size = new System.Drawing.Size(104, 23);
            this.buttonWriteRam.TabIndex = 6;
            this.buttonWriteRam.Text = "WriteRam";
            this.buttonWriteRam.UseVisualStyleBackColor = true;
            this.buttonWriteRam.Click += new System.EventHandler(this.buttonWriteRam_Click);
            // 
            // textBoxAddr
            // 
            this.textBoxAddr.Location = new System.Drawing.Point(122, 136);
            this.textBoxAddr.Name = "textBoxAddr";
            this.textBoxAddr.Size = new System.Drawing.Size(100, 20);
            this.textBoxAddr.TabIndex = 7;
            // 
            // textBoxData
            // 
            this.textBoxData.Location = new System.Drawing.Point(228, 137);
            this.textBoxData.Name = "textBoxData";
            this.textBoxData.Size = new System.Drawing.Size(552, 20);
            this.textBoxData.TabIndex = 8;
            // 
            // buttonReadDebugInfo
            // 
            this.buttonReadDebugInfo.Location = new System.Drawing.Point(12, 99);
            this.buttonReadDebugInfo.Name = "buttonReadDebugInfo";
            this.buttonReadDebugInfo.Size = new System.Drawing.Size(75, 23);
            this.buttonReadDebugInfo.TabIndex = 9;
            this.buttonReadDebugInfo.Text = "Debug";
            this.buttonReadDebugInfo.UseVisualStyleBackColor = true;
            this.buttonReadDebugInfo.Click += new System.EventHandler(this.buttonReadDebugInfo_Click);
            // 
            // buttonCopyFlashToRam
            // 
            this.buttonCopyFlashToRam.Location = new System.Drawing.Point(203, 41);
            this.buttonCopyFlashToRam.Name = "buttonCopyFlashToRam";
            this.buttonCopyFlashToRam.Size = new System.Drawing.Size(104, 23);
            this.buttonCopyFlashToRam.TabIndex = 10;
            this.buttonCopyFlashToRam.Text = "CopyFlashToRam";
            this.buttonCopyFlashToRam.UseVisualStyleBackColor = true;
            this.buttonCopyFlashToRam.Click += new System.EventHandler(this.buttonCopyFlashToRam_Click);
            // 
            // buttonClearFlash
            // 
            this.buttonClearFlash.Location = new System.Drawing.Point(352, 12);
            this.buttonClearFlash.Name = "buttonClearFlash";
            this.buttonClearFlash.Size = new System.Drawing.Size(75, 23);
            this.buttonClearFlash.TabIndex = 11;
            this.buttonClearFlash.Text = "ClearFlash";
            this.buttonClearFlash.UseVisualStyleBackColor = true;
            this.buttonClearFlash.Click += new System.EventHandler(this.buttonClearFlash_Click);
            // 
            // buttonProgRamToFlash
            // 
            this.buttonProgRamToFlash.Location = new System.Drawing.Point(352, 41);
            this.buttonProgRamToFlash.Name = "buttonProgRamToFlash";
            this.buttonProgRamToFlash.Size = new System.Drawing.Size(75, 23);
            this.buttonProgRamToFlash.TabIndex = 12;
            this.buttonProgRamToFlash.Text = "Prog";
            this.buttonProgRamToFlash.UseVisualStyleBackColor = true;
            this.buttonProgRamToFlash.Click += new System.EventHandler(this.buttonProgRamToFlash_Click);
            // 
            // buttonModeNormal
            // 
            this.buttonModeNormal.Location = new System.Drawing.Point(352, 70);
            this.buttonModeNormal.Name = "buttonModeNormal";
            this.buttonModeNormal.Size = new System.Drawing.Size(75, 23);
            this.buttonModeNormal.TabIndex = 13;
            this.buttonModeNormal.Text = "ModeNormal";
            this.buttonModeNormal.UseVisualStyleBackColor = true;
            this.buttonModeNormal.Click += new System.EventHandler(this.buttonModeNormal_Click);
            // 
            // buttonModeConfig
            // 
            this.buttonModeConfig.Location = new System.Drawing.Point(433, 70);
            this.buttonModeConfig.Name = "buttonModeConfig";
            this.buttonModeConfig.Size = new System.Drawing.Size(75, 23);
            this.buttonModeConfig.TabIndex = 14;
            this.buttonModeConfig.Text = "ModeConfig";
            this.buttonModeConfig.UseVisualStyleBackColor = true;
            this.buttonModeConfig.Click += new System.EventHandler(this.buttonModeConfig_Click);
            // 
            // buttonEnumerate
            // 
            this.buttonEnumerate.Location = new System.Drawing.Point(522, 12);
            this.buttonEnumerate.Name = "buttonEnumerate";
            this.buttonEnumerate.Size = new System.Drawing.Size(104, 23);
            this.buttonEnumerate.TabIndex = 15;
            this.buttonEnumerate.Text = "Enumerate";
            this.buttonEnumerate.UseVisualStyleBackColor = true;
            this.buttonEnumerate.Click += new System.EventHandler(this.buttonEnumerate_Click);
            // 
            // textBoxSector
            // 
            this.textBoxSector.Location = new System.Drawing.Point(352, 100);
            this.textBoxSector.Name = "textBoxSector";
            this.textBoxSector.Size = new System.Drawing.Size(75, 20);
            this.textBoxSector.TabIndex = 16;
            this.textBoxSector.Text = "0";
            // 
            // buttonReadStatus
            // 
            this.buttonReadStatus.Location = new System.Drawing.Point(522, 41);
            this.buttonReadStatus.Name = "buttonReadStatus";
            this.buttonReadStatus.Size = new System.Drawing.Size(104, 23);
            this.buttonReadStatus.TabIndex = 17;
            this.buttonReadStatus.Text = "Read Status";
            this.buttonReadStatus.UseVisualStyleBackColor = true;
            this.buttonReadStatus.Click += new System.EventHandler(this.buttonReadStatus_Click);
            // 
            // buttonValidateConfig
            // 
            this.buttonValidateConfig.Location = new System.Drawing.Point(522, 70);
            this.buttonValidateConfig.Name = "buttonValidateConfig";
            this.buttonValidateConfig.Size = new System.Drawing.Size(104, 23);
            this.buttonValidateConfig.TabIndex = 18;
            this.buttonValidateConfig.Text = "Validate Config";
            this.buttonValidateConfig.UseVisualStyleBackColor = true;
            this.buttonValidateConfig.Click += new System.EventHandler(this.buttonValidateConfig_Click);
            // 
            // buttonInvalidateConfig
            // 
            this.buttonInvalidateConfig.Location = new System.Drawing.Point(522, 99);
            this.buttonInvalidateConfig.Name = "buttonInvalidateConfig";
            this.buttonInvalidateConfig.Size = new System.Drawing.Size(104, 23);
            this.buttonInvalidateConfig.TabIndex = 19;
            this.buttonInvalidateConfig.Text = "Invalidate Config";
            this.buttonInvalidateConfig.UseVisualStyleBackColor = true;
            this.buttonInvalidateConfig.Click += new System.EventHandler(this.buttonInvalidateConfig_Click);
            // 
            // buttonReadConfigNumber
            // 
            this.buttonReadConfigNumber.Location = new System.Drawing.Point(632, 12);
            this.buttonReadConfigNumber.Name = "buttonReadConfigNumber";
            this.buttonReadConfigNumber.Size = new System.Drawing.Size(104, 23);
            this.buttonReadConfigNumber.TabIndex = 20;
            this.buttonReadConfigNumber.Text = "Read Config Num";
            this.buttonReadConfigNumber.UseVisualStyleBackColor = true;
            this.buttonReadConfigNumber.Click += new System.EventHandler(this.buttonReadConfigNumber_Click);
            // 
            // FormFeatureReports
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Controls.Add(this.buttonReadConfigNumber);
            this.Controls.Add(this.buttonInvalidateConfig);
            this.Controls.Add(this.buttonValidateConfig);
            this.Controls.Add(this.buttonReadStatus);
            this.Controls.Add(this.textBoxSector);
            this.Controls.Add(this.buttonEnumerate);
            this.Controls.Add(this.buttonModeConfig);
            this.Controls.Add(this.buttonModeNormal);
            this.Controls.Add(this.buttonProgRamToFlash);
            this.Controls.Add(this.buttonClearFlash);
            this.Controls.Add(this.buttonCopyFlashToRam);
            this.Controls.Add(this.buttonReadDebugInfo);
            this.Controls.Add(this.textBoxData);
            this.Controls.Add(this.textBoxAddr);
            this.Controls.Add(this.buttonWriteRam);
            this.Controls.Add(this.buttonSetReadRam);
            this.Controls.Add(this.buttonClearRam);
            this.Controls.Add(this.buttonReadRam);
            this.Controls.Add(this.buttonCmdReadPorts);
            this.Controls.Add(this.listBoxDebug);
            this.Controls.Add(this.listBoxRam);
            this.Name = "FormFeatureReports";
            this.Text = "FeatureReports";
            this.Load += new System.EventHandler(this.FormFeatureReports_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
