// Stand-in for Emgu CV (OpenCV wrapper): an 8-bit image of one (Gray) or three (Bgr) channels held in
// managed memory, with the filters the camera code runs on it (colour conversion, pyramid smoothing,
// median, Canny edges, dilation), drawing, the masked average and the search for region borders.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;

namespace Emgu.CV
{
    public interface IImage
    {
        Bitmap Bitmap { get; }
        Size Size { get; }
    }

    public class Image<TColor, TDepth> : IImage where TColor : struct, IColor where TDepth : new()
    {
        private readonly byte[,,] m_Data;

        public Image(int theWidth, int theHeight)
        {
            m_Data = new byte[theHeight, theWidth, new TColor().Dimension];
        }

        public Image(int theWidth, int theHeight, TColor theValue) : this(theWidth, theHeight)
        {
            SetValue(theValue);
        }

        public Image(Size theSize) : this(theSize.Width, theSize.Height) { }

        public Image(Bitmap theBitmap) : this(theBitmap.Width, theBitmap.Height)
        {
            using (var lRgb = new Bitmap(theBitmap.Width, theBitmap.Height, PixelFormat.Format24bppRgb))
            {
                using (var g = Graphics.FromImage(lRgb)) g.DrawImage(theBitmap, 0, 0, theBitmap.Width, theBitmap.Height);
                var lBits = lRgb.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                var lRow = new byte[lBits.Stride];
                for (int y = 0; y < Height; y++)
                {
                    System.Runtime.InteropServices.Marshal.Copy(lBits.Scan0 + y * lBits.Stride, lRow, 0, lBits.Stride);
                    for (int x = 0; x < Width; x++)
                        SetBgr(y, x, lRow[3 * x], lRow[3 * x + 1], lRow[3 * x + 2]);
                }
                lRgb.UnlockBits(lBits);
            }
        }

        public int Width => m_Data.GetLength(1);
        public int Height => m_Data.GetLength(0);
        public int Cols => Width;
        public int Rows => Height;
        public Size Size => new Size(Width, Height);
        private int Channels => m_Data.GetLength(2);

        /// <summary>The pixels as [row, column, channel]; the code reads them as bytes.</summary>
        public TDepth[,,] Data => (TDepth[,,])(object)m_Data;

        public Bitmap Bitmap
        {
            get
            {
                var lBitmap = new Bitmap(Width, Height, PixelFormat.Format24bppRgb);
                for (int y = 0; y < Height; y++)
                    for (int x = 0; x < Width; x++)
                        lBitmap.SetPixel(x, y, Channels == 1
                            ? Color.FromArgb(m_Data[y, x, 0], m_Data[y, x, 0], m_Data[y, x, 0])
                            : Color.FromArgb(m_Data[y, x, 2], m_Data[y, x, 1], m_Data[y, x, 0]));
                return lBitmap;
            }
        }

        public Image<TColor, TDepth> Copy()
        {
            var lCopy = new Image<TColor, TDepth>(Width, Height);
            Array.Copy(m_Data, lCopy.m_Data, m_Data.Length);
            return lCopy;
        }

        public Image<TOtherColor, TOtherDepth> Convert<TOtherColor, TOtherDepth>() where TOtherColor : struct, IColor where TOtherDepth : new()
        {
            var lResult = new Image<TOtherColor, TOtherDepth>(Width, Height);
            for (int y = 0; y < Height; y++)
                for (int x = 0; x < Width; x++)
                {
                    if (Channels == 1) lResult.SetBgr(y, x, m_Data[y, x, 0], m_Data[y, x, 0], m_Data[y, x, 0]);
                    else lResult.SetBgr(y, x, m_Data[y, x, 0], m_Data[y, x, 1], m_Data[y, x, 2]);
                }
            return lResult;
        }

        /// <summary>Gaussian 5x5 smoothing, then every second row and column.</summary>
        public Image<TColor, TDepth> PyrDown()
        {
            var lSmooth = Gauss();
            var lResult = new Image<TColor, TDepth>((Width + 1) / 2, (Height + 1) / 2);
            lResult.ForEach((y, x, c) => lSmooth.m_Data[2 * y, 2 * x, c]);
            return lResult;
        }

