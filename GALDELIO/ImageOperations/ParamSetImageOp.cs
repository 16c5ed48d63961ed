/*
 * Keeps a keyed map of line-finder parameter sets (CLFParamSetMap) plus the key of the one handed
 * to the image operation in m_pOp. A subclass must call InitInternal first; until m_pOp is set,
 * most methods return IMGOP_NOT_INITIALIZED or -2 and do nothing. Init runs InitializeParamSets,
 * which loads every set from file through LoadAllParams, falls back to a "default" set when none
 * is found, and activates the first key. Map access is wrapped in the base Lock/Unlock. The
 * *_SpecificHandling methods are no-op hooks that subclasses can override to add work after a
 * load, save or activation.
 */
using System;
using Infrastructure;
using JallaNex;
using DeviceError;
using ValmeVan;

namespace ImageOperations
{
    public abstract class ParamSetImageOp : ValmeVanBase, IParamSetMapGeneric<LPKFIPParamSet<LPKFLFParams>>
    {
        /// <summary>
        /// The flag stays false only if an assignment throws, and then the base is disposed before
        /// the exception leaves the constructor.
        /// </summary>
        public ParamSetImageOp()
        {
            bool bRet = false;
            try
            {
                m_pOp = null;
                m_pParamSetMap = null;
                m_strActParamsKey = "";
                bRet = true;
            }
            finally
            {
                if ( bRet == false )
                {
                    base.Dispose( true );
                }
            }
        }

