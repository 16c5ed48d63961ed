/*
 * Lists the filling strategies; FS_Undefined is the last value, three, not zero.
 */
namespace GALDELIO.Pritalio.OCC.Algo
{
    public enum FillingStrategyEnum
    {
        FS_CartesianGrid = 0,

        FS_HexagonGrid = 1,

        FS_Concentric = 2,

        FS_Undefined = 3,
    }
}
