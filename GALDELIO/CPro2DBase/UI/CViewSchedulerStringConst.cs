namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Names of the machine message dialogs. A name's value is the name itself.</summary>
    public static class CViewSchedulerStringConst
    {
        public const string DIALOG_TEXT_OPERATION_IN_PROGRESS = "DIALOG_TEXT_OPERATION_IN_PROGRESS";
    }
}
