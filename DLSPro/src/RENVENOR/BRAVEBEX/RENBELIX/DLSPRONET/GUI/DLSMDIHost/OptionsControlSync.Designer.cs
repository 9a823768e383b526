namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost {
    partial class OptionsControlSync {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.comboDACSyncOption = new System.Windows.Forms.ComboBox();
            this.txtDownloadingAccessCode = new System.Windows.Forms.TextBox();
            this.lblDownloadingAccesCode = new System.Windows.Forms.Label();
            this.lblMainTitle = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.lblInstallerCode = new System.Windows.Forms.Label();
            this.txtInstallerCode = new System.Windows.Forms.TextBox();
            this.comboInstallerCodeSyncOption = new System.Windows.Forms.ComboBox();
            this.lblGlobalValue1 = new System.Windows.Forms.Label();
            this.lblNotes = new System.Windows.Forms.Label();
            this.lblGlobalValue2 = new System.Windows.Forms.Label();
            this.lblSecondryGlobalValue = new System.Windows.Forms.Label();
            this.txtDownloadingAccessCode2 = new System.Windows.Forms.TextBox();
            this.chkAutoSyncPanelChanges = new System.Windows.Forms.CheckBox();
            this.lblEntirePanel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // comboDACSyncOption
            // 
            this.comboDACSyncOption.CausesValidation = false;
            this.comboDACSyncOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboDACSyncOption.Location = new System.Drawing.Point(7, 118);
            this.comboDACSyncOption.Name = "comboDACSyncOption";
            this.comboDACSyncOption.Size = new System.Drawing.Size(368, 21);
            this.comboDACSyncOption.TabIndex = 2;
            this.comboDACSyncOption.SelectedIndexChanged += new System.EventHandler(this.comboDACSyncOption_SelectedIndexChanged);
            // 
            // txtDownloadingAccessCode
            // 
            this.txtDownloadingAccessCode.Location = new System.Drawing.Point(231, 150);
            this.txtDownloadingAccessCode.MaxLength = 2000;
            this.txtDownloadingAccessCode.Name = "txtDownloadingAccessCode";
            this.txtDownloadingAccessCode.Size = new System.Drawing.Size(144, 20);
            this.txtDownloadingAccessCode.TabIndex = 4;
            this.txtDownloadingAccessCode.Validating += new System.ComponentModel.CancelEventHandler(this.txtDownloadingAccessCode_Validating);
            // 
            // lblDownloadingAccesCode
            // 
            this.lblDownloadingAccesCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDownloadingAccesCode.Location = new System.Drawing.Point(4, 92);
            this.lblDownloadingAccesCode.Name = "lblDownloadingAccesCode";
            this.lblDownloadingAccesCode.Size = new System.Drawing.Size(500, 23);
            this.lblDownloadingAccesCode.TabIndex = 5;
            this.lblDownloadingAccesCode.Text = "dls access code";
            // 
            // lblMainTitle
            // 
            this.lblMainTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMainTitle.AutoSize = true;
            this.lblMainTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMainTitle.Location = new System.Drawing.Point(3, 0);
            this.lblMainTitle.Name = "lblMainTitle";
            this.lblMainTitle.Size = new System.Drawing.Size(198, 20);
            this.lblMainTitle.TabIndex = 0;
            this.lblMainTitle.Text = "synchronization options";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // lblInstallerCode
            // 
            this.lblInstallerCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInstallerCode.Location = new System.Drawing.Point(4, 217);
            this.lblInstallerCode.Name = "lblInstallerCode";
            this.lblInstallerCode.Size = new System.Drawing.Size(500, 23);
            this.lblInstallerCode.TabIndex = 7;
            this.lblInstallerCode.Text = "installer code";
            // 
            // txtInstallerCode
            // 
            this.txtInstallerCode.Location = new System.Drawing.Point(231, 277);
            this.txtInstallerCode.MaxLength = 2000;
            this.txtInstallerCode.Name = "txtInstallerCode";
            this.txtInstallerCode.Size = new System.Drawing.Size(144, 20);
            this.txtInstallerCode.TabIndex = 6;
            this.txtInstallerCode.Validating += new System.ComponentModel.CancelEventHandler(this.txtInstallerCode_Validating);
            // 
            // comboInstallerCodeSyncOption
            // 
            this.comboInstallerCodeSyncOption.CausesValidation = false;
            this.comboInstallerCodeSyncOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboInstallerCodeSyncOption.Location = new System.Drawing.Point(7, 243);
            this.comboInstallerCodeSyncOption.Name = "comboInstallerCodeSyncOption";
            this.comboInstallerCodeSyncOption.Size = new System.Drawing.Size(368, 21);
            this.comboInstallerCodeSyncOption.TabIndex = 8;
            this.comboInstallerCodeSyncOption.SelectedIndexChanged += new System.EventHandler(this.comboInstallerCodeSyncOption_SelectedIndexChanged);
            // 
            // lblGlobalValue1
            // 
            this.lblGlobalValue1.Location = new System.Drawing.Point(4, 153);
            this.lblGlobalValue1.Name = "lblGlobalValue1";
            this.lblGlobalValue1.Size = new System.Drawing.Size(221, 23);
            this.lblGlobalValue1.TabIndex = 9;
            this.lblGlobalValue1.Text = "global value";
            // 
            // lblNotes
            // 
            this.lblNotes.Location = new System.Drawing.Point(4, 314);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Size = new System.Drawing.Size(488, 50);
            this.lblNotes.TabIndex = 11;
            this.lblNotes.Text = "note: goes here";
            // 
            // lblGlobalValue2
            // 
            this.lblGlobalValue2.Location = new System.Drawing.Point(4, 280);
            this.lblGlobalValue2.Name = "lblGlobalValue2";
            this.lblGlobalValue2.Size = new System.Drawing.Size(221, 23);
            this.lblGlobalValue2.TabIndex = 12;
            this.lblGlobalValue2.Text = "global value";
            // 
            // lblSecondryGlobalValue
            // 
            this.lblSecondryGlobalValue.Location = new System.Drawing.Point(4, 182);
            this.lblSecondryGlobalValue.Name = "lblSecondryGlobalValue";
            this.lblSecondryGlobalValue.Size = new System.Drawing.Size(221, 23);
            this.lblSecondryGlobalValue.TabIndex = 14;
            this.lblSecondryGlobalValue.Text = "secondary global value";
            // 
            // txtDownloadingAccessCode2
            // 
            this.txtDownloadingAccessCode2.Location = new System.Drawing.Point(231, 179);
            this.txtDownloadingAccessCode2.MaxLength = 2000;
            this.txtDownloadingAccessCode2.Name = "txtDownloadingAccessCode2";
            this.txtDownloadingAccessCode2.Size = new System.Drawing.Size(144, 20);
            this.txtDownloadingAccessCode2.TabIndex = 13;
            this.txtDownloadingAccessCode2.Validating += new System.ComponentModel.CancelEventHandler(this.txtDownloadingAccessCode2_Validating);
            // 
            // chkAutoSyncPanelChanges
            // 
            this.chkAutoSyncPanelChanges.AutoSize = true;
            this.chkAutoSyncPanelChanges.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkAutoSyncPanelChanges.Location = new System.Drawing.Point(3, 61);
            this.chkAutoSyncPanelChanges.Name = "chkAutoSyncPanelChanges";
            this.chkAutoSyncPanelChanges.Size = new System.Drawing.Size(362, 17);
            this.chkAutoSyncPanelChanges.TabIndex = 15;
            this.chkAutoSyncPanelChanges.Text = "automatically sync dls account when panel indicates changes occurred";
            this.chkAutoSyncPanelChanges.UseVisualStyleBackColor = true;
            // 
            // lblEntirePanel
            // 
            this.lblEntirePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblEntirePanel.Location = new System.Drawing.Point(4, 35);
            this.lblEntirePanel.Name = "lblEntirePanel";
            this.lblEntirePanel.Size = new System.Drawing.Size(500, 23);
            this.lblEntirePanel.TabIndex = 5;
            this.lblEntirePanel.Text = "entire panel";
            // 
            // OptionsControlSync
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chkAutoSyncPanelChanges);
            this.Controls.Add(this.lblSecondryGlobalValue);
            this.Controls.Add(this.txtDownloadingAccessCode2);
            this.Controls.Add(this.lblGlobalValue2);
            this.Controls.Add(this.lblNotes);
            this.Controls.Add(this.lblGlobalValue1);
            this.Controls.Add(this.comboInstallerCodeSyncOption);
            this.Controls.Add(this.lblInstallerCode);
            this.Controls.Add(this.txtInstallerCode);
            this.Controls.Add(this.lblMainTitle);
            this.Controls.Add(this.comboDACSyncOption);
            this.Controls.Add(this.lblEntirePanel);
            this.Controls.Add(this.lblDownloadingAccesCode);
            this.Controls.Add(this.txtDownloadingAccessCode);
            this.Name = "OptionsControlSync";
            this.Size = new System.Drawing.Size(504, 399);
            this.Load += new System.EventHandler(this.OptionsControlSyncOptions_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion

        private System.Windows.Forms.ComboBox comboDACSyncOption;
        private System.Windows.Forms.TextBox txtDownloadingAccessCode;
        private System.Windows.Forms.Label lblDownloadingAccesCode;
        private System.Windows.Forms.Label lblMainTitle;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label lblInstallerCode;
        private System.Windows.Forms.TextBox txtInstallerCode;
        private System.Windows.Forms.ComboBox comboInstallerCodeSyncOption;
        private System.Windows.Forms.Label lblGlobalValue1;
        private System.Windows.Forms.Label lblNotes;
        private System.Windows.Forms.Label lblGlobalValue2;
        private System.Windows.Forms.Label lblSecondryGlobalValue;
        private System.Windows.Forms.TextBox txtDownloadingAccessCode2;
        private System.Windows.Forms.CheckBox chkAutoSyncPanelChanges;
        private System.Windows.Forms.Label lblEntirePanel;
    }
}
