/*
 * Declares a device test controller that adds no members to ControlClientController, so its
 * behavior comes entirely from the base class.
 */
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts;

namespace GALDELIO.Core.Client.UI
{
    /// <summary>
    /// Summary description for ControlDeviceTestController.
    /// </summary>
    public class ControlDeviceTestController : ControlClientController
    {
        public ControlDeviceTestController()
            : base()
        { }
    }
}
