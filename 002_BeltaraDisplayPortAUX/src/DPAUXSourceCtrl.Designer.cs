namespace Beltara.DisplayPort.AUX
{
    partial class DPAUXSourceCtrl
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
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSrcExitTestMode = new System.Windows.Forms.Button();
            this.gbDUTSettings = new System.Windows.Forms.GroupBox();
            this.btnSourceApply = new System.Windows.Forms.Button();
            this.gbSSC = new System.Windows.Forms.GroupBox();
            this.rdobtnDisable = new System.Windows.Forms.RadioButton();
            this.rdobtnSSCEnabled = new System.Windows.Forms.RadioButton();
            this.gbPreemphasis = new System.Windows.Forms.GroupBox();
            this.rdobtn95dB = new System.Windows.Forms.RadioButton();
            this.rdobtn6dB = new System.Windows.Forms.RadioButton();
            this.rdobtn35dB = new System.Windows.Forms.RadioButton();
            this.rdobtnNone = new System.Windows.Forms.RadioButton();
            this.gbVoltage = new System.Windows.Forms.GroupBox();
            this.rdobtn1200mV = new System.Windows.Forms.RadioButton();
            this.rdobtn800mV = new System.Windows.Forms.RadioButton();
            this.rdobtn600mV = new System.Windows.Forms.RadioButton();
            this.rdobtn400mV = new System.Windows.Forms.RadioButton();
            this.gbDataPattern = new System.Windows.Forms.GroupBox();
            this.rdobtnPRBS7 = new System.Windows.Forms.RadioButton();
            this.rdobtnD10_2 = new System.Windows.Forms.RadioButton();
            this.gbDataRate = new System.Windows.Forms.GroupBox();
            this.rdobtnRBRRate = new System.Windows.Forms.RadioButton();
            this.rdobtnHBRRate = new System.Windows.Forms.RadioButton();
            this.gbSourceSiliconType = new System.Windows.Forms.GroupBox();
            this.cmboSourceVendor = new System.Windows.Forms.ComboBox();
            this.gbDUTSettings.SuspendLayout();
            this.gbSSC.SuspendLayout();
            this.gbPreemphasis.SuspendLayout();
            this.gbVoltage.SuspendLayout();
            this.gbDataPattern.SuspendLayout();
            this.gbDataRate.SuspendLayout();
            this.gbSourceSiliconType.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSrcExitTestMode
            // 
            this.btnSrcExitTestMode.Location = new System.Drawing.Point(172, 24);
            this.btnSrcExitTestMode.Name = "btnSrcExitTestMode";
            this.btnSrcExitTestMode.Size = new System.Drawing.Size(100, 33);
            this.btnSrcExitTestMode.TabIndex = 2;
            this.btnSrcExitTestMode.Text = "Exit Test Mode";
            this.btnSrcExitTestMode.UseVisualStyleBackColor = true;
            this.btnSrcExitTestMode.Click += new System.EventHandler(this.btnSrcExitTestMode_Click);
            // 
            // gbDUTSettings
            // 
            this.gbDUTSettings.Controls.Add(this.btnSourceApply);
            this.gbDUTSettings.Controls.Add(this.gbSSC);
            this.gbDUTSettings.Controls.Add(this.gbPreemphasis);
            this.gbDUTSettings.Controls.Add(this.gbVoltage);
            this.gbDUTSettings.Controls.Add(this.gbDataPattern);
            this.gbDUTSettings.Controls.Add(this.gbDataRate);
            this.gbDUTSettings.Location = new System.Drawing.Point(8, 76);
            this.gbDUTSettings.Name = "gbDUTSettings";
            this.gbDUTSettings.Size = new System.Drawing.Size(306, 230);
            this.gbDUTSettings.TabIndex = 1;
            this.gbDUTSettings.TabStop = false;
            this.gbDUTSettings.Text = "DUT Settings";
            // 
            // btnSourceApply
            // 
            this.btnSourceApply.Location = new System.Drawing.Point(166, 169);
            this.btnSourceApply.Name = "btnSourceApply";
            this.btnSourceApply.Size = new System.Drawing.Size(100, 33);
            this.btnSourceApply.TabIndex = 5;
            this.btnSourceApply.Text = "Apply";
            this.btnSourceApply.UseVisualStyleBackColor = true;
            this.btnSourceApply.Click += new System.EventHandler(this.btnSourceApply_Click);
            // 
            // gbSSC
            // 
            this.gbSSC.Controls.Add(this.rdobtnDisable);
            this.gbSSC.Controls.Add(this.rdobtnSSCEnabled);
            this.gbSSC.Location = new System.Drawing.Point(12, 156);
            this.gbSSC.Name = "gbSSC";
            this.gbSSC.Size = new System.Drawing.Size(116, 59);
            this.gbSSC.TabIndex = 4;
            this.gbSSC.TabStop = false;
            this.gbSSC.Text = "SSC";
            // 
            // rdobtnDisable
            // 
            this.rdobtnDisable.AutoSize = true;
            this.rdobtnDisable.Location = new System.Drawing.Point(8, 36);
            this.rdobtnDisable.Name = "rdobtnDisable";
            this.rdobtnDisable.Size = new System.Drawing.Size(60, 17);
            this.rdobtnDisable.TabIndex = 1;
            this.rdobtnDisable.Text = "Disable";
            this.rdobtnDisable.UseVisualStyleBackColor = true;
            // 
            // rdobtnSSCEnabled
            // 
            this.rdobtnSSCEnabled.AutoSize = true;
            this.rdobtnSSCEnabled.Checked = true;
            this.rdobtnSSCEnabled.Location = new System.Drawing.Point(8, 16);
            this.rdobtnSSCEnabled.Name = "rdobtnSSCEnabled";
            this.rdobtnSSCEnabled.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdobtnSSCEnabled.Size = new System.Drawing.Size(58, 17);
            this.rdobtnSSCEnabled.TabIndex = 0;
            this.rdobtnSSCEnabled.TabStop = true;
            this.rdobtnSSCEnabled.Text = "Enable";
            this.rdobtnSSCEnabled.UseVisualStyleBackColor = true;
            // 
            // gbPreemphasis
            // 
            this.gbPreemphasis.Controls.Add(this.rdobtn95dB);
            this.gbPreemphasis.Controls.Add(this.rdobtn6dB);
            this.gbPreemphasis.Controls.Add(this.rdobtn35dB);
            this.gbPreemphasis.Controls.Add(this.rdobtnNone);
            this.gbPreemphasis.Location = new System.Drawing.Point(140, 88);
            this.gbPreemphasis.Name = "gbPreemphasis";
            this.gbPreemphasis.Size = new System.Drawing.Size(152, 60);
            this.gbPreemphasis.TabIndex = 3;
            this.gbPreemphasis.TabStop = false;
            this.gbPreemphasis.Text = "Pre-emphasis";
            // 
            // rdobtn95dB
            // 
            this.rdobtn95dB.AutoSize = true;
            this.rdobtn95dB.Location = new System.Drawing.Point(80, 36);
            this.rdobtn95dB.Name = "rdobtn95dB";
            this.rdobtn95dB.Size = new System.Drawing.Size(56, 17);
            this.rdobtn95dB.TabIndex = 3;
            this.rdobtn95dB.Text = "9.5 dB";
            this.rdobtn95dB.UseVisualStyleBackColor = true;
            // 
            // rdobtn6dB
            // 
            this.rdobtn6dB.AutoSize = true;
            this.rdobtn6dB.Location = new System.Drawing.Point(8, 36);
            this.rdobtn6dB.Name = "rdobtn6dB";
            this.rdobtn6dB.Size = new System.Drawing.Size(56, 17);
            this.rdobtn6dB.TabIndex = 2;
            this.rdobtn6dB.Text = "6.0 dB";
            this.rdobtn6dB.UseVisualStyleBackColor = true;
            // 
            // rdobtn35dB
            // 
            this.rdobtn35dB.AutoSize = true;
            this.rdobtn35dB.Location = new System.Drawing.Point(80, 16);
            this.rdobtn35dB.Name = "rdobtn35dB";
            this.rdobtn35dB.Size = new System.Drawing.Size(56, 17);
            this.rdobtn35dB.TabIndex = 1;
            this.rdobtn35dB.Text = "3.5 dB";
            this.rdobtn35dB.UseVisualStyleBackColor = true;
            // 
            // rdobtnNone
            // 
            this.rdobtnNone.AutoSize = true;
            this.rdobtnNone.Checked = true;
            this.rdobtnNone.Location = new System.Drawing.Point(8, 16);
            this.rdobtnNone.Name = "rdobtnNone";
            this.rdobtnNone.Size = new System.Drawing.Size(51, 17);
            this.rdobtnNone.TabIndex = 0;
            this.rdobtnNone.TabStop = true;
            this.rdobtnNone.Text = "None";
            this.rdobtnNone.UseVisualStyleBackColor = true;
            // 
            // gbVoltage
            // 
            this.gbVoltage.Controls.Add(this.rdobtn1200mV);
            this.gbVoltage.Controls.Add(this.rdobtn800mV);
            this.gbVoltage.Controls.Add(this.rdobtn600mV);
            this.gbVoltage.Controls.Add(this.rdobtn400mV);
            this.gbVoltage.Location = new System.Drawing.Point(140, 20);
            this.gbVoltage.Name = "gbVoltage";
            this.gbVoltage.Size = new System.Drawing.Size(152, 60);
            this.gbVoltage.TabIndex = 1;
            this.gbVoltage.TabStop = false;
            this.gbVoltage.Text = "Voltage";
            // 
            // rdobtn1200mV
            // 
            this.rdobtn1200mV.AutoSize = true;
            this.rdobtn1200mV.Location = new System.Drawing.Point(80, 36);
            this.rdobtn1200mV.Name = "rdobtn1200mV";
            this.rdobtn1200mV.Size = new System.Drawing.Size(67, 17);
            this.rdobtn1200mV.TabIndex = 3;
            this.rdobtn1200mV.Text = "1200 mV";
            this.rdobtn1200mV.UseVisualStyleBackColor = true;
            // 
            // rdobtn800mV
            // 
            this.rdobtn800mV.AutoSize = true;
            this.rdobtn800mV.Location = new System.Drawing.Point(8, 36);
            this.rdobtn800mV.Name = "rdobtn800mV";
            this.rdobtn800mV.Size = new System.Drawing.Size(61, 17);
            this.rdobtn800mV.TabIndex = 2;
            this.rdobtn800mV.Text = "800 mV";
            this.rdobtn800mV.UseVisualStyleBackColor = true;
            // 
            // rdobtn600mV
            // 
            this.rdobtn600mV.AutoSize = true;
            this.rdobtn600mV.Location = new System.Drawing.Point(80, 16);
            this.rdobtn600mV.Name = "rdobtn600mV";
            this.rdobtn600mV.Size = new System.Drawing.Size(61, 17);
            this.rdobtn600mV.TabIndex = 1;
            this.rdobtn600mV.Text = "600 mV";
            this.rdobtn600mV.UseVisualStyleBackColor = true;
            // 
            // rdobtn400mV
            // 
            this.rdobtn400mV.AutoSize = true;
            this.rdobtn400mV.Checked = true;
            this.rdobtn400mV.Location = new System.Drawing.Point(8, 16);
            this.rdobtn400mV.Name = "rdobtn400mV";
            this.rdobtn400mV.Size = new System.Drawing.Size(61, 17);
            this.rdobtn400mV.TabIndex = 0;
            this.rdobtn400mV.TabStop = true;
            this.rdobtn400mV.Text = "400 mV";
            this.rdobtn400mV.UseVisualStyleBackColor = true;
            // 
            // gbDataPattern
            // 
            this.gbDataPattern.Controls.Add(this.rdobtnPRBS7);
            this.gbDataPattern.Controls.Add(this.rdobtnD10_2);
            this.gbDataPattern.Location = new System.Drawing.Point(12, 88);
            this.gbDataPattern.Name = "gbDataPattern";
            this.gbDataPattern.Size = new System.Drawing.Size(116, 59);
            this.gbDataPattern.TabIndex = 2;
            this.gbDataPattern.TabStop = false;
            this.gbDataPattern.Text = "Data Pattern";
            // 
            // rdobtnPRBS7
            // 
            this.rdobtnPRBS7.AutoSize = true;
            this.rdobtnPRBS7.Location = new System.Drawing.Point(8, 36);
            this.rdobtnPRBS7.Name = "rdobtnPRBS7";
            this.rdobtnPRBS7.Size = new System.Drawing.Size(60, 17);
            this.rdobtnPRBS7.TabIndex = 1;
            this.rdobtnPRBS7.Text = "PRBS7";
            this.rdobtnPRBS7.UseVisualStyleBackColor = true;
            // 
            // rdobtnD10_2
            // 
            this.rdobtnD10_2.AutoSize = true;
            this.rdobtnD10_2.Checked = true;
            this.rdobtnD10_2.Location = new System.Drawing.Point(8, 16);
            this.rdobtnD10_2.Name = "rdobtnD10_2";
            this.rdobtnD10_2.Size = new System.Drawing.Size(54, 17);
            this.rdobtnD10_2.TabIndex = 0;
            this.rdobtnD10_2.TabStop = true;
            this.rdobtnD10_2.Text = "D10.2";
            this.rdobtnD10_2.UseVisualStyleBackColor = true;
            // 
            // gbDataRate
            // 
            this.gbDataRate.Controls.Add(this.rdobtnRBRRate);
            this.gbDataRate.Controls.Add(this.rdobtnHBRRate);
            this.gbDataRate.Location = new System.Drawing.Point(12, 20);
            this.gbDataRate.Name = "gbDataRate";
            this.gbDataRate.Size = new System.Drawing.Size(116, 60);
            this.gbDataRate.TabIndex = 0;
            this.gbDataRate.TabStop = false;
            this.gbDataRate.Text = "Data Rate";
            // 
            // rdobtnRBRRate
            // 
            this.rdobtnRBRRate.AutoSize = true;
            this.rdobtnRBRRate.Location = new System.Drawing.Point(8, 36);
            this.rdobtnRBRRate.Name = "rdobtnRBRRate";
            this.rdobtnRBRRate.Size = new System.Drawing.Size(100, 17);
            this.rdobtnRBRRate.TabIndex = 1;
            this.rdobtnRBRRate.Text = "1.6 Gbps (RBR)";
            this.rdobtnRBRRate.UseVisualStyleBackColor = true;
            // 
            // rdobtnHBRRate
            // 
            this.rdobtnHBRRate.AutoSize = true;
            this.rdobtnHBRRate.Checked = true;
            this.rdobtnHBRRate.Location = new System.Drawing.Point(8, 16);
            this.rdobtnHBRRate.Name = "rdobtnHBRRate";
            this.rdobtnHBRRate.Size = new System.Drawing.Size(100, 17);
            this.rdobtnHBRRate.TabIndex = 0;
            this.rdobtnHBRRate.TabStop = true;
            this.rdobtnHBRRate.Text = "2.7 Gbps (HBR)";
            this.rdobtnHBRRate.UseVisualStyleBackColor = true;
            // 
            // gbSourceSiliconType
            // 
            this.gbSourceSiliconType.Controls.Add(this.cmboSourceVendor);
            this.gbSourceSiliconType.Location = new System.Drawing.Point(8, 8);
            this.gbSourceSiliconType.Name = "gbSourceSiliconType";
            this.gbSourceSiliconType.Size = new System.Drawing.Size(120, 56);
            this.gbSourceSiliconType.TabIndex = 0;
            this.gbSourceSiliconType.TabStop = false;
            this.gbSourceSiliconType.Text = "Silicon Type";
            // 
            // cmboSourceVendor
            // 
            this.cmboSourceVendor.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmboSourceVendor.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmboSourceVendor.DropDownHeight = 55;
            this.cmboSourceVendor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboSourceVendor.FormattingEnabled = true;
            this.cmboSourceVendor.IntegralHeight = false;
            this.cmboSourceVendor.Location = new System.Drawing.Point(18, 24);
            this.cmboSourceVendor.MaxDropDownItems = 5;
            this.cmboSourceVendor.Name = "cmboSourceVendor";
            this.cmboSourceVendor.Size = new System.Drawing.Size(84, 21);
            this.cmboSourceVendor.TabIndex = 0;
            // 
            // DPAUXSourceCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnSrcExitTestMode);
            this.Controls.Add(this.gbDUTSettings);
            this.Controls.Add(this.gbSourceSiliconType);
            this.Name = "DPAUXSourceCtrl";
            this.Size = new System.Drawing.Size(394, 394);
            this.gbDUTSettings.ResumeLayout(false);
            this.gbSSC.ResumeLayout(false);
            this.gbSSC.PerformLayout();
            this.gbPreemphasis.ResumeLayout(false);
            this.gbPreemphasis.PerformLayout();
            this.gbVoltage.ResumeLayout(false);
            this.gbVoltage.PerformLayout();
            this.gbDataPattern.ResumeLayout(false);
            this.gbDataPattern.PerformLayout();
            this.gbDataRate.ResumeLayout(false);
            this.gbDataRate.PerformLayout();
            this.gbSourceSiliconType.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnSrcExitTestMode;
        private System.Windows.Forms.GroupBox gbDUTSettings;
        private System.Windows.Forms.Button btnSourceApply;
        private System.Windows.Forms.GroupBox gbSSC;
        private System.Windows.Forms.RadioButton rdobtnDisable;
        private System.Windows.Forms.RadioButton rdobtnSSCEnabled;
        private System.Windows.Forms.GroupBox gbPreemphasis;
        private System.Windows.Forms.RadioButton rdobtn95dB;
        private System.Windows.Forms.RadioButton rdobtn6dB;
        private System.Windows.Forms.RadioButton rdobtn35dB;
        private System.Windows.Forms.RadioButton rdobtnNone;
        private System.Windows.Forms.GroupBox gbVoltage;
        private System.Windows.Forms.RadioButton rdobtn1200mV;
        private System.Windows.Forms.RadioButton rdobtn800mV;
        private System.Windows.Forms.RadioButton rdobtn600mV;
        private System.Windows.Forms.RadioButton rdobtn400mV;
        private System.Windows.Forms.GroupBox gbDataPattern;
        private System.Windows.Forms.RadioButton rdobtnPRBS7;
        private System.Windows.Forms.RadioButton rdobtnD10_2;
        private System.Windows.Forms.GroupBox gbDataRate;
        private System.Windows.Forms.RadioButton rdobtnRBRRate;
        private System.Windows.Forms.RadioButton rdobtnHBRRate;
        private System.Windows.Forms.GroupBox gbSourceSiliconType;
        private System.Windows.Forms.ComboBox cmboSourceVendor;
    }
}
