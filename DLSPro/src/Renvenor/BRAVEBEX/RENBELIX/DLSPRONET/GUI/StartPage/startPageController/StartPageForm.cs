/*
 * Builds the start page from two group boxes, an Accounts panel of task links and a Recent
 * accounts panel of links to the operator's recent accounts. The form subscribes to
 * accountController.accountOpened when built, so every account opened from anywhere rebuilds the
 * recent list, and it unsubscribes when closed. The order of Panels is the order
 * StartPageController.ShowPluginManager lists and ticks them in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Options.Accounts;
using Renvenor.BRAVEBEX.Translations;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.StartPage.startPageController
{
    /// <summary>
    /// The start page tab: links to the main account tasks, and the operator's recent accounts.
    /// </summary>
    public class StartPageForm : RENBELIXBaseForm
    {
        /// <summary>
        /// Kept as a field so ShowRecentAccounts can clear and refill the same panel each time.
        /// </summary>
        private readonly FlowLayoutPanel recent = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, Dock = DockStyle.Fill };

        public StartPageForm()
        {
            FlowLayoutPanel page = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(10) };
            FlowLayoutPanel tasks = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, Dock = DockStyle.Fill };
            tasks.Controls.Add(Link(LanguageController.GetTranslatedPhrase(Phrase.NewAccountMenu), delegate
            {
                using (CreateNewAccountBasicForm form = new CreateNewAccountBasicForm())
                {
                    form.ShowDialog();
                }
            }));
            // The same translated name is passed on, and StartWizard matches it against this
            // phrase to pick the account group maintenance wizard.
            string groups = LanguageController.GetTranslatedPhrase(Phrase.AccountGroupMaintenance);
            tasks.Controls.Add(Link(groups, delegate { WizardController.WizardController.StartWizard(groups); }));
            // Panels must stay in this order, because the plug-in manager applies its ticks to
            // Panels by index.
            Panels = new List<GroupBox> { Panel(Phrase.Accounts, tasks), Panel(Phrase.RecentAccounts, recent) };
            page.Controls.AddRange(Panels.ToArray());
            Controls.Add(page);
            // The event is static and keeps this form reachable until OnFormClosed removes the
            // handler.
            accountController.accountOpened += accountController_accountOpened;
            ShowRecentAccounts();
        }

        /// <summary>
        /// The panels of the page, in their order.
        /// </summary>
        internal List<GroupBox> Panels { get; private set; }

        private static GroupBox Panel(Phrase title, Control content)
        {
            GroupBox box = new GroupBox { Text = LanguageController.GetTranslatedPhrase(title), Width = 300, Height = 280 };
            box.Controls.Add(content);
            return box;
        }

        private static LinkLabel Link(string text, EventHandler click)
        {
            LinkLabel link = new LinkLabel { Text = text, AutoSize = true };
            link.Click += click;
            return link;
        }

        private void accountController_accountOpened(int accountId)
        {
            ShowRecentAccounts();
        }

        /// <summary>
        /// One link per recent account; a click opens it.
        /// </summary>
        private void ShowRecentAccounts()
        {
            recent.Controls.Clear();
            // The recent accounts are refreshed before they are read.
            global::accountController.RecentFilesManager.GetInstance().UpdateRecentFiles();
            foreach (int id in global::accountController.RecentFilesManager.GetInstance().RecentAccounts)
            {
                // Each link's delegate keeps its own copy of the id it opens.
                int accountId = id;
                recent.Controls.Add(Link(ViewAccountManager.GetInstance().GetAccount(accountId).AccountName, delegate
                {
                    try
                    {
                        // Opening raises accountOpened, whose handler calls ShowRecentAccounts, so
                        // the panel is rebuilt, including the link just clicked.
                        accountController.OpenAccountForm(accountId, null, null);
                    }
                    catch (AccountDoesNotExistException)
                    {
                        RENBELIXMessageBox.Show(LanguageController.currentLanguage, Phrase.AccountDoesNotExist, -1, DialogResult.OK);
                        // Rebuilds the links from the recent accounts list as it now stands.
                        ShowRecentAccounts();
                    }
                }));
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Without this, the static event would keep calling a closed form; GetStartPageAsForm
            // makes a new form once this one is disposed.
            accountController.accountOpened -= accountController_accountOpened;
            base.OnFormClosed(e);
        }
    }
}
