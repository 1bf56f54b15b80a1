using System;
using System.Globalization;
using System.Windows ;
using System.Windows.Forms;

namespace Beltara.DisplayPort.AUX
{

    public class UsbReadWrite:Form
    {
           Beltara.DisplayPort.USB.DPAuxControllerManager mDpAuxManager;

        private System.ComponentModel.Container components;
        private System.Windows.Forms.Button btnUsbWrite;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtUsbWriteData7;
        private System.Windows.Forms.TextBox txtUsbWriteData6;
        private System.Windows.Forms.TextBox txtUsbWriteData5;
        private System.Windows.Forms.TextBox txtUsbWriteData4;
        private System.Windows.Forms.TextBox txtUsbWriteData3;
        private System.Windows.Forms.TextBox txtUsbWriteData2;
        private System.Windows.Forms.TextBox txtUsbWriteData1;
        private System.Windows.Forms.TextBox txtUsbWriteData0;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button USBReadWrite_btn;


        //Constructor
        public UsbReadWrite()
        {
       
            InitializeComponent();
            ClearCommandEntries();      
        }

        private void btnUsbWrite_Click(object sender, System.EventArgs e)
        {
            byte[] byWriteData = new byte[8];
                 
          try
            {
                    byWriteData[0] = Byte.Parse(txtUsbWriteData0.Text, NumberStyles.HexNumber);
                    byWriteData[1] = Byte.Parse(txtUsbWriteData1.Text, NumberStyles.HexNumber);
                    byWriteData[2] = Byte.Parse(txtUsbWriteData2.Text, NumberStyles.HexNumber);
                    byWriteData[3] = Byte.Parse(txtUsbWriteData3.Text, NumberStyles.HexNumber);
                    byWriteData[4] = Byte.Parse(txtUsbWriteData4.Text, NumberStyles.HexNumber);
                    byWriteData[5] = Byte.Parse(txtUsbWriteData5.Text, NumberStyles.HexNumber);
                    byWriteData[6] = Byte.Parse(txtUsbWriteData6.Text, NumberStyles.HexNumber);
                    byWriteData[7] = Byte.Parse(txtUsbWriteData7.Text, NumberStyles.HexNumber);

                long lValue = 0;
                lValue |= byWriteData[7];
                lValue = (lValue << 8) | byWriteData[6];
                lValue = (lValue << 8) | byWriteData[5];
                lValue = (lValue << 8) | byWriteData[4];
                lValue = (lValue << 8) | byWriteData[3];
                lValue = (lValue << 8) | byWriteData[2];
                lValue = (lValue << 8) | byWriteData[1];
                lValue = (lValue << 8) | byWriteData[0];


                IntPtr pUnmanagedWriteCommand = System.Runtime.InteropServices.Marshal.AllocHGlobal(8);
                System.Runtime.InteropServices.Marshal.WriteInt64(pUnmanagedWriteCommand, lValue);

                if (!Beltara.DisplayPort.USB.DPAuxControllerManager.Write(pUnmanagedWriteCommand, 8))
                    {
                        MessageBox.Show("USB Write Failed");
                    }

                System.Runtime.InteropServices.Marshal.FreeHGlobal(pUnmanagedWriteCommand);
                
            }

            catch(System.Exception d)

        {
                  MessageBox.Show(d.ToString());
            }

            }
        public USB.DPAuxControllerManager mDpAuxManagerObject
        {
                   set {
                       mDpAuxManager = value;
              }
        }

        private void label9_Click(object sender, System.EventArgs e)
        {

        }

        //clear command
        private void USBReadWrite_btn_Click(object sender, System.EventArgs e)
        {
            ClearCommandEntries();
        }


        //clear command entries
        private void ClearCommandEntries()
        {
            txtUsbWriteData0.Text = "0";
            txtUsbWriteData1.Text = "0";
            txtUsbWriteData2.Text = "0";
            txtUsbWriteData3.Text = "0";
            txtUsbWriteData4.Text = "0";
            txtUsbWriteData5.Text = "0";
            txtUsbWriteData6.Text = "0";
            txtUsbWriteData7.Text = "0";
        }

