/*
 * Processing task codes: 0 to 4 for phase or selection scope, 100 and 101 for wizard runs, and
 * 1000 onward for other tasks.
 */
namespace GALDELIO.Pritalio.UI
{
  public enum ProcessTask
  {
    AllPhases,
    SelectedElements,
    SinglePhase,
    FollowingPhases,
    SelectedToolpaths,
    WizardAll = 100,
    WizardSingle,
    None = 1000,
    WITH_MF_AUTOSPLIT,
    /// <summary>
    /// Process is an alias with value 1; the explicit 1003 after it leaves 1002 unused.
    /// </summary>
    Process = SelectedElements,
    ProcessToFile = 1003,
    GenerateToolpathes,
    GenerateToolpathesToFile,
    ProcessToMachine,
    ProcessToMachineAndAllowAbort,
    ProcessSelectedPhases,
    ProcessDispensing,
    ImmediateDrillToToolpathForThreeDimensionalMixingAndMeasurementDevice,
    ProcessFirstElement,
    Milling,
    Optimize,
    Drilling,
    Spooling,
    Align,
    Measure,
    DispensingProcessing,
    MillingProcessing,
    // The tasks that processing the following phases starts on the all-phases (1001) and the
    // selected-elements (1002) entries.
    SurfaceMeasurement = AllPhases,
    /// <summary>
    /// SurfaceScan also equals 1, so a comparison cannot tell it from SelectedElements or Process.
    /// </summary>
    SurfaceScan = SelectedElements,
  }
}
