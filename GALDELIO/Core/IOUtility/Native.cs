/*
 * Supplies the unmanaged buffer helpers, plus the kernel32 entry points and constants used by the
 * file, directory and path wrappers. Allocate and Free must be paired, because each buffer from
 * Allocate lives in the HGlobal heap and the garbage collector never releases it.
 */
using System;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.IOUtility
{
	internal static unsafe class Native
	{
		/// <summary>
		/// The size is in bytes. Marshal.AllocHGlobal throws OutOfMemoryException rather than
		/// returning null when it cannot allocate.
		/// </summary>
		public static void* Allocate(uint size)
		{
			return (void *)Marshal.AllocHGlobal(new IntPtr((long)size));
		}

		public static void Free(void *memory)
		{
			Marshal.FreeHGlobal(new IntPtr(memory));
		}

		internal static class GenericAccess
		{
			/// <summary>
			/// These values match the Win32 access rights, share flags, creation disposition and
			/// attribute that CreateFileW expects, so they are passed unchanged.
			/// </summary>
			public const uint GENERIC_READ = 0x80000000;
			public const uint GENERIC_WRITE = 0x40000000;
		}

		internal static class FileShare
		{
			public const uint FILE_SHARE_READ = 0x00000001;
			public const uint FILE_SHARE_WRITE = 0x00000002;
			public const uint FILE_SHARE_DELETE = 0x00000004;
		}

		internal static class OpenMode
		{
			public const uint CREATE_ALWAYS = 2;
		}

		internal static class FileAttribute
		{
			public const uint FILE_ATTRIBUTE_NORMAL = 0x00000080;
		}

		internal static class File
		{
			/// <summary>
			/// SetLastError lets Marshal.GetLastWin32Error read the failure code after a call. The
			/// int returns below are Win32 BOOL values, where nonzero means success.
			/// </summary>
			[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
			public static extern void* CreateFileW(char *lpFileName, uint dwDesiredAccess, uint dwShareMode,
				IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

			[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
			public static extern int CopyFileW(char *lpExistingFileName, char *lpNewFileName, int bFailIfExists);

			[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
			public static extern int MoveFileW(char *lpExistingFileName, char *lpNewFileName);

			[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
			public static extern int DeleteFileW(char *lpFileName);

			[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
			public static extern int SetFileAttributesW(char *lpFileName, uint dwFileAttributes);

			[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
			public static extern uint GetFileAttributesW(char *lpFileName);

			/// <summary>
			/// Given a null buffer and a size of zero, it returns the needed size in characters
			/// including the terminator. Given a large enough buffer, it returns the length
			/// written, excluding the terminator.
			/// </summary>
			[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
			public static extern uint GetLongPathNameW(char *lpszShortPath, char *lpszLongPath, uint cchBuffer);
		}

		internal static class Directory
		{
			[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
			public static extern int CreateDirectoryW(char *lpPathName, IntPtr lpSecurityAttributes);
		}
	}
}
