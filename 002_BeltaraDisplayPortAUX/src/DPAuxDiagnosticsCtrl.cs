using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using System.Threading;

using Beltara.DisplayPort.API;
using Beltara.DisplayPort.USB;


namespace Beltara.DisplayPort.AUX
{
	/// <summary>
	/// Four-step bench procedure: prepare the reference unit, check the bias resistor networks,
	/// write and read back test registers on the unit under test, then confirm the hot-plug event.
	/// Each long step runs on a pool thread and reports back once through the main form's
	/// ActionComplete.
	/// </summary>
	public class DPAuxDiagnosticsCtrl : System.Windows.Forms.UserControl, IAUXChildCtrl
	{
		#region CONTROLS
        private System.Windows.Forms.GroupBox gbStep1;
        private System.Windows.Forms.Label lblRefDUT;
        private System.Windows.Forms.Button btnSetupRefDUT;
        private System.Windows.Forms.GroupBox gbStep2;
        private System.Windows.Forms.Label lblBiasPassFail;
        private System.Windows.Forms.Button btnBiasTest;
        private System.Windows.Forms.Label lblStep2Directions;
        private System.Windows.Forms.GroupBox gbStep3;
        private System.Windows.Forms.Label lblStep3Directions;
        private System.Windows.Forms.Button btnSetupTestDUT;
        private System.Windows.Forms.GroupBox gbStep4;
        private System.Windows.Forms.Label lblStep4Directions;
/// <summary>
/// Required designer variable.
/// </summary>
private System.ComponentModel.IContainer components;
		#endregion

		#region CONSTRUCTOR
		/// <summary>
		/// Default constructor
		/// </summary>
		public DPAuxDiagnosticsCtrl()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Set default Field/Property Values.
            mFormMain = null;
            mAuxControl = null;
            mdpAuxManager = null;
		}
		#endregion

		#region PROPERTIES

        // Property declared by AuxChildCtrl interface
        public FormDPAuxController MainForm
        {
            get
            {
                return mFormMain;
            }
            set
            {
                mFormMain = value;
            }
        }
		#endregion

		#region INTERFACE IMPLEMENTATIONS
		#region IAUXChildCtrl INTERFACE
		/// <summary>
		/// Resizes this control to enclose the last group box. Its left offset is reused as the
		/// margin on the right and bottom, and the size change is returned. With gbStep4 at (8,
		/// 274) sized 376x58 the new size is 392x340, so from 394x394 the delta is (-2, -54).
		/// </summary>
		public System.Drawing.Size UpdateSize()
		{
			// Calculate the apparent size of the big group box
			Point pntBottom=gbStep4.Location;
			Point pntOverall = new Point(pntBottom.X + gbStep4.Width+pntBottom.X, pntBottom.Y + gbStep4.Height+pntBottom.X);

			// Calculate the current size of the TabPage.
			Size sizeMe = this.Size;

			// Modify the current size with the delta for the new size.
			Size sizeDeltaChange = new Size(pntOverall.X-sizeMe.Width, pntOverall.Y-sizeMe.Height);

			// Change the size of this control to fit the controls.
            this.Width = pntOverall.X;
            this.Height = pntOverall.Y;

			return sizeDeltaChange;
		}
		#endregion
		#endregion

		#region EVENT SINKS/HANDLERS

		#region System.Windows.Forms.UserControl
		/// <summary>
		/// MainForm must be assigned before this control loads, because the managers are taken from
		/// it here and every worker method depends on them. The designer has no main form, hence
		/// the DesignMode check.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			if (!DesignMode)
			{
                mAuxControl = mFormMain.AuxCtrl;
                mdpAuxManager = mAuxControl.AuxManager;
			}

