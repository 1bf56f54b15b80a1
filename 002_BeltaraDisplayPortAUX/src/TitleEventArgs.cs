/*
 * Event data pairing an integer device ID with a ConnectionStatus value, for handlers that react
 * to a change of device or connection.
 */
using System;

namespace Beltara.DisplayPort.AUX
{
	public class TitleEventArgs : EventArgs
	{
		#region Fields
		/// <summary>
		/// These fields are protected, so subclasses can set them directly without going through
		/// the property setters.
		/// </summary>
		protected int	            nDeviceID;
		protected ConnectionStatus  devStatus;
		#endregion

		/// <summary>
		/// The default instance reports device ID 0 with status NoDevices.
		/// </summary>
		public TitleEventArgs()
		{
			nDeviceID = 0;
            devStatus = ConnectionStatus.NoDevices;
		}
        public TitleEventArgs( int devID, ConnectionStatus status )
        {
            nDeviceID = devID;
            devStatus = status;
        }

        #region accessors
        public int DeviceID
        {
            get { return nDeviceID; }
            set { nDeviceID = value; }
        }
        public ConnectionStatus Status
        {
            get { return devStatus; }
            set { devStatus = value; }
        }
        #endregion
    }
}
