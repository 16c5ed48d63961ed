using System;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Describes the parameters of a tool instance.
    /// </summary>
    [Flags]
    public enum ToolInstanceParams
    {
        /// <summary>
        /// No parameters.
        /// </summary>
        None = 0x0000,
        /// <summary>
        /// LifeCycle.
        /// </summary>
        LifeCycle = 0x0001,
        /// <summary>
        /// UseOffsetOnRamp.
        /// </summary>
        OffsetOnRamp = 0x0002,
        /// <summary>
        /// Description.
        /// </summary>
        Description = 0x0004,
        /// <summary>
        /// MachineID. Useful to find instances created by regular algorithms,
        /// instead of the user manually entering them.
        /// </summary>
        MachineID = 0x0008,
        // An instance the model does not hold (any more) is added to it.
        Insert = 0x0010
    }
}
