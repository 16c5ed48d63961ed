using System;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

namespace GALDELIO.Core.ToolLibrary
{
    abstract class ToolLibraryFactory
    {
        #region public members

        /// <summary>
        /// the loader inheriting class
        /// </summary>
        public ToolLoader m_ToolLoader;

        #endregion
        #region abstract methods
        /// <summary>
        /// Creates the <see cref="ControllerFormMain"/> for the specific tool library.
        /// This is the main entry point to the tool library.
        /// </summary>
        /// <param name="theToolDataHandler">The tool data handler.</param>
        /// <returns>The created ControllerFormMain</returns>
        public abstract ControllerFormMain CreateControllerFormMain(ToolDataHandler theToolDataHandler);

        /// <summary>
        /// Creates the <see cref="ToolValidator"/> for the
        /// system configuration factored.
        /// </summary>
        /// <returns>ToolValidator</returns>
        public abstract ToolValidator CreateToolValidator();
        #endregion
        #region public properties
        /// <summary>
        /// Gets or sets the persistence type.
        /// </summary>
        /// <value>The persistence type.</value>
        public PersistenceType PersistenceType
        {
            // The value lives in a static field, so every factory instance reads and writes the
            // same persistence type.
            get { return ToolLibraryFactory.m_PersistenceType; }
            set { ToolLibraryFactory.m_PersistenceType = value; }
        }

        #endregion

        #region static members

        /// <summary>
        /// the SystemConfigurationType the LibrarFactory was created with.
        /// </summary>
        static private SystemConfigurationType m_SystemConfigurationType;

        /// <summary>
        /// the ToolLibraryFactory
        /// </summary>
        static private ToolLibraryFactory m_ToolLibraryFactory;

        /// <summary>
        /// the PersitenceType
        /// </summary>
        private static PersistenceType m_PersistenceType;

        #endregion
        #region public factory and properties methods

        /// <summary>
        /// Gets or sets the system configuration type.
        /// </summary>
        /// <value>The system configuration type.</value>
        static internal SystemConfigurationType SystemConfigurationType
        {
            get { return ToolLibraryFactory.m_SystemConfigurationType; }
            set { ToolLibraryFactory.m_SystemConfigurationType = value; }
        }

        /// <summary>
        /// Creates the tool loader.
        /// </summary>
        /// <param name="thePersistenceType">Type of the persistence.</param>
        /// <returns></returns>
        public ToolLoader CreateToolLoader(PersistenceType thePersistenceType)
        {
            // The persistence type is recorded even when no loader can be made for it.
            m_PersistenceType = thePersistenceType;

            switch (thePersistenceType)
            {
                case PersistenceType.XML:
                    // The choice of loader depends on the configuration type set by the last
                    // GetFactory call or the static property.
                    if (m_SystemConfigurationType == SystemConfigurationType.Pritalio)
                    {
                        // For Pritalio the XML loader is wrapped in a PritalioLoader rather than
                        // used on its own.
                        return new PritalioLoader(new ToolLoaderXML());                        
                    }
                    else
                    {
                        return new ToolLoaderXML();
                    }

                // Only XML persistence is handled; every other type gives a null loader.
                default:
                    break;
            }

            return null;
        }
        /// <summary>
        /// Gets the current factory.
        /// </summary>
        /// <value>The current factory.</value>
        static internal ToolLibraryFactory CurrentFactory
        {
            get { return m_ToolLibraryFactory; }
        }

        /// <summary>
        /// Gets the factory object and initiates the members.
        /// </summary>
        /// <param name="theSystemConfigurationType">systemconfiguration</param>
        /// <returns>LibraryFactory Object</returns>
        static internal ToolLibraryFactory GetFactory(SystemConfigurationType theSystemConfigurationType)
        {
            // The configuration type is stored before the switch, so it is kept even when no
            // factory matches.
            m_SystemConfigurationType = theSystemConfigurationType;
            switch (theSystemConfigurationType)
            {
                case SystemConfigurationType.ProtoLaser_R:
                case SystemConfigurationType.ProtoLaser_S:
                case SystemConfigurationType.ProtoLaser_SV:
                case SystemConfigurationType.ProtoLaser_U:
                case SystemConfigurationType.ProtoLaser_LD:
                case SystemConfigurationType.ProtoLaser_H_SF4:
                case SystemConfigurationType.ProtoLaser_ST:
                case SystemConfigurationType.ProtoLaser_TD2:
                case SystemConfigurationType.ProtoLaser_H:
                // All these laser types and ProtoMill_S share the same fusion factory.
                case SystemConfigurationType.ProtoMill_S:
                    // fallthrough is intended
                    m_ToolLibraryFactory = new FusionFactory();
                    break;

                case SystemConfigurationType.Pritalio:
                    m_ToolLibraryFactory = new PritalioFactory();
                    break;

                case SystemConfigurationType.ProtoLaser:
                    m_ToolLibraryFactory = new ProtoLaserFactory();
                    break;

                default:
                    // Unknown configuration types clear the current factory, so CurrentFactory
                    // becomes null and callers must check for it.
                    m_ToolLibraryFactory = null;
                    break;
            }
            // The new factory replaces any earlier one, so all later callers of CurrentFactory see
            // the last configuration passed in.
            return CurrentFactory;
        }
        #endregion
    }
}
