namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Values follow declaration order, from UNKNOWN = 0 to COMPLEX = 12. Inserting or reordering
    /// members changes the number of every later member. The member notes give the PARAM layout
    /// each shape expects.
    /// </summary>
    public enum ApertureType
    {
        UNKNOWN,        /// unknow aperture
        CIRCLE,         /// circle < < PARAM1 DIAM            (dimension, diameter)
        SQUARE,         /// square  < < PARAM1 EDGE		   (dimension, edge length)
        RECTANGLE,      /// rectangle < < PARAM1 WIDTH PARAM2  HEIGHT      (dimensions width, height)
        OVAL,           /// oval (ellipse) < < PARAM1 WIDTH PARAM2  HEIGHT      (dimensions width, height)
        REGULARPOLYGON, /// regular polygon with l edges < < PARAM1 RADIUS PARAM2  N (radius, edges)
        OCTAGON,        /// octagon (8-gons) < < PARAM1 RADIUS		   (dimension, radius of the circumscribing circle)
        ROUNDRECTANGLE, /// rectangle with rounded corners < < PARAM1 WIDTH PARAM2  HEIGHT PARAM3 DIAM (dimensions width, height, aditionally diameter of the circle to create rounding)
        BEVELRECTANGLE, /// rectangle with chamfered corners < < PARAM1 WIDTH PARAM2  HEIGHT PARAM3 DIAM (dimensions width, height, aditionally diameter of the circle to create chamfering)
        /// <summary>
        /// CUSTOM takes its shape from a vertex list instead of PARAM values.
        /// </summary>
        CUSTOM,         /// custom aperture with custom vertex list
        FIDUCIAL,        /// fiducial (placemark) aperture
        SEGMENT,
        COMPLEX
    }
}
