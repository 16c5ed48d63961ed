/*
 * Names the four corners a step-and-repeat layout can be anchored at, plus Unknown.
 */
namespace GALDELIO.Pritalio.OCC.Algo
{
    public enum StepAndRepeatLocation
    {

        TopLeft = 0,

        TopRight = 1,

        BottomLeft = 2,

        BottomRight = 3,

        Unknown = 4

    }
}
