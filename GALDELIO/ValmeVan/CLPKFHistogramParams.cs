/*
 * Holds histogram parameters in the shared parameter-set base. GetDefault gives lower and upper
 * percentages of zero, and a locked setter replaces the stored copies.
 */
using JallaNex; // for IPSize

namespace ValmeVan
{
    public class CLPKFHistogramParams : LPKFIPParamSet<GALDELIOHistogramParams>
    {
        /// <summary>
        /// Passes the given parameters and image size by reference to the base constructor.
        /// </summary>
        public CLPKFHistogramParams( ref GALDELIOHistogramParams pParams, ref IPSize size)
            : base(ref pParams, ref size)
        {
        }

        public CLPKFHistogramParams()
            : base()
        {
        }
        //==========================================================================================
        /// This function initialize the ParamSet by default values.
        //==========================================================================================
        public override void GetDefault ( ref GALDELIOHistogramParams @params )
        {
            // Both percentages default to zero. The intensity check parameter set uses the same
            // values for its nested histogram settings.
            @params.fLowerPerc = 0.0;
            @params.fUpperPerc = 0.0;
        } 

        /// <summary>
        /// Assigns the value to the raw and working copies inside one Lock/Unlock pair, so a locked
        /// reader never finds them differing.
        /// </summary>
        public override GALDELIOHistogramParams ParamSet
        {
            set
            {
                Lock();
                ref GALDELIOHistogramParams rParamSetRaw = ref this.m_ParamSetRaw;
                rParamSetRaw = value;
                ref GALDELIOHistogramParams rParamSet = ref this.m_ParamSet;
                rParamSet = value;
                Unlock();
            }
        }    
    }
}
