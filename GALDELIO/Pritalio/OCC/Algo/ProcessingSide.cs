/*
 * Which side is processed: top, bottom, or both as value 2.
 */
namespace GALDELIO.Pritalio.OCC.Algo
{
    public enum ProcessingSide
    {
       Top = 0,

       Bottom = 1,

       TopAndBottom = 2,
    }
}
