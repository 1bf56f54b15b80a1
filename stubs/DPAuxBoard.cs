// Stand-in for the DP-AUX controller board and its vendor USB driver, which this machine lacks.
// It plays a sound board with one sink on its AUX cable: FPGA registers, the controller's own
// sink memory, and the sink's DPCD as a plain byte memory loaded from a text image. Settings, read
// when a board is opened: DPAUX_BOARDS (boards present, default 1) and DPAUX_SINK (image file,
// default DefaultSink.txt in the program's folder, or "none" for no sink attached).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace DPAuxBoard
{
    public class Board
    {
        private const uint Version = 0x00010004;
        private const byte AuxAck = 0x0, AuxTimeout = 0xF;

        private readonly uint[] mRegisters = new uint[256];
        private readonly Dictionary<uint, byte[]> mSinkMem = new Dictionary<uint, byte[]>();
        private readonly byte[] mDpcd;
        private readonly Queue<byte> mOut = new Queue<byte>();
        private int mHpdTicks = Environment.TickCount;
        private bool mOpen = true;

        private Board(byte[] dpcd)
        {
            mDpcd = dpcd;
        }

        public static int Count
        {
            get
            {
                string boards = Environment.GetEnvironmentVariable("DPAUX_BOARDS");
                return string.IsNullOrEmpty(boards) ? 1 : int.Parse(boards, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>Opens board index; null when there is no such board.</summary>
        public static Board Open(int index)
        {
            if (index < 0 || index >= Count)
                return null;

            string image = Environment.GetEnvironmentVariable("DPAUX_SINK");
            if (string.IsNullOrEmpty(image))
                image = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DefaultSink.txt");
            if (image == "none")
                return new Board(null);

            byte[] dpcd = new byte[0x100000];
            foreach (string line in File.ReadAllLines(image))
            {
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length >= 2 && !parts[0].StartsWith("#"))
                    dpcd[uint.Parse(parts[0], NumberStyles.HexNumber)] = byte.Parse(parts[1], NumberStyles.HexNumber);
            }
            return new Board(dpcd);
        }

        public void Close()
        {
            lock (mOut)
            {
                mOpen = false;
                Monitor.PulseAll(mOut);
            }
        }

        /// <summary>Takes one 8-byte packet, command byte first; false once the board is closed.</summary>
        public bool Write(byte[] packet)
        {
            if (!mOpen || packet.Length < 8)
                return false;

            byte[] reply = new byte[8];
            reply[0] = packet[0];
            uint address = (uint)((packet[1] & 0x0F) << 16 | packet[2] << 8 | packet[3]);
            int count = Math.Min(packet[1] >> 4, 4);
            switch (packet[0])
            {
                case 0x40:  // FPGA write
                    WriteRegister(packet[1], BitConverter.ToUInt32(packet, 2));
                    return true;
                case 0x00:  // FPGA read
                    reply[1] = packet[1];
                    BitConverter.GetBytes(ReadRegister(packet[1])).CopyTo(reply, 2);
                    break;
                case 0x10:  // AUX read: status, status data, count, data in address order
                    reply[1] = (mDpcd == null) ? AuxTimeout : AuxAck;
                    for (int i = 0; mDpcd != null && i < count; i++)
                        reply[4 + i] = mDpcd[(address + i) & 0xFFFFF];
                    reply[3] = (byte)((mDpcd == null) ? 0 : count);
                    break;
                case 0x50:  // AUX write: status and the number of bytes written
                    reply[1] = (mDpcd == null) ? AuxTimeout : AuxAck;
                    for (int i = 0; mDpcd != null && i < count; i++)
                        mDpcd[(address + i) & 0xFFFFF] = packet[4 + i];
                    reply[2] = (byte)((mDpcd == null) ? 0 : count);
                    break;
                case 0x60:  // sink memory write: address, data, access
                    lock (mSinkMem)
                        mSinkMem[address] = new[] { packet[4], packet[5] };
                    return true;
                case 0x20:  // sink memory read
                    Array.Copy(packet, 1, reply, 1, 3);
                    lock (mSinkMem)
                        if (mSinkMem.ContainsKey(address))
                            mSinkMem[address].CopyTo(reply, 4);
                    break;
                default:
                    return true;
            }
            Send(reply);
            return true;
        }

        /// <summary>Copies what the board has sent into buffer; 0 when nothing came within timeout ms.</summary>
        public int Read(byte[] buffer, int timeout)
        {
            lock (mOut)
            {
                if (mOut.Count == 0 && mOpen)
                    Monitor.Wait(mOut, timeout);

                int n = 0;
                while (n < buffer.Length && mOut.Count > 0)
                    buffer[n++] = mOut.Dequeue();
                return n;
            }
        }

        private void Send(byte[] packet)
        {
            lock (mOut)
            {
                foreach (byte b in packet)
                    mOut.Enqueue(b);
                Monitor.PulseAll(mOut);
            }
        }

        private uint ReadRegister(byte address)
        {
            bool invert = (mRegisters[11] & 0x01) != 0;
            switch (address)
            {
                case 0:
                    return Version;
                case 5:
                    // AUXP, AUXN, SEC_AUXP, SEC_AUXN in bits 0-3. The 1M nets (bias 0x0A) pull the
                    // P lines up, the 100k nets (bias 0x0F) pull them down; the invert swaps both.
                    bool bPDown = ((mRegisters[3] & 0x05) != 0) ^ invert;
                    return bPDown ? 0x0Au : 0x05u;
                case 13:
                    // HPD and SEC_HPD in bits 0-1: the invert pulls both up, else the sink drives HPD.
                    return invert ? 0x03u : (mDpcd != null ? 0x01u : 0x00u);
                default:
                    return mRegisters[address];
            }
        }

        private void WriteRegister(byte address, uint data)
        {
            uint previous = mRegisters[address];
            mRegisters[address] = data;

            if (address == 2 && previous != 0 && data == 0 && mDpcd != null)
                HotPlug(0);                     // soft reset released: the sink plugs in
            else if (address == 6 && data <= 1)
                HotPlug((byte)(data == 1 ? 0 : 1));
            else if (address == 7 && data == 1)
                HotPlug(2);
        }

        /// <summary>HPD interrupt: event type, then the milliseconds since the last HPD event.</summary>
        private void HotPlug(byte eventType)
        {
            int now = Environment.TickCount;
            byte[] packet = new byte[8];
            packet[0] = 0x17;
            packet[1] = eventType;
            BitConverter.GetBytes((uint)(now - mHpdTicks)).CopyTo(packet, 2);
            mHpdTicks = now;
            Send(packet);
        }
    }
}
