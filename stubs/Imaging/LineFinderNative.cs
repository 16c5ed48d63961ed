// Stand-in for the native line finder behind 038 GALDELIOLineFinderOp and for the pure image
// operation of the imaging library's interface, which only holds the parameter set handed to it.
// The line finder smooths the grey image (box filter of the smoothing size), takes the Sobel
// gradient of the Sobel size and keeps as edge points the local gradient maxima that reach the
// low threshold and are connected to one reaching the high threshold. Each edge point votes,
// along its gradient, for a line in normal form (angle in degrees, angles near 180 taken as near
// 0, and distance from the image origin in pixels); the strongest line of the remaining points is
// fitted by least squares over the points near it, and kept when it has at least the minimum
// length in edge points, lies in the radius range and is at least the minimum radius difference
// away from a line already kept. Colour images are read through their first channel.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ValmeVan;

namespace GALDELIOPureIPIF
{
    public class DefaultProductPath
    {
    }

    public class DefaultMapPathImp
    {
        public DefaultMapPathImp(DefaultProductPath pProductPath, string strOpName)
        {
        }
    }

    public class GALDELIOPure_ImgOp<T> : IImageOp<T>
    {
        private JallaNex.LPKFIPParamSet<T> m_Params;

        public GALDELIOPure_ImgOp(DefaultMapPathImp pMapPath, string strDefPath, string strFileName)
        {
        }

        public JallaNex.LPKFIPParamSet<T> GetIPOpParams() { return m_Params; }
        public void SetIPOpParams(JallaNex.LPKFIPParamSet<T> @params) { m_Params = @params; }
        public void Execute(EvreBex.SyriZa pImgIn, EvreBex.SyriZa pImgOut, string strExecID) { }
        public JallaNex.IImgCalibration Calibration { get; set; }
        public void ResetCalibration() { }
        public void SetPanAndZoomRef(IIPPanAndZoom pPanAndZoomProvider) { }
        public ValueType GetSizeParams() { return null; }
        public void SetSizeParams(ValueType size) { }
        public bool ShowSizeParams { get; set; }
        public void ClearResults() { }
        public event IImageOpBase.NewResultsDelegate OnNewResults { add { } remove { } }
        public bool IsAnalysisOp { get { return false; } }
        public void StartGraphicTool() { }
        public void StopGraphicTool() { }
        public bool IsGraphicToolActive() { return false; }
    }

    public class LineRecord
    {
        public double fAngle, fRadius, fDistToImgCenter;
        public int nPoints;
    }

    public struct CLPKFLF
    {
        internal IntPtr hLines;
        internal bool bShowEdges, bGraphicTool;
    }

    public static unsafe class GALDELIOLineFinder
    {
        public static void Create(CLPKFLF** ppLF)
        {
            CLPKFLF* p = (CLPKFLF*)Marshal.AllocHGlobal(sizeof(CLPKFLF));
            *p = new CLPKFLF { hLines = GCHandle.ToIntPtr(GCHandle.Alloc(new List<LineRecord>())) };
            *ppLF = p;
        }

        public static void Destroy(ref CLPKFLF* pLF)
        {
            GCHandle.FromIntPtr(pLF->hLines).Free();
            Marshal.FreeHGlobal((IntPtr)pLF);
            pLF = null;
        }

        public static List<LineRecord> Lines(CLPKFLF* pLF) { return (List<LineRecord>)GCHandle.FromIntPtr(pLF->hLines).Target; }
        public static void ClearResults(CLPKFLF* pLF) { Lines(pLF).Clear(); }
        public static void ShowEdgePointsOverlay(CLPKFLF* pLF, bool bShow) { pLF->bShowEdges = bShow; }
        public static void StartGraphicTool(CLPKFLF* pLF) { if (pLF != null) pLF->bGraphicTool = true; }
        public static void StopGraphicTool(CLPKFLF* pLF) { if (pLF != null) pLF->bGraphicTool = false; }
        public static bool IsGraphicToolActive(CLPKFLF* pLF) { return pLF != null && pLF->bGraphicTool; }

