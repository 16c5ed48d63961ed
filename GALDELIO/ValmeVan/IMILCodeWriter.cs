namespace ValmeVan
{
    /// <summary>
    /// Interface declaration for exposing MIL code writer
    /// </summary>
    public interface IMILCodeWriter 
    {
        /// <summary>
        /// exposed directly to .NET users
        /// </summary>
        int WriteCode(string strInput, string strFilename);
    }
}
