/*
 * Binds one key name to a persistence strategy so callers can store and fetch a string value
 * without passing the key each time. The constructor hands the key to the base class and keeps the
 * strategy. Write and Read forward the inherited key to the strategy's Save and Load. Dispose runs
 * local cleanup, then always chains to the base class.
 */
using DeviceError;

namespace Laser
{
    #region ILPKFPersistParam implementation
    /// <summary>
    /// implementation of ILPKFPersistParam
    /// </summary>
    internal class PersistedParameter : ILPKFPersistParam
    {
        #region members

        /// <summary>
        /// Strategy that Write and Read delegate to; it must be non-null before either is called.
        /// </summary>
        protected PersistStrategyBase m_pPersist = null;

        #endregion

        //======================================================================================//
        //                                      c'tors & d'tor                                  //
        //======================================================================================//

        /// <summary>
        /// c'tor
        /// </summary>
        /// <param name="strKeyName">key identifier</param>
        /// <param name="pPersist">pointer to ILPKFPersistStrat to work with</param>
        public PersistedParameter(string strKeyName, PersistStrategyBase pPersist)
            : base(strKeyName)
        {
            // base.Dispose(true) runs only if the body throws before succeeded becomes true, so a
            // half-built object still releases its base state.
            bool succeeded = false;
            try
            {
                m_pPersist = pPersist;
                succeeded = true;
            }
            finally{
                if(!succeeded)base.Dispose ( true  );
            }
        }
        /// <summary>
        /// Leaves the strategy null, so a strategy has to be set on m_pPersist before Write or Read
        /// is used.
        /// </summary>
        public PersistedParameter()
        {
            bool succeeded = false;
            try
            {
                m_pPersist= null;
                succeeded = true;
            }
            finally{
                if(!succeeded)base.Dispose ( true  );
            }
        }

        //======================================================================================//
        //                                  public methods                                      //
        //======================================================================================//

        private void CleanUpUnmanaged()
{
}

private void CleanUpManaged()
{
    CleanUpUnmanaged();
}
        /// <summary>
        /// Write data. invoke ILPKFPersistStrat.Save()
        /// </summary>
        /// <param name="val">the data to store</param>
        /// <returns>write operation success</returns>
        public virtual bool Write(string val)
        {
            // m_strKeyName comes from the base class, filled from strKeyName in the first
            // constructor.
            bool result = m_pPersist.Save(m_strKeyName, val);
            return result;
        }

        /// <summary>
        /// Read data. invoke ILPKFPersistStrat.Load()
        /// </summary>
        /// <param name="ret">get operation success</param>
        /// <returns>the data to restore</returns>
        public virtual string Read(ref bool ret)
        {
            string strData= "" ;
            // The empty string is overwritten here; Load sets ret by reference to report whether
            // the read succeeded.
            strData = m_pPersist.Load(m_strKeyName, ref ret);
            return strData;
        }
        /// <summary>
        /// The finally blocks make base.Dispose run even if local cleanup throws; disposing true
        /// also runs the unmanaged cleanup through CleanUpManaged.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    CleanUpManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    CleanUpUnmanaged();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
    #endregion
}