        //Cleaning the ressources.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        //This method is required for Visual Designer support, do not modify the following
        //method using the Code Editor.
        private void InitializeComponent()
        {
           
            this.txtUsbWriteData7 = new System.Windows.Forms.TextBox();
            this.btnUsbWrite = new System.Windows.Forms.Button();
            this.txtUsbWriteData6 = new System.Windows.Forms.TextBox();
            this.txtUsbWriteData5 = new System.Windows.Forms.TextBox();
            this.txtUsbWriteData4 = new System.Windows.Forms.TextBox();
            this.txtUsbWriteData3 = new System.Windows.Forms.TextBox();
            this.txtUsbWriteData2 = new System.Windows.Forms.TextBox();
            this.txtUsbWriteData1 = new System.Windows.Forms.TextBox();
            this.txtUsbWriteData0 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.USBReadWrite_btn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtUsbWriteData7
            // 
            this.txtUsbWriteData7.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtUsbWriteData7.Location = new System.Drawing.Point(123, 196);
            this.txtUsbWriteData7.MaxLength = 2;
            this.txtUsbWriteData7.Name = "txtUsbWriteData7";
            this.txtUsbWriteData7.Size = new System.Drawing.Size(24, 20);
            this.txtUsbWriteData7.TabIndex = 8;
            this.txtUsbWriteData7.Text = "0";
            this.txtUsbWriteData7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnUsbWrite
            // 
            this.btnUsbWrite.Location = new System.Drawing.Point(51, 289);
            this.btnUsbWrite.Name = "btnUsbWrite";
            this.btnUsbWrite.Size = new System.Drawing.Size(75, 22);
            this.btnUsbWrite.TabIndex = 9;
            this.btnUsbWrite.Text = "UsbWrite";
            this.btnUsbWrite.Click += new System.EventHandler(this.btnUsbWrite_Click);
            // 
            // txtUsbWriteData6
            // 
            this.txtUsbWriteData6.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtUsbWriteData6.Location = new System.Drawing.Point(123, 170);
            this.txtUsbWriteData6.MaxLength = 2;
            this.txtUsbWriteData6.Name = "txtUsbWriteData6";
            this.txtUsbWriteData6.Size = new System.Drawing.Size(24, 20);
            this.txtUsbWriteData6.TabIndex = 7;
            this.txtUsbWriteData6.Text = "0";
            this.txtUsbWriteData6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtUsbWriteData5
            // 
            this.txtUsbWriteData5.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtUsbWriteData5.Location = new System.Drawing.Point(123, 144);
            this.txtUsbWriteData5.MaxLength = 2;
            this.txtUsbWriteData5.Name = "txtUsbWriteData5";
            this.txtUsbWriteData5.Size = new System.Drawing.Size(24, 20);
            this.txtUsbWriteData5.TabIndex = 6;
            this.txtUsbWriteData5.Text = "0";
            this.txtUsbWriteData5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtUsbWriteData4
            // 
            this.txtUsbWriteData4.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtUsbWriteData4.Location = new System.Drawing.Point(123, 118);
            this.txtUsbWriteData4.MaxLength = 2;
            this.txtUsbWriteData4.Name = "txtUsbWriteData4";
            this.txtUsbWriteData4.Size = new System.Drawing.Size(24, 20);
            this.txtUsbWriteData4.TabIndex = 5;
            this.txtUsbWriteData4.Text = "0";
            this.txtUsbWriteData4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtUsbWriteData3
            // 
            this.txtUsbWriteData3.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtUsbWriteData3.Location = new System.Drawing.Point(123, 92);
            this.txtUsbWriteData3.MaxLength = 2;
            this.txtUsbWriteData3.Name = "txtUsbWriteData3";
            this.txtUsbWriteData3.Size = new System.Drawing.Size(24, 20);
            this.txtUsbWriteData3.TabIndex = 4;
            this.txtUsbWriteData3.Text = "0";
            this.txtUsbWriteData3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtUsbWriteData2
            // 
            this.txtUsbWriteData2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtUsbWriteData2.Location = new System.Drawing.Point(123, 66);
            this.txtUsbWriteData2.MaxLength = 2;
            this.txtUsbWriteData2.Name = "txtUsbWriteData2";
            this.txtUsbWriteData2.Size = new System.Drawing.Size(24, 20);
            this.txtUsbWriteData2.TabIndex = 3;
            this.txtUsbWriteData2.Text = "0";
            this.txtUsbWriteData2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtUsbWriteData1
            // 
            this.txtUsbWriteData1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtUsbWriteData1.Location = new System.Drawing.Point(123, 40);
            this.txtUsbWriteData1.MaxLength = 2;
            this.txtUsbWriteData1.Name = "txtUsbWriteData1";
            this.txtUsbWriteData1.Size = new System.Drawing.Size(24, 20);
            this.txtUsbWriteData1.TabIndex = 2;
            this.txtUsbWriteData1.Text = "0";
            this.txtUsbWriteData1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtUsbWriteData0
            // 
            this.txtUsbWriteData0.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtUsbWriteData0.Location = new System.Drawing.Point(123, 14);
            this.txtUsbWriteData0.MaxLength = 2;
            this.txtUsbWriteData0.Name = "txtUsbWriteData0";
            this.txtUsbWriteData0.Size = new System.Drawing.Size(24, 20);
            this.txtUsbWriteData0.TabIndex = 1;
            this.txtUsbWriteData0.Text = "0";
            this.txtUsbWriteData0.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(48, 199);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 20);
            this.label1.TabIndex = 13;
            this.label1.Text = "Data(7)";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(48, 173);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 21);
            this.label2.TabIndex = 14;
            this.label2.Text = "Data(6)";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(48, 147);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 17);
            this.label3.TabIndex = 15;
            this.label3.Text = "Data(5)";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(48, 121);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 20);
            this.label4.TabIndex = 16;
            this.label4.Text = "Data(4)";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(48, 95);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(62, 22);
            this.label5.TabIndex = 17;
            this.label5.Text = "Data(3)";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(48, 69);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(62, 21);
            this.label6.TabIndex = 18;
            this.label6.Text = "Data(2)";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(48, 43);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(62, 18);
            this.label7.TabIndex = 19;
            this.label7.Text = "Address";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(48, 17);
            this.label8.Name = "label8";
            this.label8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label8.Size = new System.Drawing.Size(65, 25);
            this.label8.TabIndex = 20;
            this.label8.Text = "Command";
            // 
            // label9
            // 
            this.label9.ForeColor = System.Drawing.Color.Red;
            this.label9.Location = new System.Drawing.Point(12, 230);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(175, 16);
            this.label9.TabIndex = 21;
            this.label9.Text = "Note: Please type  in Hex format";
            this.label9.Click += new System.EventHandler(this.label9_Click);
            // 
            // USBReadWrite_btn
            // 
            this.USBReadWrite_btn.Location = new System.Drawing.Point(51, 249);
            this.USBReadWrite_btn.Name = "USBReadWrite_btn";
            this.USBReadWrite_btn.Size = new System.Drawing.Size(75, 23);
            this.USBReadWrite_btn.TabIndex = 0;
            this.USBReadWrite_btn.Text = "Clear Bytes";
            this.USBReadWrite_btn.Click += new System.EventHandler(this.USBReadWrite_btn_Click);
            // 
            // UsbReadWrite
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(185, 326);
            this.Controls.Add(this.USBReadWrite_btn);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtUsbWriteData0);
            this.Controls.Add(this.txtUsbWriteData1);
            this.Controls.Add(this.txtUsbWriteData2);
            this.Controls.Add(this.txtUsbWriteData3);
            this.Controls.Add(this.txtUsbWriteData4);
            this.Controls.Add(this.txtUsbWriteData5);
            this.Controls.Add(this.txtUsbWriteData6);
            this.Controls.Add(this.btnUsbWrite);
            this.Controls.Add(this.txtUsbWriteData7);
            this.MaximizeBox = false;
            this.Name = "UsbReadWrite";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "UsbReadWrite";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

      

        
    }

}