        /// <summary>Finds the lines of the image; they come back strongest first and stay as the results.</summary>
        public static List<LineRecord> Execute(CLPKFLF* pLF, byte* pImg, int w, int h, int nBytesPerPixel, ref LPKFLFParams prm)
        {
            List<LineRecord> lines = Lines(pLF);
            lines.Clear();
            double[] img = new double[w * h];
            for (int i = 0; i < w * h; i++)
                img[i] = pImg[i * nBytesPerPixel];
            int nBox = Math.Max(1, prm.edParams.nSmoothFilterSize);
            double[] box = new double[nBox];
            for (int i = 0; i < nBox; i++) box[i] = 1.0 / nBox;
            img = Convolve(Convolve(img, w, h, box, true), w, h, box, false);
            // Sobel of size n: binomial smoothing of n taps across, binomial of n-2 taps convolved with (-1, 0, 1) along.
            int n = Math.Max(3, prm.edParams.nSobelFilterSize | 1);
            double[] smooth = Binomial(n), deriv = new double[n], b = Binomial(n - 2);
            for (int i = 0; i < n - 2; i++) { deriv[i] -= b[i]; deriv[i + 2] += b[i]; }
            double[] gx = Convolve(Convolve(img, w, h, deriv, true), w, h, smooth, false);
            double[] gy = Convolve(Convolve(img, w, h, deriv, false), w, h, smooth, true);
            double[] mag = new double[w * h];
            for (int i = 0; i < w * h; i++) mag[i] = Math.Sqrt(gx[i] * gx[i] + gy[i] * gy[i]);

            // Local maxima along the gradient (first of two equal pixels), linked from the strong ones.
            bool[] weak = new bool[w * h];
            Stack<int> strong = new Stack<int>();
            for (int y = 1; y < h - 1; y++)
                for (int x = 1; x < w - 1; x++)
                {
                    int i = y * w + x;
                    if (mag[i] < prm.edParams.fLowThr) continue;
                    int dx = (int)Math.Round(gx[i] / mag[i]), dy = (int)Math.Round(gy[i] / mag[i]);
                    if (mag[i] < mag[i - dy * w - dx] || mag[i] <= mag[i + dy * w + dx]) continue;
                    weak[i] = true;
                    if (mag[i] >= prm.edParams.fHiThr) strong.Push(i);
                }
            bool[] edge = new bool[w * h];
            List<int> pts = new List<int>();
            while (strong.Count > 0)
            {
                int i = strong.Pop();
                if (edge[i]) continue;
                edge[i] = true;
                pts.Add(i);
                for (int dy = -1; dy <= 1; dy++)
                    for (int dx = -1; dx <= 1; dx++)
                        if (weak[i + dy * w + dx] && !edge[i + dy * w + dx]) strong.Push(i + dy * w + dx);
            }

            int m = pts.Count;
            double[] pa = new double[m], pr = new double[m];
            for (int k = 0; k < m; k++)
            {
                int i = pts[k];
                double a = Math.Atan2(gy[i], gx[i]) * 180.0 / Math.PI;
                a = ((a % 180.0) + 180.0) % 180.0;
                if (a >= 179.5) a -= 180.0;
                pa[k] = a;
                pr[k] = (i % w) * Math.Cos(a * Math.PI / 180.0) + (i / w) * Math.Sin(a * Math.PI / 180.0);
            }
            double fRadIncr = Math.Max(1.0, prm.fRadIncr), fBand = Math.Max(2.0, fRadIncr);
            bool[] used = new bool[m];
            while (lines.Count < prm.nMaxLineCount)
            {
                Dictionary<long, int> acc = new Dictionary<long, int>();
                long best = 0;
                int nBest = 0;
                for (int k = 0; k < m; k++)
                {
                    if (used[k]) continue;
                    long key = (long)Math.Round(pa[k]) * 1000000 + (long)Math.Round(pr[k] / fRadIncr) + 500000;
                    int c;
                    acc.TryGetValue(key, out c);
                    acc[key] = ++c;
                    if (c > nBest) { nBest = c; best = key; }
                }
                if (nBest == 0 || nBest < prm.fMinLineLength / 2)
                    break;
                double ca = best / 1000000, cr = (best % 1000000 - 500000) * fRadIncr;
                double sx = 0, sy = 0, sxx = 0, syy = 0, sxy = 0;
                int nIn = 0;
                for (int k = 0; k < m; k++)
                {
                    double da = Math.Abs(pa[k] - ca), r = pr[k];
                    if (da > 90) { da = 180 - da; r = -r; }
                    if (used[k] || da > 2.0 || Math.Abs(r - cr) > fBand) continue;
                    used[k] = true;
                    double x = pts[k] % w, y = pts[k] / w;
                    sx += x; sy += y; sxx += x * x; syy += y * y; sxy += x * y; nIn++;
                }
                if (nIn < prm.fMinLineLength)
                    continue;
                // Total least squares: the normal is the direction of least spread about the centroid.
                double mx = sx / nIn, my = sy / nIn, cxx = sxx / nIn - mx * mx, cyy = syy / nIn - my * my, cxy = sxy / nIn - mx * my;
                double fDir = 0.5 * Math.Atan2(2 * cxy, cxx - cyy);
                double nx = -Math.Sin(fDir), ny = Math.Cos(fDir);
                if (ny < 0 || (ny == 0 && nx < 0)) { nx = -nx; ny = -ny; }
                double fAngle = Math.Atan2(ny, nx) * 180.0 / Math.PI, fRadius = nx * mx + ny * my;
                if (fAngle > 179.5) { fAngle -= 180.0; fRadius = -fRadius; }
                if (fRadius < prm.fRadMin || fRadius > prm.fRadMax)
                    continue;
                double fMinRadDiff = prm.fMinRadDiff;
                if (lines.Exists(l => Math.Abs(l.fAngle - fAngle) <= 2.0 && Math.Abs(l.fRadius - fRadius) < fMinRadDiff))
                    continue;
                lines.Add(new LineRecord { fAngle = fAngle, fRadius = fRadius, nPoints = nIn,
                    fDistToImgCenter = Math.Abs(nx * (w - 1) / 2.0 + ny * (h - 1) / 2.0 - fRadius) });
            }
            return lines;
        }

        private static double[] Binomial(int n)
        {
            double[] k = new double[Math.Max(1, n)];
            k[0] = 1;
            for (int i = 1; i < k.Length; i++)
                for (int j = i; j > 0; j--) k[j] += k[j - 1];
            return k;
        }

        // Correlates every row (or column) with the kernel; the image border is repeated.
        private static double[] Convolve(double[] src, int w, int h, double[] k, bool bRows)
        {
            double[] dst = new double[w * h];
            int half = k.Length / 2;
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    double s = 0;
                    for (int t = 0; t < k.Length; t++)
                    {
                        int xx = bRows ? Math.Min(w - 1, Math.Max(0, x + t - half)) : x;
                        int yy = bRows ? y : Math.Min(h - 1, Math.Max(0, y + t - half));
                        s += k[t] * src[yy * w + xx];
                    }
                    dst[y * w + x] = s;
                }
            return dst;
        }
    }
}
