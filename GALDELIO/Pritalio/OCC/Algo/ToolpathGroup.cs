/*
 * Lists toolpath groups with explicit values that are not in declaration order; Insulation is zero
 * and there are gaps at 6 and 9.
 */
namespace GALDELIO.Pritalio.OCC.Algo
{
    public enum ToolpathGroup
    {

        ContourRouting = 1,

        Insulation = 0,

        Drills = 2,

        Fiducials = 3,

        MarkingDrills = 4,

        UserConversion = 5,

        Dispense = 7,

        Pockets = 8,

        Unknown = 10

    }
}
