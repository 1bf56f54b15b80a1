namespace Beltara.DisplayPort.AUX
{
    partial class FormDPAuxController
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
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.menuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDebugConsole = new System.Windows.Forms.ToolStripMenuItem();
            this.menuUsbWritePacket = new System.Windows.Forms.ToolStripMenuItem();
            this.menuUsbReadWrite = new System.Windows.Forms.ToolStripMenuItem();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tabSource = new System.Windows.Forms.TabPage();
            this.ctrlSource = new Beltara.DisplayPort.AUX.DPAUXSourceCtrl();
            this.tabSink = new System.Windows.Forms.TabPage();
            this.ctrlSink = new Beltara.DisplayPort.AUX.DPAuxSinkCtrl();
            this.tabDiagnostics = new System.Windows.Forms.TabPage();
            this.ctrlDiagnostics = new Beltara.DisplayPort.AUX.DPAuxDiagnosticsCtrl();
            this.statusMain = new System.Windows.Forms.StatusStrip();
            this.lblAction = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblProgress = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuMain.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.tabSource.SuspendLayout();
            this.tabSink.SuspendLayout();
            this.tabDiagnostics.SuspendLayout();
            this.statusMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuMain
            // 
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuTools});
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Size = new System.Drawing.Size(402, 24);
            this.menuMain.TabIndex = 0;
            // 
            // menuTools
            // 
            this.menuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDebugConsole,
            this.menuUsbWritePacket,
            this.menuUsbReadWrite});
            this.menuTools.Name = "menuTools";
            this.menuTools.Size = new System.Drawing.Size(48, 20);
            this.menuTools.Text = "&Tools";
            // 
            // menuDebugConsole
            // 
            this.menuDebugConsole.Name = "menuDebugConsole";
            this.menuDebugConsole.Size = new System.Drawing.Size(180, 22);
            this.menuDebugConsole.Text = "&Debug Console";
            this.menuDebugConsole.Click += new System.EventHandler(this.menuDebugConsole_Click);
            // 
            // menuUsbWritePacket
            // 
            this.menuUsbWritePacket.Name = "menuUsbWritePacket";
            this.menuUsbWritePacket.Size = new System.Drawing.Size(180, 22);
            this.menuUsbWritePacket.Text = "USB &Write Packet...";
            this.menuUsbWritePacket.Click += new System.EventHandler(this.menuUsbWritePacket_Click);
            // 
            // menuUsbReadWrite
            // 
            this.menuUsbReadWrite.Name = "menuUsbReadWrite";
            this.menuUsbReadWrite.Size = new System.Drawing.Size(180, 22);
            this.menuUsbReadWrite.Text = "USB &Read/Write...";
            this.menuUsbReadWrite.Click += new System.EventHandler(this.menuUsbReadWrite_Click);
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.tabSource);
            this.tabMain.Controls.Add(this.tabSink);
            this.tabMain.Controls.Add(this.tabDiagnostics);
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Location = new System.Drawing.Point(0, 24);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(402, 420);
            this.tabMain.TabIndex = 1;
            // 
            // tabSource
            // 
            this.tabSource.Controls.Add(this.ctrlSource);
            this.tabSource.Location = new System.Drawing.Point(4, 22);
            this.tabSource.Name = "tabSource";
            this.tabSource.Size = new System.Drawing.Size(394, 394);
            this.tabSource.TabIndex = 0;
            this.tabSource.Text = "Source Test";
            this.tabSource.UseVisualStyleBackColor = true;
            // 
            // ctrlSource
            // 
            this.ctrlSource.Location = new System.Drawing.Point(0, 0);
            this.ctrlSource.Name = "ctrlSource";
            this.ctrlSource.Size = new System.Drawing.Size(394, 394);
            this.ctrlSource.TabIndex = 0;
            // 
            // tabSink
            // 
            this.tabSink.Controls.Add(this.ctrlSink);
            this.tabSink.Location = new System.Drawing.Point(4, 22);
            this.tabSink.Name = "tabSink";
            this.tabSink.Size = new System.Drawing.Size(394, 394);
            this.tabSink.TabIndex = 1;
            this.tabSink.Text = "Sink Test";
            this.tabSink.UseVisualStyleBackColor = true;
            // 
            // ctrlSink
            // 
            this.ctrlSink.Location = new System.Drawing.Point(0, 0);
            this.ctrlSink.Name = "ctrlSink";
            this.ctrlSink.Size = new System.Drawing.Size(394, 394);
            this.ctrlSink.TabIndex = 0;
            // 
            // tabDiagnostics
            // 
            this.tabDiagnostics.Controls.Add(this.ctrlDiagnostics);
            this.tabDiagnostics.Location = new System.Drawing.Point(4, 22);
            this.tabDiagnostics.Name = "tabDiagnostics";
            this.tabDiagnostics.Size = new System.Drawing.Size(394, 394);
            this.tabDiagnostics.TabIndex = 2;
            this.tabDiagnostics.Text = "Diagnostics";
            this.tabDiagnostics.UseVisualStyleBackColor = true;
            // 
            // ctrlDiagnostics
            // 
            this.ctrlDiagnostics.Location = new System.Drawing.Point(0, 0);
            this.ctrlDiagnostics.Name = "ctrlDiagnostics";
            this.ctrlDiagnostics.Size = new System.Drawing.Size(394, 394);
            this.ctrlDiagnostics.TabIndex = 0;
            // 
            // statusMain
            // 
            this.statusMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblAction,
            this.lblProgress});
            this.statusMain.Location = new System.Drawing.Point(0, 444);
            this.statusMain.Name = "statusMain";
            this.statusMain.Size = new System.Drawing.Size(402, 22);
            this.statusMain.TabIndex = 2;
            // 
            // lblAction
            // 
            this.lblAction.Name = "lblAction";
            this.lblAction.Size = new System.Drawing.Size(0, 17);
            // 
            // lblProgress
            // 
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(0, 17);
            // 
            // FormDPAuxController
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(402, 466);
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.statusMain);
            this.Controls.Add(this.menuMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuMain;
            this.MaximizeBox = false;
            this.Name = "FormDPAuxController";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DisplayPort AUX Control";
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.tabMain.ResumeLayout(false);
            this.tabSource.ResumeLayout(false);
            this.tabSink.ResumeLayout(false);
            this.tabDiagnostics.ResumeLayout(false);
            this.statusMain.ResumeLayout(false);
            this.statusMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuMain;
        private System.Windows.Forms.ToolStripMenuItem menuTools;
        private System.Windows.Forms.ToolStripMenuItem menuDebugConsole;
        private System.Windows.Forms.ToolStripMenuItem menuUsbWritePacket;
        private System.Windows.Forms.ToolStripMenuItem menuUsbReadWrite;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tabSource;
        private Beltara.DisplayPort.AUX.DPAUXSourceCtrl ctrlSource;
        private System.Windows.Forms.TabPage tabSink;
        private Beltara.DisplayPort.AUX.DPAuxSinkCtrl ctrlSink;
        private System.Windows.Forms.TabPage tabDiagnostics;
        private Beltara.DisplayPort.AUX.DPAuxDiagnosticsCtrl ctrlDiagnostics;
        private System.Windows.Forms.StatusStrip statusMain;
        private System.Windows.Forms.ToolStripStatusLabel lblAction;
        private System.Windows.Forms.ToolStripStatusLabel lblProgress;
    }
}
