using System;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>
    /// Options that change how the machine is handled during a program run.
    /// </summary>
    [Flags]
    public enum PritalioOptions : ulong
    {
        None = 0,
        CarrierClampBack = 1
    }

    /// <summary>
    /// Values that hold for the whole program run; no option is set unless the program sets one.
    /// </summary>
    public static class GlobalData
    {
        public static PritalioOptions PritalioOptions { get; set; }
    }
}
