using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.OCC.Common
{
	/// <summary>
	/// Equality compares ID, Name, Prefix and FileName; the hash combines ID, Name and Prefix, all of which
	/// must be non-null.
	/// </summary>
	public class ApertureListComparer : IEqualityComparer<ApertureListDescriptorObject>
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool Equals(ApertureListDescriptorObject A, ApertureListDescriptorObject B)
		{
			return A.ID == B.ID && object.Equals(A.Name, B.Name) && object.Equals(A.Prefix, B.Prefix) && object.Equals(A.FileName, B.FileName);
		}

		public virtual int GetHashCode(ApertureListDescriptorObject A)
		{
			// FileName is left out of the hash, so lists that differ only by file share a bucket
			// and Equals tells them apart.
			return A.ID ^ A.Name.GetHashCode() ^ A.Prefix.GetHashCode();
		}
	}
}
