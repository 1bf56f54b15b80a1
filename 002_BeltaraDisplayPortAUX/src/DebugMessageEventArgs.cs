/*
 * Event data describing a message to show: caption, text, a Windows Forms message box icon and a
 * text color. Every constructor fills all four fields and uses the same defaults for any it is not
 * given: an error caption, the Error icon and black. Only the four-argument form can change the
 * caption or icon, and only the color form can change the color; other combinations need the
 * setters afterwards.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Beltara.DisplayPort.AUX
{
    public class DebugMessageEventArgs : EventArgs
    {
        #region Fields
        private string mstrCaption;
        private string mstrMsg;
        private MessageBoxIcon mIcon;
        private Color mColor;
        #endregion

        /// <summary>
        /// Message starts as an empty string rather than null, so handlers can use it without a
        /// null check.
        /// </summary>
        public DebugMessageEventArgs()
        {
            mstrCaption = "DisplayPort AUX Control:  Error";
            mstrMsg = string.Empty;
            mIcon = MessageBoxIcon.Error;
            mColor = Color.Black;
        }
        public DebugMessageEventArgs( string strMsg )
        {
            mstrCaption = "DisplayPort AUX Control:  Error";
            mstrMsg = strMsg;
            mIcon = MessageBoxIcon.Error;
            mColor = Color.Black;
        }
        /// <summary>
        /// Caption and icon stay at the error defaults here; only the text and color come from the
        /// caller.
        /// </summary>
        public DebugMessageEventArgs( string strMsg, Color clr )
        {
            mstrCaption = "DisplayPort AUX Control:  Error";
            mstrMsg = strMsg;
            mIcon = MessageBoxIcon.Error;
            mColor = clr;
        }
        /// <summary>
        /// Color is not a parameter here and is always set to black.
        /// </summary>
        public DebugMessageEventArgs( string strCaption, string strMsg, MessageBoxIcon icon )
        {
            mstrCaption = strCaption;
            mstrMsg = strMsg;
            mIcon = icon;
            mColor = Color.Black;
        }

        #region accessors
        public string Caption
        {
            get { return mstrCaption; }
            set { mstrCaption = value; }
        }
        public string Message
        {
            get { return mstrMsg; }
            set { mstrMsg = value; }
        }
        public MessageBoxIcon Icon
        {
            get { return mIcon; }
            set { mIcon = value; }
        }
        public Color Color
        {
            get { return mColor; }
            set { mColor = value; }
        }
        #endregion
    }
}
