/*
 * Holds two native pointers and an object count, all zero at construction, and sends both disposal
 * paths through DoCleanup, suppressing finalization when disposed explicitly.
 */
using System;
using System.Runtime.InteropServices;

namespace GALDELIO.Pritalio.OCC.Algo
{
	public partial class ExportModelDescriptor : IDisposable
	{
		public IntPtr DataModel
		{
			get;
			set;
		}

		public IntPtr ReferenceMap
		{
			get;
			set;
		}

		public int ObjectsCount
		{
			get;
			set;
		}

		public ExportModelDescriptor()
		{
			DataModel = IntPtr.Zero;
			ReferenceMap = IntPtr.Zero;
			ObjectsCount = 0;
		}

		private void DoDispose()
		{
			DoCleanup();
			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Both branches call DoCleanup; only the isDisposing path also suppresses finalization.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool isDisposing)
		{
			if (isDisposing)
			{
				DoDispose();
			}
			else
			{
				DoCleanup();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
