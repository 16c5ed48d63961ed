/*
 * Defines the abstract persistence strategy that parameter sets read and write through. Derived
 * classes implement loading as a string, typed loading with a default value and a data size, and
 * saving. Typed loading returns the value and also reports success through a ref flag. Disposal
 * runs this class's own cleanup first and then the base class cleanup.
 */
using System;

namespace Infrastructure
{
    //--------------------------------------
    internal abstract class PersistStrategyBase : ILPKFPersistStrat
    {
        public PersistStrategyBase(string strFileName, string strSection)
            : base(strFileName, strSection)
        {
        }
        public abstract string LoadAsString(string strKey);
        public abstract System.ValueType Load(string strKey, System.ValueType defVal, int nSizeData, ref bool ret);
        public abstract bool Save(string strKey, System.ValueType pData, int nSizeData);

        private void DisposeUnmanagedResources()
        {
        }

        private void DisposeManagedResources()
        {
            DisposeUnmanagedResources();
        }

        /// <summary>
        /// The finally blocks make the base class dispose run even if the local cleanup throws.
        /// </summary>
        protected override void Dispose(bool a_bManagedRes)
        {
            if (a_bManagedRes)
            {
                try
                {
                    DisposeManagedResources();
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
                    // try cleanup unmanaged resources
                    DisposeUnmanagedResources();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }   // PersistStrategyBase
}
