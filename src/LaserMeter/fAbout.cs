/*
 * About dialog whose captions are localized in the constructor. On Load it reads device and
 * ADC-calibration info from the laser, but only while connected. Fields that are unavailable or
 * zero show "...". Pressing Escape acts like clicking OK.
 */
using System;
using System.Windows.Forms;

namespace LaserMeter {
    public partial class fAbout : Form {

        private Protocol.Laser mL;

        public fAbout(Protocol.Laser L , Lang.LangSelector Lang ) {
     
            mL = L;
            // InitializeComponent creates the labels, so it has to run before Localize sets their
            // text.
            InitializeComponent();
            Localize(Lang);
        }

        private void fAbout_Load(object sender, EventArgs e) {
            lLink.LinkClicked += LLink_LinkClicked;
            if ( mL.Connected ) {
                Protocol.Types.DeviceInfo D = mL.GetDeviceInfo();
                Protocol.Types.ADCCal Cal = mL.getADCCalibration();

                lSerial.Text = D != null ? "#" + D.Serial : "...";
                // A zero year means no date, so "..." is shown. Otherwise the date is written as a
                // two-digit day, a two-digit month and a four-digit year, separated by dots.
                lCalDate.Text = Cal.year != 0 ?   String.Format ("{0:00}.{1:00}.{2:0000}",Cal.day,Cal.month,Cal.year) : "...";

                lManDate.Text = D != null && D.Year != 0 ? String.Format("{0:00}.{1:00}.{2:0000}", D.Day,D.Month, D.Year) : "...";
                lFirmware.Text = D != null ? String.Format("{0}.{1}", D.FwMajor, D.FwMinor) : "...";
            }
            else {
                lSerial.Text = "...";
                lCalDate.Text = "...";
                lManDate.Text = "...";
                lFirmware.Text = "...";
            }
        }

        private void LLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            System.Diagnostics.Process.Start("https://cytemex.com");
        }

        private void Localize( Lang.LangSelector Lang) {
            Text = Lang.GetText("fAbout.Text");

            lSerialLabel.Text = Lang.GetText("fAbout.lSerialLabel.Text");
            lLastCalibrationLabel.Text = Lang.GetText("fAbout.lLastCalibrationLabel.Text");
            lVersionLabel.Text = Lang.GetText("fAbout.lVersionLabel.Text");
            lManDateLabel.Text = Lang.GetText("fAbout.lManDateLabel.Text");
            lFirmwareLabel.Text = Lang.GetText("fAbout.lFirmwareLabel.Text");

            lVersion.Text = "2.18";
        }

        private void fAbout_KeyPress(object sender, KeyPressEventArgs e) {
            // Character 27 is Escape. KeyPreview is on, so the form sees the key even when a child
            // control has focus.
            if (e.KeyChar == 27)
                bOk.PerformClick();
        }
    }
}
