/*
 * Runs sink-side DisplayPort PHY tests from a WinForms control, through the AuxControl it takes
 * from the main form when it loads. Each button handler calls StartAction on the main form and
 * packs the current combo selections into a SinkTestParams value. It then queues a worker
 * procedure on the thread pool. The worker calls the matching PHYSink method on the AuxControl,
 * sends results to the Update methods, which marshal back to the UI thread with BeginInvoke, and
 * reports completion or the caught exception through ActionComplete. Every worker except
 * EnableSinkTest first requires the main form's Mode to be SinkTesting, which EnableSinkTest sets,
 * so the Enable button in the test conditions group has to run first.
 */
using System;
using System.Threading;
using System.Text;
using System.Configuration;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Beltara.DisplayPort.API;

namespace Beltara.DisplayPort.AUX
{
    /// <summary>
    /// MainForm must be assigned before the control loads, because OnLoad reads the AuxCtrl from it
    /// outside design mode, and every handler calls StartAction on it.
    /// </summary>
    public class DPAuxSinkCtrl : UserControl, IAUXChildCtrl
    {
        /// <summary>
        /// Carries one worker's inputs through QueueUserWorkItem's object state. Being a struct, it
        /// is boxed there and unboxed as a copy, so changes a worker makes to its own param, such
        /// as EnableSinkTest trimming the lane count, stay local to that worker.
        /// </summary>
        private struct SinkTestParams
        {
            private SinkDUTTypes dutType;
            private AUXBitRate   auxLinkRate;
            private byte         byEnabledLanes;
            private byte         byTestLane;
            private int          mnWaitTime;
            private bool         mbUpdateAction;

            /// <summary>
            /// Used where only completion reporting matters. The Check DUT button passes true,
            /// while EnableSinkTest's nested CheckDUT call passes false so that only the outer
            /// worker calls ActionComplete.
            /// </summary>
            public SinkTestParams(bool bUpdateAction)
            {
                dutType        = 0;
                auxLinkRate    = AUXBitRate.HBR;
                byEnabledLanes = 0;
                byTestLane     = 0;
                mnWaitTime     = 0;
                mbUpdateAction = bUpdateAction;
            }

            /// <summary>
            /// Used by the sink test Enable button. WaitTime starts at 0 and is filled in
            /// afterwards from GetSoftResetTimeout.
            /// </summary>
            public SinkTestParams(SinkDUTTypes type, AUXBitRate rate, 
                                  byte enableLanes, byte testLane)
            {
                dutType        = type;
                auxLinkRate    = rate;
                byEnabledLanes = enableLanes;
                byTestLane     = testLane;
                mnWaitTime     = 0;
                mbUpdateAction = true;
            }

            /// <summary>
            /// Used by the two training buttons. The link rate and enabled lanes get fixed
            /// defaults, since the training workers read only the DUT type, lane and wait time.
            /// </summary>
            public SinkTestParams(SinkDUTTypes type, byte lane, int nWaitTime)
            {
                dutType        = type;
                auxLinkRate    = AUXBitRate.HBR;
                byEnabledLanes = 0;
                byTestLane     = lane;
                mnWaitTime     = nWaitTime;
                mbUpdateAction = true;
            }

            /// <summary>
            /// Used by the lane status and error count checks, which read only TestLane and
            /// UpdateAction. DUTType is left as the zero enum value.
            /// </summary>
            public SinkTestParams(byte lane)
            {
                dutType        = 0;
                auxLinkRate    = AUXBitRate.HBR;
                byEnabledLanes = 0;
                byTestLane     = lane;
                mnWaitTime     = 0;
                mbUpdateAction = true;
            }

            public SinkDUTTypes DUTType
            {
                get { return dutType; }
                set { dutType = value; }
            }

            public AUXBitRate LinkRate
            {
                get { return auxLinkRate; }
                set { auxLinkRate = value; }
            }

            public byte EnabledLanes
            {
                get { return byEnabledLanes; }
                set { byEnabledLanes = value; }
            }

            public byte TestLane 
            {
                get { return byTestLane; }
                set { byTestLane = value; }
            }

            public int WaitTime
            {
                get { return mnWaitTime; }
                set { mnWaitTime = value; }
            }
            /// <summary>
            /// When false, the worker finishes without calling ActionComplete, and any exception it
            /// caught is dropped.
            /// </summary>
            public bool UpdateAction 
            {
                get { return mbUpdateAction; }
                set { mbUpdateAction = value; }
            }
        };

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbSinkBitError;
        private System.Windows.Forms.Label lblSinkErrorCount;
        private System.Windows.Forms.Button btnSinkErrorCheck;
        private System.Windows.Forms.Button btnSinkErrorEnable;
        private System.Windows.Forms.GroupBox gbSinkTestConditions;
        private System.Windows.Forms.Button btnSinkTestEnable;
        private System.Windows.Forms.ComboBox cmboSinkLinkRate;
        private System.Windows.Forms.Label lblSinkRate;
        private System.Windows.Forms.GroupBox gbSinkCheckDUT;
        private System.Windows.Forms.Label lblSinkMaxLanes;
        private System.Windows.Forms.Label lblSinkMaxLinkRate;
        private System.Windows.Forms.Button btnSinkCheckDUT;
        private System.Windows.Forms.ComboBox cmboSinkVendor;
        private System.Windows.Forms.Label lblSinkSilicon;
        private System.Windows.Forms.ComboBox cmboSinkLane;
        private System.Windows.Forms.Label lblSinkSelectLane;
        private System.Windows.Forms.GroupBox gbLinkTraining;
        private System.Windows.Forms.GroupBox gbSinkFrequencyLock;
        private System.Windows.Forms.Button btnSinkFrequencyTrain;
        private System.Windows.Forms.Label lblSinkFrequencyLocked;
        private System.Windows.Forms.PictureBox picboxSinkFrequencyLocked;
        private System.Windows.Forms.GroupBox gbSinkSymbolLock;
        private System.Windows.Forms.Button btnSinkSymbolTrain;
        private System.Windows.Forms.Label lblSinkSymbolLocked;
        private System.Windows.Forms.PictureBox picboxSinkSymbolLocked;
        private System.Windows.Forms.Button btnSinkLockCheck;
        private System.Windows.Forms.Button btnSinkClearStatus;

