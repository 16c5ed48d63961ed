using System.ComponentModel;

namespace GALDELIO.Core.FaultMonitor
{
    public partial class FaultMonitorView
    {
        /// <summary>
        /// The view placed by the designer belongs to the container of its panel.
        /// </summary>
        public FaultMonitorView(IContainer theContainer)
            : this()
        {
            theContainer.Add(this);
        }
    }
}
