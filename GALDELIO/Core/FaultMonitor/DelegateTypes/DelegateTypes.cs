using System.Windows.Forms;

namespace GALDELIO.Core.FaultMonitor.DelegateTypes
{
    /// <summary>
    /// Delegates by which the fault monitor view hands work to its own thread.
    /// </summary>
    public static class View
    {
        public delegate void DelegateFaultAdded(DataGridViewRow theRow);
    }
}
