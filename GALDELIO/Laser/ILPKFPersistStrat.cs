using System;

namespace Laser
{
    /// <summary>
    /// Base class for LatestObjectNames FIle/Section Strategy 
    /// </summary>
    internal class ILPKFPersistStrat : IDisposable
    {
        /// <summary>
        /// Filename of persistence
        /// </summary>
        protected string m_strFileName;
        /// <summary>
        /// Name of section of file for persistence
        /// </summary>
        protected string m_strSection;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="strFileName">Filename of persistence</param>
        /// <param name="strSection">Name of section of file for persistence</param>
        public ILPKFPersistStrat(string strFileName, string strSection)
        {
            // String.Copy makes a separate string instance, so these fields never share a
            // reference with the caller's argument. A null argument throws ArgumentNullException
            // here.
            m_strFileName = String.Copy(strFileName);
            m_strSection = String.Copy(strSection);
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ILPKFPersistStrat()
        {
            // The default file name is an absolute path at the root of drive C, so saving with
            // these defaults needs write access there.
            m_strFileName = String.Copy("c:\\ILPKFPersistStrat_default.txt");
            m_strSection = String.Copy("ILPKFPersistStrat_defaultsection");
        }

        #region Dispose pattern implementation
        /// <summary>
        /// Both the Dispose path and the finalizer end here, and it is empty, so this class holds
        /// nothing that needs releasing. Cleanup that derived classes need belongs in an override
        /// of Dispose(bool).
        /// </summary>
        private void __dtor()
        {

        }

        /// <summary>
        /// Dispose bodies that inherit from this base
        /// </summary>
        private void DisposeBodies()
        {
            __dtor();
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~ILPKFPersistStrat()
        {
            // The finalizer runs only if Dispose was never called, because Dispose suppresses
            // finalization.
            __dtor();
        }

		/// <summary>
		/// Access to member
		/// </summary>
		/// <returns>m_strFileName</returns>
		public string GetFileName()
		{
			return m_strFileName;
		}

		/// <summary>
		/// Access to member
		/// </summary>
		/// <returns>m_strSection</returns>
		public string GetSection()
		{
			return m_strSection;
		}

		/// <summary>
		/// Releases the resources of this object
		/// </summary>
		/// <param name="disposing">true if called by users</param>
        protected virtual void Dispose(Boolean disposing)
        {
            // Dispose Bodies that inherit from this base
            if (disposing)
                DisposeBodies();
            // Clean up Memory
            else
                __dtor();
        }

        /// <summary>
        /// To be called by users
        /// </summary>
        public void Dispose()
        {
            // Dispose of this object
            Dispose(true);
            // Finalization is suppressed only after Dispose(true) returns. If that call throws,
            // the finalizer still runs later.
            GC.SuppressFinalize(this); //prevents Collector from running
        }

        #endregion
    }
}