        /// <summary>
        /// Owner form that supplies the AuxCtrl, the StartAction and ActionComplete calls, and the
        /// shared Mode. It stays null until MainForm is set.
        /// </summary>
        private FormDPAuxController mFormMain;

        private AuxControl          mAuxControl;

        /// <summary>
        /// Filled by reference in PHYSinkCheckDUT on a pool thread. EnableSinkTest reads it back
        /// after its nested CheckDUT call.
        /// </summary>
        private byte                mDUTMaxLinkRate;
        /// <summary>
        /// The raw lanes byte as the DUT returned it. Only the low five bits are a lane count, so
        /// readers mask with 0x1F.
        /// </summary>
        private byte                mDUTMaxLanes;
        /// <summary>
        /// True only while OnLoad runs InitCombos, so that setting the initial lane selection does
        /// not call FpManagerWorking.
        /// </summary>
        private bool                mbLoading;

        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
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
            this.gbSinkBitError = new System.Windows.Forms.GroupBox();
            this.lblSinkErrorCount = new System.Windows.Forms.Label();
            this.btnSinkErrorCheck = new System.Windows.Forms.Button();
            this.btnSinkErrorEnable = new System.Windows.Forms.Button();
            this.gbSinkTestConditions = new System.Windows.Forms.GroupBox();
            this.cmboSinkLane = new System.Windows.Forms.ComboBox();
            this.lblSinkSelectLane = new System.Windows.Forms.Label();
            this.cmboSinkVendor = new System.Windows.Forms.ComboBox();
            this.lblSinkSilicon = new System.Windows.Forms.Label();
            this.btnSinkTestEnable = new System.Windows.Forms.Button();
            this.cmboSinkLinkRate = new System.Windows.Forms.ComboBox();
            this.lblSinkRate = new System.Windows.Forms.Label();
            this.gbSinkCheckDUT = new System.Windows.Forms.GroupBox();
            this.lblSinkMaxLanes = new System.Windows.Forms.Label();
            this.lblSinkMaxLinkRate = new System.Windows.Forms.Label();
            this.btnSinkCheckDUT = new System.Windows.Forms.Button();
            this.gbLinkTraining = new System.Windows.Forms.GroupBox();
            this.btnSinkClearStatus = new System.Windows.Forms.Button();
            this.btnSinkLockCheck = new System.Windows.Forms.Button();
            this.gbSinkSymbolLock = new System.Windows.Forms.GroupBox();
            this.lblSinkSymbolLocked = new System.Windows.Forms.Label();
            this.picboxSinkSymbolLocked = new System.Windows.Forms.PictureBox();
            this.btnSinkSymbolTrain = new System.Windows.Forms.Button();
            this.gbSinkFrequencyLock = new System.Windows.Forms.GroupBox();
            this.lblSinkFrequencyLocked = new System.Windows.Forms.Label();
            this.picboxSinkFrequencyLocked = new System.Windows.Forms.PictureBox();
            this.btnSinkFrequencyTrain = new System.Windows.Forms.Button();
            this.gbSinkBitError.SuspendLayout();
            this.gbSinkTestConditions.SuspendLayout();
            this.gbSinkCheckDUT.SuspendLayout();
            this.gbLinkTraining.SuspendLayout();
            this.gbSinkSymbolLock.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picboxSinkSymbolLocked)).BeginInit();
            this.gbSinkFrequencyLock.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picboxSinkFrequencyLocked)).BeginInit();
            this.SuspendLayout();
            // 
            // gbSinkBitError
            // 
            this.gbSinkBitError.Controls.Add(this.lblSinkErrorCount);
            this.gbSinkBitError.Controls.Add(this.btnSinkErrorCheck);
            this.gbSinkBitError.Controls.Add(this.btnSinkErrorEnable);
            this.gbSinkBitError.Location = new System.Drawing.Point(8, 302);
            this.gbSinkBitError.Name = "gbSinkBitError";
            this.gbSinkBitError.Size = new System.Drawing.Size(376, 52);
            this.gbSinkBitError.TabIndex = 5;
            this.gbSinkBitError.TabStop = false;
            this.gbSinkBitError.Text = "Bit Error Count:";
            // 
            // lblSinkErrorCount
            // 
            this.lblSinkErrorCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSinkErrorCount.Location = new System.Drawing.Point(193, 25);
            this.lblSinkErrorCount.Name = "lblSinkErrorCount";
            this.lblSinkErrorCount.Size = new System.Drawing.Size(175, 15);
            this.lblSinkErrorCount.TabIndex = 3;
            this.lblSinkErrorCount.Text = "Error Count:";
            this.lblSinkErrorCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnSinkErrorCheck
            // 
            this.btnSinkErrorCheck.Location = new System.Drawing.Point(110, 20);
            this.btnSinkErrorCheck.Name = "btnSinkErrorCheck";
            this.btnSinkErrorCheck.Size = new System.Drawing.Size(75, 25);
            this.btnSinkErrorCheck.TabIndex = 1;
            this.btnSinkErrorCheck.Text = "Check";
            this.btnSinkErrorCheck.UseVisualStyleBackColor = true;
            this.btnSinkErrorCheck.Click += new System.EventHandler(this.btnSinkErrorCheck_Click);
            // 
            // btnSinkErrorEnable
            // 
            this.btnSinkErrorEnable.Location = new System.Drawing.Point(8, 20);
            this.btnSinkErrorEnable.Name = "btnSinkErrorEnable";
            this.btnSinkErrorEnable.Size = new System.Drawing.Size(75, 25);
            this.btnSinkErrorEnable.TabIndex = 0;
            this.btnSinkErrorEnable.Text = "Enable";
            this.btnSinkErrorEnable.UseVisualStyleBackColor = true;
            this.btnSinkErrorEnable.Click += new System.EventHandler(this.btnSinkErrorEnable_Click);
            // 
            // gbSinkTestConditions
            // 
            this.gbSinkTestConditions.Controls.Add(this.cmboSinkLane);
            this.gbSinkTestConditions.Controls.Add(this.lblSinkSelectLane);
            this.gbSinkTestConditions.Controls.Add(this.cmboSinkVendor);
            this.gbSinkTestConditions.Controls.Add(this.lblSinkSilicon);
            this.gbSinkTestConditions.Controls.Add(this.btnSinkTestEnable);
            this.gbSinkTestConditions.Controls.Add(this.cmboSinkLinkRate);
            this.gbSinkTestConditions.Controls.Add(this.lblSinkRate);
            this.gbSinkTestConditions.Location = new System.Drawing.Point(8, 8);
            this.gbSinkTestConditions.Name = "gbSinkTestConditions";
            this.gbSinkTestConditions.Size = new System.Drawing.Size(376, 67);
            this.gbSinkTestConditions.TabIndex = 0;
            this.gbSinkTestConditions.TabStop = false;
            this.gbSinkTestConditions.Text = "Sink Test Conditions:";
            // 
            // cmboSinkLane
            // 
            this.cmboSinkLane.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmboSinkLane.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmboSinkLane.DropDownHeight = 55;
            this.cmboSinkLane.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboSinkLane.FormattingEnabled = true;
            this.cmboSinkLane.IntegralHeight = false;
            this.cmboSinkLane.Items.AddRange(new object[] {
                                                              "0",
                                                              "1",
                                                              "2",
                                                              "3"});
            this.cmboSinkLane.Location = new System.Drawing.Point(316, 38);
            this.cmboSinkLane.MaxDropDownItems = 5;
            this.cmboSinkLane.Name = "cmboSinkLane";
            this.cmboSinkLane.Size = new System.Drawing.Size(52, 21);
            this.cmboSinkLane.TabIndex = 6;
            this.cmboSinkLane.SelectedIndexChanged += new System.EventHandler(this.cmboSinkLane_SelectedIndexChanged);
            // 
            // lblSinkSelectLane
            // 
            this.lblSinkSelectLane.AutoSize = true;
            this.lblSinkSelectLane.Location = new System.Drawing.Point(313, 20);
            this.lblSinkSelectLane.Name = "lblSinkSelectLane";
            this.lblSinkSelectLane.Size = new System.Drawing.Size(58, 13);
            this.lblSinkSelectLane.TabIndex = 5;
            this.lblSinkSelectLane.Text = "Test Lane:";
            // 
            // cmboSinkVendor
            // 
            this.cmboSinkVendor.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmboSinkVendor.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmboSinkVendor.DropDownHeight = 55;
            this.cmboSinkVendor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboSinkVendor.FormattingEnabled = true;
            this.cmboSinkVendor.IntegralHeight = false;
            this.cmboSinkVendor.Location = new System.Drawing.Point(98, 38);
            this.cmboSinkVendor.MaxDropDownItems = 5;
            this.cmboSinkVendor.Name = "cmboSinkVendor";
            this.cmboSinkVendor.Size = new System.Drawing.Size(84, 21);
            this.cmboSinkVendor.TabIndex = 2;
            // 
            // lblSinkSilicon
            // 
            this.lblSinkSilicon.AutoSize = true;
            this.lblSinkSilicon.Location = new System.Drawing.Point(106, 20);
            this.lblSinkSilicon.Name = "lblSinkSilicon";
            this.lblSinkSilicon.Size = new System.Drawing.Size(68, 13);
            this.lblSinkSilicon.TabIndex = 1;
            this.lblSinkSilicon.Text = "Silicon Type:";
            // 
            // btnSinkTestEnable
            // 
            this.btnSinkTestEnable.Location = new System.Drawing.Point(8, 27);
            this.btnSinkTestEnable.Name = "btnSinkTestEnable";
            this.btnSinkTestEnable.Size = new System.Drawing.Size(75, 25);
            this.btnSinkTestEnable.TabIndex = 0;
            this.btnSinkTestEnable.Text = "Enable";
            this.btnSinkTestEnable.UseVisualStyleBackColor = true;
            this.btnSinkTestEnable.Click += new System.EventHandler(this.btnSinkTestEnable_Click);
            // 
            // cmboSinkLinkRate
            // 
            this.cmboSinkLinkRate.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmboSinkLinkRate.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmboSinkLinkRate.DropDownHeight = 55;
            this.cmboSinkLinkRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmboSinkLinkRate.FormattingEnabled = true;
            this.cmboSinkLinkRate.IntegralHeight = false;
            this.cmboSinkLinkRate.Items.AddRange(new object[] {
                                                                  "1.62 Gbps (RBR)",
                                                                  "2.70 Gbps (HBR)"});
            this.cmboSinkLinkRate.Location = new System.Drawing.Point(193, 38);
            this.cmboSinkLinkRate.MaxDropDownItems = 5;
            this.cmboSinkLinkRate.Name = "cmboSinkLinkRate";
            this.cmboSinkLinkRate.Size = new System.Drawing.Size(112, 21);
            this.cmboSinkLinkRate.TabIndex = 4;
            // 
            // lblSinkRate
            // 
            this.lblSinkRate.AutoSize = true;
            this.lblSinkRate.Location = new System.Drawing.Point(221, 20);
            this.lblSinkRate.Name = "lblSinkRate";
            this.lblSinkRate.Size = new System.Drawing.Size(56, 13);
            this.lblSinkRate.TabIndex = 3;
            this.lblSinkRate.Text = "Link Rate:";
            // 
            // gbSinkCheckDUT
            // 
            this.gbSinkCheckDUT.Controls.Add(this.lblSinkMaxLanes);
            this.gbSinkCheckDUT.Controls.Add(this.lblSinkMaxLinkRate);
            this.gbSinkCheckDUT.Controls.Add(this.btnSinkCheckDUT);
            this.gbSinkCheckDUT.Location = new System.Drawing.Point(8, 83);
            this.gbSinkCheckDUT.Name = "gbSinkCheckDUT";
            this.gbSinkCheckDUT.Size = new System.Drawing.Size(376, 63);
            this.gbSinkCheckDUT.TabIndex = 1;
            this.gbSinkCheckDUT.TabStop = false;
            this.gbSinkCheckDUT.Text = "DUT Capabilities:";
            // 
            // lblSinkMaxLanes
            // 
            this.lblSinkMaxLanes.AutoSize = true;
            this.lblSinkMaxLanes.Location = new System.Drawing.Point(98, 40);
            this.lblSinkMaxLanes.Name = "lblSinkMaxLanes";
            this.lblSinkMaxLanes.Size = new System.Drawing.Size(65, 13);
            this.lblSinkMaxLanes.TabIndex = 2;
            this.lblSinkMaxLanes.Text = "Max. Lanes:";
            // 
            // lblSinkMaxLinkRate
            // 
            this.lblSinkMaxLinkRate.AutoSize = true;
            this.lblSinkMaxLinkRate.Location = new System.Drawing.Point(98, 20);
            this.lblSinkMaxLinkRate.Name = "lblSinkMaxLinkRate";
            this.lblSinkMaxLinkRate.Size = new System.Drawing.Size(82, 13);
            this.lblSinkMaxLinkRate.TabIndex = 1;
            this.lblSinkMaxLinkRate.Text = "Max. Link Rate:";
            // 
            // btnSinkCheckDUT
            // 
            this.btnSinkCheckDUT.Location = new System.Drawing.Point(8, 24);
            this.btnSinkCheckDUT.Name = "btnSinkCheckDUT";
            this.btnSinkCheckDUT.Size = new System.Drawing.Size(75, 25);
            this.btnSinkCheckDUT.TabIndex = 0;
            this.btnSinkCheckDUT.Text = "Check";
            this.btnSinkCheckDUT.UseVisualStyleBackColor = true;
            this.btnSinkCheckDUT.Click += new System.EventHandler(this.btnSinkCheckDUT_Click);
            // 
            // gbLinkTraining
            // 
            this.gbLinkTraining.Controls.Add(this.btnSinkClearStatus);
            this.gbLinkTraining.Controls.Add(this.btnSinkLockCheck);
            this.gbLinkTraining.Controls.Add(this.gbSinkSymbolLock);
            this.gbLinkTraining.Controls.Add(this.gbSinkFrequencyLock);
            this.gbLinkTraining.Location = new System.Drawing.Point(8, 154);
            this.gbLinkTraining.Name = "gbLinkTraining";
            this.gbLinkTraining.Size = new System.Drawing.Size(376, 140);
            this.gbLinkTraining.TabIndex = 2;
            this.gbLinkTraining.TabStop = false;
            this.gbLinkTraining.Text = "Link Training:";
            // 
            // btnSinkClearStatus
            // 
            this.btnSinkClearStatus.Location = new System.Drawing.Point(252, 83);
            this.btnSinkClearStatus.Name = "btnSinkClearStatus";
            this.btnSinkClearStatus.Size = new System.Drawing.Size(75, 41);
            this.btnSinkClearStatus.TabIndex = 3;
            this.btnSinkClearStatus.Text = "Reset Status";
            this.btnSinkClearStatus.UseVisualStyleBackColor = true;
            this.btnSinkClearStatus.Click += new System.EventHandler(this.btnSinkClearStatus_Click);
            // 
            // btnSinkLockCheck
            // 
            this.btnSinkLockCheck.Location = new System.Drawing.Point(252, 25);
            this.btnSinkLockCheck.Name = "btnSinkLockCheck";
            this.btnSinkLockCheck.Size = new System.Drawing.Size(75, 41);
            this.btnSinkLockCheck.TabIndex = 2;
            this.btnSinkLockCheck.Text = "Check Lane Status";
            this.btnSinkLockCheck.UseVisualStyleBackColor = true;
            this.btnSinkLockCheck.Click += new System.EventHandler(this.btnSinkLockCheck_Click);
            // 
            // gbSinkSymbolLock
            // 
            this.gbSinkSymbolLock.Controls.Add(this.lblSinkSymbolLocked);
            this.gbSinkSymbolLock.Controls.Add(this.picboxSinkSymbolLocked);
            this.gbSinkSymbolLock.Controls.Add(this.btnSinkSymbolTrain);
            this.gbSinkSymbolLock.Location = new System.Drawing.Point(8, 78);
            this.gbSinkSymbolLock.Name = "gbSinkSymbolLock";
            this.gbSinkSymbolLock.Size = new System.Drawing.Size(196, 52);
            this.gbSinkSymbolLock.TabIndex = 1;
            this.gbSinkSymbolLock.TabStop = false;
            this.gbSinkSymbolLock.Text = "Symbol Lock";
            // 
            // lblSinkSymbolLocked
            // 
            this.lblSinkSymbolLocked.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSinkSymbolLocked.Location = new System.Drawing.Point(119, 24);
            this.lblSinkSymbolLocked.Name = "lblSinkSymbolLocked";
            this.lblSinkSymbolLocked.Size = new System.Drawing.Size(68, 17);
            this.lblSinkSymbolLocked.TabIndex = 1;
            this.lblSinkSymbolLocked.Text = "Unlocked";
            // 
            // picboxSinkSymbolLocked
            // 
            this.picboxSinkSymbolLocked.Image = global::Beltara.DisplayPort.AUX.Properties.Resources.Red;
            this.picboxSinkSymbolLocked.Location = new System.Drawing.Point(102, 26);
            this.picboxSinkSymbolLocked.Name = "picboxSinkSymbolLocked";
            this.picboxSinkSymbolLocked.Size = new System.Drawing.Size(13, 13);
            this.picboxSinkSymbolLocked.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picboxSinkSymbolLocked.TabIndex = 11;
            this.picboxSinkSymbolLocked.TabStop = false;
            // 
            // btnSinkSymbolTrain
            // 
            this.btnSinkSymbolTrain.Location = new System.Drawing.Point(8, 20);
            this.btnSinkSymbolTrain.Name = "btnSinkSymbolTrain";
            this.btnSinkSymbolTrain.Size = new System.Drawing.Size(85, 25);
            this.btnSinkSymbolTrain.TabIndex = 0;
            this.btnSinkSymbolTrain.Text = "Train \\ Check";
            this.btnSinkSymbolTrain.UseVisualStyleBackColor = true;
            this.btnSinkSymbolTrain.Click += new System.EventHandler(this.btnSinkSymbolTrain_Click);
            // 
            // gbSinkFrequencyLock
            // 
            this.gbSinkFrequencyLock.Controls.Add(this.lblSinkFrequencyLocked);
            this.gbSinkFrequencyLock.Controls.Add(this.picboxSinkFrequencyLocked);
            this.gbSinkFrequencyLock.Controls.Add(this.btnSinkFrequencyTrain);
            this.gbSinkFrequencyLock.Location = new System.Drawing.Point(8, 20);
            this.gbSinkFrequencyLock.Name = "gbSinkFrequencyLock";
            this.gbSinkFrequencyLock.Size = new System.Drawing.Size(196, 52);
            this.gbSinkFrequencyLock.TabIndex = 0;
            this.gbSinkFrequencyLock.TabStop = false;
            this.gbSinkFrequencyLock.Text = "Frequency Lock";
            // 
            // lblSinkFrequencyLocked
            // 
            this.lblSinkFrequencyLocked.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSinkFrequencyLocked.Location = new System.Drawing.Point(119, 24);
            this.lblSinkFrequencyLocked.Name = "lblSinkFrequencyLocked";
            this.lblSinkFrequencyLocked.Size = new System.Drawing.Size(68, 17);
            this.lblSinkFrequencyLocked.TabIndex = 1;
            this.lblSinkFrequencyLocked.Text = "Unlocked";
            // 
            // picboxSinkFrequencyLocked
            // 
            this.picboxSinkFrequencyLocked.Image = global::Beltara.DisplayPort.AUX.Properties.Resources.Red;
            this.picboxSinkFrequencyLocked.Location = new System.Drawing.Point(102, 26);
            this.picboxSinkFrequencyLocked.Name = "picboxSinkFrequencyLocked";
            this.picboxSinkFrequencyLocked.Size = new System.Drawing.Size(13, 13);
            this.picboxSinkFrequencyLocked.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picboxSinkFrequencyLocked.TabIndex = 9;
            this.picboxSinkFrequencyLocked.TabStop = false;
            // 
            // btnSinkFrequencyTrain
            // 
            this.btnSinkFrequencyTrain.Location = new System.Drawing.Point(8, 20);
            this.btnSinkFrequencyTrain.Name = "btnSinkFrequencyTrain";
            this.btnSinkFrequencyTrain.Size = new System.Drawing.Size(85, 25);
            this.btnSinkFrequencyTrain.TabIndex = 0;
            this.btnSinkFrequencyTrain.Text = "Train \\ Check";
            this.btnSinkFrequencyTrain.UseVisualStyleBackColor = true;
            this.btnSinkFrequencyTrain.Click += new System.EventHandler(this.btnSinkFrequencyTrain_Click);
            // 
            // DPAuxSinkCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbLinkTraining);
            this.Controls.Add(this.gbSinkBitError);
            this.Controls.Add(this.gbSinkTestConditions);
            this.Controls.Add(this.gbSinkCheckDUT);
            this.Name = "DPAuxSinkCtrl";
            this.Size = new System.Drawing.Size(394, 394);
            this.gbSinkBitError.ResumeLayout(false);
            this.gbSinkTestConditions.ResumeLayout(false);
            this.gbSinkTestConditions.PerformLayout();
            this.gbSinkCheckDUT.ResumeLayout(false);
            this.gbSinkCheckDUT.PerformLayout();
            this.gbLinkTraining.ResumeLayout(false);
            this.gbSinkSymbolLock.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picboxSinkSymbolLocked)).EndInit();
            this.gbSinkFrequencyLock.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picboxSinkFrequencyLocked)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Only builds the child controls. The form and AUX references stay null until MainForm is
        /// set and OnLoad runs.
        /// </summary>
        public DPAuxSinkCtrl()
        {
            InitializeComponent();

            mFormMain = null;

            mAuxControl  = null;

            mDUTMaxLinkRate = 0;
            mDUTMaxLanes    = 0;

            mbLoading = false;
        }

        public FormDPAuxController MainForm
        {
            get { return mFormMain; }
            set { mFormMain = value; }
        }
        
        /// <summary>
        /// Shrinks or grows the control so the bit error group, the lowest group, fits with a right
        /// and bottom margin equal to its X offset, and returns the change. With that group at
        /// (8,302) and size 376x52, the bound is (2*8+376, 302+52+8) = (392,362). From the designer
        /// size of 394x394 this returns (-2,-32).
        /// </summary>
        public System.Drawing.Size UpdateSize()
        {
            Point       ptLoc     = gbSinkBitError.Location;
            Point       ptBound   = new Point( 2*ptLoc.X + gbSinkBitError.Width, 
                                               ptLoc.Y + gbSinkBitError.Height + ptLoc.X );
            System.Drawing.Size szPrevious = Size;
            System.Drawing.Size szDelta    = new System.Drawing.Size( ptBound.X - szPrevious.Width,
                                                                      ptBound.Y - szPrevious.Height );
            Width  = ptBound.X;
            Height = ptBound.Y;
            return szDelta;
        }

        /// <summary>
        /// mbLoading brackets InitCombos so that the lane combo's selection change during setup is
        /// ignored.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            mbLoading = true;

            if( !DesignMode )
            {
                // Skipped in the designer, where no main form exists, so mAuxControl stays null
                // there. At run time a null mFormMain fails here.
                mAuxControl  = mFormMain.AuxCtrl;
            }
            InitCombos();
        
            base.OnLoad(e);
            mbLoading = false;
        }

        #region GroupBox Button Event Handlers

        /// <summary>
        /// Every handler follows this pattern. StartAction comes first, and the try only guards
        /// queueing the work item. Failures inside the worker are caught and reported by the worker
        /// itself through ActionComplete.
        /// </summary>
        private void btnSinkCheckDUT_Click(object sender, EventArgs e)
        {
            mFormMain.StartAction( "Checking DUT Properties", "•••" );
            try
            {
                SinkTestParams param = new SinkTestParams(true);
                ThreadPool.QueueUserWorkItem(new WaitCallback(CheckDUT), param);
            }
            catch (Exception exc )
            {
                mFormMain.ActionComplete( this, new ActionCompleteEventArgs( exc ) );
            }
        }

        private void btnSinkTestEnable_Click(object sender, EventArgs e)
        {
            mFormMain.StartAction( "Enabling Sink Test", "•••" );
            // Resets both lock indicators to red and "Unlocked" before the new setup is queued, so
            // results from an earlier run do not stay on screen.
            btnSinkClearStatus_Click(sender, e);

            try
            {
                // The vendor index casts straight to SinkDUTTypes because InitCombos adds item i
                // for enum value i. Rate index 0 is the RBR entry and maps to RBR; any other index
                // maps to HBR.
                SinkTestParams param = new SinkTestParams((SinkDUTTypes) (byte) cmboSinkVendor.SelectedIndex,
                                                          (cmboSinkLinkRate.SelectedIndex == 0) ? AUXBitRate.RBR : AUXBitRate.HBR,
                                                          (byte) 0x84, (byte) cmboSinkLane.SelectedIndex);
                // Comes from the SoftResetTimeout app setting, or 1000 if that cannot be read. It
                // is passed on to PHYSinkDPAUXSetup.
                param.WaitTime = GetSoftResetTimeout();
                ThreadPool.QueueUserWorkItem(new WaitCallback(EnableSinkTest), param);
            }
            catch( Exception exc )
            {
                mFormMain.ActionComplete( this, new ActionCompleteEventArgs(exc) );
            }
        }

        private void btnSinkFrequencyTrain_Click(object sender, EventArgs e)
        {
            mFormMain.StartAction( "Training Frequency Lock", "•••" );
            try
            {
                // The vendor index casts to SinkDUTTypes on the same index-equals-value basis as
                // the Enable handler. The wait time comes from the TrainingWaitTime setting, or 0
                // if that cannot be read.
                SinkTestParams param = new SinkTestParams((SinkDUTTypes) (byte) cmboSinkVendor.SelectedIndex,
                                                          (byte) cmboSinkLane.SelectedIndex,
                                                          GetTrainingWaitTime());
                ThreadPool.QueueUserWorkItem(new WaitCallback(FrequencyLockTrain), param);
            }
            catch( Exception exc )
            {
                mFormMain.ActionComplete( this, new ActionCompleteEventArgs(exc) );
            }
        }

        private void btnSinkSymbolTrain_Click(object sender, EventArgs e)
        {
            mFormMain.StartAction( "Training Symbol Lock", "•••" );
            try
            {
                SinkTestParams param = new SinkTestParams((SinkDUTTypes) (byte) cmboSinkVendor.SelectedIndex,
                                                          (byte) cmboSinkLane.SelectedIndex,
                                                          GetTrainingWaitTime());
                ThreadPool.QueueUserWorkItem(new WaitCallback(SymbolLockTrain), param);
            }
            catch( Exception exc )
            {
                mFormMain.ActionComplete( this, new ActionCompleteEventArgs(exc) );
            }
        }

        private void btnSinkLockCheck_Click(object sender, System.EventArgs e)
        {
            // Read once, so the status text and the worker's params name the same lane.
            byte testLane = (byte) cmboSinkLane.SelectedIndex;
            mFormMain.StartAction( string.Format( "Checking Lane {0} Status", testLane ), "•••" );
            try
            {
                SinkTestParams param = new SinkTestParams( testLane );
                ThreadPool.QueueUserWorkItem(new WaitCallback( CheckLockedState ), param);
            }
            catch (Exception exc)
            {
                mFormMain.ActionComplete( this, new ActionCompleteEventArgs( exc ) );
            }
        }

        private void btnSinkClearStatus_Click(object sender, System.EventArgs e)
        {
            // Runs on the UI thread, so InvokeRequired is false and the indicators update at once.
            UpdateLockedState( this, new LockedEventArgs( false, false ) );
        }

        private void btnSinkErrorEnable_Click(object sender, EventArgs e)
        {
            mFormMain.StartAction( "Enabling Error Count", "•••" );
            try
            {
                // No state object is passed. EnableErrorCount does not read one and always reports
                // completion.
                ThreadPool.QueueUserWorkItem(new WaitCallback(EnableErrorCount));
            }
            catch (Exception exc)
            {
                mFormMain.ActionComplete( this, new ActionCompleteEventArgs( exc ) );
            }
        }

        private void btnSinkErrorCheck_Click(object sender, EventArgs e)
        {
            mFormMain.StartAction( "Checking Error Count", "•••" );
            try
            {
                SinkTestParams param = new SinkTestParams( (byte) cmboSinkLane.SelectedIndex );
                ThreadPool.QueueUserWorkItem(new WaitCallback( CheckErrorCount ), param);
            }
            catch( Exception exc )
            {
                mFormMain.ActionComplete( this, new ActionCompleteEventArgs( exc ) );
            }
        }

        private void cmboSinkLane_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ComboBox comboLane = (ComboBox) sender;

            // Outside loading, a lane change calls FpManagerWorking on the AUX manager. The null
            // test covers design mode, where no AuxControl is set.
            if( !mbLoading && mAuxControl != null )
            {
                mAuxControl.AuxManager.FpManagerWorking();
            }
        }

        #endregion

        #region Main AUX Thread Procedures

        /// <summary>
        /// Reads the DUT's maximum link rate and lane byte into the shared fields, then shows them.
        /// When EnableSinkTest calls this with UpdateAction false, a failure is caught here and not
        /// reported, and the caller goes on with whatever the fields already held.
        /// </summary>
        private void CheckDUT(object oState)
        {
            SinkTestParams param = (SinkTestParams) oState;
            Exception      exc   = null;
            try
            {
                CheckTestMode();
                mAuxControl.PHYSinkCheckDUT( ref mDUTMaxLinkRate, ref mDUTMaxLanes );
                UpdateDUTProperties( this, new DUTPropsEventArgs( mDUTMaxLinkRate, mDUTMaxLanes ) );
            }
            catch( Exception e )
            {
                exc = e;
            }
            finally
            {
                if( param.UpdateAction )
                {
                    mFormMain.ActionComplete( this, new ActionCompleteEventArgs( exc ) );
                }
            }
        }

        /// <summary>
        /// Sets up the sink AUX path with the soft reset wait time. Its boolean result decides
        /// whether the DUT is queried and configured. Mode becomes SinkTesting in either case once
        /// setup returns without throwing.
        /// </summary>
        private void EnableSinkTest(object oState)
        {
            SinkTestParams param = (SinkTestParams) oState;
            Exception      exc   = null;
            try
            {
                bool bUsePattern = mAuxControl.PHYSinkDPAUXSetup( param.WaitTime, true );

                // Has to come before the nested CheckDUT, since CheckDUT calls CheckTestMode and
                // would otherwise throw.
                mFormMain.Mode = TestMode.SinkTesting;
                if( bUsePattern )
                {
                    CheckDUT( new SinkTestParams(false) );

                    // 0x84 holds a lane count of 4 in the low five bits and bit 0x80 as the SSC
                    // bit. If the DUT reports 2 lanes (0x82 or 0x02), the request becomes 0x80 | 2
                    // = 0x82. A reported count of 0 leaves the request as it is.
                    byte bySetLanes = (byte)(param.EnabledLanes & 0x1F);
                    byte bySetSSC   = (byte)(param.EnabledLanes & 0x80);
                    byte byDUTLanes = (byte)(mDUTMaxLanes & 0x1F);
                    if( byDUTLanes > 0  && byDUTLanes < bySetLanes )
                    {
                        param.EnabledLanes = (byte)( bySetSSC | byDUTLanes );
                    }

                    // Gets the lane byte possibly reduced to the DUT's count, along with the
                    // vendor, rate and lane chosen in the combos.
                    mAuxControl.PHYSinkDUTSetup( param.DUTType, param.LinkRate, 
                                                 param.EnabledLanes, param.TestLane );
                }

            }
            catch( Exception e )
            {
                exc = e;
            }
            finally
            {
                if( param.UpdateAction )
                {
                    mFormMain.ActionComplete( this, new ActionCompleteEventArgs( exc ) );
                }
            }
        }

        /// <summary>
        /// Trains frequency lock on the chosen lane. The call reports both frequency and symbol
        /// lock, and both indicators are refreshed from them.
        /// </summary>
        private void FrequencyLockTrain(object oState)
        {
            SinkTestParams param = (SinkTestParams) oState;
            Exception      exc   = null;
            try
            {
                bool bFrequency = false;
                bool bSymbol    = false;
                CheckTestMode();
                mAuxControl.PHYSinkFreqLockTrain( param.DUTType, param.TestLane, param.WaitTime, 
                                                  ref bFrequency, ref bSymbol );

                UpdateLockedState( this, new LockedEventArgs( bFrequency, bSymbol ) );
            }
            catch( Exception e )
            {
                exc = e;
            }
            finally
            {
                if( param.UpdateAction )
                {
                    mFormMain.ActionComplete( this, new ActionCompleteEventArgs( exc ) );
                }
            }
        }

        /// <summary>
        /// Same flow as FrequencyLockTrain, but calls the symbol lock training routine.
        /// </summary>
        private void SymbolLockTrain(object oState)
        {
            SinkTestParams param = (SinkTestParams) oState;
            Exception      exc   = null;
            try
            {
                bool bFrequency = false;
                bool bSymbol    = false;
                CheckTestMode();
                mAuxControl.PHYSinkSymbolLockTrain( param.DUTType, param.TestLane, param.WaitTime, 
                                                    ref bFrequency, ref bSymbol );

                UpdateLockedState( this, new LockedEventArgs( bFrequency, bSymbol ) );
            }
            catch( Exception e )
            {
                exc = e;
            }
            finally
            {
                if( param.UpdateAction )
                {
                    mFormMain.ActionComplete( this, new ActionCompleteEventArgs( exc ) );
                }
            }
        }

        /// <summary>
        /// Reads the current frequency and symbol lock for one lane without training, then
        /// refreshes both indicators.
        /// </summary>
        private void CheckLockedState(object oState)
        {
            SinkTestParams param  = (SinkTestParams) oState;
            Exception      exc    = null;
            bool           bFreq  = false;
            bool           bSymb  = false;
            try
            {
                CheckTestMode();
                mAuxControl.PHYSinkLockCheck( param.TestLane, ref bFreq, ref bSymb );

                UpdateLockedState( this, new LockedEventArgs( bFreq, bSymb ) );
            }
            catch( Exception e )
            {
                exc = e;
            }
            finally
            {
                if( param.UpdateAction )
                {
                    mFormMain.ActionComplete( this, new ActionCompleteEventArgs( exc ) );
                }
            }
        }

        /// <summary>
        /// Has no params struct, so there is no UpdateAction test and completion is reported after
        /// the try whether or not it failed.
        /// </summary>
        private void EnableErrorCount(object oState)
        {
            Exception exc = null;
            try
            {
                CheckTestMode();
                mAuxControl.PHYSinkErrorCountEnable();
            }
            catch( Exception e )
            {
                exc = e;
            }

            mFormMain.ActionComplete( this, new ActionCompleteEventArgs( exc ) );
        }

        private void CheckErrorCount(object oState)
        {
            SinkTestParams param  = (SinkTestParams) oState;
            Exception      exc    = null;
            try
            {
                // Starts true, so the count shows as valid unless PHYSinkErrorCount clears the
                // flag.
                bool   bValid = true;
                ushort wCount = 0;
                CheckTestMode();
                
                mAuxControl.PHYSinkErrorCount( param.TestLane, ref bValid, ref wCount );
                
                UpdateErrorCount( this, new ErrorCountEventArgs( bValid, wCount ) );
            }
            catch( Exception e )
            {
                exc = e;
            }
            finally
            {
                if( param.UpdateAction )
                {
                    mFormMain.ActionComplete( this, new ActionCompleteEventArgs( exc ) );
                }
            }
        }

        #endregion

        /// <summary>
        /// The thrown message reaches the user through the worker's catch and ActionComplete, so
        /// every gated worker fails with this text until sink testing is enabled.
        /// </summary>
        private void CheckTestMode()
        {
            if( mFormMain.Mode != TestMode.SinkTesting )
            {
                throw new Exception( "Sink Testing must be enabled first.\n" +
                                     "To enable Sink Testing, press the " +
                                     "Enable button in the Sink Test Conditions group." );
            }
        }

        /// <summary>
        /// Reopens the exe configuration on each call. A missing key makes the settings lookup
        /// return null, and that failure or a parse error is swallowed, giving 0.
        /// </summary>
        private int GetTrainingWaitTime()
        {
            int nWaitTime = 0;
            try
            {
                Configuration oConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                string sWaitTime = oConfig.AppSettings.Settings[ "TrainingWaitTime" ].Value;
                nWaitTime = int.Parse( sWaitTime, System.Globalization.NumberStyles.Integer );
            }
            catch {}

            return nWaitTime;
        }

        /// <summary>
        /// Same as GetTrainingWaitTime, but the default is 1000, and it stays 1000 unless parsing
        /// succeeds.
        /// </summary>
        private int GetSoftResetTimeout()
        {
            int nWaitTime = 1000;
            try
            {
                Configuration oConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                string sWaitTime = oConfig.AppSettings.Settings[ "SoftResetTimeout" ].Value;
                nWaitTime = int.Parse( sWaitTime, System.Globalization.NumberStyles.Integer );
            }
            catch {}

            return nWaitTime;
        }

        /// <summary>
        /// Lists the SinkDUTTypes values 0 to 2 in order, so combo index i equals enum value i. The
        /// button handlers rely on this when they cast SelectedIndex straight to SinkDUTTypes. Enum
        /// values above 2 are not offered.
        /// </summary>
        private void InitCombos()
        {
            cmboSinkVendor.BeginUpdate();
            try
            {
                SinkDUTTypes sdType = 0;
                string       sType  = string.Empty;
                cmboSinkVendor.Items.Clear();
                for( int i = 0; i < 3; i++ )
                {
                    sdType = (SinkDUTTypes) (byte) i;
                    switch( sdType )
                    {
                    case SinkDUTTypes.STGenesis:   // '\' is an invalid character for enums.
                        sType = "ST\\Genesis";
                        break;
                    default:
                        sType = sdType.ToString();
                        break;
                    }
                    cmboSinkVendor.Items.Add( sType );
                }
                // Selects the first vendor, which is enum value 0.
                cmboSinkVendor.SelectedIndex = 0;
            }
            finally
            {
                cmboSinkVendor.EndUpdate();
            }

            // The last link rate item is the HBR entry, so HBR is the default rate.
            cmboSinkLinkRate.SelectedIndex = cmboSinkLinkRate.Items.Count - 1;
            cmboSinkLane.SelectedIndex     = 0;
        }

        #region Sink Test Update Data

        /// <summary>
        /// The rate code times 0.27 gives Gbps, so a code of 10 shows 2.7 and a code of 6 shows
        /// 1.62. The same code is cast to AUXBitRate for the name in brackets. Lanes are masked to
        /// the low five bits, so 0x84 shows 4.
        /// </summary>
        private void UpdateDUTProperties( object oSender, DUTPropsEventArgs dutArgs )
        {
            if( this.InvokeRequired )
            {
                EventHandler<DUTPropsEventArgs> d =
                    new EventHandler<DUTPropsEventArgs>( UpdateDUTProperties );
                // BeginInvoke posts the call to the UI thread and returns at once, so the pool
                // thread does not wait for the labels to update.
                this.BeginInvoke( d, new object[] { oSender, dutArgs } );
            }
            else
            {
                lblSinkMaxLinkRate.Text = string.Format( "Max. Link Rate:  {0} Gbps ({1})", 
                                                         0.27*(double)dutArgs.MaxLinkRate,
                                                         (AUXBitRate) dutArgs.MaxLinkRate );
                lblSinkMaxLanes.Text    = string.Format( "Max. Lanes:  {0}", 
                                                         (dutArgs.MaxLanes & 0x1F) );
            }
        }

        /// <summary>
        /// Each indicator turns green with "Locked" when its flag is true, and red with "Unlocked"
        /// otherwise.
        /// </summary>
        private void UpdateLockedState( object oSender, LockedEventArgs lockArgs )
        {
            if( this.InvokeRequired )
            {
                EventHandler<LockedEventArgs> d = new EventHandler<LockedEventArgs>( UpdateLockedState );
                this.BeginInvoke(d, new object[] { oSender, lockArgs });
            }
            else
            {
                picboxSinkFrequencyLocked.Image = (lockArgs.FrequencyLock) ? Beltara.DisplayPort.AUX.Properties.Resources.Green :
                                                                             Beltara.DisplayPort.AUX.Properties.Resources.Red;
                lblSinkFrequencyLocked.Text     = (lockArgs.FrequencyLock) ? "Locked" : "Unlocked";

                picboxSinkSymbolLocked.Image    = (lockArgs.SymbolLock) ? Beltara.DisplayPort.AUX.Properties.Resources.Green :
                                                                          Beltara.DisplayPort.AUX.Properties.Resources.Red;
                lblSinkSymbolLocked.Text        = (lockArgs.SymbolLock) ? "Locked" : "Unlocked"; 
            }
        }

        /// <summary>
        /// For a count of 12 flagged invalid, the label reads "Error Count:  12 (Invalid)". A valid
        /// count gets no suffix.
        /// </summary>
        private void UpdateErrorCount( object oSender, ErrorCountEventArgs ecArgs )
        {
            if( this.InvokeRequired )
            {
                EventHandler<ErrorCountEventArgs> d = 
                    new EventHandler<ErrorCountEventArgs>( UpdateErrorCount );
                this.BeginInvoke( d, new object[] { oSender, ecArgs } );
            }
            else
            {
                StringBuilder sb = new StringBuilder( "Error Count:  ", 32 );
                sb.AppendFormat( "{0}", ecArgs.ErrorCount );

                if( !ecArgs.CountValid )
                {
                   sb.Append( " (Invalid)" );
                }
                
                lblSinkErrorCount.Text = sb.ToString();
            }
        }

        #endregion
    }
}
