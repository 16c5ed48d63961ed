/*
 * Resolves a path to its long form through GetLongPathNameW and derives the containing directory
 * from that result. GetDirectoryName depends on GetFullPath and on GetFileAttributesW. Both
 * methods therefore give a result only for paths that exist, and return an empty string otherwise.
 */
using System;
using System.Linq;
using System.IO;

using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Core.IOUtility
{
	internal class Path
	{
		/// <summary>
		/// Mirrors the System.IO separator so callers of this class can use it without naming
		/// System.IO.Path.
		/// </summary>
		public static readonly char DirectorySeparatorChar = System.IO.Path.DirectorySeparatorChar;

		public static string GetDirectoryName (string path)
		{
			string dir = null;
			string fullpath = null;
			unsafe
			{
				dir = string.Empty;
				fullpath = GetFullPath( path );		// to get long path
				if (!string.IsNullOrEmpty( fullpath ))
				{
					uint nLen2;
					char *pwcPath;
					nLen2 = (uint)(fullpath.Length + 1);
					if (nLen2 <= Int32.MaxValue)
						pwcPath = (char *)Native.Allocate(nLen2 * (sizeof (char)));
					else
						pwcPath = (char *)Native.Allocate(UInt32.MaxValue);

					if (Util.ConvertToUni( fullpath , fullpath.Length + 1 , pwcPath ))
					{
						uint attr = Native.File.GetFileAttributesW( pwcPath );
						if (attr != 0xFFFFFFFF)
						{
							dir = fullpath;
							if ( (attr & (uint)System.IO.FileAttributes.Directory ) == 0) // if its not a directory
							{
								// remove filename from path
								int index = dir.LastIndexOf( System.IO.Path.DirectorySeparatorChar );
								// For the file "C:\dir\a.txt" this gives "C:\dir", and for
								// "C:\a.txt" it gives "C:" with no trailing separator. A directory
								// path is returned unchanged.
								dir =  index >= 0 ? dir.Substring( 0 , index ) : string.Empty;
							}
						}
					}
					Native.Free(pwcPath);
				}
			}
			return dir;
		}


		public static string GetFullPath(string path)
		{ unsafe {
			  // convert arg string to unicode
			  uint nLen1 = (uint)( path.Length + 1 );
			  char *pwcPath;
			  if ( nLen1 <= Int32.MaxValue)
				 pwcPath = (char *) Native.Allocate(nLen1 * (sizeof(char)));
			  else
				 pwcPath = (char *) Native.Allocate(UInt32.MaxValue);

			  string fullpath = string.Empty;
			  if ( Util.ConvertToUni( path, path.Length + 1, pwcPath) )
			  {
				  // The first call, made without a buffer, reports the required size including the
				  // terminator. A result of 0 means the path could not be resolved, for example
				  // because it does not exist.
				  UInt32 lenBuf = Native.File.GetLongPathNameW(pwcPath, null, 0);
				  if (lenBuf > 0)
				  {
					  uint nLen;
					  char *pwcBuf;
					  nLen = lenBuf;
					  if ( nLen <= Int32.MaxValue)
						  pwcBuf = (char *) Native.Allocate(nLen * (sizeof(char)));
					  else
						  pwcBuf = (char *) Native.Allocate(UInt32.MaxValue);

					  // The second call fills the buffer, and new string(char*) reads up to the
					  // terminator written there.
					  lenBuf = Native.File.GetLongPathNameW(pwcPath, pwcBuf , lenBuf);
					  if (lenBuf > 0)
						  fullpath = new string(pwcBuf);

					  Native.Free(pwcBuf);
				  }
			  }
			  Native.Free (pwcPath);

			  return fullpath;
		  }}
	}
}
