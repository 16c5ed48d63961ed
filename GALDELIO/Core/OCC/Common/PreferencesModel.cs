namespace GALDELIO.Core.OCC.Common
{
    #region Using

    using System.Xml;
    using System.Drawing;
    using GALDELIO.Core.IContracts;

    #endregion

    /// <summary>
    /// This class implements the IPreferencesModelBase interface
    /// </summary>    
    public unsafe partial class PreferencesModel : BaseModel, IPreferencesModelBase
    {
        #region IPreferencesModel Members

        #region Constructor
        
        /// <summary>
        /// Creates the model for the given document
        /// </summary>
        public PreferencesModel(OccDocument theDocument)
            : base(theDocument)
        {
            // A null document leaves myModel null, so later native access must check for it.
            myModel = null;
            if (theDocument == null)
            {
                return;
            }
            myModel = theDocument.Model();
        }

        #endregion
        
        #region IPreferencesModel Implementation

        /// <summary>
        /// Document associated with this instance (host)
        /// </summary>
        public override OccDocument Document 
        {
            set
            {
                // The native model is refreshed before the base document is replaced, so both
                // always refer to the same document.
                myModel = null;
                if (value != null)
                {
                    myModel = value.Model();
                }
                base.Document = value;
            }

        }

        /// <summary>
        /// Returns the color stored for the given parameter, or an empty color if the stored value is -1.
        /// </summary>
        /// <param name="containerName"></param>
        /// <param name="paramName"></param>
        /// <returns></returns>
        public virtual Color GetColorValue(string containerName, string paramName)
        {
            Color returnValue;
            int paramValue = GetIntegerValue(containerName, paramName);
            // -1 stands for "no colour" and maps to Color.Empty; any other integer is read as a
            // packed ARGB value.
            if (paramValue == -1)
            {
                returnValue = Color.Empty;
            }
            else
            {
                returnValue = Color.FromArgb(paramValue);
            }
            return returnValue;
        }

        /// <summary>
        /// Stores the color as its ARGB value.
        /// </summary>
        /// <param name="paramName"></param>
        public virtual void SetValue(Color value, string containerName, string paramName)
        {
            // Stores the ARGB integer; note Color.Empty packs to 0, not -1, so it is read back as
            // transparent black rather than empty.
            SetValue(value.ToArgb(), containerName, paramName);
        }

        /// <summary>
        /// Does nothing in this class; subclasses may override.
        /// </summary>
        public virtual void SynchronizeData(bool loadPreviousSettings)
        {
        }

        /// <summary>
        /// Returns true, if the settings exist, false otherwise.
        /// </summary>
        /// <param name="moduleName"></param>
        /// <returns></returns>
        public virtual bool SettingsExist(string moduleName)
        {
            // Always returns false here; the same applies to SectionExists and KeyExists, which
            // subclasses may override.
            return false;
        }

        /// <summary>
        /// Checks if a certain section/key exists.
        /// </summary>
        /// <param name="moduleName">the name of the module, or "" if the current module should be taken</param>
        /// <param name="sectionName">name of the section to check</param>
        /// <returns>true, if this section exists</returns>
        public virtual bool SectionExists(string moduleName, string sectionName)
        {
            return false;
        }

        /// <summary>
        /// Checks if a certain section/key exists.
        /// </summary>
        /// <param name="moduleName">the name of the module, or "" if the current module should be taken</param>
        /// <param name="sectionName">name of the section to check</param>
        /// <returns>true, if this section exists</returns>
        public virtual bool KeyExists(string moduleName, string sectionName, string keyName)
        {
            return false;
        }

        /// <summary>
        /// Value of the menu node
        /// </summary>
        /// <remarks>
        /// Implemented obsolete :: Preferences is not using this member.
        /// </remarks>
        public virtual XmlNode MenuNode 
        {
            // Always returns null, and the setter discards the value.
            get 
            {
                XmlNode returnValue = null;
                return returnValue;
            }
            set { }
        }

        #endregion

        #region Regions

        #region Model

        private ModelNative* myModel;

        #endregion
                        
        #endregion  

        #endregion
    }
}
