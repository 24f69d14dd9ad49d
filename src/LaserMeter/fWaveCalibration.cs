/*
 * Edits a table of 30 wavelength slots, each pairing a wavelength in the Wavelengths array with an
 * integer coefficient in one of 30 NumericUpDown editors at the same index. Values come from the
 * connected Laser on load or Read, or from a tab-separated text file on Import. Write sends both
 * arrays to the device, then reads them back and reports any slot that differs. A wavelength of -1
 * marks an unused slot: its label shows "---", its editor stays disabled, and export stops there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using LaserMeter.Lang;
using LaserMeter.Protocol;
using LaserMeter.Protocol.Types;


namespace LaserMeter
{
  /// <summary>
  /// Dialog for the calibration table; its state is the Laser reference, the Wavelengths array and
  /// the editor values.
  /// </summary>
  public class fWaveCalibration : Form
  {
    /// <summary>
    /// Device link given to the constructor; its Connected flag gates every device call and which
    /// controls are enabled.
    /// </summary>
    private Laser                   mL;

    /// <summary>
    /// Coefficient editors in slot order, so mK[i] pairs with Wavelengths[i] and mW[i];
    /// InitializeComponent gives each one a range of -32768 to 32767.
    /// </summary>
    private NumericUpDown[]         mK;
    private Label[]                 mW;


    /// <summary>
    /// Localized template with #NAME#, #A# and #B# placeholders, filled by GetErrorString; it stays
    /// empty until Localize runs.
    /// </summary>
    private string                  ErrorString = "";
    /// <summary>
    /// Localized message shown when an imported file is rejected; parse details may be appended to
    /// it.
    /// </summary>
    private string                  InvalidFileError = "";

    /// <summary>
    /// Matches runs of two or more whitespace characters so ImportCalibrations can collapse them to
    /// one separator.
    /// </summary>
    private static readonly Regex trimmer = new Regex(@"\s\s+");

    #region Initialization

    /// <summary>
    /// Wavelength for each slot, starting with five known values and -1 for the rest; the reference
    /// is readonly, but device reads and imports overwrite the contents.
    /// </summary>
    private readonly int[]          Wavelengths = new int[30] {
                                                  532, //1
                                                  660, //2
                                                  808,
                                                  970,
                                                  1064, //5
                                                  -1,
                                                  -1, //7
                                                  -1, //8
                                                  -1, //9
                                                  -1, //10
                                                  -1, //11
                                                  -1, //12
                                                  -1, //13
                                                  -1, //14
                                                  -1, //15
                                                  -1, //16
                                                  -1, //17
                                                  -1, //18
                                                  -1, //19
                                                  -1, //20
                                                  -1, //21
                                                  -1, //22
                                                  -1, //23
                                                  -1, //24
                                                  -1, //25
                                                  -1, //26
                                                  -1, //27
                                                  -1, //28
                                                  -1, //29
                                                  -1 //30
                                                };

    public fWaveCalibration(Laser L, LangSelector Lang)
    {
      // Must run first, because it creates the controls that mK and mW collect below.
      InitializeComponent();

      mK     = new NumericUpDown[30] {
               nK1, nK2, nK3, nK4, nK5, nK6, nK7, nK8,
               nK9, nK10, nK11, nK12, nK13, nK14, nK15, nK16,
               nK17, nK18, nK19, nK20, nK21, nK22, nK23, nK24,
               nK25, nK26, nK27, nK28, nK29, nK30};

      mW     = new Label[30] {
               l1, l2, l3, l4, l5, l6, l7, l8,
               l9, l10, l11, l12, l13, l14, l15, l16,
               l17, l18, l19, l20, l21, l22, l23, l24,
               l25, l26, l27, l28, l29, l30};

      // Shows the default table before any device read; for example slot 0 reads "532:" and slot 6
      // reads "---".
      for (int i = 0; i < mW.Length; i++)
        mW[i].Text = Wavelengths[i] != -1 ? $"{Wavelengths[i]:d}:" : "---";

      mL = L;

      Localize(Lang);
    }
    #endregion
    #region UI control routines

    private void fWaveCalibration_Load(object sender, EventArgs e)
    {
      ReadWavelengthCal();

      // Still needed although a successful read calls it, because a disconnected device or a null
      // result leaves the controls in their designer state.
      CheckButtons();
    }

    /// <summary>
    /// Checks availability of UI elements
    /// </summary>
    private void CheckButtons()
    {
      bool connected = mL.Connected;

      // Editors are enabled only for slots that have a wavelength and only while connected; Read
      // and Write depend on the connection alone.
      for (int i = 0; i < mW.Length; i++)
        mK[i].Enabled = (Wavelengths[i] != -1) & connected;

      bRead.Enabled = connected;
      bWrite.Enabled = connected;
    }
    #endregion
    #region Event handlers

    private void bCancel_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void bRead_Click(object sender, EventArgs e)
    {
      ReadWavelengthCal();
    }

    private void bWrite_Click(object sender, EventArgs e)
    {
      WriteWavelengthCal();
    }
    #endregion
    #region High-level control routines

    /// <summary>
    /// Updates wavelength list
    /// </summary>
    protected void UpdateWLText()
    {
      // Rebuilds every label from Wavelengths, so call it after that array changes.
      for (int i = 0; i < mK.Length; i++)
      {
        mW[i].Text = Wavelengths[i] != -1 ? $"{Wavelengths[i]:d}:" : "---";
      }
    }

    /// <summary>
    /// Reads all wavelength calibrations
    /// </summary>
    private void ReadWavelengthCal()
    {
      if (mL.Connected)
      {
        // The loop reads indices 0 to 29 of both Wavelength and Data, so the result must hold at
        // least 30 entries in each.
        WLCal c = mL.getWavelengthCalibration();

        if (c != null)
        {
          // Device values replace the whole table, wavelengths included, so a slot the device
          // reports as -1 becomes unused.
          for (int i = 0; i < mK.Length; i++)
          {
            Wavelengths[i] = c.Wavelength[i];

            mK[i].Value = c.Data[i];
          }

          UpdateWLText();

          // Re-evaluated because the new wavelengths may change which slots are in use.
          CheckButtons();
        }
      }
    }

    /// <summary>
    /// Writes association of wavelength and sensor data to the unit
    /// </summary>
    private void WriteWavelengthCal()
    {
      if (mL.Connected)
      {
        int[] LevelList = mK.Select(N => Convert.ToInt32(N.Value)).ToArray();

        // Sends all 30 slots, unused ones as -1, together with every editor's coefficient.
        mL.setWavelengthCalibration(Wavelengths, LevelList);

        // Reads the device back at once so the user sees any value it did not store.
        CheckParams();
      }
    }

    /// <summary>
    /// Reads all wavelength calibrations and compares with input data
    /// </summary>
    protected void CheckParams()
    {
      WLCal c = mL.getWavelengthCalibration();

      if (c == null)
      {
        // A null read-back is reported as no device, and no slots are compared.
        ShowError("No available device");
        return;
      }

      List<string> Errors = new List<string>();

      for (int i = 0; i < mK.Length; i++)
      {
        int usernm = Wavelengths[i];
        int laser = c.Wavelength[i];

        // Indices in the messages are zero-based, so a mismatch in the first slot appears as
        // Wavelength[0].
        if (usernm != laser)
          Errors.Add(GetErrorString($"Wavelength[{i}]", $"{usernm}", $"{laser}"));

        int userdata = Convert.ToInt32(mK[i].Value);
        int las = c.Data[i];

        // For example, if 1500 was requested for index 2 and the device holds 1499, the message is
        // built from "Data[2]", "1500" and "1499".
        if (userdata != las)
          Errors.Add(GetErrorString($"Data[{i}]", $"{userdata}", $"{las}"));
      }

      // All mismatches go into one dialog, one per line; nothing appears when every slot matches.
      if (Errors.Count > 0)
        ShowError(string.Join("\n", Errors.ToArray()));
    }

    /// <summary>
    /// Prepares string showing parameter error
    /// </summary>
    /// <param name="Name">Parameter name</param>
    /// <param name="A">Requested value</param>
    /// <param name="B">Wrote value</param>
    /// <returns></returns>
    protected string GetErrorString(string Name, string A, string B) => ErrorString.Replace("#NAME#", Name).Replace("#A#", A).Replace("#B#", B);

    /// <summary>
    /// Shows error message
    /// </summary>
    /// <param name="Text">Text to show</param>
    protected void ShowError(string Text)
    {
      // The caption is fixed and not localized; import rejections use it too.
      MessageBox.Show(Text, "Write error", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
    #endregion

    private void nK1_Enter(object sender, EventArgs e)
    {
      NumericUpDown n = sender as NumericUpDown;

      // Selects the whole displayed number so typing replaces it; for -12 that selects three
      // characters, sign included.
      n.Select(0, n.Value.ToString().Length);
    }

    #region Localizations

    /// <summary>
    /// Localizes form content
    /// </summary>
    /// <param name="Lang">Language AST</param>
    private void Localize(LangSelector Lang)
    {
      Text                        = Lang.GetText("fWaveCalibration.Text");
      bRead.Text                  = Lang.GetText("bRead.Text");
      bWrite.Text                 = Lang.GetText("bWrite.Text");
      bCancel.Text                = Lang.GetText("bCancel.Text");
      bImport.Text                = Lang.GetText("bImport.Text");
      bExport.Text                = Lang.GetText("bExport.Text");

      dOpen.Filter                = Lang.GetText("dlgExportTXT.Filter");
      dOpen.Title                 = Lang.GetText("fWaveCalibration.dOpen.Title");

      dSave.Filter                = Lang.GetText("dlgExportTXT.Filter");
      dSave.Title                 = Lang.GetText("fWaveCalibration.dSave.Title");

      InvalidFileError            = Lang.GetText("fWaveCalibration.InvalidFileText");

      // Template for read-back mismatches; see GetErrorString.
      ErrorString                 = Lang.GetText("fService.Error");
    }
    #endregion
    #region Import/export

    private void bImport_Click(object sender, EventArgs e)
    {
      if (dOpen.ShowDialog() == DialogResult.OK)
      {
        ImportCalibrations(dOpen.FileName);
      }
    }
    
    private void bExport_Click(object sender, EventArgs e)
    {
      if (dSave.ShowDialog() == DialogResult.OK)
      {
        ExportCalibrations(dSave.FileName);
      }
    }

    protected void ExportCalibrations(string FN)
    {
      List<string> Data = new List<string>();

      // This header must match the check in ImportCalibrations exactly, so an exported file can be
      // imported again.
      Data.Add("Wavelength\tCoefficient");

      for (int i = 0; i < mK.Length; i++)
      {
        int WL = Wavelengths[i];
        int Data1 = Convert.ToInt32(mK[i].Value);

        // Export stops at the first unused slot, so the default table gives five rows after the
        // header, and no slot after a -1 is written.
        if (WL < 0)
          break;

        Data.Add($"{WL}\t{Data1}");
      }

      // Overwrites any existing file at the chosen path.
      System.IO.File.WriteAllLines(FN, Data.ToArray());
    }

    protected void ImportCalibrations(string FN)
    {
      // A missing file is ignored without a message.
      if (System.IO.File.Exists(FN))
      {
        string[] sData = System.IO.File.ReadAllLines(FN);
        // A file needs at least the header and one more line.
        if (sData.Length < 2)
        {
          ShowError(InvalidFileError);
          return;
        }

        string Header = sData[0].Trim();

        // Compared after Trim, so whitespace around the header is tolerated, but the inner tab is
        // required.
        if (Header != "Wavelength\tCoefficient")
        {
          ShowError(InvalidFileError);
          return;
        }

        List<WLPair> Values = new List<WLPair>();

        char[] Spl = { '\t' };

        // Quant counts accepted rows; prevN holds the last accepted wavelength and starts at 0, so
        // the order check also rejects a negative first wavelength.
        int Quant = 0;
        int prevN = 0;

        for (int i = 1; i < sData.Length; i++)
        {
          string Record = sData[i].Trim();
          // Normalizes separators: "532   1200" becomes "532 1200", then "532\t1200", which splits
          // into "532" and "1200".
          string RecordWithOnlySingleSpaces = trimmer.Replace(Record, " ");
          string RecordWithTabs = RecordWithOnlySingleSpaces.Replace(' ', '\t');
          string[] Items = RecordWithTabs.Split(Spl);

          // Lines with fewer than two fields, such as blank lines, are skipped without error.
          if (Items.Length < 2)
            continue;

          string nm = Items[0];
          string lvl = Items[1];

          int N = 0;
          int L = 0;

          // Rows whose first two fields are not both integers are skipped silently; extra fields
          // are ignored.
          if (Int32.TryParse(nm, out N) && Int32.TryParse(lvl, out L))
          {
            // Wavelengths must not decrease: 660 after 660 passes, but 532 after 660 aborts the
            // whole import.
            if (N < prevN)
            {
              ShowError(InvalidFileError + $": WL[{N}] < WL[{prevN}]");

              return;
            }

            // A coefficient the editors cannot hold is rejected before any slot changes.
            if (L < mK[0].Minimum || L > mK[0].Maximum)
            {
              // Only mK[0]'s range is checked, because InitializeComponent gives every editor the
              // same range.
              ShowError(InvalidFileError + $": {L}");

              return;
            }

            Values.Add(new WLPair(N, L));

            Quant++;

            prevN = N;
          }

          // Stops after 30 accepted rows, one per slot; later rows are never read.
          if (Quant == 30)
            break;
        }

        // Slots change only after every row has passed: the first Values.Count slots take the file
        // data, and the rest become unused with coefficient 0.
        for (int i = 0; i < mK.Length; i++)
        {
          bool has = i < Values.Count;

          Wavelengths[i] = has ? Values[i].WL : -1;
          mK[i].Value = has ? Values[i].Data : 0;
        }

        UpdateWLText();

        CheckButtons();
      }
    }

    /// <summary>
    /// One parsed row, held until all rows have passed validation.
    /// </summary>
    private class WLPair
    {
      public int WL;
      public int Data;

      public WLPair(int WL, int Data)
      {
        this.WL = WL;
        this.Data = Data;
      }
    }
    #endregion

    private void fWaveCalibration_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Key code 27 is Escape; because KeyPreview is set, the form sees it before the focused
      // control and closes through the Cancel button.
      if (e.KeyChar == 27) bCancel.PerformClick();
    }

    #region Designer

    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Releases designer components only on explicit disposal, then lets the base form release its
    /// controls.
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
    /// Lays out four columns of label and editor pairs, with the Read, Write, Import, Export and
    /// Cancel buttons below; every editor sets Minimum and Maximum between BeginInit and EndInit.
    /// </summary>
    private void InitializeComponent()
    {
      this.l1 = new System.Windows.Forms.Label();
      this.nK4 = new System.Windows.Forms.NumericUpDown();
      this.nK3 = new System.Windows.Forms.NumericUpDown();
      this.nK2 = new System.Windows.Forms.NumericUpDown();
      this.nK1 = new System.Windows.Forms.NumericUpDown();
      this.nK8 = new System.Windows.Forms.NumericUpDown();
      this.nK7 = new System.Windows.Forms.NumericUpDown();
      this.nK6 = new System.Windows.Forms.NumericUpDown();
      this.nK5 = new System.Windows.Forms.NumericUpDown();
      this.nK12 = new System.Windows.Forms.NumericUpDown();
      this.nK11 = new System.Windows.Forms.NumericUpDown();
      this.nK10 = new System.Windows.Forms.NumericUpDown();
      this.nK9 = new System.Windows.Forms.NumericUpDown();
      this.nK16 = new System.Windows.Forms.NumericUpDown();
      this.nK15 = new System.Windows.Forms.NumericUpDown();
      this.nK14 = new System.Windows.Forms.NumericUpDown();
      this.nK13 = new System.Windows.Forms.NumericUpDown();
      this.bWrite = new System.Windows.Forms.Button();
      this.bRead = new System.Windows.Forms.Button();
      this.bCancel = new System.Windows.Forms.Button();
      this.l2 = new System.Windows.Forms.Label();
      this.l3 = new System.Windows.Forms.Label();
      this.l4 = new System.Windows.Forms.Label();
      this.l5 = new System.Windows.Forms.Label();
      this.l6 = new System.Windows.Forms.Label();
      this.l7 = new System.Windows.Forms.Label();
      this.l8 = new System.Windows.Forms.Label();
      this.l9 = new System.Windows.Forms.Label();
      this.l10 = new System.Windows.Forms.Label();
      this.l11 = new System.Windows.Forms.Label();
      this.l12 = new System.Windows.Forms.Label();
      this.l13 = new System.Windows.Forms.Label();
      this.l14 = new System.Windows.Forms.Label();
      this.l15 = new System.Windows.Forms.Label();
      this.l16 = new System.Windows.Forms.Label();
      this.l24 = new System.Windows.Forms.Label();
      this.l23 = new System.Windows.Forms.Label();
      this.l22 = new System.Windows.Forms.Label();
      this.l21 = new System.Windows.Forms.Label();
      this.l20 = new System.Windows.Forms.Label();
      this.l19 = new System.Windows.Forms.Label();
      this.l18 = new System.Windows.Forms.Label();
      this.nK24 = new System.Windows.Forms.NumericUpDown();
      this.nK23 = new System.Windows.Forms.NumericUpDown();
      this.nK22 = new System.Windows.Forms.NumericUpDown();
      this.nK21 = new System.Windows.Forms.NumericUpDown();
      this.l17 = new System.Windows.Forms.Label();
      this.nK20 = new System.Windows.Forms.NumericUpDown();
      this.nK19 = new System.Windows.Forms.NumericUpDown();
      this.nK18 = new System.Windows.Forms.NumericUpDown();
      this.nK17 = new System.Windows.Forms.NumericUpDown();
      this.l30 = new System.Windows.Forms.Label();
      this.l29 = new System.Windows.Forms.Label();
      this.l28 = new System.Windows.Forms.Label();
      this.l27 = new System.Windows.Forms.Label();
      this.l26 = new System.Windows.Forms.Label();
      this.nK30 = new System.Windows.Forms.NumericUpDown();
      this.nK29 = new System.Windows.Forms.NumericUpDown();
      this.l25 = new System.Windows.Forms.Label();
      this.nK28 = new System.Windows.Forms.NumericUpDown();
      this.nK27 = new System.Windows.Forms.NumericUpDown();
      this.nK26 = new System.Windows.Forms.NumericUpDown();
      this.nK25 = new System.Windows.Forms.NumericUpDown();
      this.bImport = new System.Windows.Forms.Button();
      this.bExport = new System.Windows.Forms.Button();
      this.dOpen = new System.Windows.Forms.OpenFileDialog();
      this.dSave = new System.Windows.Forms.SaveFileDialog();
      ((System.ComponentModel.ISupportInitialize)(this.nK4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK8)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK7)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK6)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK5)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK12)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK11)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK10)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK9)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK16)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK15)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK14)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK13)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK24)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK23)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK22)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK21)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK20)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK19)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK18)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK17)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK30)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK29)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK28)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK27)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK26)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK25)).BeginInit();
      this.SuspendLayout();
      // 
      // l1
      // 
      this.l1.Location = new System.Drawing.Point(12, 10);
      this.l1.Name = "l1";
      this.l1.Size = new System.Drawing.Size(41, 17);
      this.l1.TabIndex = 16;
      this.l1.Text = "1:";
      this.l1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // nK4
      // 
      this.nK4.Location = new System.Drawing.Point(59, 88);
      this.nK4.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK4.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK4.Name = "nK4";
      this.nK4.Size = new System.Drawing.Size(89, 20);
      this.nK4.TabIndex = 15;
      this.nK4.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK3
      // 
      this.nK3.Location = new System.Drawing.Point(59, 62);
      this.nK3.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK3.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK3.Name = "nK3";
      this.nK3.Size = new System.Drawing.Size(89, 20);
      this.nK3.TabIndex = 14;
      this.nK3.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK2
      // 
      this.nK2.Location = new System.Drawing.Point(59, 36);
      this.nK2.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK2.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK2.Name = "nK2";
      this.nK2.Size = new System.Drawing.Size(89, 20);
      this.nK2.TabIndex = 13;
      this.nK2.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK1
      // 
      this.nK1.Location = new System.Drawing.Point(59, 10);
      this.nK1.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK1.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK1.Name = "nK1";
      this.nK1.Size = new System.Drawing.Size(89, 20);
      this.nK1.TabIndex = 12;
      this.nK1.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK8
      // 
      this.nK8.Location = new System.Drawing.Point(59, 192);
      this.nK8.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK8.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK8.Name = "nK8";
      this.nK8.Size = new System.Drawing.Size(89, 20);
      this.nK8.TabIndex = 23;
      this.nK8.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK7
      // 
      this.nK7.Location = new System.Drawing.Point(59, 166);
      this.nK7.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK7.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK7.Name = "nK7";
      this.nK7.Size = new System.Drawing.Size(89, 20);
      this.nK7.TabIndex = 22;
      this.nK7.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK6
      // 
      this.nK6.Location = new System.Drawing.Point(59, 140);
      this.nK6.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK6.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK6.Name = "nK6";
      this.nK6.Size = new System.Drawing.Size(89, 20);
      this.nK6.TabIndex = 21;
      this.nK6.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK5
      // 
      this.nK5.Location = new System.Drawing.Point(59, 114);
      this.nK5.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK5.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK5.Name = "nK5";
      this.nK5.Size = new System.Drawing.Size(89, 20);
      this.nK5.TabIndex = 20;
      this.nK5.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK12
      // 
      this.nK12.Location = new System.Drawing.Point(201, 88);
      this.nK12.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK12.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK12.Name = "nK12";
      this.nK12.Size = new System.Drawing.Size(89, 20);
      this.nK12.TabIndex = 31;
      this.nK12.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK11
      // 
      this.nK11.Location = new System.Drawing.Point(201, 62);
      this.nK11.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK11.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK11.Name = "nK11";
      this.nK11.Size = new System.Drawing.Size(89, 20);
      this.nK11.TabIndex = 30;
      this.nK11.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK10
      // 
      this.nK10.Location = new System.Drawing.Point(201, 36);
      this.nK10.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK10.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK10.Name = "nK10";
      this.nK10.Size = new System.Drawing.Size(89, 20);
      this.nK10.TabIndex = 29;
      this.nK10.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK9
      // 
      this.nK9.Location = new System.Drawing.Point(201, 10);
      this.nK9.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK9.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK9.Name = "nK9";
      this.nK9.Size = new System.Drawing.Size(89, 20);
      this.nK9.TabIndex = 28;
      this.nK9.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK16
      // 
      this.nK16.Location = new System.Drawing.Point(201, 192);
      this.nK16.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK16.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK16.Name = "nK16";
      this.nK16.Size = new System.Drawing.Size(89, 20);
      this.nK16.TabIndex = 39;
      this.nK16.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK15
      // 
      this.nK15.Location = new System.Drawing.Point(201, 166);
      this.nK15.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK15.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK15.Name = "nK15";
      this.nK15.Size = new System.Drawing.Size(89, 20);
      this.nK15.TabIndex = 38;
      this.nK15.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK14
      // 
      this.nK14.Location = new System.Drawing.Point(201, 140);
      this.nK14.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK14.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK14.Name = "nK14";
      this.nK14.Size = new System.Drawing.Size(89, 20);
      this.nK14.TabIndex = 37;
      this.nK14.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK13
      // 
      this.nK13.Location = new System.Drawing.Point(201, 114);
      this.nK13.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK13.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK13.Name = "nK13";
      this.nK13.Size = new System.Drawing.Size(89, 20);
      this.nK13.TabIndex = 36;
      this.nK13.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // bWrite
      // 
      this.bWrite.Location = new System.Drawing.Point(96, 218);
      this.bWrite.Name = "bWrite";
      this.bWrite.Size = new System.Drawing.Size(75, 23);
      this.bWrite.TabIndex = 55;
      this.bWrite.Text = "Write";
      this.bWrite.UseVisualStyleBackColor = true;
      this.bWrite.Click += new System.EventHandler(this.bWrite_Click);
      // 
      // bRead
      // 
      this.bRead.Location = new System.Drawing.Point(15, 218);
      this.bRead.Name = "bRead";
      this.bRead.Size = new System.Drawing.Size(75, 23);
      this.bRead.TabIndex = 54;
      this.bRead.Text = "Read";
      this.bRead.UseVisualStyleBackColor = true;
      this.bRead.Click += new System.EventHandler(this.bRead_Click);
      // 
      // bCancel
      // 
      this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.bCancel.Location = new System.Drawing.Point(510, 218);
      this.bCancel.Name = "bCancel";
      this.bCancel.Size = new System.Drawing.Size(75, 23);
      this.bCancel.TabIndex = 56;
      this.bCancel.Text = "Cancel";
      this.bCancel.UseVisualStyleBackColor = true;
      this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
      // 
      // l2
      // 
      this.l2.Location = new System.Drawing.Point(12, 36);
      this.l2.Name = "l2";
      this.l2.Size = new System.Drawing.Size(41, 17);
      this.l2.TabIndex = 47;
      this.l2.Text = "2:";
      this.l2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l3
      // 
      this.l3.Location = new System.Drawing.Point(12, 62);
      this.l3.Name = "l3";
      this.l3.Size = new System.Drawing.Size(41, 17);
      this.l3.TabIndex = 48;
      this.l3.Text = "3:";
      this.l3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l4
      // 
      this.l4.Location = new System.Drawing.Point(12, 88);
      this.l4.Name = "l4";
      this.l4.Size = new System.Drawing.Size(41, 17);
      this.l4.TabIndex = 49;
      this.l4.Text = "4:";
      this.l4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l5
      // 
      this.l5.Location = new System.Drawing.Point(12, 114);
      this.l5.Name = "l5";
      this.l5.Size = new System.Drawing.Size(41, 17);
      this.l5.TabIndex = 50;
      this.l5.Text = "5:";
      this.l5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l6
      // 
      this.l6.Location = new System.Drawing.Point(12, 140);
      this.l6.Name = "l6";
      this.l6.Size = new System.Drawing.Size(41, 17);
      this.l6.TabIndex = 51;
      this.l6.Text = "6:";
      this.l6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l7
      // 
      this.l7.Location = new System.Drawing.Point(12, 166);
      this.l7.Name = "l7";
      this.l7.Size = new System.Drawing.Size(41, 17);
      this.l7.TabIndex = 52;
      this.l7.Text = "7:";
      this.l7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l8
      // 
      this.l8.Location = new System.Drawing.Point(12, 192);
      this.l8.Name = "l8";
      this.l8.Size = new System.Drawing.Size(41, 17);
      this.l8.TabIndex = 53;
      this.l8.Text = "8:";
      this.l8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l9
      // 
      this.l9.Location = new System.Drawing.Point(154, 10);
      this.l9.Name = "l9";
      this.l9.Size = new System.Drawing.Size(41, 17);
      this.l9.TabIndex = 54;
      this.l9.Text = "9:";
      this.l9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l10
      // 
      this.l10.Location = new System.Drawing.Point(153, 36);
      this.l10.Name = "l10";
      this.l10.Size = new System.Drawing.Size(41, 17);
      this.l10.TabIndex = 55;
      this.l10.Text = "10:";
      this.l10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l11
      // 
      this.l11.Location = new System.Drawing.Point(154, 62);
      this.l11.Name = "l11";
      this.l11.Size = new System.Drawing.Size(41, 17);
      this.l11.TabIndex = 56;
      this.l11.Text = "11:";
      this.l11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l12
      // 
      this.l12.Location = new System.Drawing.Point(154, 88);
      this.l12.Name = "l12";
      this.l12.Size = new System.Drawing.Size(41, 17);
      this.l12.TabIndex = 57;
      this.l12.Text = "12:";
      this.l12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l13
      // 
      this.l13.Location = new System.Drawing.Point(154, 114);
      this.l13.Name = "l13";
      this.l13.Size = new System.Drawing.Size(41, 17);
      this.l13.TabIndex = 58;
      this.l13.Text = "13:";
      this.l13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l14
      // 
      this.l14.Location = new System.Drawing.Point(154, 140);
      this.l14.Name = "l14";
      this.l14.Size = new System.Drawing.Size(41, 17);
      this.l14.TabIndex = 59;
      this.l14.Text = "14:";
      this.l14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l15
      // 
      this.l15.Location = new System.Drawing.Point(154, 166);
      this.l15.Name = "l15";
      this.l15.Size = new System.Drawing.Size(41, 17);
      this.l15.TabIndex = 60;
      this.l15.Text = "15:";
      this.l15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l16
      // 
      this.l16.Location = new System.Drawing.Point(154, 192);
      this.l16.Name = "l16";
      this.l16.Size = new System.Drawing.Size(41, 17);
      this.l16.TabIndex = 61;
      this.l16.Text = "16:";
      this.l16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l24
      // 
      this.l24.Location = new System.Drawing.Point(296, 192);
      this.l24.Name = "l24";
      this.l24.Size = new System.Drawing.Size(41, 17);
      this.l24.TabIndex = 77;
      this.l24.Text = "24:";
      this.l24.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l23
      // 
      this.l23.Location = new System.Drawing.Point(296, 166);
      this.l23.Name = "l23";
      this.l23.Size = new System.Drawing.Size(41, 17);
      this.l23.TabIndex = 76;
      this.l23.Text = "23:";
      this.l23.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l22
      // 
      this.l22.Location = new System.Drawing.Point(296, 140);
      this.l22.Name = "l22";
      this.l22.Size = new System.Drawing.Size(41, 17);
      this.l22.TabIndex = 75;
      this.l22.Text = "22:";
      this.l22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l21
      // 
      this.l21.Location = new System.Drawing.Point(296, 114);
      this.l21.Name = "l21";
      this.l21.Size = new System.Drawing.Size(41, 17);
      this.l21.TabIndex = 74;
      this.l21.Text = "21:";
      this.l21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l20
      // 
      this.l20.Location = new System.Drawing.Point(296, 88);
      this.l20.Name = "l20";
      this.l20.Size = new System.Drawing.Size(41, 17);
      this.l20.TabIndex = 73;
      this.l20.Text = "20:";
      this.l20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l19
      // 
      this.l19.Location = new System.Drawing.Point(296, 62);
      this.l19.Name = "l19";
      this.l19.Size = new System.Drawing.Size(41, 17);
      this.l19.TabIndex = 72;
      this.l19.Text = "19:";
      this.l19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l18
      // 
      this.l18.Location = new System.Drawing.Point(296, 36);
      this.l18.Name = "l18";
      this.l18.Size = new System.Drawing.Size(41, 17);
      this.l18.TabIndex = 71;
      this.l18.Text = "18:";
      this.l18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // nK24
      // 
      this.nK24.Location = new System.Drawing.Point(343, 192);
      this.nK24.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK24.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK24.Name = "nK24";
      this.nK24.Size = new System.Drawing.Size(89, 20);
      this.nK24.TabIndex = 47;
      this.nK24.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK23
      // 
      this.nK23.Location = new System.Drawing.Point(343, 166);
      this.nK23.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK23.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK23.Name = "nK23";
      this.nK23.Size = new System.Drawing.Size(89, 20);
      this.nK23.TabIndex = 46;
      this.nK23.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK22
      // 
      this.nK22.Location = new System.Drawing.Point(343, 140);
      this.nK22.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK22.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK22.Name = "nK22";
      this.nK22.Size = new System.Drawing.Size(89, 20);
      this.nK22.TabIndex = 45;
      this.nK22.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK21
      // 
      this.nK21.Location = new System.Drawing.Point(343, 114);
      this.nK21.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK21.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK21.Name = "nK21";
      this.nK21.Size = new System.Drawing.Size(89, 20);
      this.nK21.TabIndex = 44;
      this.nK21.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // l17
      // 
      this.l17.Location = new System.Drawing.Point(296, 10);
      this.l17.Name = "l17";
      this.l17.Size = new System.Drawing.Size(41, 17);
      this.l17.TabIndex = 66;
      this.l17.Text = "17:";
      this.l17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // nK20
      // 
      this.nK20.Location = new System.Drawing.Point(343, 88);
      this.nK20.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK20.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK20.Name = "nK20";
      this.nK20.Size = new System.Drawing.Size(89, 20);
      this.nK20.TabIndex = 43;
      this.nK20.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK19
      // 
      this.nK19.Location = new System.Drawing.Point(343, 62);
      this.nK19.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK19.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK19.Name = "nK19";
      this.nK19.Size = new System.Drawing.Size(89, 20);
      this.nK19.TabIndex = 42;
      this.nK19.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK18
      // 
      this.nK18.Location = new System.Drawing.Point(343, 36);
      this.nK18.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK18.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK18.Name = "nK18";
      this.nK18.Size = new System.Drawing.Size(89, 20);
      this.nK18.TabIndex = 41;
      this.nK18.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK17
      // 
      this.nK17.Location = new System.Drawing.Point(343, 10);
      this.nK17.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK17.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK17.Name = "nK17";
      this.nK17.Size = new System.Drawing.Size(89, 20);
      this.nK17.TabIndex = 40;
      this.nK17.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // l30
      // 
      this.l30.Location = new System.Drawing.Point(438, 139);
      this.l30.Name = "l30";
      this.l30.Size = new System.Drawing.Size(41, 17);
      this.l30.TabIndex = 89;
      this.l30.Text = "30:";
      this.l30.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l29
      // 
      this.l29.Location = new System.Drawing.Point(438, 113);
      this.l29.Name = "l29";
      this.l29.Size = new System.Drawing.Size(41, 17);
      this.l29.TabIndex = 88;
      this.l29.Text = "29:";
      this.l29.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l28
      // 
      this.l28.Location = new System.Drawing.Point(438, 87);
      this.l28.Name = "l28";
      this.l28.Size = new System.Drawing.Size(41, 17);
      this.l28.TabIndex = 87;
      this.l28.Text = "28:";
      this.l28.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l27
      // 
      this.l27.Location = new System.Drawing.Point(438, 61);
      this.l27.Name = "l27";
      this.l27.Size = new System.Drawing.Size(41, 17);
      this.l27.TabIndex = 86;
      this.l27.Text = "27:";
      this.l27.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // l26
      // 
      this.l26.Location = new System.Drawing.Point(438, 35);
      this.l26.Name = "l26";
      this.l26.Size = new System.Drawing.Size(41, 17);
      this.l26.TabIndex = 85;
      this.l26.Text = "26:";
      this.l26.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // nK30
      // 
      this.nK30.Location = new System.Drawing.Point(485, 139);
      this.nK30.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK30.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK30.Name = "nK30";
      this.nK30.Size = new System.Drawing.Size(89, 20);
      this.nK30.TabIndex = 53;
      this.nK30.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK29
      // 
      this.nK29.Location = new System.Drawing.Point(485, 113);
      this.nK29.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK29.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK29.Name = "nK29";
      this.nK29.Size = new System.Drawing.Size(89, 20);
      this.nK29.TabIndex = 52;
      this.nK29.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // l25
      // 
      this.l25.Location = new System.Drawing.Point(438, 9);
      this.l25.Name = "l25";
      this.l25.Size = new System.Drawing.Size(41, 17);
      this.l25.TabIndex = 82;
      this.l25.Text = "25:";
      this.l25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // nK28
      // 
      this.nK28.Location = new System.Drawing.Point(485, 87);
      this.nK28.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK28.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK28.Name = "nK28";
      this.nK28.Size = new System.Drawing.Size(89, 20);
      this.nK28.TabIndex = 51;
      this.nK28.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK27
      // 
      this.nK27.Location = new System.Drawing.Point(485, 61);
      this.nK27.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK27.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK27.Name = "nK27";
      this.nK27.Size = new System.Drawing.Size(89, 20);
      this.nK27.TabIndex = 50;
      this.nK27.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK26
      // 
      this.nK26.Location = new System.Drawing.Point(485, 35);
      this.nK26.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK26.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK26.Name = "nK26";
      this.nK26.Size = new System.Drawing.Size(89, 20);
      this.nK26.TabIndex = 49;
      this.nK26.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // nK25
      // 
      this.nK25.Location = new System.Drawing.Point(485, 9);
      this.nK25.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
      this.nK25.Minimum = new decimal(new int[] { 32768, 0, 0, -2147483648 });
      this.nK25.Name = "nK25";
      this.nK25.Size = new System.Drawing.Size(89, 20);
      this.nK25.TabIndex = 48;
      this.nK25.Enter += new System.EventHandler(this.nK1_Enter);
      // 
      // bImport
      // 
      this.bImport.Location = new System.Drawing.Point(215, 218);
      this.bImport.Name = "bImport";
      this.bImport.Size = new System.Drawing.Size(75, 23);
      this.bImport.TabIndex = 90;
      this.bImport.Text = "Import";
      this.bImport.UseVisualStyleBackColor = true;
      this.bImport.Click += new System.EventHandler(this.bImport_Click);
      // 
      // bExport
      // 
      this.bExport.Location = new System.Drawing.Point(296, 218);
      this.bExport.Name = "bExport";
      this.bExport.Size = new System.Drawing.Size(75, 23);
      this.bExport.TabIndex = 91;
      this.bExport.Text = "Export";
      this.bExport.UseVisualStyleBackColor = true;
      this.bExport.Click += new System.EventHandler(this.bExport_Click);
      // 
      // fWaveCalibration
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(594, 253);
      this.Controls.Add(this.bExport);
      this.Controls.Add(this.bImport);
      this.Controls.Add(this.l30);
      this.Controls.Add(this.l29);
      this.Controls.Add(this.l28);
      this.Controls.Add(this.l27);
      this.Controls.Add(this.l26);
      this.Controls.Add(this.nK30);
      this.Controls.Add(this.nK29);
      this.Controls.Add(this.l25);
      this.Controls.Add(this.nK28);
      this.Controls.Add(this.nK27);
      this.Controls.Add(this.nK26);
      this.Controls.Add(this.nK25);
      this.Controls.Add(this.l24);
      this.Controls.Add(this.l23);
      this.Controls.Add(this.l22);
      this.Controls.Add(this.l21);
      this.Controls.Add(this.l20);
      this.Controls.Add(this.l19);
      this.Controls.Add(this.l18);
      this.Controls.Add(this.nK24);
      this.Controls.Add(this.nK23);
      this.Controls.Add(this.nK22);
      this.Controls.Add(this.nK21);
      this.Controls.Add(this.l17);
      this.Controls.Add(this.nK20);
      this.Controls.Add(this.nK19);
      this.Controls.Add(this.nK18);
      this.Controls.Add(this.nK17);
      this.Controls.Add(this.l16);
      this.Controls.Add(this.l15);
      this.Controls.Add(this.l14);
      this.Controls.Add(this.l13);
      this.Controls.Add(this.l12);
      this.Controls.Add(this.l11);
      this.Controls.Add(this.l10);
      this.Controls.Add(this.l9);
      this.Controls.Add(this.l8);
      this.Controls.Add(this.l7);
      this.Controls.Add(this.l6);
      this.Controls.Add(this.l5);
      this.Controls.Add(this.l4);
      this.Controls.Add(this.l3);
      this.Controls.Add(this.l2);
      this.Controls.Add(this.bWrite);
      this.Controls.Add(this.bRead);
      this.Controls.Add(this.bCancel);
      this.Controls.Add(this.nK16);
      this.Controls.Add(this.nK15);
      this.Controls.Add(this.nK14);
      this.Controls.Add(this.nK13);
      this.Controls.Add(this.nK12);
      this.Controls.Add(this.nK11);
      this.Controls.Add(this.nK10);
      this.Controls.Add(this.nK9);
      this.Controls.Add(this.nK8);
      this.Controls.Add(this.nK7);
      this.Controls.Add(this.nK6);
      this.Controls.Add(this.nK5);
      this.Controls.Add(this.l1);
      this.Controls.Add(this.nK4);
      this.Controls.Add(this.nK3);
      this.Controls.Add(this.nK2);
      this.Controls.Add(this.nK1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "fWaveCalibration";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Wavelength calibration";
      this.Load += new System.EventHandler(this.fWaveCalibration_Load);
      this.Enter += new System.EventHandler(this.nK1_Enter);
      this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.fWaveCalibration_KeyPress);
      ((System.ComponentModel.ISupportInitialize)(this.nK4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK8)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK7)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK6)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK5)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK12)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK11)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK10)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK9)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK16)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK15)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK14)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK13)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK24)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK23)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK22)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK21)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK20)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK19)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK18)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK17)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK30)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK29)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK28)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK27)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK26)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nK25)).EndInit();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Label for the first slot; the constructor replaces its designer text "1:" with the
    /// wavelength or "---".
    /// </summary>
    private System.Windows.Forms.Label l1;
    private System.Windows.Forms.NumericUpDown nK4;
    private System.Windows.Forms.NumericUpDown nK3;
    private System.Windows.Forms.NumericUpDown nK2;
    /// <summary>
    /// Editor for the first slot; its Enter handler, nK1_Enter, is shared by all 30 editors and by
    /// the form.
    /// </summary>
    private System.Windows.Forms.NumericUpDown nK1;
    private System.Windows.Forms.NumericUpDown nK8;
    private System.Windows.Forms.NumericUpDown nK7;
    private System.Windows.Forms.NumericUpDown nK6;
    private System.Windows.Forms.NumericUpDown nK5;
    private System.Windows.Forms.NumericUpDown nK12;
    private System.Windows.Forms.NumericUpDown nK11;
    private System.Windows.Forms.NumericUpDown nK10;
    private System.Windows.Forms.NumericUpDown nK9;
    private System.Windows.Forms.NumericUpDown nK16;
    private System.Windows.Forms.NumericUpDown nK15;
    private System.Windows.Forms.NumericUpDown nK14;
    private System.Windows.Forms.NumericUpDown nK13;
    private System.Windows.Forms.Button bWrite;
    private System.Windows.Forms.Button bRead;
    private System.Windows.Forms.Button bCancel;
    private System.Windows.Forms.Label l2;
    private System.Windows.Forms.Label l3;
    private System.Windows.Forms.Label l4;
    private System.Windows.Forms.Label l5;
    private System.Windows.Forms.Label l6;
    private System.Windows.Forms.Label l7;
    private System.Windows.Forms.Label l8;
    private System.Windows.Forms.Label l9;
    private System.Windows.Forms.Label l10;
    private System.Windows.Forms.Label l11;
    private System.Windows.Forms.Label l12;
    private System.Windows.Forms.Label l13;
    private System.Windows.Forms.Label l14;
    private System.Windows.Forms.Label l15;
    private System.Windows.Forms.Label l16;
    private System.Windows.Forms.Label l24;
    private System.Windows.Forms.Label l23;
    private System.Windows.Forms.Label l22;
    private System.Windows.Forms.Label l21;
    private System.Windows.Forms.Label l20;
    private System.Windows.Forms.Label l19;
    private System.Windows.Forms.Label l18;
    private System.Windows.Forms.NumericUpDown nK24;
    private System.Windows.Forms.NumericUpDown nK23;
    private System.Windows.Forms.NumericUpDown nK22;
    private System.Windows.Forms.NumericUpDown nK21;
    private System.Windows.Forms.Label l17;
    private System.Windows.Forms.NumericUpDown nK20;
    private System.Windows.Forms.NumericUpDown nK19;
    private System.Windows.Forms.NumericUpDown nK18;
    private System.Windows.Forms.NumericUpDown nK17;
    private System.Windows.Forms.Label l30;
    private System.Windows.Forms.Label l29;
    private System.Windows.Forms.Label l28;
    private System.Windows.Forms.Label l27;
    private System.Windows.Forms.Label l26;
    private System.Windows.Forms.NumericUpDown nK30;
    private System.Windows.Forms.NumericUpDown nK29;
    private System.Windows.Forms.Label l25;
    private System.Windows.Forms.NumericUpDown nK28;
    private System.Windows.Forms.NumericUpDown nK27;
    private System.Windows.Forms.NumericUpDown nK26;
    private System.Windows.Forms.NumericUpDown nK25;
    private System.Windows.Forms.Button bImport;
    private System.Windows.Forms.Button bExport;
    /// <summary>
    /// Both dialogs get their filter and titles from Localize; dOpen feeds ImportCalibrations and
    /// dSave feeds ExportCalibrations.
    /// </summary>
    private System.Windows.Forms.OpenFileDialog dOpen;
    private System.Windows.Forms.SaveFileDialog dSave;
    #endregion
  }
}
