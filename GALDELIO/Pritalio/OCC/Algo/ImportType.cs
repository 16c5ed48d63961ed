/*
 * Import file formats; IGES takes the implicit value 1 after STEP's 0.
 */
namespace GALDELIO.Pritalio.OCC.Algo
{
    public enum ImportType
    {
        STEP = 0,

        IGES
    }
}
