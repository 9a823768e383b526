using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET;
using Renvenor.BRAVEBEX.Translations;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace Renvenor.BRAVEBEX.Common.GUI
{
    /// <summary>
    /// The main window's tab host: each child form sits on its own tab, with its icon and title.
    /// A tab goes when its form closes; its context menu closes it, and on an account's tab also
    /// deletes the account.
    /// </summary>
    public class RENBELIXTabbedMDIHost : UserControl
    {
        private static RENBELIXTabbedMDIHost instance;
        private readonly TabControl tabControl = new TabControl();

        private RENBELIXTabbedMDIHost()
        {
            tabControl.Dock = DockStyle.Fill;
            tabControl.ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
            tabControl.ContextMenuStrip = new ContextMenuStrip();
            ToolStripItem close = tabControl.ContextMenuStrip.Items.Add("", null, delegate { CloseSelected(); });
            ToolStripItem delete = tabControl.ContextMenuStrip.Items.Add("", null, delegate { DeleteSelectedAccount(); });
            // Captioned on opening: the host is made before the operator's language is loaded.
            tabControl.ContextMenuStrip.Opening += delegate
            {
                close.Text = LanguageController.GetTranslatedPhrase(Phrase.CloseTab);
                delete.Text = LanguageController.GetTranslatedPhrase(Phrase.DeleteAccount);
                delete.Visible = SelectedAccount != null;
            };
            tabControl.MouseDown += (sender, e) => SelectTabAt(e.Location);
            Controls.Add(tabControl);
        }

        public static RENBELIXTabbedMDIHost GetInstance()
        {
            if (instance == null || instance.IsDisposed)
            {
                instance = new RENBELIXTabbedMDIHost();
            }
            return instance;
        }

        public TabControl TabControl
        {
            get { return tabControl; }
        }

        /// <summary>
        /// The forms on the tabs, in tab order.
        /// </summary>
        public List<Form> Forms
        {
            get
            {
                List<Form> forms = new List<Form>();
                foreach (TabPage page in tabControl.TabPages)
                {
                    forms.Add((Form)page.Tag);
                }
                return forms;
            }
        }

        public void ActivateMdiChild(Form form)
        {
            ActivateMdiChild(form, true);
        }

        /// <summary>
        /// Puts the form on a new tab unless it has one already, and brings its tab to the front
        /// when select is true.
        /// </summary>
        public void ActivateMdiChild(Form form, bool select)
        {
            TabPage page = FindPage(form);
            if (page == null)
            {
                page = new TabPage(form.Text) { Tag = form };
                tabControl.ImageList.Images.Add((form.Icon ?? ImageFactory.MainFormIcon).ToBitmap());
                page.ImageIndex = tabControl.ImageList.Images.Count - 1;
                form.TopLevel = false;
                form.FormBorderStyle = FormBorderStyle.None;
                form.Dock = DockStyle.Fill;
                form.TextChanged += delegate { page.Text = form.Text; };
                form.FormClosed += delegate { RemovePage(form); };
                form.Disposed += delegate { RemovePage(form); };
                page.Controls.Add(form);
                tabControl.TabPages.Add(page);
                form.Show();
            }
            if (select)
            {
                tabControl.SelectedTab = page;
                form.Focus();
            }
        }

        /// <summary>
        /// Asks each form to close, in tab order; stops and returns true when one refuses.
        /// </summary>
        public bool CloseAllForms()
        {
            foreach (Form form in Forms)
            {
                form.Close();
                if (FindPage(form) != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The tab keys: Ctrl+Tab and Ctrl+Shift+Tab move to the next and previous tab, Ctrl+F4
        /// closes the tab shown. True when the key was one of them.
        /// </summary>
        public bool KeyHandler(KeyEventArgs e)
        {
            int count = tabControl.TabCount;
            if (count == 0 || !e.Control || (e.KeyCode != Keys.Tab && e.KeyCode != Keys.F4))
            {
                return false;
            }
            if (e.KeyCode == Keys.F4)
            {
                CloseSelected();
            }
            else
            {
                tabControl.SelectedIndex = (tabControl.SelectedIndex + (e.Shift ? count - 1 : 1)) % count;
            }
            return true;
        }

        private void CloseSelected()
        {
            if (tabControl.SelectedTab != null)
            {
                ((Form)tabControl.SelectedTab.Tag).Close();
            }
        }

        /// <summary>
        /// The account on the tab shown; null when that tab holds no account.
        /// </summary>
        private Account SelectedAccount
        {
            get { return tabControl.SelectedTab == null ? null : tabControl.SelectedTab.Tag as Account; }
        }

        /// <summary>
        /// Moves the account on the tab shown to the recycle bin and closes its tab, once the
        /// operator has confirmed it.
        /// </summary>
        private void DeleteSelectedAccount()
        {
            Account account = SelectedAccount;
            if (account != null && RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.DeleteAccountQuestion, account.Text),
                MessageBoxButtons.YesNo, -1, DialogResult.No) == DialogResult.Yes)
            {
                ViewAccountManager.GetInstance().DeleteAccount(account.ViewAccount.AccountID);
                account.Close();
            }
        }

        private void SelectTabAt(Point location)
        {
            for (int i = 0; i < tabControl.TabCount; i++)
            {
                if (tabControl.GetTabRect(i).Contains(location))
                {
                    tabControl.SelectedIndex = i;
                }
            }
        }

        private TabPage FindPage(Form form)
        {
            foreach (TabPage page in tabControl.TabPages)
            {
                if (page.Tag == form)
                {
                    return page;
                }
            }
            return null;
        }

        private void RemovePage(Form form)
        {
            TabPage page = FindPage(form);
            if (page != null)
            {
                // The tab strip takes the focus first: Mono would otherwise move it there during
                // the removal and read a selected tab that is gone.
                tabControl.Focus();
                tabControl.TabPages.Remove(page);
                page.Dispose();
            }
        }
    }
}
