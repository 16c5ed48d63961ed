namespace ValmeVan
{
    public class GALDELIOLineResult : ILineResult
    {
        public bool Valid { get; set; }
        public double Angle { get; set; }
        public double AngleOrth { get; set; }
        public double Radius { get; set; }
    }

    //==============================================================================================
    /// Line mode: the result is the line that the processor's one operator found.
    //==============================================================================================
    public class GALDELIOLineStrat : LPKFIPOpProcessorStratBase<GALDELIOLineResult>
    {
        public override int Calc(ref bool bValid)
        {
            Lock();
            ILineResult pLine = GALDELIOStratHelper.GetLineResult(m_pProcessor.Ops[0]);
            m_pResults.Angle = pLine.Angle;
            m_pResults.AngleOrth = pLine.AngleOrth;
            m_pResults.Radius = pLine.Radius;
            m_pResults.Valid = pLine.Valid;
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
