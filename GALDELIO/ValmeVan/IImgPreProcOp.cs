namespace ValmeVan
{
	using EvreBex;

	/// <summary>
    /// Preprocessing base class for an image operation. 
    /// Not implemented as GUI operator AT ALL, as it is not assigning results for this
	/// </summary>
    public interface IImgPreProcOp
    {
        /// <summary>
        /// No result or exec ID; only the output image is written.
        /// </summary>
        void Execute(SyriZa pImgIn, SyriZa pImgOut);
    }
}
