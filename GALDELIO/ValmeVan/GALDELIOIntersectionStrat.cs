using System;

namespace ValmeVan
{
    public class GALDELIOIntersectionPointResult : IIntersectionPointResult
    {
        public bool Valid { get; set; }
        public double PointX { get; set; }
        public double PointY { get; set; }
        public double AngleLine1 { get; set; }
        public double AngleLine2 { get; set; }
    }

    //==============================================================================================
    /// Intersection mode: the point where the lines of the processor's two operators cross. Each
    /// line is in polar form (normal angle in degrees, radius); parallel lines give no result.
    //==============================================================================================
    public class GALDELIOIntersectionStrat : LPKFIPOpProcessorStratBase<GALDELIOIntersectionPointResult>
    {
        public override int Calc(ref bool bValid)
        {
            Lock();
            ILineResult pLine1 = GALDELIOStratHelper.GetLineResult(m_pProcessor.Ops[0]);
            ILineResult pLine2 = GALDELIOStratHelper.GetLineResult(m_pProcessor.Ops[1]);
            double a1 = pLine1.Angle * Math.PI / 180.0, a2 = pLine2.Angle * Math.PI / 180.0;
            double det = Math.Sin(a2 - a1);
            m_pResults.Valid = pLine1.Valid && pLine2.Valid && Math.Abs(det) > 1e-9;
            if (m_pResults.Valid)
            {
                m_pResults.PointX = (pLine1.Radius * Math.Sin(a2) - pLine2.Radius * Math.Sin(a1)) / det;
                m_pResults.PointY = (pLine2.Radius * Math.Cos(a1) - pLine1.Radius * Math.Cos(a2)) / det;
                m_pResults.AngleLine1 = pLine1.Angle;
                m_pResults.AngleLine2 = pLine2.Angle;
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
