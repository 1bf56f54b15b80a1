/*
 * Event data pairing a 16-bit error count, from 0 to 65535, with a flag saying whether that count
 * is valid.
 */
using System;

namespace Beltara.DisplayPort.AUX
{
    public class ErrorCountEventArgs : EventArgs
    {
        #region fields
        private bool mbValid;
        private UInt16 mnErrors;
        #endregion
        /// <summary>
        /// The default sets the flag false alongside a zero count, so a zero ErrorCount alone does
        /// not mean there were no errors.
        /// </summary>
        public ErrorCountEventArgs()
        {
            mbValid = false;
            mnErrors = 0;
        }

        public ErrorCountEventArgs( bool bValid, UInt16 nErrors )
        {
            mbValid = bValid;
            mnErrors = nErrors;
        }
        #region accessors
        public bool CountValid
        {
            get { return mbValid; }
            set { mbValid = value; }
        }
        public UInt16 ErrorCount
        {
            get { return mnErrors; }
            set { mnErrors = value; }
        }
        #endregion
    }
}
