using System.Runtime.InteropServices;


namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling
{
    [ComVisible(false)]
    public enum TransactionOperations
    {
        /// <summary>
        /// UNKNOWN takes zero, so a default-initialised operation reads as unknown.
        /// </summary>
        UNKNOWN,
        FromApplication,
        MappedTransaction,
        RotationChanged,
        PenStateChanged,
        ToolExchange,
        OpenClamp,
        PenUpDown,
        SPINDLE_ROTATION,
        SendData,
        TurnOff,
        TurnOn,
    }
}
