/*
 * Lists the update packages the updater has installed, in a read-only grid on a modal dialog. On
 * load, the form scans the Updates folder under the startup path. It turns each package XML that
 * has a matching .log file into one table row, then sizes the dialog to fit the content. Column
 * names created in GetInstalledUpdates are later looked up by index and by name in the load
 * handler, so the two must stay in step.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.IO;
using System.Xml.XPath;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Translations;
using static Renvenor.BRAVEBEX.Translations.GPL;
using Renvenor.BRAVEBEX.Common;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
  // This form shows all updates which have been installed by the updater.
  // It uses the update package information of each installed update file,
  // i.e. "Updates\*.xml" together with its "Updates\*.xml.log".

  public class InstalledUpdatesForm : RENBELIXBaseForm
  {
    /// <summary>
    /// Set during Load to the shared application-data install log path; it is static, so every
    /// instance overwrites the same value.
    /// </summary>
    public static string LogFilePath;

    private System.ComponentModel.IContainer components;
    private Label label1;
    private Button ok;
    private DataGridView dataGridView1;

    private void ok_Click(object sender, EventArgs e)
    {
      Close();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      // Width and height are clamped to at least 1 because LinearGradientBrush throws for an empty
      // rectangle, for example while the form is minimised.
      var backgroundRect =
          new Rectangle(0,
              0,
              Math.Max(Width, 1),
              Math.Max(Height, 1));

      // An angle of 90 degrees gives a vertical gradient, running from gray at the top to
      // WhiteSmoke at the bottom.
      using (LinearGradientBrush brush =
          new LinearGradientBrush(backgroundRect, Color.Gray,
                                  Color.WhiteSmoke,
                                  90f, true))
        e.Graphics.FillRectangle(brush, backgroundRect);
    }


    public InstalledUpdatesForm()
    {
      // Logging happens before InitializeComponent, so it must not touch any controls.
      UpdateLog("start");
      InitializeComponent();
    }

    private void InstalledUpdatesForm_Load(object sender, EventArgs e)
    {
      ThemeManager.UpdateControlsTheme(label1, ThemeManager.BasicThemeElements.LanguageStrings, false);
      ThemeManager.UpdateControlsTheme(ok, ThemeManager.BasicThemeElements.LanguageStrings, false);
      ThemeManager.UpdateControlsTheme(dataGridView1, ThemeManager.BasicThemeElements.FormBgColor, true);

      // prepare the datatable
      DataTable dt = new DataTable();
      // Fills the columns in the order description, date, version, file; the Columns[0..3] indexes
      // below rely on that order.
      GetInstalledUpdates(dt);
      LogFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\RENBELIX\DLS\LogFiles\Install.log";

      // no updates found -> fill with dummy values
      if (dt.Rows.Count == 0)
      {
        UpdateLog("no updates found");
        var row = dt.NewRow();
        // Index 0 is the description column, so the message appears there and the other cells stay
        // empty.
        row[0] = LanguageController.GetTranslatedPhrase(Phrase.NoValidDataDownLoadFound);
        dt.Rows.Add(row);
      }

      dataGridView1.DataSource = new DataView(dt);
      dataGridView1.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
      dataGridView1.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
      dataGridView1.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
      dataGridView1.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;



      dataGridView1.DataSource = dt;

      // increment width
      int widthIncrement = dataGridView1.Columns[0].GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true) +
                            dataGridView1.Columns[1].GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true) -
                            dataGridView1.Width;
      if (widthIncrement > 0)
      {
        Width += widthIncrement + 20;
      }

      // At most ten rows are counted; for example, three rows of 22 px add 66 px to the height.
      int incrementHeight = Math.Min(10, dataGridView1.Rows.Count) *
                            dataGridView1.Rows[0].Height;

      if (incrementHeight > 0)
      {
        Height += incrementHeight;
      }

      // translate phrases
      Text = LanguageController.GetTranslatedPhrase(Phrase.Updates);
      label1.Text = LanguageController.GetTranslatedPhrase(Phrase.InstalledUpdates);
      ok.Text = LanguageController.GetTranslatedPhrase(Phrase.OKButton); // OK
      dataGridView1.Columns["description"].HeaderText =
          LanguageController.GetTranslatedPhrase(Phrase.Description); // Description
      dataGridView1.Columns["date"].HeaderText = LanguageController.GetTranslatedPhrase(Phrase.AvailableSince); // Available since
      dataGridView1.Columns["version"].HeaderText = LanguageController.GetTranslatedPhrase(Phrase.Version); // Version
      dataGridView1.Columns["file"].HeaderText = LanguageController.GetTranslatedPhrase(Phrase.File); // File
      dataGridView1.ReadOnly = true;
      dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
    }

    private void GetInstalledUpdates(DataTable dt)
    {
      // find all installed updates
      dt.Columns.Add("description");
      dt.Columns.Add("date");
      dt.Columns.Add("version");
      dt.Columns.Add("file");

      string startupPath = Path.GetFullPath(Application.StartupPath);
      // Updates live in the Updates folder of the startup folder, where the updater installs them.
      var updatesFolder = Path.Combine(startupPath, @"Updates");

      if (Directory.Exists(updatesFolder))
      {
        var files = Directory.GetFiles(updatesFolder, "*.xml");

        foreach (string s in files)
        {
          // Only packages with a sibling .log file count as installed; that file's last write time
          // becomes the displayed date.
          if (File.Exists(s + ".log"))
          {
            var fi = new FileInfo(s);
            var upperCaseFileName = fi.Name.ToUpper();

            //Don't display Filelist update
            var nameWithoutExtension = upperCaseFileName.Replace(".XML", "");
            if (!(nameWithoutExtension.Equals("FILELIST", StringComparison.OrdinalIgnoreCase)))
            {
              ParseUpdatePackageInfo(s, dt, File.GetLastWriteTime(s + ".log"));
            }
          }
        }
      }
    }

    /// <summary>
    /// Reads the Version, description and Name attributes of the root DLSPROPACKAGE element; these
    /// names are case-sensitive and a missing attribute yields an empty string. The row is added
    /// only after every field is set, so a parse failure is logged and that package is left out
    /// instead of producing a partial row.
    /// </summary>
    private static void ParseUpdatePackageInfo(string xmlUpdateFilename, DataTable dataTable, DateTime lastWriteTime)
    {
      try
      {
        DataRow newRow = dataTable.NewRow();

        XPathDocument xpathDoc = new XPathDocument(xmlUpdateFilename);
        XPathNavigator xpathNavigator = xpathDoc.CreateNavigator();
        XPathExpression xpathExpr = xpathNavigator.Compile("/DLSPROPACKAGE");
        XPathNodeIterator xpathIterator = xpathNavigator.Select(xpathExpr);
        xpathIterator.MoveNext();

        XPathNavigator navCurrent = xpathIterator.Current.Clone();
        newRow["version"] = navCurrent.GetAttribute("Version", "");
        newRow["description"] = navCurrent.GetAttribute("description", "");
        newRow["file"] = navCurrent.GetAttribute("Name", "");
        newRow["date"] = lastWriteTime.ToShortDateString();

        dataTable.Rows.Add(newRow);
      }
      catch (Exception ex)
      {
        Log.Error("ParseUpdatePackageInfo (ex) " + ex);
      }
    }

    /// <summary>
    /// A failure in logging is passed to GUIHelpers, so callers never see a logging exception.
    /// </summary>
    private static void UpdateLog(string log)
    {
      try
      {
        Log.Info("InstalledUpdatesForm -  " + log + "\r\n");
      }
      catch (Exception ex)
      {
        GUIHelpers.LogException(ex, "updates logging");
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The grid is anchored on all four sides and the OK button to the bottom right, so the
    /// resizing done in Load stretches the grid and keeps the button in its corner.
    /// </summary>
    private void InitializeComponent()
    {
      DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
      DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
      DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
      this.label1 = new Label();
      this.ok = new Button();
      this.dataGridView1 = new DataGridView();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.BackColor = Color.Transparent;
      this.label1.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      this.label1.Location = new Point(12, 9);
      this.label1.Name = "label1";
      this.label1.Size = new Size(241, 16);
      this.label1.TabIndex = 0;
      this.label1.Text = "The following updates are available:";
      // 
      // ok
      // 
      this.ok.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
      this.ok.Location = new Point(567, 295);
      this.ok.Name = "ok";
      this.ok.Size = new Size(75, 26);
      this.ok.TabIndex = 3;
      this.ok.Text = "OK";
      this.ok.UseVisualStyleBackColor = true;
      this.ok.Click += new EventHandler(this.ok_Click);
      // 
      // dataGridView1
      // 
      this.dataGridView1.AllowUserToAddRows = false;
      this.dataGridView1.AllowUserToDeleteRows = false;
      this.dataGridView1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                  | AnchorStyles.Left)
                  | AnchorStyles.Right)));
      this.dataGridView1.BackgroundColor = Color.White;
      columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
      columnHeaderStyle.BackColor = SystemColors.Control;
      columnHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      columnHeaderStyle.ForeColor = SystemColors.WindowText;
      columnHeaderStyle.SelectionBackColor = SystemColors.Control;
      columnHeaderStyle.SelectionForeColor = SystemColors.WindowText;
      columnHeaderStyle.WrapMode = DataGridViewTriState.True;
      this.dataGridView1.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
      this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
      cellStyle.BackColor = SystemColors.Window;
      cellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      cellStyle.ForeColor = SystemColors.ControlText;
      cellStyle.SelectionBackColor = SystemColors.Window;
      cellStyle.SelectionForeColor = SystemColors.ControlText;
      cellStyle.WrapMode = DataGridViewTriState.False;
      this.dataGridView1.DefaultCellStyle = cellStyle;
      this.dataGridView1.Location = new Point(36, 28);
      this.dataGridView1.Name = "dataGridView1";
      rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
      rowHeaderStyle.BackColor = SystemColors.Control;
      rowHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      rowHeaderStyle.ForeColor = SystemColors.WindowText;
      rowHeaderStyle.SelectionBackColor = SystemColors.Control;
      rowHeaderStyle.SelectionForeColor = SystemColors.WindowText;
      rowHeaderStyle.WrapMode = DataGridViewTriState.True;
      this.dataGridView1.RowHeadersDefaultCellStyle = rowHeaderStyle;
      this.dataGridView1.RowHeadersVisible = false;
      this.dataGridView1.Size = new Size(615, 261);
      this.dataGridView1.TabIndex = 1;
      // 
      // InstalledUpdatesForm
      // 
      this.AcceptButton = this.ok;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.None;
      this.ClientSize = new Size(654, 327);
      this.Controls.Add(this.dataGridView1);
      this.Controls.Add(this.ok);
      this.Controls.Add(this.label1);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "InstalledUpdatesForm";
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "Form1";
      this.Load += new EventHandler(this.InstalledUpdatesForm_Load);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
