// Stand-in for the native rectangle-fiducial search behind 037 GALDELIOFidRectSearchOp. It runs
// the blob analysis stand-in and keeps the blobs whose bounding box lies within the size limits
// and whose main axis lies within the angle tolerance; a blob's quality is how much of its box it
// fills (1,000,000 = all). The best candidates come first.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GALDELIOProcessingBase;

namespace ValmeVan
{
    public unsafe struct CLPKFBAFidRect
    {
        internal BlobAnalyzer* pBA;
        internal IntPtr hCandidates;

        public static CLPKFBAFidRect* Create()
        {
            CLPKFBAFidRect* p = (CLPKFBAFidRect*)Marshal.AllocHGlobal(sizeof(CLPKFBAFidRect));
            p->pBA = Functions.CLPKFBA_Create();
            p->hCandidates = GCHandle.ToIntPtr(GCHandle.Alloc(new List<BlobRecord>()));
            return p;
        }

        public static void Destroy(CLPKFBAFidRect* p)
        {
            Functions.CLPKFBA_Destroy(p->pBA);
            GCHandle.FromIntPtr(p->hCandidates).Free();
            Marshal.FreeHGlobal((IntPtr)p);
        }

        public static double Quality(BlobRecord b)
        {
            return 1000000.0 * b.fArea / (b.fWidth * b.fHeight);
        }

        /// <summary>The candidates, best first.</summary>
        public static List<BlobRecord> Search(CLPKFBAFidRect* p, byte* pImg, int nWidth, int nHeight, int nBytesPerPixel, ref GALDELIOFidRectParams prm)
        {
            List<BlobRecord> candidates = (List<BlobRecord>)GCHandle.FromIntPtr(p->hCandidates).Target;
            candidates.Clear();
            int n = Functions.CLPKFBA_Execute(p->pBA, pImg, nWidth, nHeight, nBytesPerPixel, prm.blobParams.fThrFactor, prm.blobParams.nImageInvert != 0);
            for (int i = 0; i < n; i++)
            {
                BlobRecord b = Functions.CLPKFBA_GetBlob(p->pBA, i);
                double fAngleDev = Math.Abs(b.fAngle - prm.fDefAngle) % 360.0;
                if (b.fWidth >= prm.fMinWidth && b.fWidth <= prm.fMaxWidth && b.fHeight >= prm.fMinHeight && b.fHeight <= prm.fMaxHeight
                    && Math.Min(fAngleDev, 360.0 - fAngleDev) <= prm.fMaxAngleDev && Quality(b) >= prm.fMinQuality)
                    candidates.Add(b);
            }
            candidates.Sort((a, b) => Quality(b).CompareTo(Quality(a)));
            return candidates;
        }
    }
}

unsafe partial class Module1
{
    public static void DFidRectSearch_ClearResults(ValmeVan.CLPKFBAFidRect* p)
    {
        ((List<GALDELIOProcessingBase.BlobRecord>)GCHandle.FromIntPtr(p->hCandidates).Target).Clear();
    }
}
