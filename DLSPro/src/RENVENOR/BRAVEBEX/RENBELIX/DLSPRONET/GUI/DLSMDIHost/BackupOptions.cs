/*
 * Backs up and restores the database by running SQLiteUtil.exe, and edits the four automatic
 * backup preferences. The constructor loads those preferences into the controls. The Backup now
 * and Restore buttons build the tool's command lines. RunSQLiteUtil reduces a run to null or an
 * error text, which Report shows. OK writes all four preferences before closing; Cancel and the
 * window's close box write nothing, though a backup or restore done meanwhile stays done.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;
using Renvenor.BRAVEBEX.Translations;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    /// <summary>
    /// Tools > Backup/restore database: backs the database up now into the backup folder, restores
    /// it from a backup file, both through SQLiteUtil.exe, and keeps the automatic backup settings
    /// that the main window's CheckForBackup reads (machine-wide preferences, saved on OK).
    /// </summary>
    public class BackupOptions : RENBELIXBaseForm
    {
        private readonly CheckBox enabled = new CheckBox { AutoSize = true };
        /// <summary>
        /// The range is 1 to 365 days; the constructor clamps the stored value into it, because a
        /// NumericUpDown throws when Value is set outside Minimum..Maximum.
        /// </summary>
        private readonly NumericUpDown interval = new NumericUpDown { Minimum = 1, Maximum = 365, Value = 30, Width = 60 };
        private readonly TextBox folder = new TextBox { Width = 330 };
        /// <summary>
        /// Stored as the int 1 or 0, not as a bool like the enabled box.
        /// </summary>
        private readonly CheckBox continual = new CheckBox { AutoSize = true };

        public BackupOptions()
        {
            Text = LanguageController.GetTranslatedPhrase(Phrase.BackupDb);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            Button backupNow = NewButton(Phrase.BackupNow, backupNow_Click);
            Button restore = NewButton(Phrase.RestoreBackup, restore_Click);
            Button browse = NewButton(Phrase.Browse, browse_Click);
            Button ok = NewButton(Phrase.OK, ok_Click);
            // Cancel has no handler: its DialogResult alone closes the modal dialog without saving
            // anything.
            Button cancel = NewButton(Phrase.Cancel, null);
            cancel.DialogResult = DialogResult.Cancel;
            AcceptButton = ok;
            CancelButton = cancel;
            enabled.Text = LanguageController.GetTranslatedPhrase(Phrase.AutomaticBackup);
            continual.Text = LanguageController.GetTranslatedPhrase(Phrase.BackupKeepEvery);

            // Controls fill the three columns left to right, row by row, so a control spanning 3
            // columns takes a whole row: label, folder and browse make row one, and enabled alone
            // makes row two.
            TableLayoutPanel layout = new TableLayoutPanel { ColumnCount = 3, AutoSize = true, Padding = new Padding(10) };
            layout.Controls.Add(new Label { Text = LanguageController.GetTranslatedPhrase(Phrase.BackupFolder), AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(folder);
            layout.Controls.Add(browse);
            layout.Controls.Add(enabled);
            layout.SetColumnSpan(enabled, 3);
            layout.Controls.Add(new Label { Text = LanguageController.GetTranslatedPhrase(Phrase.BackupIntervalDays), AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(interval);
            layout.SetColumnSpan(interval, 2);
            layout.Controls.Add(continual);
            layout.SetColumnSpan(continual, 3);
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true, Anchor = AnchorStyles.Right };
            buttons.Controls.AddRange(new Control[] { backupNow, restore, ok, cancel });
            layout.Controls.Add(buttons);
            layout.SetColumnSpan(buttons, 3);
            Controls.Add(layout);

            // A null default means the preference was never saved, which leaves automatic backup
            // off.
            object value = Preference.Get("AutobackupEnabled", typeof(bool), null);
            enabled.Checked = value != null && (bool)value;
            value = Preference.Get("AutobackupInterval", typeof(int), null);
            // For example, a stored 500 becomes 365 and a stored 0 becomes 1; with nothing stored
            // the form shows 30.
            interval.Value = value == null ? 30 : Math.Max(1, Math.Min(365, (int)value));
            // With no folder chosen, the automatic backup's own default: "backup" beside the database.
            folder.Text = Preference.Get("AutobackupPath", typeof(string), null) as string ??
                Path.Combine(Path.GetDirectoryName(Path.GetFullPath(DLSProDatabase.DatabasePath)), "backup");
            value = Preference.Get("AutobackupContinual", typeof(int), null);
            // Only exactly 1 ticks the box; any other stored number leaves it clear.
            continual.Checked = value != null && (int)value == 1;
        }

        private static Button NewButton(Phrase text, EventHandler click)
        {
            Button button = new Button { Text = LanguageController.GetTranslatedPhrase(text), AutoSize = true };
            // Cancel passes null, so it gets no Click handler.
            if (click != null)
            {
                button.Click += click;
            }
            return button;
        }

        /// <summary>
        /// Runs bin/Database/SQLiteUtil.exe on the program's database and waits for it; returns
        /// null when it succeeded, else what it reported.
        /// </summary>
        private static string RunSQLiteUtil(string arguments)
        {
            // The tool sits in a Database folder beside the program's own folder. The database
            // path is made absolute and quoted, so a relative path or spaces reach the tool
            // intact.
            ProcessStartInfo start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "Database", "SQLiteUtil.exe"),
                arguments + " \"/database:" + Path.GetFullPath(DLSProDatabase.DatabasePath) + "\"")
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardError = true
            };
            try
            {
                using (Process process = Process.Start(start))
                {
                    // Standard error is read to the end before WaitForExit, so a full pipe buffer
                    // cannot leave both processes waiting.
                    string error = process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    // A nonzero exit returns the error text even when it is empty; an empty string
                    // is not null, so Report still treats it as a failure.
                    return process.ExitCode == 0 ? null : error;
                }
            }
            catch (Exception ex)
            {
                GUIHelpers.LogException(ex, "Running SQLiteUtil.exe " + arguments);
                // A tool that cannot be started, for example because the file is absent, is
                // reported like a failed run.
                return ex.Message;
            }
        }

        /// <summary>
        /// Tells the operator how the backup or restore went.
        /// </summary>
        private void Report(string error, Phrase done, string file)
        {
            if (error != null)
            {
                // Only failures are logged; success just shows the message.
                Log.Error("SQLite database backup/restore failed: " + error);
            }
            // The success phrase gets the file argument, which for a backup is the folder; the
            // failure phrase gets the error text.
            RENBELIXMessageBox.Show(error == null ? LanguageController.GetTranslatedPhrase(done, file) : LanguageController.GetTranslatedPhrase(Phrase.BackupRestoreFailed, error),
                Text, MessageBoxButtons.OK, -1, DialogResult.OK);
        }

        /// <summary>
        /// Backs the database up, compressed and time-stamped, into the backup folder.
        /// </summary>
        private void backupNow_Click(object sender, EventArgs e)
        {
            string error;
            try
            {
                // CreateDirectory throws on an empty or invalid folder; the catch below turns that
                // into the reported error.
                Directory.CreateDirectory(folder.Text);
                // The target folder is quoted because it may contain spaces.
                error = RunSQLiteUtil("\"/command:backup\" -compress -timestamp \"/target:" + folder.Text + "\"");
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            // Report runs either way, so the operator always sees an outcome.
            Report(error, Phrase.BackupDone, folder.Text);
        }

        private void restore_Click(object sender, EventArgs e)
        {
            // Lists compressed (.zip) and plain (.db) backups, starting in the folder typed on the
            // form.
            using (OpenFileDialog dialog = new OpenFileDialog { InitialDirectory = folder.Text, Filter = "*.zip;*.db|*.zip;*.db" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    Restore(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// After the operator confirms, puts the backup file in place of the database.
        /// </summary>
        internal void Restore(string file)
        {
            // The confirmation defaults to No; only an explicit Yes runs the restore.
            if (RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.RestoreQuestion, file), Text, MessageBoxButtons.YesNo, -1, DialogResult.No) == DialogResult.Yes)
            {
                Report(RunSQLiteUtil("\"/command:restore\" \"/source:" + file + "\""), Phrase.RestoreDone, file);
            }
        }

        private void browse_Click(object sender, EventArgs e)
        {
            // The browser starts at the folder currently typed.
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = folder.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    folder.Text = dialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Saves the automatic backup settings; the folder is created when backups are on, as the
        /// automatic backup needs it to exist.
        /// </summary>
        private void ok_Click(object sender, EventArgs e)
        {
            // All four preferences are saved before the folder is created, so they persist even
            // when creating it fails.
            Preference.Set("AutobackupEnabled", enabled.Checked);
            Preference.Set("AutobackupInterval", (int)interval.Value);
            Preference.Set("AutobackupPath", folder.Text);
            Preference.Set("AutobackupContinual", continual.Checked ? 1 : 0);
            try
            {
                // The folder is created only while automatic backup is on.
                if (enabled.Checked)
                {
                    Directory.CreateDirectory(folder.Text);
                }
            }
            catch (Exception ex)
            {
                // The automatic backup then reports that no backup folder is configured.
                GUIHelpers.LogException(ex, "Creating the backup folder " + folder.Text);
            }
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
