using System;

namespace ValmeVan
{
    public class GALDELIOCenterPointResult : ICenterPointResult
    {
        public bool Valid { get; set; }
        public double PointX { get; set; }
        public double PointY { get; set; }
        public double Angle { get; set; }
        public int NumPoints { get; set; }
    }

    //==============================================================================================
    /// Center point mode: the mean of the valid points that the processor's operators found. The
    /// angle is that of a single point result, or of the line from the first to the last point.
    //==============================================================================================
    public class GALDELIOCenterPointStrat : LPKFIPOpProcessorStratBase<GALDELIOCenterPointResult>
    {
        public override int Calc(ref bool bValid)
        {
            Lock();
            double fSumX = 0.0, fSumY = 0.0;
            IPointResult pFirst = null, pLast = null;
            int nCount = 0;
            foreach (IImageOpBase pOp in m_pProcessor.Ops)
            {
                IPointResult pPoint = GALDELIOStratHelper.GetResults(pOp);
                if (pPoint == null || !pPoint.Valid)
                    continue;
                if (pFirst == null)
                    pFirst = pPoint;
                pLast = pPoint;
                fSumX += pPoint.PointX;
                fSumY += pPoint.PointY;
                nCount++;
            }
            m_pResults.NumPoints = nCount;
            m_pResults.Valid = nCount > 0;
            if (nCount > 0)
            {
                m_pResults.PointX = fSumX / nCount;
                m_pResults.PointY = fSumY / nCount;
                if (nCount > 1)
                    m_pResults.Angle = Math.Atan2(pLast.PointY - pFirst.PointY, pLast.PointX - pFirst.PointX) * 180.0 / Math.PI;
                else
                    m_pResults.Angle = (pFirst is IPointAngleResult) ? ((IPointAngleResult)pFirst).Angle : 0.0;
            }
            bValid = m_pResults.Valid;
            Unlock();
            return 0;
        }

        public override void ClearResults()
        {
            Lock();
            m_pResults.Valid = false;
            Unlock();
        }
    }
}
