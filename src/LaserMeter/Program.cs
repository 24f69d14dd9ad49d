/*
 * Runs a desktop front end for a laser power meter. It talks to the meter through a Protocol.Laser
 * object over a HID link, or over an emulated link when started with -emulator. Samples are
 * plotted live on a graph control, and the user sets wavelength, zero offset, maximum power,
 * language and graph mode, and saves or exports the readings. Laser events may arrive off the UI
 * thread; they are posted to the form, and ReceivedSample feeds the shared mAvg, mG and mSamples.
 * The form's Load handler must run LaserInit before anything that reads mL, and Start resets the
 * sample buffers before the device begins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LaserMeter.Protocol;

namespace LaserMeter
{
    static class Program
    {
        [STAThread]
        static void Main(string[] Args)
        {
            // The flags go into static fields before the form exists because fMain_Load reads
            // ResetConfig and LaserInit reads Emulator; Contains needs an exact, case-sensitive
            // match.
            fMain.Emulator = Args.Contains("-emulator");
            fMain.ResetConfig = Args.Contains("-reset");
            Application.EnableVisualStyles();
            // "-service" picks the constructor that sets mService, which InitMenu uses to show the
            // Service submenu.
            Application.Run(Args.Contains("-service") ? new fMain(true) : new fMain());
        }
    }

    /// <summary>
    /// Main window that owns the device object, the sample buffer, the running average and the
    /// graph, and turns menu and button actions into device and display updates.
    /// </summary>
    public class fMain : Form
    {
        /// <summary>
        /// When true, fMain_Load calls Cfg.CheckParams instead of loading the stored configuration.
        /// </summary>
        static public bool ResetConfig = false;
        /// <summary>
        /// When true, LaserInit creates an EmuConnection instead of a HidConnection.
        /// </summary>
        static public bool Emulator = false;

        #region InitComponents
        /// <summary>
        /// Keys read or written in this form are lang, wavelength, graphmode, autolog and path;
        /// each setter here is followed by Cfg.Save.
        /// </summary>
        private Config Cfg = new Config();
        /// <summary>
        /// Supplies localized strings by key through GetText; Selected holds a culture name such as
        /// "en-US" or "ru-RU".
        /// </summary>
        private Lang.LangSelector Languages = new Lang.LangSelector();
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private ToolStripMenuItem mFile;
        private ToolStripMenuItem mFileStart;
        private ToolStripMenuItem mFileStop;
        private System.Windows.Forms.ToolStripSeparator mFileSep1;
        private System.Windows.Forms.ToolStripMenuItem mFileExport;
        private System.Windows.Forms.ToolStripMenuItem mFileExportTXT;
        private System.Windows.Forms.ToolStripMenuItem mFileExportPNG;
        private System.Windows.Forms.ToolStripMenuItem mFileExportXLS;
        private System.Windows.Forms.ToolStripMenuItem mFileExportPDF;
        private System.Windows.Forms.ToolStripSeparator mFileSep2;
        private System.Windows.Forms.ToolStripMenuItem mFileExit;
        private System.Windows.Forms.ToolStripMenuItem mMenuParams;
        private System.Windows.Forms.ToolStripMenuItem mParamsWavelength;
        private System.Windows.Forms.ToolStripMenuItem mParamsPeriod;
        private System.Windows.Forms.ToolStripMenuItem mParamsColour;
        private System.Windows.Forms.ToolStripMenuItem mParamsLanguage;
        private System.Windows.Forms.ToolStripMenuItem mInfo;
        private System.Windows.Forms.ToolStripMenuItem mInfoHelp;
        private System.Windows.Forms.ToolStripMenuItem mInfoAbout;
        private System.Windows.Forms.ToolStripMenuItem mInfoService;
        private System.Windows.Forms.SaveFileDialog dlgExportPNG;
        private ToolStripMenuItem mParamsLangEnglish;
        private ToolStripMenuItem mParamsLangRussian;
        /// <summary>
        /// Runs every 80 ms between onStarted and onStopped.
        /// </summary>
        private System.Windows.Forms.Timer tTest;
        private System.Windows.Forms.Button bStart;
        private System.Windows.Forms.SaveFileDialog dlgExportTXT;
        private System.Windows.Forms.ToolStripMenuItem mInfoServiceADC;
        private System.Windows.Forms.ToolStripMenuItem mInfoServiceWavelength;
        private System.Windows.Forms.ToolStripMenuItem mParamsPeriod10;
        private System.Windows.Forms.ToolStripMenuItem mParamsPeriod5;
        private System.Windows.Forms.ToolStripMenuItem mParamsPeriod2;
        private System.Windows.Forms.ToolStripMenuItem mParamsPeriod1;
        private System.Windows.Forms.ToolStripMenuItem mParamsPeriod05;
        private System.Windows.Forms.ToolStripMenuItem mParamsChannel;
        private System.Windows.Forms.ToolStripMenuItem mParamsChannelCh1;
        private System.Windows.Forms.ToolStripMenuItem mParamsChannelCh2;
        private System.Windows.Forms.ToolStripMenuItem mParamsChannelCh3;
        private System.Windows.Forms.ToolStripMenuItem mParamsChannelCh4;
        private System.Windows.Forms.Button bStop;
        private System.Windows.Forms.ToolStripMenuItem mParamsSetZero;
        private System.Windows.Forms.ToolStripMenuItem mFileSave;
        private System.Windows.Forms.SaveFileDialog dlgSave;
        private System.Windows.Forms.ToolStripMenuItem mParamsAutoscale;
        private System.Windows.Forms.ToolStripMenuItem mFileLoad;
        private System.Windows.Forms.OpenFileDialog dlgLoad;
        private System.Windows.Forms.Button bSetZero;
        private System.Windows.Forms.ToolStripMenuItem mParamsGraphMode;
        private System.Windows.Forms.ToolStripMenuItem mParamsGraphModeMarkers;
        private System.Windows.Forms.ToolStripMenuItem mParamsGraphModeAverage;
        private System.Windows.Forms.ToolStripMenuItem mParamsWavelengthRange;
        private System.Windows.Forms.ToolStripMenuItem mParamsWavelengthRange500;
        private System.Windows.Forms.ToolStripMenuItem mParamsWavelengthRange1000;
        private System.Windows.Forms.ToolStripMenuItem mParamsWavelengthRange1600;
        /// <summary>
        /// Context menu of the graph; mWavelength_Opening cancels it unless the last right-click
        /// landed on the wavelength part of the graph.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip mWavelength;
        private ToolStripMenuItem mWavelength500;
        private ToolStripMenuItem mWavelength1000;
        private ToolStripMenuItem mWavelength1600;
        private ToolStripMenuItem mParamsWavelengthSpecify;
        private ToolStripMenuItem mWavelengthSpecify;
        /// <summary>
        /// Started in ML_onStarted and stopped in ML_onStopped, with a 50 ms interval.
        /// </summary>
        private Timer tUpdate;
        /// <summary>
        /// Draws the power trace, the power bar and the wavelength label; its Graphic is pointed at
        /// mG.
        /// </summary>
        private Controls.BaseGraphGLControl baseGraphControl1;
        private ToolStripMenuItem mParamsSetMaxPower;
        private ToolStripMenuItem mFileAutolog;
        private ToolStripMenuItem mParamsAutosavePath;
        private FolderBrowserDialog dAutosavePath;
        private ToolStripMenuItem mInfoServiceSerial;
        private System.Windows.Forms.Button bWL;

        /// <summary>
        /// Disposes the container that owns both timers and the wavelength context menu, then the
        /// form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout. Menu items carry values in Tag that handlers parse:
        /// wavelength items hold nanometres, period items an index 0–4, channel items an index 0–3,
        /// language items a culture name. The Parameters-menu item below 500 nm applies 405 nm,
        /// while the matching graph context-menu item applies 500 nm. bStart and bStop share one
        /// location, and CheckButtons shows only one of them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mFileStart = new System.Windows.Forms.ToolStripMenuItem();
            this.mFileStop = new System.Windows.Forms.ToolStripMenuItem();
            this.mFileSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mFileLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.mFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mFileAutolog = new System.Windows.Forms.ToolStripMenuItem();
            this.mFileExport = new System.Windows.Forms.ToolStripMenuItem();
            this.mFileExportTXT = new System.Windows.Forms.ToolStripMenuItem();
            this.mFileExportPNG = new System.Windows.Forms.ToolStripMenuItem();
            this.mFileExportXLS = new System.Windows.Forms.ToolStripMenuItem();
            this.mFileExportPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.mFileSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.mFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mMenuParams = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsAutosavePath = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsSetZero = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsSetMaxPower = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsWavelengthRange = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsWavelengthRange500 = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsWavelengthRange1000 = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsWavelengthRange1600 = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsWavelengthSpecify = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsWavelength = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsPeriod = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsPeriod10 = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsPeriod5 = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsPeriod2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsPeriod1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsPeriod05 = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsColour = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsLangEnglish = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsLangRussian = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsChannel = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsChannelCh1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsChannelCh2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsChannelCh3 = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsChannelCh4 = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsAutoscale = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsGraphMode = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsGraphModeMarkers = new System.Windows.Forms.ToolStripMenuItem();
            this.mParamsGraphModeAverage = new System.Windows.Forms.ToolStripMenuItem();
            this.mInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.mInfoHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mInfoAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mInfoService = new System.Windows.Forms.ToolStripMenuItem();
            this.mInfoServiceADC = new System.Windows.Forms.ToolStripMenuItem();
            this.mInfoServiceWavelength = new System.Windows.Forms.ToolStripMenuItem();
            this.mInfoServiceSerial = new System.Windows.Forms.ToolStripMenuItem();
            this.dlgExportPNG = new System.Windows.Forms.SaveFileDialog();
            this.tTest = new System.Windows.Forms.Timer(this.components);
            this.bStart = new System.Windows.Forms.Button();
            this.dlgExportTXT = new System.Windows.Forms.SaveFileDialog();
            this.bStop = new System.Windows.Forms.Button();
            this.dlgSave = new System.Windows.Forms.SaveFileDialog();
            this.dlgLoad = new System.Windows.Forms.OpenFileDialog();
            this.bSetZero = new System.Windows.Forms.Button();
            this.mWavelength = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mWavelength500 = new System.Windows.Forms.ToolStripMenuItem();
            this.mWavelength1000 = new System.Windows.Forms.ToolStripMenuItem();
            this.mWavelength1600 = new System.Windows.Forms.ToolStripMenuItem();
            this.mWavelengthSpecify = new System.Windows.Forms.ToolStripMenuItem();
            this.tUpdate = new System.Windows.Forms.Timer(this.components);
            this.baseGraphControl1 = new LaserMeter.Controls.BaseGraphGLControl();
            this.dAutosavePath = new System.Windows.Forms.FolderBrowserDialog();
            this.bWL = new System.Windows.Forms.Button();
            menuStrip1.SuspendLayout();
            this.mWavelength.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mFile,
            this.mMenuParams,
            this.mInfo});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(784, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "mMenu";
            this.menuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
            // 
            // mFile
            // 
            this.mFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mFileStart,
            this.mFileStop,
            this.mFileSep1,
            this.mFileLoad,
            this.mFileSave,
            this.mFileAutolog,
            this.mFileExport,
            this.mFileSep2,
            this.mFileExit});
            this.mFile.Name = "mFile";
            this.mFile.Size = new System.Drawing.Size(37, 20);
            this.mFile.Text = "File";
            this.mFile.DropDownOpening += new System.EventHandler(this.mFile_DropDownOpening);
            // 
            // mFileStart
            // 
            this.mFileStart.Name = "mFileStart";
            this.mFileStart.Size = new System.Drawing.Size(146, 22);
            this.mFileStart.Text = "Start";
            this.mFileStart.Click += new System.EventHandler(this.mFileStart_Click);
            // 
            // mFileStop
            // 
            this.mFileStop.Name = "mFileStop";
            this.mFileStop.Size = new System.Drawing.Size(146, 22);
            this.mFileStop.Text = "Stop";
            this.mFileStop.Click += new System.EventHandler(this.mFileStop_Click);
            // 
            // mFileSep1
            // 
            this.mFileSep1.Name = "mFileSep1";
            this.mFileSep1.Size = new System.Drawing.Size(143, 6);
            // 
            // mFileLoad
            // 
            this.mFileLoad.Name = "mFileLoad";
            this.mFileLoad.Size = new System.Drawing.Size(146, 22);
            this.mFileLoad.Text = "Load results...";
            this.mFileLoad.Visible = false;
            this.mFileLoad.Click += new System.EventHandler(this.mFileLoad_Click);
            // 
            // mFileSave
            // 
            this.mFileSave.Name = "mFileSave";
            this.mFileSave.Size = new System.Drawing.Size(146, 22);
            this.mFileSave.Text = "Save results...";
            this.mFileSave.Click += new System.EventHandler(this.mFileSave_Click);
            // 
            // mFileAutolog
            // 
            this.mFileAutolog.Name = "mFileAutolog";
            this.mFileAutolog.Size = new System.Drawing.Size(146, 22);
            this.mFileAutolog.Text = "Autolog";
            this.mFileAutolog.Click += new System.EventHandler(this.mFileAutolog_Click);
            // 
            // mFileExport
            // 
            this.mFileExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mFileExportTXT,
            this.mFileExportPNG,
            this.mFileExportXLS,
            this.mFileExportPDF});
            this.mFileExport.Name = "mFileExport";
            this.mFileExport.Size = new System.Drawing.Size(146, 22);
            this.mFileExport.Text = "Export";
            // 
            // mFileExportTXT
            // 
            this.mFileExportTXT.Name = "mFileExportTXT";
            this.mFileExportTXT.Size = new System.Drawing.Size(148, 22);
            this.mFileExportTXT.Text = "Export to .txt";
            this.mFileExportTXT.Click += new System.EventHandler(this.mFileExportTXT_Click);
            // 
            // mFileExportPNG
            // 
            this.mFileExportPNG.Name = "mFileExportPNG";
            this.mFileExportPNG.Size = new System.Drawing.Size(148, 22);
            this.mFileExportPNG.Text = "Export to .png";
            this.mFileExportPNG.Click += new System.EventHandler(this.mFileExportPNG_Click);
            // 
            // mFileExportXLS
            // 
            this.mFileExportXLS.Enabled = false;
            this.mFileExportXLS.Name = "mFileExportXLS";
            this.mFileExportXLS.Size = new System.Drawing.Size(148, 22);
            this.mFileExportXLS.Text = "Export to .xls";
            // 
            // mFileExportPDF
            // 
            this.mFileExportPDF.Enabled = false;
            this.mFileExportPDF.Name = "mFileExportPDF";
            this.mFileExportPDF.Size = new System.Drawing.Size(148, 22);
            this.mFileExportPDF.Text = "Export to .pdf";
            // 
            // mFileSep2
            // 
            this.mFileSep2.Name = "mFileSep2";
            this.mFileSep2.Size = new System.Drawing.Size(143, 6);
            // 
            // mFileExit
            // 
            this.mFileExit.Name = "mFileExit";
            this.mFileExit.Size = new System.Drawing.Size(146, 22);
            this.mFileExit.Text = "Exit";
            this.mFileExit.Click += new System.EventHandler(this.mFileExit_Click);
            // 
            // mMenuParams
            // 
            this.mMenuParams.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mParamsAutosavePath,
            this.mParamsSetZero,
            this.mParamsSetMaxPower,
            this.mParamsWavelengthRange,
            this.mParamsWavelength,
            this.mParamsPeriod,
            this.mParamsColour,
            this.mParamsLanguage,
            this.mParamsChannel,
            this.mParamsAutoscale,
            this.mParamsGraphMode});
            this.mMenuParams.Name = "mMenuParams";
            this.mMenuParams.Size = new System.Drawing.Size(78, 20);
            this.mMenuParams.Text = "Parameters";
            this.mMenuParams.DropDownOpening += new System.EventHandler(this.mMenuParams_DropDownOpening);
            // 
            // mParamsAutosavePath
            // 
            this.mParamsAutosavePath.Name = "mParamsAutosavePath";
            this.mParamsAutosavePath.Size = new System.Drawing.Size(167, 22);
            this.mParamsAutosavePath.Text = "Autosave path...";
            this.mParamsAutosavePath.Click += new System.EventHandler(this.mParamsAutosavePath_Click);
            // 
            // mParamsSetZero
            // 
            this.mParamsSetZero.Name = "mParamsSetZero";
            this.mParamsSetZero.Size = new System.Drawing.Size(167, 22);
            this.mParamsSetZero.Text = "Set zero...";
            this.mParamsSetZero.Click += new System.EventHandler(this.mParamsSetZero_Click);
            // 
            // mParamsSetMaxPower
            // 
            this.mParamsSetMaxPower.Name = "mParamsSetMaxPower";
            this.mParamsSetMaxPower.Size = new System.Drawing.Size(167, 22);
            this.mParamsSetMaxPower.Text = "Set max power...";
            this.mParamsSetMaxPower.Click += new System.EventHandler(this.mParamsSetMaxPower_Click);
            // 
            // mParamsWavelengthRange
            // 
            this.mParamsWavelengthRange.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mParamsWavelengthRange500,
            this.mParamsWavelengthRange1000,
            this.mParamsWavelengthRange1600,
            this.mParamsWavelengthSpecify});
            this.mParamsWavelengthRange.Name = "mParamsWavelengthRange";
            this.mParamsWavelengthRange.Size = new System.Drawing.Size(167, 22);
            this.mParamsWavelengthRange.Text = "Wavelength";
            this.mParamsWavelengthRange.Visible = false;
            this.mParamsWavelengthRange.DropDownOpening += new System.EventHandler(this.mParamsWavelengthRange_DropDownOpening);
            // 
            // mParamsWavelengthRange500
            // 
            this.mParamsWavelengthRange500.Name = "mParamsWavelengthRange500";
            this.mParamsWavelengthRange500.Size = new System.Drawing.Size(142, 22);
            this.mParamsWavelengthRange500.Tag = "405";
            this.mParamsWavelengthRange500.Text = "< 500 nm";
            this.mParamsWavelengthRange500.Click += new System.EventHandler(this.mParamsWavelengthRangeItem_Click);
            // 
            // mParamsWavelengthRange1000
            // 
            this.mParamsWavelengthRange1000.Name = "mParamsWavelengthRange1000";
            this.mParamsWavelengthRange1000.Size = new System.Drawing.Size(142, 22);
            this.mParamsWavelengthRange1000.Tag = "1000";
            this.mParamsWavelengthRange1000.Text = "500-1100 nm";
            this.mParamsWavelengthRange1000.Click += new System.EventHandler(this.mParamsWavelengthRangeItem_Click);
            // 
            // mParamsWavelengthRange1600
            // 
            this.mParamsWavelengthRange1600.Name = "mParamsWavelengthRange1600";
            this.mParamsWavelengthRange1600.Size = new System.Drawing.Size(142, 22);
            this.mParamsWavelengthRange1600.Tag = "1600";
            this.mParamsWavelengthRange1600.Text = "> 1100 nm";
            this.mParamsWavelengthRange1600.Click += new System.EventHandler(this.mParamsWavelengthRangeItem_Click);
            // 
            // mParamsWavelengthSpecify
            // 
            this.mParamsWavelengthSpecify.Name = "mParamsWavelengthSpecify";
            this.mParamsWavelengthSpecify.Size = new System.Drawing.Size(142, 22);
            this.mParamsWavelengthSpecify.Text = "Specify...";
            this.mParamsWavelengthSpecify.Click += new System.EventHandler(this.mParamsWavelengthSpecify_Click);
            // 
            // mParamsWavelength
            // 
            this.mParamsWavelength.Name = "mParamsWavelength";
            this.mParamsWavelength.Size = new System.Drawing.Size(167, 22);
            this.mParamsWavelength.Text = "Wavelength...";
            this.mParamsWavelength.Click += new System.EventHandler(this.mParamsWavelength_Click);
            // 
            // mParamsPeriod
            // 
            this.mParamsPeriod.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mParamsPeriod10,
            this.mParamsPeriod5,
            this.mParamsPeriod2,
            this.mParamsPeriod1,
            this.mParamsPeriod05});
            this.mParamsPeriod.Name = "mParamsPeriod";
            this.mParamsPeriod.Size = new System.Drawing.Size(167, 22);
            this.mParamsPeriod.Text = "Measuring period";
            this.mParamsPeriod.Visible = false;
            this.mParamsPeriod.DropDownOpening += new System.EventHandler(this.mParamsPeriod_DropDownOpening);
            // 
            // mParamsPeriod10
            // 
            this.mParamsPeriod10.Name = "mParamsPeriod10";
            this.mParamsPeriod10.Size = new System.Drawing.Size(106, 22);
            this.mParamsPeriod10.Tag = "0";
            this.mParamsPeriod10.Text = "10 Hz";
            this.mParamsPeriod10.Click += new System.EventHandler(this.mParamsPeriodXX_Click);
            // 
            // mParamsPeriod5
            // 
            this.mParamsPeriod5.Name = "mParamsPeriod5";
            this.mParamsPeriod5.Size = new System.Drawing.Size(106, 22);
            this.mParamsPeriod5.Tag = "1";
            this.mParamsPeriod5.Text = "5 Hz";
            this.mParamsPeriod5.Click += new System.EventHandler(this.mParamsPeriodXX_Click);
            // 
            // mParamsPeriod2
            // 
            this.mParamsPeriod2.Name = "mParamsPeriod2";
            this.mParamsPeriod2.Size = new System.Drawing.Size(106, 22);
            this.mParamsPeriod2.Tag = "2";
            this.mParamsPeriod2.Text = "2 Hz";
            this.mParamsPeriod2.Click += new System.EventHandler(this.mParamsPeriodXX_Click);
            // 
            // mParamsPeriod1
            // 
            this.mParamsPeriod1.Name = "mParamsPeriod1";
            this.mParamsPeriod1.Size = new System.Drawing.Size(106, 22);
            this.mParamsPeriod1.Tag = "3";
            this.mParamsPeriod1.Text = "1 Hz";
            this.mParamsPeriod1.Click += new System.EventHandler(this.mParamsPeriodXX_Click);
            // 
            // mParamsPeriod05
            // 
            this.mParamsPeriod05.Name = "mParamsPeriod05";
            this.mParamsPeriod05.Size = new System.Drawing.Size(106, 22);
            this.mParamsPeriod05.Tag = "4";
            this.mParamsPeriod05.Text = "0.5 Hz";
            this.mParamsPeriod05.Click += new System.EventHandler(this.mParamsPeriodXX_Click);
            // 
            // mParamsColour
            // 
            this.mParamsColour.Enabled = false;
            this.mParamsColour.Name = "mParamsColour";
            this.mParamsColour.Size = new System.Drawing.Size(167, 22);
            this.mParamsColour.Text = "Colour";
            this.mParamsColour.Visible = false;
            // 
            // mParamsLanguage
            // 
            this.mParamsLanguage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mParamsLangEnglish,
            this.mParamsLangRussian});
            this.mParamsLanguage.Name = "mParamsLanguage";
            this.mParamsLanguage.Size = new System.Drawing.Size(167, 22);
            this.mParamsLanguage.Text = "Language";
            this.mParamsLanguage.DropDownOpening += new System.EventHandler(this.mParamsLanguage_DropDownOpening);
            // 
            // mParamsLangEnglish
            // 
            this.mParamsLangEnglish.Name = "mParamsLangEnglish";
            this.mParamsLangEnglish.Size = new System.Drawing.Size(119, 22);
            this.mParamsLangEnglish.Tag = "en-US";
            this.mParamsLangEnglish.Text = "English";
            this.mParamsLangEnglish.Click += new System.EventHandler(this.mParamsLangLanguage_Click);
            // 
            // mParamsLangRussian
            // 
            this.mParamsLangRussian.Name = "mParamsLangRussian";
            this.mParamsLangRussian.Size = new System.Drawing.Size(119, 22);
            this.mParamsLangRussian.Tag = "ru-RU";
            this.mParamsLangRussian.Text = "Русский";
            this.mParamsLangRussian.Click += new System.EventHandler(this.mParamsLangLanguage_Click);
            // 
            // mParamsChannel
            // 
            this.mParamsChannel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mParamsChannelCh1,
            this.mParamsChannelCh2,
            this.mParamsChannelCh3,
            this.mParamsChannelCh4});
            this.mParamsChannel.Name = "mParamsChannel";
            this.mParamsChannel.Size = new System.Drawing.Size(167, 22);
            this.mParamsChannel.Text = "Channel";
            this.mParamsChannel.Visible = false;
            this.mParamsChannel.DropDownOpening += new System.EventHandler(this.mParamsChannel_DropDownOpening);
            // 
            // mParamsChannelCh1
            // 
            this.mParamsChannelCh1.Name = "mParamsChannelCh1";
            this.mParamsChannelCh1.Size = new System.Drawing.Size(127, 22);
            this.mParamsChannelCh1.Tag = "0";
            this.mParamsChannelCh1.Text = "Channel 1";
            this.mParamsChannelCh1.Click += new System.EventHandler(this.mParamsChannelItem_Click);
            // 
            // mParamsChannelCh2
            // 
            this.mParamsChannelCh2.Name = "mParamsChannelCh2";
            this.mParamsChannelCh2.Size = new System.Drawing.Size(127, 22);
            this.mParamsChannelCh2.Tag = "1";
            this.mParamsChannelCh2.Text = "Channel 2";
            this.mParamsChannelCh2.Click += new System.EventHandler(this.mParamsChannelItem_Click);
            // 
            // mParamsChannelCh3
            // 
            this.mParamsChannelCh3.Name = "mParamsChannelCh3";
            this.mParamsChannelCh3.Size = new System.Drawing.Size(127, 22);
            this.mParamsChannelCh3.Tag = "2";
            this.mParamsChannelCh3.Text = "Channel 3";
            this.mParamsChannelCh3.Click += new System.EventHandler(this.mParamsChannelItem_Click);
            // 
            // mParamsChannelCh4
            // 
            this.mParamsChannelCh4.Name = "mParamsChannelCh4";
            this.mParamsChannelCh4.Size = new System.Drawing.Size(127, 22);
            this.mParamsChannelCh4.Tag = "3";
            this.mParamsChannelCh4.Text = "Channel 4";
            this.mParamsChannelCh4.Click += new System.EventHandler(this.mParamsChannelItem_Click);
            // 
            // mParamsAutoscale
            // 
            this.mParamsAutoscale.Name = "mParamsAutoscale";
            this.mParamsAutoscale.Size = new System.Drawing.Size(167, 22);
            this.mParamsAutoscale.Text = "Autoscale";
            this.mParamsAutoscale.Visible = false;
            this.mParamsAutoscale.Click += new System.EventHandler(this.mParamsAutoscale_Click);
            // 
            // mParamsGraphMode
            // 
            this.mParamsGraphMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mParamsGraphModeMarkers,
            this.mParamsGraphModeAverage});
            this.mParamsGraphMode.Name = "mParamsGraphMode";
            this.mParamsGraphMode.Size = new System.Drawing.Size(167, 22);
            this.mParamsGraphMode.Text = "Graph mode";
            this.mParamsGraphMode.DropDownOpening += new System.EventHandler(this.mParamsGraphMode_DropDownOpening);
            // 
            // mParamsGraphModeMarkers
            // 
            this.mParamsGraphModeMarkers.Name = "mParamsGraphModeMarkers";
            this.mParamsGraphModeMarkers.Size = new System.Drawing.Size(117, 22);
            this.mParamsGraphModeMarkers.Text = "Markers";
            this.mParamsGraphModeMarkers.Click += new System.EventHandler(this.mParamsGraphModeMarkers_Click);
            // 
            // mParamsGraphModeAverage
            // 
            this.mParamsGraphModeAverage.Name = "mParamsGraphModeAverage";
            this.mParamsGraphModeAverage.Size = new System.Drawing.Size(117, 22);
            this.mParamsGraphModeAverage.Text = "Average";
            this.mParamsGraphModeAverage.Click += new System.EventHandler(this.mParamsGraphModeAverage_Click);
            // 
            // mInfo
            // 
            this.mInfo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mInfoHelp,
            this.mInfoAbout,
            this.mInfoService});
            this.mInfo.Name = "mInfo";
            this.mInfo.Size = new System.Drawing.Size(40, 20);
            this.mInfo.Text = "Info";
            this.mInfo.DropDownOpening += new System.EventHandler(this.mInfo_DropDownOpening);
            // 
            // mInfoHelp
            // 
            this.mInfoHelp.Enabled = false;
            this.mInfoHelp.Name = "mInfoHelp";
            this.mInfoHelp.Size = new System.Drawing.Size(111, 22);
            this.mInfoHelp.Text = "Help";
            this.mInfoHelp.Visible = false;
            // 
            // mInfoAbout
            // 
            this.mInfoAbout.Name = "mInfoAbout";
            this.mInfoAbout.Size = new System.Drawing.Size(111, 22);
            this.mInfoAbout.Text = "About";
            this.mInfoAbout.Click += new System.EventHandler(this.mInfoAbout_Click);
            // 
            // mInfoService
            // 
            this.mInfoService.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mInfoServiceADC,
            this.mInfoServiceWavelength,
            this.mInfoServiceSerial});
            this.mInfoService.Name = "mInfoService";
            this.mInfoService.Size = new System.Drawing.Size(111, 22);
            this.mInfoService.Text = "Service";
            // 
            // mInfoServiceADC
            // 
            this.mInfoServiceADC.Name = "mInfoServiceADC";
            this.mInfoServiceADC.Size = new System.Drawing.Size(205, 22);
            this.mInfoServiceADC.Text = "ADC calibration...";
            this.mInfoServiceADC.Click += new System.EventHandler(this.mInfoServiceADC_Click);
            // 
            // mInfoServiceWavelength
            // 
            this.mInfoServiceWavelength.Name = "mInfoServiceWavelength";
            this.mInfoServiceWavelength.Size = new System.Drawing.Size(205, 22);
            this.mInfoServiceWavelength.Text = "Wavelength calibration...";
            this.mInfoServiceWavelength.Click += new System.EventHandler(this.mInfoServiceWavelength_Click);
            // 
            // mInfoServiceSerial
            // 
            this.mInfoServiceSerial.Name = "mInfoServiceSerial";
            this.mInfoServiceSerial.Size = new System.Drawing.Size(205, 22);
            this.mInfoServiceSerial.Text = "Set serial number...";
            this.mInfoServiceSerial.Click += new System.EventHandler(this.mInfoServiceSerial_Click);
            // 
            // dlgExportPNG
            // 
            this.dlgExportPNG.Filter = "PNG image (*.png)|*.png";
            this.dlgExportPNG.Title = "Export to .png";
            // 
            // tTest
            // 
            this.tTest.Interval = 80;
            this.tTest.Tick += new System.EventHandler(this.tTest_Tick);
            // 
            // bStart
            // 
            this.bStart.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.bStart.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.bStart.Location = new System.Drawing.Point(687, 37);
            this.bStart.Name = "bStart";
            this.bStart.Size = new System.Drawing.Size(75, 23);
            this.bStart.TabIndex = 2;
            this.bStart.Text = "Start";
            this.bStart.UseVisualStyleBackColor = true;
            this.bStart.Click += new System.EventHandler(this.bStart_Click);
            // 
            // dlgExportTXT
            // 
            this.dlgExportTXT.Filter = "Text file (*.txt)|*.txt";
            this.dlgExportTXT.Title = "Export to .txt";
            // 
            // bStop
            // 
            this.bStop.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.bStop.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.bStop.Location = new System.Drawing.Point(687, 37);
            this.bStop.Name = "bStop";
            this.bStop.Size = new System.Drawing.Size(75, 23);
            this.bStop.TabIndex = 6;
            this.bStop.Text = "Stop";
            this.bStop.UseVisualStyleBackColor = true;
            this.bStop.Click += new System.EventHandler(this.bStop_Click);
            // 
            // dlgSave
            // 
            this.dlgSave.Filter = "CSV (*.csv)|*.csv";
            this.dlgSave.Title = "Save results";
            // 
            // dlgLoad
            // 
            this.dlgLoad.Filter = "CSV (*.csv)|*.csv";
            this.dlgLoad.Title = "Load results";
            // 
            // bSetZero
            // 
            this.bSetZero.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.bSetZero.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.bSetZero.Location = new System.Drawing.Point(687, 66);
            this.bSetZero.Name = "bSetZero";
            this.bSetZero.Size = new System.Drawing.Size(75, 23);
            this.bSetZero.TabIndex = 7;
            this.bSetZero.Text = "Set zero";
            this.bSetZero.UseVisualStyleBackColor = true;
            this.bSetZero.Click += new System.EventHandler(this.bSetZero_Click);
            // 
            // mWavelength
            // 
            this.mWavelength.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mWavelength500,
            this.mWavelength1000,
            this.mWavelength1600,
            this.mWavelengthSpecify});
            this.mWavelength.Name = "mWavelength";
            this.mWavelength.Size = new System.Drawing.Size(149, 92);
            this.mWavelength.Opening += new System.ComponentModel.CancelEventHandler(this.mWavelength_Opening);
            // 
            // mWavelength500
            // 
            this.mWavelength500.Name = "mWavelength500";
            this.mWavelength500.Size = new System.Drawing.Size(148, 22);
            this.mWavelength500.Tag = "500";
            this.mWavelength500.Text = "< 700 nm";
            this.mWavelength500.Click += new System.EventHandler(this.mParamsWavelengthRangeItem_Click);
            // 
            // mWavelength1000
            // 
            this.mWavelength1000.Name = "mWavelength1000";
            this.mWavelength1000.Size = new System.Drawing.Size(148, 22);
            this.mWavelength1000.Tag = "1000";
            this.mWavelength1000.Text = "700 - 1500 nm";
            this.mWavelength1000.Click += new System.EventHandler(this.mParamsWavelengthRangeItem_Click);
            // 
            // mWavelength1600
            // 
            this.mWavelength1600.Name = "mWavelength1600";
            this.mWavelength1600.Size = new System.Drawing.Size(148, 22);
            this.mWavelength1600.Tag = "1600";
            this.mWavelength1600.Text = "> 1500 nm";
            this.mWavelength1600.Click += new System.EventHandler(this.mParamsWavelengthRangeItem_Click);
            // 
            // mWavelengthSpecify
            // 
            this.mWavelengthSpecify.Name = "mWavelengthSpecify";
            this.mWavelengthSpecify.Size = new System.Drawing.Size(148, 22);
            this.mWavelengthSpecify.Text = "Specify...";
            this.mWavelengthSpecify.Click += new System.EventHandler(this.mParamsWavelengthSpecify_Click);
            // 
            // tUpdate
            // 
            this.tUpdate.Interval = 50;
            this.tUpdate.Tick += new System.EventHandler(this.tUpdate_Tick);
            // 
            // baseGraphControl1
            // 
            this.baseGraphControl1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.baseGraphControl1.Autoscale = true;
            this.baseGraphControl1.BackColor = System.Drawing.Color.Black;
            this.baseGraphControl1.ContextMenuStrip = this.mWavelength;
            this.baseGraphControl1.FromTime = 0D;
            this.baseGraphControl1.Graphic = null;
            this.baseGraphControl1.Language = "Lang: EN";
            this.baseGraphControl1.Location = new System.Drawing.Point(12, 27);
            this.baseGraphControl1.MarkerMode = false;
            this.baseGraphControl1.MaxPower = 1D;
            this.baseGraphControl1.MicrowattText = "uW";
            this.baseGraphControl1.MilliwattText = "mW";
            this.baseGraphControl1.Name = "baseGraphControl1";
            this.baseGraphControl1.NanometerText = "nm";
            this.baseGraphControl1.Photodiode = "photodiode 2 W";
            this.baseGraphControl1.Power = 0D;
            this.baseGraphControl1.ProgressValue = 0D;
            this.baseGraphControl1.ScaleFactor = 1D;
            this.baseGraphControl1.SecondText = "s";
            this.baseGraphControl1.Size = new System.Drawing.Size(760, 523);
            this.baseGraphControl1.TabIndex = 8;
            this.baseGraphControl1.Time = 0;
            this.baseGraphControl1.ToTime = 10D;
            this.baseGraphControl1.VSync = false;
            this.baseGraphControl1.WattText = "W";
            this.baseGraphControl1.Wavelength = "500";
            this.baseGraphControl1.Window = 10D;
            this.baseGraphControl1.OnPowerBarClick += new System.EventHandler(this.baseGraphControl1_OnPowerBarClick);
            this.baseGraphControl1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.baseGraphControl1_MouseDoubleClick);
            this.baseGraphControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.graph1_MouseDown);
            // 
            // bWL
            // 
            this.bWL.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.bWL.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.bWL.Location = new System.Drawing.Point(687, 95);
            this.bWL.Name = "bWL";
            this.bWL.Size = new System.Drawing.Size(75, 23);
            this.bWL.TabIndex = 9;
            this.bWL.Text = "...";
            this.bWL.UseVisualStyleBackColor = true;
            this.bWL.Click += new System.EventHandler(this.bWL_Click);
            // 
            // fMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.bWL);
            this.Controls.Add(this.bSetZero);
            this.Controls.Add(this.bStop);
            this.Controls.Add(this.bStart);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.baseGraphControl1);
            this.DoubleBuffered = true;
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "fMain";
            this.Text = "Laser meter";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.fMain_FormClosed);
            this.Load += new System.EventHandler(this.fMain_Load);
            this.Resize += new System.EventHandler(this.fMain_Resize);
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            this.mWavelength.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Reapplies every caption from Languages. The graph context-menu wavelength items reuse
        /// the Parameters-menu keys, and bWL's caption comes from a template whose #VAL# becomes
        /// the current wavelength. This reads mL, so it must run after LaserInit; it ends with
        /// LocalizeBars for the title and unit labels.
        /// </summary>
        private  void Localize()
        {
            var L = Languages;
            this.bStart.Text = L.GetText("bStart.Text");
            this.bStop.Text = L.GetText("bStop.Text");
            this.bSetZero.Text = L.GetText("bSetZero.Text");
            this.dlgExportPNG.Filter = L.GetText("dlgExportPNG.Filter");
            this.dlgExportPNG.Title = L.GetText("dlgExportPNG.Title");
            this.dlgExportTXT.Filter = L.GetText("dlgExportTXT.Filter");
            this.dlgExportTXT.Title = L.GetText("dlgExportTXT.Title");
            this.dlgLoad.Filter = L.GetText("dlgLoad.Filter");
            this.dlgLoad.Title = L.GetText("dlgLoad.Title");
            this.dlgSave.Filter = L.GetText("dlgSave.Filter");
            this.dlgSave.Title = L.GetText("dlgSave.Title");
            this.mFile.Text = L.GetText("mFile.Text");
            this.mFileExit.Text = L.GetText("mFileExit.Text");
            this.mFileExport.Text = L.GetText("mFileExport.Text");
            this.mFileExportPDF.Text = L.GetText("mFileExportPDF.Text");
            this.mFileExportPNG.Text = L.GetText("mFileExportPNG.Text");
            this.mFileExportTXT.Text = L.GetText("mFileExportTXT.Text");
            this.mFileExportXLS.Text = L.GetText("mFileExportXLS.Text");
            this.mFileLoad.Text = L.GetText("mFileLoad.Text");
            this.mFileSave.Text = L.GetText("mFileSave.Text");
            this.mFileStart.Text = L.GetText("mFileStart.Text");
            this.mFileStop.Text = L.GetText("mFileStop.Text");
            this.mInfo.Text = L.GetText("mInfo.Text");
            this.mInfoAbout.Text = L.GetText("mInfoAbout.Text");
            this.mInfoHelp.Text = L.GetText("mInfoHelp.Text");
            this.mInfoService.Text = L.GetText("mInfoService.Text");
            this.mInfoServiceADC.Text = L.GetText("mInfoServiceADC.Text");
            this.mInfoServiceSerial.Text = L.GetText("mInfoServiceSerial.Text");
            this.mInfoServiceWavelength.Text = L.GetText("mInfoServiceWavelength.Text");
            this.mMenuParams.Text = L.GetText("mMenuParams.Text");
            this.mParamsAutoscale.Text = L.GetText("mParamsAutoscale.Text");
            this.mParamsColour.Text = L.GetText("mParamsColour.Text");
            this.mParamsLanguage.Text = L.GetText("mParamsLanguage.Text");
            this.mParamsPeriod.Text = L.GetText("mParamsPeriod.Text");
            this.mParamsPeriod05.Text = L.GetText("mParamsPeriod05.Text");
            this.mParamsPeriod1.Text = L.GetText("mParamsPeriod1.Text");
            this.mParamsPeriod10.Text = L.GetText("mParamsPeriod10.Text");
            this.mParamsPeriod2.Text = L.GetText("mParamsPeriod2.Text");
            this.mParamsPeriod5.Text = L.GetText("mParamsPeriod5.Text");
            this.mParamsSetZero.Text = L.GetText("mParamsSetZero.Text");
            this.mParamsWavelength.Text = L.GetText("mParamsWavelength.Text");
            this.mParamsSetMaxPower.Text = L.GetText("mParamsSetMaxPower.Text");
            this.mFileAutolog.Text = L.GetText("mFileAutolog.Text");
            this.mParamsGraphMode.Text = L.GetText("mParamsGraphMode.Text");
            this.mParamsGraphModeAverage.Text = L.GetText("mParamsGraphModeAverage.Text");
            this.mParamsGraphModeMarkers.Text = L.GetText("mParamsGraphModeMarkers.Text");
            this.mParamsWavelengthSpecify.Text = L.GetText("mParamsWavelengthSpecify.Text");
            this.mParamsAutosavePath.Text = L.GetText("mParamsAutosavePath.Text");
            this.mParamsWavelengthRange.Text = L.GetText("mParamsWavelengthRange.Text");
            this.mParamsWavelengthRange500.Text = L.GetText("mParamsWavelengthRange500.Text");
            this.mParamsWavelengthRange1000.Text = L.GetText("mParamsWavelengthRange1000.Text");
            this.mParamsWavelengthRange1600.Text = L.GetText("mParamsWavelengthRange1600.Text");
            this.mWavelength500.Text = L.GetText("mParamsWavelengthRange500.Text");
            this.mWavelength1000.Text = L.GetText("mParamsWavelengthRange1000.Text");
            this.mWavelength1600.Text = L.GetText("mParamsWavelengthRange1600.Text");
            this.bWL.Text = L.GetText("mWL.Text#Val").Replace("#VAL#",String.Format("{0}",mL.Wavelength));
            LocalizeBars();
        }

        private string GetText(string Name)
        {
            return Languages.GetText(Name);
        }

        /// <summary>
        /// Builds the caption prefix from the localized title plus the wavelength, for example
        /// "&lt;title&gt; [532 nm]" when the wavelength is 532 and the Nanometer text is "nm".
        /// </summary>
        private string GetTitle()
        {
            return GetText("fMain.Text")+" ["+GetWavelengthLimits(mL.Wavelength)+"]";
        }

        /// <summary>
        /// Only the stored value "ru" selects Russian; any other value, including a missing one,
        /// falls back to "en-US".
        /// </summary>
        private void AutodetectLang()
        {
            var l = Cfg.GetParam("lang");
            bool IsRussian = (l == "ru");
            Languages.Selected = IsRussian ? "ru-RU" : "en-US";
        }

        /// <summary>
        /// Full scale of the power bar. SelectedPower 2000 gives 2.0, so a corrected reading of 1.0
        /// fills the bar halfway.
        /// </summary>
        private double ProgressBarMax => mL.SelectedPower / 1000d;
        #region Constructors
        public fMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Service mode only affects InitMenu, which shows the Service submenu when mService is
        /// true.
        /// </summary>
        public fMain(bool Service)
        {
            mService = Service;
            InitializeComponent();
        }
        #endregion

        #region Private part
        #region Protected Part
        /// <summary>
        /// Both stay null until LaserInit runs from the Load handler; WndProc checks mHid for that
        /// reason.
        /// </summary>
        Protocol.Laser mL;
        Link.Connection mHid;

        /// <summary>
        /// Configuration is read first because AutodetectLang and LaserInit depend on it. LaserInit
        /// must come before UpdateState, CheckButtons and Localize, which all dereference mL.
        /// </summary>
        private void fMain_Load(object sender, EventArgs e)
        {
            if (!ResetConfig) Cfg.Load(); else Cfg.CheckParams();
            AutodetectLang();
            LaserInit();
            InitMenu();
            UpdateState();
            CheckButtons();
            Localize();
            ResetGraph();
            // Marker mode is on only when the stored value is exactly "markers"; otherwise the
            // average mode is used.
            baseGraphControl1.MarkerMode = Cfg.GetParam("graphmode") == "markers";
            baseGraphControl1.Graphic = mG;
            Log.WriteLine(5, "fMain_Load() ok;");
        }

        /// <summary>
        /// The device may raise this off the UI thread; BeginInvoke posts the sample to the form
        /// without blocking the sender, and on the UI thread it is handled directly.
        /// </summary>
        private void mL_onPowerReceived(object sender, PowerTimeEventArgs e)
        {
            Log.WriteLine(5, "mL_onPowerReceived();");
            if (this.InvokeRequired) this.BeginInvoke(new MethodInvoker(() => ReceivedSample(e.Time, e.Wavelength, e.Power)));
            else ReceivedSample(e.Time, e.Wavelength, e.Power);
        }

        /// <summary>
        /// Marshalled to the UI thread the same way as power samples, because LaserDisconnected
        /// touches controls.
        /// </summary>
        private void mL_onDisconnected(object sender, EventArgs e)
        {
            Log.WriteLine(2, "mL_onDisconnected();");
            if (this.InvokeRequired) this.BeginInvoke(new MethodInvoker(() => LaserDisconnected()));
            else LaserDisconnected();
        }

        private void mL_onConnected(object sender, EventArgs e)
        {
            Log.WriteLine(2, "mL_onConnected();");
            if (this.InvokeRequired) this.BeginInvoke(new MethodInvoker(() => LaserConnected()));
            else LaserConnected();
        }

        /// <summary>
        /// The connection receives the window handle, and WndProc forwards window messages to it.
        /// Event subscriptions are made before the wavelength is set. The start wavelength comes
        /// from the configuration and is marked as not user-specified. If the device is already
        /// connected at this point, LaserConnected runs directly so the UI reaches the connected
        /// state without waiting for an event.
        /// </summary>
        void LaserInit()
        {
          if(Emulator)  mHid = new Link.EmuConnection(this.Handle); else
            mHid = new Link.HidConnection(this.Handle);
            mL = new Protocol.Laser(mHid);
            mL.onConnected += new EventHandler(mL_onConnected);
            mL.onDisconnected += new EventHandler(mL_onDisconnected);
            mL.onPowerReceived += new PowerTimeEventHandler(mL_onPowerReceived);
            mL.onStarted += new EventHandler(ML_onStarted);
            mL.onStopped += new EventHandler(ML_onStopped);
            // Subscribed on the mG instance created with the form; mFileLoad later assigns a new
            // Graphic to mG.
            mG.GraphUpdated += new Graph.SampleEventHandler(MG_GraphUpdated);
            baseGraphControl1.SetupViewport();
            baseGraphControl1.Graphic = mG;
            baseGraphControl1.ScaleFactor = 2d;
            baseGraphControl1.Invalidate();
            SetWavelength(GetDefaultWavelength(),false);
            if (mL.Connected) LaserConnected();
        }

        /// <summary>
        /// Falls back to 500 unless the stored value parses as an integer within 250–3000
        /// inclusive: "1064" gives 1064, while "200" or "abc" give 500.
        /// </summary>
        private int GetDefaultWavelength()
        {
            int rv = 500;
            int val;
            if (Int32.TryParse(Cfg.GetParam("wavelength"), out val))
            {
                if (val >= 250 && (val <= 3000)) rv = val;
            }
            return rv;
        }

        /// <summary>
        /// Re-runs CheckButtons once more than 16 samples exist, so Set zero can become enabled.
        /// The shown power is (average − zero offset) / 1e6: an average of 2,500,000 with an offset
        /// of 500,000 gives 2.0, and with ProgressBarMax at 4 the bar shows 0.5.
        /// </summary>
        private void MG_GraphUpdated(object sender, Graph.SampleEventArgs e)
        {
            if (bSetZero.Enabled==false && mSamples.Count>16) CheckButtons();
            var p = (mAvg.Average - mZeroOffset) / 1e6;
            baseGraphControl1.ProgressValue = p / ProgressBarMax;
            baseGraphControl1.Power = p;
            Log.WriteLine(4,"MG_GraphUpdated();");
        }

        /// <summary>
        /// Formats the wavelength and the localized unit, for example "808 nm".
        /// </summary>
        string GetWavelengthLimits(int Wavelength)
        {
           return String.Format("{0} {1}", Wavelength, GetText("Nanometer")); 
        }

        /// <summary>
        /// The Specified flag decides whether the menus later tick "Specify..." or one of the range
        /// items.
        /// </summary>
        void SetWavelength(int Value,bool Specified)
        {
            mL.Wavelength = Value;
            mL.SpecifiedWavelength = Specified;
            baseGraphControl1.Wavelength = GetWavelengthLimits(Value);
        }

        /// <summary>
        /// Every message goes to the connection before normal handling; the null check covers
        /// messages that arrive before LaserInit.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if(mHid!=null) mHid.onMessage(ref m);
            base.WndProc(ref m);
        }

        /// <summary>
        /// Takes the sample exponent from the device's ADC calibration when the device returns one.
        /// The graph's MaxPower is refreshed from ProgressBarMax in every case.
        /// </summary>
        private void ReadLaserParams()
        {
            var A = mL.getADCCalibration();
            if (A != null)
            {
                SampleFormat.Exponent = A.Precision;
            }
            baseGraphControl1.MaxPower = ProgressBarMax;
            baseGraphControl1.Invalidate();
        }

        /// <summary>
        /// Set when the device drops out during a measurement, and cleared by LaserConnected, which
        /// then restarts measuring.
        /// </summary>
        bool AutoRestart = false;

        private void LaserConnected()
        {
            LocalizeBars();
            ReadLaserParams();
            CheckButtons();
            if (AutoRestart)
            {
                AutoRestart = false;
                Start();
            }
        }

        /// <summary>
        /// Running is checked before Stop, because Stop acts only while a measurement is running
        /// and the restart flag would otherwise be lost.
        /// </summary>
        private void LaserDisconnected()
        {
            if (mL.Running)
            {
                AutoRestart = true;
            }
            LocalizeBars();
            Stop();
            CheckButtons();
        }

        /// <summary>
        /// Zero-corrected samples of the current run. They are cleared by Start and onStarted,
        /// written by the save and export paths, and their count above 16 enables Set zero.
        /// </summary>
        private List<PowerSample> mSamples = new List<PowerSample>();

        /// <summary>
        /// Samples are ignored unless a measurement is running, and any sample whose Time is not
        /// greater than LastTime is dropped, which discards duplicates and out-of-order arrivals.
        /// The raw value goes into mAvg, so the average excludes the zero offset. The
        /// offset-corrected value goes to the graph divided by 1e6 and to mSamples unscaled.
        /// Convert.ToInt64 and Convert.ToInt32 throw OverflowException for values beyond long or
        /// int.
        /// </summary>
        private void ReceivedSample(long Time, int Wavelength, ulong D)
        {
            if (mL.Running)
            {
                if (Time > LastTime)
                {
                    long d = System.Convert.ToInt64(D);
                    mAvg.Sample(d);
                    long Fixed = d - mZeroOffset;
                    mG.Add(System.Convert.ToInt32(Time),Fixed/1e6);
                    mSamples.Add(new PowerSample(Time, Wavelength, Fixed));
                    // Time is divided by 1000 for the axis; Time 25000 gives 25, which UpdateTime
                    // turns into a window from 5.5 to 25.
                    UpdateTime(Time / 1000d);
                    LastTime = Time;
                    baseGraphControl1.Invalidate();
                }
            }
        }

        /// <summary>
        /// Keeps a 19.5-wide window ending at T once T passes 19.5: T = 30 shows 10.5 to 30, while
        /// T = 10 shows 0 to 19.5.
        /// </summary>
        private void UpdateTime(double T)
        {
            if (T > 19.5d)
            {
                baseGraphControl1.setNewTimes(T - 19.5d, T);
            }
            else
            {
                baseGraphControl1.setNewTimes(0d, 19.5d);
            }
        }

        private void ResetGraph()
        {
            baseGraphControl1.setNewTimes(0d, 19.5d);
        }

        /// <summary>
        /// Disconnected gives "&lt;title&gt;: &lt;NoDevice text&gt;", and connected gives
        /// "&lt;title&gt; [&lt;device name&gt;]".
        /// </summary>
        protected void UpdateTitle()
        { 
            if(!mL.Connected) this.Text = GetTitle()+": "+GetText("NoDevice"); else
                this.Text = GetTitle() + " [" +  mL.Name + "]";
        }

        /// <summary>
        /// Refreshes the title and the unit captions drawn by the graph; it is called on language
        /// changes and on connect and disconnect.
        /// </summary>
        private void LocalizeBars()
        {
            UpdateTitle();
            baseGraphControl1.MilliwattText = GetText("Milliwatt");
            baseGraphControl1.MicrowattText = GetText("Microwatt");
            baseGraphControl1.WattText = GetText("Watt");
            baseGraphControl1.NanometerText = GetText("Nanometer");
            baseGraphControl1.SecondText = GetText("Second");
        }

        /// <summary>
        /// With Autolog on, the run is written to the configured path under a name stamped to the
        /// second; File.WriteAllLines overwrites, so two stops within the same second share one
        /// file. Write errors are shown in a message box rather than thrown.
        /// </summary>
        private void ML_onStopped(object sender, EventArgs e)
        {
            Log.WriteLine(4,"ML_onStopped();");
            if (tTest.Enabled) tTest.Stop();
            CheckButtons();
            tUpdate.Stop();
            if (Autolog)
            {
                string FN = Cfg.GetParam("path") + "\\" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".txt";
                try
                {
                    SaveSamplesToText(FN);
                } catch (Exception E)
                {
                    MessageBox.Show(E.Message, "Error");
                }
            }
        }

        /// <summary>
        /// Clears the buffers again at device start and records mSnap, which TimeFromStart measures
        /// from; LastTime is reset in Start, not here.
        /// </summary>
        private void ML_onStarted(object sender, EventArgs e)
        {
            Log.WriteLine(4,"ML_onStarted();");
            mSnap = DateTime.Now;
            mLastValue = 0;
            mSamples.Clear();
            mG.Clear();
            mAvg.Clear();
            tTest.Start();
            CheckButtons();
            ResetGraph();
            tUpdate.Start();
        }


        private double TestValue = 0d;

        /// <summary>
        /// LastTime is reset to 0 so the new run's samples pass the Time &gt; LastTime test; a
        /// sample stamped exactly 0 is still dropped.
        /// </summary>
        private void Start()
        {
            LastTime = 0;
            mSamples.Clear();
            mG.Clear();
            mAvg.Clear();
            mL.Start();
            System.Diagnostics.Debug.WriteLine(String.Format("Start: {0}", mG.getSamples().Length));
        }

        /// <summary>
        /// Does nothing when no measurement is running, so the disconnect path can call it
        /// unconditionally.
        /// </summary>
        private void Stop()
        {
            if (mL.Running)
            {
                mL.Stop();
            }
        }

        private bool GoExit = false;
        private string Message = "";

        /// <summary>
        /// Elapsed wall-clock time since onStarted last set mSnap.
        /// </summary>
        private TimeSpan TimeFromStart()
        {
            return DateTime.Now - mSnap;
        }

        /// <summary>
        /// Keeps 12 px margins left and right and 8 px above and below under the menu: a 784×562
        /// client with a 24 px menu gives a 760×522 graph.
        /// </summary>
        private void fMain_Resize(object sender, EventArgs e)
        {
            baseGraphControl1.Width = ClientSize.Width - 12 - 12;
            baseGraphControl1.Height = ClientSize.Height - menuStrip1.Height - 8 - 8;
        }

        private void tTest_Tick(object sender, EventArgs e)
        {
        }

        private void bStart_Click(object sender, EventArgs e)
        {
            Log.WriteLine(2, "bStart_Click();");
            Start();
        }

        private void bStop_Click(object sender, EventArgs e)
        {
            Log.WriteLine(2, "bStop_Click();");
            Stop();
        }

        /// <summary>
        /// Writes a fixed ADC calibration and two 30-element wavelength tables to the device, then
        /// reads both back along with the connection state into locals.
        /// </summary>
        private void bTest_Click(object sender, EventArgs e)
        {
            Log.WriteLine(5, "bTest_Click();");
            mL.setADCCalibration(new Protocol.Types.ADCCal(1, 1, 2500, -3, 60));
            mL.setWavelengthCalibration(
                new int[] { 532, 660, 808, 970, 1064, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 },
                new int[] { 16, 15, 14, 13, 12, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 });
            var adc = mL.getADCCalibration();
            var wl = mL.getWavelengthCalibration();
            bool state = mHid.getState();
        }

        /// <summary>
        /// Stops an active measurement when the window closes.
        /// </summary>
        private void fMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            Log.WriteLine(2, "fMain_FormClosed();");
            if (mL.Running) mL.Stop();
        }

        /// <summary>
        /// Wheel coordinates are form-relative. The hit test uses an inclusive left and top edge
        /// and an exclusive right and bottom edge, and the point is shifted into graph-local
        /// coordinates before being passed on.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            Log.WriteLine(5, "OnMouseWheel();");
            base.OnMouseWheel(e);
            if (baseGraphControl1.Visible)
            {
                bool InX = e.X >= baseGraphControl1.Left && e.X < baseGraphControl1.Right;
                bool InY = e.Y >= baseGraphControl1.Top && e.Y < baseGraphControl1.Bottom;
                if (InX & InY)
                    baseGraphControl1.OnMouseWheel(new System.Drawing.Point(e.X - baseGraphControl1.Left, e.Y - baseGraphControl1.Top), e.Delta);
            }
        }

        private void graph1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void bSetZero_Click(object sender, EventArgs e)
        {
            SetZero();
        }

        private void graph1_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// MouseDown comes before the context menu opens, so this records whether the right-click
        /// hit the wavelength area for mWavelength_Opening to read.
        /// </summary>
        private void graph1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right) mWavelengthEnabled = baseGraphControl1.IsWavelengthPart(e.X, e.Y);
        }

        private void tUpdate_Tick(object sender, EventArgs e)
        {
        }

        private void graph1_Click(object sender, EventArgs e)
        {
        }

        private void baseGraphControl1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Clicking the power bar opens the same maximum-power dialog as the Parameters menu.
        /// </summary>
        private void baseGraphControl1_OnPowerBarClick(object sender, EventArgs e)
        {
            SelectMaxPowerValue();
        }

        private void mInfoServiceSerial_Click(object sender, EventArgs e)
        {
            SetSerial();
        }

        private void bWL_Click(object sender, EventArgs e)
        {
            SelectWavelength();
        }
        #endregion

        #region Setup
        /// <summary>
        /// The arrays are ordered to match the items' Tag indices. The Service submenu is visible
        /// only in service mode, and Autolog is on only when the stored value is "1".
        /// </summary>
        private void InitMenu()
        {
            mPeriods = new ToolStripMenuItem[] { mParamsPeriod10, mParamsPeriod5, mParamsPeriod2, mParamsPeriod1, mParamsPeriod05 };
            mChannels = new ToolStripMenuItem[] { mParamsChannelCh1, mParamsChannelCh2, mParamsChannelCh3, mParamsChannelCh4 };
            mInfoService.Visible = mService;
            Autolog = Cfg.GetParam("autolog") == "1";
        }

        /// <summary>
        /// Ticks the item whose culture matches the current selection exactly; any other culture
        /// leaves both unticked.
        /// </summary>
        private void mParamsLanguage_DropDownOpening(object sender, EventArgs e)
        {
            var s = Languages.Selected;
            var IsRussian = s.CompareTo("ru-RU") == 0;
            var IsEnglish = s.CompareTo("en-US") == 0;
            mParamsLangEnglish.Checked = IsEnglish;
            mParamsLangRussian.Checked = IsRussian;
        }

        /// <summary>
        /// The clicked item's Tag is a culture name. Only the two known cultures are saved, as "ru"
        /// or "en", which AutodetectLang reads back. Captions are then redrawn in the new language.
        /// </summary>
        private void mParamsLangLanguage_Click(object sender, EventArgs e)
        {
            string s = (sender as ToolStripMenuItem).Tag.ToString();
            Languages.Selected = s;
            switch (s)
            {
                case "ru-RU":
                    Cfg.SetParam("lang", "ru");
                    break;
                case "en-US":
                    Cfg.SetParam("lang", "en");
                    break;
            }
            Cfg.Save();
            UpdateState();
            Localize();
        }

        private void UpdateState()
        {
        }

        /// <summary>
        /// Start and Stop are enabled only while connected and swap visibility on Running. Period
        /// and channel menus lock while running, and Set zero needs a connection plus more than 16
        /// samples so the average has data.
        /// </summary>
        private void CheckButtons()
        {
            bStart.Enabled = mL.Connected;
            bStop.Enabled = mL.Connected;
            bStart.Visible = !mL.Running;
            bStop.Visible = mL.Running;
            mParamsSetMaxPower.Enabled = mL.Connected;
            mParamsPeriod.Enabled = !mL.Running;
            mParamsChannel.Enabled = !mL.Running;
            baseGraphControl1.Running = (mL.Running);
            bSetZero.Enabled = (mL.Connected && mSamples.Count > 16);
        }

        private ToolStripMenuItem[] mPeriods;
        private ToolStripMenuItem[] mChannels;

        /// <summary>
        /// Start is offered only when connected and idle, and Stop only when running and connected.
        /// Save and export need at least one sample.
        /// </summary>
        private void mFile_DropDownOpening(object sender, EventArgs e)
        {
            mFileStart.Enabled = (mL.Running == false) && (mL.Connected);
            mFileStop.Enabled = (mL.Running && mL.Connected == true);
            mFileAutolog.Checked = Autolog;
            mFileExport.Enabled = (mSamples.Count>0);
            mFileSave.Enabled = (mSamples.Count>0);
        }

        /// <summary>Start measuring</summary>
        private void mFileStart_Click(object sender, EventArgs e)
        {
            Start();
        }

        /// <summary>Stop measuring</summary>
        private void mFileStop_Click(object sender, EventArgs e)
        {
            Stop();
        }

        private void mFileExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>Export .PNG</summary>
        private void mFileExportPNG_Click(object sender, EventArgs e)
        {
            // Renders the graph at its current on-screen size into the chosen file.
            if(dlgExportPNG.ShowDialog()==DialogResult.OK)
            {
                baseGraphControl1.SaveImage(dlgExportPNG.FileName,baseGraphControl1.Width,baseGraphControl1.Height );
            }
        }

        private void mFileExportTXT_Click(object sender, EventArgs e)
        {
            if(dlgExportTXT.ShowDialog()==DialogResult.OK)
            {
                SaveSamplesToText(dlgExportTXT.FileName);
            }
        }

        /// <summary>
        /// Writes a header and one line per sample with times relative to the first sample. With no
        /// samples the file is written empty, and an existing file is overwritten.
        /// </summary>
        private void SaveSamplesToText(string FN)
        {
            List<string> l = new List<string>();
            if (mSamples.Count > 0)
            {
                var first = mSamples.First();
                l.Add(PowerSample.GetTxtHeaderString());
                for (int i = 0; i < mSamples.Count; i++) l.Add(mSamples[i].GetTxtString(first.Time));
            }

            System.IO.File.WriteAllLines(FN, l.ToArray());
        }

        /// <summary>
        /// Mirrors Set zero's enabled state from the button and fills #VAL# in the wavelength
        /// caption with the current value.
        /// </summary>
        private void mMenuParams_DropDownOpening(object sender, EventArgs e)
        {
            mParamsSetZero.Enabled = bSetZero.Enabled;
            mParamsAutoscale.Checked = baseGraphControl1.Autoscale;
            mParamsWavelength.Text = Languages.GetText("mParamsWavelengthSpecify.Text#Val")
                    .Replace("#VAL#",mL.Wavelength.ToString());
        }

        /// <summary>
        /// Pre-fills the dialog with the current wavelength. On OK the value is applied as
        /// user-specified, bWL and the title are refreshed, the graph is redrawn, and the value is
        /// saved so GetDefaultWavelength restores it next launch.
        /// </summary>
        void SelectWavelength()
        {
            fWavelength fmWL = new fWavelength(Languages);
            fmWL.Wavelength = mL.Wavelength;
            if (fmWL.ShowDialog() == DialogResult.OK)
            {
                SetWavelength(fmWL.Wavelength, true);
                bWL.Text = Languages.GetText("mWL.Text#Val")
                    .Replace("#VAL#", String.Format("{0}",mL.Wavelength));
                UpdateTitle();
                baseGraphControl1.InvalidateData();
                Cfg.SetParam("wavelength", String.Format("{0}",fmWL.Wavelength));
                Cfg.Save();
            }
        }

        private void mParamsWavelength_Click(object sender, EventArgs e)
        {
            SelectWavelength();
        }

        /// <summary>
        /// After the calibration dialog is accepted, the device parameters are re-read so the
        /// exponent and power scale reflect the new calibration.
        /// </summary>
        private void mInfoServiceADC_Click(object sender, EventArgs e)
        {
            fService Service = new fService(mL,Languages);
            if(Service.ShowDialog()==DialogResult.OK)
            {
                ReadLaserParams();
                baseGraphControl1.InvalidateData();
            }
        }

        private void mInfoServiceWavelength_Click(object sender, EventArgs e)
        {
            fWaveCalibration Wavelen = new fWaveCalibration(mL, Languages);
            Wavelen.ShowDialog();
        }

        private void mParamsChannelItem_Click(object sender, EventArgs e)
        {

        }

        private void mParamsPeriod_DropDownOpening(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Parses the clicked item's Tag index (0–4) and redraws the graph data.
        /// </summary>
        private void mParamsPeriodXX_Click(object sender, EventArgs e)
        {
            int v = Convert.ToInt32((sender as ToolStripMenuItem).Tag);
            baseGraphControl1.InvalidateData();
        }

        /// <summary>
        /// Ticks the channel whose index equals Channel; mChannels must already be built by
        /// InitMenu.
        /// </summary>
        private void mParamsChannel_DropDownOpening(object sender, EventArgs e)
        {
            for (int i = 0; i < 4; i++) mChannels[i].Checked = (i == Channel);
        }

        ///<summary>Устанавливает текущие параметры замера как нулевые</summary>
        private void SetZero()
        {
            // On confirmation the offset becomes the current average of raw readings; only later
            // samples are corrected. With an average of 120, a later raw 1120 is stored as 1000,
            // while earlier samples keep their values.
            if (MessageBox.Show(GetText("mbSetZero"), GetText("mbSetZeroTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                mZeroOffset = mAvg.Average;
            }
        }

        private void mParamsSetZero_Click(object sender, EventArgs e)
        {
            SetZero();
        }

        /// <summary>
        /// Same layout as the text export but in CSV, with times relative to the first sample;
        /// nothing happens when the buffer is empty.
        /// </summary>
        private void mFileSave_Click(object sender, EventArgs e)
        {
            if (mSamples.Count > 0)
            {
                var first = mSamples.First();
                if (dlgSave.ShowDialog() == DialogResult.OK)
                {
                    List<string> l = new List<string>();
                    l.Add(PowerSample.GetCsvHeaderString());
                    for (int i = 0; i < mSamples.Count; i++) l.Add(mSamples[i].GetCsvString(first.Time));

                    System.IO.File.WriteAllLines(dlgSave.FileName, l.ToArray());
                }
            }
        }

        /// <summary>
        /// Raw-unit offset subtracted from each incoming reading and from the displayed average.
        /// </summary>
        private long mZeroOffset = 0;
        private long mLastValue = 0;
        /// <summary>
        /// Start moment of the current run, reset in onStarted.
        /// </summary>
        private DateTime mSnap = DateTime.Now;
        /// <summary>
        /// The series the graph draws; mFileLoad replaces it with the loaded series.
        /// </summary>
        private Graph.Graphic mG = new Graph.Graphic();
        private bool mService = false;
        /// <summary>
        /// Set by right-clicks on the graph and read when the context menu opens.
        /// </summary>
        private bool mWavelengthEnabled = false;
        private int Channel = 0;
        /// <summary>
        /// Running average over raw readings; cleared at each start and used by SetZero and the
        /// power bar.
        /// </summary>
        private AvgValue mAvg = new AvgValue();
        /// <summary>
        /// Time of the last accepted sample; later samples must be strictly greater.
        /// </summary>
        private long LastTime = 0;
        private int[] PeriodTable = new int[] { 1, 2, 5, 10, 20 };
        private int[] WindowTable = new int[] { 30, 60, 150, 300, 600 };


        private void mFileLoad_Click(object sender, EventArgs e)
        {
            if (dlgLoad.ShowDialog() == DialogResult.OK)
            {
                var lines = System.IO.File.ReadAllLines(dlgLoad.FileName);
                Graph.Graphic loaded = new Graph.Graphic();
                char[] SC = new char[] { ';' };
                string Wavelen = "100";
                try
                {
                for (int i = 1; i < lines.Length; i++)
                {
                    string ln = lines[i];
                    string[] ss = ln.Split(SC);
                    loaded.Add(System.Convert.ToInt32(ss[0]), System.Convert.ToDouble(ss[2]));
                    Wavelen = ss[1];
                }
                mG = loaded;
                baseGraphControl1.Graphic = loaded;
                    baseGraphControl1.Wavelength = GetWavelengthLimits(System.Convert.ToInt32(Wavelen));
                // The time axis spans the whole loaded series, from 0 to its total time divided by
                // 1000.
                baseGraphControl1.setNewTimes(0, mG.TotalTime() / 1000d);
                } catch (Exception E)
                {
                    MessageBox.Show(E.Message, "Error");
                }
            }
        }

        /// <summary>
        /// Toggles the menu tick and copies it to the graph; this setting is not stored in Cfg.
        /// </summary>
        private void mParamsAutoscale_Click(object sender, EventArgs e)
        {
            mParamsAutoscale.Checked = !mParamsAutoscale.Checked;
            baseGraphControl1.Autoscale = mParamsAutoscale.Checked;
        }

        private void mInfoAbout_Click(object sender, EventArgs e)
        {
            fAbout form = new fAbout(mL, Languages);
            form.ShowDialog();
        }

        /// <summary>
        /// Ticks exactly one of the two modes from the graph's current MarkerMode.
        /// </summary>
        private void mParamsGraphMode_DropDownOpening(object sender, EventArgs e)
        {
            mParamsGraphModeAverage.Checked = !baseGraphControl1.MarkerMode;
            mParamsGraphModeMarkers.Checked = baseGraphControl1.MarkerMode;
        }

        private void mParamsGraphModeMarkers_Click(object sender, EventArgs e)
        {
            Cfg.SetParam("graphmode", "markers");
            Cfg.Save();
            baseGraphControl1.MarkerMode = true;
            baseGraphControl1.InvalidateData();
        }

        private void mParamsGraphModeAverage_Click(object sender, EventArgs e)
        {
            Cfg.SetParam("graphmode", "average");
            Cfg.Save();
            baseGraphControl1.MarkerMode = false;
            baseGraphControl1.InvalidateData();
        }

        /// <summary>
        /// Read by ML_onStopped to decide whether to write a log file at the end of a run.
        /// </summary>
        public bool Autolog = false;
        /// <summary>
        /// Flips the flag and saves it as "1" or "0", the form InitMenu reads back.
        /// </summary>
        private void mFileAutolog_Click(object sender, EventArgs e)
        {
            Autolog = !Autolog;
            Cfg.SetParam("autolog", Autolog?"1":"0");
            Cfg.Save();
        }

        private void mParamsSetMaxPower_Click(object sender, EventArgs e)
        {
            SelectMaxPowerValue();
        }

        /// <summary>
        /// The dialog's upper limit is 10000 × 10000 = 100,000,000 as an int. On OK the device's
        /// SelectedPower changes, and ReadLaserParams recomputes the graph's full scale from it.
        /// </summary>
        protected void SelectMaxPowerValue()
        {
            fPower selectPw = new fPower(mL, Languages);
            selectPw.MaxPower = 10000 * 10000;
            selectPw.Power = mL.SelectedPower;
            if (selectPw.ShowDialog() == DialogResult.OK)
            {
                mL.SelectedPower=selectPw.Power;
                ReadLaserParams();
                baseGraphControl1.InvalidateData();
            }
        }

        /// <summary>
        /// Writes the serial to the device and reads the device info back; a null result shows an
        /// error, otherwise the entry goes to the manufacturing log.
        /// </summary>
        protected void SetSerial()
        {
            fSerialNumber selNum = new fSerialNumber(mL,Languages);
            if(selNum.ShowDialog()==DialogResult.OK)
            {
                string ss = selNum.SerialNumber;
                mL.SetSerial(ss);
                var di = mL.GetDeviceInfo();
                if(di==null)
                {
                    MessageBox.Show(Languages.GetText("SerialError"));
                } else
                {
                    AppendLogSerialEntry(ss);
                }
                baseGraphControl1.InvalidateData();
            }
        }

        /// <summary>
        /// Appends "Manufactured: &lt;day/month/year time&gt;, device #&lt;serial&gt;" plus CRLF to
        /// mfg.txt in the current working directory; a failed write is silently ignored.
        /// </summary>
        protected void AppendLogSerialEntry(string Serial)
        {
            var Time = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
            var Entry = "Manufactured: "+Time+", device #" + Serial+"\r\n";
            try
            {
                System.IO.File.AppendAllText("mfg.txt",Entry);
            } catch (Exception)
            {

            }
        }

        /// <summary>
        /// Service dialogs need the device, so the submenu is enabled only while connected.
        /// </summary>
        private void mInfo_DropDownOpening(object sender, EventArgs e)
        {
            mInfoService.Enabled = mL.Connected;
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }
        #endregion
        #endregion
        /// <summary>
        /// Opens the same dialog as SelectWavelength but only applies the value to the device,
        /// title and graph; it neither saves it to Cfg nor updates bWL's caption.
        /// </summary>
        private void mParamsWavelengthSpecify_Click(object sender, EventArgs e)
        {
            fWavelength fmWL = new fWavelength(Languages);
            fmWL.Wavelength = mL.Wavelength;
            if (fmWL.ShowDialog() == DialogResult.OK)
            {
                SetWavelength(fmWL.Wavelength, true);
                UpdateTitle();
                baseGraphControl1.InvalidateData();
            }
        }

        /// <summary>
        /// Applies the nanometre value from the item's Tag as a range choice, not a specified one.
        /// Both the Parameters submenu and the graph context menu route here.
        /// </summary>
        private void mParamsWavelengthRangeItem_Click(object sender, EventArgs e)
        {
            int w = Convert.ToInt32((sender as ToolStripMenuItem).Tag);
            SetWavelength(w,false);
            UpdateTitle();
            baseGraphControl1.InvalidateData();
        }

        /// <summary>
        /// A user-specified wavelength ticks "Specify..." with the value shown. Otherwise ranges
        /// split at 500 and 1100 inclusive in the middle: 1064 ticks the middle item, 450 the
        /// first, and 1310 the last.
        /// </summary>
        private void mParamsWavelengthRange_DropDownOpening(object sender, EventArgs e)
        {
            if (mL.SpecifiedWavelength)
            {
                mParamsWavelengthRange500.Checked = false;
                mParamsWavelengthRange1000.Checked = false;
                mParamsWavelengthRange1600.Checked = false;
                mParamsWavelengthSpecify.Checked = true;
                mParamsWavelengthSpecify.Text = Languages.GetText("mParamsWavelengthSpecify.Text#Val")
                    .Replace("#VAL#", mL.Wavelength.ToString());
            } else
            {
                mParamsWavelengthRange500.Checked = mL.Wavelength < 500;
                mParamsWavelengthRange1000.Checked = (mL.Wavelength >= 500 && mL.Wavelength <= 1100);
                mParamsWavelengthRange1600.Checked = (mL.Wavelength > 1100);
                mParamsWavelengthSpecify.Checked = false;
                mParamsWavelengthSpecify.Text = Languages.GetText("mParamsWavelengthSpecify.Text");
            }
        }

        /// <summary>
        /// Opens the folder dialog at the stored path and saves the new choice, which ML_onStopped
        /// uses for autolog files.
        /// </summary>
        private void mParamsAutosavePath_Click(object sender, EventArgs e)
        {
            dAutosavePath.SelectedPath = Cfg.GetParam("path");
            if(dAutosavePath.ShowDialog()==DialogResult.OK)
            {
                Cfg.SetParam("path", dAutosavePath.SelectedPath);
                Cfg.Save();
            }
        }

        /// <summary>
        /// Opening is cancelled unless the right-click hit the wavelength area, though the ticks
        /// below are still updated. The graph menu splits ranges at 700 and 1500 inclusive in the
        /// middle: 1064 ticks the middle item, 650 the first, and 1550 the last.
        /// </summary>
        private void mWavelength_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!mWavelengthEnabled) e.Cancel = true;
            if (mL.SpecifiedWavelength)
            {
                mWavelength500.Checked = false;
                mWavelength1000.Checked = false;
                mWavelength1600.Checked = false;
                mWavelengthSpecify.Checked = true;
                mWavelengthSpecify.Text = Languages.GetText("mParamsWavelengthSpecify.Text#Val")
                    .Replace("#VAL#", mL.Wavelength.ToString());
            }
            else
            {
                mWavelength500.Checked = mL.Wavelength < 700;
                mWavelength1000.Checked = (mL.Wavelength >= 700 && mL.Wavelength <= 1500);
                mWavelength1600.Checked = (mL.Wavelength > 1500);
                mWavelengthSpecify.Checked = false;
                mWavelengthSpecify.Text = Languages.GetText("mParamsWavelengthSpecify.Text");
            }
        }
    }
}
