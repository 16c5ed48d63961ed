namespace ValmeVan
{
	using EvreBex;
    using JallaNex;

    /// <summary>
    /// Base class for an image operation. 
    /// </summary>
    public interface IImageOp<TParamStruct> : IImageOpBase
    {
        /// <summary>
        /// get the parameters specific to the image operation.
        /// The client code has to ensure that this parameter set
        /// it is identical to the one the operator class is tied to
        /// i.e. TParamStruct same as 'LPKFXXXParams'.
        /// </summary>
        /// <returns></returns>
        LPKFIPParamSet<TParamStruct> GetIPOpParams();
        /// <summary>
        /// Set the parameters specific to the image operation.
        /// The client code has to ensure that this parameter set
        /// it is identical to the one the operator class is tied to
        /// i.e. TParamStruct same as 'LPKFXXXParams'.
        /// </summary>
        /// <param name="params"></param>
        void SetIPOpParams(LPKFIPParamSet<TParamStruct> @params);
    }
}
