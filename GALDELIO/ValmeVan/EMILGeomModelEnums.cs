/*
 * Enumerations for geometric model search: the foreground to match, plain or controlled search,
 * and the model shape. The geometric model parameters store these values as ints.
 */
namespace ValmeVan
{
    public enum EMILGeomModelForeground
    {
        GALDELIO_FOREGROUND_ANY   = 0,
        GALDELIO_FOREGROUND_WHITE = 1,
        GALDELIO_FOREGROUND_BLACK = 2,
    };

    public enum EMILGeomModelSearchMode
    {
        GALDELIO_GEOMETRIC            = 0,
        GALDELIO_GEOMETRIC_CONTROLLED = 1,
    };

    public enum EMILGeomModelType
    {
        /// <summary>
        /// Numbering starts at 1, so no shape has the value 0.
        /// </summary>
        GALDELIO_MT_IMAGE     = 1,
        GALDELIO_MT_CIRCLE    = 2,
        GALDELIO_MT_CROSS     = 3,
        GALDELIO_MT_ELLIPSE   = 4,
        GALDELIO_MT_RECTANGLE = 5,
        GALDELIO_MT_RING      = 6,
        GALDELIO_MT_SQUARE    = 7,
        GALDELIO_MT_DXF       = 8,
        GALDELIO_MT_DIAMOND   = 9,
        GALDELIO_MT_TRIANGLE  = 10,
    };
}
