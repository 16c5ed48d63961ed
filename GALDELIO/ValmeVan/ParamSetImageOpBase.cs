using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infrastructure;

namespace ValmeVan
{
    /// <summary>
    /// Abstract base for an image operation that keeps named blob-parameter sets in a map, tracks
    /// which one is active and raises an event when that changes. Subclasses call InitInternal
    /// before anything else; until then every map-based member sees a null map.
    /// </summary>
    public abstract class ParamSetImageOpBase
        : ValmeVanBase, IParamSetMapGeneric<JallaNex.LPKFIPParamSet<GALDELIOBlobParams>>
    {

        #region attributes
        /// <summary>
        /// Created only in InitInternal and released on dispose. The properties and set_ParamClass
        /// use it without a null check, so they throw before InitInternal has run.
        /// </summary>
        private CBlobParamSetMap m_pParamSetMap;
        // the key for the current param set
        private string m_strActParamsKey;
        // the image operation using the params
        protected IImageOp<GALDELIOBlobParams> m_pOp;
        #endregion

        #region attributes_events

        /// <summary>
        /// Handlers are combined and removed under MethodImplOptions.Synchronized, so concurrent
        /// subscribers do not lose each other's delegates.
        /// </summary>
        public
     virtual event DeviceDelegates.ValueChangedDelegate<string>
         EvActiveParamSetChanged
        {
           [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
         add { EvActiveParamSetChangedUWrapperHelper = (DeviceDelegates.ValueChangedDelegate<string>) global::System.Delegate.Combine((global::System.Delegate) EvActiveParamSetChangedUWrapperHelper, (global::System.Delegate) value); }
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
         remove { EvActiveParamSetChangedUWrapperHelper = (DeviceDelegates.ValueChangedDelegate<string>) global::System.Delegate.Remove((global::System.Delegate) EvActiveParamSetChangedUWrapperHelper, (global::System.Delegate) value); }
        }
        [global::System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_EvActiveParamSetChanged(string value)
        {
            // The field is copied to a local first, so a handler removed on another thread after
            // the null check cannot cause a null invocation.
            DeviceDelegates.ValueChangedDelegate<string> h = null;
            h = EvActiveParamSetChangedUWrapperHelper;
            if ((object) h != null)
            {
                h(value);
            }
        }


        private DeviceDelegates.ValueChangedDelegate<string> EvActiveParamSetChangedUWrapperHelper;

        #endregion

        #region methods

        /// <summary>
        /// Sets both the operation and the map. Init and every Add/Load/Save call return "not
        /// initialized" while the operation is still null.
        /// </summary>
        protected void InitInternal(IImageOp<GALDELIOBlobParams> pOp, 
            string strSection,string strRoot)
        {
            m_pOp = pOp;
            m_pParamSetMap = new CBlobParamSetMap(strSection,strRoot);
        }


        /// <summary>
        /// An empty active key means no set has been activated yet; ActKey then returns "".
        /// </summary>
        public ParamSetImageOpBase()
        {
            m_pOp = null;
            m_pParamSetMap = null;
            m_strActParamsKey = "";
        }



        private void m_disposeManagedResources()
        {
            Dispose_m_pParamSetMap();
        }


        /// <summary>
        /// The field is cleared in both branches, so the map is never disposed twice, even when
        /// Dispose runs again.
        /// </summary>
        private void Dispose_m_pParamSetMap()
        {
            if (m_pParamSetMap != null)
            {
                IDisposable tmpDisposable = m_pParamSetMap as IDisposable;
                if (tmpDisposable != null)
                {
                    tmpDisposable.Dispose();
                    m_pParamSetMap = null;
                }
                else
                {
                    m_pParamSetMap = null;
                }
            }
        }

        //----------------------------------------
        /// <summary>
        /// Initializes the parameter sets. It must be called before the image operation
        /// is used, otherwise parameters can not be processed correctly
        /// </summary>
        /// <returns>0 on success, -1 if the initialization failed, -2 if no image operation is set</returns>
        //----------------------------------------
        public virtual int Init()
        {
            int nReturn;
            string resStr = null;
            int nResultNumberParamSets = 0;
            // Checked first so that no map call runs without an operation.
            if (null == m_pOp)
            {
                return -2;
            }
            resStr = InitializeParamSets(ref nResultNumberParamSets);
            // Success needs both at least one loaded set and a first key name. A default set
            // created by LoadAllParams still leaves nKeyCount at zero or below, so that case
            // reports -1.
            if ((nResultNumberParamSets > 0) && (resStr != null))
            {
                nReturn = 0;
            }
            else
            {
                nReturn = -1;
            }
            return nReturn;
        }

        //----------------------------------------
        /// <summary>
        /// Return the file path where parameters are loaded and saved.
        /// </summary>
        /// <returns>NULL if error or the param file path</returns>
        //----------------------------------------
        public virtual string ParamFilePath
        {
            set
            {
                Lock();
                m_pParamSetMap.SetParamFilePath(value);
                Unlock();
            }
            get
            {
                string pRet = null;
                Lock();
                pRet = m_pParamSetMap.GetParamFilePath();
                Unlock();
                return pRet;
            }
        }   // ParamFilePath.Get()

        //----------------------------------------
        /// <summary>
        /// Return the file name where parameters are loaded and saved.
        /// 
        /// </summary>
        /// <returns>NULL if error or the param file name
        /// </returns>
        //----------------------------------------
        public virtual string ParamFileName
        {
            get
            {
                string pRet = null;
                Lock();
                pRet = m_pParamSetMap.GetParamFileName();
                Unlock();
                return pRet;
            }
        }   // ParamFileName.Get()

        //----------------------------------------
        /// <summary>
        /// Add the specified parameter set if the key is not already known. <br>
        /// <br>Call ->ActivateParam to activate the params.
        /// </summary>
        /// <param name="strKey"> </param>
        /// <param name="pParamClass"> </param>
        /// <returns>The status</returns>
        //----------------------------------------
        public virtual Int32 AddParamSet(string strKey, JallaNex.LPKFIPParamSet<GALDELIOBlobParams> pParamClass)
        {
            // check for valid handle
            if (null == m_pOp) return IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
            // The map gets only the boxed value-type struct from the set, not the wrapper class.
            // The final false is passed unchanged to MakeAndAddParamSet. A duplicate key makes the
            // call fail, which is reported as an access error.
            return (m_pParamSetMap.MakeAndAddParamSet(strKey, (System.ValueType)((ILPKFParamSet<GALDELIOBlobParams>)pParamClass).ParamSet, false))
                ? IImageOpBaseErrors.IMGOP_NOERR : IImageOpBaseErrors.IMGOP_ERROR_ACCESS;
        }   // AddParamSet()

        //----------------------------------------
        /// <summary>
        /// Add the specified parameter to the internal map if the key is not already known. 
        /// Initializes the added param set with default values. <br>
        /// <br>Call ->ActivateParam to activate the params.
        /// </summary>
        /// <param name="strKey">The new key to use</param>
        /// <returns>The status</returns>
        //----------------------------------------
        public virtual Int32 AddDefaultParamSet(string strKey)
        {
            // check for valid handle
            if (null == m_pOp) return IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
            // A new CLPKFBlobParams instance provides the default values for the struct.
            CLPKFBlobParams defParam;
            defParam = new CLPKFBlobParams();
            return (m_pParamSetMap.MakeAndAddParamSet(strKey, (System.ValueType)((ILPKFParamSet<GALDELIOBlobParams>)defParam).ParamSet, false))
                ? IImageOpBaseErrors.IMGOP_NOERR : IImageOpBaseErrors.IMGOP_ERROR_ACCESS;
        }

        /// <summary>
        /// Removes all parameter sets previously added to this SyriZaOp
        /// </summary>
        public virtual void RemoveAllParams()
        {
            // check for valid handle
            if (null == m_pOp) return;
            Lock();
            m_pParamSetMap.RemoveAll();
            Unlock();
        }

        //----------------------------------------
        /// <summary>
        /// Remove the specified parameter by its string key
        /// </summary>
        /// <param name="strKey">the key of the parameter set</param>
        /// <returns>The status: ValmeVan.IImageOpBaseErrors.IMGOP_INVALID_PARAMETER | ValmeVan.IImageOpBaseErrors.IMGOP_NOERR</returns>
        //----------------------------------------
        public virtual Int32 RemoveParams(string strKey)
        {
            // check for valid handle
            if (null == m_pOp) return IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
            // delete it
            Lock();
            bool bRet = m_pParamSetMap.Remove(strKey);
            Unlock();
            if (false == bRet) return IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;

            return IImageOpBaseErrors.IMGOP_NOERR;
        }   // RemoveParams()

        //----------------------------------------
        /// <summary>
        /// Read the specified parameter set from the settings file
        /// </summary>
        /// <param name="strKey"> </param>
        /// <returns>The status: ValmeVan.IImageOpBaseErrors.IMGOP_INVALID_PARAMETER | ValmeVan.IImageOpBaseErrors.IMGOP_NOERR</returns>
        //----------------------------------------
        public virtual Int32 LoadParams(string strKey)
        {
            // check for valid handle
            if (null == m_pOp) return IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;

            // The temporary instance supplies the defaults used for any value that the file does
            // not contain.
            CLPKFBlobParams tmpParams = new CLPKFBlobParams();
            Lock();
            bool bRet;
            try
            {
                bRet = m_pParamSetMap.Load(strKey, tmpParams.ParamSet);
            }
            finally
            {
                Unlock();
            }
           // False here means the key is not in the map, so nothing was read and the subclass hook
           // is skipped.
           if (false == bRet) return IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;

            // Runs after Unlock, so a subclass override runs without the lock held.
            return Load_SpecificHandling(strKey);
        }   // LoadParams()

        //----------------------------------------
        /// <summary>
        /// Write the specified parameter set to the settings file
        /// </summary>
        /// <param name="strKey"> </param>
        /// <returns>The status</returns>
        //----------------------------------------
        public virtual Int32 SaveParams(string strKey)
        {
            // check for valid handle

            if (null == m_pOp) return IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
            
            Lock();
            bool bRet;
            try
            {
                bRet = m_pParamSetMap.Save(strKey);
            }
            finally
            {
                Unlock();
            }
            if (false == bRet) return IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;

            return Save_SpecificHandling(strKey);
        }   // SaveParams()

        //----------------------------------------
        /// <summary>
        /// Loads all parameter-sets from the settings file
        /// </summary>
        /// <param name="nKeyCount"> </param>
        /// <returns>The status: ValmeVan.IImageOpBaseErrors.IMGOP_INVALID_PARAMETER | ValmeVan.IImageOpBaseErrors.IMGOP_NOERR</returns>
        //----------------------------------------
        public virtual Int32 LoadAllParams(ref int nKeyCount)
        {
            // check for valid handle
            if (null == m_pOp) return IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;

            CLPKFBlobParams tmpParams = new CLPKFBlobParams();

            //find all keys for this core and add them to this op
            Lock();
            try
            {
                // The map is filled from the file; tmpParams supplies the defaults. A count of zero or
                // less means no stored set was found.
                nKeyCount = m_pParamSetMap.InitMapFromFile((System.ValueType)((ILPKFParamSet<GALDELIOBlobParams>)tmpParams).ParamSet);
            }
            finally
            {
                Unlock();
            }
            // When nothing is stored, a set named "default" is created and activated, but the
            // method still returns an error. Callers must check NumParamSets, not this status, to
            // see whether a set is usable.
            if (nKeyCount <= 0)
            {
                // no default param-set known! create all default map
                AddDefaultParamSet("default");
                // activate the these default params
                ActivateParams("default");
                return IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;
            }

            // The count is passed by ref, so a subclass override may change the number that
            // callers see.
            return LoadAll_SpecificHandling(ref nKeyCount);

        }   // LoadAllParams()

        //----------------------------------------
        /// <summary>
        /// Returns the number of parameter sets previously added to this SyriZaOp
        /// </summary>
        //----------------------------------------
        public virtual int NumParamSets
        {
            get
            {
                int tmp;
                Lock();
                tmp = m_pParamSetMap.GetNumParamSets();
                Unlock();
                return tmp;
            }
        }

        //----------------------------------------
        /// <summary>
        /// Sets the values of the specified parameter set.
        /// </summary>
        /// <param name="strKey"> the key of the parameter set to modify </param>
        /// <param name="pParamClass"> a class instance containing the modified values </param>
        //----------------------------------------
        [global::System.Runtime.CompilerServices.SpecialName]
        public virtual void set_ParamClass(String strKey, JallaNex.LPKFIPParamSet<GALDELIOBlobParams> pParamClass)
        {
            Lock();
            // The map's result is ignored, so a failed update for an unknown key gives no error.
            bool retValue = m_pParamSetMap.SetParamSet(strKey, (System.ValueType)((ILPKFParamSet<GALDELIOBlobParams>)pParamClass).ParamSet);
            Unlock();
        }   // set_ParamClass()

        //----------------------------------------
        /// <summary>
        /// Get the key of the parameter set at the specified position.
        /// </summary>
        /// <param name="nIdx"> the position of the parameter set </param>
        //----------------------------------------
        [global::System.Runtime.CompilerServices.IndexerName("Key")]
        public virtual string this[int nIdx]
        {
            get
            {
                string strKey = null;
                Lock();
                // Keys are ordered by Dictionary enumeration order. That order is not a contract
                // and can change after a removal, so index 0 is not always the first set added.
                strKey = m_pParamSetMap.GetKeyName(nIdx);
                Unlock();
                return strKey;
            }
        }   // Key.Get()


        //----------------------------------------
        /// <summary>
        /// Returns the key of the current param set
        /// </summary>
        /// <returns> the actual key </returns>
        //----------------------------------------
        public virtual string ActKey
        {
            get
            {
                string tmpRetKey = null;
                tmpRetKey = "";
                Lock();
                // A null or empty active key both give "", so callers never receive null.
                if (false == string.IsNullOrEmpty(m_strActParamsKey))
                {
                    tmpRetKey = string.Copy(m_strActParamsKey);
                }
                Unlock();
                return tmpRetKey;

            }
        } // ActKey.Get()

        //----------------------------------------
        /// <summary>
        /// Stores all loaded parameter-sets in the settings file
        /// </summary>
        /// <returns> The status </returns>
        //----------------------------------------
        public virtual Int32 SaveAllParams()
        {
            // check for valid handle
            if (null == m_pOp) return IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
            Lock();
            bool resVal;
            try
            {
                resVal = m_pParamSetMap.SaveAll();
            }
            finally
            {
                Unlock();
            }
            if (false == resVal)
            {
                // ParamSetMap.SaveAll shown here always returns true; a failed write surfaces as
                // an exception from the persisted set instead.
                return IImageOpBaseErrors.IMGOP_UNKNOWN_ERROR;
            }
            return SaveAll_SpecificHandling();

        }   // SaveAllParams()

        //----------------------------------------
        /// <summary>
        /// Loads the parameter sets and activates the first one.
        /// </summary>
        /// <param name="nKeyCount"> </param>
        /// <returns>The string of the first Param Set name </returns>
        //----------------------------------------
        public virtual String InitializeParamSets(ref int nKeyCount)
        {
            // check for valid handle
            if (null == m_pOp)
            {
                return null;
            }
            bool bHasCreatedDefaultParams = true;
            string strFirstParamSetName = null;
            // The lock is taken again by the nested calls. This only works if Lock is re-entrant,
            // as a Monitor is.
            Lock();
            try
            {
            //
            // Befuellen der Parametermap (evtl. Lesen der WR-Settings)
            int nStat = LoadAllParams(ref nKeyCount);
            // Zero keys from the file covers the case where a default set was already created and
            // activated inside LoadAllParams. The message box appears only when even that produced
            // no set.
            if (nKeyCount < 1)
            {
                if (NumParamSets < 1)
                {
                    MessageBox.Show("SyriZaOpConfigImpl_T::InitializeParamSets: Could neither load parameter sets from file nor create default param set!");
                }
                bHasCreatedDefaultParams = false;
            }
            else
            {
                // string.Copy throws on null, so the null check that follows cannot catch a
                // missing key.
                strFirstParamSetName = string.Copy(this[0]);

                if (null == strFirstParamSetName)
                {
                    bHasCreatedDefaultParams = false;
                }
            }

            // Only a set that actually came from the file becomes the active key here.
            if (bHasCreatedDefaultParams)
            {
                // setze das aktuelle paramset auf dieses
                m_strActParamsKey = string.Copy(strFirstParamSetName);
                // activate this params
                ActivateParams(m_strActParamsKey);
            }
            }
            finally
            {
                // Released even when loading or activation throws.
                Unlock();
            }
            return strFirstParamSetName;
        }   // InitializeParamSets()

        // 
        // Note on Param handling:
        // 
        // Lock and Unlock should be called in (virtual) methods
        // which act on m_pParamSetMap. 
        // Called methods do not need to call Lock/Unlock.
        // No specific handling is needed for some methods
        // 
        #region doxy_config_methods_specific_handling
        //----------------------------------------


        protected virtual Int32 Load_SpecificHandling(string strKey)
        {
            // The hooks below return success by default. They run after the map operation has
            // succeeded and outside its lock.
            return IImageOpBaseErrors.IMGOP_NOERR;
        }   // Load_SpecificHandling()

        protected virtual Int32 Save_SpecificHandling(string strKey)
        {
            return IImageOpBaseErrors.IMGOP_NOERR;
        }   // Save_SpecificHandling()

        protected virtual Int32 LoadAll_SpecificHandling(ref int nKeyCount)
        {
            return IImageOpBaseErrors.IMGOP_NOERR;
        }   // LoadAll_SpecificHandling()

        protected virtual Int32 SaveAll_SpecificHandling()
        {
            return IImageOpBaseErrors.IMGOP_NOERR;
        }   // SaveAll_SpecificHandling()

        // The stored set as a parameter class; null for an unknown key.
        public virtual JallaNex.LPKFIPParamSet<GALDELIOBlobParams> get_ParamClass(string strKey)
        {
            Lock();
            var pSet = m_pParamSetMap.Get(strKey);
            Unlock();
            if (pSet == null)
                return null;
            CLPKFBlobParams pParams = new CLPKFBlobParams();
            pParams.ParamSet = (GALDELIOBlobParams)pSet.ParamSetRef;
            return pParams;
        }

        // Hands the set to the operation and makes it the active one; the change is announced when the key changes.
        public virtual int ActivateParams(string strKey)
        {
            if (null == m_pOp)
                return IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
            JallaNex.LPKFIPParamSet<GALDELIOBlobParams> pParams = get_ParamClass(strKey);
            if (pParams == null)
                return IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;
            Lock();
            m_pOp.SetIPOpParams(pParams);
            bool bChanged = m_strActParamsKey != strKey;
            m_strActParamsKey = string.Copy(strKey);
            Unlock();
            if (bChanged)
                raise_EvActiveParamSetChanged(strKey);
            return ActivateParams_SpecificHandling(strKey);
        }

        protected virtual Int32 ActivateParams_SpecificHandling(string strKey)
        {
            return IImageOpBaseErrors.IMGOP_NOERR;
        }   // ActivateParams_SpecificHandling()
        #endregion doxy_config_methods_specific_handling

        /// <summary>
        /// Both paths release the map and then always call the base dispose, even if releasing the
        /// map throws.
        /// </summary>
        protected override void Dispose(bool a_bManagedRes)
        {
            if (a_bManagedRes)
            {
                try
                {
                    m_disposeManagedResources();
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
                    Dispose_m_pParamSetMap();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        #endregion methods

    }
}