        /// <summary>Twice the size: each pixel repeated, then Gaussian 5x5 smoothing.</summary>
        public Image<TColor, TDepth> PyrUp()
        {
            var lResult = new Image<TColor, TDepth>(Width * 2, Height * 2);
            lResult.ForEach((y, x, c) => m_Data[y / 2, x / 2, c]);
            return lResult.Gauss();
        }

        public Image<TColor, TDepth> SmoothMedian(int theSize)
        {
            int r = theSize / 2;
            var lResult = new Image<TColor, TDepth>(Width, Height);
            var lWindow = new List<byte>();
            lResult.ForEach((y, x, c) =>
            {
                lWindow.Clear();
                for (int dy = -r; dy <= r; dy++)
                    for (int dx = -r; dx <= r; dx++)
                        lWindow.Add(m_Data[Clamp(y + dy, Height), Clamp(x + dx, Width), c]);
                lWindow.Sort();
                return lWindow[lWindow.Count / 2];
            });
            return lResult;
        }

        /// <summary>Canny edges of the first channel: Sobel gradient, thinning to the local maxima across the
        /// edge, and hysteresis (strong edges above theThresh, extended through pixels above theThreshLinking).</summary>
        public Image<TColor, TDepth> Canny(double theThresh, double theThreshLinking)
        {
            int w = Width, h = Height;
            var lMag = new double[h, w];
            var lDir = new int[h, w];
            for (int y = 1; y < h - 1; y++)
                for (int x = 1; x < w - 1; x++)
                {
                    double gx = P(y - 1, x + 1) + 2 * P(y, x + 1) + P(y + 1, x + 1) - P(y - 1, x - 1) - 2 * P(y, x - 1) - P(y + 1, x - 1);
                    double gy = P(y + 1, x - 1) + 2 * P(y + 1, x) + P(y + 1, x + 1) - P(y - 1, x - 1) - 2 * P(y - 1, x) - P(y - 1, x + 1);
                    lMag[y, x] = Math.Abs(gx) + Math.Abs(gy);
                    double a = Math.Atan2(gy, gx) * 180 / Math.PI;
                    if (a < 0) a += 180;
                    lDir[y, x] = a < 22.5 || a >= 157.5 ? 0 : a < 67.5 ? 1 : a < 112.5 ? 2 : 3;
                }
            int[][] lSteps = { new[] { 0, 1 }, new[] { 1, 1 }, new[] { 1, 0 }, new[] { 1, -1 } };
            var lResult = new Image<TColor, TDepth>(w, h);
            var lStack = new Stack<Point>();
            var lCandidate = new bool[h, w];
            for (int y = 1; y < h - 1; y++)
                for (int x = 1; x < w - 1; x++)
                {
                    var s = lSteps[lDir[y, x]];
                    double m = lMag[y, x];
                    if (m <= theThreshLinking || m < lMag[y + s[0], x + s[1]] || m <= lMag[y - s[0], x - s[1]]) continue;
                    lCandidate[y, x] = true;
                    if (m > theThresh) lStack.Push(new Point(x, y));
                }
            while (lStack.Count > 0)
            {
                var p = lStack.Pop();
                if (lResult.m_Data[p.Y, p.X, 0] != 0) continue;
                for (int c = 0; c < Channels; c++) lResult.m_Data[p.Y, p.X, c] = 255;
                for (int dy = -1; dy <= 1; dy++)
                    for (int dx = -1; dx <= 1; dx++)
                        if (lCandidate[p.Y + dy, p.X + dx] && lResult.m_Data[p.Y + dy, p.X + dx, 0] == 0) lStack.Push(new Point(p.X + dx, p.Y + dy));
            }
            return lResult;
        }

