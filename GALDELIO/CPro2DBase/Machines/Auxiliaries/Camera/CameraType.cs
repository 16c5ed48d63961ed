namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    public enum CameraType
    {
        Autofocus,
        BOSCH_DIGITAL,
        BY_GALDELIO,
        CAMERA_NONE,
        Color,
        DepthLimiter,
        GigEPoE,
        HandLens40x,
        LeapC3840_2160_using_Fr400_Type,
        Mosaic_3_FS,
        NearField,
        None,
        PC_SingleImage,
        ProGALDELIOColor,
        Quadcode,
        RS170VideoSource,
        RightAxisCamera,
        StencilPenRecognition,
        Undefined,
        Unknown,
        UnknownCamera,
        UpwardTooling,
        VGA,
        WithGap,
        // Camera types the product UI layer's (034) lens choice sets.
        UheyeX87,
        Standard,
    }
}
