namespace ValmeVan
{
    /// <summary>
    /// IP Operators with common parameter structure.
    /// API: use interface rather than the class itself.
    /// </summary>
    /// <typeparam name="TParamStruct">templated parameter struct</typeparam>
    public interface IImgParamPreProcOp<TParamStruct> : IImgPreProcOp
    {
        /// <summary>
        /// Returns a status code; the struct is passed by value.
        /// </summary>
        int SetParams(TParamStruct @params);
    }
}