        /// <summary>Maximum over the 3x3 neighbourhood, theIterations times.</summary>
        public Image<TColor, TDepth> Dilate(int theIterations)
        {
            var lImage = this;
            for (int i = 0; i < theIterations; i++)
            {
                var lSource = lImage;
                var lResult = new Image<TColor, TDepth>(Width, Height);
                lResult.ForEach((y, x, c) =>
                {
                    byte lMax = 0;
                    for (int dy = -1; dy <= 1; dy++)
                        for (int dx = -1; dx <= 1; dx++)
                            lMax = Math.Max(lMax, lSource.m_Data[Clamp(y + dy, Height), Clamp(x + dx, Width), c]);
                    return lMax;
                });
                lImage = lResult;
            }
            return lImage == this ? Copy() : lImage;
        }

        /// <summary>Draws the circle; a thickness below 1 fills it.</summary>
        public void Draw(CircleF theCircle, TColor theColor, int theThickness)
        {
            float cx = theCircle.Center.X, cy = theCircle.Center.Y, r = theCircle.Radius;
            float lInner = theThickness < 1 ? -1 : r - theThickness / 2f, lOuter = theThickness < 1 ? r : r + theThickness / 2f;
            for (int y = Math.Max(0, (int)(cy - lOuter - 1)); y <= Math.Min(Height - 1, (int)(cy + lOuter + 1)); y++)
                for (int x = Math.Max(0, (int)(cx - lOuter - 1)); x <= Math.Min(Width - 1, (int)(cx + lOuter + 1)); x++)
                {
                    double d = Math.Sqrt((x - cx) * (x - cx) + (y - cy) * (y - cy));
                    if (d <= lOuter && d >= lInner) SetColor(y, x, theColor);
                }
        }

        public void DrawPolyline(Point[] thePoints, bool isClosed, TColor theColor, int theThickness)
        {
            int lCount = isClosed ? thePoints.Length : thePoints.Length - 1;
            for (int i = 0; i < lCount; i++)
            {
                Point a = thePoints[i], b = thePoints[(i + 1) % thePoints.Length];
                int lSteps = Math.Max(1, Math.Max(Math.Abs(b.X - a.X), Math.Abs(b.Y - a.Y)));
                for (int s = 0; s <= lSteps; s++)
                {
                    float x = a.X + (b.X - a.X) * s / (float)lSteps, y = a.Y + (b.Y - a.Y) * s / (float)lSteps;
                    Draw(new CircleF(new PointF(x, y), theThickness / 2f), theColor, theThickness > 1 ? 0 : 1);
                    if (theThickness <= 1 && x >= 0 && y >= 0 && x < Width && y < Height) SetColor((int)Math.Round(y), (int)Math.Round(x), theColor);
                }
            }
        }

        /// <summary>Mean colour over the pixels where the mask is set.</summary>
        public TColor GetAverage(Image<Gray, byte> theMask)
        {
            var lSum = new double[Channels];
            int lCount = 0;
            for (int y = 0; y < Height; y++)
                for (int x = 0; x < Width; x++)
                {
                    if (theMask.Data[y, x, 0] == 0) continue;
                    lCount++;
                    for (int c = 0; c < Channels; c++) lSum[c] += m_Data[y, x, c];
                }
            var lColor = new TColor();
            for (int c = 0; c < Channels; c++) lSum[c] = lCount == 0 ? 0 : lSum[c] / lCount;
            lColor.Values = lSum;
            return lColor;
        }

