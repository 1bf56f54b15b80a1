using System;
using System.Threading;
using System.Runtime.InteropServices;

using DPAuxBoard;

namespace Beltara.DisplayPort.USB
{
    /// <summary>
    /// Talks to one DP-AUX controller board at a time in 8-byte packets, command byte first. A
    /// reader thread cuts what the board sends into packets, reports each one, and hands a reply
    /// to the call that waits for it or raises it as an interrupt.
    /// </summary>
    public class DPAuxControllerManager
    {
        public delegate void InterruptReport(object sender, InterruptArgs e);
        public delegate void DataReport(object sender, DataReportArgs e);

        /// <summary>
        /// Raised on the reader thread for every interrupt packet from the board.
        /// </summary>
        public static event InterruptReport OnInterruptReport;

        /// <summary>
        /// Raised for every packet sent (DirChange true) or received (DirChange false).
        /// </summary>
        public static event DataReport OnDataReport;

        #region Private Fields
        private const int PacketSize = 8;
        private const int QueueSize = 1024;
        private const int ReplyTimeout = 1000;

        private static Object moBoardLock = new Object();
        private static Board mBoard = null;
        private static uint mnCurrentDevice = 0;
        private static Thread mReader = null;
        private static volatile bool mbStopReader = false;

        // One request waits for its reply at a time.
        private static Object moRequestLock = new Object();
        private static Object moReplyLock = new Object();
        private static AutoResetEvent mReplyEvent = new AutoResetEvent(false);
        private static int mnAwaitedCommand = -1;
        private static byte[] mReply = null;
        #endregion

        #region Device Control

        public bool FpManagerWorking()
        {
            return (mBoard != null);
        }

        public uint GetNumDevices()
        {
            return (uint)Board.Count;
        }

        public uint GetCurrentDevice()
        {
            return mnCurrentDevice;
        }

        /// <summary>
        /// Opens the board and starts the reader. A board that is already open stays open when it
        /// is the one asked for, and is closed first when it is not.
        /// </summary>
        public bool StartDPAuxControllerManager(uint device)
        {
            lock (moBoardLock)
            {
                if (mBoard != null && device == mnCurrentDevice)
                    return true;

                this.StopDPAuxControllerManager();

                Board board = (device < int.MaxValue) ? Board.Open((int)device) : null;
                if (board == null)
                    return false;

                mbStopReader = false;
                mReader = new Thread(new ParameterizedThreadStart(ReadPackets));
                mReader.IsBackground = true;
                mReader.Start(board);

                mnCurrentDevice = device;
                mBoard = board;
                return true;
            }
        }

        public void StopDPAuxControllerManager()
        {
            lock (moBoardLock)
            {
                if (mBoard == null)
                    return;

                mbStopReader = true;
                mBoard.Close();
                mReader.Join();

                mReader = null;
                mBoard = null;
            }
        }

        #endregion

        #region Board Commands

        public bool FPGAWriteRegister(byte address, uint data)
        {
            byte[] packet = new byte[PacketSize];
            packet[0] = (byte)FPGACommand.FPGA_WRITE_CMD;
            packet[1] = address;
            BitConverter.GetBytes(data).CopyTo(packet, 2);
            return Send(packet);
        }

        /// <summary>
        /// Null when the board does not answer in time.
        /// </summary>
        public FPGAReadData FPGAReadRegister(byte address)
        {
            byte[] packet = new byte[PacketSize];
            packet[0] = (byte)FPGACommand.FPGA_READ_CMD;
            packet[1] = address;

            byte[] reply = Request(packet);
            if (reply == null)
                return null;

            FPGAReadData readData = new FPGAReadData();
            readData.FPGAAddress = reply[1];
            readData.FPGAData = BitConverter.ToUInt32(reply, 2);
            return readData;
        }

        /// <summary>
        /// Reads count bytes (1 to 4) from the sink's DPCD. The first byte lands in the highest
        /// position of AuxBusData, so bytes 05 80 read from 0x210 give 0x0580. Null on timeout.
        /// </summary>
        public AUXBusReadData AUXReadBus(uint address, byte count)
        {
            byte[] reply = Request(AUXPacket(FPGACommand.AUX_READ_BUS, address, count));
            if (reply == null)
                return null;

            AUXBusReadData readData = new AUXBusReadData();
            readData.AuxBusStatus = reply[1];
            readData.AuxBusStatusData = reply[2];
            readData.AuxBusDataLength = reply[3];

            UInt64 data = 0;
            for (int i = 0; i < Math.Min((int)reply[3], 4); i++)
                data = (data << 8) | reply[4 + i];
            readData.AuxBusData = data;

            return readData;
        }

        /// <summary>
        /// Writes count bytes (1 to 4) to the sink's DPCD, the lowest byte of data at the lowest
        /// address. Null on timeout.
        /// </summary>
        public AUXBusWriteResponseData AUXWriteBus(uint address, uint data, byte count)
        {
            byte[] packet = AUXPacket(FPGACommand.AUX_WRITE_BUS, address, count);
            for (int i = 0; i < Math.Min((int)count, 4); i++)
                packet[4 + i] = (byte)(data >> (8 * i));

            byte[] reply = Request(packet);
            if (reply == null)
                return null;

            AUXBusWriteResponseData responseData = new AUXBusWriteResponseData();
            responseData.AuxBusStatus = reply[1];
            responseData.AuxBusStatusData = reply[2];
            return responseData;
        }

