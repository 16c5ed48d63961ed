namespace GALDELIO.Core.Client.UI {
    /// <summary>
    /// Controller of the device test service page control.
    /// </summary>
    public class ControlDeviceTestController : ControlClientController {

        /// <summary>
        /// Constructor
        /// </summary>
        public ControlDeviceTestController () {
        }
    }
}
