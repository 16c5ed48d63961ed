// Stand-in for the native laser and beam driver objects that 045 GALDELIOLaserBase and
// GALDELIOBeamBase hold by raw pointer. Nothing in the built code creates or calls them.
public struct LaserIO
{
}

public struct BeamIO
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
