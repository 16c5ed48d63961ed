/*
 * Keeps intensity check parameters in the shared parameter-set base. These are nested histogram
 * percentages plus bounds on mean and standard deviation. GetDefault fills them, and the setter
 * replaces the stored copies under the lock.
 */
using JallaNex; // for IPSize

namespace ValmeVan
{
    public class CLPKFIntensityCheckParams : LPKFIPParamSet<GALDELIOIntensityCheckParams>
    {
        public CLPKFIntensityCheckParams( ref GALDELIOIntensityCheckParams pParams, ref IPSize size)
            : base(ref pParams, ref size)
        {
        }

        public CLPKFIntensityCheckParams()
            : base()
        {
        }
        //==========================================================================================
        /// This function initialize the ParamSet by default values.
        //==========================================================================================
        public override void GetDefault ( ref GALDELIOIntensityCheckParams @params )
        {
            // These match the standalone histogram defaults of zero for both percentages.
            @params.histParams.fLowerPerc = 0.0;
            @params.histParams.fUpperPerc = 0.0;

            // The mean bounds default to 0 through 255, the full span of a byte value. The
            // standard deviation bounds default to 0 through 10.
            @params.fMinMean = 0.0;
            @params.fMaxMean = 255.0;
            @params.fMinStdDev = 0.0;
            @params.fMaxStdDev = 10.0;
        } 

        /// <summary>
        /// Writes the new value to both the raw and the working copy while the base lock is held.
        /// </summary>
        public override GALDELIOIntensityCheckParams ParamSet
        {
            set
            {
                Lock();
                ref GALDELIOIntensityCheckParams rParamSetRaw = ref this.m_ParamSetRaw;
                rParamSetRaw = value;
                ref GALDELIOIntensityCheckParams rParamSet = ref this.m_ParamSet;
                rParamSet = value;
                Unlock();
            }
        }    
    }
}
