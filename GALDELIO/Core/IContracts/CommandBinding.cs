using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// How a menu or tool bar item is bound to what it runs.
    /// </summary>
    [ComVisible(false)]
    public enum CommandBinding
    {
        None,
        Command,
        Document,
        OperationMode,
        ParameterTyped,
        ICaption,
        DropDown,
        RecentFiles,
        KeepOriginal,
        Off = None
    }
}
