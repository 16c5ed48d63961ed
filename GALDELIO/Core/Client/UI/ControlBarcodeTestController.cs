/*
 * Internal subclass that adds no members; constructing it only runs the base constructor's
 * container setup and control registration.
 */
using GALDELIO.Core.Client.IContracts;

namespace GALDELIO.Core.Client.UI
{
    internal class ControlBarcodeTestController : ControlClientController
    {
        #region Constructors

        public ControlBarcodeTestController() : base()
        {
            // Do nothing
        }

        #endregion Constructors
    }
}
