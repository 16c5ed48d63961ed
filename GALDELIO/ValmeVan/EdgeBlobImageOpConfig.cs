/*
 * Manages named edge-blob parameter sets for one image operation. InitInternal must run first: it
 * stores the operation and builds the parameter-set map. Most public members then lock through the
 * base class, call the map, and turn its boolean result into an IImageOpBaseErrors code. Init runs
 * InitializeParamSets, which loads every set from the file through LoadAllParams and activates the
 * first key by index. If the file yields nothing, a set named "default" is added and activated
 * instead. ActivateParams hands the chosen set to the operation, records it as the active key, and
 * raises EvActiveParamSetChanged when that key changes. Virtual hooks run after each successful
 * operation and supply its final return code.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Infrastructure;
using GALDELIO.BlobAnalysis;

namespace ValmeVan
{
	#region public abstract partial class EdgeBlobImageOpConfig
	public abstract partial class EdgeBlobImageOpConfig : ValmeVanBase, IParamSetMapGeneric<JallaNex.LPKFIPParamSet<GALDELIOEdgeBlobParams>>
	{
		#region data members
		/// <summary>
		/// Created only by InitInternal; members that use it before then throw a
		/// NullReferenceException.
		/// </summary>
		private CEdgeBlobParamSetMap m_pParamSetMap;
		/// <summary>
		/// Key of the set last handed to the operation; it is "" until a set is activated. ActKey
		/// reads it, and ActivateParams compares against it to decide whether to raise the change
		/// event.
		/// </summary>
		private string m_strActParamsKey;
		/// <summary>
		/// Stays null until InitInternal sets it, so most public members use it as the initialized
		/// flag and return early while it is null.
		/// </summary>
		protected IImageOp<GALDELIOEdgeBlobParams> imageOp;
		#endregion

		#region protected void InitInternal(IImageOp<GALDELIOEdgeBlobParams> pOp, string strSection, string strRoot)
		/// <summary>
		/// Must be called before Init; until imageOp is set most members return
		/// IMGOP_NOT_INITIALIZED.
		/// </summary>
		protected void InitInternal(IImageOp<GALDELIOEdgeBlobParams> pOp, string strSection, string strRoot)
		{
			imageOp = pOp;
			m_pParamSetMap = new CEdgeBlobParamSetMap(strSection, strRoot);
		}
		#endregion

		#region public EdgeBlobImageOpConfig()
		public EdgeBlobImageOpConfig()
		{
			try
			{
				imageOp = null;
				m_pParamSetMap = null;
				m_strActParamsKey = "";
			}
			catch
			{
				// If construction fails, base resources are released before the exception
				// propagates, because the caller never receives an object it could dispose.
				base.Dispose(true);
				throw; //rethrows the exception
			}
		}
		#endregion

		#region private void Free()
		private void Free()
		{
			// The map is null when disposal happens before InitInternal was called, so this check
			// is needed.
			if(m_pParamSetMap != null)
			{
				IDisposable disposable = m_pParamSetMap as IDisposable;

				if(disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
		#endregion

		#region public virtual int Init()
		// loads the parameter sets and activates the first one
		public virtual int Init()
		{
			// Returns 0 when at least one set was loaded and activated, -2 when not initialized,
			// and -1 otherwise.
			int iRC;
			string strActKey = null;

			if(imageOp == null)
			{
				iRC = -2;
			}
			else
			{
				int n = 0;
				strActKey = InitializeParamSets(ref n);

				// Both conditions must hold. For a file with no sections, n is 0 and
				// InitializeParamSets returns null, so Init returns -1 even though LoadAllParams
				// has already activated "default".
				if(n > 0 && strActKey != null)
				{
					iRC = 0;
				}
				else
				{
					iRC = -1;
				}
			}

			return iRC;
		}
		#endregion

		#region public virtual string ParamFilePath
		public virtual string ParamFilePath
		{
			get
			{
				string strPath = null;

				// The base lock serializes this call with every other member of this object that
				// takes the same lock.
				base.Lock();
				strPath = m_pParamSetMap.GetParamFilePath();
				base.Unlock();

				return strPath;
			}
			set
			{
				base.Lock();
				m_pParamSetMap.SetParamFilePath(value);
				base.Unlock();
			}
		}
		#endregion

		#region public virtual string ParamFileName
		public virtual string ParamFileName
		{
			get
			{
				string strFileName = null;

				base.Lock();
				strFileName = m_pParamSetMap.GetParamFileName();
				base.Unlock();

				return strFileName;
			}
		}
		#endregion

		#region public virtual int AddParamSet(string strKey, JallaNex.LPKFIPParamSet<GALDELIOEdgeBlobParams> pParamClass)
		public virtual int AddParamSet(string strKey, JallaNex.LPKFIPParamSet<GALDELIOEdgeBlobParams> pParamClass)
		{
			int iRC;

			if(imageOp == null)
			{
				iRC = IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
			}
			else
			{
				// With bOverwrite false, an existing key is refused rather than overwritten, and
				// the call then reports IMGOP_ERROR_ACCESS.
				bool bAdded = m_pParamSetMap.MakeAndAddParamSet(strKey,
					((ILPKFParamSet<GALDELIOEdgeBlobParams>)pParamClass).ParamSet, false);

				if(bAdded)
				{
					iRC = IImageOpBaseErrors.IMGOP_NOERR;
				}
				else
				{
					iRC = IImageOpBaseErrors.IMGOP_ERROR_ACCESS;
				}
			}

			return iRC;
		}
		#endregion

		#region public virtual int AddDefaultParamSet(string strKey)
		public virtual int AddDefaultParamSet(string strKey)
		{
			int iRC;
			CLPKFEdgeBlobParams pDefaultParams = null;

			if(imageOp == null)
			{
				iRC = IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
			}
			else
			{
				// A freshly built parameter class supplies the default values for the new set.
				pDefaultParams = new CLPKFEdgeBlobParams();

				bool bAdded = m_pParamSetMap.MakeAndAddParamSet(strKey,
					((ILPKFParamSet<GALDELIOEdgeBlobParams>)pDefaultParams).ParamSet, false);

				if(bAdded)
				{
					iRC = IImageOpBaseErrors.IMGOP_NOERR;
				}
				else
				{
					iRC = IImageOpBaseErrors.IMGOP_ERROR_ACCESS;
				}
			}

			return iRC;
		}
		#endregion

		#region public virtual event EvActiveParamSetChanged
		public virtual event DeviceDelegates.ValueChangedDelegate<string> EvActiveParamSetChanged;
		#endregion

		#region protected virtual void raise_EvActiveParamSetChanged(string value)
		protected virtual void raise_EvActiveParamSetChanged(string value)
		{
			// Copying the handler to a local first means a handler removed between the check and
			// the call cannot cause a null invocation.
			DeviceDelegates.ValueChangedDelegate<string> handler = EvActiveParamSetChanged;

			if(handler != null)
			{
				handler(value);
			}
		}
		#endregion

		#region public virtual void RemoveAllParams()
		public virtual void RemoveAllParams()
		{
			if(imageOp == null)
			{
				return;
			}

			base.Lock();
			m_pParamSetMap.RemoveAll();
			base.Unlock();
		}
		#endregion

		#region public virtual int RemoveParams(string strKey)
		public virtual int RemoveParams(string strKey)
		{
			int iRC;

			if(imageOp == null)
			{
				iRC = IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
			}
			else
			{
				base.Lock();
				bool bRemoved = m_pParamSetMap.Remove(strKey);
				base.Unlock();

				if(bRemoved)
				{
					iRC = IImageOpBaseErrors.IMGOP_NOERR;
				}
				else
				{
					// The map's Remove returned false, for example because the key is not known.
					iRC = IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;
				}
			}

			return iRC;
		}
		#endregion

		#region public virtual int LoadParams(string strKey)
		public virtual int LoadParams(string strKey)
		{
			int iRC;
			CLPKFEdgeBlobParams pDefaultParams = null;

			if(imageOp == null)
			{
				iRC = IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
			}
			else
			{
				// These default values are passed to the map's Load as pDef.
				pDefaultParams = new CLPKFEdgeBlobParams();

				base.Lock();
				bool bLoaded;
				try
				{
					bLoaded = m_pParamSetMap.Load(strKey,
						((ILPKFParamSet<GALDELIOEdgeBlobParams>)pDefaultParams).ParamSet);
				}
				finally
				{
					base.Unlock();
				}

				if(bLoaded)
				{
					// When the load succeeds, the hook's result becomes the return code.
					iRC = Load_SpecificHandling(strKey);
				}
				else
				{
					iRC = IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;
				}
			}

			return iRC;
		}
		#endregion

		#region public virtual int SaveParams(string strKey)
		public virtual int SaveParams(string strKey)
		{
			int iRC;

			if(imageOp == null)
			{
				iRC = IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
			}
			else
			{
				base.Lock();
				bool bSaved;
				try
				{
					bSaved = m_pParamSetMap.Save(strKey);
				}
				finally
				{
					base.Unlock();
				}

				if(bSaved)
				{
					iRC = Save_SpecificHandling(strKey);
				}
				else
				{
					iRC = IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;
				}
			}

			return iRC;
		}
		#endregion

		#region public virtual int LoadAllParams(ref int nKeyCount)
		/// <summary>
		/// On success nKeyCount is the number of sets read from the file. With none, a set named
		/// "default" is added and activated, but the call still returns IMGOP_INVALID_PARAMETER so
		/// callers can tell nothing came from the file.
		/// </summary>
		public virtual int LoadAllParams(ref int nKeyCount)
		{
			int iRC;
			CLPKFEdgeBlobParams pDefaultParams = null;

			if(imageOp == null)
			{
				iRC = IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
			}
			else
			{
				pDefaultParams = new CLPKFEdgeBlobParams();

				base.Lock();
				try
				{
					// nKeyCount is overwritten with the map's count, whatever value the caller
					// passed in.
					nKeyCount = m_pParamSetMap.InitMapFromFile(
						((ILPKFParamSet<GALDELIOEdgeBlobParams>)pDefaultParams).ParamSet);
				}
				finally
				{
					base.Unlock();
				}

				if(nKeyCount > 0)
				{
					iRC = LoadAll_SpecificHandling(ref nKeyCount);
				}
				else
				{
					// nothing loaded from file: fall back to a default param set
					AddDefaultParamSet("default");
					// The result of AddDefaultParamSet is ignored. On a second call with an empty
					// file, the add is refused because "default" already exists, but the existing
					// "default" set is still activated here.
					ActivateParams("default");
					iRC = IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;
				}
			}

			return iRC;
		}
		#endregion

		#region public virtual int NumParamSets
		public virtual int NumParamSets
		{
			get
			{
				base.Lock();
				int nNumParamSets = m_pParamSetMap.GetNumParamSets();
				base.Unlock();

				return nNumParamSets;
			}
		}
		#endregion

		#region public virtual void set_ParamClass(string strKey, JallaNex.LPKFIPParamSet<GALDELIOEdgeBlobParams> pParamClass)
		/// <summary>
		/// The map's boolean result is discarded, so callers cannot tell whether the values were
		/// stored for this key.
		/// </summary>
		public virtual void set_ParamClass(string strKey, JallaNex.LPKFIPParamSet<GALDELIOEdgeBlobParams> pParamClass)
		{
			base.Lock();
			m_pParamSetMap.SetParamSet(strKey,
				((ILPKFParamSet<GALDELIOEdgeBlobParams>)pParamClass).ParamSet);
			base.Unlock();
		}
		#endregion

		#region public virtual string this[int nIdx]
		/// <summary>
		/// Other .NET languages see this indexer under the property name Key instead of the default
		/// name Item.
		/// </summary>
		[IndexerName("Key")]
		public virtual string this[int nIdx]
		{
			get
			{
				string strKeyName = null;

				base.Lock();
				strKeyName = m_pParamSetMap.GetKeyName(nIdx);
				base.Unlock();

				return strKeyName;
			}
		}
		#endregion

		#region public virtual string ActKey
		public virtual string ActKey
		{
			get
			{
				// Returns an empty string, never null, while no set is active.
				string strActKey = "";

				base.Lock();
				// Checking for null or empty means the getter returns "" whenever no set is
				// active.
				if(!string.IsNullOrEmpty(m_strActParamsKey))
				{
					strActKey = string.Copy(m_strActParamsKey);
				}
				base.Unlock();

				return strActKey;
			}
		}
		#endregion

		#region public virtual int SaveAllParams()
		public virtual int SaveAllParams()
		{
			int iRC;

			if(imageOp == null)
			{
				iRC = IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
			}
			else
			{
				base.Lock();
				bool bSaved;
				try
				{
					bSaved = m_pParamSetMap.SaveAll();
				}
				finally
				{
					base.Unlock();
				}

				if(bSaved)
				{
					iRC = SaveAll_SpecificHandling();
				}
				else
				{
					// A failed SaveAll maps to IMGOP_UNKNOWN_ERROR, unlike the per-key save, which
					// reports IMGOP_INVALID_PARAMETER.
					iRC = IImageOpBaseErrors.IMGOP_UNKNOWN_ERROR;
				}
			}

			return iRC;
		}
		#endregion

		#region public virtual string InitializeParamSets(ref int nKeyCount)
		// loads all param sets and activates the first one, returns its key
		public virtual string InitializeParamSets(ref int nKeyCount)
		{
			string strActKey = null;
			bool bActivate;

			if(imageOp == null)
			{
				return null;
			}

			bActivate = true;

			base.Lock();
			try
			{

			LoadAllParams(ref nKeyCount);

			// This branch also covers the case where the file was empty and the "default" fallback
			// was added. NumParamSets is then 1, so no message is shown and nothing is activated a
			// second time.
			if(nKeyCount < 1)
			{
				// The message is shown only if even the fallback default set could not be added.
				if(NumParamSets < 1)
				{
					MessageBox.Show("SyriZaOpConfigImpl_T::InitializeParamSets: Could neither load parameter sets from file nor create default param set!");
				}
				bActivate = false;
			}
			else
			{
				// The first key by index becomes the active set.
				strActKey = string.Copy(this[0]);

				if(strActKey == null)
				{
					bActivate = false;
				}
			}

			if(bActivate)
			{
				// The active key is stored before ActivateParams runs. ActivateParams then sees
				// the same key and does not raise EvActiveParamSetChanged for this first
				// activation.
				m_strActParamsKey = string.Copy(strActKey);
				ActivateParams(m_strActParamsKey);
			}
			}
			finally
			{
				base.Unlock();
			}

			return strActKey;
		}
		#endregion

		#region specific handling, to be overridden by derived classes
		/// <summary>
		/// Hooks called after the base operation succeeded; their result becomes the operation's
		/// return code.
		/// </summary>
		protected virtual int Load_SpecificHandling(string strKey)
		{
			return IImageOpBaseErrors.IMGOP_NOERR;
		}

		protected virtual int Save_SpecificHandling(string strKey)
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
		public virtual JallaNex.LPKFIPParamSet<GALDELIOEdgeBlobParams> get_ParamClass(string strKey)
		{
		    // The map lookup runs under the lock, but building the returned parameter class does
		    // not need it.
		    Lock();
		    var pSet = m_pParamSetMap.Get(strKey);
		    Unlock();
		    if (pSet == null)
		        return null;
		    CLPKFEdgeBlobParams pParams = new CLPKFEdgeBlobParams();
		    // Casting the stored ValueType to the edge-blob type throws InvalidCastException if
		    // the stored set holds a different type.
		    pParams.ParamSet = (GALDELIOEdgeBlobParams)pSet.ParamSetRef;
		    return pParams;
		}

		// Hands the set to the operation and makes it the active one; the change is announced when the key changes.
		public virtual int ActivateParams(string strKey)
		{
		    if (null == imageOp)
		        return IImageOpBaseErrors.IMGOP_NOT_INITIALIZED;
		    JallaNex.LPKFIPParamSet<GALDELIOEdgeBlobParams> pParams = get_ParamClass(strKey);
		    if (pParams == null)
		        return IImageOpBaseErrors.IMGOP_INVALID_PARAMETER;
		    Lock();
		    // The operation receives its parameters and the active key is updated under one lock,
		    // so the two cannot get out of step.
		    imageOp.SetIPOpParams(pParams);
		    // String inequality compares values, so activating the same key twice raises the event
		    // only once.
		    bool bChanged = m_strActParamsKey != strKey;
		    m_strActParamsKey = string.Copy(strKey);
		    Unlock();
		    // The event is raised after Unlock, so handlers run without this object's lock held.
		    if (bChanged)
		        raise_EvActiveParamSetChanged(strKey);
		    // The hook's result is what the caller receives, even when the event was raised.
		    return ActivateParams_SpecificHandling(strKey);
		}

		protected virtual int ActivateParams_SpecificHandling(string strKey)
		{
			return IImageOpBaseErrors.IMGOP_NOERR;
		}
		#endregion

		#region protected override void Dispose(bool bDisposing)
		protected override void Dispose(bool bDisposing)
		{
			try
			{
				// The map is freed first. The finally block ensures base disposal still runs if
				// disposing the map throws.
				Free();
			}
			finally
			{
				base.Dispose(bDisposing);
			}
		}
		#endregion
	};
	#endregion
}
