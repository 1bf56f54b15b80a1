using System;
using System.Runtime.InteropServices;


namespace Beltara.DisplayPort.USB
{
	/// <summary>
	/// Single-producer byte ring queue over unmanaged memory. It does no locking, so concurrent qIn
	/// and qOut from different threads are not coordinated here.
	/// </summary>
	public class CQueue
    {
		/// <summary>
		/// Only takes over the caller's buffer pointer; nothing is copied or cleared. The memory
		/// must stay pinned and valid, and hold at least buffLng bytes, for as long as the queue is
		/// used. buffLng must be at least 2 for the queue to hold any data.
		/// </summary>
		unsafe public void qInit(void* pBuff, int buffLng)
		{
			buff = (Byte *) pBuff;
			inIdx = 0;
			outIdx = 0;
			length = buffLng;
		}

		unsafe public void qIn(void* pData, int lenData)
		{
			int i;
			int tempIdx;
			Byte* pTemp = (Byte*)pData;

			for (i = 0; i < lenData; i++)
			{
				// One slot is always left unused so that inIdx == outIdx can only mean empty. A
				// buffer of length 8 therefore holds at most 7 bytes.
				tempIdx = inIdx + 1;
				if (tempIdx >= length)
					tempIdx = 0;
				// When the next slot would reach outIdx the queue is full. The loop stops there
				// and the rest of pData is dropped without any signal, so callers cannot tell how
				// many bytes were stored.
				if (tempIdx != outIdx)
				{
					// The byte is written before inIdx moves on, so a reader comparing indices
					// never sees a slot that has not been filled yet.
					buff[inIdx] = pTemp[i];
							
					inIdx = tempIdx;
				}
				else
				{
					break;
				}

			}
		}

		/// <summary>
		/// An empty queue returns 0, the same as a stored zero byte. Callers that need to tell the
		/// two apart must check qEmpty first.
		/// </summary>
		unsafe public Byte qOut()
		{
			Byte returnData;
			if (qEmpty())
				returnData = 0;
			else
			{
				returnData = buff[outIdx++];
					
				// Wraps after reading, so outIdx always stays in the range 0 to length-1 between
				// calls.
				if (outIdx >= length)
					outIdx = 0;	//wrap around
			}
			return returnData;
		}

		/// <summary>
		/// Resets both indices, which empties the queue, and then zeroes all length bytes of the
		/// buffer. Zeroing is not needed for emptiness, because qEmpty only compares the indices.
		/// </summary>
		unsafe public void qFlush()
		{
			Byte* tempBuff = buff;

			inIdx = 0;
			outIdx = 0;
		
			for (int i = 0; i < length; i++)
				*tempBuff++ = 0;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public Boolean qEmpty()
		{
			Boolean returnData;
		
			if	(inIdx == outIdx)
				returnData = true;
			else
				returnData = false;
		
			return returnData;
		}

		#region Private Fields
		unsafe private Byte* buff;
		private Int32 inIdx;
		private Int32 outIdx;
		private Int32 length;
		#endregion
    }

	#region Class DPAuxControllerUsbData

	/// <summary>
	/// This class will encapsulate each communication packet.
	/// </summary>
	public class DPAuxControllerUsbData
	{
		/// <summary>
		/// Copies nSize bytes from unmanaged memory into a managed array, so the packet stays valid
		/// after the source buffer is reused. nSize must not exceed the bytes readable at pUsbData.
		/// </summary>
		unsafe public DPAuxControllerUsbData(Byte* pUsbData, Int32 nSize, [MarshalAs(UnmanagedType.U1)] Boolean bDir)
		{
			mPacket = new Byte[nSize];
			System.IntPtr ptrUsbData = new IntPtr(pUsbData);
			Marshal.Copy(ptrUsbData, mPacket, 0, nSize);
			_Dir = bDir;
		}

		public Byte CommandCode
		{
			get {
				// The command code is taken from the first byte, so a zero-length packet throws
				// IndexOutOfRangeException here.
				Byte cmd = mPacket[0];
				return cmd;
			}
		}

