/*
 * Binds one key name to a persistence strategy and forwards writes and reads of that key to it,
 * always passing the marshaled size of GALDELIOBlobParams as the data length. Disposal frees
 * nothing of its own and hands on to the base with the same flag.
 */
using System;
using System.Runtime.InteropServices;
using ValmeVan;

namespace Infrastructure
{
	#region internal class PersistedParam
	internal class PersistedParam : ILPKFPersistParam
	{
		#region protected data members
		protected PersistStrategyBase m_pPersist;
		#endregion

		#region public PersistedParam(String strKeyName, PersistStrategyBase pPersist)
		
			// Params:
			//		strKeyName:	Name of the section (no path)
			//				pPersist;	Persistence strategie to use  
			public PersistedParam(String strKeyName, PersistStrategyBase pPersist)
			: base(strKeyName)
			{
				try
				{
					m_pPersist = pPersist;
				}
				catch
				{
					base.Dispose(true);
					throw; //rethrows the exception
				}
			}
		#endregion

		#region private void Free()
		private void Free()
		{
		}
		#endregion


		#region public int GetDataLen()
		/// <summary>
		/// The length comes from GALDELIOBlobParams, whatever type is actually written or read.
		/// </summary>
		public int GetDataLen()
		{
			int	 retVal;


			GALDELIOBlobParams galdelioBlobParams = new GALDELIOBlobParams();
			ValueType vtParam = galdelioBlobParams;

			// Marshal.SizeOf throws ArgumentException for a type that has no meaningful unmanaged
			// layout.
			retVal = Marshal.SizeOf(vtParam.GetType());	

			IDisposable disposable = vtParam as IDisposable;

			// dispose ,too
			if (disposable != null)
			{
				disposable.Dispose();
			}
						
			return retVal;
		}
		#endregion

		#region public virtual bool Write(ValueType val)

		/// <summary>
		/// Marshals the result as a one-byte boolean for unmanaged callers.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool Write(ValueType val)
		{
			bool	retVal;

			retVal = m_pPersist.Save(
				m_strKeyName,
				val,
				GetDataLen()
				);

			return retVal;
		}
		#endregion

		#region	public	ValueType Read(ValueType defVal, ref bool ret)
		/// <summary>
		/// The strategy fills in ret; with the XML strategy, ret is false and defVal comes back
		/// when the section holds nothing.
		/// </summary>
		public	virtual	ValueType	Read(ValueType defVal, ref bool ret)	//we need a ref for out
		{
			ValueType ret_val = m_pPersist.Load(
				m_strKeyName,
				defVal,
				GetDataLen(),
				ref ret
				);

			return	ret_val;
		}
		#endregion

		#region public virtual string ReadAsString()

		public virtual string ReadAsString()
		{
			String ret_val = m_pPersist.LoadAsString(m_strKeyName);
			
			return ret_val;
		}
		#endregion

		#region protected override void Dispose(bool bDisposing)
		/// <summary>
		/// Both branches run Free first and call the base in finally, so the base is disposed even
		/// if Free throws.
		/// </summary>
		protected override void Dispose(bool bDisposing)
		{
			if(bDisposing == true)
			{
				try
				{
					Free();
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
					Free();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
		#endregion

	};
	#endregion
}
