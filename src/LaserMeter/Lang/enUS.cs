/*
 * English text table registered under the code "en-US": its constructor adds every name/value
 * pair, and lookups go through the base class by exact name. Form and menu captions use keys
 * shaped like control.Property, while messages and units use bare names. The "ru-RU" table has the
 * same key set; a key added to only one of them returns an empty string while the other language
 * is active.
 */
using System;
using System.Linq;

namespace LaserMeter.Lang
{
    class enUS:BaseLang
    {
        public enUS() : base("en-US")
        {
            // Status texts for the device link, not tied to any control.
            AddItem("NoDevice", "device not connected");
            AddItem("Disconnected", "Disconnected");
            // Unit suffixes in plain ASCII, with "u" standing for micro.
            AddItem("Microwatt", "uW");
            AddItem("Milliwatt", "mW");
            AddItem("Nanometer", "nm");
            AddItem("Second", "s");
            AddItem("Watt", "W");
            // From here on, keys read as control.Property; a form prefix such as fPower. keeps
            // apart controls whose short names repeat on different forms.
            AddItem("fMain.Text", "Laser power measuring tool");
            AddItem("bStart.Text", "Start");
            AddItem("bStop.Text", "Stop");
            AddItem("bSetZero.Text", "Set zero");
            // Uses the FileDialog.Filter format of description and pattern joined by "|";
            // assigning a string with an unpaired part throws ArgumentException.
            AddItem("dlgExportPNG.Filter", "PNG image(*.png)|*.png");
            AddItem("dlgExportPNG.Title", "Export to.png");
            AddItem("dlgExportTXT.Filter", "Text file(*.txt)|*.txt");
            AddItem("dlgExportTXT.Title", "Export to.txt");
            AddItem("mFileAutolog.Text", "Autolog");
            AddItem("dlgLoad.Filter", "CSV (*.csv)|*.csv");
            AddItem("dlgLoad.Title", "Load results");
            AddItem("dlgSave.Filter", "CSV(*.csv)|*.csv");
            AddItem("dlgSave.Title", "Save results");
            AddItem("mFile.Text", "File");
            AddItem("mFileExit.Text", "Exit");
            AddItem("mFileExport.Text", "Export to");
            AddItem("mFileExportPDF.Text", ".pdf");
            AddItem("mFileExportPNG.Text", ".png");
            AddItem("mFileExportTXT.Text", ".txt");
            AddItem("mFileExportXLS.Text", ".xls");
            AddItem("mFileLoad.Text", "Load results...");
            AddItem("mFileSave.Text", "Save results...");
            AddItem("mFileStart.Text", "Start");
            AddItem("mFileStop.Text", "Stop");
            AddItem("mInfo.Text", "Info");
            AddItem("mInfoAbout.Text", "About...");
            AddItem("mInfoHelp.Text", "Help");
            AddItem("mInfoService.Text", "Service");
            AddItem("mInfoServiceADC.Text", "ADC calibration...");
            AddItem("mInfoServiceSerial.Text", "Set serial number...");
            AddItem("mInfoServiceWavelength.Text", "Wavelength calibration...");
            AddItem("mMenuParams.Text", "Parameters");
            AddItem("mParamsAutosavePath.Text", "Autosave path...");
            AddItem("mParamsAutoscale.Text", "Autoscale");
            AddItem("mParamsColour.Text", "Colour");
            AddItem("mParamsLanguage.Text", "Language");
            AddItem("mParamsPeriod.Text", "Measuring period");
            // Captions only; the key suffix 05 goes with "0.5 Hz", and the other suffixes match
            // their frequency.
            AddItem("mParamsPeriod05.Text", "0.5 Hz");
            AddItem("mParamsPeriod1.Text", "1 Hz");
            AddItem("mParamsPeriod10.Text", "10 Hz");
            AddItem("mParamsPeriod2.Text", "2 Hz");
            AddItem("mParamsPeriod5.Text", "5 Hz");
            AddItem("mParamsSetZero.Text", "Set zero...");
            AddItem("mParamsWavelength.Text", "Wavelength...");
            AddItem("mParamsGraphMode.Text", "Graph mode");
            AddItem("mParamsGraphModeAverage.Text", "Average");
            AddItem("mParamsGraphModeMarkers.Text", "Markers");
            // Message text and title of the set-zero confirmation.
            AddItem("mbSetZero", "Use current value as zero offset?");
            AddItem("mbSetZeroTitle", "Set zero");
            AddItem("mParamsWavelengthRange.Text", "Wavelength range");
            AddItem("mParamsWavelengthSpecify.Text", "Custom wavelength...");
            // The "#Val" key variant holds the literal marker #VAL#, and GetText returns it
            // unchanged, so the number has to be put in after lookup.
            AddItem("mParamsWavelengthSpecify.Text#Val", "Custom wavelength (#VAL# nm)...");
            AddItem("mWL.Text#Val", "#VAL# nm");
            AddItem("mParamsSetMaxPower.Text", "Set progressbar max value...");
            // The numeric key suffixes are only names and the ranges are in the texts; for
            // example, the "1000" key reads 500-1100 nm.
            AddItem("mParamsWavelengthRange500.Text", "< 500 nm");
            AddItem("mParamsWavelengthRange1000.Text", "500-1100 nm");
            AddItem("mParamsWavelengthRange1600.Text", "> 1100 nm");
            AddItem("fPower.Text", "Power limit selection");
            // Labels of the power-limit dialog; its unit is mW, while the calibration form's
            // lPowerUnit is uW.
            AddItem("fPower.l1.Text", "Power:");
            AddItem("fPower.l2.Text", "mW");
            AddItem("fPower.bReset.Text", "Reset");
            AddItem("fWavelength.Text", "Wavelength selection");
            AddItem("bCancel.Text", "Cancel");
            AddItem("bClose.Text", "Close");
            // Unqualified key, separate from fPower.l1.Text and fSerialNumber.l1.Text; exact
            // matching means none of them stands in for another.
            AddItem("l1.Text", "Wavelength:");
            AddItem("fWaveCalibration.Text", "Wavelength calibration");
            AddItem("bRead.Text", "Read");
            AddItem("bWrite.Text", "Write");
            AddItem("fService.Text", "ADC Calibration");
            AddItem("lMaxPower.Text", "Max power:");
            AddItem("lPrecision.Text", "Scaler:");
            AddItem("lPeriod.Text", "Period:");
            AddItem("lCalDate.Text", "Calibraton date:");
            AddItem("lPowerUnit.Text", "uW");
            AddItem("lPeriodUnit.Text", "ms");
            // Carries three markers, #NAME#, #A# and #B#, which lookup leaves in place.
            AddItem("fService.Error", "Parameter #NAME# readed from device [#A#] differs with writed [#B#]");
            AddItem("bImport.Text", "Import");
            AddItem("bExport.Text", "Export");
            AddItem("fWaveCalibration.InvalidFileText", "Invalid file format");
            AddItem("fWaveCalibration.dOpen.Title", "Open wavelength calibration file");
            AddItem("fWaveCalibration.dSave.Title", "Write wavelength calibration file");
            AddItem("fSerialNumber.Text", "Serial number");
            AddItem("fSerialNumber.l1.Text", "Serial number:");
            AddItem("fSerialNumber.bAuto.Text", "Autoassign");
            AddItem("fAbout.Text", "About");
            AddItem("fAbout.lSerialLabel.Text", "Device serial:");
            AddItem("fAbout.lLastCalibrationLabel.Text", "Last calibration:");
            AddItem("fAbout.lManDateLabel.Text", "Manufacture date:");
            AddItem("fAbout.lVersionLabel.Text", "Version:");
            AddItem("fAbout.lFirmwareLabel.Text", "Firmware version:");
            // A message rather than a control caption, so it has no .Text suffix.
            AddItem("SerialError", "Cannot read serial number from device!");
        }
    }
}
