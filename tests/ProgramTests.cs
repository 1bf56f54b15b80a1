/*
 * Runs the real FormDPAuxController on the test thread. Tests pick pages, radio buttons and combo
 * entries and click buttons and Tools menu items by control name. They then check labels, the
 * form's Mode and DeviceID, DPCD values read through its AuxCtrl, raw controller memory from
 * Bench.SinkMem, and Debug Console lines. Work the form does after a click runs inside Pump, which
 * calls Application.DoEvents until a condition holds or 20 seconds pass. Message boxes are modal,
 * so a 50 ms WinForms timer closes each visible one and records it in mMessages; tests count those
 * entries to prove whether a press complained.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Beltara.DisplayPort.API;
using Beltara.DisplayPort.AUX;
using Xunit;

namespace Beltara.DisplayPort.Tests
{
    /// <summary>
    /// The program as a user drives it: the real main form, its pages' buttons pressed by name, and
    /// what the form then shows. Message boxes are read and dismissed as they appear.
    /// </summary>
    public sealed class ProgramTests : IDisposable
    {
        /// <summary>
        /// Each entry is the box caption, a colon and the box text, in the order the boxes
        /// appeared.
        /// </summary>
        private readonly List<string> mMessages = new List<string>();
        /// <summary>
        /// A WinForms timer ticks on the thread that pumps messages, including inside a message
        /// box's own modal loop, which is how a box opened during a click gets closed.
        /// </summary>
        private readonly System.Windows.Forms.Timer mBoxWatcher = new System.Windows.Forms.Timer();
        /// <summary>
        /// Null until Start; Dispose closes it only if a test created it.
        /// </summary>
        private FormDPAuxController mForm;

        public ProgramTests()
        {
            // Tests set their own board or sink variables before Start, since the title after
            // Start already reflects the board.
            Bench.Reset();
            mBoxWatcher.Interval = 50;
            mBoxWatcher.Tick += this.DismissMessageBoxes;
            mBoxWatcher.Start();
        }

        public void Dispose()
        {
            // Disposing stops the timer first, so no tick runs while the form closes.
            mBoxWatcher.Dispose();
            if (mForm != null)
                mForm.Close();
        }

        #region Jobs

        /// <summary>
        /// With DPAUX_BOARDS unset, device 0 is connected and DeviceID is 0; with "0" no device is
        /// found, DeviceID stays -1 and the title says so.
        /// </summary>
        [Theory]
        [InlineData(null, "DisplayPort AUX Control - Device 0: Ready")]
        [InlineData("0", "DisplayPort AUX Control - No Devices")]
        public void StartShowsThePagesAndTheBoard(string boards, string title)
        {
            Environment.SetEnvironmentVariable("DPAUX_BOARDS", boards);
            Start();

            Assert.Equal(title, mForm.Text);
            Assert.Equal(new[] { "Source Test", "Sink Test", "Diagnostics" },
                         Find<TabControl>("tabMain").TabPages.Cast<TabPage>().Select(page => page.Text));
            Assert.Equal(boards == null ? 0 : -1, mForm.DeviceID);
        }

        /// <summary>
        /// 800 mV with 6 dB is refused with a single message box. Lowering pre-emphasis to 3.5 dB
        /// lets the same press through without a second box.
        /// </summary>
        [Fact]
        public void SourceApplyRefusesUnsupportedLevelsThenSetsTheTestRequest()
        {
            Start();
            Find<RadioButton>("rdobtn800mV").Checked = true;
            Find<RadioButton>("rdobtn6dB").Checked = true;
            Press("btnSourceApply");
            Assert.Contains("does not support the Voltage", Assert.Single(mMessages));

            Find<RadioButton>("rdobtn35dB").Checked = true;
            Find<RadioButton>("rdobtnPRBS7").Checked = true;
            Press("btnSourceApply");

            Assert.Single(mMessages);
            Assert.Equal(TestMode.SourceTesting, mForm.Mode);
            // Lane count 4 and HBR are the form's untouched defaults. 0x66 gives lanes 0 and 1 the
            // nibble 0110: swing level 2 for 800 mV and pre-emphasis level 1 for 3.5 dB.
            Assert.Equal(4, Bench.SinkMem((uint)DPCDRegisters.TEST_LANE_COUNT)[0]);
            Assert.Equal((byte)AUXBitRate.HBR, Bench.SinkMem((uint)DPCDRegisters.TEST_LINK_RATE)[0]);
            Assert.Equal((byte)AUXPattern.PRBS7, Bench.SinkMem((uint)DPCDRegisters.TEST_SPEC)[0]);
            Assert.Equal(0x66, Bench.SinkMem((uint)DPCDRegisters.ADJUST_REQUEST_LANE0_1)[0]);
        }

        [Fact]
        public void ExitTestModeStopsThePattern()
        {
            Start();
            Press("btnSrcExitTestMode");

            Assert.Empty(mMessages);
            // Exiting writes 0x08 to TEST_REQUEST, and an incoming HPD_IRQ line must then appear
            // in the console.
            Assert.Equal(0x08, Bench.SinkMem((uint)DPCDRegisters.TEST_REQUEST)[0]);
            AssertConsoleShows("<- : HPD,         HPD_IRQ");
        }

        [Fact]
        public void SinkEnableSetsUpTheDUTWithinItsLanes()
        {
            // The sink maximums 0x0A and 0x82 are copied into LINK_BW_SET and the following lane
            // byte, read together as 0x0A82. The label shows only the count bits of 0x82, that is
            // 2.
            Bench.Sink("001 0A", "002 82");
            Start();
            Press("btnSinkTestEnable");

            Assert.Empty(mMessages);
            Assert.Equal(TestMode.SinkTesting, mForm.Mode);
            Assert.Equal(0x0A82ul, mForm.AuxCtrl.AUXBusRead((uint)DPCDRegisters.LINK_BW_SET, 2).AuxBusData);
            Assert.Equal(0x80ul, mForm.AuxCtrl.AUXBusRead((uint)DPCDRegisters.TEST_SINK, 1).AuxBusData);
            Assert.Equal("Max. Lanes:  2", Find<Label>("lblSinkMaxLanes").Text);
        }

        [Fact]
        public void CheckDUTNeedsSinkTestingThenShowsTheCapabilities()
        {
            Start();
            Press("btnSinkCheckDUT");
            Assert.Contains("Sink Testing must be enabled first", Assert.Single(mMessages));

            Press("btnSinkTestEnable");
            // Before Sink Testing is enabled the press only shows a message. Afterwards the test
            // writes RBR and 0x81 into the sink maximums, so the labels must show the new values:
            // 1 lane from 0x81.
            mForm.AuxCtrl.AUXBusWrite((uint)DPCDRegisters.MAX_LINK_RATE, (uint)AUXBitRate.RBR, 1);
            mForm.AuxCtrl.AUXBusWrite((uint)DPCDRegisters.MAX_LANE_COUNT, 0x81, 1);
            Press("btnSinkCheckDUT");

            Assert.Single(mMessages);
            Assert.Equal("Max. Link Rate:  1.62 Gbps (RBR)", Find<Label>("lblSinkMaxLinkRate").Text);
            Assert.Equal("Max. Lanes:  1", Find<Label>("lblSinkMaxLanes").Text);
        }

        [Fact]
        public void TrainingShowsFrequencyAndSymbolLock()
        {
            // 0x202 is 0x71, so the default lane 0 gives frequency lock only and lane index 1
            // gives both. TRAINING_PATTERN_SET changes from 0x21 to 0x22 between the two
            // trainings.
            Bench.Sink("001 0A", "002 84", "202 71");
            Start();
            Press("btnSinkTestEnable");

            Press("btnSinkFrequencyTrain");
            AssertLocked(true, false);
            Assert.Equal(0x21ul, mForm.AuxCtrl.AUXBusRead((uint)DPCDRegisters.TRAINING_PATTERN_SET, 1).AuxBusData);

            Find<ComboBox>("cmboSinkLane").SelectedIndex = 1;
            Press("btnSinkSymbolTrain");
            AssertLocked(true, true);
            Assert.Equal(0x22ul, mForm.AuxCtrl.AUXBusRead((uint)DPCDRegisters.TRAINING_PATTERN_SET, 1).AuxBusData);
            Assert.Empty(mMessages);
        }

        [Fact]
        public void CheckLaneStatusReadsTheSelectedLane()
        {
            // Lane 2 reads the low nibble of 0x203, which is 4 and sets only the symbol lock bit.
            Bench.Sink("001 0A", "002 84", "202 71", "203 04");
            Start();
            Press("btnSinkTestEnable");
            Find<ComboBox>("cmboSinkLane").SelectedIndex = 2;

            Press("btnSinkLockCheck");

            AssertLocked(false, true);
            Assert.Empty(mMessages);
        }

        [Fact]
        public void ResetStatusClearsTheIndicators()
        {
            // Nibble 7 locks lane 0 both ways. The clear button is clicked directly rather than
            // through Press, and the indicators must read unlocked right after.
            Bench.Sink("001 0A", "002 84", "202 77");
            Start();
            Press("btnSinkTestEnable");
            Press("btnSinkLockCheck");
            AssertLocked(true, true);

            Find<Button>("btnSinkClearStatus").PerformClick();

            AssertLocked(false, false);
        }

        [Fact]
        public void ErrorCountEnableAndCheck()
        {
            // Lane 1's count bytes 0x212 and 0x213 are 0x03 and 0x80, so the count is valid with 3
            // errors. Enabling the count sets TRAINING_PATTERN_SET to 0x2C.
            Bench.Sink("001 0A", "002 84", "212 03", "213 80");
            Start();
            Press("btnSinkTestEnable");
            Find<ComboBox>("cmboSinkLane").SelectedIndex = 1;

            Press("btnSinkErrorEnable");
            Assert.Equal(0x2Cul, mForm.AuxCtrl.AUXBusRead((uint)DPCDRegisters.TRAINING_PATTERN_SET, 1).AuxBusData);

            Press("btnSinkErrorCheck");
            Assert.Equal("Error Count:  3", Find<Label>("lblSinkErrorCount").Text);
            Assert.Empty(mMessages);
        }

        [Fact]
        public void SetupReferenceDUTOpensTheControllersTestRegisters()
        {
            // The reference DUT setup leaves data 0 and access byte 0x0F at controller sink
            // addresses 0x100 and 0x10F.
            Start();
            Press("btnSetupRefDUT");

            Assert.Empty(mMessages);
            Assert.Equal(new byte[] { 0x00, 0x0F }, Bench.SinkMem(0x100));
            Assert.Equal(new byte[] { 0x00, 0x0F }, Bench.SinkMem(0x10F));
        }

        [Theory]
        [InlineData("none", "Bias Test: Bias Test PASSED!")]
        [InlineData(null, "DisplayPort AUX Control:  Error: ERROR: 100k pulldown R10 on HPD doesn't work")]
        public void BiasTestPassesOnlyWithNothingConnected(string sink, string message)
        {
            // With no sink the bias test passes; with the default sink it reports the HPD pulldown
            // error, each as the only message box.
            Environment.SetEnvironmentVariable("DPAUX_SINK", sink);
            Start();
            Press("btnBiasTest");

            Assert.Equal(message, Assert.Single(mMessages));
        }

        [Fact]
        public void SetupAndTestDUTPassesAndRaisesHotPlug()
        {
            Start();
            // The self test passes with one box starting as shown, leaves 15 at DPCD 0x10F and
            // logs a hot-plug event in the console.
            Press("btnSetupTestDUT");

            Assert.StartsWith("Self Test: Self Test PASSED!", Assert.Single(mMessages));
            Assert.Equal(15ul, mForm.AuxCtrl.AUXBusRead(0x10F, 1).AuxBusData);
            AssertConsoleShows("<- : HPD,         HPD_PLUG");
        }

        [Fact]
        public void WritePacketDialogSendsOneLine()
        {
            Start();
            Form dialog = OpenDialog("menuUsbWritePacket");
            TextBox entry = (TextBox)dialog.Controls.Find("USBRWtextBox", true)[0];
            Button write = (Button)dialog.Controls.Find("btnUsbWritePacket", true)[0];

            // Seven bytes are refused. The eight-byte entry mixes commas, colons, dots and spaces
            // as separators; it writes 5 to FPGA register 8, and the console logs it as an
            // outgoing packet with single spaces.
            entry.Text = "40 08 05 00 00 00 00";
            write.PerformClick();
            Assert.Contains("Packet entry must be exactly 8 bytes", Assert.Single(mMessages));

            entry.Text = "40,08,05,00:00 00.00 00";
            write.PerformClick();
            Assert.Single(mMessages);
            Assert.Equal(5u, mForm.AuxCtrl.AuxManager.FPGAReadRegister(8).FPGAData);
            AssertConsoleShows("-> : FPGA_WRITE_CMD,     40 08 05 00 00 00 00 00");
        }

        [Fact]
        public void ReadWriteDialogSendsItsEightFields()
        {
            Start();
            Form dialog = OpenDialog("menuUsbReadWrite");
            // The fields fill packet bytes 0 to 3 as hex: command 0x40, register 8, then data
            // bytes 7 and 1, which read back least significant first as 0x107.
            string[] fields = { "40", "8", "7", "1" };
            for (int i = 0; i < fields.Length; i++)
                dialog.Controls.Find("txtUsbWriteData" + i, true)[0].Text = fields[i];

            ((Button)dialog.Controls.Find("btnUsbWrite", true)[0]).PerformClick();

            Assert.Empty(mMessages);
            Assert.Equal(0x107u, mForm.AuxCtrl.AuxManager.FPGAReadRegister(8).FPGAData);
        }

        #endregion

        #region Driving the form

        private void Start()
        {
            mForm = new FormDPAuxController();
            mForm.Show();
            // Both possible titles contain " - ", so this waits until startup has set the title,
            // whatever the board check found.
            Pump(() => mForm.Text.Contains(" - "));
        }

        private T Find<T>(string name) where T : Control
        {
            // Single fails the test if the name is missing or used twice anywhere in the form's
            // control tree.
            return (T)mForm.Controls.Find(name, true).Single();
        }

        /// <summary>Selects the button's page, presses it and waits until its action completes.</summary>
        private void Press(string button)
        {
            Button btn = Find<Button>(button);
            Control page = btn;
            // Walks up to the enclosing TabPage so the button's page is selected first, as a user
            // would have to.
            while (!(page is TabPage))
                page = page.Parent;
            Find<TabControl>("tabMain").SelectedTab = (TabPage)page;
            Application.DoEvents();

            // The press counts as complete once the status item lblAction reads empty again,
            // waited for through Pump.
            ToolStripItem action = Find<StatusStrip>("statusMain").Items["lblAction"];
            btn.PerformClick();
            Pump(() => action.Text == string.Empty);
        }

        private void AssertLocked(bool bFrequency, bool bSymbol)
        {
            Assert.Equal(bFrequency ? "Locked" : "Unlocked", Find<Label>("lblSinkFrequencyLocked").Text);
            Assert.Equal(bSymbol ? "Locked" : "Unlocked", Find<Label>("lblSinkSymbolLocked").Text);
            // Besides the text, the symbol lock picture is sampled at pixel (6, 6), and more green
            // than red must mean locked.
            Color shown = ((Bitmap)Find<PictureBox>("picboxSinkSymbolLocked").Image).GetPixel(6, 6);
            Assert.Equal(bSymbol, shown.G > shown.R);
        }

        private Form OpenDialog(string menuItem)
        {
            ToolStripMenuItem tools = (ToolStripMenuItem)Find<MenuStrip>("menuMain").Items["menuTools"];
            tools.DropDownItems[menuItem].PerformClick();
            Application.DoEvents();
            // The dialog is found as the only open form owned by the main form.
            return Application.OpenForms.Cast<Form>().Single(form => form.Owner == mForm);
        }

        /// <summary>Opens the Debug Console from the menu and waits for the line to show.</summary>
        private void AssertConsoleShows(string line)
        {
            ToolStripMenuItem tools = (ToolStripMenuItem)Find<MenuStrip>("menuMain").Items["menuTools"];
            tools.DropDownItems["menuDebugConsole"].PerformClick();
            // The menu click must leave exactly one console open; its list items are
            // DebugMessageEventArgs, matched by Message.
            Form console = Application.OpenForms.OfType<FormDebugConsole>().Single();
            ListBox lines = (ListBox)console.Controls.Find("lstConsole", true)[0];
            Pump(() => lines.Items.Cast<DebugMessageEventArgs>().Any(shown => shown.Message == line));
        }

        private void Pump(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // DoEvents runs queued clicks, timer ticks and form updates on this thread. The 20000
            // ms limit ends a wait that never finishes, and the final check turns it into a
            // failure.
            while (!done() && watch.ElapsedMilliseconds < 20000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done(), "timed out");
        }

        private void DismissMessageBoxes(object sender, EventArgs e)
        {
            // ToArray takes a copy because Close removes forms from Application.OpenForms during
            // the loop. Boxes are found by their type name and read through the private
            // msgbox_text field, and hidden ones are skipped.
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(form => form.GetType().Name == "MessageBoxForm").ToArray())
            {
                if (!box.Visible)
                    continue;
                FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                mMessages.Add(box.Text + ": " + text.GetValue(box));
                box.Close();
            }
        }

        #endregion
    }
}
