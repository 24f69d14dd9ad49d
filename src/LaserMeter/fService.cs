/*
 * Lets the user read and write the laser's ADC calibration (K, B, maximum power, precision and
 * period) through numeric fields. Load reads the current calibration into the fields, then enables
 * them only if the device is connected. Write sends the field values, reads the calibration back
 * and compares each field. Mismatches are reported through a localized template, while a full
 * match appends a "Calibrated:" line to mfg.txt, the file the serial number dialog scans. Changing
 * max power or precision recomputes the power label.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using LaserMeter.Protocol;
using LaserMeter.Protocol.Types;
using LaserMeter.Lang;

namespace LaserMeter
{
    public class fService : Form
    {
        private ADCCal OldCal;
        private Protocol.Laser mL;
        private string Watt;
        private string MilliWatt;
        private string MicroWatt;
        /// <summary>
        /// The five calibration fields, enabled or disabled together by CheckButtons.
        /// </summary>
        private NumericUpDown[] mNum;

        private NumericUpDown nK1;
        private NumericUpDown nMaxPower;
        private NumericUpDown nPrecision;
        private NumericUpDown nPeriod;
        private NumericUpDown nB1;
        private Label label1;
        private Label lMaxPower;
        private Label lPrecision;
        private Label lPeriod;
        private Label lB;
        private Button bClose;
        private Button bRead;
        private Button bWrite;
        private Label lPowerUnit;
        private Label lPeriodUnit;
        /// <summary>
        /// Localized template with #NAME#, #A# and #B# placeholders, filled in by GetErrorString.
        /// </summary>
        private string ErrorString = "";

        private System.ComponentModel.IContainer components = null;

        public fService(Protocol.Laser L, LangSelector Lang)
        {
            InitializeComponent();
            mL = L;
            // Built after InitializeComponent, because before that call the field references are
            // still null.
            mNum = new NumericUpDown[] { nK1, nB1, nMaxPower, nPrecision, nPeriod };
            Localize(Lang);
        }

        public fService(LangSelector Lang)
        {
            InitializeComponent();
            Localize(Lang);
        }

        private void fService_Load(object sender, EventArgs e)
        {
            // Reading comes first so the fields hold device values before CheckButtons decides
            // whether they can be edited.
            ReadADC();
            CheckButtons();
        }

        private void CheckButtons()
        {
            bool Avail = mL.Connected;
            Array.ForEach(mNum, (NumericUpDown N) => N.Enabled = Avail);
            bRead.Enabled = Avail;
            bWrite.Enabled = Avail;
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void bRead_Click(object sender, EventArgs e)
        {
            ReadADC();
        }

        /// <summary>
        /// The full-scale value is MaxPower × 10^Precision, and with the designer limits (10^9 and
        /// 6) the product fits in a long. For example, MaxPower 5 with Precision 3 gives 5000,
        /// shown as "5" with the watt text. Exactly 1000 stays "1000" with the milliwatt text, and
        /// 1500 shows "1" because of integer division.
        /// </summary>
        private void UpdatePower()
        {
            long Value = Convert.ToInt64(Convert.ToInt32(nMaxPower.Value) * Math.Pow(10d, Convert.ToInt32(nPrecision.Value)));
            if (Value > 1000)
            {
                lPowerUnit.Text = String.Format("{0} {1}", Value / 1000, Watt);
            }
            else
            {
                lPowerUnit.Text = String.Format("{0} {1}", Value, MilliWatt);
            }
        }

        private void ReadADC()
        {
            if (mL.Connected)
            {
                // A null result leaves the fields as they were.
                OldCal = mL.getADCCalibration();
                if (OldCal != null)
                {
                    // Assigning a value outside a field's Minimum or Maximum throws. The exception
                    // is logged, and fields assigned before the failing one keep their new values.
                    try
                    {
                        nK1.Value = OldCal.K;
                        nB1.Value = OldCal.B;
                        nMaxPower.Value = OldCal.MaxPower;
                        nPrecision.Value = OldCal.Precision;
                        // A device period of 0 is shown as 50, since the field's minimum is 1.
                        nPeriod.Value = OldCal.Period != 0 ? OldCal.Period : 50;
                    }
                    catch (Exception Ex)
                    {
                        Log.WriteLine(1, "ReadADC: " + Ex.Message);
                    }
                }
            }
        }

        private void WriteADC()
        {
            if (mL.Connected)
            {
                int IntK = Convert.ToInt32(nK1.Value);
                int IntB = Convert.ToInt32(nB1.Value);
                int MaxPower = Convert.ToInt32(nMaxPower.Value);
                int Precision = Convert.ToInt32(nPrecision.Value);
                int Period = Convert.ToInt32(nPeriod.Value);
                // Reading back after the write shows what the device actually stored. A null
                // read-back is reported as no available device.
                mL.setADCCalibration(new ADCCal(IntK, IntB, MaxPower, Precision, Period));
                ADCCal ReadCal = mL.getADCCalibration();
                if (ReadCal != null) CheckParams(ReadCal);
                else ShowError("No available device");
            }
            else
            {
                MessageBox.Show("No available device", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Compares the device read-back with the current field values, adding one message line per
        /// differing field, where #A# is the device value and #B# the entered value. Only when all
        /// five match is a log entry appended, with the device's K and B.
        /// </summary>
        protected void CheckParams(ADCCal R)
        {
            int IntK = Convert.ToInt32(nK1.Value);
            int IntB = Convert.ToInt32(nB1.Value);
            int MaxPower = Convert.ToInt32(nMaxPower.Value);
            int Precision = Convert.ToInt32(nPrecision.Value);
            int Period = Convert.ToInt32(nPeriod.Value);
            List<string> ErrorStrings = new List<string>();
            if (R.K != IntK) ErrorStrings.Add(GetErrorString("K", String.Format("{0}", R.K), String.Format("{0}", IntK)));
            if (R.B != IntB) ErrorStrings.Add(GetErrorString("B", String.Format("{0}", R.B), String.Format("{0}", IntB)));
            if (R.MaxPower != MaxPower) ErrorStrings.Add(GetErrorString("MaxPower", String.Format("{0}", R.MaxPower), String.Format("{0}", MaxPower)));
            if (R.Precision != Precision) ErrorStrings.Add(GetErrorString("Precision", String.Format("{0}", R.Precision), String.Format("{0}", Precision)));
            if (R.Period != Period) ErrorStrings.Add(GetErrorString("Period", String.Format("{0}", R.Period), String.Format("{0}", Period)));
            if (ErrorStrings.Count > 0) ShowError(String.Join("\n", ErrorStrings.ToArray()));
            else AppendLogEntry(R.K, R.B);
        }

        protected string GetErrorString(string Name, string A, string B)
        {
            string Result = ErrorString.Replace("#NAME#", Name);
            Result = Result.Replace("#A#", A);
            Result = Result.Replace("#B#", B);
            return Result;
        }

        protected void ShowError(string Text)
        {
            MessageBox.Show(Text, "Write error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void bWrite_Click(object sender, EventArgs e)
        {
            WriteADC();
        }

        private void nMaxPower_ValueChanged(object sender, EventArgs e)
        {
            UpdatePower();
        }

        protected void AppendLogEntry(int K, int B)
        {
            var Dev = mL.GetDeviceInfo();
            // The serial is "---" when no device info comes back, and empty when the info has no
            // serial.
            string DevNum = Dev == null ? "---" : Dev.Serial ?? "";
            string Time = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
            string Str = String.Format("Calibrated: {0}, device #{1}, K = {2}, B = {3}\r\n", Time, DevNum, K, B);
            try
            {
                // Any failure to write mfg.txt is swallowed, so the calibration stays written but
                // no log line appears and no error is shown.
                File.AppendAllText("mfg.txt", Str);
            }
            catch (Exception)
            {
                // IGNORE!
            }
        }

        private void nPrecision_ValueChanged(object sender, EventArgs e)
        {
            UpdatePower();
        }

        /// <summary>
        /// Escape clicks Close, whose handler closes the form.
        /// </summary>
        private void fService_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)27) bClose.PerformClick();
        }

        /// <summary>
        /// Shared Enter handler for all five numeric fields. It selects as many characters as the
        /// value's text has, so typing replaces the current number.
        /// </summary>
        private void nK1_Enter(object sender, EventArgs e)
        {
            NumericUpDown NUD = sender as NumericUpDown;
            NUD.Select(0, NUD.Value.ToString().Length);
        }

        private void Localize(LangSelector Lang)
        {
            Text = Lang.GetText("fService.Text");
            bRead.Text = Lang.GetText("bRead.Text");
            bWrite.Text = Lang.GetText("bWrite.Text");
            bClose.Text = Lang.GetText("bClose.Text");
            lMaxPower.Text = Lang.GetText("lMaxPower.Text");
            lPrecision.Text = Lang.GetText("lPrecision.Text");
            lPeriod.Text = Lang.GetText("lPeriod.Text");
            // The unit texts are kept in fields for UpdatePower instead of being assigned to
            // controls.
            Watt = Lang.GetText("Watt");
            MilliWatt = Lang.GetText("Milliwatt");
            MicroWatt = Lang.GetText("Microwatt");
            ErrorString = Lang.GetText("fService.Error");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм

        /// <summary>
        /// The numeric ranges set here (K and B −32768 to 32767, MaxPower 1 to 10^9, Precision 0 to
        /// 6, Period 1 to 255) bound what ReadADC can assign and what WriteADC can send.
        /// </summary>
        private void InitializeComponent()
        {
            this.nK1 = new System.Windows.Forms.NumericUpDown();
            this.nMaxPower = new System.Windows.Forms.NumericUpDown();
            this.nPrecision = new System.Windows.Forms.NumericUpDown();
            this.nPeriod = new System.Windows.Forms.NumericUpDown();
            this.nB1 = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.lMaxPower = new System.Windows.Forms.Label();
            this.lPrecision = new System.Windows.Forms.Label();
            this.lPeriod = new System.Windows.Forms.Label();
            this.lB = new System.Windows.Forms.Label();
            this.bClose = new System.Windows.Forms.Button();
            this.bRead = new System.Windows.Forms.Button();
            this.bWrite = new System.Windows.Forms.Button();
            this.lPowerUnit = new System.Windows.Forms.Label();
            this.lPeriodUnit = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nK1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nMaxPower)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nPrecision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nB1)).BeginInit();
            this.SuspendLayout();
            // 
            // nK1
            // 
            this.nK1.Location = new System.Drawing.Point(126, 12);
            this.nK1.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.nK1.Minimum = new decimal(new int[] {
            32768,
            0,
            0,
            -2147483648});
            this.nK1.Name = "nK1";
            this.nK1.Size = new System.Drawing.Size(70, 20);
            this.nK1.TabIndex = 0;
            this.nK1.Enter += new System.EventHandler(this.nK1_Enter);
            // 
            // nMaxPower
            // 
            this.nMaxPower.Location = new System.Drawing.Point(126, 38);
            this.nMaxPower.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.nMaxPower.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nMaxPower.Name = "nMaxPower";
            this.nMaxPower.Size = new System.Drawing.Size(70, 20);
            this.nMaxPower.TabIndex = 2;
            this.nMaxPower.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nMaxPower.ValueChanged += new System.EventHandler(this.nMaxPower_ValueChanged);
            this.nMaxPower.Enter += new System.EventHandler(this.nK1_Enter);
            // 
            // nPrecision
            // 
            this.nPrecision.Location = new System.Drawing.Point(126, 64);
            this.nPrecision.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.nPrecision.Name = "nPrecision";
            this.nPrecision.Size = new System.Drawing.Size(70, 20);
            this.nPrecision.TabIndex = 4;
            this.nPrecision.ValueChanged += new System.EventHandler(this.nPrecision_ValueChanged);
            this.nPrecision.Enter += new System.EventHandler(this.nK1_Enter);
            // 
            // nPeriod
            // 
            this.nPeriod.Location = new System.Drawing.Point(126, 90);
            this.nPeriod.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nPeriod.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nPeriod.Name = "nPeriod";
            this.nPeriod.Size = new System.Drawing.Size(70, 20);
            this.nPeriod.TabIndex = 6;
            this.nPeriod.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nPeriod.Enter += new System.EventHandler(this.nK1_Enter);
            // 
            // nB1
            // 
            this.nB1.Location = new System.Drawing.Point(260, 12);
            this.nB1.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.nB1.Minimum = new decimal(new int[] {
            32768,
            0,
            0,
            -2147483648});
            this.nB1.Name = "nB1";
            this.nB1.Size = new System.Drawing.Size(89, 20);
            this.nB1.TabIndex = 1;
            this.nB1.Enter += new System.EventHandler(this.nK1_Enter);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "K:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lMaxPower
            // 
            this.lMaxPower.Location = new System.Drawing.Point(4, 40);
            this.lMaxPower.Name = "lMaxPower";
            this.lMaxPower.Size = new System.Drawing.Size(116, 13);
            this.lMaxPower.TabIndex = 9;
            this.lMaxPower.Text = "Max power:";
            this.lMaxPower.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lPrecision
            // 
            this.lPrecision.Location = new System.Drawing.Point(7, 66);
            this.lPrecision.Name = "lPrecision";
            this.lPrecision.Size = new System.Drawing.Size(113, 18);
            this.lPrecision.TabIndex = 10;
            this.lPrecision.Text = "Precision:";
            this.lPrecision.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lPeriod
            // 
            this.lPeriod.Location = new System.Drawing.Point(7, 92);
            this.lPeriod.Name = "lPeriod";
            this.lPeriod.Size = new System.Drawing.Size(113, 13);
            this.lPeriod.TabIndex = 11;
            this.lPeriod.Text = "Period:";
            this.lPeriod.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lB
            // 
            this.lB.AutoSize = true;
            this.lB.Location = new System.Drawing.Point(237, 14);
            this.lB.Name = "lB";
            this.lB.Size = new System.Drawing.Size(17, 13);
            this.lB.TabIndex = 12;
            this.lB.Text = "B:";
            // 
            // bClose
            // 
            this.bClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bClose.Location = new System.Drawing.Point(274, 120);
            this.bClose.Name = "bClose";
            this.bClose.Size = new System.Drawing.Size(75, 23);
            this.bClose.TabIndex = 20;
            this.bClose.Text = "Close";
            this.bClose.UseVisualStyleBackColor = true;
            this.bClose.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // bRead
            // 
            this.bRead.Location = new System.Drawing.Point(15, 120);
            this.bRead.Name = "bRead";
            this.bRead.Size = new System.Drawing.Size(75, 23);
            this.bRead.TabIndex = 21;
            this.bRead.Text = "Read";
            this.bRead.UseVisualStyleBackColor = true;
            this.bRead.Click += new System.EventHandler(this.bRead_Click);
            // 
            // bWrite
            // 
            this.bWrite.Location = new System.Drawing.Point(96, 120);
            this.bWrite.Name = "bWrite";
            this.bWrite.Size = new System.Drawing.Size(75, 23);
            this.bWrite.TabIndex = 19;
            this.bWrite.Text = "Write";
            this.bWrite.UseVisualStyleBackColor = true;
            this.bWrite.Click += new System.EventHandler(this.bWrite_Click);
            // 
            // lPowerUnit
            // 
            this.lPowerUnit.AutoSize = true;
            this.lPowerUnit.Location = new System.Drawing.Point(237, 40);
            this.lPowerUnit.Name = "lPowerUnit";
            this.lPowerUnit.Size = new System.Drawing.Size(24, 13);
            this.lPowerUnit.TabIndex = 22;
            this.lPowerUnit.Text = "uW";
            // 
            // lPeriodUnit
            // 
            this.lPeriodUnit.AutoSize = true;
            this.lPeriodUnit.Location = new System.Drawing.Point(202, 92);
            this.lPeriodUnit.Name = "lPeriodUnit";
            this.lPeriodUnit.Size = new System.Drawing.Size(20, 13);
            this.lPeriodUnit.TabIndex = 23;
            this.lPeriodUnit.Text = "ms";
            // 
            // fService
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 150);
            this.Controls.Add(this.lPeriodUnit);
            this.Controls.Add(this.lPowerUnit);
            this.Controls.Add(this.bWrite);
            this.Controls.Add(this.bRead);
            this.Controls.Add(this.bClose);
            this.Controls.Add(this.lB);
            this.Controls.Add(this.lPeriod);
            this.Controls.Add(this.lPrecision);
            this.Controls.Add(this.lMaxPower);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.nB1);
            this.Controls.Add(this.nPeriod);
            this.Controls.Add(this.nPrecision);
            this.Controls.Add(this.nMaxPower);
            this.Controls.Add(this.nK1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fService";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Калибровка АЦП";
            this.Load += new System.EventHandler(this.fService_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.fService_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.nK1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nMaxPower)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nPrecision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nB1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
