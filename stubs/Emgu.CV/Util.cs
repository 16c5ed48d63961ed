// Stand-in for Emgu CV (OpenCV wrapper): its two helper namespaces, which the camera panel names: the
// base of the objects that are released after use, and the eight neighbour steps that region searches walk.
namespace Emgu.Util
{
    public abstract class DisposableObject : System.IDisposable
    {
        public void Dispose() { }
    }
}

namespace Emgu.CV.Util
{
    public static class Neighbours
    {
        /// <summary>Steps to the 8 neighbours of a pixel, clockwise from the right one (y grows downwards).</summary>
        public static readonly int[] Dx = { 1, 1, 0, -1, -1, -1, 0, 1 }, Dy = { 0, 1, 1, 1, 0, -1, -1, -1 };
    }
}
