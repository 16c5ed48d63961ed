/*
 * Declares an internal controller that inherits everything from ControlClientController, adding
 * only an empty constructor.
 */
using GALDELIO.Core.Client.UI;

namespace GALDELIO.Core.Client.UI
{
    internal class ControlBarcodeTestController :
        ControlClientController
    {
        /// <summary>
        /// The empty body leaves all setup to the base constructor.
        /// </summary>
        public ControlBarcodeTestController() { }
    }
}
