/*
 * Keeps named sets of GALDELIOFidRectParams for an image operation, saves and loads them through a
 * parameter-set map, and hands the active set to op. A derived class must call InitInternal first.
 * Before that, op is null and most methods return IMGOP_NOT_INITIALIZED, or -2 from Init. Init
 * calls InitializeParamSets, which loads every set from the file through LoadAllParams, creating
 * and activating "default" when none is read. It then activates the first key. ActivateParams
 * passes the set to op.SetIPOpParams and raises EvActiveParamSetChanged only when the key changes.
 * Map access is wrapped in Lock/Unlock, and the *_SpecificHandling hooks run after a step
 * succeeds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JallaNex;
using Infrastructure;
using EvreBex;


namespace ValmeVan
{
    /// <summary>
    /// implementation of the parameter set map for the GALDELIOFidRect Analysis Op root class
    /// </summary>
    public  abstract partial class ParamSetImgOp : ValmeVanBase, IParamSetMapGeneric<LPKFIPParamSet<GALDELIOFidRectParams>>
    {
        #region private members
        /// <summary>
        /// Null until InitInternal creates it; disposed in ReleaseUnmanaged.
        /// </summary>
        private CFidRectParamSetMap m_pParamSetMap;
        private DeviceDelegates.ValueChangedDelegate<string> m_evActiveParamSetChanged;
        /// <summary>
        /// "" until a set is activated; ActivateParams compares against it to decide whether to
        /// raise the change event.
        /// </summary>
        private string m_strActParamsKey;

        /// <summary>
        /// Receives the active parameter set. A null value is the "not initialized" state that the
        /// public methods test for.
        /// </summary>
        protected IImageOp<GALDELIOFidRectParams> op;
        /// <summary>
        /// This function is supposed to help to avoid to write the following code in every derived class
        ///     public GALDELIOThresholdFixedOp(IImageOp<GALDELIOTresholdFixedParams> pOp)
        ///         : base(pOp)
        ///     {
        /// This relieves the derived classes from carrying a c'tor.
        /// The disadvantage is the slightly increased complexity now due to the virtual operations within 
        /// a function that is supposed to the constructor (virtual calls within c'tors are considered bad habbit).
        /// </summary>
        /// <param name="pOp"></param>
        protected void InitInternal(IImageOp<GALDELIOFidRectParams> pOp, string strSection, string strRoot)
        {
            op = pOp;
            // The section and root names are passed on unchanged to the map, which uses them to
            // locate its sets in the parameter file.
            this.m_pParamSetMap = new CFidRectParamSetMap(strSection, strRoot); 
        }
        #endregion
        #region public members
        public ParamSetImgOp()
            : base()
        {
            // If a field assignment throws, ff stays false and base.Dispose(true) releases the
            // base class before the exception propagates.
            bool ff = false;
            try
            {
                this.op = null;
                this.m_pParamSetMap = null;
                this.m_strActParamsKey = "";
                ff = true;
            }
            finally 
            {
                if (!ff)
                {
                    base.Dispose(true);
                }
            }
        }
        #endregion
        #region private virtual members
        private void ReleaseManaged()
        {
            ReleaseUnmanaged();

        }
        private void ReleaseUnmanaged()
        {
            if (m_pParamSetMap != null)
            {
                m_pParamSetMap.Dispose();
            }


        }

        #endregion
        #region public virtual members
		/// <summary>
		/// Returns 0 only when at least one set was read from the file and a first key was
		/// activated. For example, an empty file makes LoadAllParams create and activate "default"
		/// but leaves the count at 0, so Init returns -1.
		/// </summary>
		public virtual int Init() 
		{
            int retVal;
            string strActKey = null;

            if ((this.op == null))
            {
                retVal = -2;
            }
            else
            {
                int nNumParamSets = 0;
                strActKey = InitializeParamSets(ref nNumParamSets);

                if ((nNumParamSets > 0) && (strActKey != null))
                {
                    retVal = 0;
                }
                else
                {
                    retVal = -1;
                }
            }

            return retVal;

            
		}

        public virtual String ParamFilePath
        {
            get
            { 
                String strParamFilePath = null;
                Lock();
                strParamFilePath = m_pParamSetMap.GetParamFilePath();
                Unlock();

                return strParamFilePath;
            }
            set
            {
                Lock();
                m_pParamSetMap.SetParamFilePath(value);
                Unlock();
            }
        }

        public virtual String ParamFileName
        {   
            get
            {
                String strParamFileName = null;
                Lock();
                strParamFileName = m_pParamSetMap.GetParamFileName();
                Unlock();

                return strParamFileName;    
            }
        }


        /// <summary>
        /// Add a ParamSet to the Map
        /// </summary>
        /// <param name="strKey"></param>
        /// <param name="pParamClass"></param>
        /// <returns></returns>
        public virtual int AddParamSet(String strKey, LPKFIPParamSet<GALDELIOFidRectParams> pParamClass)
        {
            int retVal;

            if ((this.op == null))
            {
                retVal = IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
            }
            else
            {
                // The cast reaches the raw GALDELIOFidRectParams struct inside the wrapper; a
                // refusal by the map is reported as IMGOP_ERROR_ACCESS.
                if (!m_pParamSetMap.MakeAndAddParamSet(strKey, ((ILPKFParamSet<GALDELIOFidRectParams>)pParamClass).ParamSet, false))
                {
                    retVal = IImageOpBaseErrors.IMGOP_ERROR_ACCESS;
                }
                else
                {
                    retVal = IImageOpBaseErrors.IMGOP_NOERR;
                }
            }

            return retVal;

        }


        /// <summary>
        /// Adds the default appropriate param set.
        /// </summary>
        /// <param name="strKey"></param>
        /// <returns></returns>
        public virtual int AddDefaultParamSet(string strKey)
        {
            int retVal;
            CLPKFFidRectParams pParamClass = null;

            if ((this.op == null))
            {
                retVal = IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
            }
            else
            {
                // A freshly constructed parameter class supplies the values stored under strKey.
                pParamClass = new CLPKFFidRectParams();
                if (!m_pParamSetMap.MakeAndAddParamSet(strKey, ((ILPKFParamSet<GALDELIOFidRectParams>)pParamClass).ParamSet, false))
                {
                    retVal = IImageOpBaseErrors.IMGOP_ERROR_ACCESS;
                }
                else
                {
                    retVal = IImageOpBaseErrors.IMGOP_NOERR;
                }

               
            }

            return retVal;

        }


		/// <summary>
        /// The event which is fired when changing the active param set
		/// </summary>
		public virtual event DeviceDelegates.ValueChangedDelegate<String> EvActiveParamSetChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Synchronized locks on this for add and remove.
                m_evActiveParamSetChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_evActiveParamSetChanged -= value;
            }
        }
        protected virtual void raise_EvActiveParamSetChanged(string value0)
        {

            DeviceDelegates.ValueChangedDelegate<string> evHandler;
            // Copied to a local so a concurrent unsubscribe cannot null the delegate between the
            // test and the call.
            evHandler = m_evActiveParamSetChanged;
            if (evHandler != null)
            {
                evHandler(value0);
            }

        }
        public virtual void RemoveAllParams()
        {
            // Unlike the other methods, returns silently instead of reporting
            // IMGOP_NOT_INITIALIZED.
            if (this.op == null)
            {
                return;
            }

            Lock();
            m_pParamSetMap.RemoveAll();
            Unlock();
        }
        public virtual int RemoveParams(String strKey)
        {
            int retVal;

            if ((this.op == null))
            {
                retVal = IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
            }
            else
            {
                Lock();
                // A key the map does not hold gives IMGOP_INVALID_PARAMETER.
                if (!m_pParamSetMap.Remove(strKey))
                {
                    retVal = IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;
                }
                else
                {
                    retVal = IImageOpBaseErrors.IMGOP_NOERR;
                }
                Unlock();

            }

            return retVal;
        }
        public virtual int LoadParams(String strKey)
        {
            int retVal;
            CLPKFFidRectParams pParamClass = null;

            if ((this.op == null))
            {
                retVal = IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
            }
            else
            {
                // The new parameter class supplies the defaults the map uses when the file has no
                // values for strKey.
                pParamClass = new CLPKFFidRectParams();
                Lock();
                bool bLoaded;
                try
                {
                    bLoaded = m_pParamSetMap.Load(strKey, pParamClass.ParamSet);
                }
                finally
                {
                    // The lock is released before the hook runs, so Load_SpecificHandling executes
                    // unlocked.
                    Unlock();
                }
                if (bLoaded)
                {
                    retVal = Load_SpecificHandling(strKey);
                }
                else
                {
                    retVal = IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;
                }
            }

            return retVal;

        }


        /// <summary>
        /// Saves the given param to device file
        /// </summary>
        /// <param name="strKey"></param>
        /// <returns></returns>
        public virtual int SaveParams(string strKey)
        {
            int retVal;

            if ((this.op == null))
            {
                retVal = IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
            }
            else
            {
                Lock();
                bool bSaved;
                try
                {
                    bSaved = m_pParamSetMap.Save(strKey);
                }
                finally
                {
                    // The same ordering as LoadParams: the lock is released in finally, and
                    // Save_SpecificHandling runs only after a successful save.
                    Unlock();
                }
                if (bSaved)
                {
                    retVal = Save_SpecificHandling(strKey);
                }
                else
                {
                    retVal = IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;
                }
            }

            return retVal;

        }

        /// <summary>
        /// Loads all param sets defined in device file.
        /// If no param sets would be read from file, the default would be created and used.
        /// </summary>
        /// <param name="nKeyCount"></param>
        /// <returns></returns>
        public virtual int LoadAllParams(ref int nKeyCount)
        {
            int retVal;
            CLPKFFidRectParams pParamClass = null;


            if ((this.op == null))
            {
                retVal = IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
            }
            else
            {
                pParamClass = new CLPKFFidRectParams();
                Lock();
                try
                {
                    // The default struct fills entries missing from the file; the return value is
                    // the number of sets read, which is written back to the caller through
                    // nKeyCount.
                    nKeyCount = m_pParamSetMap.InitMapFromFile(((ILPKFParamSet<GALDELIOFidRectParams>)pParamClass).ParamSet);
                }
                finally
                {
                    Unlock();
                }

                if (nKeyCount > 0)
                {
                    retVal = LoadAll_SpecificHandling(ref nKeyCount);
                }
                else
                {
                    // The fallback creates and activates "default" but still returns
                    // IMGOP_INVALID_PARAMETER and leaves nKeyCount at 0, so callers can tell the
                    // file supplied nothing.
                    AddDefaultParamSet("default");

                    ActivateParams("default");
                    retVal = IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;

                }

             }

            return retVal;

        }


        /// <summary>
        /// Returns the number of param sets contained in the map.
        /// Useful for gui listbox filling.
        /// </summary>
        /// <returns></returns>
        public virtual int NumParamSets
        {
            get
            {
                int retVal;

                Lock();
                retVal = m_pParamSetMap.GetNumParamSets();
                Unlock();
                return retVal;

            }
        }

        /// <summary>
        /// Sets the given param set
        /// </summary>
        public virtual void set_ParamClass(String strKey, LPKFIPParamSet<GALDELIOFidRectParams> pParamClass)
        {
            Lock();
            // Replaces the stored set only; op keeps its current parameters until ActivateParams
            // is called for this key.
            bool bRetVal = m_pParamSetMap.SetParamSet(strKey, ((ILPKFParamSet<GALDELIOFidRectParams>)pParamClass).ParamSet);
            Unlock();
        }

        /// <summary>
        /// Gets the key name of the entry at given position
        /// </summary>
        [IndexerName("Key")]
        public virtual String this[int nIdx]
        {
            get
            {
                String retVal = null;
                Lock();
                // Keys are addressed by position in the map; InitializeParamSets takes position 0
                // as the first set.
                retVal = m_pParamSetMap.GetKeyName(nIdx);
                Unlock();

                return retVal;
            }
        }


        /// <summary>
        /// Gets the key name of the actual param set
        /// </summary>
        public virtual String ActKey
        {
            get
            {
                // Returns a copy, or "" when no set has been activated yet.
                string strCopy = null;

                strCopy = "";

                Lock();
                if (!String.IsNullOrEmpty(m_strActParamsKey))
                {
					strCopy = String.Copy(m_strActParamsKey);
                }

                Unlock();
                return strCopy;
            }
        }


        /// <summary>
        /// Saves all known param sets to device file
        /// </summary>
        /// <returns></returns>
        public virtual int SaveAllParams()
        {
            int retVal;

            if ((this.op == null))
            {
                retVal = IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
            }
            else
            {
                Lock();
                bool bSaved;
                try
                {
                    // A failed SaveAll is reported as IMGOP_UNKNOWN_ERROR, whereas a failed single
                    // save gives IMGOP_INVALID_PARAMETER.
                    bSaved = m_pParamSetMap.SaveAll();
                }
                finally
                {
                    Unlock();
                }
                if (bSaved)
                {
                    retVal = SaveAll_SpecificHandling();
                }
                else
                {
                    retVal = IImageOpBaseErrors.IMGOP_UNKNOWN_ERROR;
                }
            }

            return retVal;

        }

        
        /// <summary>
        /// Loads parameters from file, and checks for existence of a default param set.
        /// Also, activates the first param set as act. param set
        /// </summary>
        /// <param name="nKeyCount"></param>
        /// <returns>the key name of the first param set loaded</returns>
        public virtual string InitializeParamSets(ref int nKeyCount)
        {

            string strKeyNameOfFirstSet = null;
            bool bRetVal;
            if (op == null)
            {
                return null;
            }

            bRetVal = true;

            strKeyNameOfFirstSet = null;

            // LoadAllParams, NumParamSets, the indexer and ActivateParams each take the lock again
            // while it is held here, so this path relies on Lock being re-entrant for the same
            // thread.
            Lock();
            try
            {
            int nRetVal = LoadAllParams(ref  nKeyCount);
            if (nKeyCount < 1)
            {
                // The message box appears only when even the "default" fallback left the map
                // empty; otherwise nKeyCount below 1 just makes the method return null.
                if (NumParamSets < 1)
                {
                    MessageBox.Show("SyriZaOpConfigImpl_T::InitializeParamSets: Could neither load parameter sets from file nor create default param set!");

                }
                bRetVal = false;
            }
            else
            {
                // The first key in map order becomes the active set.
                strKeyNameOfFirstSet  = String.Copy(this[0]);
                if (strKeyNameOfFirstSet == null)
                {
                    bRetVal = false;
                }
            }

            if (bRetVal)
            {
				// The key is stored before ActivateParams, so ActivateParams finds it unchanged
				// and does not raise EvActiveParamSetChanged on this path.
				m_strActParamsKey = String.Copy(strKeyNameOfFirstSet);
                ActivateParams(m_strActParamsKey);
            }
            }
            finally
            {
                Unlock();
            }

            return strKeyNameOfFirstSet;
        }

		protected virtual int Load_SpecificHandling(String strKey)
		{
			// The four hooks below return IMGOP_NOERR, so without an override the public methods
			// report success after their map step.
			return IImageOpBaseErrors.IMGOP_NOERR;
		}

		protected virtual int Save_SpecificHandling(String strKey)
		{
			return IImageOpBaseErrors.IMGOP_NOERR;
		}

		protected virtual int LoadAll_SpecificHandling(ref int nKeyCount)
		{
			return IImageOpBaseErrors.IMGOP_NOERR;
		}

		protected virtual int SaveAll_SpecificHandling()
		{
			return IImageOpBaseErrors.IMGOP_NOERR;
		}

		// The stored set as a parameter class; null for an unknown key.
		public virtual JallaNex.LPKFIPParamSet<GALDELIOFidRectParams> get_ParamClass(string strKey)
		{
		    Lock();
		    var pSet = m_pParamSetMap.Get(strKey);
		    Unlock();
		    if (pSet == null)
		        return null;
		    // Each call wraps the stored struct in a new parameter class object.
		    CLPKFFidRectParams pParams = new CLPKFFidRectParams();
		    pParams.ParamSet = (GALDELIOFidRectParams)pSet.ParamSetRef;
		    return pParams;
		}

		// Hands the set to the operation and makes it the active one; the change is announced when the key changes.
		public virtual int ActivateParams(string strKey)
		{
		    // op is checked before the key is looked up, so an unknown key on an uninitialized
		    // operation reports IMGOP_NOT_INITIALIZED.
		    if (null == op)
		        return IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
		    JallaNex.LPKFIPParamSet<GALDELIOFidRectParams> pParams = get_ParamClass(strKey);
		    if (pParams == null)
		        return IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;
		    Lock();
		    op.SetIPOpParams(pParams);
		    // With "default" active, activating "default" again resends the parameters to op but
		    // raises no event; activating "fine" raises the event with "fine".
		    bool bChanged = m_strActParamsKey != strKey;
		    m_strActParamsKey = string.Copy(strKey);
		    Unlock();
		    // The event is raised after Unlock, so handlers do not run under the lock.
		    if (bChanged)
		        raise_EvActiveParamSetChanged(strKey);
		    return ActivateParams_SpecificHandling(strKey);
		}

		protected virtual int ActivateParams_SpecificHandling(String strKey)
		{
			return IImageOpBaseErrors.IMGOP_NOERR;
		}
        #endregion
        #region IDisposable Members
        
		/// <summary>
		/// Socalled virtual dtor,
		/// to let the member vars cleanup themselfs
		/// </summary>
		/// <param name="f"></param>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool f)
		{
			// base.Dispose runs in finally on both paths, so the base class is released even if
			// disposing the map throws.
			if (f)
			{
				try
				{
					ReleaseManaged();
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
					ReleaseUnmanaged();
				}
				finally
				{
					base.Dispose(false);
				}
			}




		}


        #endregion
    }
} // end of namespace ValmeVan
