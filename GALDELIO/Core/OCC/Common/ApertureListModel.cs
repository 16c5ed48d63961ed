using System.Runtime.InteropServices;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.UnmanagedCommon;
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
			bool isConstructed = false;
			try
			{
				Prefix = prefix;
				isConstructed = true;
			}
			finally
			{
				if (!isConstructed)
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
		/// Gets the aperture list that holds an aperture; InvalidID when it is in none.
		/// </summary>
		public int GetApertureListOfAperture(int theApertureID)
		{
			NativeObject aperture = checkModelValidity() ? Document.Native.GetObject(theApertureID) : null;
			return aperture != null ? aperture.GetLink("ApertureList") : InvalidID;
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
		/// Gets the aperture lists of the document, named with this model's prefix.
		/// </summary>
		public System.Collections.Generic.List<ApertureListDescriptorObject> GetApertureLists()
		{
			var result = new System.Collections.Generic.List<ApertureListDescriptorObject>();
			if (checkModelValidity())
			{
				foreach (int id in Document.Native.GetObjects((int)ObjectType.ApertureList))
					result.Add(new ApertureListDescriptorObject(id, Document.GetObjectName(id), Prefix, Document.FileName));
			}
			return result;
		}

		/// <summary>
		/// Gets the apertures of an aperture list with their names.
		/// </summary>
		public System.Collections.Generic.IList<GALDELIO.Core.Utility.BaseDescriptorObject> GetApertures(int theApertureListID)
		{
			var result = new System.Collections.Generic.List<GALDELIO.Core.Utility.BaseDescriptorObject>();
			foreach (int id in GetApertureIDs(theApertureListID))
				result.Add(new GALDELIO.Core.Utility.BaseDescriptorObject(id, Document.GetObjectName(id)));
			return result;
		}

		/// <summary>
		/// Copies an aperture list with its apertures into the document of another model under a
		/// new name; null when either model has no document or the list is unknown.
		/// </summary>
		public object CopyApertureListTo(int theApertureListID, ApertureListModel theTarget, string theNewName)
		{
			NativeObject list = checkModelValidity() ? getObject(theApertureListID, ObjectType.ApertureList) : null;
			if (list == null || theTarget == null || !theTarget.checkModelValidity())
				return null;
			int newListID = theTarget.Document.CreateObject(ObjectType.ApertureList, theNewName);
			foreach (int id in GetApertureIDs(theApertureListID))
			{
				NativeObject aperture = Document.Native.GetObject(id);
				int newID = theTarget.Document.CreateObject(ObjectType.ApertureObject, aperture.Name);
				NativeObject copy = theTarget.Document.Native.GetObject(newID);
				foreach (var value in aperture.Values)
					copy.Values[value.Key] = value.Value;
				theTarget.setLink(copy, "ApertureList", newListID);
			}
			return new ApertureListDescriptorObject(newListID, theNewName, theTarget.Prefix, theTarget.Document.FileName);
		}

		/// <summary>
		/// Removes apertures of a list that no object is flashed with.
		/// </summary>
		/// <returns>The removed apertures.</returns>
		public System.Collections.Generic.IList<int> RemoveApertures(int theApertureListID, System.Collections.Generic.IList<int> theApertureIDs)
		{
			var removed = new System.Collections.Generic.List<int>();
			System.Collections.Generic.IList<int> listed = GetApertureIDs(theApertureListID);
			foreach (int id in theApertureIDs)
			{
				if (listed.Contains(id) && GetObjectsWithAperture(id).Count == 0 && Document.Native.RemoveObject(id))
					removed.Add(id);
			}
			return removed;
		}

		/// <summary>
		/// Removes the unused apertures of a list, and the list itself once it holds none.
		/// </summary>
		/// <returns>The removed apertures, followed by the list when it was removed.</returns>
		public System.Collections.Generic.IList<int> RemoveApertureList(int theApertureListID)
		{
			if (!checkModelValidity() || getObject(theApertureListID, ObjectType.ApertureList) == null)
				return new System.Collections.Generic.List<int>();
			System.Collections.Generic.IList<int> removed = RemoveApertures(theApertureListID, GetApertureIDs(theApertureListID));
			if (GetApertureIDs(theApertureListID).Count == 0 && Document.Native.RemoveObject(theApertureListID))
				removed.Add(theApertureListID);
			return removed;
		}

		/// <summary>
		/// Gets the primary aperture of an aperture: the one it is linked to as its primary, else the aperture itself.
		/// </summary>
		public int GetPrimaryAperture(int theApertureID)
		{
			NativeObject aperture = getObject(theApertureID, GALDELIO.Core.IContracts.ObjectType.ApertureObject);
			if (aperture == null)
			{
				return InvalidID;
			}
			int primary = aperture.GetLink("PrimaryAperture");
			return primary != InvalidID ? primary : theApertureID;
		}

		/// <summary>
		/// Gets the secondary aperture of a primary aperture: the first aperture linked to it as its primary; InvalidID when none is.
		/// </summary>
		public int GetSecondaryAperture(int thePrimaryApertureID)
		{
			System.Collections.Generic.IList<int> secondaries = checkModelValidity() ? Document.Native.GetLinked("PrimaryAperture", thePrimaryApertureID) : null;
			return secondaries != null && secondaries.Count > 0 ? secondaries[0] : InvalidID;
		}
	}
}
