/*
 * Descriptor for an aperture list that adds a prefix and a file name to the base ID and name. Its
 * text form is the prefix followed by the base text. Equality against a string or another
 * descriptor compares that text, and a descriptor must also have an equal file name.
 */
using System;
using System.Runtime.InteropServices;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.OCC.Common
{
	public class ApertureListDescriptorObject : GALDELIO.Core.Utility.BaseDescriptorObject
	{
		private string filename;

		private string prefix;

		public string FileName
		{
			get
			{
				return filename;
			}
			set
			{
				filename = value;
			}
		}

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

		public ApertureListDescriptorObject(int theID, string theName, string thePrefix, string theFileName)
			: base(theID, theName)
		{
			Prefix = thePrefix;
			FileName = theFileName;
		}

		public ApertureListDescriptorObject(int theID, string theName, string thePrefix)
			: base(theID, theName)
		{
			Prefix = thePrefix;
			FileName = string.Empty;
		}

		public override string ToString()
		{
			return Prefix + base.ToString();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object other)
		{
			// A string is matched against ToString() alone, while a descriptor must also have the
			// same FileName; any other type falls through to the base equality.
			if (other as string != null || other is ApertureListDescriptorObject)
			{
				if (ToString().Equals(other.ToString()))
				{
					ApertureListDescriptorObject apertureListDescriptorObject = other as ApertureListDescriptorObject;
					if (apertureListDescriptorObject == null || string.Equals(FileName, apertureListDescriptorObject.FileName))
					{
						return true;
					}
				}
				return false;
			}
			return base.Equals(other as GALDELIO.Core.Utility.BaseDescriptorObject);
		}

		public ApertureListDescriptorObject Copy()
		{
			return new ApertureListDescriptorObject(ID, Name, Prefix, FileName);
		}
	}
}
