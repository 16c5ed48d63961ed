// Stand-in for the native laser driver object that 045 GALDELIOLaserBase holds by raw pointer
// (the beam driver is in BeamIONative.cs). Nothing in the built code creates or calls it.
public struct LaserIO
{
}

unsafe partial class Module1
{
    // The native driver library's diagnostics dump after the laser manager's DeInit (its report of
    // native objects still held); the stand-ins above hold no native state to report.
    public static void DumpDiagnostics()
    {
    }
}
