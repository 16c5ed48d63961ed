/*
 * Holds the static resource base name that LocDisplayNameAttribute passes to ResourceManager.
 */
namespace GALDELIO.Core.ToolLibrary
{
    internal class MyResource
    {
        public static string resource;
    }
}
