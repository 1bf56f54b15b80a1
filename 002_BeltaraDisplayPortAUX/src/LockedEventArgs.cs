/*
 * Event data reporting two separate lock states, frequency lock and symbol lock, each kept as its
 * own flag so one can hold without the other.
 */
using System;

namespace Beltara.DisplayPort.AUX
{
    public class LockedEventArgs : EventArgs
    {
        #region fields
        private bool mbHzLock;
        private bool mbSymbolLock;
        #endregion
        /// <summary>
        /// Both flags start false, meaning neither lock is reported until a caller sets them.
        /// </summary>
        public LockedEventArgs()
        {
            mbHzLock = false;
            mbSymbolLock = false;
        }

        public LockedEventArgs( bool bHzLock, bool bSymbolLock )
        {
            mbHzLock = bHzLock;
            mbSymbolLock = bSymbolLock;
        }
        #region accessors
        public bool FrequencyLock
        {
            get { return mbHzLock; }
            set { mbHzLock = value; }
        }
        public bool SymbolLock
        {
            get { return mbSymbolLock; }
            set { mbSymbolLock = value; }
        }
        #endregion
    }
}
