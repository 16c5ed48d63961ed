/*
 * Lets callers edit an archive as an ordinary folder. ContainerOpen extracts a zip or tar-based
 * archive into a temporary directory and records the archive path against that folder.
 * ContainerAddFile and ContainerRemoveFile then change files in the folder. ContainerClose either
 * packs the whole folder into a new zip at the archive path or discards the changes, and in both
 * cases deletes the folder. The dictionary of open archives is the only shared state, so every
 * later call must pass the same archive path string that was given to ContainerOpen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace GALDELIO.Core.Utility.ZipContainer
{
    using Utility;

    /// <summary>
    /// One instance can hold several archives open at once, each under its own path key with its
    /// own folder.
    /// </summary>
    public class ZipContainer
    {
        #region Member Variables

        /// <summary>
        /// Format names the reader that unzipFile uses; Tgz shares the GZip branch and Tbz shares
        /// the BZip2 branch.
        /// </summary>
        public enum Format { Unknown, Zip, Tar, Tgz, GZip, Tbz, BZip2 };
        /// <summary>
        /// Maps an open archive path to the folder holding its extracted files. The default
        /// comparer is case-sensitive, so two spellings of one path are separate entries.
        /// </summary>
        private IDictionary<string, string> m_ZipContainerList;

        private int m_ZipCompressionLevel;
        public int ZipCompressionLevel
        {
            get
            {
                return m_ZipCompressionLevel;
            }
            set
            {
                // Out-of-range levels are clamped rather than rejected, so 12 is stored as 9 and
                // -3 as 0.
                if (value < 0)
                { value = 0; }
                if (value > 9)
                { value = 9; }
                m_ZipCompressionLevel = value;
            }
        }

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ZipContainer()
        {
            m_ZipContainerList = new Dictionary<string, string>();
            // Level 6 applies until the setter is used; zipFile passes it to SetLevel when
            // writing.
            m_ZipCompressionLevel = 6;
        }

        #endregion

        #region PublicMethodes

        private string getNewTempDir()
        {
            string aTempDir;
            // GetTempFileName creates an empty file with a unique name. That file is deleted and a
            // directory is made under the same name without its extension, so tmpA1B2.tmp becomes
            // the folder tmpA1B2.
            aTempDir = Path.GetTempFileName();
            File.Delete(aTempDir);
            aTempDir = Path.Combine(Path.GetDirectoryName(aTempDir), Path.GetFileNameWithoutExtension(aTempDir));
            Directory.CreateDirectory(aTempDir);
            return aTempDir;
        }

        /// <summary>
        /// A fresh temp folder is created for this call before the archive is looked up.
        /// </summary>
        public bool ContainerOpen(string theZipContainerFile)
        {
            return ContainerOpen(theZipContainerFile, getNewTempDir());
        }

        public bool ContainerOpen(string theZipContainerFile, string theTargetDirectory)
        {
            try
            {
                // An archive that is already open is refused, so its folder and any pending edits
                // are kept.
                if (m_ZipContainerList.ContainsKey(theZipContainerFile))
                {
                    return false;
                }

                // A path that does not exist yet is still registered with an empty folder, which
                // lets a new archive be built from scratch and written by ContainerClose.
                if (File.Exists(theZipContainerFile))
                {
                    unzipFile(theZipContainerFile, theTargetDirectory);
                }
                // Registration happens only after extraction succeeds; if unzipFile throws, the
                // catch returns false and the archive is not recorded as open.
                m_ZipContainerList.Add(theZipContainerFile, theTargetDirectory);
            }
            catch (Exception theException)
            {
                MessageBox.Show(theException.Message);
                return false;
            }

            return true;
        }

        public bool ContainerAddFile(string theZipContainerFile, string theSourceFile, string theRelativeArchiveDirectory)
        {
            return addFileToZipContainer(theZipContainerFile, theSourceFile, theRelativeArchiveDirectory);
        }

        /// <summary>
        /// Builds the file's place inside the archive folder from the folder, the optional relative
        /// directory and the source file name only. For example, folder T, relative directory docs
        /// and source C:\x\a.txt give T\docs\a.txt. With no relative directory the result is
        /// T\a.txt.
        /// </summary>
        private string getFilePathInZipDirectory(string theZipContainerDirectory, string theSourceFile, string theRelativeArchiveDirectory)
        {
            string aSubDir;
            if (string.IsNullOrEmpty(theRelativeArchiveDirectory))
            { aSubDir = Path.GetFileName(theSourceFile); }
            else
            { aSubDir = Path.Combine(theRelativeArchiveDirectory, Path.GetFileName(theSourceFile)); }
            return Path.Combine(theZipContainerDirectory, aSubDir);
        }

        private bool addFileToZipContainer(string theZipContainerFile, string theSourceFile, string theRelativeArchiveDirectory)
        {
            try
            {
                string aDirectoryName;
                // Returns false when the archive was not opened through ContainerOpen.
                if (m_ZipContainerList.TryGetValue(theZipContainerFile, out aDirectoryName))
                {
                    string aFilePath = getFilePathInZipDirectory(aDirectoryName, theSourceFile, theRelativeArchiveDirectory);

                    string aSubDir = Path.GetDirectoryName(aFilePath);
                    // Intermediate directories for the relative archive directory are created
                    // first, because File.Copy does not create them.
                    if (!Directory.Exists(aSubDir))
                    {
                        Directory.CreateDirectory(aSubDir);
                    }

                    // Overwrite is true, so adding a file that is already in the folder replaces
                    // it.
                    File.Copy(theSourceFile, aFilePath, true);
                    return true;
                }
            }
            catch (Exception theException)
            {
                MessageBox.Show(theException.Message);
            }

            return false;
        }

        public bool ContainerRemoveFile(string theZipContainerFile, string theSourceFile, string theRelativeArchiveDirectory)
        {
            try
            {
                string aDirectoryName;

                if (m_ZipContainerList.TryGetValue(theZipContainerFile, out aDirectoryName))
                {
                    // The path is built the same way as in addFileToZipContainer, so the same file
                    // name and relative directory must be passed to find the copy.
                    string aFilePath = getFilePathInZipDirectory(aDirectoryName, theSourceFile, theRelativeArchiveDirectory);
                    // File.Delete does not throw for a missing file, so this still returns true
                    // when nothing was there to remove.
                    File.Delete(aFilePath);
                    return true;
                }
            }
            catch (Exception theException)
            {
                MessageBox.Show(theException.Message);
            }

            return false;
        }

        public bool ContainerClose(string theZipContainerFile, bool theReZip)
        {
            try
            {
                string aFolder;

                if (m_ZipContainerList.TryGetValue(theZipContainerFile, out aFolder))
                {
                    // Passing false discards all changes: the folder is deleted and the archive
                    // file is left untouched.
                    if (theReZip)
                    {
                        // The old archive is deleted before packing, and the new archive is always
                        // a zip, whatever format was opened.
                        if (File.Exists(theZipContainerFile))
                        { File.Delete(theZipContainerFile); }

                        // All files in all subfolders are listed; empty directories are not
                        // returned and so are not stored.
                        string[] aSourceFiles = Directory.GetFiles(aFolder, "*", SearchOption.AllDirectories);
                        // If zipping throws, the catch shows the message and returns false before
                        // the folder is deleted, so the archive stays registered as open.
                        zipFile(aSourceFiles, theZipContainerFile);
                    }

                    if (Directory.Exists(aFolder))
                    { Directory.Delete(aFolder, true); }

                    // Unregistering last means a later ContainerOpen with the same path is
                    // accepted again.
                    m_ZipContainerList.Remove(theZipContainerFile);
                    return true;
                }
            }
            catch (Exception theException)
            {
                MessageBox.Show(theException.Message);
            }
            return false;
        }

        #endregion

        #region Private Methodes

        /// <summary>
        /// Deletes the folder of every archive still registered; the first failing deletion shows
        /// its message and stops the loop, and the dictionary itself is not cleared.
        /// </summary>
        private void cleanTempZipContainerDirectories()
        {
            try
            {
                foreach (KeyValuePair<string, string> aZipContainer in m_ZipContainerList)
                {
                    Directory.Delete(aZipContainer.Value, true);
                }
            }
            catch (Exception theException)
            {
                MessageBox.Show(theException.Message);
            }
        }

        private void zipFile( string[] theSourceFiles, string theZipContainerFile )
        {
            try
            {
                string aFileName = Path.GetFileName(theZipContainerFile);
                string aPath = Path.GetDirectoryName(theZipContainerFile);
                // Recombining the directory and file name gives the same path back;
                // FileMode.Create truncates any existing file there.
                using (FileStream aZipFileStream = new FileStream(Path.Combine(aPath, aFileName), FileMode.Create))
                {
                    using (ICSharpCode.SharpZipLib.Zip.ZipOutputStream aZipOutputStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(aZipFileStream))
                    {
                        aZipOutputStream.SetLevel(m_ZipCompressionLevel);
                        ICSharpCode.SharpZipLib.Zip.ZipEntry aZipEntry = null;
                        // One buffer of 4097 bytes is reused for every file in the loop.
                        byte[] aByteBuffer = new byte[4096 + 1];
                        int aSizeRead = 0;

                        foreach (string aFile in theSourceFiles)
                        {
                            string aTempDir;
                            // The folder is looked up from the archive path on each pass, so
                            // ContainerClose must call this while the archive is still registered.
                            ContainerGetTempDirectory(theZipContainerFile, out aTempDir);
                            // The entry name is the file path with the temp folder and its
                            // trailing separator removed. For example, <folder>\docs\a.txt becomes
                            // docs\a.txt. Only files are listed, so empty folders are not stored.
                            string aZipFilePath = aFile.Replace(aTempDir + Path.DirectorySeparatorChar, "");

                            aZipEntry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(aZipFilePath);
                            // Entries are stamped with the time of packing, not with the file's
                            // own modification time.
                            aZipEntry.DateTime = System.DateTime.Now;
                            aZipOutputStream.PutNextEntry(aZipEntry);
                            using (FileStream aFileStream = new FileStream(aFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                            {
                                do
                                {
                                    // The loop copies until Read returns 0; that last pass writes
                                    // zero bytes, which adds nothing to the entry.
                                    aSizeRead = aFileStream.Read(aByteBuffer, 0, aByteBuffer.Length);
                                    aZipOutputStream.Write(aByteBuffer, 0, aSizeRead);
                                }
                                while (aSizeRead > 0);
                                aFileStream.Close();
                            }
                        }
                        // Finish writes the zip's closing directory; without it the archive cannot
                        // be read back.
                        aZipOutputStream.Finish();
                        aZipOutputStream.Close();
                    }
                    aZipFileStream.Close();
                }
            }
            catch (Exception)
            {
                // The public caller shows the message once and reports the failure.
                throw;
            }
        }

        private void unzipFile( string theZipContainerFile, string theDestinationPath )
        {
            try
            {
                ZipContainer.Format aType = ZipContainer.Format.Unknown;
                // Files not recognised as an archive are skipped without error, so the folder
                // stays empty and ContainerOpen still succeeds.
                if( ZipContainer.IsArchive(theZipContainerFile, out aType) == false )
                { 
                    return;
                }

                // The entry check runs first and opens the archive separately, so an entry outside
                // the destination throws before any file is written.
                checkArchiveEntries(theZipContainerFile, aType, theDestinationPath);

                using (FileStream aFileStream = File.OpenRead(theZipContainerFile))
                {
                    System.IO.Stream aInStream = null;

                    switch (aType)
                    {
                        case ZipContainer.Format.Zip:
                            // The zip branch extracts by file path through FastZip; the
                            // ZipInputStream created here is only closed afterwards.
                            aInStream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(aFileStream);
                            ICSharpCode.SharpZipLib.Zip.FastZip aZipContainer = new ICSharpCode.SharpZipLib.Zip.FastZip();
                            // CreateEmptyDirectories keeps empty folders from the archive in the
                            // extracted tree.
                            aZipContainer.CreateEmptyDirectories = true;
                            aZipContainer.ExtractZip(theZipContainerFile, theDestinationPath, null);
                            break;

                        case ZipContainer.Format.Tar:
                            aInStream = new ICSharpCode.SharpZipLib.Tar.TarInputStream(aFileStream);
                            ICSharpCode.SharpZipLib.Tar.TarArchive aTarContrainer = ICSharpCode.SharpZipLib.Tar.TarArchive.CreateInputTarArchive(aInStream);
                            aTarContrainer.ExtractContents(theDestinationPath);
                            aTarContrainer.SetKeepOldFiles(false);
                            aTarContrainer.Close();
                            break;

                        case ZipContainer.Format.Tgz:
                        case ZipContainer.Format.GZip:
                            // GZip data is always read as a compressed tar, which fits a .tgz
                            // file.
                            aInStream = new ICSharpCode.SharpZipLib.GZip.GZipInputStream(aFileStream);
                            aTarContrainer = ICSharpCode.SharpZipLib.Tar.TarArchive.CreateInputTarArchive(aInStream);
                            aTarContrainer.ExtractContents(theDestinationPath);
                            aTarContrainer.SetKeepOldFiles(false);
                            aTarContrainer.Close();
                            break;

                        case ZipContainer.Format.Tbz:
                        case ZipContainer.Format.BZip2:
                            // BZip2 data is likewise read as a compressed tar, as for a .tbz file.
                            aInStream = new ICSharpCode.SharpZipLib.BZip2.BZip2InputStream(aFileStream);
                            aTarContrainer = ICSharpCode.SharpZipLib.Tar.TarArchive.CreateInputTarArchive(aInStream);
                            aTarContrainer.ExtractContents(theDestinationPath);
                            aTarContrainer.SetKeepOldFiles(false);
                            aTarContrainer.Close();
                            break;
                    }

                    if (aInStream != null)
                    { aInStream.Close(); }

                    aFileStream.Close();
                }     
            }
            catch (Exception)
            {
                // The public caller shows the message once and reports the failure.
                throw;
            }
        }

        /// <summary>
        /// Checks every entry before anything is extracted, so one bad entry stops the whole
        /// archive and no file is written. The exception ends in ContainerOpen.
        /// </summary>
        private static void checkArchiveEntries(string theZipContainerFile, ZipContainer.Format theType, string theDestinationPath)
        {
            // Zip entries are listed through ZipFile, which reads the archive's central directory.
            if (theType == ZipContainer.Format.Zip)
            {
                using (ICSharpCode.SharpZipLib.Zip.ZipFile aZipFile = new ICSharpCode.SharpZipLib.Zip.ZipFile(theZipContainerFile))
                {
                    foreach (ICSharpCode.SharpZipLib.Zip.ZipEntry aEntry in aZipFile)
                    {
                        checkEntryPath(theDestinationPath, aEntry.Name);
                    }
                }
                return;
            }

            using (FileStream aFileStream = File.OpenRead(theZipContainerFile))
            {
                System.IO.Stream aInStream;
                // The tar-based formats are opened with the same decompression chain that
                // unzipFile uses, so the names checked match the names extracted.
                switch (theType)
                {
                    case ZipContainer.Format.Tar:
                        aInStream = aFileStream;
                        break;
                    case ZipContainer.Format.Tgz:
                    case ZipContainer.Format.GZip:
                        aInStream = new ICSharpCode.SharpZipLib.GZip.GZipInputStream(aFileStream);
                        break;
                    case ZipContainer.Format.Tbz:
                    case ZipContainer.Format.BZip2:
                        aInStream = new ICSharpCode.SharpZipLib.BZip2.BZip2InputStream(aFileStream);
                        break;
                    // Unknown formats have nothing to check; unzipFile never reaches here with
                    // one, because it returns earlier.
                    default:
                        return;
                }

                using (ICSharpCode.SharpZipLib.Tar.TarInputStream aTarStream = new ICSharpCode.SharpZipLib.Tar.TarInputStream(aInStream))
                {
                    ICSharpCode.SharpZipLib.Tar.TarEntry aEntry;
                    // Each header is read in turn until GetNextEntry returns null at the end of
                    // the archive.
                    while ((aEntry = aTarStream.GetNextEntry()) != null)
                    {
                        checkEntryPath(theDestinationPath, aEntry.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Throws when an entry name would resolve outside the destination. Forward slashes become
        /// the platform separator, a rooted name loses its root, and the name is combined with the
        /// destination and normalised. With destination C:\t, the entry ../x.txt resolves to
        /// C:\x.txt and is rejected. With the same destination, /docs/a.txt becomes docs\a.txt and
        /// is accepted.
        /// </summary>
        private static void checkEntryPath(string theDestinationPath, string theEntryName)
        {
            string aBase = Path.GetFullPath(theDestinationPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string aName = theEntryName.Replace('/', Path.DirectorySeparatorChar);
            if (Path.IsPathRooted(aName))
            { aName = aName.Substring(Path.GetPathRoot(aName).Length); }
            string aFullPath = Path.GetFullPath(Path.Combine(aBase, aName)).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // The separator is appended before the prefix test, so C:\tmp2\a is not treated as
            // inside C:\tmp. The comparison ignores case, and the destination itself is also
            // allowed.
            if (!aFullPath.Equals(aBase, StringComparison.OrdinalIgnoreCase) &&
                !aFullPath.StartsWith(aBase + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException("Archive entry path is outside the destination directory: " + theEntryName);
            }
        }

        /// <summary>
        /// Gives callers the extraction folder of an open archive. The result is false and the out
        /// value is null when the archive is not registered.
        /// </summary>
        public bool ContainerGetTempDirectory(string theZipContainerFile, out string aDirectory)
        {
            return m_ZipContainerList.TryGetValue(theZipContainerFile, out aDirectory);
        }
        #endregion

        #region Static Methods

        public static bool IsArchive(string theFilename)
        {
            Format aFormat = Format.Unknown;
            return IsArchive(theFilename, out aFormat);
        }

        public static bool IsArchive(string theFilename, out Format theFormat)
        {
            // Only the last extension counts, so a.tar.gz is read as GZip. Matching ignores case.
            string aExtension = Path.GetExtension(theFilename).ToLower();
            switch (aExtension)
            {
                case ".zip":
                    theFormat = Format.Zip;
                    break;
                case ".tar":
                    theFormat = Format.Tar;
                    break;
                case ".gz":
                    theFormat = Format.GZip;
                    break;
                // .tgz is reported as GZip and .tbz below as BZip2; both reach the compressed-tar
                // branches in unzipFile.
                case ".tgz":
                    theFormat = Format.GZip;
                    break;
                case ".bz2":
                    theFormat = Format.BZip2;
                    break;
                case ".tbz":
                    theFormat = Format.BZip2;
                    break;
                default:
                    theFormat = Format.Unknown;
                    try
                    {
                        // Files with any other extension are classed as Zip when their first two
                        // bytes equal the two values tested below.
                        using (FileStream reader = new FileStream(theFilename, FileMode.Open, FileAccess.Read))
                        {
                            byte[] aByteArr = new byte[2];
                            if (reader.Read(aByteArr, 0, 2) == 2)
                            {
                                if (aByteArr[0] == 80 && aByteArr[1] == 75)
                                {
                                    theFormat = Format.Zip;
                                }
                            }
                        }
                    }
                    catch
                    {
                        theFormat = Format.Unknown;
                    }
                    break;
            }
            // Every format except Unknown counts as an archive.
            return theFormat == Format.Unknown ? false : true;
        }

        #endregion
    }
}
