// Stand-in for the obfuscator's runtime: the hook that it put into the 034 logic controller's
// parameter registration (its body is not in the tree). It does nothing.
namespace GALDELIO.Pritalio.UI
{
    public sealed partial class UILogicController
    {
        private static void XCFlIRONFwILH9JqHXiT(object theInstance) { }
    }
}
