namespace GALDELIO.Pritalio.Machines
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public enum SetUpControllerMode
    {
        Simple,
        Advanced,
        ForcedSimple,
        // Name under which the first-start teaching (034) runs the dialog without the advanced toggle.
        Automatically = ForcedSimple,

        TeachMovements
    }
}
