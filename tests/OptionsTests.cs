using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using Xunit;

namespace DLSPro.Tests
{
    /// <summary>
    /// Tools > Options, backup and restore, and the communications routing table, each on a
    /// fresh database.
    /// </summary>
    public class OptionsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public OptionsTests()
        {
            DLSProDatabase.DatabasePath = Path.Combine(folder, "dlspronet.db");
        }

        public void Dispose()
        {
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Clicks a control through its own Click handlers.
        /// </summary>
        private static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        private static string Lookup(string name)
        {
            string value; bool isEmpty;
            ViewAccountManager.GetInstance().RetrieveLookupData(name, out value, out isEmpty);
            return value;
        }

        private static OptionsForm ShowOptions()
        {
            OptionsForm form = new OptionsForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void OptionsFormSavesTheGeneralPageAndSwitchesPasswordExpiry()
        {
            using (OptionsForm form = ShowOptions())
            {
                Find<CheckBox>(form, "toolBarsCheckbox").Checked = true;
                Find<CheckBox>(form, "passwordsExpire").Checked = true;
                Click(form.AcceptButton as Button);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal(true, Preference.Get("toolbarVisible", typeof(bool), null));
            Assert.Equal("True", Lookup("PasswordsExpire"));
            Assert.Equal(1L, DLSProDatabase.Scalar("SELECT PasswordExpires FROM Operators WHERE UserName = 'admin'"));
        }

        [Fact]
        public void OptionsFormRefusesAnInvalidSyncCode()
        {
            using (OptionsForm form = ShowOptions())
            {
                Click(form.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<OptionsGroupLabel>()).First(l => l.Text == "Synchronisation"));
                Find<ComboBox>(form, "comboDACSyncOption").SelectedIndex = 1;
                TextBox code = Find<TextBox>(form, "txtDownloadingAccessCode");
                code.Text = "12G4";
                Click(form.AcceptButton as Button);
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.Null(Lookup("GlobalDAC1"));

                code.Text = "1A2b";
                Click(form.AcceptButton as Button);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal("1A2b", Lookup("GlobalDAC1"));
            Assert.Equal("1", Lookup("DACSyncOption"));
        }

        [Fact]
        public void ResetAllClearsThePreferencesAndReloadsThePage()
        {
            Preference.Set("toolbarVisible", true);
            using (OptionsForm form = ShowOptions())
            {
                CheckBox toolbar = Find<CheckBox>(form, "toolBarsCheckbox");
                Assert.True(toolbar.Checked);
                // Answers Yes in the reset prompt.
                Timer yes = new Timer { Interval = 200 };
                yes.Tick += delegate { yes.Stop(); Application.OpenForms.Cast<Form>().Last().DialogResult = DialogResult.Yes; };
                yes.Start();
                Click(Find<Button>(form, "resetPreferences"));
                Assert.False(toolbar.Checked);
            }
            Assert.Null(Preference.Get("toolbarVisible", typeof(bool), null));
        }
    }
}
