namespace GALDELIO.Core.ToolLibrary
{


    /// <summary>
    /// Options for filtering instances.
    /// </summary>
    public enum FilterOption
    {
        /// <summary>
        /// The option is irrelevant.
        /// </summary>
        NotDefined,

        /// <summary>
        /// True.
        /// </summary>
        True,

        /// <summary>
        /// False.
        /// </summary>
        False,
        // Names that the product UI layer (034) uses.
        Enabled = True
    }
}
