/*
 * Drives a USB DisplayPort AUX test controller through a single AuxControl instance, to test
 * either a source device or a sink device. Create hands out the one instance. Connect or
 * AuxManager lazily builds the DPAuxControllerManager that the device calls go through, and
 * Dispose disconnects and frees the slot for a new Create. Source tests (SourceSetup, which runs
 * PHYSetSsc and PHYTest) write DPCD test-request values through AUXWriteSinkMem and pulse HPD
 * interrupts with FPGA register 0x07. Sink tests run PHYSinkTestSetup first, which stores the
 * enabled lane count that link training and error counting read later; frequency lock training
 * then stores settings that seed symbol lock training.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Beltara.DisplayPort.USB;
using System.Runtime.InteropServices;


namespace Beltara.DisplayPort.API
{
    #region Enums
    /// <summary>
    /// Sink device kinds offered by GetSinkVendors; only Parade triggers extra setup in
    /// PHYSinkDUTSetup. NumSinkDutTypes sizes the name array, so it must stay last.
    /// </summary>
    public enum SinkDUTTypes : byte
    {
        Default = 0,
        Parade,
        STGenesis,
        NumSinkDutTypes
    }

    /// <summary>
    /// Source device kinds offered by GetSourceVendors; NumSourceDutTypes is the array length and
    /// must stay the last member.
    /// </summary>
    public enum SourceDUTTypes : byte
    {
        Default = 0,
        AMD,
        NumSourceDutTypes
    }

    /// <summary>
    /// Link rate codes in DPCD form, written unchanged into LINK_BW_SET for sink tests and
    /// TEST_LINK_RATE for source tests.
    /// </summary>
    public enum AUXBitRate : byte
    {
        RBR = 0x06,
        HBR = 0x0A
    };

    /// <summary>
    /// Test pattern codes written unchanged into TEST_SPEC at the end of PHYTest; PHYTestOff writes
    /// 0 there, the None value.
    /// </summary>
    public enum AUXPattern : byte
    {
        None = 0,
        D10_2 = 1,
        PRBS7 = 3
    };

    public enum AUXSSC : byte
    {
        Disabled = 0,
        Enabled = 1,
    };

    /// <summary>
    /// Two-bit pre-emphasis level; PHYTest shifts it into bits 2-3 of each lane nibble.
    /// </summary>
    public enum AUXPreEmphasis : byte 
    { 
        _0dB = 0, 
        _3_5dB = 1, 
        _6dB = 2, 
        _9_5dB = 3 
    };

    /// <summary>
    /// Two-bit voltage swing level; PHYTest places it in bits 0-1 of each lane nibble.
    /// </summary>
    public enum AUXVoltage : byte 
    { 
        _400mV = 0, 
        _600mV = 1, 
        _800mV = 2, 
        _1200mV = 3, 
    };

    /// <summary>
    /// Low bits of TRAINING_PATTERN_SET. PHYSinkLockTraining ORs 0x20 onto the value, giving 0x21
    /// or 0x22, and the 0x2C written by PHYSinkErrorCountEnable is 0x20 | 12.
    /// </summary>
    public enum AUXTrainingTypes : byte 
    { 
        FrequencyLock = 1, 
        SymbolLock = 2, 
        ErrorCount = 12 
    };

    /// <summary>
    /// DPCD register addresses from the DisplayPort standard. AUXBusRead and AUXBusWrite also cast
    /// failing addresses to this enum to name them in error text.
    /// </summary>
    public enum DPCDRegisters : int
    {
        MAX_LINK_RATE = 0x001,
        MAX_LANE_COUNT = 0x002,
        MAX_DOWNSPREAD = 0x003,
        LINK_BW_SET = 0x100,
        LANE_COUNT_SET = 0x101,
        TRAINING_PATTERN_SET = 0x102,
        TRAINING_LANE0_SET = 0x103,
        TRAINING_LANE1_SET = 0x104,
        TRAINING_LANE2_SET = 0x105,
        TRAINING_LANE3_SET = 0x106,
        DEVICE_SERVICE_IRQ_VECTOR = 0x201,
        LANE0_1_STATUS = 0x202,
        LANE2_3_STATUS = 0x203,
        ADJUST_REQUEST_LANE0_1 = 0x206,
        ADJUST_REQUEST_LANE2_3 = 0x207,
        SYMBOL_ERROR_COUNT_LANE0 = 0x210,
        SYMBOL_ERROR_COUNT_LANE1 = 0x212,
        SYMBOL_ERROR_COUNT_LANE2 = 0x214,
        SYMBOL_ERROR_COUNT_LANE3 = 0x216,
        TEST_REQUEST = 0x218,
        TEST_LINK_RATE = 0x219,
        TEST_LANE_COUNT = 0x220,
        TEST_SPEC = 0x248,
        TEST_RESPONSE = 0x260,
        TEST_SINK = 0x270,
        SOURCE_IEEE_OUI = 0x300,
    }

    /// <summary>
    /// Access value passed as the third argument of every AUXWriteSinkMem call.
    /// </summary>
    public enum RegisterAccess : byte
    {
        ReadOnly = 5,
        ReadWrite = 15,
    }

    #endregion  // Enums

    /// <summary>
    /// Singleton front end for the controller; keep Create as the only way to construct it so the
    /// static slot stays consistent.
    /// </summary>
    public class AuxControl: IDisposable
    {
        #region Private Types and Attributes

        /// <summary>
        /// The one live instance, guarded by moStaticLock. It is set by Create and cleared by
        /// Dispose(true).
        /// </summary>
        private static AuxControl mpThis = null;
        private static Object moStaticLock = new Object();

        private bool mbDisposed = false;

        /// <summary>
        /// Built lazily by CreateAuxManger under moInstanceLock. Methods other than Connect,
        /// Disconnect, AuxManager and the two count/ID properties use it without a null check, so
        /// Connect must run first.
        /// </summary>
        private Beltara.DisplayPort.USB.DPAuxControllerManager dpAUXManager = null;
        private Object moInstanceLock = new Object();

        /// <summary>
        /// Lane count given to PHYSinkDUTSetup. Lock training and error counting mask it with 0x1F
        /// and use it both as a byte count and as a lane count.
        /// </summary>
        byte mSinkLanesEnabled = 0;
        /// <summary>
        /// TRAINING_LANEx_SET byte that last reached frequency lock; symbol lock training starts
        /// from it. It stays 0 until a frequency lock pass succeeds.
        /// </summary>
        byte mCRLaneTraining = 0;

        // Hot Plug Detect Events.
        ManualResetEvent mHPDEvent = new ManualResetEvent(false);

        #endregion  // Private Types and Attributes

        #region Constructor, Destructor and Event Handlers

        /// <summary>
        /// Private so instances come only from Create.
        /// </summary>
        private AuxControl()
        { 
        }

        ~AuxControl()
        {
            // The finalizer passes false, so only the disposed flag is set; the device stays
            // untouched and the static slot stays filled.
            this.Dispose(false);
        }

        /// <summary>
        /// Returns the single instance and throws if one already exists. The check and the
        /// assignment share moStaticLock, so two threads cannot both create it.
        /// </summary>
        public static AuxControl Create()
        {
            bool bFailed = false;

            lock (moStaticLock)
            {
                bFailed = (mpThis != null);
                if (!bFailed)
                {
                    mpThis = new AuxControl();
                }
            }

            if (bFailed)
            {
                throw new InvalidOperationException("Failed to create the AuxControl instance.  The only instance already exists.");
            }

            return mpThis;
        }

        /// <summary>
        /// With bDisposing true, stops the controller, drops the manager and clears the static slot
        /// so Create can succeed again. A second call does nothing.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (!mbDisposed)
            {
                if (bDisposing)
                {
                    this.Disconnect();

                    lock(moInstanceLock)
                    {
                        this.dpAUXManager = null;
                    }

                    lock(moStaticLock)
                    {
                        mpThis = null;
                    }
                }
            }

            mbDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);

            // Take this object off of the finalization queue since we've already dumped it to save on garbage collection.
            System.GC.SuppressFinalize(this); 
        }

        #endregion  // Constructor, Destructor and Event Handlers

        #region Public DPAuxControl Interface

        /// <summary>
        /// Creates the manager on first use. If it is already running on another device ID it is
        /// stopped first, then started on nDeviceID. A false start result becomes an exception.
        /// </summary>
        public void Connect(uint nDeviceID)
        {
            this.CreateAuxManger();

            if ((dpAUXManager.FpManagerWorking()) && (nDeviceID != dpAUXManager.GetCurrentDevice()))
            {
                dpAUXManager.StopDPAuxControllerManager();
            }

            if (!dpAUXManager.StartDPAuxControllerManager(nDeviceID))
            {
                string sErrorMsg = string.Format("Failed to connect to Device {0}.", nDeviceID);
                throw new Exception(sErrorMsg);
            }
        }

        /// <summary>
        /// Stops the controller only when a manager exists and reports working, so it is harmless
        /// before Connect or after a failed start.
        /// </summary>
        public void Disconnect()
        {
            if ((this.dpAUXManager != null) && (this.dpAUXManager.FpManagerWorking()))
            {
                this.dpAUXManager.StopDPAuxControllerManager();
            }
        }

        /// <summary>
        /// Building the manager here lets callers reach it before Connect; it is not started until
        /// Connect runs.
        /// </summary>
        public Beltara.DisplayPort.USB.DPAuxControllerManager AuxManager { get { this.CreateAuxManger(); return dpAUXManager; } }

        /// <summary>
        /// Guard used before test sequences; it throws when Connect has not run or the manager
        /// stopped.
        /// </summary>
        public void CheckAuxManagerWorking()
        {
            if ((this.dpAUXManager == null) || (!this.dpAUXManager.FpManagerWorking()))
            {
                throw new Exception("The DP-AUX Controller hardware is not available.");
            }
        }

        /// <summary>
        /// Returns 0 when no manager exists yet or the query throws, so it never raises an
        /// exception.
        /// </summary>
        public int DeviceCount
        {
            get
            {
                int nNumDevices = 0;

                try
                {
                    if (dpAUXManager != null)
                        nNumDevices = (int)dpAUXManager.GetNumDevices();
                }
                catch
                {
                }

                return nNumDevices;
            }
        }

        /// <summary>
        /// Returns -1 as the no-device value when the manager is missing or the query throws.
        /// </summary>
        public int CurrentDeviceID
        {
            get
            {
                int nCurrentDeviceID = -1;

                try
                {
                    if (dpAUXManager != null)
                       nCurrentDeviceID = (int)dpAUXManager.GetCurrentDevice();
                }
                catch
                {
                }

                return nCurrentDeviceID;
            }
        }

        /// <summary>
        /// Pulses FPGA register 0x02: it writes 0x03, then 0x00 to release the reset. Each write
        /// throws on failure, so a failed release leaves the reset value written.
        /// </summary>
        public void AUXSoftReset()
        {
            byte fpgaAddress = 0x02;
            uint fpgaData = 0x03;

            if (!dpAUXManager.FPGAWriteRegister(fpgaAddress, fpgaData))
            {
                throw new Exception("DP-AUX Soft Reset Failed.");
            }

            fpgaData = 0x00;

            if(!dpAUXManager.FPGAWriteRegister(fpgaAddress, fpgaData))
            {
                throw new Exception("Failed to stop the DP-AUX Soft Reset.");
            }
        }

        /// <summary>
        /// Checked FPGA write. The error text casts the address to FPGASetupRegisters, so an
        /// address without a named member shows as its number.
        /// </summary>
        public void FPGAWrite(byte fpgaAddress, uint fpgaData)
        {
            if (!dpAUXManager.FPGAWriteRegister(fpgaAddress, fpgaData))
            {
                string sErrorMsg = string.Format("Failed to write FPGA Register: {0} (0x{1:X2}), Data: {2:X}.",
                                                (FPGASetupRegisters)fpgaAddress, fpgaAddress, fpgaData);
                throw new Exception(sErrorMsg);
            }
        }

        /// <summary>
        /// Reads bytes DPCD bytes at nAddress. A null reply or any nonzero AuxBusStatus throws, so
        /// callers get only successful reads. An address outside DPCDRegisters still formats, as
        /// its numeric value.
        /// </summary>
        public AUXBusReadData AUXBusRead(UInt32 nAddress, byte bytes)
        {
            AUXBusReadData readData = dpAUXManager.AUXReadBus(nAddress, bytes);
            if ((readData == null) || (readData.AuxBusStatus != 0))
            {
                string statusDescript = readData == null ? "Null" : ((AUXResponseStatus)readData.AuxBusStatus).ToString();
                string sErrorMsg = string.Empty;

                try
                {
                    DPCDRegisters dpRegister = (DPCDRegisters)nAddress;

                    sErrorMsg = string.Format("Failed to read DPCD Register: {0} (0x{1:X}), Response: {2}.",
                                                    dpRegister.ToString(), nAddress, statusDescript);
                }
                catch
                {
                    sErrorMsg = string.Format("Failed to read DPCD Register: 0x{0:X}, Response: {1}.", nAddress, statusDescript);
                }

                throw new Exception(sErrorMsg);
            }      

            return readData;
        }

        /// <summary>
        /// Writes the low dataSize bytes of nData at nAddress. A null reply or a nonzero
        /// AuxBusStatus becomes an exception naming the register and response status.
        /// </summary>
        public void AUXBusWrite(UInt32 nAddress, UInt32 nData, byte dataSize)       
        {
            AUXBusWriteResponseData responseData = null;
            responseData = dpAUXManager.AUXWriteBus(nAddress, nData, dataSize);

            if ((responseData == null) || (responseData.AuxBusStatus != 0))
            {
                string statusDescript = responseData == null ? "Null" : ((AUXResponseStatus)responseData.AuxBusStatus).ToString();
                string sErrorMsg = string.Empty;

                try
                {
                    DPCDRegisters dpRegister = (DPCDRegisters)nAddress;

                    sErrorMsg = string.Format("Failed to write DPCD Register: {0} (0x{1:X}), Response: {2}.",
                                                dpRegister.ToString(), nAddress, statusDescript);
                }
                catch
                {
                    sErrorMsg = string.Format("Failed to write DPCD Register: 0x{0:X}, Response: {2}.", nAddress, statusDescript);
                }

                throw new Exception(sErrorMsg);
            }
        }

        /// <summary>
        /// Writes 0x1 to FPGA register 0x06; PHYSetSsc calls it after changing the downspread
        /// value.
        /// </summary>
        public void PHYPlugIn()     // Enable Plug In
        {
            this.dpAUXManager.FPGAWriteRegister(0x06, 0x1);  // connect source to DUT
        }

        /// <summary>
        /// Writes 0x0 to FPGA register 0x06; the sink setup path writes 0x02 to the same register.
        /// </summary>
        public void PHYUnPlug()     // Enable Plug Out
        {
            this.dpAUXManager.FPGAWriteRegister(0x06, 0x0);  // disconnect source from DUT
        }

        /// <summary>
        /// Same HPD pulse that PHYTest and PHYTestOff issue inline.
        /// </summary>
        public void PHYIrq()        // Generate Command Interrupt (HPD)
        {
            this.dpAUXManager.FPGAWriteRegister(0x07, 0x01);  // generate HPD interrupt
        }

        /// <summary>
        /// Builds the name list by casting each index to SourceDUTTypes, so a name's array index
        /// equals its enum value.
        /// </summary>
        public string[] GetSourceVendors() 
        {
            SourceDUTTypes sourceType = SourceDUTTypes.Default;

            string[] sourceTypes = new string[(int)SourceDUTTypes.NumSourceDutTypes];

            for (int index = 0; index < sourceTypes.Length; index++)
            {
                sourceType = (SourceDUTTypes)index;
                sourceTypes[index] = sourceType.ToString();
            }

            return sourceTypes;
        }

        /// <summary>
        /// Same as the full overload with a vendor ID of 0.
        /// </summary>
        public void SourceSetup(uint device, AUXPattern pattern, AUXVoltage voltage, AUXPreEmphasis preemphasis, AUXBitRate bitrate, AUXSSC ssc, int lanes)
        {
            SourceSetup(device, 0, pattern, voltage, preemphasis, bitrate, ssc, lanes);
        }

        /// <summary>
        /// Runs the whole source test in order: start the device, confirm it, select source test
        /// mode, soft reset, apply SSC with a replug, then request training and the pattern. The
        /// lane check runs before any hardware access, so bad input changes nothing.
        /// </summary>
        public void SourceSetup(uint device, int nSourceVendorID, AUXPattern pattern, AUXVoltage voltage, AUXPreEmphasis preemphasis, AUXBitRate bitrate, AUXSSC ssc, int lanes)
        {
            if (lanes != 1 && lanes != 2 && lanes != 4)
                throw new ArgumentException("lanes must be one of 1, 2 or 4");

            this.Connect(device);     
            this.CheckAuxManagerWorking();
            this.PHYSrcTestSetup();
            this.AUXSoftReset();
            this.PHYSetSsc(ssc == AUXSSC.Enabled);
            this.PHYTest(voltage, preemphasis, (byte)lanes, bitrate, pattern);

            // Wait for source to set link.
            Thread.Sleep(1500);
        }

        /// <summary>
        /// Throws if the controller is not working, then writes 0x2 to FPGA register 0x03 and 0x1
        /// to register 0x04; PHYSinkDPAUXSetup writes 0x01 and 0x00 there instead.
        /// </summary>
        public void PHYSrcTestSetup()   // Source test mode setup
        {
            this.CheckAuxManagerWorking();

            dpAUXManager.FPGAWriteRegister(0x03, 0x2);   // set source type DUT = STAUX
            dpAUXManager.FPGAWriteRegister(0x04, 0x1);   // select DP source test
        }

        /// <summary>
        /// SSC can change only while the source is idle and unplugged. The steps are stop the test
        /// with an HPD pulse, wait 500 ms, unplug, wait 500 ms, write DPCD 0x003, then plug back
        /// in, so the new value is in place before reconnection.
        /// </summary>
        public void PHYSetSsc(bool bSSC)
        {
            // Stop source test.
            this.PHYTestOff(true);

            // Allow source time to clean up
            Thread.Sleep(500);
            this.PHYUnPlug();
            Thread.Sleep(500);

            // Only bit 0 changes: 0x01 with SSC, 0x00 without.
            byte DOWNSPREAD_CTRL = bSSC ? (byte)0x01 : (byte)0x00;
            dpAUXManager.AUXWriteSinkMem(0x03u, DOWNSPREAD_CTRL, (byte)RegisterAccess.ReadOnly);

            PHYPlugIn();
        }

        /// <summary>
        /// Writes 0x02 to DEVICE_SERVICE_IRQ_VECTOR and 0x08 to TEST_REQUEST, which is the pair
        /// PHYTest uses before a pattern. TEST_SPEC 0x00 then means no pattern, and the source is
        /// notified only when bGenerateHPDIrq is true.
        /// </summary>
        public void PHYTestOff(bool bGenerateHPDIrq)
        {
            // Stop source test.
            dpAUXManager.AUXWriteSinkMem((uint)DPCDRegisters.DEVICE_SERVICE_IRQ_VECTOR, 0x02, (byte)RegisterAccess.ReadWrite);
            dpAUXManager.AUXWriteSinkMem((uint)DPCDRegisters.TEST_REQUEST, 0x08, (byte)RegisterAccess.ReadWrite);

            // Resetting pattern to be safe
            dpAUXManager.AUXWriteSinkMem((uint)DPCDRegisters.TEST_SPEC, 0x00, (byte)RegisterAccess.ReadWrite);

            if(bGenerateHPDIrq)
                dpAUXManager.FPGAWriteRegister(0x07, 0x01);     // generate HPD interrupt
        }

        /// <summary>
        /// Runs two test requests, each announced by an HPD pulse. The first carries lane count and
        /// link rate, the second the pattern in TEST_SPEC. The 1500 ms waits give the source time
        /// to react before values change.
        /// </summary>
        public void PHYTest(AUXVoltage voltage, AUXPreEmphasis preemphasis, byte lanes, AUXBitRate linkRate, AUXPattern TestSpec)
        {
            // Voltage swing and pre-emphasis
            // Swing[1:0] - Bits [1:0]
            // Pre-emphasis[1:0] - Bits[3:2]
            byte voltPreEmphasisVal = (byte)(((byte)preemphasis << 2) | ((byte)voltage));

            // Set two nibbles with different symbols;
            // First nibble = Positive
            // Second nibble = Negative
            // Pre-Emphasis bits are non-inverted
            voltPreEmphasisVal = (byte)(voltPreEmphasisVal << 4 | voltPreEmphasisVal);

            // Write volt swing and pre-emphasis.
            dpAUXManager.AUXWriteSinkMem((uint)DPCDRegisters.ADJUST_REQUEST_LANE0_1, voltPreEmphasisVal, (byte)RegisterAccess.ReadWrite); // Lane 0-1
            // Both registers get the same byte, so all four lanes request one setting. Example:
            // _6dB (2) and _600mV (1) give 0x09, duplicated to 0x99.
            dpAUXManager.AUXWriteSinkMem((uint)DPCDRegisters.ADJUST_REQUEST_LANE2_3, voltPreEmphasisVal, (byte)RegisterAccess.ReadWrite); // Lane 2-3

            // Flag the automated test request.
            dpAUXManager.AUXWriteSinkMem((uint)DPCDRegisters.DEVICE_SERVICE_IRQ_VECTOR, 0x02, (byte)RegisterAccess.ReadWrite);

            // Turn on test request mode.
            dpAUXManager.AUXWriteSinkMem((uint)DPCDRegisters.TEST_REQUEST, 0x01, (byte)RegisterAccess.ReadWrite);

            // Set lane count
            dpAUXManager.AUXWriteSinkMem((uint)DPCDRegisters.TEST_LANE_COUNT, lanes, (byte)RegisterAccess.ReadWrite); 

            // Set Link rate
            dpAUXManager.AUXWriteSinkMem((uint)DPCDRegisters.TEST_LINK_RATE, (byte)linkRate, (byte)RegisterAccess.ReadWrite);

            Thread.Sleep(1500);

            // Generate the IRQ.
            dpAUXManager.FPGAWriteRegister(0x07, 0x01);     // generate HPD interrupt

            // Wait for host to check.
            Thread.Sleep(1500);

            // Second request: the same IRQ flag with TEST_REQUEST 0x08 and the pattern code, then
            // another HPD pulse to announce it.
            dpAUXManager.AUXWriteSinkMem((uint)DPCDRegisters.DEVICE_SERVICE_IRQ_VECTOR, 0x02, (byte)RegisterAccess.ReadWrite);
            dpAUXManager.AUXWriteSinkMem((uint)DPCDRegisters.TEST_REQUEST, 0x08, (byte)RegisterAccess.ReadWrite);
            dpAUXManager.AUXWriteSinkMem((uint)DPCDRegisters.TEST_SPEC, (byte)TestSpec, (byte)RegisterAccess.ReadWrite);

            dpAUXManager.FPGAWriteRegister(0x07, 0x01);     // generate HPD interrupt
        }

        /// <summary>
        /// Names follow enum order, so index 1 is Parade; the array length comes from
        /// NumSinkDutTypes.
        /// </summary>
        public string[] GetSinkVendors() 
        {
            SinkDUTTypes sinkType = SinkDUTTypes.Default;

            string[] sinkTypes = new string[(int)SinkDUTTypes.NumSinkDutTypes];

            for (int index = 0; index < sinkTypes.Length; index++)
            {
                sinkType = (SinkDUTTypes)index;
                sinkTypes[index] = sinkType.ToString();
            }

            return sinkTypes;
        }

        /// <summary>
        /// Returns the raw MAX_LINK_RATE and MAX_LANE_COUNT bytes. Flag bits above the lane count
        /// are not masked, so callers must mask maxLanes. A failed read is rewrapped with a "Check
        /// DUT" prefix and the original kept as the inner exception.
        /// </summary>
        public void PHYSinkCheckDUT(ref byte maxLinkRate, ref byte maxLanes)
        {
            AUXBusReadData readData = null;

            try
            {
                readData = AUXBusRead((uint)DPCDRegisters.MAX_LINK_RATE, 1);
                maxLinkRate = (byte)readData.AuxBusData;
                readData = AUXBusRead((uint)DPCDRegisters.MAX_LANE_COUNT, 1);
                maxLanes = (byte)readData.AuxBusData;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Check DUT:  {0}", ex.Message), ex);
            }
        }

        /// <summary>
        /// Puts the controller in sink test mode and waits for the DUT to signal HPD. Returns true
        /// when an HPD event arrives within nResetTimeout milliseconds, FPGA register 0x0D bit 0 is
        /// set, or the user answers Yes. With bPrompt false, an undetected DUT simply returns
        /// false.
        /// </summary>
        public bool PHYSinkDPAUXSetup(int nResetTimeout, bool bPrompt)
        {
            // Check that the DP-AUX hardware is working.
            this.CheckAuxManagerWorking();

            // Hook our call back engine to the underlying DP-AUX hardware class.
            Beltara.DisplayPort.USB.DPAuxControllerManager.InterruptReport emergencyIRQReport = new Beltara.DisplayPort.USB.DPAuxControllerManager.InterruptReport(this.OnHPDEvent);
            // The handler is on a static event, so it is removed after the try block even when a
            // step throws; the exception is held and rethrown only after removal.
            Beltara.DisplayPort.USB.DPAuxControllerManager.OnInterruptReport += emergencyIRQReport;

            Exception exRetVal = null;

            byte FPGARegAddress = 0x00;
            UInt32 FPGARegVal = 0x00;

            bool bTestEnabled = false;
            try
            {
                FPGARegAddress = 0x03;
                FPGARegVal = 0x01;
                this.FPGAWrite(FPGARegAddress, FPGARegVal);

                FPGARegAddress = 0x04;
                FPGARegVal = 0x00;
                this.FPGAWrite(FPGARegAddress, FPGARegVal);

                FPGARegAddress = 0x06;
                FPGARegVal = 0x02;
                this.FPGAWrite(FPGARegAddress, FPGARegVal);

                // Cleared just before the soft reset, so only an HPD event raised after the reset
                // counts. It is a manual-reset event and stays set until the next Reset.
                this.mHPDEvent.Reset();

                this.AUXSoftReset();

                bTestEnabled = this.mHPDEvent.WaitOne(nResetTimeout);

                // Some eval boards may not generate a HPD event
                // Verify that DUT Connected
                if (!bTestEnabled)
                {
                    // Fallback when no HPD event arrived: bit 0 of FPGA register 0x0D is taken as
                    // the connection state.
                    FPGAReadData readData = this.dpAUXManager.FPGAReadRegister(0x0D);
                    bTestEnabled = ((readData.FPGAData & 0x01) != 0);
                }

                if (!bTestEnabled)
                {
                    if (bPrompt)
                    {
                        // Shows a modal dialog, so this path needs a UI thread and blocks until
                        // answered.
                        const string prompt = "A connection to the sink device was not detected.\nThis could indicate that the DP-AUX Controller is not connected to the DUT, or a problem exists with the HPD line.\nWould you like to continue?";
                        DialogResult promptResponse = MessageBox.Show(prompt,
                                                                        "Sink Test Enable",
                                                                        MessageBoxButtons.YesNo,
                                                                        MessageBoxIcon.Question);

                        bTestEnabled = (promptResponse == DialogResult.Yes);
                    }
                }
            }
            catch (Exception ex)
            {
                exRetVal = new Exception(string.Format("DP AUX Sink Test Enable:  {0}", ex.Message), ex);
            }

            // Unhook our call back engine to the underlying DP-AUX hardware class.
            Beltara.DisplayPort.USB.DPAuxControllerManager.OnInterruptReport -= emergencyIRQReport;

            if (exRetVal != null)
                throw exRetVal;

            return bTestEnabled;
        }

        /// <summary>
        /// Stores enableLanes for later training and error counting, runs the vendor-specific
        /// setup, then writes link rate, lane count and TEST_SINK. TEST_SINK gets bit 7 plus the
        /// lane in bits 4-5: testLane 2 gives 0x80 | 0x20 = 0xA0, and testLane 5 wraps to lane 1,
        /// giving 0x90.
        /// </summary>
        public void PHYSinkDUTSetup(SinkDUTTypes dutType, AUXBitRate auxLinkRate, byte enableLanes, byte testLane)
        {
            mSinkLanesEnabled = enableLanes;

            try
            {
                UInt32 testSinkValue = (UInt32)(0x80 | ((((UInt32)testLane) & 0x3) << 4));

                // Only Parade needs setup; Default and STGenesis go straight to the link writes.
                switch (dutType)
                {
                    case SinkDUTTypes.Parade:
                        this.SinkSetupParade(testLane);
                        break;
                    default:
                        break;
                }


                this.AUXBusWrite((UInt32)DPCDRegisters.LINK_BW_SET, (UInt32)auxLinkRate, 1);
                this.AUXBusWrite((UInt32)DPCDRegisters.LANE_COUNT_SET, enableLanes, 1);
                this.AUXBusWrite((UInt32)DPCDRegisters.TEST_SINK, testSinkValue, 1);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("DUT Sink Test Enable:  {0}", ex.Message), ex);
            }
        }

        /// <summary>
        /// Device setup runs only when the controller step reports a DUT. When it returns false,
        /// nothing is written and no exception is raised.
        /// </summary>
        public void PHYSinkTestSetup(SinkDUTTypes dutType, AUXBitRate auxLinkRate, byte enableLanes, byte testLane, int nResetTimeout, bool bPrompt)
        {
            // Check that the DP-AUX hardware is working.
            this.CheckAuxManagerWorking();

            if (this.PHYSinkDPAUXSetup(nResetTimeout, bPrompt))
            {
                this.PHYSinkDUTSetup(dutType, auxLinkRate, enableLanes, testLane);
            }
        }

        /// <summary>
        /// Frequency lock pass; a success stores the lane setting that symbol lock training starts
        /// from.
        /// </summary>
        public void PHYSinkFreqLockTrain(SinkDUTTypes dutType, byte testLane, int nWaitTime, ref bool bHzLock, ref bool bSymbolLock)
        {
            PHYSinkLockTraining(AUXTrainingTypes.FrequencyLock, testLane, nWaitTime, ref bHzLock, ref bSymbolLock);
        }

        /// <summary>
        /// Starts from the setting saved by a successful frequency lock pass, or 0 if none
        /// succeeded.
        /// </summary>
        public void PHYSinkSymbolLockTrain(SinkDUTTypes dutType, byte testLane, int nWaitTime, ref bool bHzLock, ref bool bSymbolLock)
        {
            PHYSinkLockTraining(AUXTrainingTypes.SymbolLock, testLane, nWaitTime, ref bHzLock, ref bSymbolLock);
        }

        /// <summary>
        /// Reads the lane status registers 0x202-0x203 in one two-byte read. Lanes 0-1 come from
        /// bits 8-15 of AuxBusData and lanes 2-3 from bits 0-7; each lane uses one nibble.
        /// </summary>
        public void PHYSinkLockCheck(byte lane, ref bool bHzLocked, ref bool bSymbolLocked)
        {
            UInt32 dpcdAddress = (UInt32)DPCDRegisters.LANE0_1_STATUS;
            AUXBusReadData readData = null;

            try
            {
                readData = this.AUXBusRead(dpcdAddress, 2);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Lane {0} Status Check:  {1}", lane, ex.Message), ex);
            }

            byte bitMaskLock = 0x01;
            byte bitMaskSymbolLock = 0x04;
            // Any lane of 2 or more, including values above 3, reads the lanes 2-3 byte.
            byte laneData = (lane < 2 ? (byte)(readData.AuxBusData >> 8) : (byte)readData.AuxBusData);

            // Odd lanes use the upper nibble.
            if (((lane % 2) > 0))
            {
                // Example: lane 1 tests 0x10 for frequency lock and 0x40 for symbol lock.
                bitMaskLock <<= 4;
                bitMaskSymbolLock <<= 4;
            }

            bHzLocked = ((laneData & bitMaskLock) != 0);
            bSymbolLocked = ((laneData & bitMaskSymbolLock) != 0);
        }

        /// <summary>
        /// Reads ADJUST_REQUEST for the lane pair and returns the requested swing and pre-emphasis
        /// as 0-3 values. The byte selection and nibble rule match PHYSinkLockCheck.
        /// </summary>
        public void PHYSinkAdjustRequest(byte testLane, ref byte voltSwing, ref byte preemphasis)
        {
            UInt32 dpcdAddress = (uint)DPCDRegisters.ADJUST_REQUEST_LANE0_1;
            AUXBusReadData readData = null;

            try
            {
                readData = this.AUXBusRead(dpcdAddress, 2);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Lane {0} Adjust Request Check:  {1}", testLane, ex.Message), ex);
            }

            byte adjustValue = (testLane < 2 ? (byte)(readData.AuxBusData >> 8) : (byte)readData.AuxBusData);
            byte bitMaskVoltSwing = 0x3;
            byte bitMaskPreemphasis = 0xc;

            // Odd lanes use the upper nibble.
            if (((testLane % 2) > 0))
            {
                bitMaskVoltSwing <<= 4;
                bitMaskPreemphasis <<= 4;
            }

            // Example: lane 3 with adjustValue 0x60 uses masks 0x30 and 0xC0. Swing is 0x20
            // shifted right by 4, giving 2; pre-emphasis is 0x40 shifted right by 2 to 0x10, then
            // by 4, giving 1.
            voltSwing = (byte)(adjustValue & bitMaskVoltSwing);
            preemphasis = (byte)((adjustValue & bitMaskPreemphasis) >> 2);

            if ((testLane % 2) > 0)
            {
                voltSwing >>= 4;
                preemphasis >>= 4;
            }
        }

        /// <summary>
        /// Selects the error-count training pattern, clears the four lane counters by reading them,
        /// then zeroes the TRAINING_LANEx_SET bytes. Needs mSinkLanesEnabled from PHYSinkDUTSetup.
        /// </summary>
        public void PHYSinkErrorCountEnable()

        {
            // Select the training pattern for error counting.
            this.AUXBusWrite((uint)DPCDRegisters.TRAINING_PATTERN_SET, 0x2C, 1);

            // Reading the error counters resets them.
            for (uint adjustValue = 0; adjustValue < 4; adjustValue++)
            {
                // Calls the manager directly rather than AUXBusRead, so a failed read here raises
                // no exception.
                this.dpAUXManager.AUXReadBus((uint)DPCDRegisters.SYMBOL_ERROR_COUNT_LANE0 + ((uint)(adjustValue * 0x2)), 2);
            }

            // Enable training message for number of lanes.
            byte nLanes = (byte)(this.mSinkLanesEnabled & 0x1F);

            // With 4 lanes, four zero bytes are written, covering 0x103 to 0x106.
            UInt32 nDataToWrite = 0;
            
            // Enable training packet.
            this.AUXBusWrite((uint)DPCDRegisters.TRAINING_LANE0_SET, nDataToWrite, nLanes);
        }

        /// <summary>
        /// Reads the two counter bytes for a lane at 0x210 + 2 x lane, so lane 3 reads 0x216. Bit
        /// 15 is the valid flag and bits 0-14 are the count. The ref outputs are left unchanged
        /// when the read does not succeed.
        /// </summary>
        public void PHYSinkErrorCount(byte lane, ref bool bCountValid, ref ushort nErrors)
        {
            UInt32 dpcdAddress = (UInt32)DPCDRegisters.SYMBOL_ERROR_COUNT_LANE0 + ((uint)(lane * 0x02));
            ushort nErrorCount = 0;

            AUXBusReadData readData = this.AUXBusRead(dpcdAddress, 2);

            if ((readData != null) && (readData.AuxBusStatus == 0))
            {
                // The bytes are swapped: AuxBusData 0x0580 becomes 0x8005, so the count is valid
                // with 5 errors.
                nErrorCount = (ushort)((readData.AuxBusData & 0xff) << 8);
                nErrorCount |= (ushort)((readData.AuxBusData >> 8) & 0xff);
                bCountValid = ((nErrorCount & 0x8000) != 0);
                nErrors = (ushort)(nErrorCount & 0x7FFF);
            }
        }
        #endregion  // Public DPAuxControl Interface

        #region Private Support Functions

        /// <summary>
        /// Idempotent lazy creation; the lock stops two threads from each building a manager.
        /// </summary>
        void CreateAuxManger()
        {
            lock(this.moInstanceLock)
            {
                if(this.dpAUXManager == null)
                    this.dpAUXManager = new Beltara.DisplayPort.USB.DPAuxControllerManager();
            }
        }


        /// <summary>
        /// Up to five passes. Each writes one TRAINING_LANEx_SET byte to every enabled lane, waits
        /// nWaitTime milliseconds, then checks lock on testLane only. Passes after the first follow
        /// the sink's adjust request for testLane, and the loop stops on the first pass that locks.
        /// </summary>
        void PHYSinkLockTraining(AUXTrainingTypes trainingType, byte testLane, int nWaitTime, ref bool bHzLocked, ref bool bSymLocked)
        {
            // 0x20 plus the training type gives 0x21 for frequency lock and 0x22 for symbol lock.
            // 0x102 is TRAINING_PATTERN_SET.
            UInt32 nLaneMessageType = (UInt32)0x20 | (byte)trainingType;
            this.AUXBusWrite(0x102, nLaneMessageType, 1);
            byte nLanesToSend = (byte)(this.mSinkLanesEnabled & 0x1F);

            // Voltage swing selection bitmasks.
            byte bitMaskVoltSwingLevel0 = 0x00;
            // TRAINING_LANEx_SET layout: swing in bits 0-1, max-swing flag in bit 2, pre-emphasis
            // in bits 3-4, max-pre-emphasis flag in bit 5.
            byte bitMaskVoltSwingLevel1 = 0x01;
            byte bitMaskVoltSwingLevel2 = 0x02;
            byte bitMaskVoltSwingLevel3 = 0x03;

            // Pre-emphasis selection bitmasks.
            byte bitMaskPreemphasisLevel0 = 0x00;
            byte bitMaskPreemphasisLevel1 = 0x08;
            byte bitMaskPreemphasisLevel2 = 0x10;
            byte bitMaskPreemphasisLevel3 = 0x18;

            byte bitMaskSourceMaxSwingReached = 0x4;
            byte bitMaskSourceMaxPreemphasisReached = 0x20;

            // First lock training pass should have all lanes requesting no voltage swing and no pre-emphasis.
            byte loopTrainingPatternBitMask = (trainingType == AUXTrainingTypes.FrequencyLock) ? (byte)(bitMaskVoltSwingLevel0 | bitMaskPreemphasisLevel0) : mCRLaneTraining;
            byte laneTrainingPatternBitMask = loopTrainingPatternBitMask;

            byte voltageSwing = 0;
            byte preemphasis = 0;

            bool bTrainingPass = false;
            int loop = 0;
            int laneData = 0;

            while ((loop < 5) && (!bTrainingPass))
            {
                // Make sure the first loop training pattern is all zeros.
                laneTrainingPatternBitMask = (trainingType == AUXTrainingTypes.FrequencyLock) ? (byte)0x00 : mCRLaneTraining;

                // Setup for second through fifth pass.
                if ((loop > 0))
                {
                    // Setup for second lock training pass.  Request adjustments.
                    this.PHYSinkAdjustRequest(testLane, ref voltageSwing, ref preemphasis);

                    switch (voltageSwing)
                    {
                        case 0x0:
                            loopTrainingPatternBitMask = bitMaskVoltSwingLevel0;
                            break;
                        case 0x1:
                            loopTrainingPatternBitMask = bitMaskVoltSwingLevel1;
                            break;
                        case 0x2:
                            loopTrainingPatternBitMask = bitMaskVoltSwingLevel2;
                            break;
                        case 0x3:
                            loopTrainingPatternBitMask = bitMaskVoltSwingLevel3;
                            break;
                        default:
                            break;
                    }

                    switch (preemphasis)
                    {
                        case 0x0:
                            loopTrainingPatternBitMask |= bitMaskPreemphasisLevel0;
                            break;
                        case 0x1:
                            loopTrainingPatternBitMask |= bitMaskPreemphasisLevel1;
                            break;
                        case 0x2:
                            loopTrainingPatternBitMask |= bitMaskPreemphasisLevel2;
                            break;
                        case 0x3:
                            loopTrainingPatternBitMask |= bitMaskPreemphasisLevel3;
                            break;
                        default:
                            break;
                    }

                    laneTrainingPatternBitMask = loopTrainingPatternBitMask;

                    // Level 3 is the top level, so the matching flag is added. Example: swing 3
                    // and pre-emphasis 1 give 0x03 | 0x08 | 0x04 = 0x0F.
                    if (voltageSwing == 0x03)
                    {
                        // Set the max voltage swing reached bit.
                        laneTrainingPatternBitMask |= bitMaskSourceMaxSwingReached;
                    }
                    if (preemphasis == 0x03)
                    {
                        // Set the max preemphasis reached bit.
                        laneTrainingPatternBitMask |= bitMaskSourceMaxPreemphasisReached;
                    }
                }

                laneData = 0;

                // Write the training data to the DPCD.
                for (int adjustValue = 0; adjustValue < nLanesToSend; adjustValue++)
                {
                    // Repeats the byte once per lane, shifting between copies but not after the
                    // last: 2 lanes give 0x0F0F and 4 lanes give 0x0F0F0F0F.
                    laneData |= (int)laneTrainingPatternBitMask;

                    if (!(((adjustValue + 1) < nLanesToSend)))
                        break;

                    laneData <<= 8;
                }


                // The write size equals the lane count, so each enabled lane's register receives
                // one copy.
                this.AUXBusWrite((uint)DPCDRegisters.TRAINING_LANE0_SET, (UInt32)laneData, nLanesToSend);

                Thread.Sleep(nWaitTime);


                PHYSinkLockCheck(testLane, ref bHzLocked, ref bSymLocked);

                // Frequency lock training succeeds on the frequency lock bit and symbol lock
                // training on the symbol lock bit.
                bTrainingPass = (trainingType == AUXTrainingTypes.FrequencyLock) ? bHzLocked : bSymLocked;

                loop += 1;
            }

            // Keep the settings that reached frequency lock for the following training.
            if (trainingType == AUXTrainingTypes.FrequencyLock)
            {
                // The stored byte includes any max-level flags. A failed frequency lock keeps the
                // earlier value.
                if (bTrainingPass)
                    mCRLaneTraining = laneTrainingPatternBitMask;
            }
        }

        /// <summary>
        /// Writes fixed values into the source OUI area (0x300, 0x304, 0x308) and then a lane
        /// selection byte at 0x30D. All four writes go through AUXBusWrite, so the first failure
        /// stops the sequence with an exception.
        /// </summary>
        private void SinkSetupParade(byte testLane)
        {
            UInt32 address = 0;
            UInt32 data;
            byte dataSize;

            // Enable Parade debug mode
            address = (uint)DPCDRegisters.SOURCE_IEEE_OUI; //0x300;
            data = 0x44F81C00;
            dataSize = 4;
            this.AUXBusWrite(address, data, dataSize);

            address = (uint)DPCDRegisters.SOURCE_IEEE_OUI + 4; //0x304;
            data = 0x31323650;
            dataSize = 4;
            this.AUXBusWrite(address, data, dataSize);

            address = (uint)DPCDRegisters.SOURCE_IEEE_OUI + 8; //0x308;
            data = 0x00000054;
            dataSize = 1;
            this.AUXBusWrite(address, data, dataSize);

            address = (uint)DPCDRegisters.SOURCE_IEEE_OUI + 13; //0x30D;
            // Here the lane sits in bits 5-6, unlike bits 4-5 in TEST_SINK: testLane 1 gives 0x80
            // | 0x20 = 0xA0.
            data = (UInt32)(0x80 | (((UInt32)testLane & 0x3) << 5));
            dataSize = 1;
            this.AUXBusWrite(address, data, dataSize);
        }

        /// <summary>
        /// Handler attached only during PHYSinkDPAUXSetup. It sets mHPDEvent only for a hot-plug
        /// interrupt with EventType 0; other interrupt types and event types are ignored.
        /// </summary>
        void OnHPDEvent(object oSender, InterruptArgs irqArgs)
        {
            // Verify that we are responding to an AUX Excitation event.
            FPGACommand commandCode = (FPGACommand)irqArgs.InterruptType;
            switch(commandCode)
            {
                case FPGACommand.HOTPLUG_DETECT_INT:
                    // The cast relies on hot-plug interrupts arriving as HotPlugInterruptArgs.
                    HotPlugInterruptArgs hpdIrqArgs = (HotPlugInterruptArgs)irqArgs;

                    if (hpdIrqArgs.EventType == 0)
                        this.mHPDEvent.Set();
                    break;
                default:
                    break;
            }

            return;
        }
        #endregion
    }
}
