/*
 * Derives from ControlClientController with an empty constructor, adding no behavior.
 */
namespace GALDELIO.Core.Client.UI
{
    class ControlPLCTestController : ControlClientController
    {
        public ControlPLCTestController()
        {
        }
    }
}
