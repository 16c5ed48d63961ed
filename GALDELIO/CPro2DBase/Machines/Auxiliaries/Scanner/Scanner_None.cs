using GALDELIO.CPro2DBase.Machines.Controller;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Scanner
{
    /// <summary>
    /// The scanner of a machine without laser scanner.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Scanner_None : Scanner
    {
        public Scanner_None(Machine2D theMachine)
            : base(theMachine)
        {
        }
    }
}
