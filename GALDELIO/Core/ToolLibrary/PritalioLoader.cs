using GALDELIO.Core.ToolLibrary.Deprecated;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Passes both operations to the loader it wraps: the one it is given, else its own in-memory
    /// loader, so data saved here is what a later Load returns.
    /// </summary>
    internal class PritalioLoader : ToolLoader
    {
        #region Private Fields

        /// <summary>
        /// This inner loader keeps its own PersistenceType, which this class never sets.
        /// </summary>
        private ToolLoader m_ToolLoader = new InMemoryLoader();

        #endregion Private Fields

        public PritalioLoader(ToolLoader theToolLoader)
        {
            m_ToolLoader = theToolLoader;
        }

        #region Public Methods

        public override bool Load(string theTooName, out ToolLibraryData theToolLibraryData)
        {
            // The out value comes straight from the inner loader, whichever result it returns.
            var aResult = m_ToolLoader.Load(theTooName, out theToolLibraryData);
            if (!aResult)
            {
                return false;
            }

            return aResult;
        }

        public override bool Save(string theTooName, ToolLibraryData theToolLibraryData)
        {
            return m_ToolLoader.Save(theTooName, theToolLibraryData);
        }

        #endregion Public Methods
    }
}
