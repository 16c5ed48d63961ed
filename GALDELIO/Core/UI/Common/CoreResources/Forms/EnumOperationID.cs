namespace GALDELIO.Core.UI.Common.CoreResources.Forms
{
    /// <summary>Identifiers of the operations that open kit forms.</summary>
    public enum EnumOperationID
    {
        BPWizard,
        Protocol,
        Log,
        MeasureDispenserOffset = (int)GALDELIO.CPro2DBase.UI.OperationID2DBase.MeasureDispenserOffset
    }
}
