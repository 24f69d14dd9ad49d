/*
 * Asks for a laser wavelength: a caller sets Wavelength, which also fills the text box, shows the
 * dialog and reads Wavelength back after OK. Cancel closes through the button's own DialogResult
 * and leaves the field as it was set.
 */
using System;
using System.Windows.Forms;

using LaserMeter.Lang;

namespace LaserMeter
{
    /// <summary>
    /// Dialog for the wavelength in nm. OK takes only a whole number within 250..3000, the range
    /// that fMain accepts from its config; anything else leaves the dialog open.
    /// </summary>
    public class fWavelength : Form
    {
        private int mWavelength;
        private Label l1;
        private TextBox nWavelength;
        private Button bOk;
        private Button bCancel;

        public int Wavelength
        {
            get { return mWavelength; }
            // Writes the field and the box together; the getter reads only the field, which
            // nothing but a valid OK changes afterwards.
            set
            {
                mWavelength = value;
                nWavelength.Text = String.Format("{0}", value);
            }
        }

        public fWavelength(LangSelector Lang)
        {
            InitializeComponent();
            Localize(Lang);
        }

        private void Localize(LangSelector Lang)
        {
            Text = Lang.GetText("fWavelength.Text");
            l1.Text = Lang.GetText("l1.Text");
            bCancel.Text = Lang.GetText("bCancel.Text");
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            int Value;
            // TryParse rejects empty or non-numeric text before the range test. For example,
            // "5000" parses but fails the upper bound, so the box is selected for retyping and the
            // dialog stays open.
            if (Int32.TryParse(nWavelength.Text, out Value) && Value >= 250 && Value <= 3000)
            {
                mWavelength = Value;
                DialogResult = DialogResult.OK;
            }
            else nWavelength.SelectAll();
        }

        private void fWavelength_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPreview is set, so Enter presses OK and Escape (27) presses Cancel wherever the
            // focus is.
            if (e.KeyChar == '\r') bOk.PerformClick();
            if (e.KeyChar == (char)27) bCancel.PerformClick();
        }

        #region Код, автоматически созданный конструктором форм

        private void InitializeComponent()
        {
            this.l1 = new System.Windows.Forms.Label();
            this.nWavelength = new System.Windows.Forms.TextBox();
            this.bOk = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // l1
            // 
            this.l1.Location = new System.Drawing.Point(12, 15);
            this.l1.Name = "l1";
            this.l1.Size = new System.Drawing.Size(90, 13);
            this.l1.TabIndex = 3;
            this.l1.Text = "Wavelength:";
            // 
            // nWavelength
            // 
            this.nWavelength.Location = new System.Drawing.Point(108, 12);
            this.nWavelength.Name = "nWavelength";
            this.nWavelength.Size = new System.Drawing.Size(96, 20);
            this.nWavelength.TabIndex = 0;
            // 
            // bOk
            // 
            this.bOk.Location = new System.Drawing.Point(48, 44);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(75, 23);
            this.bOk.TabIndex = 1;
            this.bOk.Text = "OK";
            this.bOk.UseVisualStyleBackColor = true;
            this.bOk.Click += new System.EventHandler(this.bOk_Click);
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(129, 44);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 2;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // fWavelength
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(216, 79);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOk);
            this.Controls.Add(this.nWavelength);
            this.Controls.Add(this.l1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fWavelength";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wavelength";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.fWavelength_KeyPress);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
