/*
 * Event data wrapping a single 32-bit unsigned value, zero by default.
 */
using System;

namespace Beltara.DisplayPort.AUX
{
    public class FPGAEventArgs : EventArgs
    {
        #region fields
        private uint mnData;
        #endregion
        public FPGAEventArgs()
        {
            mnData = 0;
        }

        /// <summary>
        /// UInt32 and uint are the same type, so the argument is stored without conversion.
        /// </summary>
        public FPGAEventArgs( UInt32 nData )
        {
            mnData = nData;
        }
        #region accessors
        public uint Data
        {
            get { return mnData; }
            set { mnData = value; }
        }
        #endregion
    }
}
