/*
 * A user control that gathers source-side PHY test settings from its radio groups and runs the
 * test on a thread-pool thread through the main form's AUX control object. OnLoad takes that
 * object from the main form, so MainForm must be set before the control loads. Each button handler
 * calls StartAction on the main form. Its thread procedure then reports back through
 * ActionComplete with either null or the caught exception, and a failure while queuing is reported
 * the same way at once.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

using Beltara.DisplayPort.API;
using Beltara.DisplayPort.USB;

namespace Beltara.DisplayPort.AUX
{
    public partial class DPAUXSourceCtrl : UserControl, IAUXChildCtrl
    {
        /// <summary>
        /// Settings for one test run. Because this is a struct, QueueUserWorkItem receives a boxed
        /// copy, so later radio-button changes on the UI thread do not reach a queued run.
        /// </summary>
        private struct SourceTestParams
        {
            private uint nDeviceID;
            private AUXVoltage auxVoltage;
            private AUXPreEmphasis auxPreemphasis;
            private AUXBitRate auxLinkRate;
            private AUXSSC auxSSC;
            private AUXPattern auxPattern;

            public uint DeviceID { get { return this.nDeviceID; } set { this.nDeviceID = value; } }
            public AUXVoltage Voltage { get { return this.auxVoltage; } set { this.auxVoltage = value; } }
            public AUXPreEmphasis PreEmphasis { get { return this.auxPreemphasis; } set { this.auxPreemphasis = value; } }
            public AUXBitRate LinkRate { get { return this.auxLinkRate; } set { this.auxLinkRate = value; } }
            public AUXSSC SSC { get { return this.auxSSC; } set { this.auxSSC = value; } }
            public AUXPattern Pattern { get { return this.auxPattern; } set { this.auxPattern = value; } }
        }

        /// <summary>
        /// Both stay null after construction: mFormMain is set through MainForm, and mAuxControl is
        /// set in OnLoad.
        /// </summary>
        private FormDPAuxController mFormMain;
        private AuxControl mAuxControl;

        public DPAUXSourceCtrl()
            : base()
        {
            this.InitializeComponent();

            this.mFormMain = null;
            this.mAuxControl = null;
        }

        #region IAUXChildCtrl Members

        public FormDPAuxController MainForm
        {
            get { return this.mFormMain; }
            set { this.mFormMain = value; }
        }

        /// <summary>
        /// Sizes the control to the settings group plus margins equal to the group's X offset, on
        /// the left, right and bottom. It returns the change so the caller can adjust. With the
        /// group at (8,76) and 306x230, width = 8*2+306 = 322 and height = 76+230+8 = 314, so from
        /// 394x394 it returns (-72,-80).
        /// </summary>
        public Size UpdateSize()
        {
            Point ptSettingsOffs = gbDUTSettings.Location;
            Point ptControlMax = new Point(ptSettingsOffs.X * 2 + gbDUTSettings.Width, ptSettingsOffs.Y + gbDUTSettings.Height + ptSettingsOffs.X);

            Size szCurr = this.Size;
            Size szDifference = new Size(ptControlMax.X - szCurr.Width, ptControlMax.Y - szCurr.Height);

            this.Width = ptControlMax.X;
            this.Height = ptControlMax.Y;

            return szDifference;
        }

        #endregion

        #region Event Handlers (UI)

        protected override void OnLoad(EventArgs e)
        {
            // In design mode there is no main form, so the lookup is skipped; at run time
            // mFormMain must be non-null here. The vendor list is filled in both cases.
            if(!this.DesignMode)
                this.mAuxControl = mFormMain.AuxCtrl;

            this.InitSourceVendors();

            base.OnLoad(e);
        }

        private void btnSourceApply_Click(object sender, EventArgs e)
        {
            mFormMain.StartAction("Executing Source Test", "•••");
            try
            {
                SourceTestParams sParams = new SourceTestParams();
                // A negative DeviceID is clamped to 0 before the cast, so -1 becomes device 0
                // instead of wrapping to a large unsigned value.
                sParams.DeviceID = (uint)Math.Max(0, this.mFormMain.DeviceID);
                sParams.Pattern = (rdobtnD10_2.Checked == true) ? AUXPattern.D10_2 : AUXPattern.PRBS7;
                sParams.LinkRate = (rdobtnHBRRate.Checked == true) ? AUXBitRate.HBR : AUXBitRate.RBR;
                sParams.SSC = (rdobtnSSCEnabled.Checked == true) ? AUXSSC.Enabled : AUXSSC.Disabled;

                // The final else is the fallback: if none of the first three buttons is checked,
                // 1200 mV is used. Pre-emphasis below falls back to 9.5 dB in the same way.
                if(rdobtn400mV.Checked == true)
                    sParams.Voltage = AUXVoltage._400mV;
                else if(rdobtn600mV.Checked == true)
                    sParams.Voltage = AUXVoltage._600mV;
                else if(rdobtn800mV.Checked == true)
                    sParams.Voltage = AUXVoltage._800mV;
                else
                    sParams.Voltage = AUXVoltage._1200mV;

                if(rdobtnNone.Checked == true)
                    sParams.PreEmphasis = AUXPreEmphasis._0dB;
                else if(rdobtn35dB.Checked == true)
                    sParams.PreEmphasis = AUXPreEmphasis._3_5dB;
                else if(rdobtn6dB.Checked == true)
                    sParams.PreEmphasis = AUXPreEmphasis._6dB;
                else
                    sParams.PreEmphasis = AUXPreEmphasis._9_5dB;

                // On success this handler does not call ActionComplete; SourceTest does that when
                // it finishes on the pool thread.
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.SourceTest), sParams);
            }
            catch(Exception ex)
            {
                this.mFormMain.ActionComplete(this, new ActionCompleteEventArgs(ex));
            }
        }

        private void btnSrcExitTestMode_Click(object sender, EventArgs e)
        {
            mFormMain.StartAction("Exiting Test Mode", "•••");
            try
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.ExitTestMode));
            }
            catch(Exception ex)
            {
                this.mFormMain.ActionComplete(this, new ActionCompleteEventArgs(ex));
            }
        }

        #endregion

        #region Thread Procedures

        private void SourceTest(object oState)
        {
            SourceTestParams sParams = (SourceTestParams)oState;
            Exception exThrow = null;
            try
            {
                // Treats both enums as level indices whose sum may not exceed 3. If their values
                // run 0..3 in the listed order, 800 mV (2) with 6 dB (2) sums to 4 and is
                // rejected, which matches the table in the message.
                if(((int)sParams.Voltage + (int)sParams.PreEmphasis) > 3)
                {
                    StringBuilder sbMsg = new StringBuilder("The DisplayPort standard does not support the Voltage – Preemphasis conditions that you selected.\n");
                        sbMsg.AppendLine("The valid Votlage – Preemphasis conditions are:");
                        sbMsg.AppendLine("   • 400 mV – 0 dB, 3.5 dB, 6 dB, 9.5 dB");
                        sbMsg.AppendLine("   • 600 mV – 0 dB, 3.5 dB, 6 dB");
                        sbMsg.AppendLine("   • 800 mV – 0 dB, 3.5 dB");
                        sbMsg.AppendLine("   • 1200 mV – 0 dB");

                    ArgumentException ex = new ArgumentException(sbMsg.ToString(), "Voltage \\ Preemphasis");
                    throw ex;
                }

                //Check if device is either inaccessabe or change device is required
                DPAuxControllerManager fpManager = mAuxControl.AuxManager;
                // If the manager is running on a different device, it is stopped here so that the
                // next step restarts it on the requested device.
                if(fpManager.FpManagerWorking() && sParams.DeviceID != fpManager.GetCurrentDevice())
                    fpManager.StopDPAuxControllerManager();

                // The manager is started only when it is not running, and the title bar is set to
                // Ready only when that start succeeds.
                if(!fpManager.FpManagerWorking() && fpManager.StartDPAuxControllerManager(sParams.DeviceID))
                {
                    TitleEventArgs e = new TitleEventArgs((int)sParams.DeviceID, ConnectionStatus.Ready);
                    this.mFormMain.UpdateTitleBar(this, e);
                }

                // The state is checked again so that both the already-running case and the
                // just-started case proceed. Otherwise the title goes offline and the thrown
                // exception is caught below and reported.
                if(fpManager.FpManagerWorking())
                {
                    // Test setup and the AUX soft reset come before the mode change and before SSC
                    // and the PHY test settings are applied.
                    this.mAuxControl.PHYSrcTestSetup();
                    this.mAuxControl.AUXSoftReset();

                    //Update main form that thread is now running
                    this.mFormMain.Mode = TestMode.SourceTesting;

                    this.mAuxControl.PHYSetSsc(sParams.SSC == AUXSSC.Enabled);
                    this.mAuxControl.PHYTest(sParams.Voltage, sParams.PreEmphasis, 4, sParams.LinkRate, sParams.Pattern);
                }
                else
                {
                    TitleEventArgs e = new TitleEventArgs(-1, ConnectionStatus.Offline);
                    this.mFormMain.UpdateTitleBar(this, e);
                    throw new Exception(String.Format("Failed to connect to device {0}.", sParams.DeviceID));
                }
            }
            catch(Exception ex)
            {
                exThrow = ex;
            }

            // This runs once for each call, passing null on success or the exception caught above,
            // so the main form can end the action that the click handler started.
            this.mFormMain.ActionComplete(this, new ActionCompleteEventArgs(exThrow));
        }

        private void ExitTestMode(Object oState)
        {
            Exception exThrow = null;
            try
            {
                // This does not check whether the manager is connected. Any exception from the
                // call is passed to ActionComplete.
                this.mAuxControl.PHYTestOff(true);
            }
            catch(Exception ex)
            {
                exThrow = ex;
            }

            this.mFormMain.ActionComplete(this, new ActionCompleteEventArgs(exThrow));
        }

        #endregion

        #region Misc

        /// <summary>
        /// Reads one byte at AUX address 0x260 up to four times, waiting 250 ms after each try that
        /// finds no answer, so the worst case is about one second. Bit 0 means "ACK" and is checked
        /// before bit 1 ("NACK"). If neither bit is set, or every read returns null, the result is
        /// "None".
        /// </summary>
        private String CheckSourceTestReponse()
        {
            DPAuxControllerManager fpManager = this.mAuxControl.AuxManager;

            AUXBusReadData auxData = null;
            Boolean bIsAck = false;
            Boolean bIsNack = false;

            for(int i = 0; i < 4; i++)
            {
                auxData = fpManager.AUXReadBus(0x260, 1);
                if(auxData != null)
                {
                    bIsAck = (((byte)auxData.AuxBusData & 1) == 1) ? true : false;
                    if(bIsAck == true)
                        break;

                    bIsNack = (((byte)auxData.AuxBusData & 2) == 2) ? true : false;
                    if(bIsNack == true)
                        break;
                }

                System.Threading.Thread.Sleep(250);
            }

            String strResult = String.Empty;
            if(bIsAck == true)
                strResult = "ACK";
            else if(bIsNack == true)
                strResult = "NACK";
            else
                strResult = "None";

            return strResult;
        }

        /// <summary>
        /// Lists the names of SourceDUTTypes values 0 and 1 and selects the first. Casting an int
        /// to an enum succeeds even if no member has that value, in which case ToString yields the
        /// number. EndUpdate is in finally so drawing resumes even if filling the list throws.
        /// </summary>
        private void InitSourceVendors()
        {
            cmboSourceVendor.BeginUpdate();
            try
            {
                SourceDUTTypes nType = default(SourceDUTTypes);
                cmboSourceVendor.Items.Clear();

                for(Int32 i = 0; i < 2; i++)
                {
                    nType = (SourceDUTTypes)i;
                    cmboSourceVendor.Items.Add(nType.ToString());
                }

                cmboSourceVendor.SelectedIndex = 0;
            }
            finally
            {
                cmboSourceVendor.EndUpdate();
            }
        }

        #endregion
    }
}
