// Stand-in for the native edge-blob analysis behind 037 GALDELIOEdgeBlobOp. It runs the blob
// analysis stand-in; when a maximum blob-to-blob distance is set, each pair of blobs closer than
// that gets the line through their centres (normal angle in degrees and distance from the image
// origin) and that line's distance from the image centre.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GALDELIOProcessingBase;

namespace ValmeVan
{
    public class BlobPairRecord
    {
        public int nBlob1, nBlob2;
        public double fLineAngle, fLineRadius, fDistToImgCenter;
    }

    public unsafe struct CLPKFBAEdgeBlob
    {
        internal BlobAnalyzer* pBA;
        internal IntPtr hPairs;

        public static CLPKFBAEdgeBlob* Create()
        {
            CLPKFBAEdgeBlob* p = (CLPKFBAEdgeBlob*)Marshal.AllocHGlobal(sizeof(CLPKFBAEdgeBlob));
            p->pBA = Functions.CLPKFBA_Create();
            p->hPairs = GCHandle.ToIntPtr(GCHandle.Alloc(new List<BlobPairRecord>()));
            return p;
        }

        public static void Destroy(CLPKFBAEdgeBlob* p)
        {
            Functions.CLPKFBA_Destroy(p->pBA);
            GCHandle.FromIntPtr(p->hPairs).Free();
            Marshal.FreeHGlobal((IntPtr)p);
        }

        internal static List<BlobPairRecord> Pairs(CLPKFBAEdgeBlob* p)
        {
            return (List<BlobPairRecord>)GCHandle.FromIntPtr(p->hPairs).Target;
        }

        /// <summary>Analyses the image; the blobs come back in order, the pairs through Pairs.</summary>
        public static List<BlobRecord> Execute(CLPKFBAEdgeBlob* p, byte* pImg, int nWidth, int nHeight, int nBytesPerPixel, ref GALDELIOEdgeBlobParams prm, out List<BlobPairRecord> pairs)
        {
            pairs = Pairs(p);
            pairs.Clear();
            int n = Functions.CLPKFBA_Execute(p->pBA, pImg, nWidth, nHeight, nBytesPerPixel, prm.blobParams.fThrFactor, prm.blobParams.nImageInvert != 0);
            List<BlobRecord> blobs = new List<BlobRecord>();
            for (int i = 0; i < n; i++)
                blobs.Add(Functions.CLPKFBA_GetBlob(p->pBA, i));
            for (int i = 0; i < n && prm.nCalcBlobToBlobDist > 0; i++)
                for (int j = i + 1; j < n; j++)
                {
                    double dx = blobs[j].fCogX - blobs[i].fCogX, dy = blobs[j].fCogY - blobs[i].fCogY, d = Math.Sqrt(dx * dx + dy * dy);
                    if (d == 0 || d > prm.nCalcBlobToBlobDist)
                        continue;
                    double nx = -dy / d, ny = dx / d, r = nx * blobs[i].fCogX + ny * blobs[i].fCogY;
                    pairs.Add(new BlobPairRecord { nBlob1 = i, nBlob2 = j, fLineAngle = Math.Atan2(ny, nx) * 180.0 / Math.PI, fLineRadius = r,
                        fDistToImgCenter = Math.Abs(nx * (nWidth - 1) / 2.0 + ny * (nHeight - 1) / 2.0 - r) });
                }
            return blobs;
        }
    }
}

unsafe partial class Module1
{
    // Drops the results of the last edge-blob analysis.
    public static void AlriBex_DestroyEdgeBlobA(ValmeVan.CLPKFBAEdgeBlob* p)
    {
        GALDELIOProcessingBase.Functions.CLPKFBA_Clear(p->pBA);
        ValmeVan.CLPKFBAEdgeBlob.Pairs(p).Clear();
    }
}