			base.OnLoad(e);
		}
		#endregion

        #region UserControl Buttons
        /// <summary>
        /// The work runs on a pool thread so the one-second waits and bus traffic don't block the
        /// UI. The catch only sees a failure to queue the work; errors inside the work are reported
        /// by the worker itself.
        /// </summary>
        private void btnSetupRefDUT_Click(object sender, System.EventArgs e)
        {
            mFormMain.StartAction("Setup Reference DUT", "•••");

            try
            {
                System.Threading.ThreadPool.QueueUserWorkItem(delegate(object oState)
                {
                    SetupRefDUT(oState);
                });
            }
            catch (Exception ex)
            {
                mFormMain.ActionComplete(this, new ActionCompleteEventArgs(ex));
            }
        }

        private void btnSetupTestDUT_Click(object sender, System.EventArgs e)
        {
            mFormMain.StartAction("Self Test", "•••");

            try
            {
                System.Threading.ThreadPool.QueueUserWorkItem(delegate(object oState)
                {
                    SetupTestDUT(oState);
                });
            }
            catch (Exception ex)
            {
                mFormMain.ActionComplete(this, new ActionCompleteEventArgs(ex));
            }
        }

        private void btnBiasTest_Click(object sender, System.EventArgs e)
        {
            mFormMain.StartAction("Bias Test", "•••");

            try
            {
                System.Threading.ThreadPool.QueueUserWorkItem(delegate(object oState)
                {
                    BiasTest(oState);
                });
            }
            catch (Exception ex)
            {
                mFormMain.ActionComplete(this, new ActionCompleteEventArgs(ex));
            }
        }
        #endregion
		#endregion



        /// <summary>
        /// Writes 0x0F to each of the sixteen addresses 0x100 through 0x10F. ActionComplete is
        /// called once, with null on success or with the caught exception.
        /// </summary>
        private void SetupRefDUT(object oState)
        {
            // Create a new exception to set if encountered.
            Exception ex = null;

            try
            {
                // Tell the FPGA to use the JTag link on AuxBus...
                mdpAuxManager.FPGAWriteRegister(0x03, 0x02);
                mdpAuxManager.FPGAWriteRegister(0x04, 0x01);

                // Loads up registers at addresses 0x100 thru 0x10F.
                for (int nLoop = 0x100; nLoop < 0x110; nLoop++)
                    mdpAuxManager.AUXWriteSinkMem((uint)nLoop, 0x00, 0x0F);
            }
            catch (Exception caughtEx)
            {
                ex = caughtEx;
            }


            mFormMain.ActionComplete(this, new ActionCompleteEventArgs(ex));
        }

        /// <summary>
        /// Allow the device under test to actually initialize the DPAux board, then perform a self test pass.
        /// </summary>
        /// <param name="oState"></param>
        private void SetupTestDUT(object oState)
        {
            // Create a new exception to set if encountered.
            Exception ex = null;

            // A failed register write throws, so the later writes and the self test are skipped.
            // On a passing self test HPD goes to 1. It returns to 2 only after the pass message is
            // dismissed, because DisplayMessage waits on the UI thread.
            try
            {
                // Set the Bias Control to set the proper values into the test controller.
                // Enable Bias change.
                if (!mdpAuxManager.FPGAWriteRegister(3, 1))
                    throw new Exception("Failed to set the Bias Control.");

                // Tell the FPGA to use the Sink link on AuxBus...
                if (!mdpAuxManager.FPGAWriteRegister(4, 0x00))
                    throw new Exception("Failed to set the Test Control.");

                // Reset the sink bias invert in preperation for bias test.
                if (!mdpAuxManager.FPGAWriteRegister(11, 0x00))
                    throw new Exception("Failed to set the Sink Bias Test Invert.");

                // Tell the FPGA we want HPD set to 2.              
                if (!mdpAuxManager.FPGAWriteRegister(6, 2))
                    throw new Exception("Failed to set the HPD Control.");

                // Perform test...
                if (SelfTestOnePass(16, 0x100, 0x00))
                {
                    // Tell the FPGA we want HPD set to 1.              
                    if (!mdpAuxManager.FPGAWriteRegister(6, 1))
                        throw new Exception("Failed to pullup the HPD Line.");

                    // Report test is OK.
                    DisplayMessage("Self Test", "Self Test PASSED!  Now check if the HPD event appeared in the Debug Console window.\n\t\"<- : HPD,         HPD_PLUG\"", MessageBoxIcon.Information);

                    // Tell the FPGA we want HPD set to 2.              
                    if (!mdpAuxManager.FPGAWriteRegister(6, 2))
                        throw new Exception("Failed to pull down the HPD Line.");
                }
            }
            catch (Exception caughtEx)
            {
                ex = caughtEx;
            }

            // A self test failure leaves ex null. SelfTestOnePass has already shown its own error
            // box, so ActionComplete reports no exception.
            mFormMain.ActionComplete(this, new ActionCompleteEventArgs(ex));
        }

        
        /// <summary>
        /// Checks the bias resistors. Register 0x05 reports AUXP, AUXN, SEC_AUXP and SEC_AUXN in
        /// bits 0 to 3. Register 0x0D reports HPD and SEC_HPD in bits 0 and 1. Each stage writes
        /// the relay settings, waits one second, then reads.
        /// </summary>
        private void BiasTest(object oState)
        {
            FPGAReadData dataFpga = null;
            string strTmp = string.Empty;
            Exception ex = null;

            try
            {
                // Turn off inteference from HPD...
                mdpAuxManager.FPGAWriteRegister(0x08, 0x00);
                
                // Tell the FPGA we want to operate using pullup and pulldown nets.
                // Tell the FPGA to use the JTag link on AuxBus...
                mdpAuxManager.FPGAWriteRegister(0x03, 0x0A);
            
                // Tell the Aux Fpga that it is time to change invert the bias for the test DUT.
                mdpAuxManager.FPGAWriteRegister(0x0B, 0x00);

                // Give relays a second to change position...
                Thread.Sleep(1000);

                // Read the values now.
                dataFpga = mdpAuxManager.FPGAReadRegister(0x05);
                // Normal bias expects the P lines high and the N lines low: 0x05 is binary 0101.
                if (dataFpga.FPGAData != 0x05)
                {
                    // If several bits are wrong, the last failing check sets the message.
                    if ((dataFpga.FPGAData & 0x01) != 0x01)
                        strTmp = "ERROR: 1M pullup R12 on AUXP doesn't work";
                    if (((dataFpga.FPGAData & 0x02) >> 1) != 0x00)
                        strTmp = "ERROR: 1M pulldown R13 on AUXN doesn't work";
                    if (((dataFpga.FPGAData & 0x04) >> 2) != 0x01)
                        strTmp = "ERROR: 1M pullup R37 on SEC_AUXP doesn't work";
                    if (((dataFpga.FPGAData & 0x08) >> 3) != 0x00)
                        strTmp = "ERROR: 1M pulldown R38 on SEC_AUXN doesn't work";

                    // Send the exception with the message.
                    throw new Exception(strTmp);
                }

                // Tell the Aux Fpga that it is time to change invert the bias for the test DUT.
                mdpAuxManager.FPGAWriteRegister(0x0B, 0x01);

                // Give relays a second to change position...
                Thread.Sleep(1000);

                // Read the values now.
                dataFpga = mdpAuxManager.FPGAReadRegister(0x05);
                // With the bias inverted the expected pattern flips to 0x0A, binary 1010.
                if (dataFpga.FPGAData != 0x0A)
                {
                    if ((dataFpga.FPGAData & 0x01) != 0x00)
                        strTmp = "ERROR: 1M pulldown R12 on AUXP doesn't work";
                    if (((dataFpga.FPGAData & 0x02) >> 1) != 0x01)
                        strTmp = "ERROR: 1M pullup on R13 AUXN doesn't work";
                    if (((dataFpga.FPGAData & 0x04) >> 2) != 0x00)
                        strTmp = "ERROR: 1M pulldwon R37 on SEC_AUXP doesn't work";
                    if (((dataFpga.FPGAData & 0x08) >> 3) != 0x01)
                        strTmp = "ERROR: 1M pullup R38 on SEC_AUXN doesn't work";

                    // Send the exception with the message.
                    throw new Exception(strTmp);
                }

                // Reset the sink invert
                mdpAuxManager.FPGAWriteRegister(0x0B, 0x00);


                // Tell the FPGA we want to operate using the 100K pullup and pulldown nets.
                mdpAuxManager.FPGAWriteRegister(0x03, 0x0F);
            
                // Tell the Aux Fpga that it is time to convert back to sink link.
                mdpAuxManager.FPGAWriteRegister(0x0B, 0x00);
            
                // Give relays a second to change position...
                Thread.Sleep(1000);

                // Read the values now.
                dataFpga = mdpAuxManager.FPGAReadRegister(0x05);
                // With the 100k networks selected and 0x0B at 0, the expected pattern is 0x0A,
                // binary 1010, the same as the inverted 1M case.
                if (dataFpga.FPGAData != 0x0A)
                {
                    if ((dataFpga.FPGAData & 0x01) != 0x00)
                        strTmp = "ERROR: 100k pulldown R14 on AUXP doesn't work";
                    if (((dataFpga.FPGAData & 0x02) >> 1) != 0x01)
                        strTmp = "ERROR: 100k pullup R15 on AUXN doesn't work";
                    if (((dataFpga.FPGAData & 0x04) >> 2) != 0x00)
                        strTmp = "ERROR: 100k pulldwon R33 on SEC_AUXP doesn't work";
                    if (((dataFpga.FPGAData & 0x08) >> 3) != 0x01)
                        strTmp = "ERROR: 100k pullup R34 on SEC_AUXN doesn't work";

                    // Send the exception with the message.
                    throw new Exception(strTmp);
                }

                // Turn on HPD interference...
                mdpAuxManager.FPGAWriteRegister(0x06, 0x0A);

                // Give relays a second to change position...
                Thread.Sleep(1000);

                // Read the values now.
                dataFpga = mdpAuxManager.FPGAReadRegister(0x0D);

                // Both HPD bits must read low with 0x0B at 0.
                if ((dataFpga.FPGAData & 0x01) != 0x00)
                    throw new Exception("ERROR: 100k pulldown R10 on HPD doesn't work");
                if ((dataFpga.FPGAData >> 1) != 0x00)
                    throw new Exception("ERROR: 100k pulldown R36 on SEC_HPD doesn't work");
               
                // Set the sink invert
                mdpAuxManager.FPGAWriteRegister(0x0B, 0x01);

                
                // Give relays a second to change position...
                Thread.Sleep(1000);

                // Read the values now.
                dataFpga = mdpAuxManager.FPGAReadRegister(0x0D);

                // After inverting, both HPD bits must read high.
                if ((dataFpga.FPGAData & 0x01) != 0x01)
                    throw new Exception("ERROR: 100k pullup R10 on HPD doesn't work");
                if (((dataFpga.FPGAData >> 1) & 0x01) != 0x01)
                    throw new Exception("ERROR: 100k pullup R36 on SEC_HPD doesn't work");

                // Reset the sink invert
                mdpAuxManager.FPGAWriteRegister(0x0B, 0x00);

                // Reset the HPD
                mdpAuxManager.FPGAWriteRegister(0x06, 0x00);

                // Report test is OK.
                DisplayMessage("Bias Test", "Bias Test PASSED!", MessageBoxIcon.Information);

            }
            catch (Exception caughtEx)
            {
                // Any mismatch throws, so the later stages don't run and the error reaches
                // ActionComplete.
                ex = caughtEx;
            }

            mFormMain.ActionComplete(this, new ActionCompleteEventArgs(ex));
        }



        /// <summary>
        /// Attempts to fully test the auxcontroller.  This is a black box test, that could be improved tremendously once we know more about the capabilities and control of this device.
        /// Assure that the DisplayPort Aux Device is OFF before beginning the test!
        /// </summary>
        private bool SelfTestOnePass( uint Num, uint Addr, uint StartCnt )
        {
            // Set the result true.  As soon as we find a failure, we will set it to false and return it. 
            bool bResult = true;

            // Create an array list to store messages.
            ArrayList arrMessages = new ArrayList((int)Num);
            
            AUXBusReadData dataAuxBus;

            uint val;
            uint TestAddr = Addr;
            uint TestVal = StartCnt;
            // Writes Num bytes one at a time with a rising counter. With (16, 0x100, 0x00),
            // address 0x100 gets 0 and 0x10F gets 15. A failed write is recorded and the loop goes
            // on.
            for (int w = (int)Num; w > 0; --w)
            {
                try
                {
                    mAuxControl.AUXBusWrite(TestAddr, TestVal, 1);
                }
                catch (Exception badWrite)
                {
                    // DPCD can only write one byte at a time...so logically, if we call this failure catch with 16 bytes to write, we will record 16 failures.
                    arrMessages.Add(badWrite.Message);
                }
                TestAddr++;
                TestVal++;
            }

            // Create a string builder
            const Int32 MAX_CAPACITY = 512;
            StringBuilder strbldr;

            // Test to see if we were able to write the values successfully.
            if (arrMessages.Count > 0)
            {
                // MAX_CAPACITY is only the starting capacity; a longer error list grows the
                // builder.
                strbldr = new StringBuilder("Self Test:  FAILED.  The following errors occured during Self Test Initialization:\n", MAX_CAPACITY);
                for (int n = 0; n < arrMessages.Count; n++)
                    strbldr.AppendFormat("{0:D2}.  {1}\n", n + 1, arrMessages[n]);
                DisplayMessage("Self Test Error", strbldr.ToString(), MessageBoxIcon.Error);
                bResult = false;
            }

            // Clear the array and reset Test variables.
            string str = null;
            // Verification runs even after write errors, reading the same addresses and expecting
            // the same counter values.
            arrMessages.Clear();
            TestAddr = Addr;
            TestVal = StartCnt;

            // Read the addresses we just wrote to.
            for (int w = (int)Num; w > 0; --w)
            {
                try
                {
                    dataAuxBus = mAuxControl.AUXBusRead(TestAddr, 1);
                    val = (uint)dataAuxBus.AuxBusData;

                    // Check to see if the value read from the device is the expected value.
                    if (val != TestVal)
                    {
                        // The address is shown in hex and the values in decimal, e.g. "Register:
                        // 0x105, Expected Value: 05, Actual Value: 00."
                        str = String.Format("Register: 0x{0:X}, Expected Value: {1:D2}, Actual Value: {2:D2}.", TestAddr, TestVal, val);
                        throw new Exception(str);
                    }
                }
                catch (Exception ex)
                {
                    arrMessages.Add(ex.Message);
                }
                TestAddr++;
                TestVal++;
            }

            // Test to see if we encountered any errors in the validation method.
            if (arrMessages.Count > 0)
            {
                strbldr = new StringBuilder("Self Test FAILED.  The following errors occured during Self Test Verification:\n", MAX_CAPACITY);
                for (int n = 0; n < arrMessages.Count; n++)
                    strbldr.AppendFormat("{0:D2}.  {1}\n", n + 1, arrMessages[n]);
                DisplayMessage("Self Test Error", strbldr.ToString(), MessageBoxIcon.Error);
                bResult = false;
            }

            // True only if every write and every read-back succeeded.
            return bResult;
        }
        /// <summary>
        /// Called from pool threads. Invoke moves the call to the UI thread and waits until the
        /// form's handler returns.
        /// </summary>
        private void DisplayMessage(string strCaption, string strMsg, MessageBoxIcon icon)
        {
            if (mFormMain.InvokeRequired)
            {
                mFormMain.Invoke
                (
                    new EventHandler<DebugMessageEventArgs>(mFormMain.DisplayMessage),
                    new object[]
                    {
                        this,
                        new DebugMessageEventArgs(strCaption, strMsg, icon)
                    }
                );
            }
            else
                mFormMain.DisplayMessage(this, new DebugMessageEventArgs(strCaption, strMsg, icon));
        }

        #region Class Variables
        /// <summary>
        /// Set through MainForm; the other two stay null until OnLoad.
        /// </summary>
        private FormDPAuxController mFormMain;
        private AuxControl mAuxControl;
        private DPAuxControllerManager mdpAuxManager;
        #endregion



        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.gbStep1 = new System.Windows.Forms.GroupBox();
            this.lblRefDUT = new System.Windows.Forms.Label();
            this.btnSetupRefDUT = new System.Windows.Forms.Button();
            this.gbStep2 = new System.Windows.Forms.GroupBox();
            this.lblBiasPassFail = new System.Windows.Forms.Label();
            this.btnBiasTest = new System.Windows.Forms.Button();
            this.lblStep2Directions = new System.Windows.Forms.Label();
            this.gbStep3 = new System.Windows.Forms.GroupBox();
            this.btnSetupTestDUT = new System.Windows.Forms.Button();
            this.lblStep3Directions = new System.Windows.Forms.Label();
            this.gbStep4 = new System.Windows.Forms.GroupBox();
            this.lblStep4Directions = new System.Windows.Forms.Label();
            this.gbStep1.SuspendLayout();
            this.gbStep2.SuspendLayout();
            this.gbStep3.SuspendLayout();
            this.gbStep4.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbStep1
            // 
            this.gbStep1.Controls.Add(this.lblRefDUT);
            this.gbStep1.Controls.Add(this.btnSetupRefDUT);
            this.gbStep1.Location = new System.Drawing.Point(8, 8);
            this.gbStep1.Name = "gbStep1";
            this.gbStep1.Size = new System.Drawing.Size(376, 61);
            this.gbStep1.TabIndex = 0;
            this.gbStep1.TabStop = false;
            this.gbStep1.Text = "Step 1:  Setup Reference Device";
            // 
            // lblRefDUT
            // 
            this.lblRefDUT.AutoSize = true;
            this.lblRefDUT.Location = new System.Drawing.Point(24, 26);
            this.lblRefDUT.Name = "lblRefDUT";
            this.lblRefDUT.Size = new System.Drawing.Size(182, 13);
            this.lblRefDUT.TabIndex = 1;
            this.lblRefDUT.Text = "Reference Device ONLY: Click here:";
            // 
            // btnSetupRefDUT
            // 
            this.btnSetupRefDUT.Location = new System.Drawing.Point(212, 16);
            this.btnSetupRefDUT.Name = "btnSetupRefDUT";
            this.btnSetupRefDUT.Size = new System.Drawing.Size(141, 35);
            this.btnSetupRefDUT.TabIndex = 0;
            this.btnSetupRefDUT.Text = "Setup Reference DUT";
            this.btnSetupRefDUT.UseVisualStyleBackColor = true;
            this.btnSetupRefDUT.Click += new System.EventHandler(this.btnSetupRefDUT_Click);
            // 
            // gbStep2
            // 
            this.gbStep2.Controls.Add(this.lblBiasPassFail);
            this.gbStep2.Controls.Add(this.btnBiasTest);
            this.gbStep2.Controls.Add(this.lblStep2Directions);
            this.gbStep2.Location = new System.Drawing.Point(8, 75);
            this.gbStep2.Name = "gbStep2";
            this.gbStep2.Size = new System.Drawing.Size(376, 81);
            this.gbStep2.TabIndex = 1;
            this.gbStep2.TabStop = false;
            this.gbStep2.Text = "Step 2:  Bias Test";
            // 
            // lblBiasPassFail
            // 
            this.lblBiasPassFail.AutoSize = true;
            this.lblBiasPassFail.Location = new System.Drawing.Point(155, 51);
            this.lblBiasPassFail.Name = "lblBiasPassFail";
            this.lblBiasPassFail.Size = new System.Drawing.Size(157, 13);
            this.lblBiasPassFail.TabIndex = 2;
            this.lblBiasPassFail.Text = "Pop-up indicates PASS or FAIL.";
            // 
            // btnBiasTest
            // 
            this.btnBiasTest.Location = new System.Drawing.Point(64, 37);
            this.btnBiasTest.Name = "btnBiasTest";
            this.btnBiasTest.Size = new System.Drawing.Size(84, 35);
            this.btnBiasTest.TabIndex = 0;
            this.btnBiasTest.Text = "Bias Test";
            this.btnBiasTest.UseVisualStyleBackColor = true;
            this.btnBiasTest.Click += new System.EventHandler(this.btnBiasTest_Click);
            // 
            // lblStep2Directions
            // 
            this.lblStep2Directions.AutoSize = true;
            this.lblStep2Directions.Location = new System.Drawing.Point(83, 16);
            this.lblStep2Directions.Name = "lblStep2Directions";
            this.lblStep2Directions.Size = new System.Drawing.Size(211, 13);
            this.lblStep2Directions.TabIndex = 1;
            this.lblStep2Directions.Text = "Disconnect all AUX and HPD Connections.";
            // 
            // gbStep3
            // 
            this.gbStep3.Controls.Add(this.btnSetupTestDUT);
            this.gbStep3.Controls.Add(this.lblStep3Directions);
            this.gbStep3.Location = new System.Drawing.Point(8, 162);
            this.gbStep3.Name = "gbStep3";
            this.gbStep3.Size = new System.Drawing.Size(376, 106);
            this.gbStep3.TabIndex = 2;
            this.gbStep3.TabStop = false;
            this.gbStep3.Text = "Step 3:  AUX Test";
            // 
            // btnSetupTestDUT
            // 
            this.btnSetupTestDUT.Location = new System.Drawing.Point(116, 63);
            this.btnSetupTestDUT.Name = "btnSetupTestDUT";
            this.btnSetupTestDUT.Size = new System.Drawing.Size(142, 35);
            this.btnSetupTestDUT.TabIndex = 0;
            this.btnSetupTestDUT.Text = "Setup and Test DUT";
            this.btnSetupTestDUT.UseVisualStyleBackColor = true;
            this.btnSetupTestDUT.Click += new System.EventHandler(this.btnSetupTestDUT_Click);
            // 
            // lblStep3Directions
            // 
            this.lblStep3Directions.Location = new System.Drawing.Point(17, 16);
            this.lblStep3Directions.Name = "lblStep3Directions";
            this.lblStep3Directions.Size = new System.Drawing.Size(343, 43);
            this.lblStep3Directions.TabIndex = 1;
            this.lblStep3Directions.Text = "Connect AUXP, AUXN, and HPD lines between the Reference Device and the Test DUT.  " +
                "Click on Setup and Test DUT for the actual device under test!";
            // 
            // gbStep4
            // 
            this.gbStep4.Controls.Add(this.lblStep4Directions);
            this.gbStep4.Location = new System.Drawing.Point(8, 274);
            this.gbStep4.Name = "gbStep4";
            this.gbStep4.Size = new System.Drawing.Size(376, 58);
            this.gbStep4.TabIndex = 3;
            this.gbStep4.TabStop = false;
            this.gbStep4.Text = "Step 4:  HPD Test";
            // 
            // lblStep4Directions
            // 
            this.lblStep4Directions.Location = new System.Drawing.Point(17, 15);
            this.lblStep4Directions.Name = "lblStep4Directions";
            this.lblStep4Directions.Size = new System.Drawing.Size(343, 34);
            this.lblStep4Directions.TabIndex = 1;
            this.lblStep4Directions.Text = "Confirm that last message in the Reference Devices Debug Console is:  \"<- : HPD, " +
                "        HPD_PLUG\"";
            this.lblStep4Directions.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // DPAuxDiagnosticsCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbStep4);
            this.Controls.Add(this.gbStep3);
            this.Controls.Add(this.gbStep2);
            this.Controls.Add(this.gbStep1);
            this.Name = "DPAuxDiagnosticsCtrl";
            this.Size = new System.Drawing.Size(394, 394);
            this.gbStep1.ResumeLayout(false);
            this.gbStep1.PerformLayout();
            this.gbStep2.ResumeLayout(false);
            this.gbStep2.PerformLayout();
            this.gbStep3.ResumeLayout(false);
            this.gbStep4.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
