using System;
using System.Drawing;
using System.Windows.Forms;

using Beltara.DisplayPort.USB;

namespace Beltara.DisplayPort.AUX
{
    /// <summary>
    /// Shows one line for every packet sent to (-> : ) or received from (<- : ) the DP-AUX
    /// controller: the command's name and the packet's bytes, or for a hot-plug interrupt its event,
    /// as in "<- : HPD,         HPD_PLUG". Closing the window only hides it, so lines keep coming.
    /// </summary>
    public class FormDebugConsole : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.RichTextBox rtbConsole;

        private DPAuxControllerManager.DataReport mDataReport;

        public FormDebugConsole()
        {
            InitializeComponent();

            // The handle lets lines from other threads be posted before the window is first shown.
            this.CreateHandle();

            mDataReport = new DPAuxControllerManager.DataReport(this.OnDataReport);
            DPAuxControllerManager.OnDataReport += mDataReport;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                DPAuxControllerManager.OnDataReport -= mDataReport;

                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.rtbConsole = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // rtbConsole
            // 
            this.rtbConsole.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbConsole.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.rtbConsole.Name = "rtbConsole";
            this.rtbConsole.TabIndex = 0;
            this.rtbConsole.Text = "";
            this.rtbConsole.WordWrap = false;
            // 
            // FormDebugConsole
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 320);
            this.Controls.Add(this.rtbConsole);
            this.Name = "FormDebugConsole";
            this.Text = "Debug Console";
            this.ResumeLayout(false);

        }
        #endregion

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Raised on the thread that sent or received the packet.
        /// </summary>
        private void OnDataReport(object oSender, DataReportArgs e)
        {
            DPAuxControllerUsbData usbData = e.UsbData;
            string strDir = usbData.DirChange ? "-> : " : "<- : ";

            if (!usbData.DirChange && usbData.CommandCode == (byte)FPGACommand.HOTPLUG_DETECT_INT)
            {
                string strEvent = ((HotPlugEventType)usbData.Packet[1]).ToString();
                AddLine(this, new DebugMessageEventArgs(string.Format("{0}{1,-13}{2}", strDir, "HPD,", strEvent), Color.Red));
            }
            else
            {
                string strName = ((FPGACommand)usbData.CommandCode).ToString() + ",";
                string strBytes = BitConverter.ToString(usbData.Packet).Replace('-', ' ');
                AddLine(this, new DebugMessageEventArgs(string.Format("{0}{1,-20}{2}", strDir, strName, strBytes),
                                                        usbData.DirChange ? Color.Blue : Color.DarkGreen));
            }
        }

        private void AddLine(object oSender, DebugMessageEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<DebugMessageEventArgs>(AddLine), new object[] { oSender, e });
                return;
            }

            int nStart = rtbConsole.TextLength;
            rtbConsole.AppendText(e.Message + Environment.NewLine);
            rtbConsole.Select(nStart, e.Message.Length);
            rtbConsole.SelectionColor = e.Color;
            rtbConsole.Select(rtbConsole.TextLength, 0);
        }
    }
}
