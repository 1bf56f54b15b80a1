using System.Drawing;
using System.Windows.Forms;
using Beltara.DisplayPort.USB;

namespace Beltara.DisplayPort.AUX
{
    /// <summary>
    /// Ready is implicitly 1. Because NoDevices is -1, an unset ConnectionStatus field defaults to
    /// Offline (0), not NoDevices.
    /// </summary>
    public enum ConnectionStatus
    {
        /// <summary>
        /// No AUX controller devices have been found.
        /// </summary>
        NoDevices = -1,
        /// <summary>
        /// At least one AUX controller device has been found,
        /// but the form has not yet tried to initialize and
        /// fully communicate with and setup that AUX device.
        /// </summary>
        Offline = 0,
        /// <summary>
        /// The form has been able to initialize and communicate with an AUX controller device.
        /// </summary>
        Ready,
    }
    /// <summary>
    /// Represents the type of testing being done.
    /// </summary>
    public enum TestMode
    {
        /// <summary>
        /// Failed to detect whether we're SinkTesting or SourceTesting.
        /// </summary>
        Unknown = -1,
        /// <summary>
        /// We're acting as a display device and testing a source device under test.
        /// </summary>
        SinkTesting,
        /// <summary>
        /// We're acting as the source device and testing a display device under test.
        /// </summary>
        SourceTesting,
    }



    /// <summary>
    /// Gives a child control a settable reference to the FormDPAuxController it belongs to, and a
    /// method returning a Size.
    /// </summary>
    public interface IAUXChildCtrl
    {

        FormDPAuxController MainForm { get; set; }
        System.Drawing.Size UpdateSize();

    }


}
