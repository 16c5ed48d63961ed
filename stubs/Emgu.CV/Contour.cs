// Stand-in for Emgu CV (OpenCV wrapper): the storage that contour searches use, and a contour: the
// ordered border points of one connected region of set pixels, chained to the next one found.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Emgu.CV
{
    public class MemStorage : Emgu.Util.DisposableObject
    {
    }

    public class Contour<T>
    {
        private readonly List<T> m_Points;

        internal Contour(List<T> thePoints) { m_Points = thePoints; }

        /// <summary>The next contour of the same level, null after the last.</summary>
        public Contour<T> HNext { get; internal set; }

        public Rectangle BoundingRectangle
        {
            get
            {
                var lPoints = m_Points.Cast<Point>().ToList();
                int lLeft = lPoints.Min(p => p.X), lTop = lPoints.Min(p => p.Y);
                return new Rectangle(lLeft, lTop, lPoints.Max(p => p.X) - lLeft + 1, lPoints.Max(p => p.Y) - lTop + 1);
            }
        }

        public T[] ToArray() { return m_Points.ToArray(); }
    }
}
