using System.Runtime.InteropServices;
using GALDELIO.Core.IContracts;
using Microsoft.VisualC;

namespace GALDELIO.Core.OCC.Common
{
	/// <summary>
	/// Model for one aperture list, kept together with its prefix string.
	/// </summary>
	public class ApertureListModel : BaseModel
	{
		private string prefix;

		public string Prefix
		{
			get
			{
				return prefix;
			}
			set
			{
				prefix = value;
			}
		}

		public ApertureListModel(OccDocument doc, string prefix)
			: base(doc)
		{
			// Frees base resources if setting the prefix throws, so a half-built model leaves
			// nothing held.
			bool flag = false;
			try
			{
				Prefix = prefix;
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					Dispose(true);
				}
			}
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

		/// <summary>
		/// Gets the apertures of an aperture list.
		/// </summary>
		public System.Collections.Generic.IList<int> GetApertureIDs(int theApertureListID)
		{
			return checkModelValidity() ? Document.Native.GetLinked("ApertureList", theApertureListID) : new System.Collections.Generic.List<int>();
		}

		/// <summary>
		/// Gets the objects flashed with an aperture.
		/// </summary>
		public System.Collections.Generic.IList<int> GetObjectsWithAperture(int theApertureID)
		{
			return checkModelValidity() ? Document.Native.GetLinked("Aperture", theApertureID) : new System.Collections.Generic.List<int>();
		}
	}
}
