// Stands in for the message codes the kernel's toolpath conversion algorithm reports for objects
// it could not convert.
namespace GALDELIO.CPro2DBase.OCC.Algo
{
    public static class ConversionError
    {
        public enum ErrorCode
        {
            DRILL_TOOL_NOT_FOUND = 1,
            DRILL_MINOR_OBJECT,
            DRILL_LARGE_OBJECT,
            NON_CIRCLE_NO_TOOL,
            WRONG_CIRCLE,
            MACHINE_PART
        }
    }
}
