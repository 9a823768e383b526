using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Translations;
using Renvenor.BRAVEBEX.ViewOptions;
using System.Configuration;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using System.Reflection;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
	/// <summary>
	/// Summary description for AppSettingsForm.
	/// </summary>
	public class AppSettingsForm : RENBELIXBaseForm
	{
		/// <summary>
		/// Its DialogResult is Cancel and it is also the form's CancelButton, so both Esc and a
		/// click on this button close the dialog.
		/// </summary>
		private Button ok;
		private Label title;
		private Renvenor.BRAVEBEX.Common.GUI.ThemeManagerProvider themeManagerProvider1;
		/// <summary>
		/// The grid is read-only and bound to the DataView built by AssemblyVersionGrid.
		/// clipboard_Click casts DataSource back to DataView, so the grid must stay bound to one.
		/// </summary>
		private DataGridView dataGrid2;
		private Label assemblyVersionsTitle;
		private Button clipboard;
		private Label label1;
		private Label label2;
		/// <summary>
		/// Holds the executable's ProductVersion, which AssemblyVersionGrid writes here.
		/// </summary>
		private Label majorVesionInfo;
		private Button button1;
		private Label lastUpdate;
		private Label marketingName;
		private Label info;
		private PictureBox pictureBox1;
		private Label routineSystemMaintenance;
		/// <summary>
		/// Holds the theme provider, so Dispose releases the provider through this container.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public AppSettingsForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The designer container is released only on explicit disposal, but base.Dispose runs in
		/// both cases.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Generated layout. Each control registers a theme element with the provider, and the Load
		/// event is wired to AppSettingsForm_Load near the end.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.ok = new System.Windows.Forms.Button();
            this.title = new System.Windows.Forms.Label();
            this.dataGrid2 = new System.Windows.Forms.DataGridView();
            this.assemblyVersionsTitle = new System.Windows.Forms.Label();
            this.clipboard = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.themeManagerProvider1 = new Renvenor.BRAVEBEX.Common.GUI.ThemeManagerProvider(this.components);
            this.button1 = new System.Windows.Forms.Button();
            this.majorVesionInfo = new System.Windows.Forms.Label();
            this.lastUpdate = new System.Windows.Forms.Label();
            this.marketingName = new System.Windows.Forms.Label();
            this.info = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.routineSystemMaintenance = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.themeManagerProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // ok
            // 
            this.ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ok.BackColor = System.Drawing.Color.Transparent;
            this.ok.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ok.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.ok.ForeColor = System.Drawing.Color.Black;
            this.ok.Location = new System.Drawing.Point(210, 362);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(177, 23);
            this.ok.TabIndex = 1;
            this.ok.Text = "&Ok";
            this.themeManagerProvider1.SetThemeSetting(this.ok, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Panel);
            this.ok.UseVisualStyleBackColor = false;
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // title
            // 
            this.title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.title.BackColor = System.Drawing.Color.Transparent;
            this.title.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.title.ForeColor = System.Drawing.Color.Black;
            this.title.Location = new System.Drawing.Point(10, 285);
            this.title.Name = "title";
            this.title.Size = new System.Drawing.Size(502, 23);
            this.title.TabIndex = 2;
            this.title.Text = "Copyright";
            this.themeManagerProvider1.SetThemeSetting(this.title, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Panel);
            // 
            // dataGrid2
            // 
            this.dataGrid2.AllowUserToAddRows = false;
            this.dataGrid2.AllowUserToDeleteRows = false;
            this.dataGrid2.AllowUserToOrderColumns = true;
            this.dataGrid2.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(54)))), ((int)(((byte)(100)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            this.dataGrid2.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGrid2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGrid2.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Gray;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(54)))), ((int)(((byte)(100)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(54)))), ((int)(((byte)(100)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGrid2.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGrid2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 9F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(54)))), ((int)(((byte)(100)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGrid2.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGrid2.EnableHeadersVisualStyles = false;
            this.dataGrid2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.dataGrid2.GridColor = System.Drawing.Color.Gainsboro;
            this.dataGrid2.Location = new System.Drawing.Point(9, 87);
            this.dataGrid2.Name = "dataGrid2";
            this.dataGrid2.ReadOnly = true;
            this.dataGrid2.RowHeadersVisible = false;
            this.dataGrid2.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGrid2.RowTemplate.Height = 18;
            this.dataGrid2.RowTemplate.ReadOnly = true;
            this.dataGrid2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGrid2.ShowCellErrors = false;
            this.dataGrid2.ShowCellToolTips = false;
            this.dataGrid2.ShowEditingIcon = false;
            this.dataGrid2.ShowRowErrors = false;
            this.dataGrid2.Size = new System.Drawing.Size(560, 116);
            this.dataGrid2.TabIndex = 4;
            this.themeManagerProvider1.SetThemeSetting(this.dataGrid2, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Grid);
            // 
            // assemblyVersionsTitle
            // 
            this.assemblyVersionsTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.assemblyVersionsTitle.BackColor = System.Drawing.Color.Transparent;
            this.assemblyVersionsTitle.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.assemblyVersionsTitle.ForeColor = System.Drawing.Color.Black;
            this.assemblyVersionsTitle.Location = new System.Drawing.Point(131, 35);
            this.assemblyVersionsTitle.Name = "assemblyVersionsTitle";
            this.assemblyVersionsTitle.Size = new System.Drawing.Size(380, 23);
            this.assemblyVersionsTitle.TabIndex = 5;
            this.assemblyVersionsTitle.Text = "Assembly Versions";
            this.themeManagerProvider1.SetThemeSetting(this.assemblyVersionsTitle, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Header);
            // 
            // clipboard
            // 
            this.clipboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.clipboard.BackColor = System.Drawing.Color.Transparent;
            this.clipboard.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.clipboard.ForeColor = System.Drawing.Color.Black;
            this.clipboard.Location = new System.Drawing.Point(395, 361);
            this.clipboard.Name = "clipboard";
            this.clipboard.Size = new System.Drawing.Size(177, 23);
            this.clipboard.TabIndex = 6;
            this.clipboard.Text = "Copy to clipboard";
            this.themeManagerProvider1.SetThemeSetting(this.clipboard, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Panel);
            this.clipboard.UseVisualStyleBackColor = false;
            this.clipboard.Click += new System.EventHandler(this.clipboard_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(9, 206);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(502, 23);
            this.label1.TabIndex = 7;
            this.label1.Text = "User";
            this.themeManagerProvider1.SetThemeSetting(this.label1, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Header);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(9, 229);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(502, 55);
            this.label2.TabIndex = 7;
            this.label2.Text = "userinfo";
            this.themeManagerProvider1.SetThemeSetting(this.label2, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Panel);
            // 
            // themeManagerProvider1
            // 
            this.themeManagerProvider1.RealTimeUpdate = false;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.BackColor = System.Drawing.Color.Transparent;
            this.button1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Location = new System.Drawing.Point(395, 54);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(177, 23);
            this.button1.TabIndex = 8;
            this.button1.Text = "Details";
            this.themeManagerProvider1.SetThemeSetting(this.button1, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Panel);
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // majorVesionInfo
            // 
            this.majorVesionInfo.BackColor = System.Drawing.Color.Transparent;
            this.majorVesionInfo.Font = new System.Drawing.Font("Arial", 9F);
            this.majorVesionInfo.ForeColor = System.Drawing.Color.Navy;
            this.majorVesionInfo.Location = new System.Drawing.Point(134, 58);
            this.majorVesionInfo.Name = "majorVesionInfo";
            this.majorVesionInfo.Size = new System.Drawing.Size(324, 26);
            this.majorVesionInfo.TabIndex = 7;
            this.majorVesionInfo.Text = "major info";
            // 
            // lastUpdate
            // 
            this.lastUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lastUpdate.BackColor = System.Drawing.Color.Transparent;
            this.lastUpdate.Font = new System.Drawing.Font("Arial", 9F);
            this.lastUpdate.ForeColor = System.Drawing.Color.Navy;
            this.lastUpdate.Location = new System.Drawing.Point(10, 307);
            this.lastUpdate.Name = "lastUpdate";
            this.lastUpdate.Size = new System.Drawing.Size(502, 29);
            this.lastUpdate.TabIndex = 7;
            this.lastUpdate.Text = "lastUpdate";
            // 
            // marketingName
            // 
            this.marketingName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.marketingName.BackColor = System.Drawing.Color.Transparent;
            this.marketingName.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.marketingName.ForeColor = System.Drawing.Color.Navy;
            this.marketingName.Location = new System.Drawing.Point(131, 12);
            this.marketingName.Name = "marketingName";
            this.marketingName.Size = new System.Drawing.Size(380, 23);
            this.marketingName.TabIndex = 5;
            this.marketingName.Text = "Marketing Name";
            // 
            // info
            // 
            this.info.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.info.BackColor = System.Drawing.Color.Transparent;
            this.info.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.info.ForeColor = System.Drawing.Color.Navy;
            this.info.Location = new System.Drawing.Point(10, 261);
            this.info.Name = "info";
            this.info.Size = new System.Drawing.Size(502, 23);
            this.info.TabIndex = 7;
            this.info.Text = "Info";
            //
            // pictureBox1
            //
            this.pictureBox1.Location = new System.Drawing.Point(9, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(115, 75);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 9;
            this.pictureBox1.TabStop = false;
            // 
            // routineSystemMaintenance
            // 
            this.routineSystemMaintenance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.routineSystemMaintenance.BackColor = System.Drawing.Color.Transparent;
            this.routineSystemMaintenance.Font = new System.Drawing.Font("Arial", 9F);
            this.routineSystemMaintenance.ForeColor = System.Drawing.Color.Navy;
            this.routineSystemMaintenance.Location = new System.Drawing.Point(12, 330);
            this.routineSystemMaintenance.Name = "routineSystemMaintenance";
            this.routineSystemMaintenance.Size = new System.Drawing.Size(502, 29);
            this.routineSystemMaintenance.TabIndex = 10;
            this.routineSystemMaintenance.Text = "routineSystemMaintenance";
            // 
            // AppSettingsForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.ok;
            this.ClientSize = new System.Drawing.Size(584, 391);
            this.Controls.Add(this.routineSystemMaintenance);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.majorVesionInfo);
            this.Controls.Add(this.lastUpdate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.info);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.clipboard);
            this.Controls.Add(this.marketingName);
            this.Controls.Add(this.assemblyVersionsTitle);
            this.Controls.Add(this.dataGrid2);
            this.Controls.Add(this.title);
            this.Controls.Add(this.ok);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.ForeColor = System.Drawing.Color.Navy;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "AppSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DLS Application Settings";
            this.themeManagerProvider1.SetThemeSetting(this, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Dialog);
            this.TitleText = "DLS Application Settings";
            this.Load += new System.EventHandler(this.AppSettingsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.themeManagerProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// The order of steps matters here. The grid is built while it still has its designer
		/// height, and that height is subtracted afterwards.
		/// </summary>
		private void AppSettingsForm_Load(object sender, EventArgs e)
		{
			//set the copyright text
			Type typeInMainExe = typeof(AppSettingsForm);
			Assembly mainExeAssembly =  typeInMainExe.Assembly;

			object[] attributes = mainExeAssembly.GetCustomAttributes(typeof( AssemblyCopyrightAttribute ), true); 
			if ( attributes.Length > 0 ) 
			{
				this.title.Text = ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
			} 
			else 
			{
				this.title.Text = string.Format("Copyright © {0} Renvenor International plc. All rights reserved.", DateTime.Now.Year);
			}
			this.ok.Text = LanguageController.currentLanguage.GetTranslatedPhrase(GPL.Phrase.Phrase52);
			// The caption is a translated phrase with the marketing name passed as its only
			// argument.
			this.Text = LanguageController.currentLanguage.GetTranslatedPhrase(GPL.Phrase.Phrase137, new string[]{ConfigurationHelper.MarketingName }) ;
			this.assemblyVersionsTitle.Text = LanguageController.currentLanguage.GetTranslatedPhrase(GPL.Phrase.Phrase1587);
			this.clipboard.Text = LanguageController.currentLanguage.GetTranslatedPhrase(GPL.Phrase.CopyToClipboard);
			this.button1.Text = LanguageController.currentLanguage.GetTranslatedPhrase(GPL.Phrase.Details);
			this.info.Text = LanguageController.currentLanguage.GetTranslatedPhrase(GPL.Phrase.Phrase9392);
			
			//set the window icon
			this.Icon = ImageFactory.MainFormIcon;

			//set the picturebox image
			pictureBox1.Image = ImageFactory.getImage("Login.LoginLogo.bmp");

			// These calls restyle each control by element. The assembly-version title is passed
			// Panel here, while the designer registered it as Header.
			Renvenor.BRAVEBEX.Common.GUI.ThemeManager.UpdateControlsTheme(this.ok, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Panel);
			Renvenor.BRAVEBEX.Common.GUI.ThemeManager.UpdateControlsTheme(this.assemblyVersionsTitle, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Panel);
			Renvenor.BRAVEBEX.Common.GUI.ThemeManager.UpdateControlsTheme(this.clipboard, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Panel);
			Renvenor.BRAVEBEX.Common.GUI.ThemeManager.UpdateControlsTheme(this.button1, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Panel);
			Renvenor.BRAVEBEX.Common.GUI.ThemeManager.UpdateControlsTheme(this.lastUpdate, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Panel);
			Renvenor.BRAVEBEX.Common.GUI.ThemeManager.UpdateControlsTheme(this.routineSystemMaintenance, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Panel);
			Renvenor.BRAVEBEX.Common.GUI.ThemeManager.UpdateControlsTheme(this.marketingName, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Header);
			Renvenor.BRAVEBEX.Common.GUI.ThemeManager.UpdateControlsTheme(this.majorVesionInfo, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Header);
			Renvenor.BRAVEBEX.Common.GUI.ThemeManager.UpdateControlsTheme(this.info, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.Header);

			// Fills and binds the grid and sets majorVesionInfo before the grid is hidden further
			// down.
			this.AssemblyVersionGrid();
			// Holds the licence expiry that the second try block reads.
			System.DateTime? datetime;	
            // Both labels are cleared first, so they stay empty when local updates are off, the
            // feature is hidden, or a step below throws.
            this.lastUpdate.Text = string.Empty;
			this.routineSystemMaintenance.Text = string.Empty;
			try
			{
				// When local updates are off, lastUpdate keeps the empty text set above.
				if (IsLocalUpdatesEnabled)
				{
					// The last-check date is the last write time of the updates temp file. With no
					// file, the translated "unknown" phrase takes its place.
					if (System.IO.File.Exists(AvailableUpdatesForm.GetTempFilePath()))
					{
						this.lastUpdate.Text = string.Format(LanguageController.GetTranslatedPhrase(GPL.Phrase.UpdateLastChecked), new System.IO.FileInfo(AvailableUpdatesForm.GetTempFilePath()).LastWriteTime.ToShortDateString());				
					}
					else
					{
						this.lastUpdate.Text = string.Format(LanguageController.GetTranslatedPhrase(GPL.Phrase.UpdateLastChecked), LanguageController.GetTranslatedPhrase(GPL.Phrase.SWUpdateUnknown));			
					}
				}
			}
			catch {}

			// A failure here is swallowed, so the label keeps its empty text along with whatever
			// Visible value was set before the throw.
			try
			{
				// The label is shown only when RRI management is enabled. The licence text below
				// is built only in that case.
				routineSystemMaintenance.Visible = ConfigurationHelper.IsRRIManagementEnabled;
				if (routineSystemMaintenance.Visible)
				{
					
					if (Authen.GetInstance.IsFeatureLicensed("RRIBundle",true))
					{
						datetime =  Authen.GetInstance.GetFeatureExpiryDate("RRIBundle",  ConfigurationHelper.IsRRIManagementEnabled);
						// Both a null date and DateTime.MaxValue count as no expiry and show the
						// unlimited text. Any other date is shown with its full ToString output.
						if (datetime.HasValue && !datetime.Equals(DateTime.MaxValue))
						{
							this.routineSystemMaintenance.Text = LanguageController.GetTranslatedPhrase(GPL.Phrase.RoutineMaintenance) +  " - "  +
								LanguageController.GetTranslatedPhrase(GPL.Phrase.Expires) + " - " + datetime.ToString();
						}
						else
						{
							this.routineSystemMaintenance.Text = LanguageController.GetTranslatedPhrase(GPL.Phrase.RoutineMaintenance) +  " - " +
								LanguageController.GetTranslatedPhrase(GPL.Phrase.RRIBundleLicenseAllowsUnlimited);
						}
					}
					else
					{
						// Any false result from the licence check, whatever its cause, shows the
						// expired phrase.
						this.routineSystemMaintenance.Text = LanguageController.GetTranslatedPhrase(GPL.Phrase.RoutineMaintenance) + " - " + LanguageController.GetTranslatedPhrase(GPL.Phrase.LicenseExpired);
					}
				}
			}
			catch{}

			// The version grid starts hidden and the form shrinks by its height. The Details
			// button later shows it again and grows the form by a fixed 100 pixels.
			this.Height -= this.dataGrid2.Height;
			// The grid is anchored on all four sides, so it shrank with the form above. With 116
			// pixels removed and the later 100 added back, it returns about 100 pixels tall.
			this.dataGrid2.Visible = false;

			// The marketing name replaces the designer placeholder "Marketing Name".
			marketingName.Text = ConfigurationHelper.MarketingName;

			// Only the online-user lookup inside ShowUserInfo is guarded, so an exception from its
			// later steps propagates out of Load.
			this.ShowUserInfo();
		}

		/// <summary>
		/// Sets label1 to a translated title. label2 gets the matching session's user name, machine
		/// name and login time, then any extra user attributes, one value per line.
		/// </summary>
		private void ShowUserInfo()
		{
			System.Text.StringBuilder tempString = new System.Text.StringBuilder();

			this.label2.Text = "";

			// The local identity is read at the start and used later as the key for the
			// user-manager lookup.
			string login = Authen.GetInstance.LocalUserIdentity;

			this.label1.Text = LanguageController.GetTranslatedPhrase(GPL.Phrase.Phrase14596);

			UserLoginInfo[] userLoginInfo;

			try
			{
				userLoginInfo = Authen.GetInstance.GetOnlineUsers();
			}
			catch
			{
				// If the online users cannot be read, the method returns here. label1 already has
				// its title, but label2 stays empty.
				return;       
			}

			// An empty list skips the session lines, but the extra-info lookup still runs.
			if (userLoginInfo.Length > 0)
			{
				foreach (UserLoginInfo userInfo in userLoginInfo)
				{
					// Only the entry whose session matches this process's session is shown, and
					// the loop stops at the first match. With no match, only extra user info, if
					// any, is listed.
					if (userInfo.SessionID == Authen.GetInstance.SessionID)
					{
						tempString.AppendLine(userInfo.UserName);
						tempString.AppendLine(userInfo.MachineName);
						tempString.AppendLine(userInfo.LoginTime.ToString());
						break;
					}
				}
			}

			string showExtra = System.Configuration.ConfigurationManager.AppSettings["ShowUserExtraInfo"];
			string usermanagerConfig = System.Configuration.ConfigurationManager.AppSettings["IUserMangerImplementation"];

			// The config value names the user manager type, and Type.GetType resolves it by that
			// name. An instance is then created through its parameterless constructor.
			System.Type _userManagerType = System.Type.GetType(usermanagerConfig);
			// The as-cast gives an IUserManager only when the created object implements that
			// interface.
			Renvenor.BRAVEBEX.UserManagerInterface.IUserManager _userManager = System.Activator.CreateInstance(_userManagerType) as Renvenor.BRAVEBEX.UserManagerInterface.IUserManager;

			Renvenor.BRAVEBEX.UserManagerInterface.IUser user = _userManager.GetUser(login);

			if (user.UserExtraInfo != null)
			{
				// The loop reads each attribute's value through the indexer by its name. For
				// example, attributes named A and B add two lines after the login time.
				for (int i = 0; i < user.UserExtraInfo.Attributes.Length; i++) 
				{
					// Each extra attribute value goes on its own line, after the session lines.
					tempString.AppendLine(user.UserExtraInfo[user.UserExtraInfo.Attributes[i].Name].Value.ToString());
				}
			}
			// All lines are assigned at once, and each one ends with the line break added by
			// AppendLine.
			this.label2.Text = tempString.ToString();

		}

		/// <summary>
		/// Feature usage is logged before the close. Because the button's DialogResult is Cancel, a
		/// modal caller receives Cancel.
		/// </summary>
		private void ok_Click(object sender, EventArgs e)
		{
			GUIHelpers.FeatureUsageLog();
			this.Close();
		}

		#endregion

		#region utility methods

		/// <summary>
		/// Maps each DLL file name in the startup folder to its ProductVersion, or to a translated
		/// placeholder when it has none. File names are unique within one folder, so the keys do
		/// not clash.
		/// </summary>
		private Hashtable GetAssemblyAndVersion()
		{
            
			Hashtable retVal = new Hashtable();
			string path = Application.StartupPath;
			System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(path);

			// Only DLLs directly in the startup folder are listed, not those in subfolders.
			foreach (System.IO.FileInfo fi in di.GetFiles("*.dll"))
			{
				// Version info is read before the try block, so only a failure while adding to the
				// table reaches the Unknown fallback.
				FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(fi.FullName);
				string fileName = fi.Name;
				
				try
				{
					// An empty or null ProductVersion gets a translated placeholder instead of a
					// blank cell.
					if (versionInfo.ProductVersion == null || versionInfo.ProductVersion == "")
					{
						retVal.Add(fileName,LanguageController.currentLanguage.GetTranslatedPhrase(GPL.Phrase.Phrase1588));
					}
					else
					{
						retVal.Add(fileName, versionInfo.ProductVersion);
					}
				}
				catch
				{
					retVal.Add(fileName,LanguageController.GetTranslatedPhrase(GPL.Phrase.Unknown));
				}
			}
			return retVal;
		}

		/// <summary>
		/// Builds a two-column string table with translated headers, the file name first and the
		/// version second, and binds it to the grid through a view.
		/// </summary>
		private void AssemblyVersionGrid()
		{
			DataTable tempTable = new DataTable("versions");
			tempTable.Columns.Add(new DataColumn(LanguageController.currentLanguage.GetTranslatedPhrase(GPL.Phrase.Phrase1589),typeof(string)));
			tempTable.Columns.Add(new DataColumn(LanguageController.currentLanguage.GetTranslatedPhrase(GPL.Phrase.Version),typeof(string)));

			// The executable's row is added first, so it always heads the grid. Rows after it
			// follow Hashtable key order, which is not sorted.
			string[] temp1 = {System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ".exe" ,FileVersionInfo.GetVersionInfo(Application.ExecutablePath).ProductVersion};
			tempTable.Rows.Add(temp1);
			
			Hashtable versions = GetAssemblyAndVersion();
			foreach(string assembly in versions.Keys)
			{
				// Every value in the table is a string, so ToString returns the value itself.
				string[] temp = {assembly,versions[assembly].ToString()};
				tempTable.Rows.Add(temp);
			}

			DataView tempView = new DataView(tempTable);

			// The view forbids new rows and edits, which matches the grid's read-only settings.
			tempView.AllowNew = false;
			tempView.AllowEdit = false;

			

			// The executable's ProductVersion appears both in the first grid row and in this
			// header label.
			majorVesionInfo.Text = System.Diagnostics.FileVersionInfo.GetVersionInfo(Application.ExecutablePath).ProductVersion;

			dataGrid2.DataSource = tempView;
			// The name column is sized once to fit its widest cell or header, and the version
			// column fills the remaining width.
			dataGrid2.Columns[0].Width = dataGrid2.Columns[0].GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells,true);
			dataGrid2.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		}

		private void clipboard_Click(object sender, EventArgs e)
		{
			string clipboardText = "Assembly Info:\r\n----------\r\n";
			// The cast depends on AssemblyVersionGrid having already run, which Load guarantees
			// before this button can be clicked.
			DataView dv = (DataView)dataGrid2.DataSource;
			// This reads the underlying table, not the view. The copied text keeps insertion order
			// whatever sorting or column order the user set in the grid.
			foreach(DataRow row in dv.Table.Rows)
			{
				// For example, a row holding A.dll and 1.0 becomes "Assembly name: A.dll", two
				// tabs, "Assembly version: 1.0", and then CRLF.
				clipboardText = clipboardText + "Assembly name: " + row[0].ToString() + 
					"\t\tAssembly version: " + row[1].ToString() + "\r\n";
			}
			// This replaces the clipboard contents with plain text, one line per row, with the
			// name and version separated by tabs.
			Clipboard.SetDataObject(clipboardText);
		}

		/// <summary>
		/// Reveals the grid, which Load hid, by growing the form so the anchored grid stretches
		/// back into the space.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			// Details can only be used once, because the button hides itself.
			this.button1.Visible = false;
			this.Height += 100;
			this.dataGrid2.Visible = true;
		}

		
		#endregion

		#region properties
		/// <summary>
		/// This returns true only if the SystemMaintenance role is enabled, the SQLite tool and
		/// database are found, the updater setting is true, and the update service wrapper sits in
		/// the startup folder.
		/// </summary>
		internal static bool IsLocalUpdatesEnabled
		{
			get
			{
				// The Authen singleton is used here only so the principal is loaded before the
				// role check.
				Renvenor.BRAVEBEX.AppSecurity.Auth.Authen thisAuth = Renvenor.BRAVEBEX.AppSecurity.Auth.Authen.GetInstance;

				// The principal is fetched before the operator role is read below.
				thisAuth.GetRENBELIXPrincipal();

				// Any role state other than Enabled skips every file and config check and returns
				// false.
				bool enabled = (OperatorRoleHelper.SystemMaintenance == OperatorRoleStates.Enabled);

				if (enabled)
				{
					// These relative paths resolve against the current working directory, not
					// Application.StartupPath. The check can differ when the tool is started from
					// another folder.
					bool exist = (System.IO.File.Exists("SQLiteUtil.exe") || System.IO.File.Exists(@"..\Database\SQLiteUtil.exe")) &&
						(System.IO.File.Exists(@"..\Database\SQLite\dlspronet.db") || System.IO.File.Exists(@"..\..\..\..\..\Databases\DLSPRONET\dlspronet.db"));
					// Both a SQLiteUtil.exe and a dlspronet.db must be found, each at any of its
					// listed paths.
					if (exist)
					{
						bool config = true;
						// When the setting is missing or not a valid bool, TryParse sets config to
						// false, so the true above never survives. The updater counts as enabled
						// only when the setting parses as true.
						bool.TryParse(ConfigurationManager.AppSettings["SupportInternalUpdater"], out config);

						// The wrapper is checked only after the SQLite files are found, and the
						// setting decides the result only when the wrapper exists.
						if (System.IO.File.Exists(
							System.IO.Path.Combine(Application.StartupPath, "DLSUpdateServiceWrapper.exe")))
						{
							if (config)
								return true;
						}
					}
				}
				// Reached whenever the role, SQLite file, wrapper or setting check fails.
				return false;
			}
		}
		#endregion

	}


}