        /// <summary>The outer borders of the 8-connected regions of set pixels (first channel), each traced
        /// clockwise from its top-left pixel; chained through HNext, null when there is none.</summary>
        public Contour<Point> FindContours(CHAIN_APPROX_METHOD theMethod, RETR_TYPE theType, MemStorage theStorage)
        {
            var lSeen = new bool[Height, Width];
            Contour<Point> lFirst = null, lLast = null;
            int[] ddx = Emgu.CV.Util.Neighbours.Dx, ddy = Emgu.CV.Util.Neighbours.Dy;
            for (int y = 0; y < Height; y++)
                for (int x = 0; x < Width; x++)
                {
                    if (m_Data[y, x, 0] == 0 || lSeen[y, x]) continue;
                    var lRegion = new Stack<Point>();
                    lRegion.Push(new Point(x, y));
                    lSeen[y, x] = true;
                    while (lRegion.Count > 0)
                    {
                        var p = lRegion.Pop();
                        for (int k = 0; k < 8; k++)
                        {
                            int nx = p.X + ddx[k], ny = p.Y + ddy[k];
                            if (nx < 0 || ny < 0 || nx >= Width || ny >= Height || lSeen[ny, nx] || m_Data[ny, nx, 0] == 0) continue;
                            lSeen[ny, nx] = true;
                            lRegion.Push(new Point(nx, ny));
                        }
                    }
                    // Moore-neighbour tracing from the region's first pixel (its top-left one)
                    var lPoints = new List<Point> { new Point(x, y) };
                    Point lCur = new Point(x, y);
                    int lBack = 4;
                    for (int lGuard = 0; lGuard < 4 * Width * Height; lGuard++)
                    {
                        int k = 0;
                        for (; k < 8; k++)
                        {
                            int d = (lBack + 1 + k) % 8, nx = lCur.X + ddx[d], ny = lCur.Y + ddy[d];
                            if (nx < 0 || ny < 0 || nx >= Width || ny >= Height || m_Data[ny, nx, 0] == 0) continue;
                            lCur = new Point(nx, ny);
                            lBack = (d + 4) % 8;
                            break;
                        }
                        if (k == 8 || lCur == lPoints[0]) break;
                        lPoints.Add(lCur);
                    }
                    var lContour = new Contour<Point>(lPoints);
                    if (lLast == null) lFirst = lContour; else lLast.HNext = lContour;
                    lLast = lContour;
                }
            return lFirst;
        }

        private double P(int y, int x) { return m_Data[y, x, 0]; }

        private static int Clamp(int i, int n) { return i < 0 ? 0 : i >= n ? n - 1 : i; }

        private void ForEach(Func<int, int, int, byte> theValue)
        {
            for (int y = 0; y < Height; y++)
                for (int x = 0; x < Width; x++)
                    for (int c = 0; c < Channels; c++) m_Data[y, x, c] = theValue(y, x, c);
        }

        private Image<TColor, TDepth> Gauss()
        {
            int[] k = { 1, 4, 6, 4, 1 };
            var lRows = new double[Height, Width, Channels];
            for (int y = 0; y < Height; y++)
                for (int x = 0; x < Width; x++)
                    for (int c = 0; c < Channels; c++)
                        for (int i = -2; i <= 2; i++) lRows[y, x, c] += k[i + 2] * m_Data[y, Clamp(x + i, Width), c] / 16.0;
            var lResult = new Image<TColor, TDepth>(Width, Height);
            lResult.ForEach((y, x, c) =>
            {
                double s = 0;
                for (int i = -2; i <= 2; i++) s += k[i + 2] * lRows[Clamp(y + i, Height), x, c] / 16.0;
                return (byte)Math.Round(s);
            });
            return lResult;
        }

        public void SetValue(TColor theColor)
        {
            for (int y = 0; y < Height; y++)
                for (int x = 0; x < Width; x++) SetColor(y, x, theColor);
        }

        private void SetColor(int y, int x, TColor theColor)
        {
            var v = theColor.Values;
            for (int c = 0; c < Channels; c++) m_Data[y, x, c] = (byte)Math.Max(0, Math.Min(255, Math.Round(v[Math.Min(c, v.Length - 1)])));
        }

        /// <summary>Sets a pixel from blue, green and red; a grey image keeps their luminance.</summary>
        internal void SetBgr(int y, int x, byte b, byte g, byte r)
        {
            if (Channels == 1) m_Data[y, x, 0] = (byte)Math.Round(0.114 * b + 0.587 * g + 0.299 * r);
            else { m_Data[y, x, 0] = b; m_Data[y, x, 1] = g; m_Data[y, x, 2] = r; }
        }
    }
}
