using GALDELIO.Core.Client.IContracts.Enumerations.Mode;

namespace GALDELIO.Core.ToolLibrary.Deprecated
{
    /// <summary>
    /// Filter for pritalio tools
    /// </summary>
    public class PritalioToolsFilter
    {
        #region Properties

        /// <summary>
        /// Gets or sets the type of the spindle to be filtered for
        /// </summary>
        public SpindleType SpindleType
        {
            // Returns SpindleType.Undefined until a value is assigned.
            get { return m_SpindleType; }
            // Any enum value is accepted, including Undefined and values outside the declared
            // members.
            set { m_SpindleType = value; }
        }

        /// <summary>
        /// Gets or sets the GUID of the material to be filtered for
        /// </summary>
        public string MaterialGUID
        {
            // Stays null until a caller assigns it, so readers must handle a null material GUID.
            get { return m_MaterialGUID; }
            // No validation is done here; null, empty or malformed strings are stored as given.
            set { m_MaterialGUID = value; }
        }

        #endregion

        #region Private storage

        /// <summary>
        /// The spindle type to be filtered for
        /// </summary>
        private SpindleType m_SpindleType = SpindleType.Undefined;

        /// <summary>
        /// The material GUID to be filtered for
        /// </summary>
        private string m_MaterialGUID = null;

        #endregion
    }
}
