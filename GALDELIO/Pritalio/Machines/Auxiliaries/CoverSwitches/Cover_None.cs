/*
 * Stands in for a cover switch on machines without one. Cover-state and pressure queries each
 * report ERROR, after setting the open flag to false and the pressure flag to true, while
 * cover-control and fast-stop switching succeed without doing anything.
 */
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.Client.IContracts.Enumerations;
using System.Runtime.InteropServices;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches
{
  [ComVisible(false)]
  public class Cover_None : Cover
  {
    /// <summary>
    /// Fixed at construction; it is the only state this class adds.
    /// </summary>
    private bool m_IsForVirtualMachine;

    public Cover_None(PritalioController thePritalio, bool isForVirtualMachine) : base(thePritalio)
    {
      m_IsForVirtualMachine = isForVirtualMachine;
    }

    #region public functions
    //! determine if cover is supported in mashine configuration (or virtal machine)
    public override bool IsRealCover { get { return m_IsForVirtualMachine; } }
    #endregion

    #region protected functions
    protected override Result executeGetCoverState(ref bool isCoverOpen)
    {
      isCoverOpen = false;
      return Result.ERROR;
    }

    //! enable or disable cover control depending on <B>isControlled</B>
    public override Result SwitchCoverControl(bool isControlled)
    {
      return Result.IsOK;
    }

    protected override Result executeSwitchFastStop(bool theFastStopActive)
    {
      return Result.IsOK;
    }

    protected override Result executeGetPressureState(ref bool isPressureOK)
    {
      isPressureOK = true;
      return Result.ERROR;
    }
    #endregion
}
}
