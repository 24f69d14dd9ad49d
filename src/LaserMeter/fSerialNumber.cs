/*
 * Provides a dialog for entering a device serial number. On load it fills the text box with the
 * serial that the connected laser reports, and the auto button proposes the next number from the
 * last "Manufactured:" line in mfg.txt. The caller reads SerialNumber after the dialog closes. The
 * OK and Cancel buttons carry DialogResult values, and Enter and Escape press them because
 * KeyPreview sends keys to the form before its controls. Localize runs after InitializeComponent,
 * so its texts replace those applied from the resource file.
 */
using System;
using System.IO;
using System.Windows.Forms;

using LaserMeter.Protocol;
using LaserMeter.Protocol.Types;
using LaserMeter.Lang;

namespace LaserMeter
{
    public class fSerialNumber : Form
    {
        private Protocol.Laser Lsr;
        private Label l1;
        private Button bCancel;
        private Button bOk;
        private Button bAuto;
        private TextBox nSerial;

        /// <summary>
        /// Returns the text box content exactly as typed, with no validation, so it may be empty or
        /// hold any characters.
        /// </summary>
        public string SerialNumber {
            get
            {
                return nSerial.Text;
            }
        }
        private System.ComponentModel.IContainer components = null;
        public fSerialNumber(Protocol.Laser L, LangSelector Lang)
        {
            // Lsr is stored before the form loads because the Load handler and CheckButtons both
            // query it.
            Lsr = L;
            InitializeComponent();
            Localize(Lang);
        }

        private void fSerialNumber_Load(object sender, EventArgs e)
        {
            // When the device returns no info, the box keeps its designer text.
            DeviceInfo Dev = Lsr.GetDeviceInfo();
            if (Dev != null)
            {
                nSerial.Text = Dev.Serial;
            }
            CheckButtons();
        }

        protected void CheckButtons()
        {
            // OK can only be pressed if the laser reports itself connected at the moment this
            // runs, which in this form is at load.
            bOk.Enabled = Lsr.Connected;
        }

        private void fSerialNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') bOk.PerformClick();
            if (e.KeyChar == (char)27) bCancel.PerformClick();
        }

        private void Localize(LangSelector Lang)
        {
            Text = Lang.GetText("fSerialNumber.Text");
            bCancel.Text = Lang.GetText("bCancel.Text");
            l1.Text = Lang.GetText("fSerialNumber.l1.Text");
            bAuto.Text = Lang.GetText("fSerialNumber.bAuto.Text");
        }

        private void bOk_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns the leading non-digit prefix, e.g. "AB0042-x" gives "AB". A string with no
        /// digits is returned whole, and one starting with a digit gives an empty string.
        /// </summary>
        private string GetHeader(string Number)
        {
            string Result = "";
            foreach (char C in Number)
            {
                if (C >= '0' && C <= '9')
                {
                    break;
                }
                Result += C;
            }
            return Result;
        }

        /// <summary>
        /// Concatenates every digit wherever it appears, so "AB0042-7" gives "00427" and a
        /// digit-free string gives an empty string.
        /// </summary>
        private string GetValue(string Number)
        {
            string Result = "";
            foreach (char C in Number)
            {
                if (C >= '0' && C <= '9')
                {
                    Result += C;
                }
            }
            return Result;
        }

        /// <summary>
        /// Reads mfg.txt from the working directory and keeps only the last line containing
        /// "Manufactured:", so "Calibrated:" lines are skipped. The text after that line's first
        /// '#' is split into prefix and digits, incremented and re-padded. For example, "#AB0042"
        /// gives header "AB" and value 42; 43 formats as "00000043", dropping two characters gives
        /// "000043", and the result is "AB000043". A missing file, line or '#', or digits that
        /// don't parse (including none), gives "00000001".
        /// </summary>
        private string GetAuto()
        {
            if (File.Exists("mfg.txt"))
            {
                string[] Strings = File.ReadAllLines("mfg.txt");
                string Last = null;
                foreach (string S in Strings)
                {
                    if (S.IndexOf("Manufactured:") >= 0)
                    {
                        Last = S.Trim();
                    }
                }
                if (Last != null)
                {
                    int N = Last.IndexOf('#');
                    if (N >= 0)
                    {
                        string Str = Last.Substring(N + 1);
                        int Res = 0;
                        string Header = GetHeader(Str);
                        string Number = GetValue(Str);
                        if (Int32.TryParse(Number, out Res))
                        {
                            string R = String.Format("{0:00000000}", Res + 1);
                            R = R.Substring(Header.Length);
                            return Header + R;
                        }
                        else
                        {
                            return "00000001";
                        }
                    }
                    else
                    {
                        return "00000001";
                    }
                }
                else
                {
                    return "00000001";
                }
            }
            else
            {
                return "00000001";
            }
        }

        private void bAuto_Click(object sender, EventArgs e)
        {
            nSerial.Text = GetAuto();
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fSerialNumber));
            this.l1 = new System.Windows.Forms.Label();
            this.bCancel = new System.Windows.Forms.Button();
            this.bOk = new System.Windows.Forms.Button();
            this.bAuto = new System.Windows.Forms.Button();
            this.nSerial = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // l1
            // 
            resources.ApplyResources(this.l1, "l1");
            this.l1.Name = "l1";
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.bCancel, "bCancel");
            this.bCancel.Name = "bCancel";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // bOk
            // 
            this.bOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.bOk, "bOk");
            this.bOk.Name = "bOk";
            this.bOk.UseVisualStyleBackColor = true;
            this.bOk.Click += new System.EventHandler(this.bOk_Click);
            // 
            // bAuto
            // 
            resources.ApplyResources(this.bAuto, "bAuto");
            this.bAuto.Name = "bAuto";
            this.bAuto.UseVisualStyleBackColor = true;
            this.bAuto.Click += new System.EventHandler(this.bAuto_Click);
            // 
            // nSerial
            // 
            resources.ApplyResources(this.nSerial, "nSerial");
            this.nSerial.Name = "nSerial";
            // 
            // fSerialNumber
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.nSerial);
            this.Controls.Add(this.bAuto);
            this.Controls.Add(this.bOk);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.l1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fSerialNumber";
            this.Load += new System.EventHandler(this.fSerialNumber_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.fSerialNumber_KeyPress);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
