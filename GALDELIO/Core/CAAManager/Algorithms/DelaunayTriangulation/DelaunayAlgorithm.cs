using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.CAAManager.Algorithms.DelaunayTriangulation
{
    /// <summary>
    /// Correction over a Delaunay triangulation of measured points (e.g. fiducials or a topography):
    /// inside a triangle the corrections of its three corners are interpolated linearly
    /// (barycentric weights); outside the triangulated area nothing is corrected.
    /// </summary>
    [ComVisible(false)]
    public class DelaunayAlgorithm : InterpolationAlgorithm
    {
        private List<ICAADataPoint> myInputData = new List<ICAADataPoint>();
        private List<int[]> myTriangles = new List<int[]>();

        /// <summary>The measured points the triangulation is made of.</summary>
        public List<ICAADataPoint> InputData
        {
            get { return myInputData; }
        }

        /// <summary>Takes copies of the measured points and triangulates them.</summary>
        public IEnumerable<ICAADataPoint> InputDataEnumerable
        {
            get { return myInputData; }
            set
            {
                myInputData = value == null ? new List<ICAADataPoint>() : value.Select(aPoint => aPoint.DeepCopy()).ToList();
                triangulate();
            }
        }

        // Bowyer-Watson: each point replaces the triangles whose circumcircle holds it by triangles
        // from the hole's border to the point. Triangles are kept counter-clockwise.
        private void triangulate()
        {
            int n = myInputData.Count;
            myTriangles = new List<int[]>();
            if (n < 3)
                return;
            List<double> xs = myInputData.Select(aPoint => aPoint.X_mm).ToList();
            List<double> ys = myInputData.Select(aPoint => aPoint.Y_mm).ToList();
            double aSize = 10 * Math.Max(1.0, Math.Max(xs.Max() - xs.Min(), ys.Max() - ys.Min()));
            double aMidX = (xs.Max() + xs.Min()) / 2, aMidY = (ys.Max() + ys.Min()) / 2;
            xs.AddRange(new[] { aMidX - 20 * aSize, aMidX + 20 * aSize, aMidX });
            ys.AddRange(new[] { aMidY - aSize, aMidY - aSize, aMidY + 20 * aSize });
            List<int[]> aTriangles = new List<int[]> { new[] { n, n + 1, n + 2 } };
            for (int p = 0; p < n; p++)
            {
                List<int[]> aBad = aTriangles.Where(t => isInCircumcircle(xs, ys, t, xs[p], ys[p])).ToList();
                List<int[]> aBorder = new List<int[]>();
                foreach (int[] t in aBad)
                    for (int e = 0; e < 3; e++)
                    {
                        int a = t[e], b = t[(e + 1) % 3];
                        int aShared = aBorder.FindIndex(anEdge => anEdge[0] == b && anEdge[1] == a);
                        if (aShared >= 0)
                            aBorder.RemoveAt(aShared);
                        else
                            aBorder.Add(new[] { a, b });
                    }
                aTriangles.RemoveAll(t => aBad.Contains(t));
                aTriangles.AddRange(aBorder.Select(anEdge => new[] { anEdge[0], anEdge[1], p }));
            }
            myTriangles = aTriangles.Where(t => t.All(k => k < n)).ToList();
        }

        private static bool isInCircumcircle(List<double> xs, List<double> ys, int[] t, double x, double y)
        {
            double adx = xs[t[0]] - x, ady = ys[t[0]] - y;
            double bdx = xs[t[1]] - x, bdy = ys[t[1]] - y;
            double cdx = xs[t[2]] - x, cdy = ys[t[2]] - y;
            return (adx * adx + ady * ady) * (bdx * cdy - cdx * bdy)
                 - (bdx * bdx + bdy * bdy) * (adx * cdy - cdx * ady)
                 + (cdx * cdx + cdy * cdy) * (adx * bdy - bdx * ady) > 0;
        }

        protected override bool interpolate(double theX_mm, double theY_mm, out double theDeltaX_mm, out double theDeltaY_mm)
        {
            const double Tolerance = 1e-9;
            foreach (int[] t in myTriangles)
            {
                ICAADataPoint a = myInputData[t[0]], b = myInputData[t[1]], c = myInputData[t[2]];
                double aDet = (b.Y_mm - c.Y_mm) * (a.X_mm - c.X_mm) + (c.X_mm - b.X_mm) * (a.Y_mm - c.Y_mm);
                double wa = ((b.Y_mm - c.Y_mm) * (theX_mm - c.X_mm) + (c.X_mm - b.X_mm) * (theY_mm - c.Y_mm)) / aDet;
                double wb = ((c.Y_mm - a.Y_mm) * (theX_mm - c.X_mm) + (a.X_mm - c.X_mm) * (theY_mm - c.Y_mm)) / aDet;
                double wc = 1 - wa - wb;
                if (!(wa >= -Tolerance && wb >= -Tolerance && wc >= -Tolerance))
                    continue;
                theDeltaX_mm = wa * (a.XNew_mm - a.X_mm) + wb * (b.XNew_mm - b.X_mm) + wc * (c.XNew_mm - c.X_mm);
                theDeltaY_mm = wa * (a.YNew_mm - a.Y_mm) + wb * (b.YNew_mm - b.Y_mm) + wc * (c.YNew_mm - c.Y_mm);
                return true;
            }
            theDeltaX_mm = theDeltaY_mm = 0;
            return false;
        }
    }
}
