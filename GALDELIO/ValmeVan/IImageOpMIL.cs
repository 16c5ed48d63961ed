namespace ValmeVan
{
    #region using declarations

    using System.Drawing;

    #endregion


    /// <summary>
    /// Specialization to impl Model Preview OL For
    /// IMILImageModelFinder and IMILGeomModelFinder.
    /// </summary>
    public interface IImageOpMIL
    {
        /// <summary>
        /// Places the model preview overlay; ModelPreviewSize gives its extent.
        /// </summary>
        void SetModelPreviewPos(PointF pt);
        SizeF ModelPreviewSize { get; }
    }
}