		public Byte[] Packet
		{
			get {
				// Returns the internal array itself, not a copy, so changes made by a caller are
				// seen by every holder of this packet.
				Byte[] packet = mPacket;
				return packet;
			}
		}
		public Boolean DirChange
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				Boolean dir = _Dir;
				return dir;
			}
		}

		private Byte[] mPacket;
		private bool _Dir;
	}

	#endregion

	#region Class FpErrorEventArgs

	/// <summary>
	/// This class will provided error message to Error event.
	/// </summary>
	public class FpErrorEventArgs : EventArgs
	{
		public FpErrorEventArgs(String errMsg)
		{
			_errMsg = errMsg;
		}

		public String Message
		{
			get {
				String msg = _errMsg;
				return msg;
			}
		}

		// Private member variable
		private String _errMsg;
	}

	#endregion

	#region Class DataReportArgs

	/// <summary>
	/// This class will encapulated USB packet in custom event.
	/// </summary>
	public class DataReportArgs : EventArgs
	{
		unsafe public DataReportArgs(
			Byte* pUsbData,
			Int32 nSize,
			[MarshalAs(UnmanagedType.U1)] Boolean bDir)
		{
			// The packet is copied when the event args are built, so handlers may keep it after
			// the native buffer is released.
			_UsbData = new DPAuxControllerUsbData (pUsbData, nSize, bDir);
		}

		public DPAuxControllerUsbData UsbData
		{
			get {
				DPAuxControllerUsbData usbData = _UsbData;
				return usbData;
			}
		}
		private DPAuxControllerUsbData _UsbData;
	}

	#endregion

	#region Class InterruptArgs

	/// <summary>
	/// This class will encapsulated interrupt type value.
	/// </summary>
	public class InterruptArgs : EventArgs
	{
		protected Byte m_nInterruptType;

		public InterruptArgs(
			Byte nInterruptType)
		{
			m_nInterruptType = nInterruptType;
		}

		public Byte InterruptType
		{
			get {
				Byte type = m_nInterruptType;
				return type;
			}
		}
	}

	#endregion

	#region Class HotPlugInterruptArgs

	/// <summary>
	/// This class will encapsulated hot plug event type and duration.
	/// </summary>
	public class HotPlugInterruptArgs : InterruptArgs
	{
		/// <summary>
		/// The interrupt type is fixed at 23 for every hot-plug event, whatever the caller passes
		/// elsewhere.
		/// </summary>
		public HotPlugInterruptArgs(
			Byte nEventType,
			UInt32 nDuration) : base(23)
		{
			m_nEventType = nEventType;
			m_nDuration = nDuration;
		}

		public Byte EventType
		{
			get {
				Byte type = m_nEventType;
				return type;
			}
		}

		public UInt32 Duration
		{
			get {
				UInt32 duration = m_nDuration;
				return duration;
			}
		}

		#region private members

		private Byte m_nEventType;
		private UInt32 m_nDuration;

		#endregion
	}

	#endregion

	#region Class SinkNotifyInterruptArgs

	/// <summary>
	/// This class will encapulated data around sink notification interrupt.
	/// </summary>
	public class SinkNotifyInterruptArgs : InterruptArgs
	{
		/// <summary>
		/// Unlike the hot-plug and sink error args, the caller supplies the interrupt type here.
		/// </summary>
		public SinkNotifyInterruptArgs(
			Byte nInterruptType,
			Byte nLength,
			UInt32 nAddress,
			UInt32 nData) : base(nInterruptType)
		{
			m_nLength = nLength;
			m_nAddress = nAddress;
			m_nData = nData;
		}

		public Byte Length
		{
			get {
				Byte length = m_nLength;
				return length;
			}
		}

		public UInt32 Address
		{
			get {
				UInt32 address = m_nAddress;
				return address;
			}
		}

		public UInt32 Data
		{
			get {
				UInt32 data = m_nData;
				return data;
			}
		}

		#region pirvate members

		private Byte m_nLength;
		private UInt32 m_nAddress;
		private UInt32 m_nData;

		#endregion
	}

	#endregion

	#region Class SinkErrorInterruptArgs

	/// <summary>
	/// This class will encapulated data around sink errror interrupts.
	/// </summary>
	public class SinkErrorInterruptArgs : InterruptArgs
	{
		/// <summary>
		/// The interrupt type is fixed at 55 for every sink error; only the error code varies.
		/// </summary>
		public SinkErrorInterruptArgs(
			byte nError) : base(55)
		{
			m_nErrorCode = nError;
		}

		public Byte ErrorCode
		{
			get {
				Byte errorCode = m_nErrorCode;
				return errorCode;
			}
		}

		#region private members

		private Byte m_nErrorCode;

		#endregion
	}

	#endregion

	#region Class PnpArgs

	/// <summary>
	/// This class will encapulated data around OnPnp event.
	/// </summary>
	public class PnpArgs : EventArgs
	{
		public PnpArgs(UInt32 nInstanceID)
		{
			_DriverInstanceID = nInstanceID;
		}

		public UInt32 InstanceID
		{
			get {
				UInt32 nIstID = _DriverInstanceID;
				return nIstID;
			}
		}

		// Private member variable
		private UInt32 _DriverInstanceID;
	}

	#endregion

	#region Class AUXBusReadData

	/// <summary>
	/// This class encapsulates AUX Bus Read event data.
	/// </summary>
	public class AUXBusReadData
	{
		#region Constructors

		/// <summary>
		/// Class Constructor.
		/// </summary>
		public AUXBusReadData()
		{
		}

		#endregion
		#region Public Properties

		/// <summary>
		/// Gets or sets the AUX Bus status
		/// </summary>
		public Byte AuxBusStatus
		{
			get {
				Byte status = m_nAuxBusStatus;
				return status;
			}

			set
			{
				m_nAuxBusStatus = value;
			}
		}

		/// <summary>
		/// Gets or sets the AUX Bus status data
		/// </summary>
		public Byte AuxBusStatusData
		{
			get {
				Byte statusData = m_nAuxBusStatusData;
				return statusData;
			}

			set
			{
				m_nAuxBusStatusData = value;
			}
		}

		/// <summary>
		/// Gets or sets the AUX Bus data length
		/// </summary>
		public Byte AuxBusDataLength
		{
			get {
				Byte length = m_nAuxDataLength;
				return length;
			}

			set
			{
				m_nAuxDataLength = value;
			}
		}

		/// <summary>
		/// Gets or sets the AUX Bus data
		/// </summary>
		public UInt64 AuxBusData
		{
			get {
				UInt64 data = m_nAuxData;
				return data;
			}

			set
			{
				m_nAuxData = value;
			}
		}

		#endregion
		#region Private Fields

		private Byte m_nAuxBusStatus;
		private Byte m_nAuxBusStatusData;
		private Byte m_nAuxDataLength;
		private UInt64 m_nAuxData;

		#endregion
	}

	#endregion

	#region Class AUXBusWriteResponseData

	/// <summary>
	/// This class encapsulates AUX Bus Write Response event data.
	/// </summary>
	public class AUXBusWriteResponseData
	{
		#region Constructors

		/// <summary>
		/// Class Constructor.
		/// </summary>
		public AUXBusWriteResponseData()
		{
		}

		#endregion
		#region Public Properties

		/// <summary>
		/// Gets or sets the AUX Bus status
		/// </summary>
		public Byte AuxBusStatus
		{
			get {
				Byte status = m_nAuxBusStatus;
				return status;
			}

			set
			{
				m_nAuxBusStatus = value;
			}
		}


		/// <summary>
		/// Gets or sets the AUX Bus status data
		/// </summary>
		public Byte AuxBusStatusData
		{
			get {
				Byte statusData = m_nAuxBusStatusData;
				return statusData;
			}

			set
			{
				m_nAuxBusStatusData = value;
			}
		}
		#endregion
		#region Private Fields

		private Byte m_nAuxBusStatus;
		private Byte m_nAuxBusStatusData;

		#endregion
	}

	#endregion

	#region Class AUXSinkReadData

	/// <summary>
	/// This class encapsulates AUX Sink Read data.
	/// </summary>
	public class AUXSinkReadData
	{
		#region Constructors

		/// <summary>
		/// Class Constructor.
		/// </summary>
		public AUXSinkReadData()
		{
		}

		#endregion
		#region Public Properties

		/// <summary>
		/// Gets or sets the AUX address
		/// </summary>
		public UInt32 AuxSinkAddress
		{
			get {
				UInt32 auxAddress = m_nAuxSinkAddress;
				return auxAddress;
			}

			set
			{
				m_nAuxSinkAddress = value;
			}
		}

		/// <summary>
		/// Gets or sets the AUX data
		/// </summary>
		public Byte AuxSinkData
		{
			get {
				Byte auxSinkData = m_nAuxSinkData;
				return auxSinkData;
			}

			set
			{
				m_nAuxSinkData = value;
			}
		}

		/// <summary>
		/// Gets or sets the AUX flags
		/// </summary>
		public Byte AuxSinkFlags
		{
			get {
				Byte sinkFlags = m_nAuxSinkFlags;
				return sinkFlags;
			}

			set
			{
				m_nAuxSinkFlags = value;
			}
		}

		#endregion
		#region Private Fields

		private UInt32 m_nAuxSinkAddress;
		private Byte m_nAuxSinkData;
		private Byte m_nAuxSinkFlags;

		#endregion
	}

	#endregion

	#region Class FPGAReadData

	/// <summary>
	/// This class encapsulates FPGA Read data.
	/// </summary>
	public class FPGAReadData
	{
		#region Constructors

		/// <summary>
		/// Class Constructor.
		/// </summary>
		public FPGAReadData()
		{
		}

		#endregion
		#region Public Properties

		/// <summary>
		/// Gets or sets the FPGA address
		/// </summary>
		public Byte FPGAAddress
		{
			get {
				Byte fpgaAddress = m_nFPGAAddress;
				return fpgaAddress;
			}

			set
			{
				m_nFPGAAddress = value;
			}
		}

		/// <summary>
		/// Gets or sets the FPGA data
		/// </summary>
		public UInt32 FPGAData
		{
			get {
				UInt32 fpgaData = m_nFPGAData;
				return fpgaData;
			}

			set
			{
				m_nFPGAData = value;
			}
		}

		#endregion
		#region Private Fields

		private Byte m_nFPGAAddress;
		private UInt32 m_nFPGAData;

		#endregion
	}

	#endregion

	#region Class UsbDeviceDescriptor

	/// <summary>
	/// This class encapsulates fit in USB device descriptor.
	/// </summary>
	[StructLayout(LayoutKind.Explicit,Size=18,CharSet=CharSet.Auto,Pack=8)]
	public class UsbDeviceDescriptor
	{
		[FieldOffset(0)]  public Byte bLength;
		[FieldOffset(1)]  public Byte bDescriptorType;
		[FieldOffset(2)]  public UInt16 bcdUSB;
		[FieldOffset(4)]  public Byte bDeviceClass;
		[FieldOffset(5)]  public Byte bDeviceSubClass;
		[FieldOffset(6)]  public Byte bDeviceProtocol;
		[FieldOffset(7)]  public Byte bMaxPacketSize0;
		[FieldOffset(8)]  public UInt16 idVendor;
		[FieldOffset(10)] public UInt16 idProduct;
		[FieldOffset(12)] public UInt16 bcdDevice;
		[FieldOffset(14)] public Byte iManufacturer;
		[FieldOffset(15)] public Byte iProduct;
		[FieldOffset(16)] public Byte iSerialNumber;
		[FieldOffset(17)] public Byte bNumConfigurations;
	}

	#endregion

	#region Class UsbQualifierDescriptor

	/// <summary>
	/// This class encapsulates fit in USB qualifier descriptor.
	/// </summary>
	[StructLayout(LayoutKind.Explicit,Size=10,CharSet=CharSet.Auto,Pack=8)]
	public class UsbQualifierDescriptor
	{
		[FieldOffset(0)] public Byte bLength;
		[FieldOffset(1)] public Byte bDescriptorType;
		[FieldOffset(2)] public UInt16 bcdUSB;
		[FieldOffset(4)] public Byte bDeviceClass;
		[FieldOffset(5)] public Byte bDeviceSubClass;
		[FieldOffset(6)] public Byte bDeviceProtocol;
		[FieldOffset(7)] public Byte bMaxPacketSize0;
		[FieldOffset(8)] public Byte bNumConfigurations;
		[FieldOffset(9)] public Byte bReserved;
	}

	#endregion

	#region Class UsbConfigDescriptor

	/// <summary>
	/// This class encapsulates fit in USB config descriptor.
	/// </summary>
	[StructLayout(LayoutKind.Explicit,Size=9,CharSet=CharSet.Auto,Pack=8)]
	public class UsbConfigDescriptor
	{
		[FieldOffset(0)] public Byte bLength;
		[FieldOffset(1)] public Byte bDescriptorType;
		/// <summary>
		/// Total length of the configuration block including every sub-descriptor, not just these 9
		/// bytes.
		/// </summary>
		[FieldOffset(2)] public UInt16 wTotalLength;
		[FieldOffset(4)] public Byte bNumInterfaces;
		[FieldOffset(5)] public Byte bConfigurationValue;
		[FieldOffset(6)] public Byte iConfiguration;
		[FieldOffset(7)] public Byte bmAttributes;
		[FieldOffset(8)] public Byte bMaxPower;
	}

	#endregion

	#region Class UsbInterfaceDescriptor

	/// <summary>
	/// This class encapsulates fit in USB interface descriptor.
	/// </summary>
	[StructLayout(LayoutKind.Explicit,Size=9,CharSet=CharSet.Auto,Pack=8)]
	public class UsbInterfaceDescriptor
	{
		[FieldOffset(0)] public Byte bLength;
		[FieldOffset(1)] public Byte bDescriptorType;
		[FieldOffset(2)] public Byte bInterfaceNumber;
		[FieldOffset(3)] public Byte bAlternateSetting;
		[FieldOffset(4)] public Byte bNumEndpoints;
		[FieldOffset(5)] public Byte bInterfaceClass;
		[FieldOffset(6)] public Byte bInterfaceSubClass;
		[FieldOffset(7)] public Byte bInterfaceProtocol;
		[FieldOffset(8)] public Byte iInterface;
	}

	#endregion

	#region Class UsbEndpointDescriptor

	/// <summary>
	/// This class encapsulates fit in USB endpoint descriptor.
	/// </summary>
	[StructLayout(LayoutKind.Explicit,Size=7,CharSet=CharSet.Auto,Pack=8)]
	public class UsbEndpointDescriptor
	{
		[FieldOffset(0)] public Byte bLength;
		[FieldOffset(1)] public Byte bDescriptorType;
		[FieldOffset(2)] public Byte bEndpointAddress;
		[FieldOffset(3)] public Byte bmAttributes;
		[FieldOffset(4)] public UInt16 wMaxPacketSize;
		[FieldOffset(6)] public Byte bInterval;
	}

	#endregion

	#region Class UsbStringDescriptor

	/// <summary>
	/// This class encapsulates fit in USB string descriptor.
	/// </summary>
	[StructLayout(LayoutKind.Explicit,Size=3,CharSet=CharSet.Auto,Pack=8)]
	public class UsbStringDescriptor
	{
		[FieldOffset(0)] public Byte bLength;
		[FieldOffset(1)] public Byte bDescriptorType;
		[FieldOffset(2)] public Byte bString1;
	}

	#endregion

}
