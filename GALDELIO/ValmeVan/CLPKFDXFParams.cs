/*
 * Wraps the LPKFDXFParams struct in the shared parameter-set base. It adds defaults through
 * GetDefault and a setter that updates the stored copies under the base lock.
 */
using JallaNex; // for IPSize

namespace ValmeVan
{
    public class CLPKFDXFParams : LPKFIPParamSet<LPKFDXFParams>
    {
        /// <summary>
        /// Hands the caller's parameters and image size to the base by reference.
        /// </summary>
        public CLPKFDXFParams( ref LPKFDXFParams pParams, ref IPSize size)
            : base(ref pParams, ref size)
        {
        }

        public CLPKFDXFParams()
            : base()
        {
        }
        //==========================================================================================
        /// This function initialize the ParamSet by default values.
        //==========================================================================================
        public override void GetDefault ( ref LPKFDXFParams @params )
        {
            @params.nSearchMode = 0;      // 0, 1, 2
            @params.nDoSaveImages = 0;
        } 

        /// <summary>
        /// Only the setter is overridden. It writes the same value into both the raw and the
        /// working copy between Lock and Unlock, so a locked reader sees the two matching.
        /// </summary>
        public override LPKFDXFParams ParamSet
        {
            set
            {
                Lock();
                ref LPKFDXFParams rParamSetRaw = ref this.m_ParamSetRaw;
                rParamSetRaw = value;
                ref LPKFDXFParams rParamSet = ref this.m_ParamSet;
                rParamSet = value;
                Unlock();
            }
        }    
    }
}
