/*
 * Two enums: the board side to process (top, bottom or both), and the corner where a
 * step-and-repeat layout sits, or Unknown.
 */
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Localization;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    public enum ProcessingSide
    {
        Top,
        Bottom,
        TopAndBottom
    }

    public enum StepAndRepeatLocation
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Unknown
    }
}
