/*
 * Connects the import dialog to the open document, building previews and import data for each file
 * that is added. The constructor subscribes to the form's events and builds four models over the
 * current OccDocument, plus a PreviewController on the form's viewport. Initialize then reads the
 * preference-driven assignments, formats and existing layer colours, and it must run before files
 * are added. LoadFile first runs preLoadFile, which rejects duplicate names, picks a format and
 * registers the file with the form; it then hands the resulting descriptor to the other LoadFile
 * overload. ClearData frees the loaded models held in myData, and ClearPreview drops the drawn
 * previews.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.OCC.Algo;
namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Clase que permite mostrar diferentes tipos de preview del fichero cargado en la importación Gerber
    /// </summary>
    public partial class ImportPreviewController : IDisposable
    {
        /// <summary>
        /// All four models are created over the same document in the constructor, and SetDocument
        /// retargets all of them together.
        /// </summary>
        ImportModel                 myImportAlgo = null;
        LayerModel                  myLayerModel;
        GroupModel                  myGroupModel;
        ToolpathModel               myToolpathModel;

        /// <summary>
        /// preLoadFile treats a key as belonging to a file when the key starts with that file name
        /// followed by Strings.FMT.
        /// </summary>
        Dictionary<string, ImportModelDescriptor> myData;
        /// <summary>
        /// Stays null until Initialize finds a non-empty assignment file name, and stays null if it
        /// finds none.
        /// </summary>
        ImportAssignmentDescriptor[] myAssignments;
        Dictionary<string, IList<ImportAssignmentDescriptor>> myPatterns;

        PreviewController           myPreview;
        /// <summary>
        /// Emptied together with the viewport previews in ClearPreview.
        /// </summary>
        Dictionary<string, int>     myPreviewData;
        /// <summary>
        /// Keys are compared with ApertureListComparer instead of by reference.
        /// </summary>
        Dictionary<ApertureListDescriptorObject, IList<ApertureDescriptorObject>> myApertureLists;

        /// <summary>
        /// Relays reset and value updates to the form's progress display.
        /// </summary>
        ProgressableCallback        myProgressable = null;

        /// <summary>
        /// Static, so it is shared by every instance and is overwritten each time Initialize runs.
        /// </summary>
        static string DocumentApertureListPrefix;

        FormImport myForm = null;

        bool myPreviewShown;
        bool myTextShown;
        bool myAperturesShown;
        bool myParamShown;
        bool myIsReimportToDeleteToolpaths;
        bool myIsAdjustExcellon;
        string myAdjustBestFile;
        IList<string> myAdjustErrorFiles;

        /// <summary>
        /// The user preference color will be assigned to this layer
        /// </summary>
        int myLayerColorIndex;
        /// <summary>
        /// Layer name to color assignments
        /// </summary>
        IDictionary<string, LayerColorDescriptor>   myLayerColors;
        /// <summary>
        /// Layer name renames
        /// </summary>
        IDictionary<string, string> myLayerRenames;

        /// <summary>
        /// Assigned only when the preference exists; otherwise it keeps its default value,
        /// Color.Empty.
        /// </summary>
        Color myDefaultLayerColor;

        /// <summary>
        /// theForm is dereferenced at once, so it must not be null. The document comes from
        /// UILogicController.Document cast to OccDocument; if the cast fails, every model receives
        /// null.
        /// </summary>
        public ImportPreviewController(FormImport theForm)
        {
            myForm = theForm;

            // register event handlers
            myForm.ViewTabs.SelectedIndexChanged += new EventHandler(onPreviewTabChanged);
            myForm.CurrentFileChanged += new EventHandler(onCurrentFileChanged);
            myForm.CurrentFormatChanged += new EventHandler<FormImport.FileFormatEventArgs>(onCurrentFormatChanged);
            myForm.CurrentApertureListChanged += new EventHandler(onCurrentApertureListChanged);
            myForm.CurrentParametersChanged += new EventHandler(onCurrentParametersChanged);
            myForm.CurrentGerberOptionsChanged += new EventHandler(onGerberOptionsChanged);
            myForm.ApertureChanged += new EventHandler(onApertureChanged);
            myForm.CurrentLayerChanged += new EventHandler(onCurrentLayerChanged);
            myForm.RemoveFilePressed += new EventHandler(onRemoveFilePressed);
            myForm.SelectedStateChanged += new EventHandler(onSelectedStateChanged);
            myForm.RunATEPressed += new EventHandler(onRunATEPressed);

            // create controllers
            OccDocument doc = UILogicController.Document as OccDocument;
            myImportAlgo = new ImportModel(doc);
            myLayerModel = new LayerModel(doc);
            myGroupModel = new GroupModel(doc);
            myToolpathModel = new ToolpathModel(doc);
            myPreview = new PreviewController(myForm.ViewPort);

            // create internal data structures
            myData = new Dictionary<string, ImportModelDescriptor>();
            myPreviewData = new Dictionary<string, int>();
            myPatterns = new Dictionary<string, IList<ImportAssignmentDescriptor>>();
            // Supplying the comparer makes equal-valued aperture list descriptors share a single
            // entry.
            myApertureLists = new Dictionary<ApertureListDescriptorObject, IList<ApertureDescriptorObject>>(new ApertureListComparer());
            myLayerColors = new Dictionary<string, LayerColorDescriptor>();
            myLayerRenames = new Dictionary<string, string>();
            myAdjustErrorFiles = new List<string>();

            // create progressable callback
            myProgressable = new ProgressableCallback();
            // The callback forwards Reset and SetValue straight to the form's own progress object.
            myProgressable.DoReset += new ProgressableCallback.ResetHandler(myForm.Progressable.Reset);
            myProgressable.DoSetValue += new ProgressableCallback.SetValueHandler(myForm.Progressable.SetValue);
        }

        /// <summary>
        /// Initialization
        /// </summary>
        public void Initialize(int theLayerColorIndex)
        {
            // Resets the import state from preferences and the document; it can be called again to
            // start afresh.
            PreferencesController aPrefs = UILogicController.PreferencesController;
            myAssignments = null;

            // If the preference is empty, the default assignment file is used; if that is empty
            // too, myAssignments stays null.
            string aAssignmentFile = aPrefs.GetStringValue(null, 1041);
            if (StringExtension.IsNullOrWhiteSpaceOrEmpty(aAssignmentFile))
                aAssignmentFile = ImportAssignmentsController.DefaultImportAssignmentsFile();
            string aConfigPath = ImportAssignmentsController.DefaultCADSystem();
            if (!StringExtension.IsNullOrWhiteSpaceOrEmpty(aAssignmentFile))
                myAssignments = ImportAssignmentsController.ReadImportAssignments(aAssignmentFile, aConfigPath);

            string aSchemaPath = aPrefs.GetStringValue(null, 1042);
            // The schema path is passed on as read, even when it is empty.
            myImportAlgo.SetSchemaPath(aSchemaPath);

            // The form is emptied before the special format entries and the format list are set on
            // it.
            myForm.InitEmpty();
            myForm.UndefinedFormat = new FormatDescriptor(string.Empty, CPro2DBaseConstants.ActRessources.GetItemStr(497));
            myForm.ApertureListFormat = new FormatDescriptor(ImportAssignmentsController.ApertureListFormat, TranslationController.tr("DESCR_APERTURE_LIST", myForm));
            myForm.AutoFormat = new FormatDescriptor(ImportModel.AutoFormatName, CPro2DBaseConstants.ActRessources.GetItemStr(498));
            // The id -1 marks this entry as the "select" placeholder rather than a real aperture
            // list.
            myForm.SelectApertureList = new ApertureListDescriptorObject(-1, CPro2DBaseConstants.ActRessources.GetItemStr(505), "");

            DocumentApertureListPrefix = CPro2DBaseConstants.ActRessources.GetItemStr(642);

            FormatDescriptor[] aDocTypeArray = null;
            // Each supported name becomes a descriptor of its library and name; when no names
            // exist, InitFormats receives null.
            IList<string> aDocTypes = ImportAssignmentsController.GetSupportedFormatNames();
            if ((aDocTypes != null) && (aDocTypes.Count > 0))
            {
                List<FormatDescriptor> aDocTypeList = new List<FormatDescriptor>(aDocTypes.Count);
                foreach (string aType in aDocTypes)
                    aDocTypeList.Add(new FormatDescriptor(ImportAssignmentsController.GetSupportedFormatLibrary(aType), aType));
                aDocTypeArray = aDocTypeList.ToArray();
            }
            myForm.InitFormats(aDocTypeArray);

            // Defaults to true and is overridden only when the preference is present.
            myIsAdjustExcellon = true;
            if (aPrefs.IsValueFound(null, 1043))
                myIsAdjustExcellon = aPrefs.GetBoolValue(null, 1043);

            myAdjustBestFile = string.Empty;
            myAdjustErrorFiles.Clear();
            myLayerRenames.Clear();
            myLayerColors.Clear();

            // Records the colour, transparency and visibility of every existing layer by name; if
            // two layers share a name, the later one wins.
            IList<int> aID_List = UILogicController.Document.GetObjects(ObjectType.Layer);
            if ((aID_List != null) && (aID_List.Count > 0))
            {
                foreach (int aID in aID_List)
                {
                    string aName = UILogicController.Document.GetObjectName(aID);
                    LayerColorDescriptor aColorDesc = new LayerColorDescriptor(aName);
                    aColorDesc.SetColor(myLayerModel.GetColor(aID));
                    aColorDesc.SetTransparency(myLayerModel.GetTransparency(aID));
                    aColorDesc.SetVisible(myLayerModel.IsVisible(aID));
                    myLayerColors[aName] = aColorDesc;
                }
            }

            myLayerColorIndex = theLayerColorIndex;
            if (aPrefs.IsValueFound(null, 1047))
                myDefaultLayerColor = aPrefs.GetColorValue(null, 1047);
        }

        /// <summary>
        /// Zuweisen eines Dokuments
        /// </summary>
        public void SetDocument(OccDocument theDoc)
        {
            // Retargets all four models, so a document switch needs no new controller.
            myImportAlgo.Document = theDoc;
            myLayerModel.AssignDocument(theDoc);
            myGroupModel.Document = theDoc;
            myToolpathModel.AssignDocument(theDoc);
        }

        /// <summary>
        /// Löscht alle Vorschauen und die zugehörigen Vorschaudaten
        /// </summary>
        public void ClearPreview()
        {
            //Alle Previews löschen
            myPreview.ClearPreviews();

            // Previews are cleared first and their ids dropped here, so stale ids are never
            // reused.
            myPreviewData.Clear();

            // Forcing a collection and then waiting for finalizers means objects released above
            // have finished finalizing before the method returns.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// For every entry, the data model and aperture vector are released through ImportModel
        /// before the dictionaries are emptied. myData is cleared after the loop because changing
        /// it inside the foreach would throw.
        /// </summary>
        public void ClearData()
        {
            myApertureLists.Clear();
            foreach (KeyValuePair<string, ImportModelDescriptor> aItem in myData)
            {
                myImportAlgo.DeleteModel(aItem.Value.DataModel);
                myImportAlgo.DeleteApertureListPtr(aItem.Value.ApertureVector);
            }
            myData.Clear();
            myPatterns.Clear();

            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Read the content of file without assigning anything
        /// </summary>
        FileDescriptor preLoadFile(string theFileName, string theFormatName)
        {
            // Returns null after posting a user message when the name is empty, when the file is
            // already loaded and not marked for reload, or when no format can be determined.
            IMessageController aMsg = UILogicController.MessageController;

            if (StringExtension.IsNullOrWhiteSpaceOrEmpty(theFileName))
            {
                aMsg.AddMessage(MSG_TYPE.MSG_USER, CPro2DBaseConstants.ActRessources.GetItemStr(540));
                return null;
            }

            // The local descriptor is disposed in the finally block; only the withdrawn copy
            // leaves the method.
            FileDescriptor aFile = new FileDescriptor(theFileName, null);
            try
            {
                bool aSetFormat = false;
                string aNameExt = aFile.FileName + Strings.FMT;
                // A file is treated as already loaded when a key in myData (its file name and
                // format) starts with its file name, ignoring case. If that entry is marked ToReload,
                // its format is later taken from the dialog's current assignment; otherwise the file
                // is refused with a message.
                foreach (string aName in myData.Keys)
                {
                    if (aName.StartsWith(aNameExt, StringComparison.OrdinalIgnoreCase))
                    {
                        if (myData[aName].ToReload)
                            aSetFormat = true;
                        else
                        {
                            aMsg.AddMessage(MSG_TYPE.MSG_USER, string.Format(CPro2DBaseConstants.ActRessources.GetItemStr(541), aFile.FriendlyName));
                            return null;
                        }
                    }
                }

                // The format comes from matching assignments, then from the default CAD system. A
                // dialect match may leave it empty and still continue.
                bool aFoundAssignments = findImportAssignments(aFile.FileName);
                string aFormat = string.Empty;
                bool aIsDialect = false;
                if (aFoundAssignments) aFormat = getMatchedFormats(aFile.FileName, out aIsDialect);

                if (!aIsDialect && StringExtension.IsNullOrWhiteSpaceOrEmpty(aFormat)) aFormat = ImportAssignmentsController.DefaultCADSystem();
                if (!aIsDialect && StringExtension.IsNullOrWhiteSpaceOrEmpty(aFormat))
                {
                    aMsg.AddMessage(MSG_TYPE.MSG_USER, CPro2DBaseConstants.ActRessources.GetItemStr(554));
                    return null;
                }

                IList<FormatDescriptor> aFormatsForTypes = null;
                try
                {
                    if (!StringExtension.IsNullOrWhiteSpaceOrEmpty(aFormat))
                    {
                        // If the chosen format yields an empty list, the lookup is retried with
                        // the auto format. A null result means failure, and the model's error
                        // message is shown.
                        aFormatsForTypes = myImportAlgo.GetSupportedFormats(aFile.FileName, aFormat);
                        if ((aFormatsForTypes != null) && (aFormatsForTypes.Count == 0))
                            aFormatsForTypes = myImportAlgo.GetSupportedFormats(aFile.FileName, ImportModel.AutoFormatName);
                        if (aFormatsForTypes == null)
                            aMsg.AddMessage(MSG_TYPE.MSG_USER, myImportAlgo.ErrorMessage);
                    }

                    // For a dialect, the auto format is appended, so the list is never empty on
                    // this path.
                    if (aIsDialect)
                    {
                        if (aFormatsForTypes == null)
                            aFormatsForTypes = new List<FormatDescriptor>();
                        aFormatsForTypes.Add(myForm.AutoFormat);
                    }

                    // An empty list only posts a warning; the file is still added below with the
                    // undefined format.
                    if ((aFormatsForTypes == null) || (aFormatsForTypes.Count == 0))
                    {
                        if (aFoundAssignments)
                            aMsg.AddMessage(MSG_TYPE.MSG_USER, string.Format(CPro2DBaseConstants.ActRessources.GetItemStr(555), aFile.FriendlyName));
                        else
                            aMsg.AddMessage(MSG_TYPE.MSG_USER, string.Format(CPro2DBaseConstants.ActRessources.GetItemStr(556), aFile.FriendlyName));
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the format lookup are reported but not rethrown;
                    // aFormatsForTypes keeps whatever value it had, and the fallbacks below still
                    // apply.
                    aMsg.AddMessage(MSG_TYPE.MSG_ERROR, CPro2DBaseConstants.ActRessources.GetItemStr(557), ex);
                }

                // Format precedence: a reloaded file keeps the form's current format; otherwise
                // theFormatName is used, then the first supported format, then UndefinedFormat.
                // For example, with no name and a list [A, B], A is chosen.
                if(aSetFormat)
                    aFile.Format = myForm.GetFileFormat(aFile.FileName);
                else
                {
                    if (!StringExtension.IsNullOrWhiteSpaceOrEmpty(theFormatName))
                        aFile.Format = new FormatDescriptor(ImportAssignmentsController.GetSupportedFormatLibrary(theFormatName), theFormatName);
                    else if ((aFormatsForTypes != null) && (aFormatsForTypes.Count > 0))
                        aFile.Format = aFormatsForTypes[0];
                    else
                        aFile.Format = myForm.UndefinedFormat;

                    // A reloaded file is already in the form, so AddFile runs only for new files;
                    // a refusal from the form makes the method return null.
                    if (myForm.AddFile( aFile.FileName, aFile.Format, (int)FileOrder.NotLoadedFile, aFormatsForTypes ) == false)
                        return null;
                }

                // The withdrawn descriptor is what the caller gets and must dispose; the finally
                // block disposes the local descriptor even on success.
                return aFile.Withdraw();
            }
            finally
            {
                // aFile is never null here, but the check keeps the dispose call guarded.
                if (aFile != null)
                    aFile.Dispose();
            }
        }

        /// <summary>
        /// Datei hinzufügen und Lesen der Datei
        /// </summary>
        public bool LoadFile(string theFileName)
        {
            // Passing null as the format lets preLoadFile pick one from the assignments or the
            // supported list.
            FileDescriptor aFile = preLoadFile(theFileName, null);
            try
            {
                // Short-circuiting skips the load when preLoadFile returned null, so a rejected
                // file yields false.
                return ((aFile != null) && LoadFile(aFile));
            }
            finally
            {
                // Disposes the withdrawn descriptor whether loading succeeds, fails or throws.
                if (aFile != null)
                    aFile.Dispose();
            }
        }
    }
}
