using System;
using System.Threading;


namespace ValmeVan
{
    #region public class LPKFIPOpProcessorStratBase<TResults> : IIPOpProcessorStrat<TResults> where TResults : IResultBase
    public abstract class LPKFIPOpProcessorStratBase<TResults> : IIPOpProcessorStrat<TResults>, IDisposable
                    where TResults : class, IResultBase, new()
    {
        #region private Member
        private object m_lock;

        #endregion

        #region protected Member
        protected IIPOpProcessor m_pProcessor;
        protected TResults m_pResults;
        protected IResultBase m_pResultBase;
        #endregion

        #region abstract methods
        /// <summary>
        /// Reports validity through bValid. The processor calls this under its own lock after all
        /// ops have run and keeps the outcome in its m_bValid.
        /// </summary>
        public abstract int Calc(ref bool bValid);

        /// <summary>
        /// Called from the processor's ClearResults, which also runs at the start of every Execute.
        /// </summary>
        public abstract void ClearResults();
        #endregion

        #region public methods

        public virtual IIPOpProcessor Processor
        {
            get
            {
                IIPOpProcessor pProcessor = null;
                Lock();
                pProcessor = m_pProcessor;
                Unlock();
                return pProcessor;
            }
            set
            {
                Lock();
                // The processor assigns itself here at the start of every Execute, before Calc
                // runs.
                m_pProcessor = value;
                Unlock();
            }
        }

        public virtual TResults Results
        {
            get
            {
                TResults res;
                Lock();
                res = m_pResults;
                Unlock();

                return res;
            }
        }

        public virtual IResultBase ResultBase
        {
            get
            {
                IResultBase res;
                // Reads through Results, so the read is locked. The cast always succeeds because
                // TResults is constrained to IResultBase.
                res = (IResultBase)Results;
                
                return res;
            }
        }


        public LPKFIPOpProcessorStratBase()
        {
            m_lock = new object();
            // The new() constraint lets the result object exist from construction, so Results is
            // never null before the first Calc. It starts out invalid.
            m_pResults = new TResults();
            // Refers to the same object as m_pResults.
            m_pResultBase = (IResultBase)m_pResults;
            m_pResultBase.Valid = false;

            m_pProcessor = null;
            
        }

        ~LPKFIPOpProcessorStratBase()
        {
            Dispose(false);
        }
        #endregion

        private void CleanUp()
        {
            IDisposable disposable;
            disposable = m_lock as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }
        #region private Methods
        /// <summary>
        /// lock function
        /// </summary>
        protected void Lock()
        {
            Monitor.Enter(m_lock);
        }
        
        /// <summary>
        /// this is the base for Unlock which undone lock
        /// </summary>
        protected void Unlock()
        {
            Monitor.Exit(m_lock);
        }
        #endregion


        #region IDisposable Members

        protected virtual void Dispose(bool bDisposing)
        {
            if (bDisposing == true)
            {
                // Free the state of managed objects (call Dispose()).
                CleanUp();
            }
            else
            {
                // Free the state of managed objects (call Dispose()).
                // (nothing to do in here, as the managed resources are kept alive by GC)

                // Free the state of unmanaged objects (call Finalizer).
                CleanUp();
            }
        }

        public void Dispose()
        {
            // Dispose of the managed and unmanaged resources.
            Dispose(true);

            // Tell the garbage collector not to call the Finalizer.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
    #endregion
}
