/*
 * Exposes MaxPower and Power so a caller can set the field's limit and start value, then read back
 * the chosen upper end of the progress bar. Reset loads the meter's full range from the Laser
 * passed in.
 */
using System;
using System.Windows.Forms;

using LaserMeter.Lang;

namespace LaserMeter
{
    /// <summary>
    /// Dialog for the progress bar's upper end in mW. Reset puts back the meter's full range.
    /// </summary>
    public class fPower : Form
    {
        private Protocol.Laser mL;
        private Label l1;
        private Label l2;
        private NumericUpDown nPower;
        private Button bReset;
        private Button bOk;
        private Button bCancel;

        /// <summary>
        /// The largest value the field takes.
        /// </summary>
        public int MaxPower
        {
            get { return Convert.ToInt32(nPower.Maximum); }
            set { nPower.Maximum = value; }
        }

        /// <summary>
        /// In mW; a value outside the field's range is held to it.
        /// </summary>
        public long Power
        {
            get { return Convert.ToInt64(nPower.Value); }
            // With the designer's range of 1 to 100000000, a Reset while the calibration can't be
            // read (FullPower 0) shows 1.
            set { nPower.Value = Math.Max(nPower.Minimum, Math.Min(nPower.Maximum, value)); }
        }

        public fPower(Protocol.Laser L, LangSelector Lang)
        {
            mL = L;
            InitializeComponent();
            // Runs after InitializeComponent because it writes into the controls that call
            // creates.
            Localize(Lang);
        }

        private void Localize(LangSelector Lang)
        {
            Text = Lang.GetText("fPower.Text");
            l1.Text = Lang.GetText("fPower.l1.Text");
            l2.Text = Lang.GetText("fPower.l2.Text");
            bReset.Text = Lang.GetText("fPower.bReset.Text");
            bCancel.Text = Lang.GetText("bCancel.Text");
        }

        private void bReset_Click(object sender, EventArgs e)
        {
            Power = mL.FullPower;
        }

        private void fPower_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPreview is set, so Enter presses OK and Escape (27) presses Cancel wherever the
            // focus is.
            if (e.KeyChar == '\r') bOk.PerformClick();
            if (e.KeyChar == (char)27) bCancel.PerformClick();
        }

        #region Код, автоматически созданный конструктором форм

        /// <summary>
        /// bOk and bCancel close the dialog through their DialogResult values, with no click
        /// handlers of their own.
        /// </summary>
        private void InitializeComponent()
        {
            this.l1 = new System.Windows.Forms.Label();
            this.l2 = new System.Windows.Forms.Label();
            this.nPower = new System.Windows.Forms.NumericUpDown();
            this.bReset = new System.Windows.Forms.Button();
            this.bOk = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nPower)).BeginInit();
            this.SuspendLayout();
            // 
            // l1
            // 
            this.l1.Location = new System.Drawing.Point(12, 15);
            this.l1.Name = "l1";
            this.l1.Size = new System.Drawing.Size(70, 13);
            this.l1.TabIndex = 4;
            this.l1.Text = "Power:";
            // 
            // nPower
            // 
            this.nPower.Location = new System.Drawing.Point(88, 12);
            this.nPower.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.nPower.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nPower.Name = "nPower";
            this.nPower.Size = new System.Drawing.Size(100, 20);
            this.nPower.TabIndex = 0;
            this.nPower.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // l2
            // 
            this.l2.Location = new System.Drawing.Point(194, 15);
            this.l2.Name = "l2";
            this.l2.Size = new System.Drawing.Size(40, 13);
            this.l2.TabIndex = 5;
            this.l2.Text = "mW";
            // 
            // bReset
            // 
            this.bReset.Location = new System.Drawing.Point(12, 44);
            this.bReset.Name = "bReset";
            this.bReset.Size = new System.Drawing.Size(75, 23);
            this.bReset.TabIndex = 1;
            this.bReset.Text = "Reset";
            this.bReset.UseVisualStyleBackColor = true;
            this.bReset.Click += new System.EventHandler(this.bReset_Click);
            // 
            // bOk
            // 
            this.bOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOk.Location = new System.Drawing.Point(93, 44);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(75, 23);
            this.bOk.TabIndex = 2;
            this.bOk.Text = "OK";
            this.bOk.UseVisualStyleBackColor = true;
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(174, 44);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 3;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // fPower
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(261, 79);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOk);
            this.Controls.Add(this.bReset);
            this.Controls.Add(this.l2);
            this.Controls.Add(this.nPower);
            this.Controls.Add(this.l1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fPower";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Power";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.fPower_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.nPower)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
