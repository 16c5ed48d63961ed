/*
 * Wraps a path string in small file and directory objects that hold only that path and pass copy,
 * move, delete, open and listing calls on to System.IO. The name methods copy the path into an
 * unmanaged buffer and query its attributes through GetFileAttributesW. They cut a name out of the
 * string only when the path exists and is a file (or, for DirectoryInfo, a directory); otherwise
 * they return an empty string. Listing methods search subdirectories too unless the caller asks
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GALDELIO.Core.OCC.Common;
using System.Runtime.InteropServices;
namespace GALDELIO.Core.IOUtility
{
    class FileInfo
    {
        /// <summary>
        /// Stored as given and never normalized, so what the name methods return depends on the
        /// exact form of this string.
        /// </summary>
        String myPath;
        public FileInfo(String path)
        {
            myPath = path;
        }

        unsafe public String DirectoryName()
        {
            char* nativeString;
            String path = null;

            path = string.Empty;

            // The buffer has room for each character plus one more, for the terminator the native
            // call reads up to; it is freed at the end of the method on both outcomes.
            nativeString = (char*)Marshal.AllocHGlobal((myPath.Length + 1) * sizeof(char)).ToPointer();
            if(Util.ConvertToUni(myPath, myPath.Length + 1, nativeString))
            {
                UInt32 attr = NativeMethods.GetFileAttributesW(nativeString);

                // INVALID_FILE_ATTRIBUTES means the query failed, for example on a missing path;
                // requiring the directory bit to be clear limits the result to existing files.
                if (attr != NativeMethods.INVALID_FILE_ATTRIBUTES && (attr
                    & NativeMethods.FILE_ATTRIBUTE_DIRECTORY) == 0)
                {
                    int dirPos = myPath.LastIndexOf(Path.DirectorySeparatorChar);
                    // Trace with '\' as separator: "C:\a\b\f.txt" leaves "C:\a\b" here, and the
                    // next two lines yield "\b", keeping the leading separator; a path with no
                    // separator yields "" from both steps.
                    path = myPath.Substring(0, Math.Max(dirPos, 0));
                    dirPos = path.LastIndexOf(Path.DirectorySeparatorChar);
                    path = path.Substring(Math.Max(dirPos, 0));
                }
            }

            Marshal.FreeHGlobal((IntPtr)nativeString);
            return path;
        }

        public bool Exists()
        {
            // File.Exists returns false for a directory as well as for a missing path.
            return System.IO.File.Exists(myPath);
        }
        
        unsafe public String Name()
        {
            char* nativeString;
            String fileName = null;
            fileName = string.Empty;
            nativeString = (char*)Marshal.AllocHGlobal((myPath.Length + 1) * sizeof(char)).ToPointer();
            if(Util.ConvertToUni(myPath, myPath.Length + 1, nativeString))
            {
                UInt32 attr = NativeMethods.GetFileAttributesW(nativeString);

                if (attr != NativeMethods.INVALID_FILE_ATTRIBUTES && (attr
                    & NativeMethods.FILE_ATTRIBUTE_DIRECTORY) == 0)
                {
                    int dirPos = myPath.LastIndexOf(Path.DirectorySeparatorChar);
                    // "C:\a\f.txt" gives "\f.txt", with the separator kept; a path with no
                    // separator is returned whole.
                    fileName = myPath.Substring(Math.Max(dirPos, 0));
                }
            }

            Marshal.FreeHGlobal((IntPtr)nativeString);
            return fileName;
        }

        /// <summary>
        /// File.Copy throws if the destination exists and overwrite is false; the returned object
        /// wraps the destination path, not this one.
        /// </summary>
        public FileInfo CopyTo(String destFileName, bool overwrite)
        {
            File.Copy(myPath, destFileName, overwrite);
            FileInfo copyFile = new FileInfo(destFileName);
            return copyFile;
        }

        public FileInfo CopyTo(String destFileName)
        {
            FileInfo copyFile = CopyTo(destFileName, false);
            return copyFile;
        }

        public void Delete()
        {
            File.Delete(myPath);
        }

        public void MoveTo(String destFileName)
        {
            // This object keeps the old path after the move, so later calls on it refer to the
            // source location.
            File.Move(myPath, destFileName);
        }

        public FileStream Open(FileMode mode, FileAccess access)
        {
            FileStream result = File.Open(myPath, mode, access);
            return result;
        }

        public FileStream Open(FileMode mode)
        {
           // Asking for ReadWrite fails on read-only files; OpenRead asks for read access only.
           FileStream result = Open(mode, FileAccess.ReadWrite);
            return result;
       }

        public FileStream OpenRead()
        {
            return Open(FileMode.Open, FileAccess.Read);
        }
    }

        class DirectoryInfo
        {
            String myPath;
        public DirectoryInfo(String path)
        {
            myPath = path;
        }

        public String FullName()
        {
            return myPath;
        }

        public bool Exists()
        {
            return Directory.Exists(myPath);
        }

        public DirectoryInfo Parent()
        {
            return Directory.GetParent(myPath);
        }

        unsafe public String Name()
        {
            char* nativeString;
            String directoryName = null;
            directoryName = string.Empty;
            
            nativeString = (char*)Marshal.AllocHGlobal((myPath.Length + 1) * sizeof(char)).ToPointer();
            if(Util.ConvertToUni(myPath, myPath.Length + 1, nativeString))
            {
                UInt32 attr = NativeMethods.GetFileAttributesW(nativeString);

                // Same checks as the file methods, except that the directory bit must be set.
                if (attr != NativeMethods.INVALID_FILE_ATTRIBUTES && (attr
                    & NativeMethods.FILE_ATTRIBUTE_DIRECTORY) != 0)
                {
                    int dirPos = myPath.LastIndexOf(Path.DirectorySeparatorChar);
                    // "C:\a\b" gives "\b"; a path ending in a separator, such as "C:\a\b\", yields
                    // just "\".
                    directoryName = myPath.Substring(Math.Max(dirPos, 0));
                }
            }

            Marshal.FreeHGlobal((IntPtr)nativeString);
            return directoryName;
        }

        public DirectoryInfo Create()
        {
            return Directory.CreateDirectory(myPath);
        }

        public void Delete(bool recursive)
        {
           Directory.Delete(myPath, recursive);
        }

        public void Delete()
        {
            Directory.Delete(myPath);
        }

        public String[] GetDirectories(String searchPattern, SearchOption searchOption)
        {
            return Directory.GetDirectories(myPath, searchPattern, searchOption);
        }

        public String[] GetDirectories(String searchPattern)
        {
            // With no option given, the search covers every subdirectory, not only the top level.
            return GetDirectories(searchPattern, SearchOption.AllDirectories);
        }

        public String[] GetDirectories()
        {
            return GetDirectories("*");
        }

        public FileInfo[] GetFiles(String searchPattern, SearchOption searchOption)
        {
           List<FileInfo> myFiles = null;
            String[] filesName = null;
            String[] fileNames = null;
            myFiles = new List<FileInfo>();
            // Directory.GetFiles returns paths joined to myPath, and each one is wrapped in this
            // namespace's FileInfo.
            filesName = Directory.GetFiles(myPath, searchPattern, searchOption);
            fileNames = filesName;
            foreach (String fileName in fileNames)
            {
                myFiles.Add(new FileInfo(fileName));
            }
            return myFiles.ToArray();
        }
        
        public FileInfo[] GetFiles(String searchPattern)
        {
            // As with GetDirectories, the default search covers all subdirectories.
            return GetFiles(searchPattern, SearchOption.AllDirectories);
        }

        public FileInfo[] GetFiles()
        {
            return GetFiles("*");
        }

        }


}
