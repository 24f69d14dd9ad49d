namespace LaserMeter {
    partial class fAbout {

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lLink = new System.Windows.Forms.LinkLabel();
            this.bOk = new System.Windows.Forms.Button();
            this.lSerialLabel = new System.Windows.Forms.Label();
            this.lLastCalibrationLabel = new System.Windows.Forms.Label();
            this.lSerial = new System.Windows.Forms.Label();
            this.lCalDate = new System.Windows.Forms.Label();
            this.lVersionLabel = new System.Windows.Forms.Label();
            this.lVersion = new System.Windows.Forms.Label();
            this.lManDate = new System.Windows.Forms.Label();
            this.lManDateLabel = new System.Windows.Forms.Label();
            this.lFirmware = new System.Windows.Forms.Label();
            this.lFirmwareLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this.lLink.AutoSize = true;
            this.lLink.Location = new System.Drawing.Point(94, 112);
            this.lLink.Name = "lLink";
            this.lLink.Size = new System.Drawing.Size(104, 13);
            this.lLink.TabIndex = 0;
            this.lLink.TabStop = true;
            this.lLink.Text = "https://cytemex.com";

            this.bOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOk.Location = new System.Drawing.Point(100, 131);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(88, 27);
            this.bOk.TabIndex = 1;
            this.bOk.Text = "OK";
            this.bOk.UseVisualStyleBackColor = true;

            this.lSerialLabel.Location = new System.Drawing.Point(12, 29);
            this.lSerialLabel.Name = "lSerialLabel";
            this.lSerialLabel.Size = new System.Drawing.Size(164, 20);
            this.lSerialLabel.TabIndex = 2;
            this.lSerialLabel.Text = "Serial:";
            this.lSerialLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            this.lLastCalibrationLabel.Location = new System.Drawing.Point(12, 49);
            this.lLastCalibrationLabel.Name = "lLastCalibrationLabel";
            this.lLastCalibrationLabel.Size = new System.Drawing.Size(164, 20);
            this.lLastCalibrationLabel.TabIndex = 3;
            this.lLastCalibrationLabel.Text = "Last calibration:";
            this.lLastCalibrationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            this.lSerial.AutoSize = true;
            this.lSerial.Location = new System.Drawing.Point(182, 33);
            this.lSerial.Name = "lSerial";
            this.lSerial.Size = new System.Drawing.Size(16, 13);
            this.lSerial.TabIndex = 4;
            this.lSerial.Text = "...";

            this.lCalDate.AutoSize = true;
            this.lCalDate.Location = new System.Drawing.Point(182, 53);
            this.lCalDate.Name = "lCalDate";
            this.lCalDate.Size = new System.Drawing.Size(16, 13);
            this.lCalDate.TabIndex = 5;
            this.lCalDate.Text = "...";

            this.lVersionLabel.Location = new System.Drawing.Point(12, 9);
            this.lVersionLabel.Name = "lVersionLabel";
            this.lVersionLabel.Size = new System.Drawing.Size(164, 20);
            this.lVersionLabel.TabIndex = 6;
            this.lVersionLabel.Text = "Version:";
            this.lVersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            this.lVersion.AutoSize = true;
            this.lVersion.Location = new System.Drawing.Point(182, 13);
            this.lVersion.Name = "lVersion";
            this.lVersion.Size = new System.Drawing.Size(16, 13);
            this.lVersion.TabIndex = 7;
            this.lVersion.Text = "...";

            this.lManDate.AutoSize = true;
            this.lManDate.Location = new System.Drawing.Point(182, 73);
            this.lManDate.Name = "lManDate";
            this.lManDate.Size = new System.Drawing.Size(16, 13);
            this.lManDate.TabIndex = 8;
            this.lManDate.Text = "...";

            this.lManDateLabel.Location = new System.Drawing.Point(12, 69);
            this.lManDateLabel.Name = "lManDateLabel";
            this.lManDateLabel.Size = new System.Drawing.Size(164, 20);
            this.lManDateLabel.TabIndex = 9;
            this.lManDateLabel.Text = "Manufacture date:";
            this.lManDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            this.lFirmware.AutoSize = true;
            this.lFirmware.Location = new System.Drawing.Point(182, 93);
            this.lFirmware.Name = "lFirmware";
            this.lFirmware.Size = new System.Drawing.Size(16, 13);
            this.lFirmware.TabIndex = 10;
            this.lFirmware.Text = "...";

            this.lFirmwareLabel.Location = new System.Drawing.Point(12, 89);
            this.lFirmwareLabel.Name = "lFirmwareLabel";
            this.lFirmwareLabel.Size = new System.Drawing.Size(164, 20);
            this.lFirmwareLabel.TabIndex = 11;
            this.lFirmwareLabel.Text = "Firmware version:";
            this.lFirmwareLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 170);
            this.Controls.Add(this.lFirmwareLabel);
            this.Controls.Add(this.lFirmware);
            this.Controls.Add(this.lManDateLabel);
            this.Controls.Add(this.lManDate);
            this.Controls.Add(this.lVersion);
            this.Controls.Add(this.lVersionLabel);
            this.Controls.Add(this.lCalDate);
            this.Controls.Add(this.lSerial);
            this.Controls.Add(this.lLastCalibrationLabel);
            this.Controls.Add(this.lSerialLabel);
            this.Controls.Add(this.bOk);
            this.Controls.Add(this.lLink);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.Load += new System.EventHandler(this.fAbout_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.fAbout_KeyPress);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.LinkLabel lLink;
        private System.Windows.Forms.Button bOk;
        private System.Windows.Forms.Label lSerialLabel;
        private System.Windows.Forms.Label lLastCalibrationLabel;
        private System.Windows.Forms.Label lSerial;
        private System.Windows.Forms.Label lCalDate;
        private System.Windows.Forms.Label lVersionLabel;
        private System.Windows.Forms.Label lVersion;
        private System.Windows.Forms.Label lManDate;
        private System.Windows.Forms.Label lManDateLabel;
        private System.Windows.Forms.Label lFirmware;
        private System.Windows.Forms.Label lFirmwareLabel;
    }
}
