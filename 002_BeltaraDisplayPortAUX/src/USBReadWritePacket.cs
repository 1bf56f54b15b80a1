/*
 * Reads eight hex bytes typed into the text box, separated by space, comma, period or colon, and
 * sends them as one 8-byte USB packet through the static DPAuxControllerManager.Write. The write
 * button parses the text, packs the bytes into a long with the first byte lowest, copies it to
 * unmanaged memory and then frees that memory. The clear button only empties the text box.
 */
using System;
using System.Drawing;

using System.Windows.Forms;
using System.Runtime.InteropServices;
using Beltara.DisplayPort.USB;

namespace Beltara.DisplayPort.AUX
{
    public class USBReadWritePacket : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.TextBox USBRWtextBox;
        private System.Windows.Forms.Button USBRW_Clear_Packet_btn;
        private System.Windows.Forms.Button btnUsbWritePacket;
        private System.Windows.Forms.Label label1;

        DPAuxControllerManager mDpAuxManager;


        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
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
            this.USBRWtextBox = new System.Windows.Forms.TextBox();
            this.USBRW_Clear_Packet_btn = new System.Windows.Forms.Button();
            this.btnUsbWritePacket = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // USBRWtextBox
            // 
            this.USBRWtextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.USBRWtextBox.Location = new System.Drawing.Point(42, 92);
            this.USBRWtextBox.Name = "USBRWtextBox";
            this.USBRWtextBox.Size = new System.Drawing.Size(187, 22);
            this.USBRWtextBox.TabIndex = 0;
            this.USBRWtextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // USBRW_Clear_Packet_btn
            // 
            this.USBRW_Clear_Packet_btn.Location = new System.Drawing.Point(91, 119);
            this.USBRW_Clear_Packet_btn.Name = "USBRW_Clear_Packet_btn";
            this.USBRW_Clear_Packet_btn.Size = new System.Drawing.Size(89, 22);
            this.USBRW_Clear_Packet_btn.TabIndex = 10;
            this.USBRW_Clear_Packet_btn.Text = "Clear Packet";
            this.USBRW_Clear_Packet_btn.Click += new System.EventHandler(this.USBRW_Clear_Packet_btn_Click_1);
            // 
            // btnUsbWritePacket
            // 
            this.btnUsbWritePacket.Location = new System.Drawing.Point(91, 157);
            this.btnUsbWritePacket.Name = "btnUsbWritePacket";
            this.btnUsbWritePacket.Size = new System.Drawing.Size(89, 22);
            this.btnUsbWritePacket.TabIndex = 11;
            this.btnUsbWritePacket.Text = "UsbWrite";
            this.btnUsbWritePacket.Click += new System.EventHandler(this.btnUsbWritePacket_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(29, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(214, 68);
            this.label1.TabIndex = 12;
            this.label1.Text = "USB Write Packet. Enter the values for an 8-byte packet, separated by comma, colo" +
                "n, period or space. Command value is the leftmost byte.";
            // 
            // USBReadWritePacket
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(270, 191);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnUsbWritePacket);
            this.Controls.Add(this.USBRW_Clear_Packet_btn);
            this.Controls.Add(this.USBRWtextBox);
            this.Name = "USBReadWritePacket";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "USBReadWritePacket";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public DPAuxControllerManager mDpAuxManagerObject
        {
            set
            {
                mDpAuxManager = value;
            }
        }


        public USBReadWritePacket ()
        {
             InitializeComponent();
             USBRWtextBox.Text = "";
        }

        private void btnUsbWritePacket_Click(object sender, System.EventArgs e)
        {
            byte[] writeBytes = new byte[8];
            try
            {
                // With empty text the parse step is skipped and the packet stays all zero bytes.
                if (USBRWtextBox.Text.Length != 0)
                {
                    char[] charSeparators = new char[] {' ', ',', '.', ':'};

                    String s = USBRWtextBox.Text;
                    // Split keeps empty entries, so two separators in a row, as in "01, 02", add
                    // an empty token; the count then differs from 8 and the user is shown the
                    // message below.
                    string[] tstArray = s.Split (charSeparators);

                    if (tstArray.Length == 8)
                    {
                        byte cnt = 0;
                        foreach (string strHex in tstArray)
                        {
                            // Tokens take no "0x" prefix; a value above FF or a non-hex token
                            // throws, and the catch below reports it.
                            writeBytes[cnt++] = byte.Parse(strHex, System.Globalization.NumberStyles.HexNumber);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Packet entry must be exactly 8 bytes separated\nby space, colon, period or comma");
                        return;
                    }
                }

                // Shifting up from byte 7 leaves byte 0 in the lowest bits: entering 01 02 03 04
                // 05 06 07 08 gives 0x0807060504030201, which a little-endian WriteInt64 lays out
                // in memory in the order entered.
                long x = 0x0L;
                x |= writeBytes[7]; 
                x = (x << 8) | writeBytes[6];
                x = (x << 8) | writeBytes[5];
                x = (x << 8) | writeBytes[4];
                x = (x << 8) | writeBytes[3];
                x = (x << 8) | writeBytes[2];
                x = (x << 8) | writeBytes[1];
                x = (x << 8) | writeBytes[0]; 

                IntPtr ptrTo = Marshal.AllocHGlobal(8);
                Marshal.WriteInt64(ptrTo, x);
                if (!DPAuxControllerManager.Write(ptrTo, 8))
                {
                    MessageBox.Show("USB Write Failed");
                }
                Marshal.FreeHGlobal(ptrTo);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void USBRW_Clear_Packet_btn_Click_1(object sender, System.EventArgs e)
        {
            USBRWtextBox.Text = "";
        }
    }
}
