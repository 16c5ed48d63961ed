/*
 * Supplies the laser-specific parts of the tool library: a ControllerFormProtoLaser bound to the
 * given data handler and a LaserValidator.
 */
namespace GALDELIO.Core.ToolLibrary
{
    class ProtoLaserFactory : ToolLibraryFactory
    {
        /// <summary>
        /// Not assigned here; CreateToolValidator returns a new LaserValidator on each call instead
        /// of this field.
        /// </summary>
        public LaserValidator m_LaserValidator;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ProtoLaserFactory()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override ControllerFormMain CreateControllerFormMain(ToolDataHandler theToolDataHandler)
        {
            return new ControllerFormProtoLaser(theToolDataHandler);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override ToolValidator CreateToolValidator()
        {
            return new LaserValidator();
        }
    }
}
