namespace GALDELIO.Core.Client.UI
{
    /// <summary>
    /// Provides a form to display a status log.
    /// </summary>
    /// <feature group="Client" />
    public class ControlStatusLogController : ControlClientController
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <feature group="Client" />
        public ControlStatusLogController()
            : base()
        {

        }

    }
}
