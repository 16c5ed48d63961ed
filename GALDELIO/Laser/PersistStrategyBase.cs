using DeviceError;

namespace Laser
{
    #region abst persist strat
    /// <summary>
    /// abstract persist strategy class
    /// </summary>
    internal abstract class PersistStrategyBase : ILPKFPersistStrat
    {
        #region abstract methods
        /// <summary>
        /// persist strategy load
        /// </summary>
        /// <param name="strKey">key identifier</param>
        /// <param name="ret">get operation success</param>
        /// <returns></returns>
        public abstract string Load(string strKey, ref bool ret);
        /// <summary>
        /// persist strategy save
        /// </summary>
        /// <param name="strKey">key identifier</param>
        /// <param name="pData">data</param>
        /// <returns>save operation success</returns>
        public abstract bool Save(string strKey, string pData);
        #endregion

        #region dispose
        /// <summary>
        /// Nothing unmanaged is held here, so this step does no work; it stays as the single place
        /// both dispose paths reach.
        /// </summary>
        private void CleanUpUnmanaged()
{
}

private void CleanUpManaged()
{
    CleanUpUnmanaged();
}

/// <summary>
/// Both branches end in base.Dispose, so the base cleanup runs even if the local cleanup throws.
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
        #endregion
    }
    #endregion
}
