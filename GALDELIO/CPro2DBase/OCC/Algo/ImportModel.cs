/*
 * Covers two things: a pair of format code and display name, and the bridge between the pen-import
 * kernel and the document. The enum converters map aperture types and modes between the kernel's
 * codes and the document's. FilterModel hands a native model to the kernel filter. Import follows
 * Load, then Save, then DeleteModel: Load registers a native handle in a static table, Save
 * accepts only a registered handle and puts a group with import properties on a layer, and
 * GetImportProperties reads those properties back. Export follows ExportToModel, then
 * CheckWritable or Write, all reading the id block that ExportToModel allocates.
 */
using System;
using System.Linq;
using GALDELIO.Core.OCC;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;

using GALDELIO.Core.UI.View3D;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Pairs a format code with the name shown for it; ToString returns the name, so lists and
    /// combo boxes display the name.
    /// </summary>
    public class FormatDescriptor
    {
        private string myFormat;

        public string Format
        {
            set { myFormat = value; }
            get { return myFormat; }
        }

        private string myName;

        public string Name
        {
            set { myName = value; }
            get { return myName; }
        }

        public FormatDescriptor(string theFormat, string theName)
        {
            Format = theFormat;
            Name = theName;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Two descriptors are equal when both Name and Format match as strings, e.g.
        /// ("FMT_GERBER","FMT_GERBER") equals another built from the same two strings.
        /// </summary>
        public override bool Equals(object theOther)
        {
            // The exact type check means a subclass instance never takes this branch and falls
            // through to the base comparison below; null also falls through and compares unequal.
            if (theOther != null && theOther.GetType() == typeof(FormatDescriptor))
            {
                FormatDescriptor anotherDescriptor = theOther as FormatDescriptor;
                if (this.Name == anotherDescriptor.Name && this.Format == anotherDescriptor.Format)
                {
                    return true;
                }
                return false;
            }
            // For any other object this is reference equality from object.Equals.
            return base.Equals(theOther);

        }
    }

    public class ImportModel : BaseModel
    {
        /// <summary>
        /// Holds the prefixed template path set by SetApertureTemplateFile; it is empty until that
        /// call.
        /// </summary>
        private string myApertureTemplateFile;

        public ImportModel(OccDocument doc) : base(doc)
        {
            // If the initialisation throws, base.Dispose(true) runs before the exception is
            // rethrown, so a half-built model does not keep what the base acquired.
            try
            {
                myApertureTemplateFile = string.Empty;
            }
            catch (Exception)
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Reinterprets the handle as a pointer to the kernel's pen-format model; the pointer must
        /// come from the kernel and still be alive.
        /// </summary>
        public unsafe void FilterModel(IntPtr theDataModel, double theTolerance)
        {
            PenFormatData_Model* myDataModel = (PenFormatData_Model*)(theDataModel.ToPointer());

            // IntPtr.Zero yields a null pointer; the filter is then skipped and only the error
            // text is set.
            if (myDataModel == null)
            {
                myErrorMessage = TranslationController.tr("MSG_INVALID_IMPORTED_DATA_MODEL", this);
                return;
            }
            Module1.penimportfilter(myDataModel, theTolerance);

        }

        public void SetApertureTemplateFile(string theApertureTemplateFile)
        {
            // The path is stored with the "template.file:" prefix, e.g. "apt.txt" becomes
            // "template.file:apt.txt"; a null argument leaves just the prefix.
            myApertureTemplateFile = "template.file:" + theApertureTemplateFile;
        }

        /// <summary>
        /// Convert from penimp defined to ApertureType
        /// </summary>
        /// <param name="theType">Type to convert</param>
        /// <returns>converted type</returns>
        protected ApertureType GetApertureType(PenFormatData_ApertureType theType)
        {
            // Each kernel type maps to exactly one document type; any code not listed, including
            // the invalid code, gives UNKNOWN.
            ApertureType myRetType = ApertureType.UNKNOWN;
            switch (theType)
            {
                case PenFormatData_ApertureType.penimp_Circle:
                    myRetType = ApertureType.CIRCLE;
                    break;

                case PenFormatData_ApertureType.penimp_Square:
                    myRetType = ApertureType.SQUARE;
                    break;

                case PenFormatData_ApertureType.penimp_Rectangle:
                    myRetType = ApertureType.RECTANGLE;
                    break;

                case PenFormatData_ApertureType.penimp_Oval:
                    myRetType = ApertureType.OVAL;
                    break;

                case PenFormatData_ApertureType.penimp_Regularpolygon:
                    myRetType = ApertureType.REGULARPOLYGON;
                    break;

                case PenFormatData_ApertureType.penimp_Userdefined:
                    myRetType = ApertureType.CUSTOM;
                    break;

                case PenFormatData_ApertureType.penimp_Octagon:
                    myRetType = ApertureType.OCTAGON;
                    break;

                case PenFormatData_ApertureType.penimp_Roundrectangle:
                    myRetType = ApertureType.ROUNDRECTANGLE;
                    break;

                case PenFormatData_ApertureType.penimp_Bevelrectangle:
                    myRetType = ApertureType.BEVELRECTANGLE;
                    break;

                case PenFormatData_ApertureType.penimp_Segment:
                    myRetType = ApertureType.SEGMENT;
                    break;

                default:
                    myRetType = ApertureType.UNKNOWN;
                    break;
            }

            return myRetType;
        }

        /// <summary>
        /// Maps the document mode to the kernel's use code; NOT_USED and any unlisted mode give
        /// penimp_None.
        /// </summary>
        protected PenFormatData_ApertureUse GetApertureMode(ApertureMode theMode)
        {
            PenFormatData_ApertureUse myRetMode = PenFormatData_ApertureUse.penimp_None;

            switch (theMode)
            {
                case ApertureMode.FLASH:
                    myRetMode = PenFormatData_ApertureUse.penimp_Flash;
                    break;
                case ApertureMode.DRAW:
                    myRetMode = PenFormatData_ApertureUse.penimp_Draw;
                    break;
                case ApertureMode.DRAW_AND_FLASH:
                    myRetMode = PenFormatData_ApertureUse.penimp_Flash_and_Draw;
                    break;
                default:
                    myRetMode = PenFormatData_ApertureUse.penimp_None;
                    break;
            }

            return myRetMode;
        }

        protected ApertureMode GetApertureMode(PenFormatData_ApertureUse theMode)
        {
            // Inverse of the overload above, so FLASH, DRAW and DRAW_AND_FLASH survive a round
            // trip; penimp_None and unknown codes give NOT_USED.
            ApertureMode myRetMode = ApertureMode.NOT_USED;
            switch (theMode)
            {
                case PenFormatData_ApertureUse.penimp_Flash:
                    myRetMode = ApertureMode.FLASH;
                    break;
                case PenFormatData_ApertureUse.penimp_Draw:
                    myRetMode = ApertureMode.DRAW;
                    break;
                case PenFormatData_ApertureUse.penimp_Flash_and_Draw:
                    myRetMode = ApertureMode.DRAW_AND_FLASH;
                    break;
                default:
                    myRetMode = ApertureMode.NOT_USED;
                    break;
            }
            return myRetMode;
        }

        /// <summary>
        /// Convert from ApertureType to Penimp aperture defined.
        /// </summary>
        /// <param name="theType">Type to convert.</param>
        /// <returns>Converted defined.</returns>
        protected PenFormatData_ApertureType PenApertureType(ApertureType theType)
        {
            // UNKNOWN and any unlisted type give penimp_Invalid, which GetApertureType turns back
            // into UNKNOWN.
            PenFormatData_ApertureType myRetType = PenFormatData_ApertureType.penimp_Invalid;

            switch (theType)
            {
                case ApertureType.CIRCLE:
                    myRetType = PenFormatData_ApertureType.penimp_Circle;
                    break;
                case ApertureType.SQUARE:
                    myRetType = PenFormatData_ApertureType.penimp_Square;
                    break;
                case ApertureType.RECTANGLE:
                    myRetType = PenFormatData_ApertureType.penimp_Rectangle;
                    break;
                case ApertureType.OVAL:
                    myRetType = PenFormatData_ApertureType.penimp_Oval;
                    break;
                case ApertureType.REGULARPOLYGON:
                    myRetType = PenFormatData_ApertureType.penimp_Regularpolygon;
                    break;
                case ApertureType.OCTAGON:
                    myRetType = PenFormatData_ApertureType.penimp_Octagon;
                    break;
                case ApertureType.ROUNDRECTANGLE:
                    myRetType = PenFormatData_ApertureType.penimp_Roundrectangle;
                    break;
                case ApertureType.BEVELRECTANGLE:
                    myRetType = PenFormatData_ApertureType.penimp_Bevelrectangle;
                    break;
                // CUSTOM and FIDUCIAL share one kernel code, so a FIDUCIAL aperture comes back
                // from GetApertureType as CUSTOM.
                case ApertureType.CUSTOM:
                case ApertureType.FIDUCIAL:
                    myRetType = PenFormatData_ApertureType.penimp_Userdefined;
                    break;
                case ApertureType.SEGMENT:
                    myRetType = PenFormatData_ApertureType.penimp_Segment;
                    break;
                default:
                    myRetType = PenFormatData_ApertureType.penimp_Invalid;
                    break;
            }

            return myRetType;
        }

        /// <summary>
        /// Convert from DataModel_ShapeType to PenFormatData_ApertureType
        /// </summary>
        /// <param name="theType">DataModel_ShapeType to convert</param>
        /// <returns>converted PenFormatData_ApertureType</returns>
        protected PenFormatData_ApertureType PenApertureType(DataModel_ShapeType theType)
        {
            // Same mapping as the ApertureType overload, keyed on the kernel's shape codes; the
            // fiducial shape also becomes the user-defined type.
            PenFormatData_ApertureType myRetType = PenFormatData_ApertureType.penimp_Invalid;

            switch (theType)
            {
                case DataModel_ShapeType.penimp_Obj_Circle:
                    myRetType = PenFormatData_ApertureType.penimp_Circle;
                    break;
                case DataModel_ShapeType.penimp_Obj_Square:
                    myRetType = PenFormatData_ApertureType.penimp_Square;
                    break;
                case DataModel_ShapeType.penimp_Obj_Rectangle:
                    myRetType = PenFormatData_ApertureType.penimp_Rectangle;
                    break;
                case DataModel_ShapeType.penimp_Obj_Oval:
                    myRetType = PenFormatData_ApertureType.penimp_Oval;
                    break;
                case DataModel_ShapeType.penimp_Obj_Regularpolygon:
                    myRetType = PenFormatData_ApertureType.penimp_Regularpolygon;
                    break;
                case DataModel_ShapeType.penimp_Obj_Octagon:
                    myRetType = PenFormatData_ApertureType.penimp_Octagon;
                    break;
                case DataModel_ShapeType.penimp_Obj_Roundrectangle:
                    myRetType = PenFormatData_ApertureType.penimp_Roundrectangle;
                    break;
                case DataModel_ShapeType.penimp_Obj_Bevelrectangle:
                    myRetType = PenFormatData_ApertureType.penimp_Bevelrectangle;
                    break;
                case DataModel_ShapeType.penimp_Obj_Userdefined:
                case DataModel_ShapeType.penimp_Obj_Fiducial:
                    myRetType = PenFormatData_ApertureType.penimp_Userdefined;
                    break;
                case DataModel_ShapeType.penimp_Obj_Segment:
                    myRetType = PenFormatData_ApertureType.penimp_Segment;
                    break;
                default:
                    myRetType = PenFormatData_ApertureType.penimp_Invalid;
                    break;
            }

            return myRetType;
        }

        // Export goes through the native kernel's writers. Their plain stand-in: the export
        // model holds the ids of the source objects, every object counts as writable, and the
        // written file holds no geometry.
        public bool ExportToModel(SelectionData theSource, out ExportModelDescriptor theModel)
        {
            // The out descriptor is always a new object, even when the method fails, so callers
            // never receive null.
            theModel = new ExportModelDescriptor();
            System.Collections.Generic.IList<int> anIds = theSource.GetSelected();
            // A null or empty selection fails with the import error text and allocates nothing.
            if (anIds == null || anIds.Count == 0)
            {
                myErrorMessage = TranslationController.tr("MSG_INVALID_IMPORTED_DATA_MODEL", this);
                return false;
            }
            // The ids go through an array first because Marshal.Copy copies from arrays.
            int[] anArray = new int[anIds.Count];
            anIds.CopyTo(anArray, 0);
            // Allocates sizeof(int) bytes per id, e.g. three ids take 12 bytes; exportedIds later
            // reads exactly ObjectsCount ints from this block.
            theModel.ObjectsList = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(int) * anArray.Length);
            System.Runtime.InteropServices.Marshal.Copy(anArray, 0, theModel.ObjectsList, anArray.Length);
            theModel.ObjectsCount = anArray.Length;
            // DataModel points at the same block as ObjectsList, so both fields refer to one
            // allocation.
            theModel.DataModel = theModel.ObjectsList;
            return true;
        }

        public bool CheckWritable(ExportModelDescriptor theModel, string theFormat, out System.Collections.Generic.IList<int> theWritable, out System.Collections.Generic.IList<int> theNotWritable)
        {
            // Every exported id is reported writable and none unwritable; the result is false only
            // when the model holds no ids.
            theWritable = exportedIds(theModel);
            theNotWritable = new System.Collections.Generic.List<int>();
            return theWritable.Count > 0;
        }

        public bool Write(ExportModelDescriptor theModel, string theFileName, string theFormat, System.Collections.Generic.IList<string> theOptions, out System.Collections.Generic.IList<int> theSucceeded, out System.Collections.Generic.IList<int> theFailed)
        {
            // Creates the file or truncates it to empty; I/O errors from WriteAllText propagate to
            // the caller.
            System.IO.File.WriteAllText(theFileName, string.Empty);
            // Every exported id is reported as written and none as failed.
            theSucceeded = exportedIds(theModel);
            theFailed = new System.Collections.Generic.List<int>();
            return true;
        }

        // Reading a toolpath file is the native kernel's; its plain stand-in reads none, so no
        // toolpath group is added and no error text is set.
        public bool ImportToolpaths(string theFileName)
        {
            // The error text is cleared before returning false, so a caller sees a failure with an
            // empty message.
            myErrorMessage = string.Empty;
            return false;
        }

        // Reading production data is the native kernel's. Its plain stand-in: a file is
        // recognised by its first commands (Gerber RS-274X, Excellon), its data model holds the file
        // and format but no geometry, and saving it brings the file's group and layer into the
        // document with the import properties that a reimport reads back.
        public const string AutoFormatName = "AUTO";
        /// <summary>
        /// Property keys on the import group: Save writes the first four and GetImportProperties
        /// reads the same four back; the file time goes onto importer objects through
        /// SetFileCreationTime.
        /// </summary>
        private const string KeyImportFile = "ImportFile", KeyImportFormat = "ImportFormat", KeyImportLayer = "ImportLayer", KeyImportApertureList = "ImportApertureList", KeyImportFileTime = "ImportFileTime";
        /// <summary>
        /// Static, so shared by every ImportModel instance; maps each handle Load returned to its
        /// file name and format until DeleteModel removes it.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<IntPtr, string[]> ourDataModels = new System.Collections.Generic.Dictionary<IntPtr, string[]>();
        private string mySchemaPath;

        public void SetSchemaPath(string theSchemaPath)
        {
            mySchemaPath = theSchemaPath;
        }

        public System.Collections.Generic.IList<FormatDescriptor> GetSupportedFormats(string theFileName, string theFormat)
        {
            var aFormats = new System.Collections.Generic.List<FormatDescriptor>();
            string aText;
            // The whole file is read as text; on a read error the message is kept and null is
            // returned rather than an empty list.
            try { aText = System.IO.File.ReadAllText(theFileName); }
            catch (Exception e) { myErrorMessage = e.Message; return null; }
            // Gerber is recognised by "%FS" or "%MO" anywhere in the text and takes precedence;
            // Excellon needs "M48" as the first command after leading whitespace, e.g. "  M48"
            // matches. Any other file yields an empty list.
            if (aText.Contains("%FS") || aText.Contains("%MO"))
                aFormats.Add(new FormatDescriptor("FMT_GERBER", "FMT_GERBER"));
            else if (aText.TrimStart().StartsWith("M48"))
                aFormats.Add(new FormatDescriptor("FMT_EXCELLON", "FMT_EXCELLON"));
            return aFormats;
        }

        /// <summary>
        /// Every out parameter is set before the first return, so callers can read them even after
        /// a failure.
        /// </summary>
        public bool Load(string theFileName, string theFormatName, string theFormat, ref System.Collections.Generic.IList<string> theParameters, out IntPtr theDataModel,
            out System.Collections.Generic.IList<ApertureListDescriptorObject> theApertureLists, out System.Collections.Generic.IList<string> theLayers, out bool theLayerSelectable, out bool theApertureListSelectable)
        {
            theApertureLists = new System.Collections.Generic.List<ApertureListDescriptorObject>();
            theLayers = new System.Collections.Generic.List<string>();
            theLayerSelectable = true;
            theApertureListSelectable = true;
            theDataModel = IntPtr.Zero;
            // A missing file fails with IntPtr.Zero as the handle, which Save rejects and
            // DeleteModel ignores.
            if (!System.IO.File.Exists(theFileName))
            {
                myErrorMessage = TranslationController.tr("MSG_INVALID_IMPORTED_DATA_MODEL", this);
                return false;
            }
            // The parameter list a format reads with: the stand-in names the format only.
            if (theParameters == null || theParameters.Count == 0)
                theParameters = new System.Collections.Generic.List<string> { "Format:" + theFormat };
            // The one-byte block serves only as a distinct non-zero key while it is allocated;
            // each successful Load adds an entry that only DeleteModel frees.
            theDataModel = System.Runtime.InteropServices.Marshal.AllocHGlobal(1);
            ourDataModels[theDataModel] = new string[] { theFileName, theFormat };
            return true;
        }

        public bool LoadApertureList(string theFileName, string theTemplate, out System.Collections.Generic.IList<string> theParameters, out IntPtr theDataModel,
            out System.Collections.Generic.IList<ApertureListDescriptorObject> theApertureLists, out bool theLayerSelectable, out bool theApertureListSelectable, out string theHeaderInfo, out int theInfoValue)
        {
            // Starts empty, so Load fills it with "Format:" and the template; the template serves
            // as both format name and format, and the layer list is discarded.
            theParameters = new System.Collections.Generic.List<string>();
            System.Collections.Generic.IList<string> aLayers;
            theHeaderInfo = string.Empty;
            theInfoValue = 0;
            return Load(theFileName, theTemplate, theTemplate, ref theParameters, out theDataModel, out theApertureLists, out aLayers, out theLayerSelectable, out theApertureListSelectable);
        }

        // The templates an aperture list can be read with (the dialog offers them in its Layer column, and takes the first
        // where none is chosen): the stand-in reads any list with one, named as the file, which saving takes for its layer.
        public System.Collections.Generic.IList<string> GetTemplates(string theFileName)
        {
            // The single template is the file name without its extension, e.g. "top.gbr" gives
            // "top".
            return new System.Collections.Generic.List<string> { System.IO.Path.GetFileNameWithoutExtension(theFileName) };
        }

        public void DeleteModel(IntPtr theDataModel)
        {
            // Frees only registered handles and unregisters them first, so a second call with the
            // same handle, or an unknown handle, does nothing.
            if (ourDataModels.Remove(theDataModel))
                System.Runtime.InteropServices.Marshal.FreeHGlobal(theDataModel);
        }

        public IntPtr ConvertToApertureVector(System.Collections.Generic.IList<ApertureDescriptorObject> theApertures, IntPtr theDataModel)
        {
            // Returns a fresh one-byte block whatever the inputs; it is not registered in
            // ourDataModels, so only DeleteApertureListPtr releases it.
            return System.Runtime.InteropServices.Marshal.AllocHGlobal(1);
        }

        public void DeleteApertureListPtr(IntPtr theApertureVector)
        {
            // A zero pointer is skipped so FreeHGlobal is never called on it.
            if (theApertureVector != IntPtr.Zero)
                System.Runtime.InteropServices.Marshal.FreeHGlobal(theApertureVector);
        }

        public System.Collections.Generic.IList<ApertureDescriptorObject> GetApertures(IntPtr theDataModel, int theApertureListID)
        {
            // Always an empty list, so callers see no apertures for any list.
            return new System.Collections.Generic.List<ApertureDescriptorObject>();
        }

        public System.Collections.Generic.IList<ApertureDescriptorObject> GetDocumentApertures(int theApertureListID)
        {
            // An invalid model gives an empty list; otherwise one descriptor per object linked to
            // the list id, carrying only its id and name, UNKNOWN type, NOT_USED mode, zero
            // rotation, no dimensions and a null contour.
            var aApertures = new System.Collections.Generic.List<ApertureDescriptorObject>();
            if (checkModelValidity())
                foreach (int anID in Document.Native.GetLinked("ApertureList", theApertureListID))
                    aApertures.Add(new ApertureDescriptorObject(anID, Document.GetObjectName(anID), ApertureType.UNKNOWN, ApertureMode.NOT_USED, false, 0.0, new System.Collections.Generic.List<double>(), theApertureListID, null));
            return aApertures;
        }

        public bool GetModelBox(IntPtr theDataModel, System.Collections.Generic.IList<ApertureDescriptorObject> theApertures, out double theX, out double theY, out double theWidth, out double theHeight)
        {
            // All four values come back zero and the result is false, so callers treat the box as
            // unavailable.
            theX = theY = theWidth = theHeight = 0.0;
            return false;
        }

        /// <summary>
        /// Accepts the resolution and changes nothing.
        /// </summary>
        public void SetResolution(IntPtr theDataModel, double theResolution) { }

        /// <summary>
        /// Accepts the rename map and changes nothing.
        /// </summary>
        public void RenameLayers(IntPtr theDataModel, System.Collections.Generic.IDictionary<string, string> theRenames) { }

        public bool Save(string theFileName, string theFormat, System.Collections.Generic.IList<string> theParameters, IntPtr theDataModel, string theLayerOrTemplate,
            bool theUseFileLayers, string theApertureList, IntPtr theApertureVector, int theReimportGroup)
        {
            // The handle must still be registered from Load; one already passed to DeleteModel, or
            // IntPtr.Zero, fails here.
            if (!checkModelValidity() || !ourDataModels.ContainsKey(theDataModel))
            {
                myErrorMessage = TranslationController.tr("MSG_INVALID_IMPORTED_DATA_MODEL", this);
                return false;
            }
            // the layer the dialog's Layer column names (for the file's own layers, the file's name without its extension);
            // a layer of that name in the document takes the group
            string aLayer = string.IsNullOrEmpty(theLayerOrTemplate) ? System.IO.Path.GetFileNameWithoutExtension(theFileName) : theLayerOrTemplate;
            // Looks the layer up by name and creates it only when GetLayer returns InvalidID, so
            // repeated saves to one layer reuse it.
            LayerModel aLayers = new LayerModel(Document);
            int aLayerID = aLayers.GetLayer(aLayer);
            if (aLayerID == InvalidID)
                aLayerID = aLayers.CreateNewLayer(aLayer);
            // the file's data (its group) lies on its layer, as the kernel's import puts it
            int aGroupID = Document.CreateObject(GALDELIO.Core.IContracts.ObjectType.GroupObject, System.IO.Path.GetFileName(theFileName));
            aLayers.SetObjectLayer(aGroupID, aLayerID);
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject aGroup = Document.Native.GetObject(aGroupID);
            // The values stored here are exactly those a reimport reads back through
            // GetImportProperties.
            setValue(aGroup, KeyImportFile, theFileName);
            setValue(aGroup, KeyImportFormat, theFormat);
            setValue(aGroup, KeyImportLayer, aLayer);
            setValue(aGroup, KeyImportApertureList, theApertureList);
            return true;
        }

        public void GetImportProperties(int theGroupID, out string theFileName, out string theFormat, out string theInfoFile, out string theLayer, out string theApertureList, out System.Collections.Generic.IList<string> theLayerNames)
        {
            // An unknown id, or an id of another object type, gives an empty dictionary, so all
            // four strings come back null.
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject aGroup = getObject(theGroupID, GALDELIO.Core.IContracts.ObjectType.GroupObject);
            System.Collections.Generic.Dictionary<string, string> aValues = aGroup == null ? new System.Collections.Generic.Dictionary<string, string>() : aGroup.Values;
            aValues.TryGetValue(KeyImportFile, out theFileName);
            aValues.TryGetValue(KeyImportFormat, out theFormat);
            aValues.TryGetValue(KeyImportLayer, out theLayer);
            aValues.TryGetValue(KeyImportApertureList, out theApertureList);
            // These two outputs are always null.
            theInfoFile = null;
            theLayerNames = null;
        }

        public int GetBoundGroup(int theGroupID)
        {
            // Always 0, whatever group is passed.
            return 0;
        }

        public bool CompactModel(System.Collections.Generic.List<int> theObjects, double theAccuracy)
        {
            // Leaves the list untouched and always reports success.
            return true;
        }

        private static System.Collections.Generic.IList<int> exportedIds(ExportModelDescriptor theModel)
        {
            // A null model gives a zero-length array and an empty list; otherwise ObjectsCount
            // ints are copied out of ObjectsList, which must still be allocated.
            int[] anArray = new int[theModel == null ? 0 : theModel.ObjectsCount];
            if (anArray.Length > 0)
                System.Runtime.InteropServices.Marshal.Copy(theModel.ObjectsList, anArray, 0, anArray.Length);
            // Each call builds a new list, so CheckWritable and Write hand out lists that share no
            // storage.
            return new System.Collections.Generic.List<int>(anArray);
        }

        /// <summary>
        /// Stores the time (ticks, as text) of the imported file's last change on its importer, so that a later change is seen.
        /// </summary>
        public void SetFileCreationTime(int theImporterID, string theTime)
        {
            // An unknown id or an object of another type is ignored without an error; the time
            // text is stored as given, without parsing.
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject anImporter = getObject(theImporterID, GALDELIO.Core.IContracts.ObjectType.Importer);
            if (anImporter != null)
                setValue(anImporter, KeyImportFileTime, theTime);
        }
    }
}
