/*
 * Drives the import dialog. It detects the format of each chosen file, loads the file through
 * ImportModel into a native data model kept per file, fills the form's layer and aperture-list
 * choices, builds previews on demand and finally writes each file into the document. Results are
 * stored in myData, keyed by the file descriptor's string, next to the preview object ids, the
 * aperture lists read from files or from the document, and the matched import assignments. Most
 * handlers reload a file and then its dependants, such as Gerbers bound to an aperture list or
 * Excellon files sized from the Gerber outline. Initialize must run before any load.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Pritalio.OCC.Algo;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Native data models returned by ImportModel are deleted through DeleteModel in ClearData and
    /// when a file is reloaded. Dispose only detaches the progress callbacks and does not touch
    /// those models.
    /// </summary>
    internal class ImportPreviewController : IDisposable
    {
        // MEMBER
        #region MEMBER

        private enum FileOrder
        {
            /// <summary>
            /// Sort keys handed to the form so that loaded files appear grouped: Gerber aperture
            /// lists first, then Gerber files, tool lists, drill files and the rest. getFileOrder
            /// uses the gaps. Value 2 is GerberX, one above GerberFile, and OtherFile plus 1 to 4
            /// gives 8 to 11 for the HPGL, ODB, Lmd and CCam formats.
            /// </summary>
            GerberApertureList = 0,
            GerberFile = 1,
            ExcellonToolList = 3,
            ExcellonFile = 4,
            SiebMeyerFile = 5,

            OtherApertureList = 6,
            OtherFile = 7,

            /// <summary>
            /// Order for files that are listed but not, or not yet, loaded. getFileOrder gives
            /// loaded files of an unrecognised format one less, 14, so they still sort ahead of
            /// files that failed to load.
            /// </summary>
            NotLoadedFile = 15,
        }

        /// <summary>
        /// Prefix that marks aperture lists taken from the open document rather than from an
        /// imported file. collectApertureList and getFileApertures compare a list's Prefix against
        /// it to decide where the apertures are read from. It is static, and Initialize overwrites
        /// it with the translated text, so that value applies to every instance from then on.
        /// </summary>
        private static string DocumentApertureListPrefix = "<< current document >>";

        private FormImport myForm;

        /// <summary>
        /// Loader and converter for all native import data. Every IntPtr data model in myData comes
        /// from it and is released through its DeleteModel.
        /// </summary>
        private ImportModel myImportAlgo;

        /// <summary>
        /// Used in Initialize to read the current drawn and flash colors of the document's layers.
        /// </summary>
        private LayerModel myLayerModel;

        /// <summary>
        /// One entry per loaded file, keyed by FileDescriptor.ToString(). It holds the native
        /// model, the parameters the importer reported back, layer and aperture-list information,
        /// and the matched assignment. A file whose first load fails is not added, but a failed
        /// reload replaces the existing entry.
        /// </summary>
        private Dictionary<string, ImportModelDescriptor> myData;

        /// <summary>
        /// Import assignments read from the assignments file in Initialize. It is null when no path
        /// is configured, and then no file pattern can match.
        /// </summary>
        private ImportAssignmentDescriptor[] myAssignments;
        /// <summary>
        /// Cache of the assignments whose file pattern matched, keyed by the full file name. Only
        /// files with at least one match get an entry.
        /// </summary>
        private Dictionary<string, IList<ImportAssignmentDescriptor>> myPatterns;

        /// <summary>
        /// Wraps the form's view port and holds the preview models built for loaded files.
        /// </summary>
        private PreviewController myPreview;
        private bool myPreviewShown;
        /// <summary>
        /// Preview object id per data key, filled by loadPreview. An id stays until loadPreview
        /// rebuilds that preview or the file is removed.
        /// </summary>
        private Dictionary<string, int> myPreviewData;

        /// <summary>
        /// The four ...Shown flags record which tab contents are already up to date for the current
        /// file. displayFileContent only redraws a part whose flag is false, and every handler that
        /// changes an import first clears the flags it affects.
        /// </summary>
        private bool myTextShown;

        private bool myAperturesShown;
        /// <summary>
        /// Apertures per aperture list, for lists read from loaded files and from the document.
        /// Keys are compared with ApertureListComparer. Each key's FileName ties the list to the
        /// file it came from, and clearFileApertures, mergeApertures and onRemoveFilePressed select
        /// entries by that name.
        /// </summary>
        private Dictionary<ApertureListDescriptorObject, IList<ApertureDescriptorObject>> myApertureLists;

        private bool myParamShown;

        /// <summary>
        /// When true, Excellon files are reloaded with a board size taken from the loaded Gerbers.
        /// Initialize replaces this default with the value from preferences.
        /// </summary>
        private bool myIsAdjustExcellon = true;

        /// <summary>
        /// Bridge passed to the preview when a model is built. It forwards progress to the form's
        /// progress display.
        /// </summary>
        private ProgressableCallback myProgressable;

        private int myLayerColorIndex;
        /// <summary>
        /// Drawn and flash colors by layer name. The set starts with the document's layers and
        /// grows with file names and file layers as files load, and it is pushed to the preview in
        /// one call. New names get myDefaultLayerColor for both colors.
        /// </summary>
        private IDictionary<string, LayerColorDescriptor> myLayerColors;
        private Color myDefaultLayerColor = Color.White;

        #endregion MEMBER

        // CONSTRUCTOR DESTRUCTOR
        #region CONSTRUCTOR_DESTRUCTOR
        public ImportPreviewController(FormImport theForm) {
            // Wires every form event to this controller and creates the models for the current
            // document. Nothing is loaded until Initialize and a load call follow.
            myForm = theForm;
            
            // register event handlers
            myForm.ViewTabs.SelectedIndexChanged += 
                     new EventHandler(onPreviewTabChanged);

            myForm.CurrentFileChanged += 
                     new EventHandler(onCurrentFileChanged);

            myForm.CurrentFormatChanged += 
                     new EventHandler<FormImport.FileFormatEventArgs>(onCurrentFormatChanged);

            myForm.CurrentApertureListChanged += 
                     new EventHandler(onCurrentApertureListChanged);

            myForm.CurrentParametersChanged += 
                     new EventHandler<ImportParametersPanel.ParameterEventArgs>(onCurrentParametersChanged);

            myForm.CurrentGerberOptionsChanged += 
                     new EventHandler(onGerberOptionsChanged);

            myForm.ApertureChanged += 
                     new EventHandler(onApertureChanged);

            myForm.CurrentLayerChanged += 
                     new EventHandler(onCurrentLayerChanged);

            myForm.RemoveFilePressed += 
                     new EventHandler(onRemoveFilePressed);

            myForm.SelectedStateChanged +=
                     new EventHandler(onSelectedStateChanged);

            // create controllers
            OccDocument doc = UILogicController.Document as OccDocument;
            
            // Both models start on the current document; SetDocument can rebind them later.
            myImportAlgo = new ImportModel(doc);
            myLayerModel = new LayerModel(doc);
            myPreview = new PreviewController(myForm.ViewPort);

            // create internal data structures
            myData = new Dictionary<string, ImportModelDescriptor>();
            myPreviewData = new Dictionary<string, int>();

            myPatterns     = new Dictionary<string, IList<ImportAssignmentDescriptor>>();
            
            myApertureLists = new Dictionary<ApertureListDescriptorObject, IList<ApertureDescriptorObject>>(new ApertureListComparer());

            myLayerColors = new Dictionary<string, LayerColorDescriptor>();
            
            // create progressable callback
            myProgressable = new ProgressableCallback();
            // Reset and SetValue on the callback go straight to the form's progress display, so
            // building a preview reports through the same bar as loading files.
            myProgressable.DoReset += 
                new ProgressableCallback.ResetHandler(myForm.Progressable.Reset);
            
            myProgressable.DoSetValue +=
                new ProgressableCallback.SetValueHandler(myForm.Progressable.SetValue);

            // Init states
            myPreviewShown   = false;
            myAperturesShown = false;
            myTextShown      = false;
            myParamShown     = false;
        }

        #endregion CONSTRUCTOR_DESTRUCTOR

        // INIT
        #region INIT
        public void Initialize(int theLayerColorIndex)
        {
            // from settings
            myAssignments = null;
            // The assignments path comes from preferences, read by its id, and falls back to the
            // default assignments file. The file is read for the default CAD system. If both paths
            // are empty, myAssignments stays null.
            string path =
                UILogicController.PreferencesController.GetStringValue(null, 1087/*xml.eIDs.importassignments*/);

            if (string.IsNullOrEmpty(path))
            {
                path = ImportAssignmentsController.DefaultImportAssignmentsFile();
            }

            string cad = ImportAssignmentsController.DefaultCADSystem();

            if (! string.IsNullOrEmpty(path))
            {
                myAssignments = ImportAssignmentsController.ReadImportAssignments(path, cad);
            }

            // The aperture template path from preferences is passed to the importer here, before
            // any file is loaded.
            string li = UILogicController.PreferencesController.GetStringValue(null, 1088/*xml.eIDs.importapertiletemplate*/);
            myImportAlgo.SetApertureTemplateFile(li);

            // fill besides local controls the form list boxs
            myForm.InitEmpty();
            // Placeholder descriptors that the rest of the class compares by Name. UndefinedFormat
            // marks files with no recognised format, ApertureListFormat marks aperture list files,
            // and SelectApertureList is the "please select" entry offered when several lists fit.
            myForm.UndefinedFormat = new FormatDescriptor("", TranslationController.tr("DESCR_UNDEFINED", myForm));
            myForm.ApertureListFormat = new FormatDescriptor(ImportAssignmentsController.ApertureListFormat, TranslationController.tr("DESCR_APERTURE_LIST", myForm));
            myForm.SelectApertureList = new ApertureListDescriptorObject(BaseModel.InvalidID, TranslationController.tr("IT_PLEASE_SELECT", myForm), "");
            DocumentApertureListPrefix = TranslationController.tr("PREFIX_CURRENT_DOCUMENT", myForm);
            
            // the import formats
            FormatDescriptor[] formats = null;
            // Each supported format name is paired with its library. When no format is supported,
            // InitFormats receives null.
            IList<string> supp = ImportAssignmentsController.GetSupportedFormatNames();
            if (supp != null && supp.Count > 0)
            {
                IList<FormatDescriptor> list = new List<FormatDescriptor>(supp.Count);
                foreach (string format in supp)
                {
                    list.Add(new FormatDescriptor(ImportAssignmentsController.GetSupportedFormatLibrary(format), format));
                }
                formats = list.ToArray();
            }
            myForm.InitFormats(formats);

            // Excellon settings
            myIsAdjustExcellon = UILogicController.PreferencesController.GetBoolValue(null, 1092/*xml.eIDs.adjustexcellon*/);

            int layerid;
            string layername;
            LayerColorDescriptor layerdesc;
            // Existing document layers are recorded with their current colors. A file layer with
            // the same name later keeps these colors instead of the default color.
            IList<int> layers = UILogicController.Document.GetObjects(ObjectType.TYPE_LAYER);
            if (layers != null && layers.Count > 0)
            {
                foreach (int id in layers)
                {
                    layername = UILogicController.Document.GetObjectName(id);
                    layerdesc = new LayerColorDescriptor(layername);
                    layerdesc.DrawnColor = myLayerModel.GetDColor(id);
                    layerdesc.FlashColor = myLayerModel.GetFColor(id);
                    myLayerColors[layername] = layerdesc;
                }
            }
            myLayerColorIndex = theLayerColorIndex;
        }

        #endregion INIT

        // PUBLIC
        #region PUBLIC
        public void SetDocument(OccDocument theDoc)
        {
            // Rebinds both models to another document. Data already in myData and the preview are
            // left as they are.
            myImportAlgo.Document = theDoc;
            myLayerModel.Document = theDoc;
        }

        /// <summary>
        /// Resets the controller for a new import. It clears the preview and its object ids, the
        /// cached aperture lists, every native model (through DeleteModel) and the pattern cache.
        /// The forced collection then waits for pending finalizers before returning.
        /// </summary>
        public void ClearData()
        {
            // cleanup the preview data
            myPreview.Clear();
            myPreviewData.Clear();

            // cleanup the aperture data
            myApertureLists.Clear();

            // cleanup the algo data
            foreach (KeyValuePair<string, ImportModelDescriptor> data in myData)
            {
                myImportAlgo.DeleteModel(data.Value.DataModel);
            }
            myData.Clear();
            myPatterns.Clear();

            // force garbace colletion
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// First stage of loading. It rejects empty names and names already loaded, and works out
        /// which import libraries to try: matched assignments first, otherwise all supported
        /// formats. It then asks the importer which formats accept the file and adds the file to
        /// the form under the first format found, or under UndefinedFormat. Nothing is imported
        /// here. The return value is the form's AddFile result, so a file whose format could not be
        /// detected is still listed.
        /// </summary>
        private bool preLoadFile(string theFileName)
        {
            IMessageController msg = UILogicController.MessageController;
            
            if (string.IsNullOrEmpty(theFileName))
            {
                msg.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr("MSG_EMPTY_FILE_NAME", this));
                return false;
            }
            
            // Any data key that contains the name followed by ';' counts as this file already
            // loaded, under whichever format.
            string sectionStart = theFileName + ";";
            foreach (string def in myData.Keys)
            {
                if (def.Contains(sectionStart))
                {
                    msg.AddMessage(MSG_TYPE.MSG_ERROR, string.Format(TranslationController.tr("MSG_FILE_IS_ALREADY_LOADED", this), theFileName));
                    return false;
                }
            }
            
            // internal assignment
            bool haveAssignment = findImportAssignments(theFileName);
            string assignedLibraryNames = string.Empty;
            bool isApertureAssigned = false;
            // With a matching assignment, only the libraries of the assigned formats are tried.
            // isApertureAssigned tells whether some assignment declares the file an aperture list.
            if (haveAssignment)
            {
                assignedLibraryNames = getMatchedFormats(theFileName, out isApertureAssigned);
            }
    
            // assignment by settings or global assignment from import assignment file
            if (!isApertureAssigned && string.IsNullOrEmpty(assignedLibraryNames))
            {
                // With no assignment, or only assignments whose formats have no library, every
                // supported library is tried.
                assignedLibraryNames = ImportAssignmentsController.GetSupportedFormats();
            }

            // An aperture-list assignment on its own is enough to continue, even when no import
            // library is available.
            if (!isApertureAssigned && string.IsNullOrEmpty(assignedLibraryNames))
            {
                msg.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr("MSG_NO_AVAILABLE_IMPORT_PLUGINS", this));
                
                return false;
            }
                
            // test library formats
            IList<FormatDescriptor> fileFormats = null;
            try
            {
                if (!string.IsNullOrEmpty(assignedLibraryNames))
                {
                    // A null result is reported with the importer's ErrorMessage. An empty result
                    // is tried once more against the aperture list library name before giving up.
                    fileFormats = myImportAlgo.GetSupportedFormats(theFileName, assignedLibraryNames);

                    // backward compatibility check
                    if (fileFormats != null && fileFormats.Count == 0)
                    {
                        fileFormats = myImportAlgo.GetSupportedFormats(theFileName, ImportAssignmentsController.ApertureListFormat);
                    }

                    if (fileFormats == null)
                    {
                        msg.AddMessage(MSG_TYPE.MSG_ERROR, myImportAlgo.ErrorMessage);
                    }
                }
                
                // The aperture-list format is added after any detected formats. A detected import
                // format therefore stays first in fileFormats and is the one shown.
                if (isApertureAssigned)
                {
                    // insert aperture list format
                    if (fileFormats == null)
                    {
                        fileFormats = new List<FormatDescriptor>();
                    }
                    fileFormats.Add(myForm.ApertureListFormat);
                }
                
                // import failed
                if (fileFormats == null || fileFormats.Count == 0)
                {
                    string format;
                    // The message depends on whether an assignment steered detection. With one,
                    // the file failed its assigned format; without one, it failed every format.
                    if (haveAssignment)
                    {
                        format = string.Format(TranslationController.tr("MSG_IMPORT_FAILED_INCORRECT_FORMAT", this), theFileName);
                    }
                    else
                    {
                        format = string.Format(TranslationController.tr("MSG_IMPORT_FAILED", this), theFileName);
                    }
                    msg.AddMessage(MSG_TYPE.MSG_ERROR, format);
                }
            }
            catch (Exception ex)
            {
                // An exception during detection is reported, but the file is still listed, as
                // undefined.
                msg.AddMessage(MSG_TYPE.MSG_CRITICAL, TranslationController.tr("MSG_EXCEPTION_DURING_IMPORT", this), ex);
            }

            // show in form (normaly the first in library)
            FormatDescriptor format1 = myForm.UndefinedFormat;
            if (fileFormats != null && fileFormats.Count > 0)
            {
                format1 = fileFormats[0];
            }

            // Files enter the form with the NotLoadedFile order. LoadFile later moves each one to
            // its group through DisplayFile.
            return myForm.AddFile(theFileName, format1, (int)FileOrder.NotLoadedFile);
        }

        /// <summary>
        /// Loads one file from start to end: detection through preLoadFile, then an import with the
        /// format now selected in the form and that format's default parameters.
        /// </summary>
        public bool LoadFile(string theFileName)
        {
            bool ok = false;
            
            if (preLoadFile(theFileName))
            {
                ok = LoadFile(new FileDescriptor(theFileName, myForm.GetFileFormat(theFileName)));
            }
            
            return ok;
        }

        /// <summary>
        /// Loads several files in an order that lets dependencies resolve. Every file is first
        /// detected. Aperture lists are imported next so Gerber files can bind to them, then the
        /// Gerbers, then all other files, where Excellon files receive a board size from the Gerber
        /// outline. Excellon files whose adjusting reports an error are loaded again with the
        /// parameters of the best-adjusted Excellon file. Finally, layer colors are collected in
        /// display order. Returns the names that loaded, or null when no names are given.
        /// </summary>
        public IList<string> LoadFiles(string[] theFileNames)
        {
            if (theFileNames == null || theFileNames.Length == 0)
            {
                return null;
            }

            IProgressable progress = myForm.Progressable;
            progress.Reset(TranslationController.tr("MSG_RECOGNIZE_FILES", this), theFileNames.Length);
            int cnt = 0;

            // preLoad all files, recognize them 
            Dictionary<string, bool> map = new Dictionary<string, bool>(theFileNames.Length);
            foreach (string theFileName in theFileNames)
            {
                // map.Add throws if the same name occurs twice in theFileNames.
                map.Add(theFileName, preLoadFile(theFileName));
                progress.SetValue(++cnt);
            }

            // then import them
            progress.Reset(TranslationController.tr("MSG_LOAD_FILES", this), theFileNames.Length + 2);
            // The total is the number of names plus two. The bar advances once per imported file
            // and once more after the Excellon retry pass.
            cnt = 0;

            // progress information
            IList<string> loaded = new List<string>();

            // first all Apertur-Files
            {
                // Names of the aperture lists loaded in this call. They are offered first when
                // choosing a list for the Gerber and other files below.
                IList<string> aperturFiles = new List<string>();
                foreach (KeyValuePair<string, bool> data in map)
                {
                    if (data.Value)
                    {
                        FileDescriptor descr = new FileDescriptor(data.Key, myForm.GetFileFormat(data.Key));
                        if (isApertureList(descr))
                        {
                            // An aperture list is loaded with the form's default parameters. On
                            // success its lists are collected into myApertureLists, where
                            // findApertureList looks for them below.
                            bool ok = LoadFile(descr);
                            if (ok)
                            {
                                // mark as loaded
                                loaded.Add(data.Key);
                                aperturFiles.Add(data.Key);

                                myForm.StatusIcon = FormImport.InfoIcon;
                            }
                            else
                            {
                                myForm.StatusIcon = FormImport.ErrorIcon;
                            }
                            progress.SetValue(++cnt);
                        }
                    }                
                }
                // Stays null when no aperture list loaded. getImportedApertureLists then finds
                // nothing in it, and findApertureList falls back to all loaded files.
                string[] aperturFileList = null;
                if (aperturFiles.Count > 0)
                {
                    aperturFileList = new string[aperturFiles.Count];
                    aperturFiles.CopyTo(aperturFileList, 0);
                }

            // second all Gerber-Files, with right Aperture-List
            {
                foreach (KeyValuePair<string, bool> data in map)
                {
                    if (data.Value)
                    {
                        FormatDescriptor f = myForm.GetFileFormat(data.Key);
                        FileDescriptor descr = new FileDescriptor(data.Key, f);
                        // Each Gerber is bound to the list findApertureList returns: the only
                        // fitting list, or the single list with the name its assignment asks for.
                        // It is then imported with that list's parameters merged in.
                        if (descr.IsGerber)
                        {
                            // select aperture list
                            ApertureListDescriptorObject appList = findApertureList(descr, aperturFileList);

                            // do import
                            bool ok = LoadFile(descr, appList);
                            if (ok)
                            {
                                // mark as loaded
                                loaded.Add(data.Key);
                                myForm.StatusIcon = FormImport.InfoIcon;
                            }
                            else
                            {
                                myForm.StatusIcon = FormImport.ErrorIcon;
                            }
                            progress.SetValue(++cnt);
                        }
                    }                
                }
            }

            // then the others
            string[] adaption = null;
            // When Excellon adjusting is on, adaption receives the board-size entries from the
            // Gerbers loaded so far; otherwise it stays null.
            adjustExcelParameters(ref adaption);

            // collect Excel-Files for correction
            IList<FileDescriptor> toImport = new List<FileDescriptor>();

            {
                foreach (KeyValuePair<string, bool> data in map)
                {
                    if (data.Value)
                    {
                        FormatDescriptor f = myForm.GetFileFormat(data.Key);
                        FileDescriptor descr = new FileDescriptor(data.Key, f);
                        // Every file that is neither an aperture list nor a Gerber is loaded here,
                        // starting from its format's default parameters.
                        if (!isApertureList(descr) && !descr.IsGerber)
                        {
                            string[] entries = myForm.GetDefaultParameters(f);

                            // with specified matching aperture list
                            ApertureListDescriptorObject appList = findApertureList(descr, aperturFileList);
                            // When a matching, loaded aperture list exists, its stored parameters
                            // override the defaults for every key they share.
                            if (appList != null && myApertureLists.ContainsKey(appList))
                            {
                                FileDescriptor aplDescr = new FileDescriptor(appList.FileName, myForm.GetFileFormat(appList.FileName));
                                if (isApertureList(aplDescr))
                                {
                                    string aplpath = aplDescr.ToString();
                                    if (myData.ContainsKey(aplpath))
                                    {
                                        entries = mergeParameters(myData[aplpath].Parameters, entries);
                                    }
                                }
                            }
                            // Excellon files get the board size from the Gerbers, which overrides
                            // the same keys from the aperture list or the defaults. For example,
                            // format.SizeX from adaption replaces any format.SizeX already
                            // present.
                            if (descr.IsExcellon)
                            {
                                // part of settings
                                entries = mergeParameters(adaption, entries);
                            }

                            bool ok = LoadFile(descr, entries, appList);
                            if (ok)
                            {
                                // mark as loaded
                                loaded.Add(data.Key);
                                myForm.StatusIcon = FormImport.InfoIcon;

                                // add to import list
                                if (!checkAdjustingResult(descr))
                                {
                                    // A file that loaded but whose importer reported a non-zero
                                    // adjusting.ErrorCode is kept for a second pass.
                                    toImport.Add(descr);
                                }
                            }
                            else
                            {
                                myForm.StatusIcon = FormImport.ErrorIcon;
                            }
                            progress.SetValue(++cnt);
                        }
                    }                
                }

                // users parameters
                if (toImport.Count > 0)
                {
                    // take the best adjusting parameters
                    adaption = null;
                    // In the second pass, the parameters of the Excellon file with error code 0
                    // and the most adjusted objects are laid over each failing file's own stored
                    // parameters. The file is then loaded again with the list currently selected
                    // for it in the form.
                    getBestExcelParameters(ref adaption);
                    if (adaption != null)
                    {
                        foreach (FileDescriptor descr in toImport)
                        {
                            string key = descr.ToString();
                            if (myData.ContainsKey(key))
                            {
                                string[] settings = myData[key].Parameters;

                                // merge with external settings
                                settings = mergeParameters(adaption, settings);

                                // do import
                                LoadFile(descr, settings, myForm.GetSelectedApertureList(descr.FileName));
                            }
                        }
                    }
                }
            }

                progress.SetValue(++cnt);

                // dispaly files in right order
                {
                    if (loaded.Count > 0)
                    {
                        // Processes pending window messages before the form's displayed order is
                        // read.
                        Application.DoEvents();
                    
                        // check the order
                        SortedDictionary<int, string> map2 = new SortedDictionary<int, string>();
                        // Loaded names are sorted by their position in the form's displayed list,
                        // with map2 keyed on that index, and names not displayed are skipped.
                        // Example: displayed [a, b, c] and loaded [c, a] are handled as a, then c.
                        List<string> files = new List<string>(myForm.DisplayedFiles);
                        foreach (string file in loaded)
                        {
                            int i = files.IndexOf(file);
                            if (i >= 0)
                            {
                                map2[i] = file;
                            }
                        }
                        
                        foreach (string file in map2.Values)
                        {
                            // display imported files
                            FormatDescriptor format = myForm.GetFileFormat(file);
                            FileDescriptor descr = new FileDescriptor(file, format);
                            
                            collectFileLayers(descr);
                        }
                        
                        // All colors, including the default-colored names just added, are sent to
                        // the preview in one call after the loop.
                        myPreview.SetLayerColors(myLayerColors.Values.ToList());
                    }

                    // Reset without arguments ends the progress display before the list is
                    // returned.
                    progress.Reset();
                    
                    return loaded;
                }
            }
        }

        /// <summary>
        /// Reads the adjusting.ErrorCode entry that the Excellon import stored in the file's
        /// parameters. Returns false only for an Excellon file whose code is not zero. Non-Excellon
        /// files, files missing from myData and files without the entry all count as fine. For
        /// example, "adjusting.ErrorCode:0" gives true and "adjusting.ErrorCode:4" gives false.
        /// </summary>
        private bool checkAdjustingResult(FileDescriptor theFileDescriptor)
        {
            bool ok = true;
            
            if (theFileDescriptor.IsExcellon)
            {
                string key = theFileDescriptor.ToString();
                if (myData.ContainsKey(key))
                {
                    string[] resultData = myData[key].Parameters;
                    foreach (string result in resultData)
                    {
                        if (result.StartsWith("adjusting.ErrorCode:"))
                        {
                            // The value is the text after the first colon, read with int.Parse,
                            // which throws when that text is not an integer.
                            int data = int.Parse(result.Substring(result.IndexOf(":") + 1));
                            ok = (data == 0)? true: false;
                            break;
                        }
                    }
                }
            }

            return ok;
        }

        /// <summary>
        /// For a Gerber file, any entry starting with "error.arcs:" in the stored parameters means
        /// the importer corrected arcs. An info message naming the file is added and false is
        /// returned. Other formats return true.
        /// </summary>
        private bool checkImportResult(FileDescriptor theFileDescriptor)
        {
            bool ok = true;
            
            if (theFileDescriptor.IsGerber)
            {
                string key = theFileDescriptor.ToString();
                if (myData.ContainsKey(key))
                {
                    string[] resultData = myData[key].Parameters;
                    foreach (string result in resultData)
                    {
                        if (result.StartsWith("error.arcs:"))
                        {
                            ok = false;

                            UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_INFO,
                                string.Format(TranslationController.tr("MSG_WRONG_ARC_CORRECTED", this), theFileDescriptor.FileName));
                            break;
                        }
                    }
                }
            }

            return ok;
        }

        /// <summary>
        /// Loads with the format's default parameters and no aperture list. Used for new files,
        /// format changes and layer changes of an aperture list.
        /// </summary>
        private bool LoadFile(FileDescriptor theFileDescriptor)
        {
            if (theFileDescriptor == null || !theFileDescriptor.IsValid)
            {
                return false;
            }

            // default settings (from settings)
            string[] entries = myForm.GetDefaultParameters(theFileDescriptor.Format);

            return LoadFile(theFileDescriptor, entries, null);                
        }

        /// <summary>
        /// Reloads a file bound to an aperture list. The file's previously stored parameters, or
        /// the format defaults on a first load, are overlaid with the parameters stored for the
        /// chosen list's file, so the list's settings win on shared keys. Excellon files then also
        /// get board-size entries from the Gerbers. The list is used only when its key is in
        /// myApertureLists.
        /// </summary>
        private bool LoadFile(FileDescriptor theFileDescriptor, ApertureListDescriptorObject theApertureList)
        {
            if (theFileDescriptor == null || !theFileDescriptor.IsValid)
            {
                return false;
            }

            // path to find input params
            string key = theFileDescriptor.ToString();

            // entries
            string[] entries = null;

            // take the parameters of this file if loaded before
            {
                if (myData.ContainsKey(key))
                {
                    entries = myData[key].Parameters;
                }
                else
                {
                    entries = myForm.GetDefaultParameters(theFileDescriptor.Format);
                }
            }
    
            if (theApertureList != null && myApertureLists.ContainsKey(theApertureList))
            {
                // get Aperture Entries
                string filename = theApertureList.FileName;
                FileDescriptor desc = new FileDescriptor(filename, myForm.GetFileFormat(filename));
                
                if (isApertureList(desc))
                {
                    string akey = desc.ToString();
                    if (myData.ContainsKey(akey))
                    {
                        entries = mergeParameters(myData[akey].Parameters, entries);
                        
                        // add Excel Excellon parameters if nessesary
                        if (theFileDescriptor.IsExcellon)
                        {
                            adjustExcelParameters(ref entries);
                        }
                    }
                }
            }
                
            // do real import
            return LoadFile(theFileDescriptor, entries, theApertureList);                
        }

        /// <summary>
        /// Core import of one file with an explicit parameter list. It makes sure the form lists
        /// the file, then imports through ImportModel: LoadApertureList for aperture lists, and
        /// Load for any other format that names a library. The results are wrapped in an
        /// ImportModelDescriptor and stored in myData, and the aperture lists, the size info, the
        /// form's order and the layer and list choices are refreshed. A file with an empty Format
        /// that is not an aperture list is not imported and is shown as not loaded. Returns whether
        /// the import succeeded.
        /// </summary>
        public bool LoadFile(FileDescriptor theFileDescriptor, string[] theParamList, ApertureListDescriptorObject theApertureList)
        {
            if (theFileDescriptor == null || !theFileDescriptor.IsValid)
            {
                return false;
            }
            
            // get file data
            string fileName = theFileDescriptor.FileName;
            FormatDescriptor fileFormat = theFileDescriptor.Format;

            // add to form at first (needs as rule the file format)
            if (myForm.GetFileFormat(fileName) == null)
            {
                // Files loaded without preLoadFile are added here under the given format. If the
                // form refuses the file, the load stops.
                if (! myForm.AddFile(fileName, fileFormat, (int)FileOrder.NotLoadedFile))
                {
                    return false;
                }
            }

            // get message controller
            IMessageController msg = UILogicController.MessageController;

            // import settings
            bool ok = false;
            // Out values of the importer. calcInfo receives layer names, or template names for an
            // aperture list, and apertures receives the lists found in the file.
            IntPtr data = IntPtr.Zero;
            IList<string> calcInfo = null;
            IList<ApertureListDescriptorObject> apertures = null;

            bool layerSelectable = true;
            bool apertureSelectable = true;

            // dataInfo and fileType are only filled by LoadApertureList. For other formats, Info
            // is built from the model size further down.
            string dataInfo = "";
            int fileType = 0;

            // import settings
            IList<string> settings = new List<string>();
            // settings starts as a copy of the caller's parameters and is passed by ref to Load,
            // so afterwards it holds whatever the importer leaves there. Those entries later take
            // precedence over the caller's list.
            if (theParamList != null && theParamList.Length > 0)
            {
                ((List<string>)settings).AddRange(theParamList);
            }

            // fileKey identifies the stored entry. clearFileApertures removes this file's cached
            // lists before the new import and returns the apertures of the last one it met. After
            // a successful load, mergeApertures copies those onto the new lists by name.
            string fileKey       = theFileDescriptor.ToString();
            IList<ApertureDescriptorObject> fileApertures = clearFileApertures(fileName);
            // The assignment that applies to this file and format: the first cached match with no
            // format or the same format name.
            ImportAssignmentDescriptor match = findImportAssignment(fileName, fileFormat.Name);

            // backup the last selected layer
            string selectedLayer = string.Empty;
            bool useFileLayers;
            // On a reload, the layer chosen in the form is kept unless it is the file's own layers
            // or the default file-name entry. An empty selectedLayer means there is no explicit
            // choice.
            if (myData.ContainsKey(fileKey))
            {
                // myForm.GetSelectedLayer contains always something!!! getting the file name as layer as default
                useFileLayers = false;
                selectedLayer = myForm.GetSelectedLayer(fileName, out useFileLayers);
                if (useFileLayers || Path.GetFileName(fileName).Equals(selectedLayer))
                {
                    selectedLayer = string.Empty;
                }
            }
            
            if (!string.IsNullOrEmpty(fileFormat.Format) && !isApertureList(theFileDescriptor)) 
            {
                // normal import
                try
                {
                    ok = myImportAlgo.Load(fileName, 
                                           fileFormat.Name, 
                                           fileFormat.Format, 
                                           ref settings, 
                                           out data, 
                                           out apertures,
                                           out calcInfo,
                                           out layerSelectable,
                                           out apertureSelectable);
                }
                catch (Exception ex)
                {
                    msg.AddMessage(MSG_TYPE.MSG_CRITICAL, TranslationController.tr("MSG_EXCEPTION_DURING_IMPORT", this), ex);
                    ok = false;
                }
            }
            else if (isApertureList(theFileDescriptor))
            {
                // loading of and aperture list
                if (myData.ContainsKey(fileKey))
                {
                    // Template names are the ones stored from an earlier load of this aperture
                    // list; otherwise GetTemplates reads them from the file.
                    calcInfo = myData[fileKey].Layers;
                }
                else
                {
                    calcInfo = myImportAlgo.GetTemplates(fileName);
                }

                // not change an selected layer name with the layers from file
                if (string.IsNullOrEmpty(selectedLayer))
                {
                    // When the form holds no template choice, the assignment's LayerOrTemplate is
                    // used, else the first template. For example, templates [A, B] with no
                    // assignment load the list with A.
                    if (match != null && !string.IsNullOrEmpty(match.LayerOrTemplate))
                    {
                        selectedLayer = match.LayerOrTemplate;
                    }
                    else
                    {
                        if (calcInfo != null && calcInfo.Count > 0)
                        {
                            selectedLayer = calcInfo[0];
                        }
                    }
                }

                // settings is an out parameter here, so the caller's parameters do not reach the
                // importer for aperture lists. They are merged back into descr.Parameters below.
                ok = myImportAlgo.LoadApertureList(fileName,
                                                   selectedLayer,
                                                   out settings,
                                                   out data,
                                                   out apertures,
                                                   out layerSelectable,
                                                   out apertureSelectable,
                                                   out dataInfo,
                                                   out fileType);
            }
            
            // build ImportModelDescriptor from results
            ImportModelDescriptor descr = new ImportModelDescriptor();
            descr.DataModel      = data;
            descr.Info           = dataInfo;
            descr.PreviewLoaded  = false;
            // Layer and aperture-list selectability only count when the import succeeded.
            descr.LayerSelectable = layerSelectable && ok;
            if (calcInfo != null && calcInfo.Count > 0)
            {
                descr.Layers     = new string[calcInfo.Count];
                calcInfo.CopyTo(descr.Layers, 0);
            }
            
            // A file whose layer cannot be chosen shows its own layers, so the kept selection is
            // dropped before the layer list is built.
            if (!descr.LayerSelectable)
            {
                // not use file layers
                selectedLayer = string.Empty;
            }
            
            descr.ApertureListSelectable = apertureSelectable && ok;
            if (apertures != null && apertures.Count > 0)
            {
                descr.ApertureLists = new ApertureListDescriptorObject[apertures.Count];
                apertures.CopyTo(descr.ApertureLists, 0);
            }

            // Parameters reported by the importer win. The caller's entries only fill in keys the
            // importer did not return.
            descr.Parameters     = mergeParameters(settings, theParamList);
            descr.Matched        = match;

            // IsDefined, which IsAllDefined reads, needs a successful import. When the layer is
            // selectable it also needs an assigned layer, and when the list is selectable an
            // assigned aperture list. A choice made only in the form does not count here.
            descr.IsDefined = ok;
            if (descr.LayerSelectable)
            {
                if (descr.Matched == null || string.IsNullOrEmpty(descr.Matched.LayerOrTemplate))
                {
                    descr.IsDefined = false;
                }
            }
            if (descr.ApertureListSelectable)
            {
                if (descr.Matched == null || string.IsNullOrEmpty(descr.Matched.ApertureList))
                {
                    descr.IsDefined = false;
                }
            }
            
            // add to data and delete maybe old data
            if (myData.ContainsKey(fileKey))
            {
                // A reload frees the previous native model before the new descriptor replaces it,
                // even when the new import failed. A failed first load is not stored.
                myImportAlgo.DeleteModel(myData[fileKey].DataModel);
                myData[fileKey] = descr;
            }
            else
            {
                if (ok)
                {
                    myData.Add(fileKey, descr);
                }
            }

            // Ausgabe einer Meldung über den Importstatus im Meldungsfenster
            if (ok)
            {
                checkImportResult(theFileDescriptor);

                msg.AddMessage(MSG_TYPE.MSG_INFO, string.Format(TranslationController.tr("MSG_DATA_WAS_LOADED", this), fileName));

                // investigeate all apertures datas
                collectFileApertures(theFileDescriptor);

                // merge old and new aperture list if the apertures are selected -> update the template selection
                // aperture list entries _not_ in the current selected aperture list!!!!
                if (descr.ApertureListSelectable && fileApertures != null && fileApertures.Count > 0)
                {
                    mergeApertures(fileName, fileApertures);
                }

                // main info
                if (string.IsNullOrEmpty(descr.Info))
                {
                    // When the importer gave no info, the info text is the model size in user
                    // length units with two decimals, such as "25.40 x 12.70" followed by the unit
                    // notation.
                    double w, h;
                    ApertureListDescriptorObject appList = theApertureList;
                    
                    // The size includes the apertures resolved for the given list, or for the
                    // form's selection when no list is given.
                    myImportAlgo.GetModelSize(data, getFileApertures(theFileDescriptor, appList), out w, out h);
                    descr.Info = string.Format("{0} x {1} {2}",
                                                DoubleTypeConverter.DoubleToString(UnitSystem.ConvertToUserValue(w, GALDELIO.Core.Utility.MeasureType.Length), 2),
                                                DoubleTypeConverter.DoubleToString(UnitSystem.ConvertToUserValue(h, GALDELIO.Core.Utility.MeasureType.Length), 2),
                                                UnitSystem.GetUnitNotation(UnitSystem.UserUnits.LengthUnit));
                }

                // update form (order, title, calcinfo, file type)
                myForm.DisplayFile(fileName, true, getFileOrder(fileFormat, descr.Info), descr.Info, fileType);

                // display the layers
                InfoFileLayerList(theFileDescriptor, selectedLayer);

                // display the aperture list, if selectable at least
                InfoFileApertureLists(theFileDescriptor, theApertureList);
            }
            else 
            {
                // For a format without a library, no importer error is shown; the file is only
                // marked as not loaded.
                if (!string.IsNullOrEmpty(fileFormat.Format))
                {
                    msg.AddMessage(MSG_TYPE.MSG_ERROR, myImportAlgo.ErrorMessage);
                }
                
                myForm.DisplayFile(fileName, false, (int)FileOrder.NotLoadedFile, "", 0);
            }

            return ok;
        }

        // update for loaded files with addional parameters
        public bool UpdateLoaded(IList<string> theFileNames)
        {
            // Reloads the files that depend on changed import options of theFileNames. If an
            // aperture list changed, the other loaded files of its configuration are rebound or
            // reloaded. If Gerber data changed and Excellon adjusting is on, Excellon files are
            // reloaded with the new Gerber board size. Finally, Excellon files whose adjusting
            // failed are reloaded with the best successful parameters. Returns true only when one
            // of the two Excellon passes reloaded a file.
            if (myForm == null)
            {
                return false;
            }

            string[] loadedFiles = myForm.LoadedFiles;
            if (loadedFiles == null || loadedFiles.Length == 0)
            {
                // nothing to update
                return false;
            }

            bool updated = false;
            Application.UseWaitCursor = true;
            Application.DoEvents();

            // check dependencies
            IList<FileDescriptor> appLists = new List<FileDescriptor>();
            bool updateGerber = false;     // Flag, if an Gerber file is changed (for global Excellon adjusting)
            bool comeGerbers  = false;     // Flag, if dependent Gerber-Files were reloaded
            bool comeExcs     = false;     // Flag, if there are Excellon-Files
            {
                // for all files with new import options -> look for apertureslist
                {
                    FormatDescriptor format;
                    FileDescriptor fdesc;
                    foreach (string theFileName in theFileNames)
                    {
                        format = myForm.GetFileFormat(theFileName);
                        fdesc = new FileDescriptor(theFileName, format);
                        // Each file is sorted as an aperture list, a Gerber or an Excellon file,
                        // and each kind triggers a different pass below.
                        if (isApertureList(fdesc))
                        {
                            appLists.Add(fdesc);
                        }
                        else if (fdesc.IsGerber)
                        {
                            updateGerber =  true;
                        }
                        else if (fdesc.IsExcellon)
                        {
                            comeExcs     =  true;
                        }
                    }
                }

                // without aperture list -> get selected aperture list
                if (appLists.Count > 0)
                {
                    // other files
                    List<string> otherFiles = new List<string>();
                    // Only loaded files that are not in theFileNames are rechecked against the
                    // changed aperture lists.
                    foreach (string theFileName in loadedFiles)
                    {
                        if (!theFileNames.Contains(theFileName))
                        {
                            otherFiles.Add(theFileName);
                        }
                    }

                    if (otherFiles.Count > 0)
                    {
                        // look for a possible specific configuration
                        string specialConfiguration = null;
                        // When all changed aperture lists share one configuration, only files of
                        // that configuration are updated. Differing configurations reset it to
                        // null, which updateApertureLists treats as any format.
                        foreach (FileDescriptor descr in appLists)
                        {
                            string appConfig = getConfiguration(descr);
                            if (string.IsNullOrEmpty(specialConfiguration))
                            {
                                specialConfiguration = appConfig;
                            }
                            else if (!specialConfiguration.Equals(appConfig))
                            {
                                // more than 1 configuration
                                specialConfiguration = null;
                                break;
                            }
                        }
                        
                        // update all dependent aperture lists
                        IList<FileDescriptor> upAppLists = updateApertureLists(specialConfiguration, otherFiles.ToArray(), false);
                        // autoUpdate is false here, so updateApertureLists does not call back into
                        // UpdateLoaded. A Gerber among the reloaded files turns on the Excellon
                        // size pass and makes it include every loaded Excellon file.
                        if (upAppLists != null && upAppLists.Count > 0)
                        {
                            foreach (FileDescriptor descr in upAppLists)
                            {
                                if (descr.IsGerber)
                                {
                                    updateGerber = true;
                                    comeGerbers  = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                //  Excellon "global" adjusting, if there are Gerber-Files
                if (updateGerber && myIsAdjustExcellon)
                {
                    // we need the model size
                    Point2D size = getGerberBndBox(loadedFiles);
                    // getGerberBndBox returns 0 x 0 when no Gerber size is known, and then no
                    // Excellon file is resized.
                    if (size.X > 0 && size.Y > 0)
                    {
                        IList<string> toImport = new List<string>();
                        
                        // reimport Excel-Files with same rectangle size
                        foreach (string theFileName in loadedFiles)
                        {
                            // get file data
                            FormatDescriptor format = myForm.GetFileFormat(theFileName);
                            FileDescriptor descr = new FileDescriptor(theFileName, format);
                            
                            if (descr.IsExcellon)
                            {
                                // Excellon files that are themselves in theFileNames are only
                                // included when comeGerbers is set.
                                if (comeGerbers || !theFileNames.Contains(theFileName))
                                {
                                    toImport.Add(theFileName);
                                }
                            }
                        }
                        
                        if (toImport.Count > 0)
                        {
                            // The size entries are the main list of the merge, so they replace any
                            // SizeX, SizeY or IgnoreFormatCommands stored for the file. Example: a
                            // Gerber box of 160 by 100 gives "format.SizeX:160" and
                            // "format.SizeY:100", written with the invariant culture so any
                            // decimal separator is a point.
                            string[] entries = new string[3];
                            entries[0] = "format.SizeX:" + string.Format(NumberFormatInfo.InvariantInfo, "{0}", size.X);   // internal unit is mm!
                            entries[1] = "format.SizeY:" + string.Format(NumberFormatInfo.InvariantInfo, "{0}", size.Y);   // internal unit is mm!
                            entries[2] = "format.IgnoreFormatCommands:2";

                            myForm.Progressable.Reset(TranslationController.tr("MSG_RELOAD_FILES", myForm), toImport.Count);
                            int cnt = 0;
                            foreach (string theFileName in toImport)
                            {
                                // get file data
                                FormatDescriptor format = myForm.GetFileFormat(theFileName);
                                if (format != null)
                                {
                                    FileDescriptor descr = new FileDescriptor(theFileName, format);

                                    // default settings (from settings)
                                    string[] setting = null;

                                    // path to find input params
                                    string key = descr.ToString();
                                    if (myData.ContainsKey(key))
                                    {
                                        setting = myData[key].Parameters;
                                    }
                                    else
                                    {
                                        // look for the default parameters
                                        setting = myForm.GetDefaultParameters(format);
                                    }

                                    // merge settings with adjusting parameters
                                    setting = mergeParameters(entries, setting);

                                    // do import with same layer and aperture list
                                    LoadFile(descr, setting, myForm.GetSelectedApertureList(theFileName));
                                    updated = true;
                                    // A reloaded Excellon file turns on the error pass below, even
                                    // when no Excellon file was in theFileNames.
                                    comeExcs = true;

                                    myForm.Progressable.SetValue(++cnt);
                                }
                            }

                            // reset
                            myForm.Progressable.Reset();
                        }
                    }
                }

                // Excellon Adjusting if one or more errors are occured or Gerbers have changed
                if (comeExcs && myIsAdjustExcellon)
                {
                    // Every loaded Excellon file whose stored adjusting.ErrorCode is non-zero is
                    // reloaded with the best parameters found among the successful ones. When
                    // there is no successful file, adaption stays null and nothing is reloaded.
                    List<string> toImport = new List<string>();
                    
                    // files where error occured
                    foreach (string theFileName in loadedFiles)
                    {
                        // get file data
                        FormatDescriptor format = myForm.GetFileFormat(theFileName);
                        FileDescriptor descr = new FileDescriptor(theFileName, format);
                        
                        if (descr.IsExcellon)
                        {
                            if (!checkAdjustingResult(descr))
                            {
                                toImport.Add(theFileName);
                            }
                        }
                    }

                    if (toImport.Count > 0)
                    {
                        // take the best adjusting parameters
                        string[] adaption = null;
                        getBestExcelParameters(ref adaption);
                        if (adaption != null)
                        {
                            myForm.Progressable.Reset(TranslationController.tr("MSG_RELOAD_FILES", myForm), toImport.Count);
                            int cnt = 0;

                            foreach (string theFileName in toImport)
                            {
                                // get file data
                                FormatDescriptor format = myForm.GetFileFormat(theFileName);
                                if (format != null)
                                {
                                    FileDescriptor descr = new FileDescriptor(theFileName, format);

                                    // default settings (from settings)
                                    string[] setting = null;

                                    // path to find input params
                                    string key = descr.ToString();
                                    if (myData.ContainsKey(key))
                                    {
                                        setting = myData[key].Parameters;
                                    }
                                    else
                                    {
                                        // look for the default parameters
                                        setting = myForm.GetDefaultParameters(format);
                                    }

                                    // merge settings with adjusting parameters
                                    setting = mergeParameters(adaption, setting);

                                    // do import with same layer and aperture list
                                    LoadFile(descr, setting, myForm.GetSelectedApertureList(theFileName));

                                    updated = true;

                                    myForm.Progressable.SetValue(++cnt);
                                }
                            }

                            // reset
                            myForm.Progressable.Reset();
                        }
                    }
                }
            }
            Application.UseWaitCursor = false;

            return updated;
        }

        /// <summary>
        /// Runs UpdateLoaded for the form's current file alone.
        /// </summary>
        private bool updateDependentFiles()
        {
            return UpdateLoaded(new List<string>(new string[] { myForm.CurrentFile }));
        }

        // update all aperture lists dependent on changes
        private IList<FileDescriptor> updateApertureLists(string theConfiguration, string[] theFileNames, bool theAutoUpdate)
        {
            // Rechecks the aperture-list binding of each listed file that can choose a list and
            // whose format fits theConfiguration. Null or empty fits any format; otherwise the
            // format name must occur in it. A file keeps a selection that is still among the
            // candidates and only has its choices refreshed. A selection that is no longer a
            // candidate forces a reload, using the single remaining candidate if there is exactly
            // one. With no selection, the file is reloaded only when exactly one candidate exists.
            // Returns the files that reloaded successfully; with theAutoUpdate it also runs
            // UpdateLoaded for them.
            IList<FileDescriptor> changed = new List<FileDescriptor>();
            if (theFileNames == null)
            {
                return changed;
            }

            FormatDescriptor format;
            FileDescriptor fdesc;
            string fkey;
            ApertureListDescriptorObject list;
            IList<ApertureListDescriptorObject> slist;
            bool dolist;
            
            foreach (string theFileName in theFileNames)
            {
                format = myForm.GetFileFormat(theFileName);
                if (format != null)
                {
                    // empty configuration -> all are possible
                    if (string.IsNullOrEmpty(theConfiguration) || theConfiguration.Contains(format.Name))
                    {
                        fdesc = new FileDescriptor(theFileName, format);
                        fkey  = fdesc.ToString();
                        {
                            if (myData.ContainsKey(fkey) && myData[fkey].ApertureListSelectable)
                            {
                                list  = myForm.GetSelectedApertureList(theFileName);
                                // Candidates are the lists from loaded, selected aperture-list
                                // files whose configuration fits this format.
                                slist = getImportedApertureLists(format, true);

                                dolist = false;
                                // A selection with an empty prefix is treated as no selection.
                                if (list == null || string.IsNullOrEmpty(list.Prefix))
                                {
                                    list = null;
                                }
                                else if (!slist.Contains(list))
                                {
                                    list = null;
                                    dolist = true;
                                }
                                
                                if (list == null && slist != null && slist.Count == 1)
                                {
                                    list = slist[0];
                                    dolist = true;
                                }
                                
                                if (dolist)
                                {
                                    // try reload if ok
                                    if (LoadFile(fdesc, list))
                                    {
                                        changed.Add(fdesc);
                                    }
                                }
                                else
                                {
                                    // A still-valid selection only refreshes the form's list of
                                    // choices.
                                    InfoFileApertureLists(fdesc, list);
                                }
                            }
                        }
                    }
                }
            }

            // all aperture lists updated -> preview from the currentfile
            if (theAutoUpdate && changed.Count > 0)
            {
                IList<string>changedFiles = new List<string>(changed.Count);
                foreach(FileDescriptor theFileName in changed)
                {
                    changedFiles.Add(theFileName.FileName);
                }
                UpdateLoaded(changedFiles);
            }
            
            return changed;
        }

        /// <summary>
        /// Builds the layer choices shown for a loaded file and hands them to the form with the
        /// current layer and the enable flags. An assignment with LayerOrTemplate fixes a single
        /// entry and disables choosing. A selectable file, or one without its own layers, gets its
        /// joined file layers if any, its file name, and then the document's layers. Otherwise the
        /// joined file layers are the only entry. Aperture lists show template names and are always
        /// disabled. Returns false when the file is not loaded.
        /// </summary>
        public bool InfoFileLayerList(FileDescriptor theFileDescriptor, string theCurrentLayer)
        {
            if (theFileDescriptor == null || !theFileDescriptor.IsValid)
            {
                return false;
            }

            string path = theFileDescriptor.ToString();
            if (!myData.ContainsKey(path))
            {
                return false;
            }

            string fileName = theFileDescriptor.FileName;
            FormatDescriptor fileFormat = theFileDescriptor.Format;
            
            // infos to import model
            ImportModelDescriptor descr = myData[path];

            
            // files layers or the document layers
            string[] calcInfo        = null;

            bool haveFileLayers      = false;
            bool layerSelectable     = descr.LayerSelectable;
            bool isUserSelectable    = false;
            bool isEnabled           = true;
            
            if (isApertureList(theFileDescriptor))
            {
                isEnabled = false;
                calcInfo = null;
                
                // not direct displayed, take the matched defintion
                if (descr.Matched != null && !string.IsNullOrEmpty(descr.Matched.LayerOrTemplate)) 
                {
                    isUserSelectable = true;
                    calcInfo = new string[1] { descr.Matched.LayerOrTemplate };
                }
                else 
                {
                    // Without an assignment, an aperture list shows all its template names, which
                    // LoadFile stored in Layers.
                    calcInfo = new string[descr.Layers.Length];
                    descr.Layers.CopyTo(calcInfo, 0);
                }
            }
            else 
            {
                string info = string.Empty;
                if (descr.Layers != null && descr.Layers.Length > 0)
                {
                    info = string.Join("+", descr.Layers);  // layernames aggregated with "+"
                    haveFileLayers = true;
                }

                if (descr.Matched != null && !string.IsNullOrEmpty(descr.Matched.LayerOrTemplate)) 
                {
                    isUserSelectable = true;
                    calcInfo = new string[1] { descr.Matched.LayerOrTemplate };
                }
                else if (layerSelectable || !haveFileLayers)
                {
                    // we MUST! have at least the filename or more
                    int minLen = (haveFileLayers) ? 2 : 1;
                    
                    // get all layers in this document
                    IList<string> layers = GetDocumentSortedLayers();

                    // may we found something
                    int len = minLen;
                    if (layers != null)
                    {
                        len += layers.Count;
                    }
                    // Example: file layers Top and Bottom with document layers L1 and L2 give
                    // ["Top+Bottom", "board.gbr", "L1", "L2"]; without file layers minLen is 1 and
                    // the list is ["board.gbr", "L1", "L2"]. GetDocumentSortedLayers always
                    // returns a list, so the copy below has a source.
                    calcInfo = new string[len];

                    // [0] -> file layers aggregated with "+"
                    if (haveFileLayers)
                    {
                        calcInfo[0] = info;
                    }

                    // take the filename
                    calcInfo[minLen - 1] = Path.GetFileName(fileName);

                    // add the document layers
                    layers.CopyTo(calcInfo, minLen);
                }
                else 
                {
                    // the info will contain the same (only one) entry as the data set
                    isUserSelectable = false;    // it's from File
                    calcInfo = new string[1] { info };
                }
            }

            // update the form
            myForm.DisplayFileLayers(fileName,
                                     calcInfo, 
                                     theCurrentLayer,
                                     haveFileLayers && !isUserSelectable,
                                     layerSelectable && !isUserSelectable,
                                     isEnabled);

            // done
            return true;
        }

        // collect all layers from all files in the sequence of is occurrences
        // layers of apertures are not taken
        private bool collectFileLayers(FileDescriptor theFileDescriptor)
        {
            // Adds to myLayerColors, with the default color, the layer names a file can land on
            // that are not known yet. These are the file name, when the layer is selectable or the
            // file has no layers of its own, plus each of its own layers. Aperture lists and files
            // not in myData add nothing. Returns whether any name was added.
            if (theFileDescriptor == null || !theFileDescriptor.IsValid)
            {
                return false;
            }

            // we need additional substructure informations
            if (isApertureList(theFileDescriptor))
            {
                return false;
            }

            string path = theFileDescriptor.ToString();
            bool added = false;
            
            // infos to import model
            if (!myData.ContainsKey(path))
            {
                return false;
            }
            ImportModelDescriptor descr = myData[path];
            
            // we have layers from import file
            bool haveFileLayers = false;
            if (descr.Layers != null && descr.Layers.Length > 0)
            {
                haveFileLayers = true;
            }
            
            // we can't change to an other layer OR we have no file layer, set the file name as layer name in worst case
            if (descr.LayerSelectable || !haveFileLayers)
            {
                string calcInfo = Path.GetFileName(theFileDescriptor.FileName);
                if (!myLayerColors.ContainsKey(calcInfo))
                {
                    LayerColorDescriptor layerdesc = new LayerColorDescriptor(calcInfo);
                    layerdesc.DrawnColor = myDefaultLayerColor;
                    layerdesc.FlashColor = myDefaultLayerColor;
                    myLayerColors[calcInfo] = layerdesc;
                    added = true;
                }
            }

            if (haveFileLayers)
            {
                LayerColorDescriptor layerdesc;
                foreach(string calcInfo in descr.Layers)
                {
                    if (!myLayerColors.ContainsKey(calcInfo))
                    {
                        layerdesc = new LayerColorDescriptor(calcInfo);
                        layerdesc.DrawnColor = myDefaultLayerColor;
                        layerdesc.FlashColor = myDefaultLayerColor;
                        myLayerColors[calcInfo] = layerdesc;
                        added = true;
                    }
                }
            }

            return added;
        }

        /// <summary>
        /// Chooses the aperture lists offered for a file and sends them to the form with the
        /// current selection. With an assigned list, a file that cannot choose shows only its own
        /// lists, and a file that can choose shows only the candidates bearing the assigned name. A
        /// file that can choose with no assignment gets all imported and document lists. Otherwise
        /// its single own list, or an entry named after the file, is shown. The form enables the
        /// choice only when lists are selectable and no assignment fixes one.
        /// </summary>
        public bool InfoFileApertureLists(FileDescriptor theFileDescriptor, ApertureListDescriptorObject theCurrentApeList)
        {
            if (theFileDescriptor == null || !theFileDescriptor.IsValid)
            {
                return false;
            }

            string path = theFileDescriptor.ToString();
            if (!myData.ContainsKey(path))
            {
                return false;
            }

            string fileName = theFileDescriptor.FileName;
            
            // infos to import model
            ImportModelDescriptor descr = myData[path];
            
            ApertureListDescriptorObject[] lists = null;
            ApertureListDescriptorObject currentList = theCurrentApeList;
           
            // apertur lists permissions
            bool isUserSelectable    = false;
            bool isEnabled    = descr.ApertureListSelectable;

            if (descr.Matched != null && !string.IsNullOrEmpty(descr.Matched.ApertureList))
            {
                if (!descr.ApertureListSelectable)
                {
                    // single aperture list only in this case
                    isUserSelectable = true;
                    // The descriptor's ApertureLists are replaced by copies of the file's own
                    // lists with the prefix cleared.
                    lists = getApertureListsOf(theFileDescriptor).ToArray();
                    descr.ApertureLists = lists;
                }
                else
                {
                    isUserSelectable = false;
                    lists = findMatchedApertureList(theFileDescriptor, ref currentList);
                    // If the please-select entry ends up first, the file counts as not defined
                    // until a list is chosen.
                    if (lists != null && lists.Count() > 0 && lists[0].Name == myForm.SelectApertureList.Name)
                    {
                        descr.IsDefined = false;
                    }
                }
            }
            else if (isEnabled)
            {
                lists = getAppropriateApListsFor(theFileDescriptor, ref currentList);
            }
            else
            {
                lists = new ApertureListDescriptorObject[1];
                IList<ApertureListDescriptorObject> li = getApertureListsOf(theFileDescriptor);
                if (li.Count == 1)
                {
                    lists[0] = li[0];
                }
                else
                {
                    // With several or no own lists, a placeholder named after the file stands in.
                    lists[0] = new ApertureListDescriptorObject(BaseModel.InvalidID, Path.GetFileName(fileName), "", fileName);
                }
            }

            myForm.DisplayFileApertureLists(fileName,
                                            lists,
                                            currentList,
                                            isEnabled && !isUserSelectable);
            
            return true;
        }

        /// <summary>
        /// Builds the choice list for a file that can select. It holds one entry for the file
        /// itself, the lists imported from compatible loaded files, and then the document's lists.
        /// With more than one imported list and no real current choice, the please-select entry
        /// goes first and becomes the current list. Example: 2 imported and 3 document lists with
        /// nothing chosen give 7 entries: please-select, the file entry, the 2 imported and the 3
        /// document lists. With one imported list and 3 document lists, there are 5 entries,
        /// starting with the file entry.
        /// </summary>
        private ApertureListDescriptorObject[] getAppropriateApListsFor(FileDescriptor theFileDescriptor, ref ApertureListDescriptorObject theCurrentList)
        {
            IList<ApertureListDescriptorObject> doc_apps;
            doc_apps = getDocumentApertureLists();
            IList<ApertureListDescriptorObject> imp_apps;
            imp_apps = getImportedApertureLists(theFileDescriptor.Format, false);

            // all lists
            int cnt = 1;
            int virt = 0;
            
            if (imp_apps != null && imp_apps.Count > 0)
            {
                cnt += imp_apps.Count;
                if (imp_apps.Count > 1)
                {
                    // need virtual list for selection in preview
                    if (theCurrentList == null || theCurrentList.Name == myForm.SelectApertureList.Name)
                    {
                        cnt += 1;
                        virt = 1;
                    }
                }
            }
            
            int docStart = cnt;
            if (doc_apps != null && doc_apps.Count > 0)
            {
                cnt += doc_apps.Count;
            }

            ApertureListDescriptorObject[] lists = new ApertureListDescriptorObject[cnt];
            // lists[virt] is the file entry: index 1 when the please-select entry precedes it,
            // otherwise index 0.
            lists[virt] = new ApertureListDescriptorObject(BaseModel.InvalidID, Path.GetFileName(theFileDescriptor.FileName), "", theFileDescriptor.FileName);
            
            if(virt > 0)
            {
                theCurrentList = myForm.SelectApertureList;
                lists[0] = myForm.SelectApertureList;
            }

            if (imp_apps != null && imp_apps.Count > 0)
            {
                imp_apps.CopyTo(lists, virt + 1);
            }
            
            if (doc_apps != null && doc_apps.Count > 0)
            {
                doc_apps.CopyTo(lists, docStart);
            }
            
            return lists;
        }

        /// <summary>
        /// Copies of every cached list read from this file, with an empty prefix; the cached keys
        /// themselves are left unchanged.
        /// </summary>
        private IList<ApertureListDescriptorObject> getApertureListsOf(FileDescriptor theFileDescr)
        {
            IList<ApertureListDescriptorObject> lists = new List<ApertureListDescriptorObject>();
            ApertureListDescriptorObject ali;
            foreach (ApertureListDescriptorObject aplist in myApertureLists.Keys)
            {
                if (aplist.FileName == theFileDescr.FileName)
                {
                    ali = aplist.Copy();
                    ali.Prefix = string.Empty;
                    lists.Add(ali);
                }
            }
            return lists;
        }

        /// <summary>
        /// For a file assigned to a named list, the result starts with an entry carrying the
        /// assigned name and the file. It is followed by every candidate from
        /// getAppropriateApListsFor with that name. If the please-select entry is among the
        /// candidates, it is put at the front. The file must be in myData with a matched
        /// assignment.
        /// </summary>
        private ApertureListDescriptorObject[] findMatchedApertureList(FileDescriptor theFileDescriptor, ref ApertureListDescriptorObject theCurrentList)
        {
            // draw only in the proper apertur list, if only
            ImportModelDescriptor descr = myData[theFileDescriptor.ToString()];
            IList<ApertureListDescriptorObject> aps = new List<ApertureListDescriptorObject>();
            aps.Add(new ApertureListDescriptorObject(BaseModel.InvalidID, descr.Matched.ApertureList, "", theFileDescriptor.FileName));

            ApertureListDescriptorObject[] curAps =  getAppropriateApListsFor(theFileDescriptor, ref theCurrentList);
            foreach (ApertureListDescriptorObject appl in curAps)
            {
                if (appl.Name.Equals(descr.Matched.ApertureList))
                {
                    aps.Add(appl);
                }
                // take also out virtual list
                if (appl == myForm.SelectApertureList)
                {
                    aps.Insert(0, appl);
                }
            }
            return aps.ToArray();
        }

        /// <summary>
        /// True only when at least one file is loaded and every stored file is defined; a single
        /// undefined file makes the whole import incomplete.
        /// </summary>
        public bool IsAllDefined()
        {
            bool res = myData.Count > 0; // must have min. one file inside
            foreach (ImportModelDescriptor descr in myData.Values)
            {
                if (!descr.IsDefined)
                {
                    res = false;
                    break;
                }
            }
            return res;
        }

        /// <summary>
        /// Makes a file current in the form and shows it on the tab that suits its format, with
        /// every tab marked stale first.
        /// </summary>
        public void DisplayFile(string theFileName)
        {
            if (!string.IsNullOrEmpty(theFileName))
            {
                Application.UseWaitCursor = true;
                Application.DoEvents();

                myForm.CurrentFile = theFileName;

                displayFileContent(
                    new FileDescriptor(myForm.CurrentFile, myForm.CurrentFormat), true, getPreviewTabIndex(myForm.CurrentFormat));
                
                Application.UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Aperture lists open on the apertures tab, undefined files on the text tab and all others
        /// on the preview tab. A missing format gives -1, which keeps the selected tab.
        /// </summary>
        private int getPreviewTabIndex(FormatDescriptor theFormat)
        {
            if (theFormat == null)
            {
                return -1;
            }
            
            int retVal = (int)FormImport.ShowTabIndex.TAB_PREVIEW;
            if (myForm.ApertureListFormat.Name == theFormat.Name)
            {
                retVal = (int)FormImport.ShowTabIndex.TAB_APERTURES;
            }
            else if (myForm.UndefinedFormat.Name == theFormat.Name)
            {
                retVal = (int)FormImport.ShowTabIndex.TAB_TEXT;
            }
            
            return retVal;
        }

        private void displayFileContent(FileDescriptor theFileDescr, bool theUpdate)
        {
            displayFileContent(theFileDescr, theUpdate, -1);
        }

        /// <summary>
        /// Fills only the selected tab, and only when that tab is not up to date, so switching tabs
        /// does not rebuild content. The preview is built lazily with loadPreview the first time it
        /// is needed after a load or an invalidation, and a file without a preview object shows an
        /// empty preview (id -1). Parameters are filled once per update, whatever the tab.
        /// theUpdate marks every part stale, and a non-negative theTabIndex is also selected in the
        /// form at the end.
        /// </summary>
        private void displayFileContent(FileDescriptor theFileDescriptor, bool theUpdate, int theTabIndex)
        {
            if (theFileDescriptor == null || !theFileDescriptor.IsValid)
            {
                return;
            }
            
            string path = theFileDescriptor.ToString();
            ImportModelDescriptor descr = null;
            if (myData.ContainsKey(path))
            {
                descr = myData[path];
            }

            if (theUpdate)
            {
                // cleanup states
                myPreviewShown   = false;
                myTextShown      = false;
                myAperturesShown = false;
                myParamShown     = false;
            }

            // index in tab control
            int tab = theTabIndex;
            // When no tab is requested, the form's current tab is filled.
            if (tab < 0)
            {
                // if undefined -> take the current tab index
                tab = myForm.ViewTabs.SelectedIndex;
            }
            if (tab == (int)FormImport.ShowTabIndex.TAB_PREVIEW && !myPreviewShown)
            {
                // draw the model in preview control
                int oid = -1;
                if (descr != null)
                {
                    if (!descr.PreviewLoaded)
                    {
                        // force preview load when not already happened
                        loadPreview(theFileDescriptor);
                    }

                    if (myPreviewData.ContainsKey(path))
                    {
                        oid = myPreviewData[path];
                    }
                }

                myPreview.DisplayModel(oid);
                myPreviewShown = true;
            }

            if (tab == (int)FormImport.ShowTabIndex.TAB_APERTURES && !myAperturesShown)
            {
                // draw the model in aperture control
                IList<ApertureDescriptorObject> appDescrs = getFileApertures(theFileDescriptor);
                myForm.DisplayApertures(appDescrs);
                myAperturesShown = true;
            }
            
            if (tab == (int)FormImport.ShowTabIndex.TAB_TEXT && !myTextShown)
            {
                // draw the file as text
                myForm.DisplayTextFile(theFileDescriptor.FileName);
                myTextShown = true;
            }
            
            if (!myParamShown)
            {
                // parameters
                string[] entries = null;
                if (descr != null)
                {
                    entries = descr.Parameters;
                }
                myForm.Parameters = entries;
                myParamShown = true;
            }

            // The tab is selected after its content is filled. Selecting it raises
            // SelectedIndexChanged, and that handler finds the flags set and redraws nothing.
            if (theTabIndex >= 0)
            {
                myForm.ViewTabs.SelectedIndex = theTabIndex;
            }
        }

        /// <summary>
        /// Empties all three views and marks every part stale; used when the last file is gone.
        /// </summary>
        private void clearFileContent()
        {
            // clear preview control
            myPreview.DisplayModel(-1);
            myPreviewShown = false;

            // clear text control
            myForm.DisplayTextFile(null);
            myTextShown = false;

            myForm.DisplayApertures(null);
            myAperturesShown = false;
            myParamShown = false;
        }

        /// <summary>
        /// A tab switch fills only the newly shown tab, using the flags kept from earlier.
        /// </summary>
        private void onPreviewTabChanged(object sender, EventArgs e)
        {
            FileDescriptor descr = new FileDescriptor(myForm.CurrentFile, myForm.CurrentFormat);
            displayFileContent(descr, false);
        }

        private void onCurrentFileChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(myForm.CurrentFile))
            {
                // other file selected -> update content
                FileDescriptor descr = new FileDescriptor(myForm.CurrentFile, myForm.CurrentFormat);
                displayFileContent(descr, true, getPreviewTabIndex(myForm.CurrentFormat));
            }
            else 
            {
                // last file removed -> clear all content
                clearFileContent();
            }
        }

        /// <summary>
        /// Reloads the current file under its newly chosen format. If it was an aperture list
        /// before, the other loaded files of that list's configuration are rechecked first. A
        /// successful load also runs UpdateLoaded for the file.
        /// </summary>
        private void onCurrentFormatChanged(object theSender, FormImport.FileFormatEventArgs theArgs)
        {
            Application.UseWaitCursor = true;
            Application.DoEvents();
            
            // in any case, we must update all dependest aperture lists
            FileDescriptor prevFormat = new FileDescriptor(myForm.CurrentFile, theArgs.PreviousFormat);
            if (isApertureList(prevFormat) && myForm.LoadedFiles != null)
            {
                // not configurated by more than one model, en bloc update!
                string configuration = getConfiguration(prevFormat);
                // The descriptor with the previous format is used so the configuration comes from
                // the aperture list data.
                List<string> files = new List<string>(myForm.LoadedFiles);
                files.Remove(prevFormat.FileName);
                updateApertureLists(configuration, files.ToArray(), true);
            }

            FileDescriptor descr = new FileDescriptor(myForm.CurrentFile, myForm.CurrentFormat);
            if (LoadFile(descr))
            {
                // apertur list could change as well
                updateDependentFiles();
            }

            // import has changed -> update content
            myAperturesShown = false;
            myPreviewShown   = false;
            myParamShown     = false;
            displayFileContent(descr, false);
            
            Application.UseWaitCursor = false;
        }

        /// <summary>
        /// Reloads the current file with the list picked in the form, then its dependants, and
        /// forces a new preview for it. A failed load leaves the views as they were.
        /// </summary>
        private void onCurrentApertureListChanged(object sender, EventArgs e)
        {
            Application.UseWaitCursor = true;
            Application.DoEvents();

            // import has changed -> create model and update content
            FileDescriptor descr = new FileDescriptor(myForm.CurrentFile, myForm.CurrentFormat);
            
            bool ok = LoadFile(descr, myForm.CurrentApertureList);
            if (ok)
            {
                // apertur list could change as well
                updateDependentFiles();

                // old preview model deleted in importSetController.importModels
                
                // mark for new preview 
                string key = descr.ToString();
                if (myData.ContainsKey(key))
                {
                    myData[key].PreviewLoaded = false;
                }
                
                // import of settings has changed -> update content
                myAperturesShown = false;
                myPreviewShown = false;

                myParamShown = false;
                displayFileContent(descr, false);
            }
            
            Application.UseWaitCursor = false;
            Application.DoEvents();
        }

        /// <summary>
        /// Reloads the current file with exactly the parameters shown in the form and the chosen
        /// list. The parameter flag is not cleared, so the panel is not refilled.
        /// </summary>
        private void onCurrentParametersChanged(object sender, ImportParametersPanel.ParameterEventArgs e)
        {
            // import has changed -> create model and update content
            Application.UseWaitCursor = true;
            Application.DoEvents();

            FileDescriptor descr = new FileDescriptor(myForm.CurrentFile, myForm.CurrentFormat);
            // default settings (from settings)
            string[] entries = myForm.Parameters;
           
            // entries from view
            LoadFile(descr, entries, myForm.CurrentApertureList);
            myAperturesShown = false;
            myPreviewShown   = false;
            displayFileContent(descr, false);

            Application.UseWaitCursor = false;
        }

        /// <summary>
        /// When Excellon adjusting is on and a Gerber size is known, puts the board size in front
        /// of theParamList, so the size entries win over the same keys. Otherwise the list comes
        /// back unchanged.
        /// </summary>
        private void adjustExcelParameters(ref string[] theParamList)
        {
            string[] adaption = null;
            if (myIsAdjustExcellon)
            {
                Point2D size = getGerberBndBox(myForm.LoadedFiles);
                if (size.X > 0 && size.Y > 0)
                {
                    adaption = new string[3];
                    adaption[0] = "format.SizeX:" + string.Format(NumberFormatInfo.InvariantInfo, "{0}", size.X);   // internal unit is mm!
                    adaption[1] = "format.SizeY:" + string.Format(NumberFormatInfo.InvariantInfo, "{0}", size.Y);   // internal unit is mm!
                    adaption[2] = "format.IgnoreFormatCommands:2";
                }
            }
            theParamList = mergeParameters(adaption, theParamList);
        }

        /// <summary>
        /// Among the loaded Excellon files, finds the one whose stored parameters report error code
        /// 0 and the largest adjusting.NumberOfObjects. Its whole parameter list is laid over
        /// theParamList, with IgnoreFormatCommands forced to 1. Example: A with code 0 and 120
        /// objects, B with code 0 and 300, and C with code 2 and 500 pick B. Ties keep the earlier
        /// file, and a file reporting 0 objects is never chosen. With no candidate, theParamList is
        /// left unchanged.
        /// </summary>
        private void getBestExcelParameters(ref string[] theParamList)
        {
            string[] adaption = null;
            if (myIsAdjustExcellon)
            {
                int noMax = 0;
                FormatDescriptor format;
                FileDescriptor fdesc;
                string fkey;
                foreach (string theFileName in myForm.LoadedFiles)
                {
                    format = myForm.GetFileFormat(theFileName);
                    fdesc  = new FileDescriptor(theFileName, format);
                    if (fdesc.IsExcellon)
                    {
                        fkey = fdesc.ToString();
                        if (myData.ContainsKey(fkey))
                        {
                            string[] entries = myData[fkey].Parameters;
                            bool doOK = false;
                            int noOfObjs = 0;
                            foreach (string entry in entries)
                            {
                                 if (entry.StartsWith("adjusting.ErrorCode:"))
                                {
                                    int data = int.Parse(entry.Substring(entry.IndexOf(":") + 1));
                                    doOK = (data == 0)? true: false;
                                }
                                if (entry.StartsWith("adjusting.NumberOfObjects:"))
                                {
                                    noOfObjs = int.Parse(entry.Substring(entry.IndexOf(":") + 1));
                                }
                           }
                           if (doOK && noOfObjs > noMax)
                            {
                                adaption = entries;
                                noMax = noOfObjs;
                            }
                        }
                    }
                }
                
                // use all format commands
                if (adaption != null)
                {
                    // keep is the main list, so its value replaces the IgnoreFormatCommands entry
                    // taken from the chosen file; ":2" becomes ":1".
                    string[] keep = new string[1];
                    keep[0] = "format.IgnoreFormatCommands:1";
                    adaption = mergeParameters(keep, adaption);
                }
            }
            theParamList = mergeParameters(adaption, theParamList);
        }

        /// <summary>
        /// Largest width and largest height over all loaded Gerber models, taken per axis, so the
        /// two can come from different files; 100 x 80 and 120 x 60 give 120 x 80. The file's
        /// apertures are passed to the size query. Files with no entry or a failed size query are
        /// skipped, and 0 x 0 means none was measured.
        /// </summary>
        private Point2D getGerberBndBox(string[] theFileList)
        {
            // find values in datamodels
            double maxWidth  = 0.0;
            double maxHeight = 0.0;
            if (theFileList != null && theFileList.Length > 0)
            {
                double width;
                double height;

                // for all Gerber Files (alle Output Devices)
                FormatDescriptor format;
                FileDescriptor fdesc;
                string fkey;
                foreach (string theFileName in theFileList)
                {
                    format = myForm.GetFileFormat(theFileName);
                    fdesc  = new FileDescriptor(theFileName, format);
                    if (fdesc.IsGerber)
                    {
                        fkey = fdesc.ToString();
                        if (myData.ContainsKey(fkey) && 
                            this.myImportAlgo.GetModelSize(myData[fkey].DataModel,
                            getFileApertures(fdesc),
                            out width,
                            out height))
                        {
                            if (width > maxWidth)
                            {
                                maxWidth = width;
                            }
                            if (height > maxHeight)
                            {
                                maxHeight = height;
                            }
                        }
                    }
                }
            }
            return new Point2D(maxWidth, maxHeight);
        }

        /// <summary>
        /// Applies the form's Gerber options to every displayed Gerber file. The options go in
        /// front of the file's stored parameters, or its format defaults, and the file is reloaded
        /// with its selected list. Only the current file's preview and aperture view are redrawn;
        /// the other reloaded files rebuild their previews when they are next shown.
        /// </summary>
        private void onGerberOptionsChanged(object sender, EventArgs e)
        {
            string[] theFileNames = myForm.DisplayedFiles;
            if (theFileNames == null || theFileNames.Length == 0)
            {
                return;
            }

            // all loaded files where we affect the Gerber options
            Application.UseWaitCursor = true;
            Application.DoEvents();
            
            myForm.Progressable.Reset(TranslationController.tr("MSG_RELOAD_FILES", myForm), theFileNames.Length);

            IList<string> newopts = new List<string>(myForm.GerberOptions);
            
            // reload for all files, if Gerber
            int cnt = 0;
            FormatDescriptor format;
            FileDescriptor fdesc;
            string[] settings;
            string fkey;
            string[] entries;
            foreach (string theFileName in theFileNames)
            {
                // get file data
                format = myForm.GetFileFormat(theFileName);
                fdesc  = new FileDescriptor(theFileName, format);
                if (fdesc.IsGerber)
                {
                    // default settings (from settings)
                    settings = myForm.GetDefaultParameters(format);

                    // path to find input params
                    fkey = fdesc.ToString();
                    if (myData.ContainsKey(fkey))
                    {
                        settings = myData[fkey].Parameters;
                    }

                    // merge settings
                    entries = mergeParameters(newopts, settings);
                    LoadFile(fdesc, entries, myForm.GetSelectedApertureList(theFileName));
                }
                // Progress advances for every displayed file, Gerber or not, matching the total
                // set above.
                myForm.Progressable.SetValue(++cnt);
            }

            myForm.Progressable.Reset();

            // read new preview for current file only
            myAperturesShown = false;
            myPreviewShown = false;
                               
            displayFileContent(new FileDescriptor(myForm.CurrentFile, myForm.CurrentFormat), false);
            Application.UseWaitCursor = false;

        }

        /// <summary>
        /// Copies an aperture edited in the form, passed as sender, onto the aperture of the same
        /// name in the current list. The list's file and every displayed file using the same list
        /// are then marked for a new preview, and only the current file's preview is redrawn now.
        /// </summary>
        private void onApertureChanged(object sender, EventArgs e)
        {
            ApertureDescriptorObject apert = sender as ApertureDescriptorObject;
            if (apert == null)
            {
                return;
            }

            // change all apertures with same name in loaded aperture lists
            // aperture lists with same name only in same file
            ApertureListDescriptorObject apli = myForm.CurrentApertureList;

            // Lists with an empty prefix are not edited.
            if (!string.IsNullOrEmpty(apli.Prefix) && myApertureLists.ContainsKey(apli))
            {
                IList<ApertureDescriptorObject> apers = myApertureLists[apli];
                foreach (ApertureDescriptorObject aper in apers)
                {
                    if (aper.Name.Equals(apert.Name))
                    {
                        aper.Type      = apert.Type;
                        // Rotation goes through Util.ToRadiant before it is stored.
                        aper.Rotation  = Util.ToRadiant(apert.Rotation);
                        // update
                        aper.Dimension = apert.Dimension; // -> changes property AND bound objects!
                        break;
                    }
                }
                
                // no change file return to preview the old file
                // -> mark for new preview
                FileDescriptor descr = new FileDescriptor(apli.FileName, myForm.GetFileFormat(apli.FileName));
                string key = descr.ToString();
                if (myData.ContainsKey(key))
                {
                    myData[key].PreviewLoaded = false;
                }
            }

            // also all other files with same apertur list?
            string[] files = myForm.DisplayedFiles;
            if (files != null && files.Length > 0)
            {
                foreach (string file in files)
                {
                    ApertureListDescriptorObject apl = myForm.GetSelectedApertureList(file);
                    // Files whose selected list equals the current one need a new preview too.
                    if (apl == apli)
                    {
                        // -> mark for new preview
                        FileDescriptor descr = new FileDescriptor(file, myForm.GetFileFormat(file));
                        string key = descr.ToString();
                        if (myData.ContainsKey(key))
                        {
                            myData[key].PreviewLoaded = false;
                        }
                    }
                }
            }
            
            // still the same file and file format -> update content
            FileDescriptor dest = new FileDescriptor(myForm.CurrentFile, myForm.CurrentFormat);
            myPreviewShown   = false;
            displayFileContent(dest, false);
        }

        /// <summary>
        /// For an aperture list, the layer choice selects its template, so the list is reloaded and
        /// its dependants follow. For other files, only the preview colors change.
        /// </summary>
        private void onCurrentLayerChanged(object sender, EventArgs e)
        {
            FileDescriptor descr = new FileDescriptor(myForm.CurrentFile, myForm.CurrentFormat);
            
            if (isApertureList(descr))
            {
                Application.UseWaitCursor = true;
                Application.DoEvents();
                // Store old Config
                string oldConfig = getConfiguration(descr);
                
                // update this apertur list
                LoadFile(descr);
                
                // update all dependent lists after a change in Datamodell!
                string newConfig = getConfiguration(descr);
                // The configuration is read before and after the reload. If it is unchanged, only
                // files whose selected list came from this file are reloaded with it, and Gerbers
                // among them trigger UpdateLoaded. If it changed, every loaded file is rechecked
                // against the lists of the old configuration, and the current file's dependants
                // are updated.
                string[] flist = myForm.LoadedFiles;
                if (flist != null && flist.Length > 0)
                {
                    // compare the configuration strings
                    if (newConfig.Equals(oldConfig))
                    {
                        // no change
                        IList<string> gerberList = new List<string>();
                        ApertureListDescriptorObject apLDO = null;
                        FileDescriptor fdescr;
                        foreach (string theFileName in flist)
                        {
                            apLDO = myForm.GetSelectedApertureList(theFileName);
                            if (apLDO != null && myApertureLists.ContainsKey(apLDO) && apLDO.FileName == myForm.CurrentFile)
                            {
                                fdescr = new FileDescriptor(theFileName, myForm.GetFileFormat(theFileName));
                                if (LoadFile(fdescr, apLDO))
                                {
                                    // gerber List for global excellon adjusting
                                    if (fdescr.IsGerber)
                                    {
                                        gerberList.Add(theFileName);
                                    }
                                }
                            }
                        }

                        // global excellon adjusting
                        if (gerberList.Count > 0)
                        {
                            UpdateLoaded(gerberList);
                        }
                    }
                    else
                    {
                        updateApertureLists(oldConfig, myForm.LoadedFiles, true);
                        updateDependentFiles();
                    }
                }
                
                // import and applied settings could change as well
                myAperturesShown = false;
                displayFileContent(descr, false);
                Application.UseWaitCursor = false;
            }
            else
            {
                // v5.1.10 GBRs own options
                if (descr.IsGerber)
                {
                    // handle "use User Layer" some mills
                    string[] options = myForm.GerberOptions;
                    // The first Gerber option is a "name:value" entry. When its value parses as
                    // true, it is switched to False and written back to the parameter panel; for
                    // example "x:True" becomes "x:False". bool.Parse throws for any value other
                    // than true or false.
                    if (options != null && options.Count() > 0)
                    {
                        string line = options[0].Substring(options[0].IndexOf(':') + 1);
                        if (bool.Parse(line))
                        {
                            line = options[0];
                            options[0] = line.Substring(0, options[0].IndexOf(':') + 1) + bool.FalseString;
                            myForm.Parameters = options;
                        }
                    }
                }

                // need to convert the data model into an new Preview
                string key = descr.ToString();
                // A preview that is already built is recolored in place. The destination layer
                // gets a default color entry if it is new, and the preview model is colored for
                // that layer or for its file layers.
                if (myPreviewData.ContainsKey(key))
                {
                    // existing preview model -> recolor
                    bool useFileLayerColor = true;
                    string layerName = string.Empty;
                    getFileDestinationLayer(descr, out layerName, out useFileLayerColor);
                    if (!myLayerColors.ContainsKey(layerName))
                    {
                        LayerColorDescriptor layerdesc = new LayerColorDescriptor(layerName);
                        layerdesc.DrawnColor = myDefaultLayerColor;
                        layerdesc.FlashColor = myDefaultLayerColor;
                        myLayerColors[layerName] = layerdesc;
                        myPreview.SetLayerColors(myLayerColors.Values.ToList());
                    }
                    myPreview.UpdateModelColors(myPreviewData[key], layerName, useFileLayerColor);
                }
            }
        }

        /// <summary>
        /// Toggling the selection of an aperture list changes which lists count as candidates in
        /// getImportedApertureLists. Files of its configuration are therefore rechecked and
        /// reloaded as needed.
        /// </summary>
        private void onSelectedStateChanged(object sender, System.EventArgs e)
        {
            // marker invalidates configuration
            FileDescriptor descr = new FileDescriptor(myForm.CurrentFile, myForm.CurrentFormat);
            if (isApertureList(descr))
            {
                string config = getConfiguration(descr);
                updateApertureLists(config, myForm.LoadedFiles, true);
            }
        }

        /// <summary>
        /// Removes the highlighted files with their stored data, preview models and aperture lists.
        /// If an aperture list was among them, the remaining files' bindings are rechecked
        /// afterwards. The configuration passed on is the one shared by the removed aperture lists,
        /// or empty (any format) when they differ.
        /// </summary>
        private void onRemoveFilePressed(object sender, EventArgs e)
        {
            bool applyUpdate = false;
            string currentConfiguration = null;

            // also remove aperture lists
            string[] files = myForm.HighlightedFiles;
            foreach (string file in files)
            {
                FileDescriptor descr = new FileDescriptor(file, myForm.GetFileFormat(file));
                if (isApertureList(descr))
                {
                    string configuration = getConfiguration(descr);
                    if (currentConfiguration == null)
                    {
                        currentConfiguration = configuration;
                    }
                    else if (!string.IsNullOrEmpty(currentConfiguration) && !currentConfiguration.Equals(configuration))
                    {
                        currentConfiguration = string.Empty;
                    }
                    
                    applyUpdate = true;
                }

                // remove (all) subtructures
                IList<string> keys = new List<string>();
                foreach (string key in myData.Keys)
                {
                    // Every data key that begins with this file name is removed. That covers the
                    // same file under any format. Other files whose path starts with the same
                    // text, such as "a.gbr" against "a.gbr2", are not matched.
                    if (key.StartsWith(file + ";"))
                    {
                        keys.Add(key);
                    }
                }
                // bug in Pritalio 5.1.34 (the second time a aperture file was removed, it wasn't removed)
                if (keys.Count > 0)
                {
                    foreach (string key in keys)
                    {
                        myData.Remove(key);
                        // A file's preview model is removed from the preview together with its id.
                        if (myPreviewData.ContainsKey(key))
                        {
                            myPreview.RemoveModel(myPreviewData[key]);
                            myPreviewData.Remove(key);
                        }
                        myPatterns.Remove(key);
                    }
                }
                
                // remove aperture lists
                KeyValuePair<ApertureListDescriptorObject, IList<ApertureDescriptorObject>>[] items = myApertureLists.ToList().ToArray();
                // The entries are copied first because removing from a dictionary while
                // enumerating it throws.
                foreach (KeyValuePair<ApertureListDescriptorObject, IList<ApertureDescriptorObject>> item in items)
                {
                    if (item.Key.FileName == file)
                    {                        
                        myApertureLists.Remove(item.Key);
                    }
                }
            }
            // Removing the files from the form before the recheck keeps them out of the
            // LoadedFiles passed to updateApertureLists.
            myForm.RemoveFiles(files);

            // maybe update the rest
            if (applyUpdate)
            {
                updateApertureLists(currentConfiguration, myForm.LoadedFiles, true);
            }
        }

        /// <summary>
        /// Forces every loaded file to rebuild its preview when next shown, and redraws the current
        /// one now.
        /// </summary>
        public void UpdatePreview()
        {
            foreach (ImportModelDescriptor descr in myData.Values)
            {
                descr.PreviewLoaded = false;
            }
            // import and applied settings could change as well
            myPreviewShown   = false;
            displayFileContent(new FileDescriptor(myForm.CurrentFile, myForm.CurrentFormat), false);
        }

        /// <summary>
        /// Writes one loaded file into the document through ImportModel.Save and reports the time
        /// taken. Apertures come from the built preview when it is current; otherwise they are
        /// converted from the file's resolved apertures. The destination layer is the form's
        /// choice, with file layers forced for Excellon and CircuitCAM files, and an assignment's
        /// layer overrides both. Returns false when the file is not loaded or the save fails.
        /// </summary>
        public bool ImportFile(FileDescriptor theFileDescriptor, out string theTimeString)
        {
            theTimeString = string.Empty;
            
            if (theFileDescriptor == null || !theFileDescriptor.IsValid)
            {
                return false;
            }
            
            // get file data
            string path = theFileDescriptor.ToString();
            if (!myData.ContainsKey(path))
            {
                return false;
            }
            
            string fileName = theFileDescriptor.FileName;

            Profiler profi;
            ProfilingController.Instance.CreateProfilerByName(string.Format(TranslationController.tr("MSG_IMPORT_FROM", this), Path.GetFileName(fileName)), out profi);
            profi.StartMeasurement();

            ImportModelDescriptor descr = myData[path];
            
            bool usersrc = false;
            IntPtr apertures = IntPtr.Zero;
            // A loaded preview already holds the aperture vector. Otherwise a vector is built only
            // when there are apertures, and IntPtr.Zero is passed on when there are none.
            if (myPreviewData.ContainsKey(path) && descr.PreviewLoaded)
            {
                // from preview
                apertures = myPreview.GetAperturesVector(myPreviewData[path]);
            }
            else
            {
                // from others, there can be a conversion error
                IList<ApertureDescriptorObject> appDescrs = getFileApertures(theFileDescriptor);
                if(appDescrs != null && appDescrs.Count > 0)
                {
                    apertures = myImportAlgo.ConvertToApertureVector(appDescrs, descr.DataModel);
                }
            }
            
            // destination in document
            bool useFileLayers =  true;
            string layerName = myForm.GetSelectedLayer(fileName, out useFileLayers);
            if (theFileDescriptor.IsExcellon || theFileDescriptor.IsCircuitCAM)
            {
                useFileLayers = true;
            }

            // overridden by assignment
            if (descr.Matched != null && !string.IsNullOrEmpty(descr.Matched.LayerOrTemplate))
            {
                useFileLayers = false;
                layerName = descr.Matched.LayerOrTemplate;
                usersrc = true;
            }

            ApertureListDescriptorObject aplist = myForm.GetSelectedApertureList(fileName);
            string aplistName = aplist.Name;

            // overridden by assignment
            if (descr.Matched != null && !string.IsNullOrEmpty(descr.Matched.ApertureList))
            {
                usersrc = true;
            }
            
            // An info message names the assignment whenever it decides the layer or the aperture
            // list.
            if (usersrc)
            {
                // show info, if changed by user
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_INFO,
                    string.Format(TranslationController.tr("MSG_IMPORT_FROM_NUSE_ASSIGNMENT", this), fileName, descr.Matched));
            }

            bool ok = false;
            try
            {
                ok = myImportAlgo.Save(fileName, 
                                        descr.DataModel, 
                                        layerName, 
                                        useFileLayers,
                                        aplistName,
                                        apertures);
            }
            catch (Exception ex)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_CRITICAL,
                        TranslationController.tr("MSG_EXCEPTION_DURING_IMPORT", this), ex);

                ok = false;
            }

            // stop profiling
            long ticks = profi.StopMeasurement();
            theTimeString = Profiler.ConvertTicksToString(ticks, Profiler.MyTimeResolutionFormatInfo.OneDigitAfterDecimalPointMiliSeconds);
            
            if (!ok)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, 
                                                               myImportAlgo.ErrorMessage);
            }

            // The aperture vector is handed to DeleteApertureListPtr after the save, whether the
            // save succeeded or not.
            myImportAlgo.DeleteApertureListPtr(apertures);
            return ok;
        }

        /// <summary>
        /// Shows the Gerber arc-correction message again for a loaded file.
        /// </summary>
        public void DisplayImportInformation(FileDescriptor theFileDescriptor)
        {
            checkImportResult(theFileDescriptor);
        }

        // preview
        private void loadPreview(FileDescriptor theFileDescriptor)
        {
            // Builds the preview model for a file. Any old model and its aperture vector are
            // removed first. The file's resolved apertures are then converted, the model is loaded
            // and colored for its destination layer, and the new object id is cached. Once the
            // file is found in myData, PreviewLoaded is set on every path, so a failed build is
            // not retried until a reload or UpdatePreview clears it.
            if (theFileDescriptor == null || !theFileDescriptor.IsValid)
            {
                return;
            }

            // remove an existing preview model
            string path = theFileDescriptor.ToString();
            IntPtr apertures;
            if (myPreviewData.ContainsKey(path))
            {
                apertures = myPreview.GetAperturesVector(myPreviewData[path]);
                myImportAlgo.DeleteApertureListPtr(apertures);

                myPreview.RemoveModel(myPreviewData[path]);
                myPreviewData.Remove(path);
            }
            
            // get import data
            if (!myData.ContainsKey(path))
            {
                return;
            }
            ImportModelDescriptor descr = myData[path];
            if (descr.DataModel == IntPtr.Zero)
            {
                // With no native model there is nothing to draw; marking it loaded keeps
                // displayFileContent from trying again.
                descr.PreviewLoaded = true;
                return;
            }

            int oid = -1;
            string buildTime = string.Empty;
            try
            {
                // convert additional apertures
                apertures = IntPtr.Zero;
                IList<ApertureDescriptorObject> appDescrs = getFileApertures(theFileDescriptor);
                if(appDescrs != null && appDescrs.Count > 0)
                {
                    apertures = myImportAlgo.ConvertToApertureVector(appDescrs, descr.DataModel);
                }
                
                Profiler profi;
                ProfilingController.Instance.CreateProfilerByName("Preview", out profi);
                profi.StartMeasurement();

                oid = myPreview.LoadModel(descr.DataModel, apertures, myProgressable);

                bool useFileLayerColor = true;
                string layerName = string.Empty;
                getFileDestinationLayer(theFileDescriptor, out layerName, out useFileLayerColor);

                myPreview.UpdateModelColors(oid, layerName, useFileLayerColor);

                long ticks = profi.StopMeasurement();
                buildTime = Profiler.ConvertTicksToString(ticks, Profiler.MyTimeResolutionFormatInfo.OneDigitAfterDecimalPointMiliSeconds);
            }
            catch (Exception ex)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_CRITICAL, 
                        TranslationController.tr("MSG_EXCEPTION_DURING_PREVIEW", this), ex);    

                //show Error in Form
                myForm.StatusIcon = FormImport.ErrorIcon;
            }

            // update form and cache
            if (oid != -1)
            {
                // Only a successful build is cached. After a failure no id is stored, and the
                // preview shows nothing for this file.
                myPreviewData.Add(path, oid);

                // imformation
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_INFO, 
                        string.Format(TranslationController.tr("MSG_PREVIEW_WAS_BUILT", this), buildTime));

                // force the INFO Icon, if no errors appear
                myForm.StatusIcon = FormImport.InfoIcon;
            }
            else
            {
                // error
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, 
                        TranslationController.tr("MSG_PREVIEW_WAS_FAILED", this));
                //show Error in Form
                myForm.StatusIcon = FormImport.ErrorIcon;
            }
            
            // mark as loaded
            descr.PreviewLoaded = true;
        }

        /// <summary>
        /// Uses the same destination rules as ImportFile: the form's layer, file layers forced for
        /// CircuitCAM and Excellon, and an assignment's LayerOrTemplate overriding both with file
        /// layers off.
        /// </summary>
        private void getFileDestinationLayer(FileDescriptor theFileDescriptor, out string theLayerName, out bool theUseFileLayers) 
        {
            theUseFileLayers = true;
            theLayerName = myForm.GetSelectedLayer(theFileDescriptor.FileName, out theUseFileLayers);
            if (theFileDescriptor.IsCircuitCAM || theFileDescriptor.IsExcellon)
            {
                theUseFileLayers = true;
            }
            
            // destination in document (overridden by assignment)
            string key = theFileDescriptor.ToString();
            if (myData.ContainsKey(key))
            {
                ImportModelDescriptor descr = myData[key];
                if (descr != null && descr.Matched != null && !string.IsNullOrEmpty(descr.Matched.LayerOrTemplate))
                {
                    theUseFileLayers = false;
                    theLayerName = descr.Matched.LayerOrTemplate;
                }
            }
        }

        // pattern match

        private bool findImportAssignments(string theFileName)
        {
            // might be already calculated
            if (myPatterns.ContainsKey(theFileName))
            {
                return true;
            }

            // Collects the assignments whose FilePattern matches the file name without its
            // directory, and caches them per full path. Only a non-empty result is cached, so a
            // file without a match is checked again on each call. Returns whether anything
            // matched.
            IMessageController msg = UILogicController.MessageController;
            bool ret = false;
            IList<ImportAssignmentDescriptor> assigns = new List<ImportAssignmentDescriptor>();
            if (myAssignments != null && myAssignments.Length > 0)
            {
                // substructure filename (to find pattern matches)
                string filename = Path.GetFileName(theFileName);

                FileInfo info = new FileInfo(theFileName);
                
                foreach (ImportAssignmentDescriptor descr in myAssignments)
                {
                    if (!string.IsNullOrEmpty(descr.FilePattern))
                    {
                        // The pattern becomes an anchored, case-insensitive regex where * matches
                        // any run of characters, ? matches one character and everything else is
                        // literal. Example: "*.gb?" becomes ^.*\.gb.$, which matches "Top.GBL" but
                        // not "Top.gbr.bak".
                        string pattern = @"^" + Regex.Escape(descr.FilePattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
                        if (Regex.IsMatch(filename, pattern, RegexOptions.IgnoreCase))
                        {
                            assigns.Add(descr);
                            
                            msg.AddMessage(MSG_TYPE.MSG_INFO,
                                string.Format(TranslationController.tr("MSG_IMPORT_ASSIGNMENT_FOUND", this), theFileName, descr));
                        }
                    }
                }
            }
            
            if (assigns.Count > 0)
            {
                myPatterns.Add(theFileName, assigns);
                ret = true;
            }
            
            return ret;
        }

        /// <summary>
        /// Picks the first cached assignment for the file that has no format or exactly this format
        /// name; null when none applies.
        /// </summary>
        private ImportAssignmentDescriptor findImportAssignment(string theFileName, string theFormatName)
        {
            ImportAssignmentDescriptor ints = null;
            if (myPatterns.ContainsKey(theFileName))
            {
                IList<ImportAssignmentDescriptor> descrs = myPatterns[theFileName];

                // the other patterns are thrown away, because the format selection is the same
                foreach (ImportAssignmentDescriptor descr in descrs)
                {
                    if (string.IsNullOrEmpty(descr.Format) || descr.Format == theFormatName)
                    {
                        ints = descr;
                        break;
                    }
                }
            }

            return ints;
        }

        /// <summary>
        /// Turns the file's matched assignments into the library names to try. A non-aperture
        /// assignment with an empty format yields all supported formats. Otherwise the libraries of
        /// the assigned formats are joined by commas, so formats with libraries X and Y give "X,Y".
        /// isApertureList reports whether an aperture-list assignment was met while scanning.
        /// </summary>
        private string getMatchedFormats(string theFileName, out bool isApertureList)
        {
            string assignedLibraryNames = string.Empty;
            isApertureList = false;
            if(!string.IsNullOrEmpty(theFileName) && myPatterns.ContainsKey(theFileName))
            {
                IList<ImportAssignmentDescriptor> descrs = myPatterns[theFileName];
                IList<string> libraries = new List<string>(descrs.Count);

                bool anyFormat = false;
                foreach (ImportAssignmentDescriptor descr in descrs)
                {
                    if (descr.IsApertureList)
                    {
                        isApertureList = true;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(descr.Format))
                        {
                            anyFormat = true;
                            break;
                        }
                        string library = ImportAssignmentsController.GetSupportedFormatLibrary(descr.Format);
                        if (!string.IsNullOrEmpty(library))
                        {
                            libraries.Add(library);
                        }
                    }
                }
                if (anyFormat)
                {
                    assignedLibraryNames = ImportAssignmentsController.GetSupportedFormats();
                }
                else if (libraries.Count > 0)
                {
                    string[] names = new string[libraries.Count];
                    libraries.CopyTo(names, 0);
                    assignedLibraryNames = string.Join(",", names);
                }
            }
            
            return assignedLibraryNames;
        }

        /// <summary>
        /// Chooses the aperture list for a file loaded in a batch. Lists from the batch's aperture
        /// files are tried first, and only when they give none are all loaded aperture lists used.
        /// A single candidate is taken directly. Otherwise the file's assignment may name a list,
        /// which is taken only if exactly one candidate has that name. Returns null when no choice
        /// is clear.
        /// </summary>
        private ApertureListDescriptorObject findApertureList(FileDescriptor theFileDescr, string[] theLoadedFiles)
        {
            ApertureListDescriptorObject aps = null;
            
            // working apertur list
            IList<ApertureListDescriptorObject> lists = getImportedApertureLists(theFileDescr.Format, theLoadedFiles, true);
            if (lists != null && lists.Count > 0)
            {
                if (lists.Count == 1)
                {
                    // forced selection of the aperture list
                    aps = lists[0];
                }
            }
            else
            {
                // silent load
                lists = getImportedApertureLists(theFileDescr.Format, true);
                if (lists != null && lists.Count == 1)
                {
                    aps = lists[0];
                }
            }

            // locate by name
            if (aps == null && lists != null)
            {
                ImportAssignmentDescriptor descr = findImportAssignment(theFileDescr.FileName, theFileDescr.Format.Name);
                if (descr != null)
                {
                    int cnt = 0;
                    ApertureListDescriptorObject tmp = null;
                    
                    // Name of aperture lists is unique for the apperture list only
                    // so we have to select the right aperture list and check
                    // if unique
                    foreach (ApertureListDescriptorObject aList in lists)
                    {
                        if (descr.ApertureList == aList.Name)
                        {
                            cnt++;
                            tmp = aList;
                            if (cnt > 1)
                            {
                                break;
                            }
                        }
                    }
                    
                    if (cnt == 1)
                    {
                        aps = tmp;
                    }
                }
            }

            return aps;
        }

        /// <summary>
        /// Combines two "key:value" lists with theMainList taking precedence. All main entries are
        /// kept in order, and an entry of theOtherList is appended only when no main entry starts
        /// with its key (the text before the first colon, or the whole entry when it has none).
        /// Example: main ["format.SizeX:10"] and other ["format.SizeX:5", "format.Unit:mm"] give
        /// ["format.SizeX:10", "format.Unit:mm"]. Empty other entries are dropped. With a null or
        /// empty main list, theOtherList itself is returned, which may be null.
        /// </summary>
        private string[] mergeParameters(IList<string> theMainList, string[] theOtherList)
        {
            string[] retVal = null;
            
            if (theMainList != null && theMainList.Count > 0)
            { 
                IList<string>tmpList = new List<string>(theMainList);
                
                if (theOtherList != null && theOtherList.Length > 0)
                {
                    string key;
                    bool foundKey;
                    foreach (string entry in theOtherList)
                    {
                        if (!string.IsNullOrEmpty(entry))
                        {
                            // substructure
                            key = entry;
                            if (key.Contains(":"))
                            {
                                key = entry.Split(new char[]{':'})[0];
                            }
                            
                            // merge if not already in mainlist
                            foundKey = false;
                            foreach (string main in theMainList)
                            {
                                // The test is a prefix match, so a key such as "format.Size"
                                // counts as present when main holds "format.SizeX:10".
                                if (main.StartsWith(key))
                                {
                                    foundKey = true;
                                    break;
                                }
                            }
                            if (!foundKey)
                            {
                                tmpList.Add(entry);
                            }
                        }
                    }
                }
                
                // build return values
                retVal = new string[tmpList.Count];
                tmpList.CopyTo(retVal, 0);
            }
            else
            {
                retVal = theOtherList;
            }
            
            return retVal;
        }

        /// <summary>
        /// Copies saved apertures, by name, onto the matching apertures of every list of the file.
        /// The first saved aperture with a given name is used, and apertures without a match keep
        /// the values just imported.
        /// </summary>
        private void mergeApertures(string theFileName, IList<ApertureDescriptorObject> theModifiedApertures)
        {
     
            IList<ApertureDescriptorObject> apertures;
          
            foreach (KeyValuePair<ApertureListDescriptorObject, IList<ApertureDescriptorObject>> list
                         in myApertureLists)
            {
                if (list.Key.FileName == theFileName)
                {
                    apertures = list.Value;
                   
                    foreach (ApertureDescriptorObject aperture in apertures)
                    {
                        foreach (ApertureDescriptorObject modApertur in theModifiedApertures)
                        {
                            if (aperture.Name.Equals(modApertur.Name))
                            {
                                aperture.CopyAperture(modApertur);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the document's layer names sorted by z-order, with layers of unknown, rubout,
        /// rubout-all and fiducial technology placed after all the others. Returns an empty list
        /// when there are no layers. The z-order is scaled by 10 and bumped on collision, so layers
        /// sharing a z-order keep the order they were read in; two layers at z-order 3 get keys 30
        /// and 31.
        /// </summary>
        public static IList<string> GetDocumentSortedLayers()
        {
            SortedList<int, string> other = new SortedList<int, string>();
            SortedList<int, string> Technol = new SortedList<int, string>();

            // all layers in this document with right sorting order 
            SortedList<int, string> curMap;
                
            // sorted layer names for output
            List<string> calcInfo = new List<string>();
            
            // get all layers in this document
            IList<int> layers = UILogicController.Document.GetObjects(ObjectType.TYPE_LAYER);
            if (layers != null && layers.Count > 0)
            {
                int order;
                string name;
                int tech;
                LayerModel model = new LayerModel(UILogicController.Document as OccDocument);
                
                foreach(int id in layers)
                {
                    order = model.GetZOrder(id) * 10;
                    name  = UILogicController.Document.GetObjectName(id);
                    tech = model.GetTechnology(id);
                    if (tech == LayerModel.TD_UNKNOWN || tech == LayerModel.TD_RUBOUT || tech == LayerModel.TD_RUBOUTALL || tech == LayerModel.TD_FIDUCIALS)
                    {
                        curMap = Technol;
                    }
                    else
                    {
                        curMap = other;
                    }

                    while (curMap.ContainsKey(order))
                    {   // look for unique Zorder for sorting
                        order++;
                    }
                    curMap.Add(order, name);
                }

                calcInfo.AddRange(other.Values);
                calcInfo.AddRange(Technol.Values);
            }

            return calcInfo;
        }

        /// <summary>
        /// The model is created with DocumentApertureListPrefix, the prefix collectApertureList
        /// checks when deciding to read apertures from the document.
        /// </summary>
        private IList<ApertureListDescriptorObject> getDocumentApertureLists()
        {
            ApertureListModel model = new ApertureListModel(UILogicController.Document as OccDocument, DocumentApertureListPrefix);
            return model.GetApertureLists();
        }

        private IList<ApertureListDescriptorObject> getImportedApertureLists(FormatDescriptor theFormat, bool theApertureOnly)
        {
            return getImportedApertureLists(theFormat, myForm.LoadedFiles, theApertureOnly);
        }

        /// <summary>
        /// Returns cached lists that come from files in theFileList which are selected in the form,
        /// loaded, hold at least one aperture list and have a configuration fitting theFormat. With
        /// theApertureOnly, only aperture-list files count; otherwise lists read from any
        /// compatible file are included. The result is never null.
        /// </summary>
        private IList<ApertureListDescriptorObject> getImportedApertureLists(FormatDescriptor theFormat, string[] theFileList, bool theApertureOnly)
        {
            IList<ApertureListDescriptorObject> appLists = new List<ApertureListDescriptorObject>();

            if (theFileList != null && theFileList.Length > 0)
            {
                FileDescriptor descr;
                string fileKey;
                ImportModelDescriptor data;

                foreach (string theFileName in theFileList)
                {
                    if (myForm.IsFileSelected(theFileName))
                    {
                        descr = new FileDescriptor(theFileName, myForm.GetFileFormat(theFileName));
                        fileKey = descr.ToString();
                        if (myData.ContainsKey(fileKey))
                        {
                            data = myData[fileKey];
                            if (canApplyApertureList(descr, theFormat))
                            {
                                if (!theApertureOnly || isApertureList(descr))
                                {
                                    if (data.ApertureLists != null && data.ApertureLists.Length > 0)
                                    {
                                        foreach (ApertureListDescriptorObject aplistdescr in myApertureLists.Keys)
                                        {
                                            if (aplistdescr.FileName == theFileName)
                                            {
                                                appLists.Add(aplistdescr);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return appLists;
        }

        private IList<ApertureDescriptorObject> getFileApertures(FileDescriptor theFileDescr)
        {
            return getFileApertures(theFileDescr, null);
        }

        /// <summary>
        /// Returns all apertures read from the file's own lists. When the file can choose a list
        /// and a prefixed list is given or selected, that list's apertures are copied to the front
        /// in list order. A copy takes the ID and mode of the file's aperture with the same name,
        /// which is then dropped from the rest. A name the file lacks becomes VIRTUAL with an
        /// invalid ID. Example: file apertures [D10, D11] and list [D11, D12] give [D11 with the
        /// file's ID, D12 virtual, D10]. Document lists are read on first use. Null for a file that
        /// is not loaded.
        /// </summary>
        private IList<ApertureDescriptorObject> getFileApertures(FileDescriptor theFileDescriptor, ApertureListDescriptorObject theAplist)
        {
            if (theFileDescriptor == null || !theFileDescriptor.IsValid)
            {
                return null;
            }

            string path = theFileDescriptor.ToString();
            if(!myData.ContainsKey(path))
            {
                return null;
            }

            List<ApertureDescriptorObject> values = new List<ApertureDescriptorObject>();
            foreach (KeyValuePair<ApertureListDescriptorObject, IList<ApertureDescriptorObject>> pair
                    in myApertureLists)
            {
                if (pair.Key.FileName == theFileDescriptor.FileName)
                {
                    values.AddRange(pair.Value);
                }
            }

            ImportModelDescriptor descr = myData[path];
            if (descr.ApertureListSelectable)
            {
                ApertureListDescriptorObject appListDescr = theAplist;
                if (appListDescr == null)
                {
                    appListDescr = myForm.GetSelectedApertureList(theFileDescriptor.FileName);
                }

                if (appListDescr != null && !string.IsNullOrEmpty(appListDescr.Prefix))
                {
                    if (!myApertureLists.ContainsKey(appListDescr) && appListDescr.Prefix == DocumentApertureListPrefix)
                    {
                        // read from document
                        collectApertureList(appListDescr, string.Empty, IntPtr.Zero);
                    }
                                        
                    // descr from data model               
                    if (myApertureLists.ContainsKey(appListDescr))
                    {
                        IList<ApertureDescriptorObject> apDescrs = myApertureLists[appListDescr];
                        
                        ApertureDescriptorObject aptr;
                        int index = 0;
                        foreach (ApertureDescriptorObject apDescr in apDescrs)
                        {
                            aptr = new ApertureDescriptorObject(apDescr);
                            
                            ApertureDescriptorObject apDoc = null;
                            // The search starts after the copies already inserted, so an inserted
                            // copy is never matched again.
                            for (int i = index; i < values.Count; i++)
                            {
                                ApertureDescriptorObject value = values[i];
                                if (value.Name == aptr.Name)
                                {
                                    apDoc = value;
                                    break;
                                }
                            }
                            
                            if (apDoc != null)
                            {
                                // remove from all other aperture lists (aperture idx based)
                                values.Remove(apDoc);
                                aptr.ID = apDoc.ID;
                                aptr.Mode = apDoc.Mode;
                            }
                            else
                            {
                                aptr.ID = BaseModel.InvalidID;
                                aptr.Mode = ApertureMode.VIRTUAL;
                            }
                            values.Insert(index, aptr);
                            index++;
                        }
                    }
                }
            }
            
            return values;
        }

        /// <summary>
        /// Reads the aperture lists of a freshly loaded file into myApertureLists, each descriptor
        /// carrying the text "&lt;&lt; name &gt;&gt; " built from the file name. A file that can
        /// choose, or has an assigned list, is stored as one list named after the assignment or the
        /// file. Other files store each of their own lists. For files that cannot choose, names are
        /// first made unique against the document's lists and the cached ones. Returns false for a
        /// file that is not loaded.
        /// </summary>
        private bool collectFileApertures(FileDescriptor theFileDescriptor)
        {
            if (theFileDescriptor == null || !theFileDescriptor.IsValid)
            {
                return false;
            }

            string path = theFileDescriptor.ToString();
            if (!myData.ContainsKey(path))
            {
                return false;
            }
            
            ImportModelDescriptor descr = myData[path];
            string fileid = Path.GetFileName(theFileDescriptor.FileName);
            string appInfo = string.Format("<< {0} >> ", fileid);
            
            // apertur list file reference
            bool isUserSelected = false;
            string useName = fileid;

            // auto select unique apertur list names
            if (descr.Matched != null && !string.IsNullOrEmpty(descr.Matched.ApertureList))
            {
                isUserSelected = true; 
                useName = descr.Matched.ApertureList;
            }
                
            if (!descr.ApertureListSelectable)
            {
                // hide unique apertur list names and give a effective number
                // this is only one list if no FileLayers
                if (isUserSelected)
                {
                    setUniqueName(ref useName);                    
                }
                else 
                {
                    if (descr.ApertureLists != null)
                    {
                        foreach (ApertureListDescriptorObject aplist in descr.ApertureLists.ToList())
                        {
                            useName = aplist.Name;
                            setUniqueName(ref useName);
                            // Set new name
                            aplist.Name = useName;
                        }
                    }
                }
            }
            
            if (descr.ApertureListSelectable || isUserSelected)
            {
                collectApertureList(new ApertureListDescriptorObject(BaseModel.InvalidID, useName, appInfo, theFileDescriptor.FileName),
                                    theFileDescriptor.FileName,
                                    descr.DataModel);
            }
            else
            {
                if (descr.ApertureLists != null && descr.ApertureLists.Length > 0)
                {
                    foreach (ApertureListDescriptorObject aplist in descr.ApertureLists)
                    {
                        collectApertureList(new ApertureListDescriptorObject(aplist.ID, aplist.Name, appInfo, theFileDescriptor.FileName),
                                        theFileDescriptor.FileName,
                                        descr.DataModel);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Appends _1, _2 and so on while the name equals a document list name or a cached list
        /// name, scanning each collection once in order. Example: with document lists "L" then
        /// "L_1", "L" becomes "L_1" and then "L_2".
        /// </summary>
        private void setUniqueName(ref string theApListName)
        {
            ApertureListModel model = new ApertureListModel(UILogicController.Document as OccDocument, string.Empty);
            
            string base_calcinfo = theApListName;
            int cnt = 0;
            IList<ApertureListDescriptorObject> lists = model.GetApertureLists();
            foreach (ApertureListDescriptorObject aplist in lists)
            {
                if (base_calcinfo == aplist.Name)
                {
                    cnt++;
                    base_calcinfo = theApListName + "_" + cnt;
                }
            }
            
            foreach (ApertureListDescriptorObject aplist in myApertureLists.Keys)
            {
                if (base_calcinfo == aplist.Name)
                {
                    cnt++;
                    base_calcinfo = theApListName + "_" + cnt;
                }
            }

            theApListName = base_calcinfo;
        }

        /// <summary>
        /// Reads a list's apertures from the document when its prefix is the document prefix,
        /// otherwise from the given data model by the list's ID. They are stored under the
        /// descriptor, and a null result removes any entry for it.
        /// </summary>
        private void collectApertureList(ApertureListDescriptorObject theApList, string theFileName, IntPtr theDataModel)
        {
            IList<ApertureDescriptorObject> apertures = null;
            if (theApList.Prefix == DocumentApertureListPrefix)
            {
                apertures = myImportAlgo.GetDocumentApertures(theApList.ID);
            }
            else
            {
                apertures = myImportAlgo.GetApertures(theDataModel, theApList.ID);
            }
            
            if (apertures != null)
            {
                if(myApertureLists.ContainsKey(theApList))
                {
                    // sould never happen!
                    myApertureLists[theApList] = apertures;
                }
                else
                {
                    myApertureLists.Add(theApList, apertures);
                }
            }
            else
            {
                if(myApertureLists.ContainsKey(theApList))
                {
                    myApertureLists.Remove(theApList);
                }
            }
        }

        /// <summary>
        /// Removes every cached list that came from theFileName. Returns the apertures of the last
        /// such list enumerated, or an empty list when there was none; LoadFile uses them to
        /// restore edits after the reload.
        /// </summary>
        private IList<ApertureDescriptorObject> clearFileApertures(string theFileName)
        {
            IList<ApertureListDescriptorObject> aplists = new List<ApertureListDescriptorObject>();
            IList<ApertureDescriptorObject> apertures = new List<ApertureDescriptorObject>();
            foreach (KeyValuePair<ApertureListDescriptorObject, IList<ApertureDescriptorObject>> data 
                     in myApertureLists)
            {
                if (data.Key.FileName == theFileName)
                {
                    aplists.Add(data.Key);
                    apertures = data.Value;
                }
            }

            foreach (ApertureListDescriptorObject aplist in aplists)
            {
                myApertureLists.Remove(aplist);
            }

            return apertures;
        }

        // form utility
        public string GetFirstLoadedFile(IList<string> theFileNames)
        {
            // Returns whichever of theFileNames stands highest in the form's displayed list;
            // displayed [a, b, c] and names [c, b] give b. Empty when none of them is displayed.
            string ret = string.Empty;
            
            if (myForm != null)
            {
                string[] displayed = myForm.DisplayedFiles;
                if (displayed != null && displayed.Length > 0)
                {
                    IList<string> disp = displayed.ToList();

                    // minimal index of displayed files
                    int imin = Int32.MaxValue;
                    foreach (string file in theFileNames)
                    {
                        if (disp.Contains(file))
                        {
                            int k = disp.IndexOf(file);
                            if (k < imin)
                            {
                                imin = k;
                            }
                        }
                    }
                    
                    if (imin != Int32.MaxValue)
                    {
                        ret = disp[imin];
                    }
                }
            }
            
            return ret;
        }

        /// <summary>
        /// Aperture lists are recognised only by the format name chosen for them, not by their
        /// content.
        /// </summary>
        private bool isApertureList(FileDescriptor theFileDescriptor)
        {
            return (theFileDescriptor != null 
                    && theFileDescriptor.IsValid
                    && theFileDescriptor.Format.Name == myForm.ApertureListFormat.Name);
        }

        /// <summary>
        /// A list file fits a format when the format's aperture configuration contains the file's
        /// configuration as a substring; a configuration string that includes "Gerber" accepts a
        /// list whose configuration is "Gerber". Either side empty means no fit.
        /// </summary>
        private bool canApplyApertureList(FileDescriptor theFileWithApList, FormatDescriptor theFormat)
        {
            bool can = false;

            string configuration = string.Empty;
            if (theFormat != null)
            {
                configuration = ImportAssignmentsController.GetApertureConfiguration(theFormat.Name);
            }
            
            string given = getConfiguration(theFileWithApList);
            if (! string.IsNullOrEmpty(given) && !string.IsNullOrEmpty(configuration))
            {
                can = configuration.Contains(given);
            }
            return can;
        }

        /// <summary>
        /// An aperture list's configuration is the first comma-separated field of its stored info;
        /// any other file's configuration is its format name. Empty for an invalid descriptor or an
        /// aperture list that is not loaded.
        /// </summary>
        private string getConfiguration(FileDescriptor theFileDescriptor)
        {
            string configuration = string.Empty;
            
            if (theFileDescriptor.IsValid)
            {
                if (isApertureList(theFileDescriptor))
                {
                    // configuration from comment
                    string key = theFileDescriptor.ToString();
                    if (myData.ContainsKey(key))
                    {
                        configuration = getConfiguration(myData[key].Info);
                    }
                }
                else
                {
                    // configuration from format
                    configuration = theFileDescriptor.Format.Name;
                }
            }
            return configuration;
        }

        private string getConfiguration(string theInfoString)
        {
            string conf = string.Empty;
            if (!string.IsNullOrEmpty(theInfoString))
            {
                // Example: info "Gerber,inch" gives "Gerber".
                conf = theInfoString.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)[0];
            }
            return conf;
        }

        /// <summary>
        /// Sort key for the form's file list. Aperture lists are ordered by their info text: text
        /// containing "Gerber" first, then "Excel" or "Sieb" as tool lists, then all other lists.
        /// Format names containing Gerber come next, and other formats are ordered by substrings of
        /// the library name. Anything unmatched gets 14, just ahead of files that are not loaded.
        /// </summary>
        private int getFileOrder(FormatDescriptor theFormat, string theInfo)
        {
            if (theFormat == null)
            {
                return (int)FileOrder.NotLoadedFile;
            }
            
            int order = (int)FileOrder.NotLoadedFile - 1;
            if (theFormat.Name == myForm.ApertureListFormat.Name)
            {
                if (!string.IsNullOrEmpty(theInfo) && theInfo.Contains("Gerber"))
                {
                    order = (int)FileOrder.GerberApertureList;
                }
                else if (!string.IsNullOrEmpty(theInfo) && 
                         (theInfo.Contains("Excel") || theInfo.Contains("Sieb")))
                {
                    order = (int)FileOrder.ExcellonToolList;
                }
                else
                {
                    order = (int)FileOrder.OtherApertureList;
                }
            }
            else if (theFormat.Name.Contains("Gerber"))
            {
                order = (int)FileOrder.GerberFile;
                // force sequence Gerber and GerberX
                if (theFormat.Name.Equals("GerberX"))
                {
                    // GerberX lands on 2, between Gerber files and tool lists.
                    order++;
                }
            }
            else if (theFormat.Format.Contains("Excel"))
            {
                order = (int)FileOrder.ExcellonFile;
            }
            else if (theFormat.Format.Contains("SM"))
            {
                order = (int)FileOrder.SiebMeyerFile;
            }
            else if (theFormat.Format.Contains("Dxf"))
            {
                order = (int)FileOrder.OtherFile;
            }
            else if (theFormat.Format.Contains("HPGL"))
            {
                order = (int)FileOrder.OtherFile + 1;
            }
            else if (theFormat.Format.Contains("ODB"))
            {
                order = (int)FileOrder.OtherFile + 2;
            }
            else if (theFormat.Format.Contains("Lmd"))
            {
                order = (int)FileOrder.OtherFile + 3;
            }
            else if (theFormat.Format.Contains("CCam"))
            {
                order = (int)FileOrder.OtherFile + 4;
            }
            
            return order;
        }
        #endregion PUBLIC

        #region IDISPOSABLE
        /// <summary>
        /// Detaches the progress forwarding set up in the constructor. Event subscriptions on the
        /// form and the native models are not released here.
        /// </summary>
        public void Dispose()
        {
            myProgressable.ReleaseCallbacks();
        }
        #endregion IDISPOSABLE
    }
}
