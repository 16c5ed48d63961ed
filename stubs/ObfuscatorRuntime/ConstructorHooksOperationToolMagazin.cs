// Stand-in for the obfuscator's runtime: the hook that it put into the 034 tool magazine operation
// (called when its magazine and laser tool forms are loaded; the body is not in the tree). It does nothing.
namespace GALDELIO.Pritalio.UI
{
    public partial class OperationToolMagazin
    {
        private static void JgDRlYZMZc7uIg6OwfrR(object theInstance) { }
    }
}
