/*
 * A point result that also exposes the found circle, as a method and as a property.
 */
using JallaNex;

namespace ValmeVan
{
    public interface ICircleFinderResult : IPointResult
    {
        IPCircle GetCircle();
        IPCircle Circle { get; set; }
    }
}
