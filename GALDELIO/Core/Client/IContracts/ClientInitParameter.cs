/*
 * Holds the settings a client module is started with: which module and instance, the user level, a
 * config file path, persistence and system configuration types, and a loose list of extra values.
 * The constructors fill the fields in one step, and each public property reads or replaces one
 * field afterwards with no checks.
 */
using System.Collections.Generic;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

namespace GALDELIO.Core.Client.IContracts
{
    public class ClientInitParameter
    {
        #region Public Operations

        /// <summary>
        /// Leaves every field at its default: null for the config file and value list, zero for the
        /// index, and the zero value of each enum.
        /// </summary>
        public ClientInitParameter()
        {
        }

        /// <summary>
        /// Does nothing and releases nothing; because it is virtual, a derived class can override
        /// it to add cleanup.
        /// </summary>
        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Sets every field except the persistence and system configuration types, which keep their
        /// enum zero values unless set later through their properties.
        /// </summary>
        public ClientInitParameter(ModuleID theModuleID, int theInstanceIndex, UserLevel theUserLevel, string theConfigFile, IList<object> theValueList)
        {
            m_ModuleID = theModuleID;
            m_InstanceIndex = theInstanceIndex;
            m_UserLevel = theUserLevel;
            m_ConfigFile = theConfigFile;
            // Keeps the caller's list reference rather than a copy, so later changes to that list
            // show through ValueList.
            m_ValueList = theValueList;
        }

        /// <summary>
        /// Same as the shorter constructor plus the two configuration types; no argument is
        /// validated, so null strings or lists are kept as given.
        /// </summary>
        public ClientInitParameter(ModuleID theModuleID, int theInstanceIndex, PersistenceType thePersistenceType, SystemConfigurationType theSystemConfigurationType, UserLevel theUserLevel, string theConfigFile, IList<object> theValueList)
        {
            m_PersistenceType = thePersistenceType;
            m_SystemConfigurationType = theSystemConfigurationType;
            m_ModuleID = theModuleID;
            m_InstanceIndex = theInstanceIndex;
            m_UserLevel = theUserLevel;
            m_ConfigFile = theConfigFile;
            m_ValueList = theValueList;
        }

        #endregion

        #region Public Accessors

        public string ConfigFile
        {
            get
            {
                return m_ConfigFile;
            }
            set
            {
                m_ConfigFile = value;
            }
        }

        public int InstanceIndex
        {
            get
            {
                return m_InstanceIndex;
            }
            set
            {
                m_InstanceIndex = value;
            }
        }

        public ModuleID ModuleID
        {
            get
            {
                return m_ModuleID;
            }
            set
            {
                m_ModuleID = value;
            }
        }

        public PersistenceType PersistenceType
        {
            get
            {
                return m_PersistenceType;
            }
            set
            {
                m_PersistenceType = value;
            }
        }

        public SystemConfigurationType SystemConfigurationType
        {
            get
            {
                return m_SystemConfigurationType;
            }
            set
            {
                m_SystemConfigurationType = value;
            }
        }

        public UserLevel UserLevel
        {
            get
            {
                return m_UserLevel;
            }
            set
            {
                m_UserLevel = value;
            }
        }

        public IList<object> ValueList
        {
            get
            {
                return m_ValueList;
            }
            set
            {
                m_ValueList = value;
            }
        }
        #endregion

        #region Private Attribues

        /// <summary>
        /// Backing fields, written only by the constructors and the property setters.
        /// </summary>
        private string m_ConfigFile;
        private int m_InstanceIndex;
        private ModuleID m_ModuleID;
        private PersistenceType m_PersistenceType;
        private SystemConfigurationType m_SystemConfigurationType;
        private UserLevel m_UserLevel;
        private IList<object> m_ValueList;

        #endregion
    }
}
