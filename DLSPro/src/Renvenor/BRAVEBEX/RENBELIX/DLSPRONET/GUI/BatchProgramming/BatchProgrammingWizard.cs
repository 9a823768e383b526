/*
 * Lists the accounts in an AccountListView with check boxes. When OK is clicked, it hands each
 * ticked account id to ViewCommunicationsStatusManager to queue a job named Program. Each job is
 * queued inside ForPickedAccounts, so an account whose queueing fails is logged and shown while
 * the other accounts still go through.
 */
using System;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Translations;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using Renvenor.BRAVEBEX.ViewOptions.ViewCommunicationsStatus;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.BatchProgramming
{
    /// <summary>
    /// Bulk programming: the operator ticks accounts, and OK queues one programming job for each;
    /// the jobs then show in active communications.
    /// </summary>
    public class BatchProgrammingWizard : RENBELIXBaseForm
    {
        internal readonly AccountListView accounts = new AccountListView { CheckBoxes = true };
        internal readonly Button ok = new Button { AutoSize = true, DialogResult = DialogResult.OK };

        public BatchProgrammingWizard()
        {
            Text = LanguageController.GetTranslatedPhrase(Phrase.BulkProgramming);
            Button cancel = new Button { AutoSize = true, DialogResult = DialogResult.Cancel, Text = LanguageController.GetTranslatedPhrase(Phrase.Cancel) };
            ok.Text = LanguageController.GetTranslatedPhrase(Phrase.OK);
            // Right-to-left flow puts Cancel, which is added first, at the right edge, with OK to
            // its left.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(accounts);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            accounts.Columns.Add(LanguageController.GetTranslatedPhrase(Phrase.SelectAccount), 300);
            accounts.ShowAccounts(ViewAccountManager.GetInstance().GetAccountsList, "Name");
            // The button's DialogResult closes the dialog, but this handler runs in the same
            // click, before ShowDialog returns.
            ok.Click += delegate { accounts.ForPickedAccounts(accountID => ViewCommunicationsStatusManager.Instance.QueueCommunicationJob(accountID, "Program")); };
        }
    }
}
