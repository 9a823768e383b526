/*
 * Lists the accounts currently open, with who opened each, once Init has been called.
 * Double-clicking opens each picked account through accountController, which brings an account
 * already open to the front.
 */
using System;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI;
using Renvenor.BRAVEBEX.Translations;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace Renvenor.BRAVEBEX.RENBELIX.RENBELIXProNET.GUI.StartPageDashboard
{
    /// <summary>
    /// The accounts open now, with the operator who has each open; a double-click opens the
    /// account here.
    /// </summary>
    public class OpenAccountUserControl : UserControl
    {
        internal readonly AccountListView accounts = new AccountListView();

        public OpenAccountUserControl()
        {
            Controls.Add(accounts);
            accounts.DoubleClick += new EventHandler(accounts_DoubleClick);
        }

        public void Init(Language language)
        {
            accounts.Columns.Add(language.GetTranslatedPhrase(Phrase.AccountName), 200);
            accounts.Columns.Add(language.GetTranslatedPhrase(Phrase.OpenedBy), 120);
            // The two field names fill the columns added just above, in the same order.
            accounts.ShowAccounts(ViewAccountManager.GetInstance().GetOpenAccountsList, "Name", "OpenedBy");
        }

        internal void accounts_DoubleClick(object sender, EventArgs e)
        {
            // Any account that no longer exists makes OpenAccountForm throw
            // AccountDoesNotExistException.
            accounts.ForPickedAccounts(accountID => Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.accountController.OpenAccountForm(accountID, null, null));
        }
    }
}
