/*
 * Abstract base for a persistence strategy tied to one file and one section; subclasses supply
 * loading a section as text, loading a value with a success flag, and saving a value.
 */
using System;
using System.Runtime.InteropServices;

namespace Infrastructure
{
	/// <summary>
	/// Abstract persistence strategy bound to a file and a section.
	/// </summary>
	internal abstract class PersistStrategy : ILPKFPersistStrat
	{
		#region Construction / Destruction
		public PersistStrategy(String strFileName, String strSection) : base(strFileName, strSection)
		{
		}

		private void CleanupFN()
		{
		}

		private void Cleanup()
		{
			CleanupFN();
		}

		/// <summary>
		/// Own cleanup runs first, and the finally passes the same disposing flag to the base even
		/// if that cleanup throws.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
		{
			if (disposing)
			{
				try
				{
					Cleanup();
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
					CleanupFN();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
		#endregion

		#region Methods / Properties
		public abstract string LoadAsString(string strKey);

		public abstract System.ValueType Load(string strKey, System.ValueType defVal, int nSizeData, ref bool ret);

		public abstract bool Save(string strKey, System.ValueType pData, int nSizeData);
		#endregion
	}
}

//EOF
