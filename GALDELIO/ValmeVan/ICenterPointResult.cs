/*
 * A point-and-angle result that also carries a point count.
 */
using System;

using JallaNex;

namespace ValmeVan
{
    public interface ICenterPointResult : IPointAngleResult
    {
        Int32 NumPoints { get; set; }
    }
}
