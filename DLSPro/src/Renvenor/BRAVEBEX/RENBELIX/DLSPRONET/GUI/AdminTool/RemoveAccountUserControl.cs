/*
 * Shows the accounts from ViewAccountManager's deleted list in an AccountListView, and lets the
 * operator restore or purge the selected ones. The constructor builds the layout and wires the
 * buttons, but nothing is listed until Init sets the captions, the enabled states and the list
 * function. Each button passes the id of every selected account to the manager, one call per
 * account.
 */
using System;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Translations;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.AdminTool
{
    /// <summary>
    /// The recycle bin: the deleted accounts, which can be restored or purged for good.
    /// </summary>
    public class RemoveAccountUserControl : UserControl
    {
        internal readonly AccountListView accounts = new AccountListView();
        internal readonly Button restore = new Button { AutoSize = true };
        internal readonly Button purge = new Button { AutoSize = true };

        public RemoveAccountUserControl()
        {
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { restore, purge });
            Controls.Add(accounts);
            Controls.Add(buttons);
            // The list has no check boxes, so ForPickedAccounts uses the selected rows. An account
            // that fails is logged and shown, and the other accounts still run.
            restore.Click += delegate { accounts.ForPickedAccounts(ViewAccountManager.GetInstance().RestoreAccount); };
            purge.Click += delegate { accounts.ForPickedAccounts(ViewAccountManager.GetInstance().PurgeAccount); };
        }

        /// <summary>
        /// Lists the deleted accounts; readOnly leaves Restore off, and Purge is on only with
        /// allowPurge.
        /// </summary>
        public void Init(Language language, bool readOnly, bool allowPurge)
        {
            accounts.Columns.Add(language.GetTranslatedPhrase(Phrase.AccountName), 250);
            restore.Text = language.GetTranslatedPhrase(Phrase.RestoreAccounts);
            purge.Text = language.GetTranslatedPhrase(Phrase.PurgeAccounts);
            restore.Enabled = !readOnly;
            purge.Enabled = allowPurge;
            accounts.ShowAccounts(ViewAccountManager.GetInstance().GetDeletedAccountsList, "Name");
        }
    }
}
