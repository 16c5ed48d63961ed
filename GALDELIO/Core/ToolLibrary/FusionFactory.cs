/*
 * Supplies the Fusion variant of the tool library: a ControllerFormFusion controller form bound to
 * the given data handler, and a laser validator.
 */
namespace GALDELIO.Core.ToolLibrary
{
    class FusionFactory : ToolLibraryFactory
    {
        public LaserValidator m_LaserValidator = null;

        public override ControllerFormMain CreateControllerFormMain(ToolDataHandler theToolDataHandler)
        {
            return new ControllerFormFusion(theToolDataHandler);
        }

        public override ToolValidator CreateToolValidator()
        {
            // Each call returns a new LaserValidator.
            return new LaserValidator();
        }
    }
}
