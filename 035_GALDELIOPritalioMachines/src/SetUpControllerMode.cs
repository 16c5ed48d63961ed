namespace GALDELIO.Pritalio.Machines
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public enum SetUpControllerMode
    {
        Simple,
        Advanced,
        ForcedSimple,
        TeachMovements
    }
}
