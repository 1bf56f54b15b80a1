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
        private System.Windows.Forms.ListBox lstConsole;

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
            this.lstConsole = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // lstConsole
            // 
            this.lstConsole.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstConsole.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lstConsole.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lstConsole.IntegralHeight = false;
            this.lstConsole.Name = "lstConsole";
            this.lstConsole.TabIndex = 0;
            this.lstConsole.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lstConsole_DrawItem);
            // 
            // FormDebugConsole
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 320);
            this.Controls.Add(this.lstConsole);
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

            lstConsole.Items.Add(e);
            if (this.Visible)
                ScrollToEnd();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
                ScrollToEnd();
        }

        /// <summary>
        /// Keeps the newest line in view at the bottom.
        /// </summary>
        private void ScrollToEnd()
        {
            lstConsole.TopIndex = Math.Max(0, lstConsole.Items.Count - lstConsole.ClientSize.Height / lstConsole.ItemHeight);
        }

        /// <summary>
        /// Each line is the DebugMessageEventArgs it came in, drawn in its colour.
        /// </summary>
        private void lstConsole_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                DebugMessageEventArgs line = (DebugMessageEventArgs)lstConsole.Items[e.Index];
                using (Brush brush = new SolidBrush(line.Color))
                    e.Graphics.DrawString(line.Message, e.Font, brush, e.Bounds);
            }
        }
    }
}
