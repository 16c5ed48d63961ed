using System.Windows.Forms;



namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Possible users of tools (UNC normal or UNC service)
    /// </summary>
    internal enum UserType
    {
        /// <summary>
        /// Service user
        /// </summary>
        Service,

        /// <summary>
        /// Normal user
        /// </summary>
        Normal
    }
}

namespace GALDELIO.Core.ToolLibrary.Enumerations
{
    /// <summary>
    /// Provides a list of pritalio tool sets
    /// </summary>
    public enum PritalioToolSets
    {
        /// <summary>
        /// GALDELIO_ToolSet
        /// </summary>
        GALDELIO_ToolSet,

        /// <summary>
        /// GALDELIO_RFToolSet
        /// </summary>
        GALDELIO_RFToolSet
    };
}
