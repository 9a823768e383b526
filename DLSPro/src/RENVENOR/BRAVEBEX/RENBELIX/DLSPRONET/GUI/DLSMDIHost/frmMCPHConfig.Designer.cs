namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
	partial class frmMCPHConfig
	{
		private System.ComponentModel.IContainer components;
		private Renvenor.BRAVEBEX.Common.GUI.ThemeManagerProvider themeManagerProvider1;
		private Renvenor.BRAVEBEX.Common.GUI.RENBELIXGradientPanel renbelixGradientPanel1;
		private Renvenor.BRAVEBEX.Common.GUI.TranslationsProvider translationsProvider1;
		private System.IO.Ports.SerialPort serialPort1;
		private Renvenor.BRAVEBEX.Common.GUI.RENBELIXGradientTableLayoutpanel MCPHConfigLayout;
		private System.Windows.Forms.Label lblModemType;
		private System.Windows.Forms.ComboBox cboTypes;
		private Renvenor.BRAVEBEX.Common.GUI.RENBELIXGradientFlowLayoutpanel OkCancelFlow;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label lblMCPH;
		private Renvenor.BRAVEBEX.Common.GUI.RENBELIXGradientFlowLayoutpanel flowLayoutPanel1;
		private System.Windows.Forms.ListBox lstCommList;
		private Renvenor.BRAVEBEX.Common.GUI.RENBELIXGradientFlowLayoutpanel modemPropertiesLayout;
		private Renvenor.BRAVEBEX.Common.GUI.RENBELIXGradientTableLayoutpanel mcphTableLayout;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton toolAdd;
		private System.Windows.Forms.ToolStripButton toolRemove;
		private System.Windows.Forms.ToolStripButton toolTest;
		private System.Windows.Forms.Label settings;
		private System.Windows.Forms.ToolStripComboBox toolModemTypes;
		private System.Windows.Forms.Button btnApply;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMCPHConfig));
			this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.renbelixGradientPanel1 = new Renvenor.BRAVEBEX.Common.GUI.RENBELIXGradientPanel();
			this.MCPHConfigLayout = new Renvenor.BRAVEBEX.Common.GUI.RENBELIXGradientTableLayoutpanel();
			this.settings = new System.Windows.Forms.Label();
			this.flowLayoutPanel1 = new Renvenor.BRAVEBEX.Common.GUI.RENBELIXGradientFlowLayoutpanel();
			this.OkCancelFlow = new Renvenor.BRAVEBEX.Common.GUI.RENBELIXGradientFlowLayoutpanel();
			this.btnApply = new System.Windows.Forms.Button();
			this.modemPropertiesLayout = new Renvenor.BRAVEBEX.Common.GUI.RENBELIXGradientFlowLayoutpanel();
			this.lblModemType = new System.Windows.Forms.Label();
			this.cboTypes = new System.Windows.Forms.ComboBox();
			this.mcphTableLayout = new Renvenor.BRAVEBEX.Common.GUI.RENBELIXGradientTableLayoutpanel();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolAdd = new System.Windows.Forms.ToolStripButton();
			this.toolRemove = new System.Windows.Forms.ToolStripButton();
			this.toolTest = new System.Windows.Forms.ToolStripButton();
			this.toolModemTypes = new System.Windows.Forms.ToolStripComboBox();
			this.lstCommList = new System.Windows.Forms.ListBox();
			this.lblMCPH = new System.Windows.Forms.Label();
			this.themeManagerProvider1 = new Renvenor.BRAVEBEX.Common.GUI.ThemeManagerProvider(this.components);
			this.translationsProvider1 = new Renvenor.BRAVEBEX.Common.GUI.TranslationsProvider(this.components);
			this.renbelixGradientPanel1.SuspendLayout();
			this.MCPHConfigLayout.SuspendLayout();
			this.OkCancelFlow.SuspendLayout();
			this.modemPropertiesLayout.SuspendLayout();
			this.mcphTableLayout.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.themeManagerProvider1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.translationsProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnOK.BackColor = System.Drawing.Color.Transparent;
			this.btnOK.Font = new System.Drawing.Font("Arial", 9F);
			this.btnOK.ForeColor = System.Drawing.Color.Navy;
			this.btnOK.Location = new System.Drawing.Point(124, 3);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "ok";
			this.themeManagerProvider1.SetThemeSetting(this.btnOK, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Standard);
			this.btnOK.UseVisualStyleBackColor = false;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnCancel.BackColor = System.Drawing.Color.Transparent;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Font = new System.Drawing.Font("Arial", 9F);
			this.btnCancel.ForeColor = System.Drawing.Color.Navy;
			this.btnCancel.Location = new System.Drawing.Point(205, 3);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "cancel";
			this.themeManagerProvider1.SetThemeSetting(this.btnCancel, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Standard);
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// renbelixGradientPanel1
			// 
			this.renbelixGradientPanel1.AutoSize = true;
			this.renbelixGradientPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.renbelixGradientPanel1.BackColor = System.Drawing.Color.Transparent;
			this.renbelixGradientPanel1.Borders = Renvenor.BRAVEBEX.Common.GUI.GradPanelBorders.None;
			this.renbelixGradientPanel1.Controls.Add(this.MCPHConfigLayout);
			this.renbelixGradientPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.renbelixGradientPanel1.DrawGlassEffect = false;
			this.renbelixGradientPanel1.EndColor = System.Drawing.Color.AliceBlue;
			this.renbelixGradientPanel1.Font = new System.Drawing.Font("Arial", 9F);
			this.renbelixGradientPanel1.ForeColor = System.Drawing.Color.Navy;
			this.renbelixGradientPanel1.GradientAngle = 90;
			this.renbelixGradientPanel1.Highlight = false;
			this.renbelixGradientPanel1.IsButton = false;
			this.renbelixGradientPanel1.Location = new System.Drawing.Point(0, 0);
			this.renbelixGradientPanel1.Name = "renbelixGradientPanel1";
			this.renbelixGradientPanel1.Radius = 10;
			this.renbelixGradientPanel1.RoundCorners = Renvenor.BRAVEBEX.Common.GUI.RoundCorners.None;
			this.renbelixGradientPanel1.Rounded = false;
			this.renbelixGradientPanel1.Size = new System.Drawing.Size(515, 716);
			this.renbelixGradientPanel1.StartColor = System.Drawing.Color.LightSteelBlue;
			this.renbelixGradientPanel1.TabIndex = 0;
			this.themeManagerProvider1.SetThemeSetting(this.renbelixGradientPanel1, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Panel);
			// 
			// MCPHConfigLayout
			// 
			this.MCPHConfigLayout.AutoSize = true;
			this.MCPHConfigLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.MCPHConfigLayout.BackColor = System.Drawing.Color.Transparent;
			this.MCPHConfigLayout.Borders = Renvenor.BRAVEBEX.Common.GUI.GradPanelBorders.None;
			this.MCPHConfigLayout.ColumnCount = 2;
			this.MCPHConfigLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.MCPHConfigLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.MCPHConfigLayout.Controls.Add(this.settings, 1, 0);
			this.MCPHConfigLayout.Controls.Add(this.flowLayoutPanel1, 0, 3);
			this.MCPHConfigLayout.Controls.Add(this.OkCancelFlow, 1, 3);
			this.MCPHConfigLayout.Controls.Add(this.modemPropertiesLayout, 1, 1);
			this.MCPHConfigLayout.Controls.Add(this.mcphTableLayout, 0, 1);
			this.MCPHConfigLayout.Controls.Add(this.lblMCPH, 0, 0);
			this.MCPHConfigLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MCPHConfigLayout.DrawGlassEffect = false;
			this.MCPHConfigLayout.EndColor = System.Drawing.Color.Transparent;
			this.MCPHConfigLayout.GradientAngle = 90;
			this.MCPHConfigLayout.Highlight = false;
			this.MCPHConfigLayout.IsButton = false;
			this.MCPHConfigLayout.Location = new System.Drawing.Point(0, 0);
			this.MCPHConfigLayout.Name = "MCPHConfigLayout";
			this.MCPHConfigLayout.Radius = 10;
			this.MCPHConfigLayout.RoundCorners = Renvenor.BRAVEBEX.Common.GUI.RoundCorners.None;
			this.MCPHConfigLayout.Rounded = false;
			this.MCPHConfigLayout.RowCount = 4;
			this.MCPHConfigLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.MCPHConfigLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.MCPHConfigLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.MCPHConfigLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.MCPHConfigLayout.Size = new System.Drawing.Size(515, 716);
			this.MCPHConfigLayout.StartColor = System.Drawing.Color.Transparent;
			this.MCPHConfigLayout.TabIndex = 15;
			// 
			// settings
			// 
			this.settings.AutoSize = true;
			this.settings.BackColor = System.Drawing.Color.Transparent;
			this.settings.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.settings.ForeColor = System.Drawing.Color.Navy;
			this.settings.Location = new System.Drawing.Point(252, 0);
			this.settings.Name = "settings";
			this.settings.Size = new System.Drawing.Size(283, 17);
			this.settings.TabIndex = 19;
			this.settings.Text = "properties";
			this.themeManagerProvider1.SetThemeSetting(this.settings, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Title);
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.AutoSize = true;
			this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
			this.flowLayoutPanel1.Borders = Renvenor.BRAVEBEX.Common.GUI.GradPanelBorders.None;
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.flowLayoutPanel1.DrawGlassEffect = false;
			this.flowLayoutPanel1.EndColor = System.Drawing.Color.Transparent;
			this.flowLayoutPanel1.GradientAngle = 90;
			this.flowLayoutPanel1.Highlight = false;
			this.flowLayoutPanel1.IsButton = false;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 713);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Radius = 10;
			this.flowLayoutPanel1.RoundCorners = Renvenor.BRAVEBEX.Common.GUI.RoundCorners.None;
			this.flowLayoutPanel1.Rounded = false;
			this.flowLayoutPanel1.Size = new System.Drawing.Size(243, 0);
			this.flowLayoutPanel1.StartColor = System.Drawing.Color.Transparent;
			this.flowLayoutPanel1.TabIndex = 2;
			// 
			// OkCancelFlow
			// 
			this.OkCancelFlow.AutoSize = true;
			this.OkCancelFlow.BackColor = System.Drawing.Color.Transparent;
			this.OkCancelFlow.Borders = Renvenor.BRAVEBEX.Common.GUI.GradPanelBorders.None;
			this.OkCancelFlow.Controls.Add(this.btnCancel);
			this.OkCancelFlow.Controls.Add(this.btnOK);
			this.OkCancelFlow.Controls.Add(this.btnApply);
			this.OkCancelFlow.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.OkCancelFlow.DrawGlassEffect = false;
			this.OkCancelFlow.EndColor = System.Drawing.Color.Transparent;
			this.OkCancelFlow.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.OkCancelFlow.GradientAngle = 90;
			this.OkCancelFlow.Highlight = false;
			this.OkCancelFlow.IsButton = false;
			this.OkCancelFlow.Location = new System.Drawing.Point(252, 684);
			this.OkCancelFlow.Name = "OkCancelFlow";
			this.OkCancelFlow.Radius = 10;
			this.OkCancelFlow.RoundCorners = Renvenor.BRAVEBEX.Common.GUI.RoundCorners.None;
			this.OkCancelFlow.Rounded = false;
			this.OkCancelFlow.Size = new System.Drawing.Size(283, 29);
			this.OkCancelFlow.StartColor = System.Drawing.Color.Transparent;
			this.OkCancelFlow.TabIndex = 20;
			// 
			// btnApply
			// 
			this.btnApply.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnApply.BackColor = System.Drawing.Color.Transparent;
			this.btnApply.Font = new System.Drawing.Font("Arial", 9F);
			this.btnApply.ForeColor = System.Drawing.Color.Navy;
			this.btnApply.Location = new System.Drawing.Point(43, 3);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(75, 23);
			this.btnApply.TabIndex = 2;
			this.btnApply.Text = "apply";
			this.btnApply.Visible = false;
			this.themeManagerProvider1.SetThemeSetting(this.btnApply, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Standard);
			this.btnApply.UseVisualStyleBackColor = false;
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// modemPropertiesLayout
			// 
			this.modemPropertiesLayout.AutoSize = true;
			this.modemPropertiesLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.modemPropertiesLayout.BackColor = System.Drawing.Color.Transparent;
			this.modemPropertiesLayout.Borders = Renvenor.BRAVEBEX.Common.GUI.GradPanelBorders.None;
			this.modemPropertiesLayout.Controls.Add(this.lblModemType);
			this.modemPropertiesLayout.Controls.Add(this.cboTypes);
			this.modemPropertiesLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.modemPropertiesLayout.DrawGlassEffect = false;
			this.modemPropertiesLayout.EndColor = System.Drawing.Color.Transparent;
			this.modemPropertiesLayout.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.modemPropertiesLayout.GradientAngle = 90;
			this.modemPropertiesLayout.Highlight = false;
			this.modemPropertiesLayout.IsButton = false;
			this.modemPropertiesLayout.Location = new System.Drawing.Point(252, 20);
			this.modemPropertiesLayout.Name = "modemPropertiesLayout";
			this.modemPropertiesLayout.Radius = 10;
			this.modemPropertiesLayout.RoundCorners = Renvenor.BRAVEBEX.Common.GUI.RoundCorners.None;
			this.modemPropertiesLayout.Rounded = false;
			this.modemPropertiesLayout.Size = new System.Drawing.Size(283, 125);
			this.modemPropertiesLayout.StartColor = System.Drawing.Color.Transparent;
			this.modemPropertiesLayout.TabIndex = 22;
			// 
			// lblModemType
			// 
			this.lblModemType.AutoSize = true;
			this.lblModemType.BackColor = System.Drawing.Color.Transparent;
			this.lblModemType.Font = new System.Drawing.Font("Arial", 9F);
			this.lblModemType.ForeColor = System.Drawing.Color.Navy;
			this.lblModemType.Location = new System.Drawing.Point(3, 0);
			this.lblModemType.Name = "lblModemType";
			this.lblModemType.Size = new System.Drawing.Size(168, 15);
			this.lblModemType.TabIndex = 13;
			this.lblModemType.Text = "type";
			this.themeManagerProvider1.SetThemeSetting(this.lblModemType, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Standard);
			// 
			// cboTypes
			// 
			this.cboTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTypes.Font = new System.Drawing.Font("Arial", 9F);
			this.cboTypes.ForeColor = System.Drawing.Color.Navy;
			this.cboTypes.FormattingEnabled = true;
			this.cboTypes.Location = new System.Drawing.Point(6, 18);
			this.cboTypes.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
			this.cboTypes.Name = "cboTypes";
			this.cboTypes.Size = new System.Drawing.Size(121, 23);
			this.cboTypes.TabIndex = 18;
			this.themeManagerProvider1.SetThemeSetting(this.cboTypes, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Standard);
			this.cboTypes.SelectedIndexChanged += new System.EventHandler(this.cboTypes_SelectedIndexChanged);
			// 
			// mcphTableLayout
			// 
			this.mcphTableLayout.AutoSize = true;
			this.mcphTableLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.mcphTableLayout.BackColor = System.Drawing.Color.Transparent;
			this.mcphTableLayout.Borders = Renvenor.BRAVEBEX.Common.GUI.GradPanelBorders.None;
			this.mcphTableLayout.ColumnCount = 1;
			this.mcphTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.mcphTableLayout.Controls.Add(this.toolStrip1, 0, 0);
			this.mcphTableLayout.Controls.Add(this.lstCommList, 0, 1);
			this.mcphTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mcphTableLayout.DrawGlassEffect = false;
			this.mcphTableLayout.EndColor = System.Drawing.Color.Transparent;
			this.mcphTableLayout.GradientAngle = 90;
			this.mcphTableLayout.Highlight = false;
			this.mcphTableLayout.IsButton = false;
			this.mcphTableLayout.Location = new System.Drawing.Point(3, 20);
			this.mcphTableLayout.Name = "mcphTableLayout";
			this.mcphTableLayout.Radius = 10;
			this.mcphTableLayout.RoundCorners = Renvenor.BRAVEBEX.Common.GUI.RoundCorners.None;
			this.mcphTableLayout.Rounded = false;
			this.mcphTableLayout.RowCount = 2;
			this.mcphTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mcphTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mcphTableLayout.Size = new System.Drawing.Size(243, 125);
			this.mcphTableLayout.StartColor = System.Drawing.Color.Transparent;
			this.mcphTableLayout.TabIndex = 23;
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolAdd,
			this.toolRemove,
			this.toolTest,
			this.toolModemTypes});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(243, 25);
			this.toolStrip1.TabIndex = 24;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolAdd
			// 
			this.toolAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolAdd.Image = ((System.Drawing.Image)(resources.GetObject("toolAdd.Image")));
			this.toolAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolAdd.Name = "toolAdd";
			this.toolAdd.Size = new System.Drawing.Size(23, 22);
			this.toolAdd.Text = "add";
			this.toolAdd.ToolTipText = "add";
			this.toolAdd.Click += new System.EventHandler(this.toolAdd_Click);
			// 
			// toolRemove
			// 
			this.toolRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolRemove.Image = ((System.Drawing.Image)(resources.GetObject("toolRemove.Image")));
			this.toolRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolRemove.Name = "toolRemove";
			this.toolRemove.Size = new System.Drawing.Size(23, 22);
			this.toolRemove.Text = "remove";
			this.toolRemove.ToolTipText = "remove";
			this.toolRemove.Click += new System.EventHandler(this.toolRemove_Click);
			// 
			// toolTest
			// 
			this.toolTest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolTest.Image = ((System.Drawing.Image)(resources.GetObject("toolTest.Image")));
			this.toolTest.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolTest.Name = "toolTest";
			this.toolTest.Size = new System.Drawing.Size(23, 22);
			this.toolTest.Text = "test";
			this.toolTest.ToolTipText = "test";
			this.toolTest.Click += new System.EventHandler(this.toolTest_Click);
			// 
			// toolModemTypes
			// 
			this.toolModemTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.toolModemTypes.Name = "toolModemTypes";
			this.toolModemTypes.Size = new System.Drawing.Size(100, 25);
			// 
			// lstCommList
			// 
			this.lstCommList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstCommList.Font = new System.Drawing.Font("Arial", 9F);
			this.lstCommList.ForeColor = System.Drawing.Color.Navy;
			this.lstCommList.FormattingEnabled = true;
			this.lstCommList.ItemHeight = 15;
			this.lstCommList.Location = new System.Drawing.Point(3, 28);
			this.lstCommList.Name = "lstCommList";
			this.lstCommList.Size = new System.Drawing.Size(237, 94);
			this.lstCommList.TabIndex = 2;
			this.themeManagerProvider1.SetThemeSetting(this.lstCommList, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Standard);
			this.lstCommList.SelectedIndexChanged += new System.EventHandler(this.lstCommList_SelectedIndexChanged);
			// 
			// lblMCPH
			// 
			this.lblMCPH.AutoSize = true;
			this.lblMCPH.BackColor = System.Drawing.Color.Transparent;
			this.lblMCPH.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.lblMCPH.ForeColor = System.Drawing.Color.Navy;
			this.lblMCPH.Location = new System.Drawing.Point(3, 0);
			this.lblMCPH.Name = "lblMCPH";
			this.lblMCPH.Size = new System.Drawing.Size(169, 17);
			this.lblMCPH.TabIndex = 0;
			this.lblMCPH.Text = "modem pool";
			this.themeManagerProvider1.SetThemeSetting(this.lblMCPH, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Title);
			// 
			// themeManagerProvider1
			// 
			this.themeManagerProvider1.RealTimeUpdate = false;
			// 
			// frmMCPHConfig
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(515, 716);
			this.Controls.Add(this.renbelixGradientPanel1);
			this.DoubleBuffered = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMCPHConfig";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "modem manager configuration";
			this.Load += new System.EventHandler(this.frmMCPHConfig_Load);
			this.renbelixGradientPanel1.ResumeLayout(false);
			this.renbelixGradientPanel1.PerformLayout();
			this.MCPHConfigLayout.ResumeLayout(false);
			this.MCPHConfigLayout.PerformLayout();
			this.OkCancelFlow.ResumeLayout(false);
			this.modemPropertiesLayout.ResumeLayout(false);
			this.modemPropertiesLayout.PerformLayout();
			this.mcphTableLayout.ResumeLayout(false);
			this.mcphTableLayout.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.themeManagerProvider1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.translationsProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
