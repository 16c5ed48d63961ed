namespace GALDELIO.Core.UI
{
    /// <summary>The commands of the logic, by the operation each starts.</summary>
    public static class LogicCommandStates
    {
        public enum Id
        {
            ID_CMD_SETTINGS = OperationID.Options,
            ID_CMD_UICUSTOMIZATION = OperationID.UICustomization
        }
    }
}
