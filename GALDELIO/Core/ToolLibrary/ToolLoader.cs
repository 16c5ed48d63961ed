/*
 * Abstract base for reading and writing ToolLibraryData under a name, carrying a public, settable
 * PersistenceType.
 */
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.ToolLibrary.Deprecated;

namespace GALDELIO.Core.ToolLibrary
{
    public abstract class ToolLoader
    {
        #region Public Properties

        public PersistenceType PersistenceType { get; set; }

        #endregion Public Properties

        #region Protected Constructors

        protected ToolLoader()
        {
        }

        #endregion Protected Constructors

        #region Public Methods

        /// <summary>
        /// Overrides must assign the out value on every return path, even when they return false.
        /// </summary>
        public abstract bool Load(string theTooName, out ToolLibraryData theToolLibraryData);

        public abstract bool Save(string theTooName, ToolLibraryData theToolLibraryData);

        #endregion Public Methods
    }
}
