using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// Description of MessageScope.
    /// </summary>
    [ComVisible(false)]
    public enum MessageScope
    {
        /// <summary>
        /// Mixes visibility scopes (Visible, Selected, All) with message categories in one enum.
        /// </summary>
        Visible,
        Selected,
        All,
        Error,
        Warning,
        Info,
        Service,
        Task,

        // Names under which the message view (026) and the save-messages operation (025) read the same scopes.
        DEFAULT = Visible, SELECTED = Selected, ALL = All, ERRORS = Error, WARNINGS = Warning, NOTIFICATIONS = Info, USR_INPUT = Service,
        VisibleMessages = Visible, SelectedMessages = Selected, AllMessages = All, ErrorMessages = Error, WarningMessages = Warning,
        InfoMessages = Info, ServiceMessages = Service,
        Unittest = All
    }
}
