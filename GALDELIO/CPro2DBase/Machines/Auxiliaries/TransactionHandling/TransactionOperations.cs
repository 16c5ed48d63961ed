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
        // The pen's up/down and the spindle's speed transactions take the first commit's pen state and rotation
        // values (the transaction switch handles them as TurnOff and TurnOn), a tool exchange's clamp opening
        // the tool exchange's.
        OpenClamp = ToolExchange,
        PenUpDown = PenStateChanged,
        SPINDLE_ROTATION = RotationChanged,
        SendData = RotationChanged,
        TurnOff = PenStateChanged,
        TurnOn = RotationChanged,
    }
}
