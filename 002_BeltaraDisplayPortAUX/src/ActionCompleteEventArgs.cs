/*
 * Carries an optional exception to handlers when an operation finishes; a null Error, as the
 * parameterless constructor sets it, means no exception was recorded.
 */
using System;

namespace Beltara.DisplayPort.AUX
{
	public class ActionCompleteEventArgs : EventArgs
	{
        #region Fields
        protected Exception mexError;
        #endregion
		public ActionCompleteEventArgs()
		{
			mexError = null;
		}

		public ActionCompleteEventArgs( Exception exError )
		{
			mexError = exError;
		}

		#region accessors
		public Exception Error
		{
			get { return mexError; }
            set { mexError = value; }
		}
		#endregion
	}
}
