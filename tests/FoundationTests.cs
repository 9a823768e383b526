/*
 * Small tests for translations, the timed message box, copying the log file to a shared folder and
 * the installed-updates form. The translation tests write a language file into the languages
 * folder and set the static LanguageController.currentLanguage, and undo both in finally. The
 * log-copy test runs its call in a second application domain, whose config is a copy of this one
 * with the shared path filled in. The updates tests create an Updates folder under
 * Application.StartupPath and delete it afterwards, so the test without it finds no packages.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Translations;
using Xunit;
using Phrase = Renvenor.BRAVEBEX.Translations.GPL.Phrase;

namespace DLSPro.Tests
{
    public class TranslationsTests
    {
        /// <summary>
        /// Runs the test with a language of id 99 installed and current, that has two phrases.
        /// </summary>
        private static void WithTestLanguage(Action test)
        {
            string file = Path.Combine(LanguageManager.LanguagesFolder, "Test.lang");
            // The file is tab-separated lines: LanguageID and LanguageName first, then one phrase
            // name and its text per line. Only Login and WelcomeFormat are given.
            File.WriteAllText(file, "LanguageID\t99\nLanguageName\tTest\nLogin\tAnmelden\nWelcomeFormat\tWillkommen bei {0}\n");
            try
            {
                // Language(99) picks the installed language whose LanguageID is 99, the one just
                // written.
                LanguageController.currentLanguage = new Language(99);
                test();
            }
            finally
            {
                // Setting null gives English text again, which EveryPhraseHasEnglishText relies
                // on.
                LanguageController.currentLanguage = null;
                File.Delete(file);
            }
        }

        [Fact]
        public void PhraseComesInTheCurrentLanguageWithItsArguments()
        {
            WithTestLanguage(() =>
            {
                Assert.Equal("Anmelden", LanguageController.GetTranslatedPhrase(Phrase.Login));
                // The arguments are formatted into the phrase's {0} placeholder.
                Assert.Equal("Willkommen bei DLS Pro", LanguageController.GetTranslatedPhrase(Phrase.WelcomeFormat, "DLS Pro"));
            });
        }

        [Fact]
        public void PhraseMissingFromTheLanguageGivesItsNumber()
        {
            // Hide has no line in the test language, so its enum number comes back as text.
            WithTestLanguage(() => Assert.Equal(((int)Phrase.Hide).ToString(), LanguageController.GetTranslatedPhrase(Phrase.Hide)));
        }

        [Fact]
        public void EveryPhraseHasEnglishText()
        {
            int number;
            // A phrase whose English text parses as a number would be one that has no English
            // text, since a missing phrase yields its number.
            Assert.DoesNotContain(Enum.GetValues(typeof(Phrase)).Cast<Phrase>(), p => int.TryParse(GPL.GetPhrase(p), out number));
            Assert.Equal("Welcome to DLS Pro", LanguageController.GetTranslatedPhrase(Phrase.WelcomeFormat, "DLS Pro"));
        }
    }

    public class MessageBoxTests
    {
        [Fact]
        public void TimeoutReturnsTheDefaultResult()
        {
            // Nothing is clicked, so after 300 ms the box returns the default passed in, No.
            Assert.Equal(DialogResult.No, RENBELIXMessageBox.Show("Continue?", MessageBoxButtons.YesNo, 300, DialogResult.No));
        }
    }

    public class LogFileCopyTests
    {
        /// <summary>
        /// Runs in a second application domain whose config names the shared folder, since Mono
        /// reads the settings once.
        /// </summary>
        [Fact]
        public void CopyToServerTakesTheLogFilesAlone()
        {
            string share = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string config = share + ".config";
            // Replace only matches when the config holds the key with an empty value. Otherwise
            // the copy is unchanged and no share path is set.
            File.WriteAllText(config, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)
                .Replace("key=\"ServerClientLogFileSharedPath\" value=\"\"", "key=\"ServerClientLogFileSharedPath\" value=\"" + share + "\""));
            AppDomain domain = AppDomain.CreateDomain("LogFileCopy", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                // Appending an empty string creates the log file if needed without changing its
                // contents.
                File.AppendAllText(Log.LogFile, "");
                // DoCallBack runs the lambda inside the second domain, so CopyLogFileToServer
                // reads that domain's config. The lambda captures no local variables.
                domain.DoCallBack(() => GUIHelpers.CopyLogFileToServer(true));
                // Only the log file lands there, in a subfolder named after this machine.
                Assert.Equal(new[] { Path.GetFileName(Log.LogFile) }, Directory.GetFiles(Path.Combine(share, Environment.MachineName)).Select(Path.GetFileName));
            }
            finally
            {
                // The domain is unloaded before its config file is deleted.
                AppDomain.Unload(domain);
                File.Delete(config);
                if (Directory.Exists(share))
                {
                    Directory.Delete(share, true);
                }
            }
        }
    }

    public class InstalledUpdatesFormTests
    {
        /// <summary>
        /// Each call opens a new form, reads the named column of its single grid as strings, and
        /// disposes the form.
        /// </summary>
        private static string[] ShowGridColumn(string column)
        {
            using (InstalledUpdatesForm form = new InstalledUpdatesForm())
            {
                form.Show();
                DataGridView grid = form.Controls.OfType<DataGridView>().Single();
                return grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[column].Value.ToString()).ToArray();
            }
        }

        [Fact]
        public void ListsTheInstalledPackagesOfTheUpdatesFolder()
        {
            string updates = Path.Combine(Application.StartupPath, "Updates");
            Directory.CreateDirectory(updates);
            try
            {
                File.WriteAllText(Path.Combine(updates, "Pack1.xml"), "<DLSPROPACKAGE Name=\"Pack1\" Version=\"1.2\" description=\"Driver pack one\"/>");
                // Pack1.xml has a matching .log, so it counts as installed. Pack2 has no .log and
                // is not listed.
                File.WriteAllText(Path.Combine(updates, "Pack1.xml.log"), "installed");
                File.WriteAllText(Path.Combine(updates, "Pack2.xml"), "<DLSPROPACKAGE Name=\"Pack2\" Version=\"2.0\" description=\"Not installed\"/>");
                File.WriteAllText(Path.Combine(updates, "filelist.xml"), "<DLSPROPACKAGE Name=\"filelist\"/>");
                // filelist.xml has a .log but is still left out of the grid.
                File.WriteAllText(Path.Combine(updates, "filelist.xml.log"), "");
                Assert.Equal(new[] { "Driver pack one" }, ShowGridColumn("description"));
                Assert.Equal(new[] { "1.2" }, ShowGridColumn("version"));
            }
            finally
            {
                Directory.Delete(updates, true);
            }
        }

        [Fact]
        public void ShowsANothingFoundRowWithoutUpdates()
        {
            // With no Updates folder, the grid shows a single row holding the
            // NoValidDataDownLoadFound phrase.
            Assert.Equal(new[] { GPL.GetPhrase(Phrase.NoValidDataDownLoadFound) }, ShowGridColumn("description"));
        }
    }
}
