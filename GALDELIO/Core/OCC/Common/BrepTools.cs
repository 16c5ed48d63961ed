/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace GALDELIO.Core.OCC.Common
{
    public class BrepTools
    {
        public BrepTools()
        {
        }
    }
}
