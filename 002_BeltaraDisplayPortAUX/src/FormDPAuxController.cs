using System;
using System.Drawing;
using System.Windows.Forms;
using Beltara.DisplayPort.API;
using Beltara.DisplayPort.USB;

namespace Beltara.DisplayPort.AUX
{
    /// <summary>
    /// Ready is implicitly 1. Because NoDevices is -1, an unset ConnectionStatus field defaults to
    /// Offline (0), not NoDevices.
    /// </summary>
    public enum ConnectionStatus
    {
        /// <summary>
        /// No AUX controller devices have been found.
        /// </summary>
        NoDevices = -1,
        /// <summary>
        /// At least one AUX controller device has been found,
        /// but the form has not yet tried to initialize and
        /// fully communicate with and setup that AUX device.
        /// </summary>
        Offline = 0,
        /// <summary>
        /// The form has been able to initialize and communicate with an AUX controller device.
        /// </summary>
        Ready,
    }
    /// <summary>
    /// Represents the type of testing being done.
    /// </summary>
    public enum TestMode
    {
        /// <summary>
        /// Failed to detect whether we're SinkTesting or SourceTesting.
        /// </summary>
        Unknown = -1,
        /// <summary>
        /// We're acting as a display device and testing a source device under test.
        /// </summary>
        SinkTesting,
        /// <summary>
        /// We're acting as the source device and testing a display device under test.
        /// </summary>
        SourceTesting,
    }



    /// <summary>
    /// Gives a child control a settable reference to the FormDPAuxController it belongs to, and a
    /// method returning a Size.
    /// </summary>
    public interface IAUXChildCtrl
    {

        FormDPAuxController MainForm { get; set; }
        System.Drawing.Size UpdateSize();

    }



    /// <summary>
    /// Main window: hosts the Source Test, Sink Test and Diagnostics pages, owns the one
    /// AuxControl they share, and shows the connection in the title and each action in the
    /// status bar.
    /// </summary>
    public partial class FormDPAuxController : Form
    {
        private AuxControl          mAuxControl;
        private int                 mnDeviceID;
        private ConnectionStatus    mStatus;
        private TestMode            mMode;
        private FormDebugConsole    mDebugConsole;

        public FormDPAuxController()
        {
            InitializeComponent();

            mAuxControl  = AuxControl.Create();
            mnDeviceID   = -1;
            mStatus      = ConnectionStatus.Offline;
            mMode        = TestMode.Unknown;
            mDebugConsole = new FormDebugConsole();

            // Every page needs its main form before it loads.
            foreach (IAUXChildCtrl child in this.Pages)
                child.MainForm = this;
        }

        private IAUXChildCtrl[] Pages
        {
            get { return new IAUXChildCtrl[] { ctrlSource, ctrlSink, ctrlDiagnostics }; }
        }

        #region Properties

        public AuxControl AuxCtrl
        {
            get { return mAuxControl; }
        }

        /// <summary>
        /// The connected device, or -1 while none is connected.
        /// </summary>
        public int DeviceID
        {
            get { return mnDeviceID; }
        }

        public TestMode Mode
        {
            get { return mMode; }
            set { mMode = value; }
        }

        #endregion

        #region Form Event Handlers

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Each page starts as large as its tab, then the form shrinks or grows by the largest
            // change a page asks for, so the biggest page fits at the scale the form now has.
            Size szChange = new Size(int.MinValue, int.MinValue);
            foreach (IAUXChildCtrl child in this.Pages)
            {
                ((Control)child).Size = ((Control)child).Parent.ClientSize;
                Size szChild = child.UpdateSize();
                szChange = new Size(Math.Max(szChange.Width, szChild.Width), Math.Max(szChange.Height, szChild.Height));
            }
            this.ClientSize += szChange;

            // DeviceCount asks the manager, which AuxManager creates.
            int nDevices = (mAuxControl.AuxManager != null) ? mAuxControl.DeviceCount : 0;
            if (nDevices == 0)
            {
                UpdateTitleBar(this, new TitleEventArgs(-1, ConnectionStatus.NoDevices));
                return;
            }

            try
            {
                mAuxControl.Connect(0);
                UpdateTitleBar(this, new TitleEventArgs(0, ConnectionStatus.Ready));
            }
            catch (Exception ex)
            {
                UpdateTitleBar(this, new TitleEventArgs(-1, ConnectionStatus.Offline));
                DisplayMessage(this, new DebugMessageEventArgs(ex.Message));
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            mDebugConsole.Dispose();
            mAuxControl.Dispose();

            base.OnFormClosed(e);
        }

        private void menuDebugConsole_Click(object sender, EventArgs e)
        {
            mDebugConsole.Show();
            mDebugConsole.Activate();
        }

        private void menuUsbWritePacket_Click(object sender, EventArgs e)
        {
            USBReadWritePacket dlgPacket = new USBReadWritePacket();
            dlgPacket.mDpAuxManagerObject = mAuxControl.AuxManager;
            dlgPacket.Show(this);
        }

        private void menuUsbReadWrite_Click(object sender, EventArgs e)
        {
            UsbReadWrite dlgReadWrite = new UsbReadWrite();
            dlgReadWrite.mDpAuxManagerObject = mAuxControl.AuxManager;
            dlgReadWrite.Show(this);
        }

        #endregion

        #region Page Services

        /// <summary>
        /// Stores the device and its status, and shows them in the title. Callable from any thread.
        /// </summary>
        public void UpdateTitleBar(object oSender, TitleEventArgs e)
        {
            mnDeviceID = e.DeviceID;
            mStatus    = e.Status;

            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<TitleEventArgs>(UpdateTitleBar), new object[] { oSender, e });
                return;
            }

            string sStatus = (e.Status == ConnectionStatus.NoDevices) ? "No Devices" : e.Status.ToString();
            this.Text = (e.DeviceID >= 0) ? string.Format("DisplayPort AUX Control - Device {0}: {1}", e.DeviceID, sStatus)
                                          : string.Format("DisplayPort AUX Control - {0}", sStatus);
        }

        public void StartAction(string action, string progress)
        {
            lblAction.Text   = action;
            lblProgress.Text = progress;
        }

        /// <summary>
        /// Called from pool threads. Clears the status bar and shows the error, if there is one.
        /// </summary>
        public void ActionComplete(object oSender, ActionCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<ActionCompleteEventArgs>(ActionComplete), new object[] { oSender, e });
                return;
            }

            lblAction.Text   = string.Empty;
            lblProgress.Text = string.Empty;

            if (e.Error != null)
                DisplayMessage(this, new DebugMessageEventArgs(e.Error.Message));
        }

        public void DisplayMessage(object oSender, DebugMessageEventArgs e)
        {
            MessageBox.Show(this, e.Message, e.Caption, MessageBoxButtons.OK, e.Icon);
        }

        #endregion
    }
}
