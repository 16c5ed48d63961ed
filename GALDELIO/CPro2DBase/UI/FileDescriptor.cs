namespace GALDELIO.CPro2DBase.UI
{
    using System;
    using System.IO;
    using GALDELIO.CPro2DBase.OCC.Algo;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.UI;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.ZipContainer;

    /// <summary>
    ///     <para>
    ///         Base class for the FileDescriptor family.
    ///     </para>
    /// </summary>
    public class FileDescriptor : IDisposable
    {
        #region constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="T:FileDescriptor"/> class.
        /// </summary>
        /// <param name="theFileName">
        ///     File name
        /// </param>
        /// <param name="theFormat">
        ///     Format
        /// </param>
        public FileDescriptor(string theFileName, FormatDescriptor theFormat)
        {
            FileName = theFileName;
            Format   = theFormat;
        }

        #endregion

        #region API

        #region properties

        /// <summary>
        ///     Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsValid { get { return string.IsNullOrEmpty(FileName) == false && Format != null; } }

        /// <summary>Whether the file is on disk.</summary>
        public bool Exists { get { return File.Exists(FileName); } }

        /// <summary>
        /// The name shown for the file: the real name without its folder.
        /// </summary>
        public string FriendlyName { get { return Path.GetFileName(GetRealName()); } }

        /// <summary>
        /// True for a file whose content cannot be shown as text: its first block holds a zero byte.
        /// </summary>
        public bool VisuallyCorrupt
        {
            get
            {
                if (!IsValid || !File.Exists(FileName)) { return false; }
                byte[] aBlock = new byte[4096];
                int aCount;
                using (FileStream aStream = File.OpenRead(FileName)) { aCount = aStream.Read(aBlock, 0, aBlock.Length); }
                return Array.IndexOf(aBlock, (byte)0, 0, aCount) >= 0;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether a Gerber file is represented/containing by this container.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is Gerber; otherwise, <c>false</c>.
        /// </value>
        public bool IsGerber
        {
            get
            {
                // The validity check runs first, so Format is never null when Format.Format is
                // read.
                if (!IsValid) { return false; }

                return Format.Format.Contains(Strings.FMT_GERBER);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether a Gerber X2 file is represented/contained by this instance.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is Gerber X2; otherwise, <c>false</c>.
        /// </value>
        public bool IsGerberX2
        {
            get
            {
                if (!IsValid) { return false; }

                // Unlike the other checks, this one matches Format.Name rather than Format.Format.
                return Format.Name.Contains(Strings.FMT_GERBER_X2);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether a Excellon file is represented/contained by this instance.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is Excellon; otherwise, <c>false</c>.
        /// </value>
        public bool IsExcellon
        {
            get
            {
                if (!IsValid) { return false; }

                return Format.Format.Contains(Strings.FMT_EXCELLON);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether a circuitCAM file is represented/contained by this instance.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is circuitCAM; otherwise, <c>false</c>.
        /// </value>
        public bool IsCircuitCAM
        {
            get
            {
                if (!IsValid) { return false; }

                return Format.Format.Contains(Strings.FMT_3D);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether a GALDELIO job file is represented/contained by this instance.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is job; otherwise, <c>false</c>.
        /// </value>
        public bool IsJOB
        {
            get
            {
                if (!IsValid) { return false; }

                return Format.Format.Contains(Strings.FMT_CIRCUITPRO);
            }
        }

        /// <summary>
        /// Gets a value indicating whether a ODB file is represented/contained by this instance.
        /// </summary>
        public bool IsODB
        {
            get
            {
                if (!IsValid) { return false; }

                return Format.Format.Contains(Strings.FMT_ODB);
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Converts a <see cref="T:FileDescriptor"/> instance to its <see cref="T:String"/> representation.
        /// </summary>
        public override string ToString()
        {
            string result = FileName;
            // Without a Format the result is just the file name, which may be null.
            if (Format != null) { result += Strings.FMT + Format.Name; }

            return result;
        }

        /// <summary>
        ///     Disposes of this instance.
        /// </summary>
        public virtual void Dispose() { }

        /// <summary>
        ///     Determines the real name of the file represented by this instance.
        /// </summary>
        /// <returns>
        ///     The file name
        /// </returns>
        public virtual string GetRealName()
        {
            return FileName;
        }

        /// <summary>
        /// Hands over the file represented by this instance.
        /// </summary>
        /// <returns>
        ///     This instance.
        /// </returns>
        public virtual FileDescriptor Withdraw()
        {
            // A plain file owns nothing, so it hands over itself unchanged.
            return this;
        }

        #endregion

        #endregion

        #region Internals

        #region fields

        public string           FileName;   // file name of the input file
        public FormatDescriptor Format;     // format of the input file

        #endregion

        #endregion
    }

    /// <summary>
    /// Describe an extracted archive from a compresed file.
    /// </summary>
    public partial class DecompressedFileDescriptor : FileDescriptor
    {
        /// <summary>
        ///     Holds the real name, the name of the archive, a file represent by this instance is contained in.
        /// </summary>
        private string myRealName;

        /// <summary>
        ///     Describes the file theFileName, extracted from the archive theRealName.
        /// </summary>
        public DecompressedFileDescriptor(string theRealName, string theFileName, FormatDescriptor theFormat)
            : base(theFileName, theFormat)
        {
            myRealName = theRealName;
        }

        /// <summary>
        /// Creats a file descriptor.
        /// </summary>
        /// <param name="theFileName">The the file name.</param>
        /// <param name="theFormat">A defined format.</param>
        /// <returns></returns>
        public static FileDescriptor Create(string theFileName, FormatDescriptor theFormat)
        {
            FileDescriptor  result    = null;
            DirectoryInfo   extractTemp;
            DirectoryInfo   outputTemp;
            DirectoryInfo   extractPath;
            DirectoryInfo[] dirs;
            string          extractDir = null;

            // Only archives are unpacked. Any other file, and any failed unpack, falls through to
            // a plain FileDescriptor below.
            if (ZipContainer.IsArchive(theFileName))
            {
                try
                {
                    // prepare directories for extract and output
                    string outputDir = Path.GetDirectoryName(theFileName);

                    // Path.GetTempFileName is used only for its unique Name. The folders
                    // themselves are built beside the archive, not in the temp directory.
                    extractTemp = new DirectoryInfo(Path.GetTempFileName());
                    outputTemp  = new DirectoryInfo(Path.GetTempFileName());

                    extractDir        = Path.Combine(outputDir, extractTemp.Name);
                    outputDir         = Path.Combine(outputDir, outputTemp.Name);
                    // For example, an archive at C:\data\board.zip gives an output path of
                    // C:\data\<unique>\board, next to a separate extract folder C:\data\<other
                    // unique>.
                    outputDir         = Path.Combine(outputDir, Path.GetFileNameWithoutExtension(theFileName));

                    // extract content into the extract directory
                    ZipContainer z = new ZipContainer();
                    z.ContainerOpen(theFileName, extractDir);

                    extractPath = new DirectoryInfo(extractDir);
                    dirs        = extractPath.GetDirectories();
                    // If the archive unpacks to loose files only, with no subfolder, no descriptor
                    // is created and the plain fallback is used.
                    if (dirs.Length > 0)
                    {
                        string sourceDir = extractDir;
                        // A single top-level folder is unwrapped, so its contents land directly in
                        // the output folder. With several folders, the whole extract folder is
                        // copied.
                        if (dirs.Length == 1)                                       // a single folder holds the content
                            sourceDir = dirs[0].FullName;

                        IOUtilities.DirectoryCopy(sourceDir, outputDir, true);
                        result = new DecompressedFileDescriptor(theFileName, outputDir, theFormat);
                    }

                    z.ContainerClose(theFileName, false);
                }
                catch (Exception)
                {
                    // Any failure while extracting or copying is only reported to the user. The
                    // caller still gets a usable plain FileDescriptor.
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MT_ERROR, TranslationController.tr(Strings.FOLDER_NOT_CREATED, typeof(DecompressedFileDescriptor)));
                }
                finally
                {
                    try
                    {
                        if (extractDir != null && Directory.Exists(extractDir))
                            Directory.Delete(extractDir, true);
                    }
                    catch (Exception) { }
                }
            }

            // This guarantees the result is never null. The caller can always Dispose it without
            // checking its type.
            if (result == null)
                result = new FileDescriptor(theFileName, theFormat);

            return result;
        }


        /// <summary>
        ///     Deletes the folder holding the file described by this <see cref="T:DecompressedFileDescriptor"/>.
        /// </summary>
        public override void Dispose()
        {
            if (FileName != null)
            {
                // This deletes the whole parent folder of the file, recursively. FileName must
                // therefore point into a folder that this instance owns.
                string path = Directory.GetParent(FileName).FullName;
                Directory.Delete(path, true);
                // Clearing the name makes a second Dispose do nothing. It also makes IsValid false
                // afterwards.
                FileName = null;
            }
        }

        /// <summary>
        ///     Determines the real name, the name of the archive the file is contained in.
        /// </summary>
        /// <returns>
        ///     The name of the archive
        /// </returns>
        public override string GetRealName()
        {
            // This is the archive path, not the extracted folder, so it can be shown to the user
            // or reused later.
            return myRealName;
        }

        /// <summary>
        /// Copies this instance to new instance, with an invalid file name (i.e. null).
        /// </summary>
        /// <returns>
        ///     An intance of this type with an invalid name..
        /// </returns>
        public override FileDescriptor Withdraw()
        {
            // Ownership of the extracted folder moves to the new instance. Only that instance will
            // delete it on Dispose.
            FileDescriptor result = new DecompressedFileDescriptor(myRealName, FileName, Format);
            // With FileName now null, disposing this instance no longer removes the folder the
            // returned instance still uses.
            FileName = null;

            return result;
        }
    }
}
