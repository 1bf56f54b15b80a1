/*
 * Event data carrying one on/off flag, for handlers that react to something being enabled or
 * disabled.
 */
using System;

namespace Beltara.DisplayPort.AUX
{
    public class EnabledEventArgs : EventArgs
    {
        #region fields
        private bool mbEnabled;
        #endregion
        /// <summary>
        /// Defaults to false, so an instance built without arguments reports disabled.
        /// </summary>
        public EnabledEventArgs()
        {
            mbEnabled = false;
        }

        public EnabledEventArgs( bool bEnabled )
        {
            mbEnabled = bEnabled;
        }
        #region accessors
        public bool Enabled
        {
            get { return mbEnabled; }
            set { mbEnabled = value; }
        }
        #endregion
    }
}
