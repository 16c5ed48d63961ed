/*
 * Opens, creates, copies, moves and deletes files, and reads or sets their attributes, through
 * kernel32 calls instead of System.IO. Every method converts each path into an unmanaged UTF-16
 * buffer from Native.Allocate. It frees that buffer with Native.Free once the native call returns,
 * before any result is wrapped or any exception is thrown. Create and Open hand the raw handle to
 * a SafeFileHandle that owns it, so disposing the returned FileStream closes the handle. Copy and
 * Move report failure by throwing IOException, while Delete and SetAttributes return without
 * reporting it.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

using Microsoft.Win32.SafeHandles;

using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Core.IOUtility
{
	internal class File
	{
		public static FileStream Create(string path)
		{
			unsafe
			{
				uint nLen;
				char *pwcPath;
				// Starts as the invalid handle value (-1), which CreateFileW also returns on
				// failure. If conversion or creation fails, the FileStream constructor receives an
				// invalid handle and throws instead of returning a stream.
				void *nFile = (void *)new IntPtr(-1);

				nLen = (uint)(path.Length + 1);
				if (nLen <= Int32.MaxValue)
					pwcPath = (char *)Native.Allocate(nLen * (sizeof (char)));
				else
					pwcPath = (char *)Native.Allocate(UInt32.MaxValue);

				if (Util.ConvertToUni(path , path.Length + 1 , pwcPath))
				{
					// CREATE_ALWAYS truncates an existing file to zero length. The share flags let
					// other handles read, write or delete the file while this one is open.
					nFile = Native.File.CreateFileW(pwcPath ,
							Native.GenericAccess.GENERIC_READ | Native.GenericAccess.GENERIC_WRITE , Native.FileShare.FILE_SHARE_READ | Native.FileShare.FILE_SHARE_WRITE | Native.FileShare.FILE_SHARE_DELETE , IntPtr.Zero , // lpSecurityAttributes: pointer to security attributes
							Native.OpenMode.CREATE_ALWAYS , Native.FileAttribute.FILE_ATTRIBUTE_NORMAL , IntPtr.Zero );
				}
				Native.Free (pwcPath);

				// Passing true makes the SafeFileHandle own the native handle, so it is closed
				// when the stream is disposed.
				SafeFileHandle handle = new SafeFileHandle( new IntPtr(nFile) , true);
				return new FileStream( handle, FileAccess.ReadWrite);
			}
		}

		public static FileStream Open(string path , FileMode mode , FileAccess access)
		{
			unsafe
			{
				uint nLen;
				char *pwcPath;
				void *nFile = (void *)new IntPtr(-1);

				nLen = (uint)(path.Length + 1);
				if (nLen <= Int32.MaxValue)
					pwcPath = (char*) Native.Allocate(nLen * (sizeof(char)));
				else
					pwcPath = (char*) Native.Allocate(UInt32.MaxValue);

				// The FileAccess value doubles as the share mode because the numbers line up: Read
				// (1) is FILE_SHARE_READ, Write (2) is FILE_SHARE_WRITE, and ReadWrite (3) is
				// both. FileMode values 1 to 5 likewise equal CREATE_NEW, CREATE_ALWAYS,
				// OPEN_EXISTING, OPEN_ALWAYS and TRUNCATE_EXISTING. Append (6) has no counterpart,
				// so it is sent as OpenOrCreate (4).
				if ( Util.ConvertToUni(path, path.Length + 1 , pwcPath) )
				{
					// The handle is opened with the generic rights matching the requested access;
					// Append opens or creates the file and the stream is then positioned at its end.
					nFile = Native.File.CreateFileW (pwcPath, ((access & FileAccess.Read) != 0 ? Native.GenericAccess.GENERIC_READ : 0) | ((access & FileAccess.Write) != 0 ? Native.GenericAccess.GENERIC_WRITE : 0), 
									(uint)access , IntPtr.Zero , // lpSecurityAttributes : pointer to security attributes
									(uint)(mode == FileMode.Append ? FileMode.OpenOrCreate : mode), Native.FileAttribute.FILE_ATTRIBUTE_NORMAL, IntPtr.Zero );
				}
				Native.Free (pwcPath);

				SafeFileHandle handle = new SafeFileHandle( new IntPtr(nFile) , true);
				FileStream stream = new FileStream( handle, access);
				if (mode == FileMode.Append)
					stream.Seek(0, SeekOrigin.End);
				return stream;
			}
		}

		public static FileStream Open(string path , FileMode mode )
		{
			// Requests read and write access, which through the share mapping also lets other
			// handles read and write the file.
			return Open(path , mode , FileAccess.ReadWrite );
		}

		/// <summary>
		/// A failed copy raises an IOException.
		/// </summary>
		public static void Copy(string sourceFileName, string destFileName, [MarshalAs(UnmanagedType.U1)] bool overwrite)
		{
			unsafe
			{
				char *pwcSource;
				int nLen;
				uint nLen1 , nLen2;
				bool bCopied = false;
				char *pwcDest;

				nLen1 = (uint)(sourceFileName.Length + 1);
				if (nLen1 <= Int32.MaxValue)
					pwcSource = (char *)Native.Allocate(nLen1 * (sizeof (char)));
				else
					pwcSource = (char *)Native.Allocate(UInt32.MaxValue);

				nLen2 = (uint)(destFileName.Length + 1);
				if (nLen2 <= Int32.MaxValue)
					pwcDest = (char *)Native.Allocate(nLen2 * (sizeof (char)));
				else
					pwcDest = (char *)Native.Allocate(UInt32.MaxValue);

				if (Util.ConvertToUni(sourceFileName , sourceFileName.Length + 1 , pwcSource)
					  && Util.ConvertToUni(destFileName , destFileName.Length + 1 , pwcDest))
				{
					// CopyFileW takes a fail-if-exists flag, the inverse of overwrite. With
					// overwrite false, 1 is sent, so an existing destination makes the copy fail
					// and throw.
					if (overwrite == false)
						nLen = 1;
					else
						nLen = 0;
					bCopied = Convert.ToBoolean(Native.File.CopyFileW (pwcSource , pwcDest , nLen));
				}
				Native.Free (pwcSource);
				Native.Free (pwcDest);
				// bCopied stays false when either path fails to convert, so that case also throws.
				// Both buffers are already freed by this point.
				if (!bCopied)
					throw new IOException("Could not copy file '" + sourceFileName + "' to '" + destFileName + "'.");
			}
		}

		public static void Copy(string sourceFileName, string destFileName)
		{
			Copy(sourceFileName, destFileName, false);
		}

		/// <summary>
		/// MoveFileW fails if the destination exists; a failed move raises an IOException.
		/// </summary>
		public static void Move(string sourceFileName, string destFileName)
		{
			unsafe
			{
				char *pwcSource;
				uint nLen1;
				uint nLen2;
				bool bMoved = false;
				char *pwcDest;

				nLen1 = (uint)(sourceFileName.Length + 1);
				if (nLen1 <= Int32.MaxValue)
					pwcSource = (char *)Native.Allocate(nLen1 * (sizeof (char)));
				else
					pwcSource = (char *)Native.Allocate(UInt32.MaxValue);

				nLen2 = (uint)(destFileName.Length + 1);
				if (nLen2 <= Int32.MaxValue)
					pwcDest = (char *)Native.Allocate(nLen2 * (sizeof (char)));
				else
					pwcDest = (char *)Native.Allocate(UInt32.MaxValue);

				if (Util.ConvertToUni(sourceFileName , sourceFileName.Length + 1 , pwcSource)
					&& Util.ConvertToUni(destFileName , destFileName.Length + 1 , pwcDest))
				{
					// MoveFileW returns nonzero on success, and Convert.ToBoolean maps any nonzero
					// value to true.
					bMoved = Convert.ToBoolean(Native.File.MoveFileW(pwcSource, pwcDest));
				}
				Native.Free (pwcSource);
				Native.Free (pwcDest);
				// As in Copy, a failed conversion also leaves the flag false and throws, after
				// both buffers have been freed.
				if (!bMoved)
					throw new IOException("Could not move file '" + sourceFileName + "' to '" + destFileName + "'.");
			}
		}

		public static void Delete(string path)
		{
			unsafe
			{
				uint nLen;
				char *pwcPath;

				nLen = (uint)(path.Length + 1);
				if (nLen <= Int32.MaxValue)
					pwcPath = (char *)Native.Allocate(nLen * (sizeof (char)));
				else
					pwcPath = (char *)Native.Allocate(UInt32.MaxValue);

				if (Util.ConvertToUni(path , path.Length + 1 , pwcPath))
				{
					// The return value is ignored, so this method returns normally when the file
					// is missing or cannot be deleted.
					Native.File.DeleteFileW(pwcPath);
				}
				Native.Free (pwcPath);
			}
		}

		public static void SetAttributes(string path , FileAttributes fileAttributes)
		{
			unsafe
			{
				uint nLen;
				char *pwcPath;

				nLen = (uint)(path.Length + 1);
				if (nLen <= Int32.MaxValue)
					pwcPath = (char *)Native.Allocate(nLen * (sizeof (char)));
				else
					pwcPath = (char *)Native.Allocate(UInt32.MaxValue);
				
				if (Util.ConvertToUni(path , path.Length + 1 , pwcPath))
				{
					// The .NET FileAttributes values equal the Win32 attribute bits, so the enum
					// is passed through as it is. The result of the call is not checked.
					Native.File.SetFileAttributesW(pwcPath , (uint)fileAttributes);
				}
				Native.Free(pwcPath);
			}
		}

		public static FileAttributes GetAttributes(string path)
		{
			unsafe
			{
				uint nLen;
				char *pwcPath;
				uint dwFileAttr = 0;

				nLen = (uint)(path.Length + 1);
				if (nLen <= Int32.MaxValue)
					pwcPath = (char *)Native.Allocate(nLen * (sizeof (char)));
				else
					pwcPath = (char *)Native.Allocate(UInt32.MaxValue);

				if (Util.ConvertToUni(path , path.Length + 1 , pwcPath))
				{
					// On failure GetFileAttributesW returns 0xFFFFFFFF, which reaches the caller
					// as a FileAttributes value with every bit set rather than as an exception. A
					// failed conversion leaves 0.
					dwFileAttr = Native.File.GetFileAttributesW (pwcPath);
				}
				Native.Free(pwcPath);
				return (FileAttributes)dwFileAttr;
			}
		}
	}
}
