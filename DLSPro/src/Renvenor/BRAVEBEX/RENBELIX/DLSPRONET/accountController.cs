using System.Linq;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.ViewOptions;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET
{
    /// <summary>
    /// Opens accounts as Account tabs in the main window's tab host; an account already open is
    /// brought to the front rather than opened twice. Each one opened goes to the top of the
    /// operator's recent accounts.
    /// </summary>
    public static class accountController
    {
        public delegate void AccountOpened(int accountId);

        /// <summary>
        /// Raised after an account is opened or brought to the front.
        /// </summary>
        public static event AccountOpened accountOpened;

        private static RENBELIXTabbedMDIHost mdiHost;

        /// <summary>
        /// The tab host that account forms open in.
        /// </summary>
        public static void CreateMDIController(RENBELIXTabbedMDIHost host)
        {
            mdiHost = host;
        }

        /// <summary>
        /// Opens the account, showing the panel and option given (either may be null); throws
        /// AccountDoesNotExistException when there is no such account.
        /// </summary>
        public static void OpenAccountForm(int accountId, ViewAccountDevice device, ViewOption option)
        {
            Open(ViewAccountManager.GetInstance().GetAccount(accountId), device, option);
        }

        public static void OpenAccountForm(string accountName, ViewAccountDevice device, ViewOption option)
        {
            Open(ViewAccountManager.GetInstance().GetAccount(accountName), device, option);
        }

        /// <summary>
        /// Opens the temporary account made for a PC-Link panel that was just plugged in.
        /// </summary>
        public static void OpenAccountForAutoDetect(string accountName, int accountId)
        {
            Log.Info("Opening the auto detect account " + accountName);
            OpenAccountForm(accountId, null, null);
        }

        private static void Open(ViewAccount account, ViewAccountDevice device, ViewOption option)
        {
            Account form = mdiHost.Forms.OfType<Account>().FirstOrDefault(f => f.ViewAccount.AccountID == account.AccountID) ?? new Account(account);
            mdiHost.ActivateMdiChild(form, true);
            form.ShowOption(device, option);
            global::accountController.RecentFilesManager.GetInstance().AddOpenedAccount(account.AccountID);
            AccountOpened handler = accountOpened;
            if (handler != null)
            {
                handler(account.AccountID);
            }
        }
    }
}
