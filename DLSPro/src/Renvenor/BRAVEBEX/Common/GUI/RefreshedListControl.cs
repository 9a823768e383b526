using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Translations;
using Phrase = Renvenor.BRAVEBEX.Translations.GPL.Phrase;

namespace Renvenor.BRAVEBEX.Common.GUI
{
    /// <summary>
    /// A tool window's list, read when it is made and again every half minute.
    /// </summary>
    public abstract class RefreshedListControl : UserControl
    {
        private readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        private readonly Timer refreshTimer = new Timer { Interval = 30000 };

        /// <summary>
        /// Makes the list with one column per phrase.
        /// </summary>
        protected RefreshedListControl(params Phrase[] columns)
        {
            foreach (Phrase column in columns)
            {
                list.Columns.Add(LanguageController.GetTranslatedPhrase(column), 140);
            }
            Controls.Add(list);
            refreshTimer.Tick += delegate { ShowRows(); };
            refreshTimer.Start();
            ShowRows();
        }

        /// <summary>
        /// The lines of the list, one text per column.
        /// </summary>
        protected abstract IEnumerable<string[]> ReadRows();

        /// <summary>
        /// Lists the rows; the list stays as it was when they cannot be read.
        /// </summary>
        private void ShowRows()
        {
            try
            {
                List<string[]> rows = new List<string[]>(ReadRows());
                list.Items.Clear();
                foreach (string[] row in rows)
                {
                    list.Items.Add(new ListViewItem(row));
                }
            }
            catch (Exception ex)
            {
                GUIHelpers.LogException(ex, "reading the list of " + GetType().Name);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                refreshTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
