using System.ComponentModel;

namespace GALDELIO.Core.Client.UI
{
    /// <summary>
    /// The container that holds the view controls this controller works with.
    /// </summary>
    public partial class ControlClientController
    {
        protected IContainer Container { get; private set; }

        private static IContainer GetContainer()
        {
            return new Container();
        }

        /// <summary>
        /// Registers the view controls with the container; a derived controller adds its own.
        /// </summary>
        protected virtual void RegisterViewControls()
        {
        }
    }
}