        /// <summary>
        /// Writes one byte and its access flags into the sink memory that the controller presents.
        /// </summary>
        public void AUXWriteSinkMem(uint address, byte data, byte access)
        {
            byte[] packet = AUXPacket(FPGACommand.AUX_WRITE_SINK_MEM, address, 0);
            packet[4] = data;
            packet[5] = access;
            Send(packet);
        }

        /// <summary>
        /// Sends length raw bytes to the open board; false when none is open or it refuses them.
        /// </summary>
        public static bool Write(IntPtr packet, int length)
        {
            byte[] bytes = new byte[length];
            Marshal.Copy(packet, bytes, 0, length);
            return Send(bytes);
        }

        #endregion

        #region Private Support Functions

        /// <summary>
        /// Byte 1 holds the count in its high nibble and address bits 16-19 in its low nibble,
        /// bytes 2 and 3 the rest of the 20-bit address.
        /// </summary>
        private static byte[] AUXPacket(FPGACommand command, uint address, byte count)
        {
            byte[] packet = new byte[PacketSize];
            packet[0] = (byte)command;
            packet[1] = (byte)(((uint)count << 4) | ((address >> 16) & 0x0F));
            packet[2] = (byte)(address >> 8);
            packet[3] = (byte)address;
            return packet;
        }

        private static unsafe bool Send(byte[] packet)
        {
            Board board = mBoard;
            if (board == null)
                return false;

            fixed (byte* pPacket = packet)
                RaiseDataReport(new DataReportArgs(pPacket, packet.Length, true));

            return board.Write(packet);
        }

        /// <summary>
        /// Sends the packet and waits for the reply with the same command code.
        /// </summary>
        private static byte[] Request(byte[] packet)
        {
            lock (moRequestLock)
            {
                lock (moReplyLock)
                {
                    mReply = null;
                    mnAwaitedCommand = packet[0];
                    mReplyEvent.Reset();
                }

                bool bReplied = Send(packet) && mReplyEvent.WaitOne(ReplyTimeout);

                lock (moReplyLock)
                {
                    mnAwaitedCommand = -1;
                    return bReplied ? mReply : null;
                }
            }
        }

        private static unsafe void ReadPackets(object oBoard)
        {
            Board board = (Board)oBoard;
            IntPtr pQueueBuff = Marshal.AllocHGlobal(QueueSize);
            CQueue queue = new CQueue();
            queue.qInit((void*)pQueueBuff, QueueSize);

            byte[] readBuff = new byte[PacketSize * 8];
            byte[] packet = new byte[PacketSize];
            int nPacketBytes = 0;

            try
            {
                while (!mbStopReader)
                {
                    int nRead = board.Read(readBuff, 100);
                    fixed (byte* pRead = readBuff)
                        queue.qIn(pRead, nRead);

                    while (!queue.qEmpty())
                    {
                        packet[nPacketBytes++] = queue.qOut();
                        if (nPacketBytes == PacketSize)
                        {
                            nPacketBytes = 0;
                            DispatchPacket((byte[])packet.Clone());
                        }
                    }
                }
            }
            finally
            {
                Marshal.FreeHGlobal(pQueueBuff);
            }
        }

        private static unsafe void DispatchPacket(byte[] packet)
        {
            fixed (byte* pPacket = packet)
                RaiseDataReport(new DataReportArgs(pPacket, packet.Length, false));

            switch ((FPGACommand)packet[0])
            {
                case FPGACommand.FPGA_READ_CMD:
                case FPGACommand.AUX_READ_BUS:
                case FPGACommand.AUX_WRITE_BUS:
                    lock (moReplyLock)
                    {
                        if (mnAwaitedCommand == packet[0])
                        {
                            mnAwaitedCommand = -1;
                            mReply = packet;
                            mReplyEvent.Set();
                        }
                    }
                    break;

                case FPGACommand.HOTPLUG_DETECT_INT:
                    RaiseInterrupt(new HotPlugInterruptArgs(packet[1], BitConverter.ToUInt32(packet, 2)));
                    break;

                case FPGACommand.SINK_READ_NOTIFY_INT:
                case FPGACommand.SINK_WRITE_NOTIFY_INT:
                case FPGACommand.I2C_READ_NOTIFY_INT:
                case FPGACommand.I2C_WRITE_NOTIFY_INT:
                case FPGACommand.I2C_READ_MOT_NOTIFY_INT:
                case FPGACommand.I2C_WRITE_MOT_NOTIFY_INT:
                    // Laid out as an AUX request: length and address, then the data, first byte
                    // highest.
                    uint address = (uint)(((packet[1] & 0x0F) << 16) | (packet[2] << 8) | packet[3]);
                    uint data = (uint)((packet[4] << 24) | (packet[5] << 16) | (packet[6] << 8) | packet[7]);
                    RaiseInterrupt(new SinkNotifyInterruptArgs(packet[0], (byte)(packet[1] >> 4), address, data));
                    break;

                case FPGACommand.AUX_BUS_ERROR_INT:
                    RaiseInterrupt(new SinkErrorInterruptArgs(packet[1]));
                    break;

                default:
                    break;
            }
        }

        private static void RaiseDataReport(DataReportArgs e)
        {
            DataReport handler = OnDataReport;
            if (handler != null)
                handler(null, e);
        }

        private static void RaiseInterrupt(InterruptArgs e)
        {
            InterruptReport handler = OnInterruptReport;
            if (handler != null)
                handler(null, e);
        }

        #endregion
    }
}
