using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using JallaNex;
using Infrastructure;
using EvreBex;
using System.IO;
using ValmeVan;

namespace Infrastructure 
{
	/// <summary>
	/// CPersistParamSetXML, 
	/// use XML to make the CPersistParamIntMap persistent in a recipe file
	/// </summary>
	public class ParamSetStore : IDisposable 
	{

        #region private members
		/// <summary>
		/// Root name kept for the store; this class itself never reads it.
		/// </summary>
		private String           m_strRoot;
		/// <summary>
		/// Monitor target for Lock/Unlock. Monitor.Enter on a null reference throws, so this must
		/// be set before Save, Load or ParamSetRef are used.
		/// </summary>
		private ValueType        m_lock;
		private PersistStrategy2 m_persistXml;
		/// <summary>
		/// The single parameter set this store holds. Save writes it and Load replaces it.
		/// </summary>
		private ValueType m_Params;

		// The set is stored in the section named by its base name and class name, e.g. "Cam1" and "ICS_" give "Cam1ICS_".
		public ParamSetStore(string strFileName, string strClassname, string strBaseName, System.ValueType pDef, string strRoot)
		{
		    m_lock = new IntPtr(0);
		    m_strRoot = string.Copy(strRoot);
		    m_Params = pDef;
		    string strKey = strBaseName != null ? strBaseName + strClassname : "";
		    m_persistXml = new XmlRectPersistStrategy(strFileName, strKey, m_strRoot);
		}

		/// <summary>
		/// Private helper method which reads a parameter class from the XML file.
		/// Caller needs to call free by hand.
		/// </summary>
		private ValueType ReadParamSet(String strKey, PersistStrategy2 strat, 
			ValueType defVal, ref bool ret)
		{
			ValueType pParam;

			// Each read gets a fresh PersistParam3 over the shared strategy, disposed right after,
			// so no key state outlives the call.
			PersistParam3 pPers = new PersistParam3(strKey, strat);

			try
			{
				// ret is passed through to the strategy so the caller learns whether the value
				// came from file or from defVal.
				pParam = pPers.Read(defVal, ref ret);
			}
			finally
			{
				pPers.Dispose();
			}

			return pParam;			

		}
	
		/// <summary>
		/// Private helper method which stores a parameter class to the XML file.
		/// </summary>
		private void WriteParamSet(ValueType pParam, String strKey, PersistStrategy2 strat)
		{
			String msg;
			bool retVal;

			// A short-lived wrapper per write, disposed in the finally even when the write fails.
			PersistParam3 pPers = new PersistParam3(strKey, strat);

			try
			{
				// Write parameter struct to XML file
				retVal = pPers.Write(pParam);

				// A false result from the strategy is turned into an exception, so callers of Save
				// must be ready for FileNotFoundException rather than a return code.
				if (!retVal)
				{
					msg = String.Format("CPersistParamSetXML: Could not write parameter {0}, maybe file is write protected",
						strKey);
					
					throw new System.IO.FileNotFoundException(msg);
				}
			}
			finally
			{
				pPers.Dispose();
			}
		}


		/// <summary>
		/// Clean up helper
		/// </summary>
		private void ReleaseUnmanaged()
		{
			// Only disposes when the held value implements IDisposable. A null m_Params skips this
			// without error.
			if (m_Params as IDisposable != null)
			{
				(m_Params as IDisposable).Dispose();
			}
		}


		/// <summary>
		/// Managed and unmanaged release do the same work here, so Dispose(true) and Dispose(false)
		/// behave alike.
		/// </summary>
		private void ReleaseManaged()
		{
			ReleaseUnmanaged();
		}
		#endregion

		#region public/public virtual members

        /// <summary>
        /// Writes the parameter set to the XML file under the given key
        /// </summary>
        public void Save()
        {
            // The lock is released by Unlock in the finally, also when WriteParamSet throws.
            Lock();
            try
            {
				// The key is always "dummy", so every store writes the same key through its strategy.
				WriteParamSet(m_Params, "dummy", m_persistXml);
            }
            finally
            {
                Unlock();
            }
        }

        /// <summary>
        /// Reads the parameter set from the XML file under the given key.
        /// </summary>
        /// <param name="pDef">default values if the section does not exist</param>
        public void Load(ValueType pDef)
        {
            ValueType pParam = null ;

            bool bRetVal = false;

            // Same rule as Save: Unlock runs in the finally, also when ReadParamSet throws.
            Lock();
            try
            {
				pParam = ReadParamSet("dummy", m_persistXml, pDef, ref bRetVal);
                    
                // A null read keeps the previous m_Params instead of clearing it.
                if (pParam != null)
                {
                    // The cast throws InvalidCastException if the strategy returns a value of any
                    // other type.
                    m_Params = (ValueType)(GALDELIOFidRectParams)pParam;
                }
            }
            finally
            {
                Unlock();
            }
        }


        /// <summary>
        /// Gets or sets the parameter set
        /// </summary>
		public ValueType ParamSetRef
        {
            get
            {
                ValueType param = null;

                // The lock guards only the reference swap. A boxed value handed out here can still
                // be used outside the lock.
                Lock();
                param = m_Params;
                Unlock();

                return param;
            }
            set
            {
                Lock();
                m_Params = value;
                Unlock();

            }

        }

        /// <summary>
        /// Locks the parameter set to avoid simultaneous write access on the data
        /// </summary>
        private void Lock()
        {
            System.Threading.Monitor.Enter(m_lock);
        }

