/*
 * Event data holding two raw bytes for a device's maximum link rate and lane count, stored as
 * given with no range check or conversion.
 */
using System;

namespace Beltara.DisplayPort.AUX
{
    public class DUTPropsEventArgs : EventArgs
    {
        #region fields
        private byte maxLinkRate;
        private byte maxLanes;
        #endregion
        /// <summary>
        /// Both values start at zero, so a handler cannot tell an unset value from a reported zero.
        /// </summary>
        public DUTPropsEventArgs()
        {
            maxLinkRate = 0;
            maxLanes = 0;
        }

        public DUTPropsEventArgs( byte rate, byte lanes )
        {
            maxLinkRate = rate;
            maxLanes = lanes;
        }

        #region accessors
        public byte MaxLinkRate
        {
            get { return maxLinkRate; }
            set { maxLinkRate = value; }
        }
        public byte MaxLanes
        {
            get { return maxLanes; }
            set { maxLanes = value; }
        }
        #endregion
    }
}
