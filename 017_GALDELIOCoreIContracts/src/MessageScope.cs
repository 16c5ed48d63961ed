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
        Task        
    }
}