        /// <summary>
        /// Releases the lock for the parameter set access
        /// </summary>
        private void Unlock()
        {
            System.Threading.Monitor.Exit(m_lock);
        }


		#endregion        
        #region IDisposable Members
        
		/// <summary>
		/// Socalled virtual dtor,
		/// to let the member vars cleanup themselfs
		/// </summary>
		/// <param name="f"></param>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool f)
		{
			// Both branches end in the same release, see ReleaseManaged.
			if (f)
			{
				ReleaseManaged();
			}		
			else
			{
				ReleaseUnmanaged();
			}
		}
		public void Dispose()
		{
			// SuppressFinalize is called after Dispose(true), so a throwing release leaves the
			// object on the finalization queue.
			Dispose(true);
			// Take this object off the finalization queue
			// and prevent finalization code for this object
			// from executing a second time.
			GC.SuppressFinalize(this);
		}

        #endregion
	} // end of class CPersistParamSetXML

	/// <summary>
	/// CPersistStratXml, base class of a device file persistence strategy.
	/// Derive from this class, if you want to specialize the section/key
	/// based persistence. The string xml persistn strategy looks as follows:
	///
	/// <MyRoot_GALDELIOFidRectParams_ >
	///		<MijSection_GALDELIOFidRectParams_ >
	///			<Key0>></Key0>
	///			<Key1></Key1>
	///		</MijSection_GALDELIOFidRectParams_ >
	///		<...Section...>
	///	</MyRoot_GALDELIOFidRectParams_ >
	/// </summary>
	internal abstract class PersistStrategy2 : ILPKFPersistStrat
	{
        #region private members

		/// <summary>
		/// Private virtual function needs to be implemented by derived class
		/// </summary>
		/// <param name="strKey"></param>
		/// <returns></returns>
		public abstract String LoadAsString(String strKey);

		/// <summary>
		/// virtual function needs to be implemented by derived class
		/// </summary>
		/// <param name="strKey"></param>
		/// <param name="defVal"></param>
		/// <param name="nSizeData"></param>
		/// <param name="ret"></param>
		/// <returns></returns>
		public abstract ValueType Load(String strKey,
			ValueType defVal, 
			int nSizeData,
			ref bool ret);


		/// <summary>
		/// Private virtual function needs to be implemented by derived class
		/// </summary>
		/// <param name="strKey"></param>
		/// <param name="pData"></param>
		/// <param name="nSizeData"></param>
		/// <returns></returns>
		[return:MarshalAs(UnmanagedType.U1)]
		public abstract bool Save(String strKey,
			ValueType pData, 
			int nSizeData);

		private void ReleaseUnmanaged()
		{
		}



		private void ReleaseManaged()
		{
			ReleaseUnmanaged();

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
			// The base Dispose runs in finally, so base cleanup happens even if local release
			// throws.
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

		/// <summary>
		/// The file name and section go to the base strategy, which the XML subclass reads as
		/// m_strFileName and m_strSection.
		/// </summary>
		public PersistStrategy2(String strFileName, String strSection) : base (strFileName, strSection) 
		{

		}

	} // end of class CPersistStrat


	/// <summary>
	/// CPersistParamSet represents one param set which should be
	/// stored in a device file
	/// </summary>
	internal class PersistParam3: ILPKFPersistParam
	{
        #region private members

        protected PersistStrategy2		m_pPersist;


		/// <summary>
		/// Ctor, which takes name of param set in device file + ptr to device file
		/// </summary>
		/// <param name="strKeyName">key name where a param should be 
		/// stored or retreived from the device file</param>
		/// <param name="pPersist">device file object which persists 
		/// the param set</param>
		public PersistParam3(String strKeyName, PersistStrategy2 pPersist)
			:base(strKeyName)
		{
			// ff stays false only if the assignment throws. The finally then disposes the partly
			// built base.
			bool ff = false;
			try
			{
				m_pPersist = pPersist;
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
		private void ReleaseUnmanaged()
		{

		}

		private void ReleaseManaged()
		{
			ReleaseUnmanaged();
		}


		/// <summary>
		/// Computes the data length of the typeof T
		/// </summary>
		/// <returns></returns>
		public int GetDataLen()
		{
			// The length is always that of GALDELIOFidRectParams, whatever type is actually saved
			// or read.
			ValueType data_ = null;
			int nLen;
			ValmeVan.GALDELIOFidRectParams param_;
			param_ = new ValmeVan.GALDELIOFidRectParams();

			data_ = param_;

			// Marshal.SizeOf throws ArgumentException if the struct has no marshalable layout.
			nLen = Marshal.SizeOf(data_.GetType());

			if (data_ as IDisposable != null)
			{
				(data_ as IDisposable).Dispose();
			}

			return nLen;

		}
        #endregion

        #region  ILPKFPersistParam Members
		[return:MarshalAs(UnmanagedType.U1)]
		public virtual bool Write(ValueType val)
		{
			// The size is recomputed on every write and read, not cached.
			return m_pPersist.Save(m_strKeyName, val, GetDataLen());
			
		}

		public virtual ValueType Read(ValueType defVal, ref bool ret)
		{
			return m_pPersist.Load(m_strKeyName, defVal, GetDataLen(), ref ret);			
		}

		public virtual String ReadAsString()
		{
			return m_pPersist.LoadAsString(m_strKeyName);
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
			// The base Dispose runs in finally on both paths, so base cleanup is not skipped.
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


	} // end of class GALDELIOPersistParam
} // end of namespace Infrastructure
