using System;
using System.Collections.Generic;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// This class manages the import step
    /// </summary>
    public partial class ImportPreviewController : IDisposable
    {
        /// <summary>
        /// Sort order of the files in the import list
        /// </summary>
        private enum FileOrder
        {
            /// <summary>
            /// Lower values sort first; the gaps between values leave room for new types, and only
            /// the relative order matters, not the exact numbers.
            /// </summary>
            GerberApertureList = 0,
            GerberFile = 1,
            ExcellonToolList = 4,
            ExcellonFile = 5,
            SiebMeyerFile = 6,
            OtherApertureList = 7,
            OtherFile = 8,
            /// <summary>
            /// The highest value, so files that were not loaded always sort after every loaded
            /// type.
            /// </summary>
            NotLoadedFile = 15
        }

        /// <summary>
        /// Processes a single toolpath
        /// </summary>
        /// <param name="theToolpathID">The id of the toolpath</param>
        private delegate void ProcessToolpath(int theToolpathID);

        /// <summary>
        /// Whether the preview shows the loaded files' layers in their layer colours
        /// </summary>
        /// <summary>
        /// Files that bring their own layers (Gerber X2 attributes, an ODB++ layer matrix)
        /// </summary>
        private bool isLayerFile(FileDescriptor theFileDescriptor)
        {
            return theFileDescriptor.IsGerberX2 || theFileDescriptor.IsODB;
        }

        /// <summary>
        /// Board files: a circuitCAM or job file holds a whole board
        /// </summary>
        private bool isPlatineFile(FileDescriptor theFileDescriptor)
        {
            return theFileDescriptor.IsCircuitCAM || theFileDescriptor.IsJOB;
        }

        /// <summary>
        /// A preview shows the geometry of a valid file; an aperture list has none
        /// </summary>
        private bool canLoadPreview(FileDescriptor theFileDescriptor)
        {
            return theFileDescriptor.IsValid && !isApertureList(theFileDescriptor);
        }

        /// <summary>
        /// Adds a toolpath to the objects to delete
        /// </summary>
        private void addRelatedToolpath(int theToolpathID, IList<int> theObjects)
        {
            if (!theObjects.Contains(theToolpathID))
                theObjects.Add(theToolpathID);
        }

        private bool DisplayLayerColors
        {
            get { return DetailSettings.Default.DisplayLayerColors; }
        }
    }
}
