using System.ComponentModel;

using GALDELIO.Core.Utility.Localization;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Enum for all available filling strategies
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum FillingStrategyEnum
    {
        /// <summary>
        /// Undefined
        /// </summary>
        [Description("IT_UNDEFINED")]
        FS_Undefined = 3,
        /// <summary>
        /// Concentric
        /// </summary>
        [Description("IT_CONCENTRIC")]
        FS_Concentric = 2,
        /// <summary>
        /// Hexagonal grid
        /// </summary>
        [Description("IT_GRID_HEXAGONAL")]
        FS_HexagonGrid = 1,
        /// <summary>
        /// Cartesian grid
        /// </summary>
        [Description("IT_GRID_CARTESIAN")]
        FS_CartesianGrid = 0
    }
}
