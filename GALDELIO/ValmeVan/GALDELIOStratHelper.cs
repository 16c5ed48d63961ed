namespace ValmeVan
{
    //==============================================================================================
    /// Looks up the result kinds that the processor's strategies combine: an operator that is a
    /// point result (corner, circle, model finder) or a line result (line finder) itself.
    //==============================================================================================
    public static class GALDELIOStratHelper
    {
        public static IPointResult GetResults(IImageOpBase pOp)
        {
            return pOp as IPointResult;
        }

        public static ILineResult GetLineResult(IImageOpBase pOp)
        {
            return pOp as ILineResult;
        }
    }
}
