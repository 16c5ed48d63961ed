using GALDELIO.CPro2DBase.Machines.Controller;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Scanner
{
    /// <summary>
    /// The laser scanner (mirror deflection) of a machine.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class Scanner
    {
        protected Machine2D m_Machine;

        protected Scanner(Machine2D theMachine)
        {
            m_Machine = theMachine;
        }
    }
}
