/*
 * Internal enum of four kinds, Camera at 0 through CircleFinder at 3, in declaration order.
 */
namespace GALDELIO.Pritalio.Machines.Auxiliaries.Camera
{
    internal enum ParameterSetTypes
    {
        Camera,
        Fiducials,
        LineFinder,
        CircleFinder
    }
}
