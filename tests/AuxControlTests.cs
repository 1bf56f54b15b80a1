/*
 * Drives AuxControl through its public calls and checks register round trips, DPCD reads and how
 * they are decoded, error messages, source and sink test setups, and hot-plug interrupts. Each
 * test gets a fresh instance after Bench.Reset clears the board and sink settings, and Dispose
 * releases it so the next test's AuxControl.Create can succeed. Sink contents are chosen with
 * Bench.Sink or Bench.NoSink before Connect opens the board. Results come back either through
 * AuxControl or as raw controller memory from Bench.SinkMem. Handlers on the static manager events
 * are removed in finally blocks, so they cannot count another test's packets.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Beltara.DisplayPort.API;
using Beltara.DisplayPort.USB;
using Xunit;

namespace Beltara.DisplayPort.Tests
{
    /// <summary>
    /// The API as a calling program uses it: AuxControl over DPAuxControllerManager over the
    /// stand-in board.
    /// </summary>
    public sealed class AuxControlTests : IDisposable
    {
        private readonly AuxControl mAux;

        /// <summary>
        /// Only one AuxControl may exist at a time, as the last test shows, so this instance must
        /// be disposed before the next test's constructor runs.
        /// </summary>
        public AuxControlTests()
        {
            // Clears DPAUX_BOARDS and DPAUX_SINK left by an earlier test, so each test starts from
            // the default board and sink unless it sets its own before Connect.
            Bench.Reset();
            mAux = AuxControl.Create();
        }

        public void Dispose()
        {
            // Without this the next test's AuxControl.Create throws InvalidOperationException.
            mAux.Dispose();
        }

        [Fact]
        public void FpgaRegisterWriteReadsBack()
        {
            mAux.Connect(0);
            mAux.FPGAWrite((byte)FPGASetupRegisters.LED, 0x12345678);

            // Reads back through the wrapped manager rather than AuxControl, and expects both the
            // register address and the full 32-bit value echoed.
            FPGAReadData readData = mAux.AuxManager.FPGAReadRegister((byte)FPGASetupRegisters.LED);

            Assert.Equal((byte)FPGASetupRegisters.LED, readData.FPGAAddress);
            Assert.Equal(0x12345678u, readData.FPGAData);
        }

        [Fact]
        public void CheckDUTReadsLinkRateAndLanesFromTheSink()
        {
            // Set before Connect: DPCD 0x001, MAX_LINK_RATE, holds 0x06 and 0x002 holds 0x82, and
            // PHYSinkCheckDUT returns both bytes unchanged, including bit 7 of the lane byte.
            Bench.Sink("001 06", "002 82");
            mAux.Connect(0);
            byte maxLinkRate = 0, maxLanes = 0;

            mAux.PHYSinkCheckDUT(ref maxLinkRate, ref maxLanes);

            Assert.Equal(0x06, maxLinkRate);
            Assert.Equal(0x82, maxLanes);
        }

        [Fact]
        public void NoSinkAttachedTimesOut()
        {
            Bench.NoSink();
            mAux.Connect(0);
            byte maxLinkRate = 0, maxLanes = 0;

            // Assert.Throws matches the exact type, so the failure must be a plain Exception whose
            // message names the register, its address and the AUX response.
            Exception ex = Assert.Throws<Exception>(() => mAux.PHYSinkCheckDUT(ref maxLinkRate, ref maxLanes));

            Assert.Equal("Check DUT:  Failed to read DPCD Register: MAX_LINK_RATE (0x1), Response: AUX_TIMEOUT.", ex.Message);
        }

        [Fact]
        public void ManagerFailuresBecomeErrors()
        {
            // Under the default board setting device 1 cannot be connected, and the failure
            // surfaces as an exception.
            Exception ex = Assert.Throws<Exception>(() => mAux.Connect(1));
            Assert.Equal("Failed to connect to Device 1.", ex.Message);

            mAux.Connect(0);
            mAux.Disconnect();
            // After Disconnect nothing answers, so the read fails with a Null response, and
            // CheckAuxManagerWorking throws as well.
            ex = Assert.Throws<Exception>(() => mAux.AUXBusRead((uint)DPCDRegisters.MAX_LANE_COUNT, 1));
            Assert.Equal("Failed to read DPCD Register: MAX_LANE_COUNT (0x2), Response: Null.", ex.Message);
            Assert.Throws<Exception>(() => mAux.CheckAuxManagerWorking());
        }

        [Fact]
        public void SourceSetupLeavesTheTestRequestInSinkMemory()
        {
            int nPackets = 0;
            // OnDataReport is static, so this handler counts every packet the manager reports
            // until it is removed in finally, even if an assertion fails.
            DPAuxControllerManager.DataReport count = (sender, e) => nPackets++;
            DPAuxControllerManager.OnDataReport += count;
            try
            {
                // This call is refused before anything reaches the board: no packet is reported
                // and CurrentDeviceID stays -1.
                Assert.Throws<ArgumentException>(() =>
                    mAux.SourceSetup(0, AUXPattern.PRBS7, AUXVoltage._400mV, AUXPreEmphasis._0dB, AUXBitRate.RBR, AUXSSC.Enabled, 3));
                Assert.Equal(0, nPackets);
                Assert.Equal(-1, mAux.CurrentDeviceID);
            }
            finally
            {
                DPAuxControllerManager.OnDataReport -= count;
            }

            // No Connect precedes this call; the first argument names device 0.
            mAux.SourceSetup(0, AUXPattern.PRBS7, AUXVoltage._600mV, AUXPreEmphasis._3_5dB, AUXBitRate.RBR, AUXSSC.Enabled, 4);

            // Each pair is the data byte, then the access byte. TEST_LANE_COUNT holds the last
            // argument, 4, and TEST_SPEC holds 3 for PRBS7. ADJUST_REQUEST_LANE2_3 is 0x55 because
            // each lane's nibble is 0101, with swing level 1 in bits 0-1 and pre-emphasis level 1
            // in bits 2-3.
            Assert.Equal(new byte[] { 0x08, 15 }, Bench.SinkMem((uint)DPCDRegisters.TEST_REQUEST));
            Assert.Equal(new byte[] { 4, 15 }, Bench.SinkMem((uint)DPCDRegisters.TEST_LANE_COUNT));
            Assert.Equal(new byte[] { 0x06, 15 }, Bench.SinkMem((uint)DPCDRegisters.TEST_LINK_RATE));
            Assert.Equal(new byte[] { 3, 15 }, Bench.SinkMem((uint)DPCDRegisters.TEST_SPEC));
            Assert.Equal(new byte[] { 0x55, 15 }, Bench.SinkMem((uint)DPCDRegisters.ADJUST_REQUEST_LANE2_3));
            // MAX_DOWNSPREAD holds 1 after a setup with AUXSSC.Enabled, and its access byte
            // differs from the test registers above.
            Assert.Equal(new byte[] { 1, 5 }, Bench.SinkMem((uint)DPCDRegisters.MAX_DOWNSPREAD));
        }

        [Fact]
        public void SinkTestSetupForParadeWritesTheVendorAndLinkSettings()
        {
            mAux.Connect(0);

            mAux.PHYSinkTestSetup(SinkDUTTypes.Parade, AUXBitRate.HBR, 0x82, 2, 1000, false);

            Assert.Equal(0x001CF844ul, mAux.AUXBusRead((uint)DPCDRegisters.SOURCE_IEEE_OUI, 4).AuxBusData);
            Assert.Equal(0x50363231ul, mAux.AUXBusRead(0x304, 4).AuxBusData);
            Assert.Equal(0xC0ul, mAux.AUXBusRead(0x30D, 1).AuxBusData);
            // A multi-byte read packs the lowest address into the most significant byte.
            // LINK_BW_SET holds the HBR rate code 0x0A and the next address holds the 0x82 lane
            // argument, giving 0x0A82.
            Assert.Equal(0x0A82ul, mAux.AUXBusRead((uint)DPCDRegisters.LINK_BW_SET, 2).AuxBusData);
            Assert.Equal(0xA0ul, mAux.AUXBusRead((uint)DPCDRegisters.TEST_SINK, 1).AuxBusData);
        }

        [Fact]
        public void LaneStatusAdjustRequestAndErrorCountAreDecoded()
        {
            // Lane 0 frequency locked, lane 1 both locked, lanes 2-3 nothing; adjust bytes 0x9A;
            // lane 0 counts 5 valid errors, lane 1 3 invalid ones.
            Bench.Sink("202 71", "206 9A", "207 9A", "210 05", "211 80", "212 03", "213 00");
            mAux.Connect(0);
            bool bHz = false, bSymbol = false;

            // Lane status 0x202 is 0x71. Lane 0 takes the low nibble 1, so only bit 0, frequency
            // lock, is set. Lane 1 takes the high nibble 7, which also sets bit 2, symbol lock.
            // Lane 2 reads 0x203, which the sink leaves unset.
            mAux.PHYSinkLockCheck(0, ref bHz, ref bSymbol);
            Assert.Equal(new[] { true, false }, new[] { bHz, bSymbol });
            mAux.PHYSinkLockCheck(1, ref bHz, ref bSymbol);
            Assert.Equal(new[] { true, true }, new[] { bHz, bSymbol });
            mAux.PHYSinkLockCheck(2, ref bHz, ref bSymbol);
            Assert.Equal(new[] { false, false }, new[] { bHz, bSymbol });

            byte swing = 0, preemphasis = 0;
            // 0x206 is 0x9A, so lane 1 gets the high nibble 1001: swing 1 from bits 0-1 and
            // pre-emphasis 2 from bits 2-3. Lane 2 gets the low nibble of 0x207, 1010: swing 2 and
            // pre-emphasis 2.
            mAux.PHYSinkAdjustRequest(1, ref swing, ref preemphasis);
            Assert.Equal(new byte[] { 1, 2 }, new[] { swing, preemphasis });
            mAux.PHYSinkAdjustRequest(2, ref swing, ref preemphasis);
            Assert.Equal(new byte[] { 2, 2 }, new[] { swing, preemphasis });

            bool bValid = false;
            ushort nErrors = 0;
            // Each lane's count spans two bytes, with bit 7 of the high byte as the valid flag.
            // Lane 0 reads 0x05 and 0x80, so it is valid with 5 errors; lane 1 reads 0x03 and
            // 0x00, so it is invalid but still reports 3.
            mAux.PHYSinkErrorCount(0, ref bValid, ref nErrors);
            Assert.True(bValid);
            Assert.Equal(5, nErrors);
            mAux.PHYSinkErrorCount(1, ref bValid, ref nErrors);
            Assert.False(bValid);
            Assert.Equal(3, nErrors);
        }

        [Fact]
        public void ReleasingTheSoftResetReportsHotPlug()
        {
            List<InterruptArgs> interrupts = new List<InterruptArgs>();
            ManualResetEvent plugged = new ManualResetEvent(false);
            // Set lets the test block on WaitOne, for up to 2000 ms, until the interrupt arrives.
            DPAuxControllerManager.InterruptReport report = (sender, e) => { interrupts.Add(e); plugged.Set(); };
            mAux.Connect(0);

            // Registered after Connect, so only interrupts that follow the soft reset are
            // collected; Assert.Single then requires exactly one.
            DPAuxControllerManager.OnInterruptReport += report;
            try
            {
                mAux.AUXSoftReset();
                Assert.True(plugged.WaitOne(2000));
            }
            finally
            {
                DPAuxControllerManager.OnInterruptReport -= report;
            }

            HotPlugInterruptArgs hotPlug = Assert.IsType<HotPlugInterruptArgs>(Assert.Single(interrupts));
            Assert.Equal((byte)FPGACommand.HOTPLUG_DETECT_INT, hotPlug.InterruptType);
            Assert.Equal((byte)HotPlugEventType.HPD_PLUG, hotPlug.EventType);

            // The setup waits for that interrupt, not for its timeout.
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            Assert.True(mAux.PHYSinkDPAUXSetup(10000, false));
            Assert.True(watch.ElapsedMilliseconds < 5000);
        }

        [Fact]
        public void OnlyOneAuxControlAtATime()
        {
            // The constructor's instance is still alive, so a second Create is refused.
            Assert.Throws<InvalidOperationException>(() => AuxControl.Create());
        }
    }
}
