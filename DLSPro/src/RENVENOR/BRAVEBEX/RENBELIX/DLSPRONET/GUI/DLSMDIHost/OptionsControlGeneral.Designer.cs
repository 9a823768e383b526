namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    partial class OptionsControlGeneral
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.quickLaunchCheckbox = new System.Windows.Forms.CheckBox();
            this.toolBarsCheckbox = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pageSize = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.strongPasswords = new System.Windows.Forms.CheckBox();
            this.passwordsExpire = new System.Windows.Forms.CheckBox();
            this.passwordLength = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.resetPreferences = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.batchProgrammingThreads = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.sectionNumbersCheckbox = new System.Windows.Forms.CheckBox();
            this.worksheetView = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.filterSerialPortByManufacturerCheckBox = new System.Windows.Forms.CheckBox();
            this.autoDetectPanel = new System.Windows.Forms.CheckBox();
            this.detectNewComport = new System.Windows.Forms.CheckBox();
            this.comportsLabel = new System.Windows.Forms.Label();
            this.webSARolesVisibleCheckbox = new System.Windows.Forms.CheckBox();
            this.disableAutoErrorCheck = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pageSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.batchProgrammingThreads)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.Color.AliceBlue;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(418, 22);
            this.label1.TabIndex = 0;
            this.label1.Text = "view settings";
            // 
            // quickLaunchCheckbox
            // 
            this.quickLaunchCheckbox.AutoSize = true;
            this.quickLaunchCheckbox.Location = new System.Drawing.Point(27, 27);
            this.quickLaunchCheckbox.Name = "quickLaunchCheckbox";
            this.quickLaunchCheckbox.Size = new System.Drawing.Size(136, 17);
            this.quickLaunchCheckbox.TabIndex = 1;
            this.quickLaunchCheckbox.Text = "quickLaunchCheckbox";
            this.quickLaunchCheckbox.UseVisualStyleBackColor = true;
            // 
            // toolBarsCheckbox
            // 
            this.toolBarsCheckbox.AutoSize = true;
            this.toolBarsCheckbox.Location = new System.Drawing.Point(27, 50);
            this.toolBarsCheckbox.Name = "toolBarsCheckbox";
            this.toolBarsCheckbox.Size = new System.Drawing.Size(112, 17);
            this.toolBarsCheckbox.TabIndex = 2;
            this.toolBarsCheckbox.Text = "toolBarsCheckbox";
            this.toolBarsCheckbox.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 20);
            this.label2.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.BackColor = System.Drawing.Color.AliceBlue;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(3, 81);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(418, 18);
            this.label3.TabIndex = 3;
            this.label3.Text = "account search";
            // 
            // pageSize
            // 
            this.pageSize.Location = new System.Drawing.Point(27, 102);
            this.pageSize.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.pageSize.Name = "pageSize";
            this.pageSize.Size = new System.Drawing.Size(60, 20);
            this.pageSize.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(93, 104);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(84, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "password length";
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.BackColor = System.Drawing.Color.AliceBlue;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(3, 138);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(418, 18);
            this.label5.TabIndex = 6;
            this.label5.Text = "passwords";
            // 
            // strongPasswords
            // 
            this.strongPasswords.AutoSize = true;
            this.strongPasswords.Location = new System.Drawing.Point(27, 208);
            this.strongPasswords.Name = "strongPasswords";
            this.strongPasswords.Size = new System.Drawing.Size(108, 17);
            this.strongPasswords.TabIndex = 7;
            this.strongPasswords.Text = "strong passwords";
            this.strongPasswords.UseVisualStyleBackColor = true;
            this.strongPasswords.CheckedChanged += new System.EventHandler(this.strongPasswords_CheckedChanged);
            // 
            // passwordsExpire
            // 
            this.passwordsExpire.AutoSize = true;
            this.passwordsExpire.Location = new System.Drawing.Point(27, 159);
            this.passwordsExpire.Name = "passwordsExpire";
            this.passwordsExpire.Size = new System.Drawing.Size(107, 17);
            this.passwordsExpire.TabIndex = 8;
            this.passwordsExpire.Text = "passwords expire";
            this.passwordsExpire.UseVisualStyleBackColor = true;
            this.passwordsExpire.CheckedChanged += new System.EventHandler(this.passwordsExpire_CheckedChanged);
            // 
            // passwordLength
            // 
            this.passwordLength.Location = new System.Drawing.Point(27, 182);
            this.passwordLength.Name = "passwordLength";
            this.passwordLength.Size = new System.Drawing.Size(60, 20);
            this.passwordLength.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(93, 184);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(0, 13);
            this.label6.TabIndex = 10;
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label7.BackColor = System.Drawing.Color.AliceBlue;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(0, 502);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(418, 18);
            this.label7.TabIndex = 18;
            this.label7.Text = "preference";
            // 
            // resetPreferences
            // 
            this.resetPreferences.Location = new System.Drawing.Point(24, 534);
            this.resetPreferences.Name = "resetPreferences";
            this.resetPreferences.Size = new System.Drawing.Size(75, 23);
            this.resetPreferences.TabIndex = 19;
            this.resetPreferences.Text = "Reset All";
            this.resetPreferences.UseVisualStyleBackColor = true;
            this.resetPreferences.Click += new System.EventHandler(this.resetPreferences_Click);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(105, 534);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(294, 76);
            this.label8.TabIndex = 20;
            this.label8.Text = "information message - will be loaded at runtime";
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.BackColor = System.Drawing.Color.AliceBlue;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(3, 253);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(418, 18);
            this.label9.TabIndex = 11;
            this.label9.Text = "block programming";
            // 
            // batchProgrammingThreads
            // 
            this.batchProgrammingThreads.Location = new System.Drawing.Point(27, 274);
            this.batchProgrammingThreads.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.batchProgrammingThreads.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.batchProgrammingThreads.Name = "batchProgrammingThreads";
            this.batchProgrammingThreads.Size = new System.Drawing.Size(60, 20);
            this.batchProgrammingThreads.TabIndex = 12;
            this.batchProgrammingThreads.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(94, 276);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(105, 13);
            this.label10.TabIndex = 13;
            this.label10.Text = "concurrent accounts";
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label11.BackColor = System.Drawing.Color.AliceBlue;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(2, 307);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(419, 18);
            this.label11.TabIndex = 14;
            this.label11.Text = "accounts";
            // 
            // sectionNumbersCheckbox
            // 
            this.sectionNumbersCheckbox.AutoSize = true;
            this.sectionNumbersCheckbox.Location = new System.Drawing.Point(27, 328);
            this.sectionNumbersCheckbox.Name = "sectionNumbersCheckbox";
            this.sectionNumbersCheckbox.Size = new System.Drawing.Size(138, 17);
            this.sectionNumbersCheckbox.TabIndex = 15;
            this.sectionNumbersCheckbox.Text = "display section numbers";
            this.sectionNumbersCheckbox.UseVisualStyleBackColor = true;
            // 
            // worksheetView
            // 
            this.worksheetView.AutoSize = true;
            this.worksheetView.Location = new System.Drawing.Point(27, 374);
            this.worksheetView.Name = "worksheetView";
            this.worksheetView.Size = new System.Drawing.Size(100, 17);
            this.worksheetView.TabIndex = 16;
            this.worksheetView.Text = "worksheet view";
            this.worksheetView.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.filterSerialPortByManufacturerCheckBox);
            this.panel1.Controls.Add(this.autoDetectPanel);
            this.panel1.Controls.Add(this.detectNewComport);
            this.panel1.Controls.Add(this.comportsLabel);
            this.panel1.Controls.Add(this.webSARolesVisibleCheckbox);
            this.panel1.Controls.Add(this.disableAutoErrorCheck);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.worksheetView);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.sectionNumbersCheckbox);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.resetPreferences);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.quickLaunchCheckbox);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.toolBarsCheckbox);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.strongPasswords);
            this.panel1.Controls.Add(this.batchProgrammingThreads);
            this.panel1.Controls.Add(this.passwordsExpire);
            this.panel1.Controls.Add(this.passwordLength);
            this.panel1.Controls.Add(this.pageSize);
            this.panel1.Location = new System.Drawing.Point(7, 22);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(421, 715);
            this.panel1.TabIndex = 10;
            // 
            // filterSerialPortByManufacturerCheckBox
            // 
            this.filterSerialPortByManufacturerCheckBox.AutoSize = true;
            this.filterSerialPortByManufacturerCheckBox.Location = new System.Drawing.Point(27, 468);
            this.filterSerialPortByManufacturerCheckBox.Name = "filterSerialPortByManufacturerCheckBox";
            this.filterSerialPortByManufacturerCheckBox.Size = new System.Drawing.Size(201, 17);
            this.filterSerialPortByManufacturerCheckBox.TabIndex = 26;
            this.filterSerialPortByManufacturerCheckBox.Text = "Prompt only for known manufacturers";
            this.filterSerialPortByManufacturerCheckBox.UseVisualStyleBackColor = true;
            // 
            // autoDetectPanel
            // 
            this.autoDetectPanel.AutoSize = true;
            this.autoDetectPanel.Location = new System.Drawing.Point(27, 445);
            this.autoDetectPanel.Name = "autoDetectPanel";
            this.autoDetectPanel.Size = new System.Drawing.Size(232, 17);
            this.autoDetectPanel.TabIndex = 25;
            this.autoDetectPanel.Text = "Auto detect panel on new COM (Serial) Port";
            this.autoDetectPanel.UseVisualStyleBackColor = true;
            // 
            // detectNewComport
            // 
            this.detectNewComport.AutoSize = true;
            this.detectNewComport.Location = new System.Drawing.Point(27, 422);
            this.detectNewComport.Name = "detectNewComport";
            this.detectNewComport.Size = new System.Drawing.Size(165, 17);
            this.detectNewComport.TabIndex = 24;
            this.detectNewComport.Text = "Detect new COM (Serial) Port";
            this.detectNewComport.UseVisualStyleBackColor = true;
            // 
            // comportsLabel
            // 
            this.comportsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comportsLabel.BackColor = System.Drawing.Color.AliceBlue;
            this.comportsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comportsLabel.Location = new System.Drawing.Point(3, 401);
            this.comportsLabel.Name = "comportsLabel";
            this.comportsLabel.Size = new System.Drawing.Size(419, 18);
            this.comportsLabel.TabIndex = 23;
            this.comportsLabel.Text = "Serial Port";
            // 
            // webSARolesVisibleCheckbox
            // 
            this.webSARolesVisibleCheckbox.AutoSize = true;
            this.webSARolesVisibleCheckbox.Location = new System.Drawing.Point(27, 229);
            this.webSARolesVisibleCheckbox.Name = "webSARolesVisibleCheckbox";
            this.webSARolesVisibleCheckbox.Size = new System.Drawing.Size(192, 17);
            this.webSARolesVisibleCheckbox.TabIndex = 22;
            this.webSARolesVisibleCheckbox.Text = "show webSA roles (DEBUG ONLY)";
            this.webSARolesVisibleCheckbox.UseVisualStyleBackColor = true;
            // 
            // disableAutoErrorCheck
            // 
            this.disableAutoErrorCheck.AutoSize = true;
            this.disableAutoErrorCheck.Location = new System.Drawing.Point(27, 351);
            this.disableAutoErrorCheck.Name = "disableAutoErrorCheck";
            this.disableAutoErrorCheck.Size = new System.Drawing.Size(165, 17);
            this.disableAutoErrorCheck.TabIndex = 21;
            this.disableAutoErrorCheck.Text = "disable automatic error check";
            this.disableAutoErrorCheck.UseVisualStyleBackColor = true;
            // 
            // OptionsControlGeneral
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2);
            this.Name = "OptionsControlGeneral";
            this.Size = new System.Drawing.Size(428, 737);
            this.Load += new System.EventHandler(this.OptionsControlGeneral_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pageSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.batchProgrammingThreads)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox quickLaunchCheckbox;
        private System.Windows.Forms.CheckBox toolBarsCheckbox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown pageSize;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox strongPasswords;
        private System.Windows.Forms.CheckBox passwordsExpire;
        private System.Windows.Forms.NumericUpDown passwordLength;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button resetPreferences;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown batchProgrammingThreads;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.CheckBox sectionNumbersCheckbox;
        private System.Windows.Forms.CheckBox worksheetView;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox disableAutoErrorCheck;
        private System.Windows.Forms.CheckBox webSARolesVisibleCheckbox;
        private System.Windows.Forms.CheckBox autoDetectPanel;
        private System.Windows.Forms.CheckBox detectNewComport;
        private System.Windows.Forms.Label comportsLabel;
        private System.Windows.Forms.CheckBox filterSerialPortByManufacturerCheckBox;
    }
}
