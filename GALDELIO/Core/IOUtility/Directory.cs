/*
 * Wraps Win32 calls for creating a directory and finding a directory's parent, and forwards the
 * listing overloads to fuller overloads of this partial class. Each native call first copies the
 * managed path into an unmanaged UTF-16 buffer, makes the call, then frees the buffer before
 * returning. Failures give null rather than an exception.
 */
using System;
using System.IO;

using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Core.IOUtility
{
	internal partial class Directory
	{
		/// <summary>
		/// Returns null when the path cannot be converted or CreateDirectoryW returns 0, as it does
		/// when the directory already exists.
		/// </summary>
		public static DirectoryInfo CreateDirectory( string path)
		{
			unsafe
			{
				uint nLen;
				char *pwcPath;

				// One extra character leaves room for the terminator: "C:\a" (4 characters) gives
				// 5, so 10 bytes are requested.
				nLen = (uint)(path.Length + 1);
				if (nLen <= Int32.MaxValue)
					pwcPath = (char *)Native.Allocate(nLen * (sizeof (char)));
				else
					pwcPath = (char *)Native.Allocate(UInt32.MaxValue);

				DirectoryInfo d = null;
				if (Util.ConvertToUni(path , path.Length + 1 , pwcPath))
				{
					if (Native.Directory.CreateDirectoryW(pwcPath , IntPtr.Zero) != 0)
						d = new DirectoryInfo(path);
				}
				Native.Free (pwcPath);

				return d;
			}
		}

		public static void Delete(string path)
		{
			Delete(path , false);
		}

		public static string[] GetDirectories(string path, string searchPattern)
		{
			// The overloads without a SearchOption search every subdirectory, not just the top
			// level.
			return GetDirectories(path , searchPattern , System.IO.SearchOption.AllDirectories );
		}
		
		public static string[] GetDirectories(string path)
		{
			return GetDirectories(path , "*" );
		}
		
		public static string[] GetFiles(string path, string searchPattern)
		{
			return GetFiles(path , searchPattern , System.IO.SearchOption.AllDirectories );
		}

		public static string[] GetFiles(string path)
		{
			return GetFiles(path , "*" );
		}

		/// <summary>
		/// Returns null when the path does not exist, names a file rather than a directory, or has
		/// no separator once trailing separators are trimmed.
		/// </summary>
		public static DirectoryInfo GetParent(string path)
		{
			unsafe
			{
				uint nLen;
				char *pwcPath;

				DirectoryInfo d = null;
				nLen = (uint)(path.Length + 1);
				if (nLen <= Int32.MaxValue)
					pwcPath = (char *)Native.Allocate(nLen * (sizeof (char)));
				else
					pwcPath = (char *)Native.Allocate(UInt32.MaxValue);
				
				if (Util.ConvertToUni(path , path.Length + 1 , pwcPath))
				{
					UInt32 dwAttribute = Native.File.GetFileAttributesW(pwcPath);
					if (dwAttribute != 0xFFFFFFFF)
					{
						if ( (dwAttribute & (uint)System.IO.FileAttributes.Directory) != 0)
						{
							// For "C:\a\b" this gives "C:\a", and for "C:\a" it gives "C:\". A path
							// without a separator yields null.
							string sPath = path.TrimEnd(System.IO.Path.DirectorySeparatorChar);
							int iIndex = sPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
							if (iIndex >= 0)
								d = new DirectoryInfo( sPath.Substring(0 , (iIndex == 0 || sPath[iIndex - 1] == System.IO.Path.VolumeSeparatorChar) ? iIndex + 1 : iIndex) );
						}
					}
				}
				Native.Free (pwcPath);

				return d;
			}
		}
	}
}
