using System;
using System.Collections.Generic;
using Renvenor.BRAVEBEX.Options.Accounts;

namespace Renvenor.BRAVEBEX.ViewOptions.ViewAccounts
{
    /// <summary>
    /// A customer account: its name, group, contacts and panels.
    /// </summary>
    public class ViewAccount
    {
        public ViewAccount()
        {
            GroupID = ViewAccountGroupManager.RootGroupID;
            Contacts = new List<Contactor>();
            AccountDevices = new List<ViewAccountDevice>();
        }

        /// <summary>
        /// Given by ViewAccountManager.AddAccount.
        /// </summary>
        public int AccountID { get; internal set; }
        public string AccountName { get; set; }
        public int GroupID { get; set; }
        public List<Contactor> Contacts { get; private set; }
        public List<ViewAccountDevice> AccountDevices { get; private set; }
    }
}