        /// <summary>
        /// Returns -2 before InitInternal, -1 when no set was loaded or no active key was chosen,
        /// and 0 once the first key is active.
        /// </summary>
        public virtual int Init()
        {
            if ( m_pOp == null )
            {
                return -2;
            }

            int nKeyCount = 0;

            string strActKey;

            strActKey = InitializeParamSets( ref nKeyCount );

            if ( nKeyCount < 1
                    || strActKey == null )
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        public virtual string ParamFilePath
        {
            // These use m_pParamSetMap without a check, so they need InitInternal to have run.
            set
            {
                Lock();
                m_pParamSetMap.SetParamFilePath( value );
                Unlock();
            }
            get
            {
                string path = null;
                Lock();
                path = m_pParamSetMap.GetParamFilePath();
                Unlock();
                return path;
            }
        }

        public virtual string ParamFileName
        {
            get
            {
                string path = null;
                Lock();
                path = m_pParamSetMap.GetParamFileName();
                Unlock();
                return path;
            }
        }

        /// <summary>
        /// Copies the set from pParamClass into the map under strKey; a refusal by the map becomes
        /// IMGOP_ERROR_ACCESS. Unlike the removal and load methods, this call is not wrapped in
        /// Lock.
        /// </summary>
        public virtual int AddParamSet( string strKey, JallaNex.LPKFIPParamSet<LPKFLFParams> pParamClass )
        {
            if ( m_pOp == null )
            {
                return IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
            }

            if ( m_pParamSetMap.MakeAndAddParamSet( strKey, pParamClass.ParamSet, false )
                    == false )
            {
                return IImageOpBaseErrors.IMGOP_ERROR_ACCESS;
            }

            return IImageOpBaseErrors.IMGOP_NOERR;
        }

        public virtual int AddDefaultParamSet( string strKey )
        {
            if ( m_pOp == null )
            {
                return IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
            }

            // A new CLPKFLFParams provides the set stored under strKey.
            CLPKFLFParams pParams = new CLPKFLFParams();

            if ( m_pParamSetMap.MakeAndAddParamSet( strKey, pParams.ParamSet, false ) == false )
            {
                return IImageOpBaseErrors.IMGOP_ERROR_ACCESS;
            }

            return IImageOpBaseErrors.IMGOP_NOERR;
        }

        public virtual event DeviceDelegates.ValueChangedDelegate<string> EvActiveParamSetChanged;

        /// <summary>
        /// Reads the event once into a local, so a concurrent unsubscribe cannot null it between
        /// the check and the call.
        /// </summary>
        virtual protected void raise_EvActiveParamSetChanged( string value0 )
        {
            DeviceDelegates.ValueChangedDelegate<string> handler = EvActiveParamSetChanged;

            if ( handler != null )
            {
                handler( value0 );
            }
        }

        public virtual void RemoveAllParams()
        {
            if ( m_pOp == null )
            {
                return;
            }

            Lock();
            m_pParamSetMap.RemoveAll();
            Unlock();
        }

        /// <summary>
        /// A key the map cannot remove yields IMGOP_INVALID_PARAMETER.
        /// </summary>
        public virtual int RemoveParams( string strKey )
        {
            if ( m_pOp == null )
            {
                return IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
            }

            Lock();
            bool bRes = m_pParamSetMap.Remove( strKey );
            Unlock();

            if ( !bRes )
            {
                return IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;
            }

            return IImageOpBaseErrors.IMGOP_NOERR;
        }

        public virtual int LoadParams( string strKey )
        {
            if ( m_pOp == null )
            {
                return IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
            }

            // A new CLPKFLFParams is the target for the stored data. Unlock sits in finally so a
            // throwing Load does not leave the lock held, and only a successful load reaches
            // Load_SpecificHandling.
            CLPKFLFParams pParams = new CLPKFLFParams();

            Lock();
            bool bRes;
            try
            {
                bRes = m_pParamSetMap.Load( strKey, pParams.ParamSet );
            }
            finally
            {
                Unlock();
            }

            if ( !bRes )
            {
                return IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;
            }

            return Load_SpecificHandling( strKey );
        }

        public virtual int SaveParams( string strKey )
        {
            if ( m_pOp == null )
            {
                return IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
            }

            Lock();
            bool bRes;
            try
            {
                // A failed save returns IMGOP_INVALID_PARAMETER before Save_SpecificHandling is
                // reached.
                bRes = m_pParamSetMap.Save( strKey );
            }
            finally
            {
                Unlock();
            }

            if ( !bRes )
            {
                return IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;
            }

            return Save_SpecificHandling( strKey );
        }

        public virtual int LoadAllParams( ref int nKeyCount )
        {
            if ( m_pOp == null )
            {
                return IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
            }

            CLPKFLFParams pParams = new CLPKFLFParams();

            Lock();
            try
            {
                // InitMapFromFile returns the number of sets read, using pParams.ParamSet as the
                // template.
                nKeyCount = m_pParamSetMap.InitMapFromFile( pParams.ParamSet );
            }
            finally
            {
                Unlock();
            }
            // With nothing loaded, a "default" set is added and activated. The call still returns
            // IMGOP_INVALID_PARAMETER, and nKeyCount keeps the value the file load gave, so
            // callers see failure even though a usable set exists.
            if ( nKeyCount < 1 )
            {
                AddDefaultParamSet( "default" );
                ActivateParams( "default" );
                return IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;
            }

            return LoadAll_SpecificHandling( ref nKeyCount );
        }

        public virtual int NumParamSets
        {
            get
            {
                Lock(  );
                int ret=m_pParamSetMap.GetNumParamSets();
                Unlock(  );

                return ret;
            }
        }

        public virtual void set_ParamClass( string strKey, JallaNex.LPKFIPParamSet<LPKFLFParams> pParamClass )
        {
            Lock();
            bool bRez = m_pParamSetMap.SetParamSet( strKey, pParamClass.ParamSet );
            Unlock();
        }

        /// <summary>
        /// IndexerName exposes the indexer as Key to callers that use named indexers, such as COM;
        /// it returns the key at position nIdx in the map's order.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Key")]
        public virtual string this[int nIdx]
        {
            get
            {
                string key = null;
                Lock();
                key = m_pParamSetMap.GetKeyName(nIdx);
                Unlock();
                return key;
            }
        }
        public virtual string ActKey
        {
            get
            {
                // An unset or empty active key gives "", never null.
                string ret = null;
                ret = "";
                Lock();
                if(string.IsNullOrEmpty(m_strActParamsKey)==false)
                {
                    ret = string.Copy(m_strActParamsKey);
                }
                Unlock();
                return ret;
            }
        }

        public virtual int SaveAllParams()
        {
            if (m_pOp == null)
            {
                return IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
            }

            bool bRes = false;
            Lock();
            try
            {
                bRes = m_pParamSetMap.SaveAll();
            }
            finally
            {
                Unlock();
            }

            // A failed SaveAll maps to IMGOP_UNKNOWN_ERROR, not to IMGOP_INVALID_PARAMETER as the
            // single-key save does.
            if (bRes == false)
            {
                return IImageOpBaseErrors.IMGOP_UNKNOWN_ERROR;
            }

            return SaveAll_SpecificHandling();
        }

        public virtual string InitializeParamSets(ref int nKeyCount)
        {
            string strActKey = null;
            if ( m_pOp == null )
            {
                return null;
            }
            bool res = true;
            strActKey = null;

            // LoadAllParams and ActivateParams below call Lock again while this lock is held, so
            // Lock must let the same thread re-enter.
            Lock( );
            try
            {
            LoadAllParams(ref nKeyCount);

            // Example: a file with no sets gives nKeyCount 0. LoadAllParams has already added and
            // activated "default", so NumParamSets is 1 and no message box appears. res becomes
            // false and null is returned, which Init reports as -1. The message box shows only
            // when even the default set could not be added.
            if ( nKeyCount < 1 )
            {
                if ( NumParamSets < 1 )
                {
		            System.Windows.Forms.MessageBox.Show( "SyriZaOpConfigImpl_T::InitializeParamSets: Could neither load parameter sets from file nor create default param set!" );
                }
                res = false;
            }
            else
            {
                // With sets loaded, the first key by index becomes the active one.
                strActKey = string.Copy(this[0]);
                if ( strActKey == null )
                {
                    res = false;
                }
            }

            if ( res )
            {
                m_strActParamsKey=string.Copy(strActKey);
                
                ActivateParams(m_strActParamsKey);
            }
            }
            finally
            {
                Unlock( );
            }

            return strActKey;
        }

        /// <summary>
        /// The default hooks succeed without doing anything; overrides decide the final return
        /// value of LoadParams, SaveParams, LoadAllParams and SaveAllParams.
        /// </summary>
        virtual protected int Load_SpecificHandling( string strKey )
        {
            return IImageOpBaseErrors.IMGOP_NOERR;
        }
        virtual protected int Save_SpecificHandling( string strKey )
        {
            return IImageOpBaseErrors.IMGOP_NOERR;
        }
        virtual protected int LoadAll_SpecificHandling( ref int nKeyCount )
        {
            return IImageOpBaseErrors.IMGOP_NOERR;
        }
        virtual protected int SaveAll_SpecificHandling()
        {
            return IImageOpBaseErrors.IMGOP_NOERR;
        }

        // The stored set as a parameter class; null for an unknown key.
        public virtual LPKFIPParamSet<LPKFLFParams> get_ParamClass( string strKey )
        {
            Lock();
            var pSet = m_pParamSetMap.Get( strKey );
            Unlock();
            if ( pSet == null )
            {
                return null;
            }
            // Each call wraps the stored set in a new CLPKFLFParams object.
            CLPKFLFParams pParams = new CLPKFLFParams();
            pParams.ParamSet = (LPKFLFParams)pSet.ParamSetRef;
            return pParams;
        }

        // Hands the set to the operation and makes it the active one; the change is announced when the key changes.
        public virtual int ActivateParams( string strKey )
        {
            if ( m_pOp == null )
            {
                return IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
            }
            LPKFIPParamSet<LPKFLFParams> pParams = get_ParamClass( strKey );
            if ( pParams == null )
            {
                return IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;
            }
            Lock();
            m_pOp.SetIPOpParams( pParams );
            // The comparison happens before the overwrite. Re-activating the current key still
            // passes its parameters to m_pOp and runs the hook, but raises no event; the event
            // itself fires after Unlock.
            bool bChanged = m_strActParamsKey != strKey;
            m_strActParamsKey = string.Copy( strKey );
            Unlock();
            if ( bChanged )
            {
                raise_EvActiveParamSetChanged( strKey );
            }
            return ActivateParams_SpecificHandling( strKey );
        }

        virtual protected int ActivateParams_SpecificHandling( string strKey )
        {
            return IImageOpBaseErrors.IMGOP_NOERR;
        }

        /// <summary>
        /// Must be called before any other member: it supplies the operation and creates, for
        /// strSection and strRoot, the map that every other method uses.
        /// </summary>
        protected void InitInternal( IImageOp<LPKFLFParams> pOp, string strSection, string strRoot )
        {
            m_pOp = pOp;
            m_pParamSetMap = new CLFParamSetMap( strSection, strRoot );
        }

        private CLFParamSetMap    m_pParamSetMap;

        private string            m_strActParamsKey;
        protected IImageOp<LPKFLFParams>    m_pOp;

        #region IDisposable Members

        /// <summary>
        /// Disposes the map through IDisposable only when InitInternal created it.
        /// </summary>
        private void releaseParamSetMap()
        {
            if (m_pParamSetMap != null)
            {
                IDisposable res = m_pParamSetMap as IDisposable;
                res.Dispose();
            }
        }

        override protected void Dispose(bool b)
        {
            // Both branches release the map the same way; the finally blocks dispose the base even
            // if that release throws.
            if (b)
            {
                try
                {
                    releaseParamSetMap();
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
                    releaseParamSetMap();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        #endregion
    }
}
