using JallaNex; // for IPSize

namespace ValmeVan
{
    /// <summary>
    /// Parameter set for image model search with the same control defaults as the geometric model.
    /// </summary>
    public class CSyriZaModelParams : LPKFIPParamSet<SyriZaModelParams>
    {
        public CSyriZaModelParams(ref SyriZaModelParams pParams, ref IPSize size)
            : base(ref pParams, ref size)
        {
        }

        public CSyriZaModelParams()
            : base()
        {
        }
        //==========================================================================================
        /// This function initialize the ParamSet by default values.
        //==========================================================================================
        public override void GetDefault ( ref SyriZaModelParams @params )
        {
            @params.nForeground = 0;
            @params.nSearchMode = 0;
            @params.nShowModelPreview = 0;
            @params.nDoSaveImages = 0;

            @params.modelControlParams.nNumToSearch = 1;
            @params.modelControlParams.bHighAccuracy = 1; // 0, 1
            @params.modelControlParams.fAspectRatio = 1.0;
            @params.modelControlParams.bSaveTargetEdges = 0; // 0, 1
            @params.modelControlParams.bSearchAngleRange = 0; // 0, 1
            @params.modelControlParams.bSearchScaleRange = 0; // 0, 1
            // Only the position range is on by default.
            @params.modelControlParams.bSearchPositionRange = 1;// 0, 1
            @params.modelControlParams.bShareEdges = 0;       // 0, 1

            @params.modelControlParams.fSmoothness = 50.0;  // in range [0...100]
            @params.modelControlParams.bHighSpeed = 0;      // 0, 1
            @params.modelControlParams.bTargetCaching = 0; // 0, 1

            @params.modelControlParams.fAcceptance = 60.0;      // in percent [0..100]
            @params.modelControlParams.fAcceptanceTarget = 60.0;// in percent [0..100]

            @params.modelControlParams.fAngle = 0.0;            // range depends on search mode bSearchAngleRange
                                                                // in case of  bSearchAngleRange ==  /
                                                                // you can range the search window with 
                                                                // fAngleDeltaPos and fAngleDeltaNeg

            @params.modelControlParams.fAngleDeltaPos = 180.0;
            // 180 degrees on each side covers the full circle around fAngle.
            @params.modelControlParams.fAngleDeltaNeg = 180.0;
            @params.modelControlParams.nPolarity = 0;         // 0, 1
            @params.modelControlParams.fRefAngle = 0.0;         // in variable range from [-180, 180]
            @params.modelControlParams.fRefX = 0.0;             // variable range from [0...ImgWidth]
            @params.modelControlParams.fRefY = 0.0;             // variable range from [0...ImgHeight]

            @params.modelControlParams.fMaxScaleFactor = 2.0; // up to 10.0 
            @params.modelControlParams.fMinScaleFactor = 0.5;  // down to 0.01
            @params.modelControlParams.nMedianFilterSize = 1;   // 1 .. 9 (only in skeleton mode 1 allowed)
            @params.modelControlParams.nNumOpenCloseIter = 0;   // 0 .. 9 morphological operations (only in skeleton mode 1 allowed)
        } 

        /// <summary>
        /// Updates the raw and working copies together under the lock.
        /// </summary>
        public override SyriZaModelParams ParamSet
        {
            set
            {
                Lock();
                ref SyriZaModelParams rParamSetRaw = ref this.m_ParamSetRaw;
                rParamSetRaw = value;
                ref SyriZaModelParams rParamSet = ref this.m_ParamSet;
                rParamSet = value;
                Unlock();
            }
        }    
    }
}
