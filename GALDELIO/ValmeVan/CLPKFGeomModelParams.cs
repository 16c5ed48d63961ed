using JallaNex; // for IPSize

namespace ValmeVan
{
    /// <summary>
    /// Parameter set for geometric model search, defaulting to a circle model searched in plain
    /// geometric mode.
    /// </summary>
    public class CLPKFGeomModelParams : LPKFIPParamSet<GALDELIOGeomModelParams>
    {
        public CLPKFGeomModelParams(ref GALDELIOGeomModelParams pParams, ref IPSize size)
            : base(ref pParams, ref size)
        {
        }

        public CLPKFGeomModelParams()
            : base()
        {
        }
        //==========================================================================================
        /// This function initialize the ParamSet by default values.
        //==========================================================================================
        public override void GetDefault ( ref GALDELIOGeomModelParams @params )
        {
            @params.nForeground = 0; //<! one of EMILGeomModelForeground
            // Must hold a value of EMILGeomModelType; the circle is the default model.
            @params.nModelType = (int)EMILGeomModelType.GALDELIO_MT_CIRCLE;          //<! one of EMILGeomModelType

            // the next parameters apply to geometric models
            @params.fModelDescr1 = 1.0;          //<! First  fields of geometric descriptor
            // Only the first descriptor is set to a real value by default; the other three use a
            // large negative value.
            @params.fModelDescr2 = -10000000.0;  //<! Second fields of geometric descriptor
            @params.fModelDescr3 = -10000000.0;  //<! Third  fields of geometric descriptor
            @params.fModelDescr4 = -10000000.0;  //<! Fourth  fields of geometric descriptor

            // Plain geometric mode, value 0 of EMILGeomModelSearchMode.
            @params.nSearchMode        = (int)EMILGeomModelSearchMode.GALDELIO_GEOMETRIC;
            @params.nShowModelPreview  = 0;  //<! 0, 1
            @params.nDoSaveImages      = 0;  //<! 0, 1

            @params.fCornerRadius        = 0.0;   //<! Rounding radius for geometric models (only used for GALDELIO_MT_RECTANGLE and GALDELIO_MT_TRIANGLE

            @params.modelControlParams.nNumToSearch = 1;
            @params.modelControlParams.bHighAccuracy = 1; // 0, 1
            @params.modelControlParams.fAspectRatio = 1.0;

            @params.modelControlParams.bSaveTargetEdges = 0; // 0, 1
            @params.modelControlParams.bSearchAngleRange = 0; // 0, 1
            @params.modelControlParams.bSearchScaleRange = 0; // 0, 1
            // Only the position range is enabled by default; angle and scale ranges stay off.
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
            // With a 180 degree delta each way the window spans the full 360 degrees around
            // fAngle.
            @params.modelControlParams.fAngleDeltaNeg = 180.0;
            @params.modelControlParams.nPolarity = 0;         // 0, 1
            @params.modelControlParams.fRefAngle = 0.0;         // in variable range from [-180, 180]
            @params.modelControlParams.fRefX = 0.0;             // variable range from [0...ImgWidth]
            @params.modelControlParams.fRefY = 0.0;             // variable range from [0...ImgHeight]

            // Together with the 0.5 minimum this gives a scale window from half to double size.
            @params.modelControlParams.fMaxScaleFactor = 2.0; // up to 10.0 
            @params.modelControlParams.fMinScaleFactor = 0.5;  // down to 0.01
            @params.modelControlParams.nMedianFilterSize = 1;   // 1 .. 9 (only in skeleton mode 1 allowed)
            @params.modelControlParams.nNumOpenCloseIter = 0;   // 0 .. 9 morphological operations (only in skeleton mode 1 allowed)

        } 

        /// <summary>
        /// Raw and working copies are kept identical and written under one lock.
        /// </summary>
        public override GALDELIOGeomModelParams ParamSet
        {
            set
            {
                Lock();
                ref GALDELIOGeomModelParams rParamSetRaw = ref this.m_ParamSetRaw;
                rParamSetRaw = value;
                ref GALDELIOGeomModelParams rParamSet = ref this.m_ParamSet;
                rParamSet = value;
                Unlock();
            }
        }    
    }
}
