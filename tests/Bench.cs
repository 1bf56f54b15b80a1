using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Beltara.DisplayPort.USB;
using Xunit;

// One board, one AuxControl: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Beltara.DisplayPort.Tests
{
    /// <summary>
    /// Sets up the stand-in board's sink before a board is opened, and reads the controller's sink
    /// memory back with raw packets, as the packet dialogs and the Debug Console would.
    /// </summary>
    static class Bench
    {
        public static void Reset()
        {
            Environment.SetEnvironmentVariable("DPAUX_BOARDS", null);
            Environment.SetEnvironmentVariable("DPAUX_SINK", null);
        }

        /// <summary>Attaches a sink whose DPCD holds these "address value" lines.</summary>
        public static void Sink(params string[] lines)
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            Environment.SetEnvironmentVariable("DPAUX_SINK", path);
        }

        public static void NoSink()
        {
            Environment.SetEnvironmentVariable("DPAUX_SINK", "none");
        }

        /// <summary>Sends one raw packet and returns the first packet received with its command.</summary>
        public static byte[] Raw(params byte[] packet)
        {
            byte[] reply = null;
            ManualResetEvent received = new ManualResetEvent(false);
            DPAuxControllerManager.DataReport report = (sender, e) =>
            {
                if (!e.UsbData.DirChange && e.UsbData.CommandCode == packet[0] && reply == null)
                {
                    reply = e.UsbData.Packet;
                    received.Set();
                }
            };

            DPAuxControllerManager.OnDataReport += report;
            IntPtr pPacket = Marshal.AllocHGlobal(packet.Length);
            Marshal.Copy(packet, 0, pPacket, packet.Length);
            try
            {
                Assert.True(DPAuxControllerManager.Write(pPacket, packet.Length));
                Assert.True(received.WaitOne(2000), "no reply");
            }
            finally
            {
                Marshal.FreeHGlobal(pPacket);
                DPAuxControllerManager.OnDataReport -= report;
            }
            return reply;
        }

        /// <summary>Data byte and access byte that the controller's sink memory holds.</summary>
        public static byte[] SinkMem(uint address)
        {
            byte[] reply = Raw(0x20, (byte)(address >> 16), (byte)(address >> 8), (byte)address, 0, 0, 0, 0);
            return new[] { reply[4], reply[5] };
        }
    }
}
