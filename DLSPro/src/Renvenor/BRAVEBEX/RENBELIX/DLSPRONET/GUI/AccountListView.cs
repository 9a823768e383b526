using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI
{
    /// <summary>
    /// A list of accounts, one row each, showing the named columns of an account list from
    /// ViewAccountManager and read again whenever the accounts change; each item's Tag is its
    /// AccountID.
    /// </summary>
    public class AccountListView : ListView
    {
        private Func<DataTable> accounts;
        private string[] columns;

        public AccountListView()
        {
            View = View.Details;
            FullRowSelect = true;
            HideSelection = false;
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Shows the accounts that the list function returns, the first named column as the
        /// item's text, until the list is disposed.
        /// </summary>
        public void ShowAccounts(Func<DataTable> list, params string[] columnNames)
        {
            if (accounts == null)
            {
                ViewAccountManager.GetInstance().AccountsChanged += AccountsChanged;
            }
            accounts = list;
            columns = columnNames;
            AccountsChanged(null, EventArgs.Empty);
        }

        private void AccountsChanged(object sender, EventArgs e)
        {
            BeginUpdate();
            Items.Clear();
            foreach (DataRow row in accounts().Rows)
            {
                ListViewItem item = new ListViewItem(Convert.ToString(row[columns[0]])) { Tag = Convert.ToInt32(row["AccountID"]) };
                for (int i = 1; i < columns.Length; i++)
                {
                    item.SubItems.Add(Convert.ToString(row[columns[i]]));
                }
                Items.Add(item);
            }
            EndUpdate();
        }

        /// <summary>
        /// Does the action for each ticked account when the list has check boxes, else for each
        /// selected one; an account whose action fails is logged and its error shown.
        /// </summary>
        public void ForPickedAccounts(Action<int> action)
        {
            List<ListViewItem> picked = new List<ListViewItem>();
            foreach (ListViewItem item in CheckBoxes ? (IEnumerable)CheckedItems : SelectedItems)
            {
                picked.Add(item);
            }
            foreach (ListViewItem item in picked)
            {
                try
                {
                    action((int)item.Tag);
                }
                catch (Exception ex)
                {
                    Log.Error("Account " + item.Text, ex);
                    RENBELIXMessageBox.Show(ex.Message, -1, DialogResult.OK);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            ViewAccountManager.GetInstance().AccountsChanged -= AccountsChanged;
            base.Dispose(disposing);
        }
    }
}
