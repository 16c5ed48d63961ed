/*
 * Abstract base model that has each subclass register its own algorithms, both when it is
 * constructed and again on every later document assignment. Toolpath and temporary-object lookups
 * forward to overloads that take the current Document.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.OCC.Common
{
	public abstract partial class AlgoModel : BaseModel
	{
		public override OccDocument Document
		{
			set
			{
				base.Document = value;
				// Runs after the base setter, so the new document is already in place when the
				// subclass registers.
				registerSpecificAlgos();
			}
		}

		public AlgoModel(OccDocument i)
			: base(i)
		{
			bool isConstructed = false;
			try
			{
				registerSpecificAlgos();
				isConstructed = true;
			}
			finally
			{
				// Registration threw, so the partly built object disposes itself before the
				// exception propagates.
				if (!isConstructed)
				{
					Dispose(true);
				}
			}
		}

		public abstract IList<int> GetAlgoObjects();

		public IList<int> GetToolpaths(int theAlgoID)
		{
			return GetToolpaths(Document, theAlgoID);
		}

		public IList<int> GetTempObjects(int theAlgoID)
		{
			return GetTempObjects(Document, theAlgoID);
		}

		private void DisposeManagedResources()
		{
		}

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeManagedResources();
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}

		protected abstract void registerSpecificAlgos();
	}
}
