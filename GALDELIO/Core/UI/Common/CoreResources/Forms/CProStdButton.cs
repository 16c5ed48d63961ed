using System;

namespace GALDELIO.Core.UI.Common.CoreResources.Forms
{
    /// <summary>Standard buttons of the kit's dialogs; names of one button in several spellings share its value.</summary>
    [Flags]
    public enum CProStdButton
    {
        None = 0,
        OK = 1, Ok = OK, OkButton = OK,
        Cancel = 2, CANCEL = Cancel, CancelButton = Cancel,
        Yes = 4, YES = Yes,
        No = 8, NO = No,
        Abort = 16, ABORT = Abort,
        Retry = 32, RETRY = Retry,
        Ignore = 64, IGNORE = Ignore,
        Continue = 128,
        Next = 256,
        OkAbort = OK | Abort,
        YesNoCancel = Yes | No | Cancel, YESNOCANCEL = YesNoCancel
    }
}
