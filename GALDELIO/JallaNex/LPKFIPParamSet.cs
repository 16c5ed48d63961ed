namespace JallaNex
{
    /// <summary>
    /// A parameter set of an image operation: the values as given (raw) and as used, with the
    /// filter sizes made valid for the image.
    /// </summary>
    public abstract class LPKFIPParamSet<TParamSet> : Infrastructure.ILPKFParamSet<TParamSet>
    {
        protected TParamSet m_ParamSetRaw;
        protected IPSize m_Size;

        public LPKFIPParamSet()
        {
            m_ParamSetRaw = m_ParamSet;
        }

        public LPKFIPParamSet(ref TParamSet pParams, ref IPSize size)
        {
            m_Size = size;
            ParamSet = pParams;
        }

        /// <summary>
        /// A filter kernel has an odd size of at least 1.
        /// </summary>
        protected void AdjustFilterSize(ref int nSize)
        {
            if (nSize < 1)
                nSize = 1;
            else if (nSize % 2 == 0)
                nSize += 1;
        }
    }
}
