// Stand-in for the result records of the native line, corner and circle finders, which the
// managed result classes (038) hold and read field by field.
namespace ValmeVan
{
    public struct TLFResult
    {
        public bool m_bValid;
        public double m_fAngle;
        public double m_fAngleOrth;
        public double m_fRadius;
        public double m_fDistToImgCenter;
    }

    public struct TCornerFinderResult
    {
        public bool m_bValid;
        public JallaNex.IPDblPoint m_CornerPoint;
        public double m_fAngle1;
        public double m_fAngle2;
    }

    public struct TCFResult
    {
        public bool m_bValid;
        public JallaNex.IPCircle m_tCircle;
    }
}
