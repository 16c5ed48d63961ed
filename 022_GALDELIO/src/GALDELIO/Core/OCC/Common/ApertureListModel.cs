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

		/// <summary>
		/// Creates an aperture list.
		/// </summary>
		/// <returns>ID of the list, InvalidID without a valid document.</returns>
		public int CreateNewApertureList(string theName)
		{
			return checkModelValidity() ? Document.CreateObject(GALDELIO.Core.IContracts.ObjectType.ApertureList, theName) : InvalidID;
		}

		/// <summary>
		/// Creates an aperture in an aperture list.
		/// </summary>
		/// <returns>ID of the aperture, InvalidID when the list does not exist.</returns>
		public int CreateNewAperture(int theApertureListID, string theName)
		{
			if (getObject(theApertureListID, GALDELIO.Core.IContracts.ObjectType.ApertureList) == null)
			{
				return InvalidID;
			}
			int id = Document.CreateObject(GALDELIO.Core.IContracts.ObjectType.ApertureObject, theName);
			setLink(Document.Native.GetObject(id), "ApertureList", theApertureListID);
			return id;
		}

		/// <summary>
		/// Gets the aperture lists of the document.
		/// </summary>
		public System.Collections.Generic.List<ApertureListDescriptorObject> GetApertureLists()
		{
			System.Collections.Generic.List<ApertureListDescriptorObject> result = new System.Collections.Generic.List<ApertureListDescriptorObject>();
			if (checkModelValidity())
			{
				foreach (int id in Document.GetObjects(GALDELIO.Core.IContracts.ObjectType.ApertureList))
				{
					result.Add(new ApertureListDescriptorObject(id, Document.GetObjectName(id), string.Empty));
				}
			}
			return result;
		}

		/// <summary>
		/// Gets the apertures of an aperture list.
		/// </summary>
		public System.Collections.Generic.IList<BaseDescriptorObject> GetApertures(int theApertureListID)
		{
			System.Collections.Generic.List<BaseDescriptorObject> result = new System.Collections.Generic.List<BaseDescriptorObject>();
			foreach (int id in GetApertureIDs(theApertureListID))
			{
				result.Add(new BaseDescriptorObject(id, Document.GetObjectName(id)));
			}
			return result;
		}
	}
}
