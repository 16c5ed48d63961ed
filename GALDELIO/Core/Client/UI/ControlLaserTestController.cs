namespace GALDELIO.Core.Client.UI
{
    /// <summary>
    /// Provides a controller for the laser test view.
    /// </summary>
    /// <feature group="Client" />
    internal class ControlLaserTestController : ControlClientController
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <feature group="Client" />
        public ControlLaserTestController()
            : base()
        {
        }
    }
}
