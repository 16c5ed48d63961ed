// Stand-in for the native blob analyzer behind 037 AlriBexOp. It thresholds a grey image at the
// threshold factor times the mean grey value (dark regions when inverted) and labels the
// 4-connected regions; per region it keeps area, centre of gravity, bounding box and the border
// pixels and the orientation of its main axis. Colour images are read through their first channel.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace GALDELIOProcessingBase
{
    public struct BlobAnalyzer
    {
        internal IntPtr hBlobs;
    }

    public class BlobRecord
    {
        public double fArea, fCogX, fCogY, fLeft, fTop, fWidth, fHeight, fAngle;
        public PointF[] aContour;
    }

    public static unsafe class Functions
    {
        private static List<BlobRecord> Blobs(BlobAnalyzer* pBA)
        {
            return (List<BlobRecord>)GCHandle.FromIntPtr(pBA->hBlobs).Target;
        }

        public static BlobAnalyzer* CLPKFBA_Create()
        {
            BlobAnalyzer* pBA = (BlobAnalyzer*)Marshal.AllocHGlobal(sizeof(BlobAnalyzer));
            pBA->hBlobs = GCHandle.ToIntPtr(GCHandle.Alloc(new List<BlobRecord>()));
            return pBA;
        }

        public static void CLPKFBA_Destroy(BlobAnalyzer* pBA)
        {
            GCHandle.FromIntPtr(pBA->hBlobs).Free();
            Marshal.FreeHGlobal((IntPtr)pBA);
        }

        public static void CLPKFBA_Clear(BlobAnalyzer* pBA)
        {
            Blobs(pBA).Clear();
        }

        public static BlobRecord CLPKFBA_GetBlob(BlobAnalyzer* pBA, int nIndex)
        {
            return Blobs(pBA)[nIndex];
        }

        /// <summary>Analyses the image and returns the number of blobs found.</summary>
        public static int CLPKFBA_Execute(BlobAnalyzer* pBA, byte* pImg, int nWidth, int nHeight, int nBytesPerPixel, double fThrFactor, bool bInvert)
        {
            List<BlobRecord> blobs = Blobs(pBA);
            blobs.Clear();
            int n = nWidth * nHeight;
            if (n == 0)
                return 0;
            double fMean = 0;
            for (int i = 0; i < n; i++)
                fMean += pImg[i * nBytesPerPixel];
            double fThr = fThrFactor * fMean / n;
            bool[] fg = new bool[n];
            for (int i = 0; i < n; i++)
                fg[i] = (pImg[i * nBytesPerPixel] > fThr) != bInvert;
            int[] label = new int[n];
            Stack<int> todo = new Stack<int>();
            for (int start = 0; start < n; start++)
            {
                if (!fg[start] || label[start] != 0)
                    continue;
                BlobRecord b = new BlobRecord();
                List<PointF> contour = new List<PointF>();
                double sxx = 0, syy = 0, sxy = 0;
                int minX = nWidth, minY = nHeight, maxX = -1, maxY = -1;
                label[start] = blobs.Count + 1;
                todo.Push(start);
                while (todo.Count > 0)
                {
                    int p = todo.Pop(), x = p % nWidth, y = p / nWidth;
                    b.fArea++; b.fCogX += x; b.fCogY += y; sxx += (double)x * x; syy += (double)y * y; sxy += (double)x * y;
                    minX = Math.Min(minX, x); maxX = Math.Max(maxX, x); minY = Math.Min(minY, y); maxY = Math.Max(maxY, y);
                    bool bBorder = false;
                    int[] nx = { x - 1, x + 1, x, x }, ny = { y, y, y - 1, y + 1 };
                    for (int k = 0; k < 4; k++)
                    {
                        if (nx[k] < 0 || ny[k] < 0 || nx[k] >= nWidth || ny[k] >= nHeight || !fg[ny[k] * nWidth + nx[k]])
                        {
                            bBorder = true;
                            continue;
                        }
                        int q = ny[k] * nWidth + nx[k];
                        if (label[q] == 0)
                        {
                            label[q] = label[start];
                            todo.Push(q);
                        }
                    }
                    if (bBorder)
                        contour.Add(new PointF(x, y));
                }
                b.fCogX /= b.fArea; b.fCogY /= b.fArea;
                double mu20 = sxx / b.fArea - b.fCogX * b.fCogX, mu02 = syy / b.fArea - b.fCogY * b.fCogY, mu11 = sxy / b.fArea - b.fCogX * b.fCogY;
                b.fAngle = 0.5 * Math.Atan2(2 * mu11, mu20 - mu02) * 180.0 / Math.PI;
                b.fLeft = minX; b.fTop = minY; b.fWidth = maxX - minX + 1; b.fHeight = maxY - minY + 1;
                b.aContour = contour.ToArray();
                blobs.Add(b);
            }
            return blobs.Count;
        }
    }
}
