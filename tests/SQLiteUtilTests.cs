/*
 * Runs the external SQLiteUtil.exe helper against a throwaway database in a new temp folder. It
 * makes a compressed, timestamped backup, then overwrites the database and restores it from that
 * backup, checking that the earlier contents come back.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace DLSPro.Tests
{
    public class SQLiteUtilTests
    {
        private static int Run(string arguments)
        {
            // The helper is looked up in a Database folder one level above the test output
            // directory, so it must be deployed there for the test to run.
            string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"..\Database\SQLiteUtil.exe"));
            using (Process process = Process.Start(new ProcessStartInfo(exe, arguments) { UseShellExecute = false }))
            {
                // Waiting for exit means the backup or restore has finished writing before the
                // exit code is read and the files are checked.
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        [Fact]
        public void BacksUpCompressedAndRestores()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string database = Path.Combine(folder, "dlspronet.db");
            Directory.CreateDirectory(Path.Combine(folder, "backup"));
            File.WriteAllText(database, "accounts");

            // The arguments CheckForBackup passes, plus the database to use.
            Assert.Equal(0, Run("\"/command:backup\"  \"/application:DLS\" -compress -timestamp \"/target:" + Path.Combine(folder, "backup") + "\" \"/database:" + database + "\""));
            // The pattern expects names built from the application name, the database file name
            // without extension and a timestamp; exactly one match is required.
            string[] backups = Directory.GetFiles(Path.Combine(folder, "backup"), "DLS_dlspronet_*.zip");
            Assert.Single(backups);

            // The database is changed so the restore has something to undo.
            File.WriteAllText(database, "changed");
            Assert.Equal(0, Run("\"/command:restore\" \"/source:" + backups[0] + "\" \"/database:" + database + "\""));
            Assert.Equal("accounts", File.ReadAllText(database));
            Directory.Delete(folder, true);
        }
    }
}
