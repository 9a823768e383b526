/*
 * Shows the view options of the current view account device in a two-column list (phrase and
 * section info) and lets the user edit each option's section info string. On load the form
 * subscribes to VariantController.onViewOptionSelected and it unsubscribes on closing. Each
 * notification rebuilds the list if the device changed, reloads the section dictionary and selects
 * the matching row. Add/Update and Delete write through ViewOptionSectionNumbersHelper and into
 * ViewOption.SectionInfo, then refresh the selected rows. The text box drives the editing: Enter
 * saves and moves down, and Up/Down move the selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.UserControls.Variants;
using Renvenor.BRAVEBEX.Options;
using Renvenor.BRAVEBEX.ViewOptions;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using Renvenor.BRAVEBEX.Translations;


namespace accountController {
  public class SectionNumbersEditor : Renvenor.BRAVEBEX.Common.GUI.RENBELIXBaseForm {
    /// <summary>
    /// Last dictionary read from ViewOptionSectionNumbersHelper, keyed by OptionID; null until the
    /// first successful read.
    /// </summary>
    Dictionary<OptionID, string> sections = null;
    /// <summary>
    /// Device whose options fill the list, held weakly so this form does not keep it alive;
    /// compared by reference to decide whether the list must be rebuilt.
    /// </summary>
    WeakReference lastSelectedViewAccountDevice = null;

    public delegate void SelectViewOption (ViewOption vo);
    /// <summary>
    /// Optional callback set by the owner; invoked on double-click with the chosen row's
    /// ViewOption.
    /// </summary>
    public SelectViewOption selectViewOption = null;

    private System.ComponentModel.IContainer components = null;
    private TextBox textBox1;
    private Button addUpdate;
    private Button delete;
    private Panel panel2;
    private ListView listView1;
    private Label label4;
    private ColumnHeader columnHeader1;
    private ColumnHeader columnHeader2;
    private Button import;
    private Button export;

    public SectionNumbersEditor() {
      InitializeComponent();
    }

    private void SectionNumbersEditor_Load (object sender, EventArgs e) {
      VariantController.onViewOptionSelected += new VariantController.OnViewOptionSelected(onViewOptionSelected);
      // Called once with nulls so the form shows the current state without waiting for the first
      // event.
      onViewOptionSelected(null, null);
    }

    void SectionNumbersEditor_FormClosing (object sender, FormClosingEventArgs e) {
      VariantController.onViewOptionSelected -= new VariantController.OnViewOptionSelected(onViewOptionSelected);
    }

    void onViewOptionSelected (Renvenor.BRAVEBEX.ViewOptions.ViewAccounts.ViewAccountDevice vad, ViewOption vo) {
      if (VariantController.lastSelectedOption == null) return;

      // On the first call a WeakReference is created even for a null device; AddOptionsToList then
      // sees a null Target and leaves the list empty.
      if (lastSelectedViewAccountDevice == null || vad != lastSelectedViewAccountDevice.Target) {
        if (lastSelectedViewAccountDevice == null)
          lastSelectedViewAccountDevice = new WeakReference(vad);
        else
          lastSelectedViewAccountDevice.Target = vad;
        AddOptionsToList();
      }
      try {
        // The dictionary comes from VariantController.lastSelectedViewAccountDevice, not from the
        // vad argument that fills the list.
        sections = ViewOptionSectionNumbersHelper.GetAllSectionInfo(VariantController.lastSelectedViewAccountDevice.ViewDevice);
      } catch (Exception ex) {
        MessageBox.Show(ex.ToString());
        // On failure no row is selected and the text box keeps its previous text.
        return;
      }
      if (sections != null && sections.ContainsKey(VariantController.lastSelectedOption.OptionID))
        textBox1.Text = sections[VariantController.lastSelectedOption.OptionID];

      // Changing the selection raises listView1_SelectedIndexChanged, which rewrites textBox1 from
      // the selected row.
      SelectOption(vo);
    }

    /// <summary>
    /// Matches by reference on the Tag; a null or unlisted vo leaves nothing selected.
    /// </summary>
    void SelectOption (ViewOption vo) {
      listView1.SelectedItems.Clear();
      foreach (ListViewItem lvi in listView1.Items) {
        if (lvi.Tag == vo) {
          lvi.Selected = true;
          listView1.EnsureVisible(lvi.Index);
          break;
        }
      }
    }

    void AddOptionsToList () {
      listView1.Items.Clear();
      if (lastSelectedViewAccountDevice == null || lastSelectedViewAccountDevice.Target == null) return;

      listView1.SuspendLayout();
      foreach (ViewOption vo in (lastSelectedViewAccountDevice.Target as ViewAccountDevice).ViewDevice.GetViewOptions()) {
        // Groups are skipped, so only leaf options get rows.
        if (vo is ViewOptionGroup) continue;
        ListViewItem lvi = listView1.Items.Add(vo.GetLongPhrase(LanguageController.currentLanguage));
        lvi.SubItems.Add(vo.SectionInfo);
        // The Tag is how every handler gets from a row back to its ViewOption.
        lvi.Tag = vo;
      }
      foreach (ColumnHeader ch in listView1.Columns) {
        // A width of -1 sizes each column to its longest item.
        ch.Width = -1;
      }
      listView1.ResumeLayout();
    }

    /// <summary>
    /// Refreshes only the second column of selected rows after an edit, avoiding a full rebuild.
    /// </summary>
    void RefreshSelected () {
      listView1.SuspendLayout();
      foreach (ListViewItem lvi in listView1.SelectedItems) {
        if (lvi.Tag is ViewOption) lvi.SubItems[1].Text = (lvi.Tag as ViewOption).SectionInfo;
      }
      listView1.ResumeLayout();
    }

    /// <summary>
    /// Same refresh as RefreshSelected but over every row.
    /// </summary>
    void RefreshList () {
      listView1.SuspendLayout();
      foreach (ListViewItem lvi in listView1.Items) {
        if (lvi.Tag is ViewOption) lvi.SubItems[1].Text = (lvi.Tag as ViewOption).SectionInfo;
      }
      listView1.ResumeLayout();
    }


    #region events

    private void addUpdate_Click (object sender, EventArgs e) {
      if (listView1.SelectedItems.Count < 1) return;
      // Buttons are disabled and Update() repaints them before the helper calls, so the disabled
      // state shows while the writes run.
      addUpdate.Enabled =
      delete.Enabled = false;
      Update();
      // With several rows selected, all of them receive the same text.
      foreach (ListViewItem lvi in listView1.SelectedItems) {
        ViewOption vo = lvi.Tag as ViewOption;
        if (vo != null) {
          ViewOptionSectionNumbersHelper.SetSectionInfo(VariantController.lastSelectedViewAccountDevice.ViewDevice, vo.OptionID, textBox1.Text);
          // The in-memory value is set too, because RefreshSelected reads SectionInfo from the
          // ViewOption.
          vo.SectionInfo = textBox1.Text;
        }
      }
      RefreshSelected();
      addUpdate.Enabled =
      delete.Enabled = true;
    }

    private void listView1_MouseDoubleClick (object sender, MouseEventArgs e) {
      // Acts only when exactly one row is selected.
      if (listView1.SelectedItems.Count != 1) return;
      if (selectViewOption == null) return;
      selectViewOption(listView1.SelectedItems[0].Tag as ViewOption);
    }

    private void textBox1_KeyDown (object sender, KeyEventArgs e) {
      if (e.KeyCode == Keys.Return) {
        addUpdate.PerformClick();
        // Marking keys handled keeps the text box from processing them as well.
        e.Handled = true;
        // After saving, the selection moves one row down so values can be entered row after row.
        SetSelected(1);
      } else if (e.KeyCode == Keys.Up) {
        SetSelected(-1);
        e.Handled = true;
      } else if (e.KeyCode == Keys.Down) {
        SetSelected(1);
        e.Handled = true;
      }
    }

    void SetSelected (int direction) {
      if (listView1.Items.Count == 0) return;
      if (listView1.SelectedItems.Count == 0) return;
      // Moves relative to the last entry in SelectedItems. With 10 rows and row 4 selected, +1
      // selects row 5 alone; with row 9 selected, +1 gives 10, which is out of range, so the
      // selection stays.
      ListViewItem lvi = listView1.SelectedItems[listView1.SelectedItems.Count - 1];
      int index = lvi.Index;
      index += direction;
      if (index > -1 && index < listView1.Items.Count) {
        listView1.SelectedItems.Clear();
        listView1.Items[index].Selected = true;
      }
      // Scrolls only when a single row is selected.
      if (listView1.SelectedItems.Count == 1) listView1.EnsureVisible(listView1.SelectedItems[0].Index);
    }

    private void listView1_SelectedIndexChanged (object sender, EventArgs e) {
      // Cleared first so that no selection or a multi-selection shows an empty box.
      textBox1.Text = "";
      if (listView1.SelectedItems.Count == 1 && listView1.SelectedItems[0].Tag is ViewOption) {
        // The stored text is used as a format string: {0} becomes '-' and {1} becomes '&', so
        // "3{0}5" shows as "3-5".
        textBox1.Text = string.Format((listView1.SelectedItems[0].Tag as ViewOption).SectionInfo, '-', '&');
      }
    }

    /// <summary>
    /// No selection check is needed here; with nothing selected the loop does no work.
    /// </summary>
    private void delete_Click (object sender, EventArgs e) {
      addUpdate.Enabled =
      delete.Enabled = false;
      Update();

      foreach (ListViewItem lvi in listView1.SelectedItems) {
        ViewOption vo = lvi.Tag as ViewOption;
        if (vo != null) {
          // null is passed to the helper, while the local SectionInfo is set to an empty string so
          // the list shows a blank.
          ViewOptionSectionNumbersHelper.SetSectionInfo(VariantController.lastSelectedViewAccountDevice.ViewDevice, vo.OptionID, null);
          vo.SectionInfo = "";
        }
      }
      RefreshSelected();
      addUpdate.Enabled =
      delete.Enabled = true;
    }

    private void export_Click (object sender, EventArgs e) {
      try {
        // Uses the current UI language; any exception is shown in a message box.
        ViewOptionSectionNumbersHelper.ExportAllBins(LanguageController.currentLanguage);
      } catch (Exception ex) {
        MessageBox.Show(ex.ToString());
      }
    }
    #endregion

    /// <summary>
    /// Standard designer cleanup of components, followed by the base form's disposal.
    /// </summary>
    protected override void Dispose (bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent () {
      this.textBox1 = new TextBox();
      this.addUpdate = new Button();
      this.delete = new Button();
      this.panel2 = new Panel();
      this.import = new Button();
      this.export = new Button();
      this.listView1 = new ListView();
      this.columnHeader1 = new ColumnHeader();
      this.columnHeader2 = new ColumnHeader();
      this.label4 = new Label();
      this.panel2.SuspendLayout();
      this.SuspendLayout();
      //
      // textBox1
      //
      this.textBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.textBox1.Location = new Point(3, 316);
      this.textBox1.Name = "textBox1";
      this.textBox1.Size = new Size(483, 20);
      this.textBox1.TabIndex = 2;
      this.textBox1.KeyDown += new KeyEventHandler(this.textBox1_KeyDown);
      //
      // addUpdate
      //
      this.addUpdate.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.addUpdate.Location = new Point(3, 342);
      this.addUpdate.Name = "addUpdate";
      this.addUpdate.Size = new Size(75, 23);
      this.addUpdate.TabIndex = 3;
      this.addUpdate.Text = "Add/Update";
      this.addUpdate.UseVisualStyleBackColor = true;
      this.addUpdate.Click += new EventHandler(this.addUpdate_Click);
      //
      // delete
      //
      this.delete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.delete.Location = new Point(84, 342);
      this.delete.Name = "delete";
      this.delete.Size = new Size(75, 23);
      this.delete.TabIndex = 3;
      this.delete.Text = "Delete";
      this.delete.UseVisualStyleBackColor = true;
      this.delete.Click += new EventHandler(this.delete_Click);
      //
      // panel2
      //
      this.panel2.Controls.Add(this.import);
      this.panel2.Controls.Add(this.export);
      this.panel2.Controls.Add(this.delete);
      this.panel2.Controls.Add(this.listView1);
      this.panel2.Controls.Add(this.addUpdate);
      this.panel2.Controls.Add(this.label4);
      this.panel2.Controls.Add(this.textBox1);
      this.panel2.Dock = DockStyle.Fill;
      this.panel2.Location = new Point(0, 0);
      this.panel2.Name = "panel2";
      this.panel2.Size = new Size(492, 377);
      this.panel2.TabIndex = 6;
      //
      // import
      //
      this.import.Location = new Point(405, 342);
      this.import.Name = "import";
      this.import.Size = new Size(75, 23);
      this.import.TabIndex = 4;
      this.import.Text = "import";
      this.import.UseVisualStyleBackColor = true;
      //
      // export
      //
      this.export.Location = new Point(327, 342);
      this.export.Name = "export";
      this.export.Size = new Size(75, 23);
      this.export.TabIndex = 4;
      this.export.Text = "export";
      this.export.UseVisualStyleBackColor = true;
      this.export.Click += new EventHandler(this.export_Click);
      //
      // listView1
      //
      this.listView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.listView1.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2 });
      this.listView1.FullRowSelect = true;
      // HideSelection is false so the selected row stays highlighted while focus is in the text
      // box.
      this.listView1.HideSelection = false;
      this.listView1.Location = new Point(0, 13);
      this.listView1.Name = "listView1";
      this.listView1.Size = new Size(486, 297);
      this.listView1.TabIndex = 1;
      this.listView1.UseCompatibleStateImageBehavior = false;
      // Details view is needed for the two columns to appear.
      this.listView1.View = View.Details;
      this.listView1.SelectedIndexChanged += new EventHandler(this.listView1_SelectedIndexChanged);
      this.listView1.MouseDoubleClick += new MouseEventHandler(this.listView1_MouseDoubleClick);
      //
      // label4
      //
      this.label4.AutoSize = true;
      this.label4.Dock = DockStyle.Top;
      this.label4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      this.label4.Location = new Point(0, 0);
      this.label4.Name = "label4";
      this.label4.Size = new Size(50, 13);
      this.label4.TabIndex = 0;
      this.label4.Text = "Options";
      //
      // SectionNumbersEditor
      //
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.None;
      this.ClientSize = new Size(492, 377);
      this.Controls.Add(this.panel2);
      this.Name = "SectionNumbersEditor";
      this.Text = "SectionNumbersEditor";
      // These two handlers tie the VariantController subscription to the form's lifetime.
      this.FormClosing += new FormClosingEventHandler(this.SectionNumbersEditor_FormClosing);
      this.Load += new EventHandler(this.SectionNumbersEditor_Load);
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
