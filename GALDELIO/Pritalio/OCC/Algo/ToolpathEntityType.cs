/*
 * Kinds of toolpath entity, with Undefined as the zero default.
 */
namespace GALDELIO.Pritalio.OCC.Algo
{
    public enum ToolpathEntityType
    {

        Undefined = 0,

        Toolpath = 1,

        Curve = 2,

        Element = 3
    }
}
