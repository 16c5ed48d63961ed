/*
 * Holds one boxed parameter struct and persists it to an XML file through an XmlPersistStrategy
 * whose section is the base name followed by the class name. Save and Load go through a
 * ParamPersistAccessor with the key "dummy", and every access to the stored set runs under a
 * Monitor lock.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.IO;
using System.Threading;
using JallaNex;

//*************************************************
namespace Infrastructure
{
	/// <summary>
	/// Base class which uses the custom defined persit strategy based on an XML file
	/// The class is specialized for one distinct Paramset type
	/// </summary>
	public class PersistentParamSet : IDisposable
	{

		#region Properties
		/// <summary>
		/// Returns or replaces the boxed set by reference under the lock; SaveParams sets it just
		/// before calling Save.
		/// </summary>
		public ValueType ParamSetRef
		{
			get
			{
				ValueType res = null;
				Lock();
				res = m_Params;
				Unlock();
				return res;
			}
			set
			{
				Lock();
				m_Params = value;
				Unlock();
			}
		}
		#endregion

		#region MethodsProperties

		#region Constructor(s) / Destructor(s)

		/// <summary>
		/// Standard construction
		/// </summary>
		/// <param name="strFileName">name of file</param>
		/// <param name="strClassname">Classname as key</param>
		/// <param name="strBaseName">base name of the key</param>
		/// <param name="pDef">default parameters</param>
		/// <param name="strRoot">XML root item name</param>
		public PersistentParamSet(
			String strFileName,
			String strClassname,
			String strBaseName,
			ValueType pDef,
			String strRoot)
		{
			// Boxed once here, so every Lock and Unlock uses the same object for Monitor.
			m_lock = new IntPtr(0);

			m_strRoot = String.Copy(strRoot);
			m_Params = pDef;

			// strBaseName "Cam1" with strClassname "ICS_" gives the section "Cam1ICS_"; a null
			// strBaseName leaves it empty and drops strClassname.
			String strKey = "";
			if (strBaseName != null)
			{
				strKey = strKey.Insert(0, strBaseName);
				strKey = strKey.Insert(strBaseName.Length, strClassname);
			}

			m_persistXml = new XmlPersistStrategy(strFileName, strKey, m_strRoot);
		}
		#endregion

		#region Parameter Acces

		/// <summary>
		/// Save the parameter set
		/// </summary>
		public void Save()
		{
			this.Lock();
			try
			{
				Write(m_Params, "dummy", m_persistXml);
			}
			finally
			{
				Unlock();
			}
		}

		/// <summary>
		/// Load the parameter set
		/// </summary>
		public void Load(ValueType pDef)
		{
			ValueType pParam = null;
			this.Lock();
			try
			{
				bool ret = false;
				// The success flag is not consulted; only a non-null result replaces the stored
				// set, so a failed read keeps the current values.
				pParam = Read("dummy", m_persistXml, pDef, ref ret);

				if (pParam != null)
				{
					// A result of another type makes this cast throw InvalidCastException.
					m_Params = (IntensityControlParams)pParam;
				}
			}
			finally
			{
				this.Unlock();
			}
		}

		/// <summary>
		/// Get parameter set
		/// </summary>
		public void GetParamSet(ref IntensityControlParams pParams)
		{
			this.Lock();
			// Unboxing returns a copy of the stored struct.
			pParams = (IntensityControlParams)m_Params;
			this.Unlock();
		}
		#endregion
		#endregion

		#region Fields / Internals

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
		{
			if (disposing)
			{
				Cleanup();
			}
			else
			{
				CleanupFN();
			}
		}

		private String m_strRoot;

		private ValueType m_lock;

		private PersistStrategy m_persistXml;

		private ValueType Read(
			String strKey,
			PersistStrategy strat,
			ValueType defVal,
			ref bool ret)
		{
			ParamPersistAccessor param =
				new ParamPersistAccessor(strKey, strat);

			ValueType resParam;
			ParamPersistAccessor persistPar = null;
			bool bLegalCast = false;
			try
			{
				persistPar = param;

				// The accessor is disposed once on either path: in the finally when Read throws,
				// otherwise after the try.
				resParam = persistPar.Read(defVal, ref ret);
				bLegalCast = true;
			}
			finally
			{
				if (bLegalCast == false)
				{
					((IDisposable)persistPar).Dispose();
				}
			}
			((IDisposable)persistPar).Dispose();

			return resParam;
		}

		void Write(ValueType pParam, String strKey, PersistStrategy strat)
		{
			ParamPersistAccessor param = new ParamPersistAccessor(strKey, strat);
			bool bLegalCast = false;
			ParamPersistAccessor persistPar = null;
			String strMessage;
			bool bRet;
			try
			{
				persistPar = param;

				bRet = persistPar.Write(pParam);

				// A false write result becomes a FileNotFoundException naming the key, which
				// leaves Save after its lock is released.
				if (bRet == false)
				{
					strMessage = String.Format(
						"CPersistParamSetXML: Could not write parameter {0}, maybe file is write protected",
						strKey);
					throw new System.IO.FileNotFoundException(strMessage);
				}
				bLegalCast = true;
			}
			finally
			{
				if (bLegalCast == false)
				{
					((IDisposable)persistPar).Dispose();
				}
			}
			((IDisposable)persistPar).Dispose();
		}

		/// <summary>
		/// dtor
		/// </summary>
		private void Cleanup()
		{
			// The stored set is disposed only if its struct type implements IDisposable.
			if (m_Params as IDisposable != null)
			{
				((IDisposable)m_Params).Dispose();
			}
		}

		private void CleanupFN()
		{
			Cleanup();
		}

		/// <summary>
		/// Param Set shadow copy
		/// </summary>
		private ValueType m_Params;
		#endregion
		#region Lock / Unlock
		private void Lock()
		{
			System.Threading.Monitor.Enter(m_lock);
		}

		private void Unlock()
		{

			System.Threading.Monitor.Exit(m_lock);
		}
		#endregion
	} ;
}; // Infrastructure
//EOF
