/*
 * Keeps the import preview consistent after files are loaded. UpdateLoaded sorts the newly loaded
 * files into aperture lists, Gerber and Excellon files. When new aperture lists arrive, it has
 * updateApertureLists re-select lists for the files loaded earlier. It then reloads Excellon files
 * with adjustment parameters taken from the loaded files, or with the best parameters found for
 * files whose adjustment check fails. InfoFileLayerList and InfoFileApertureLists build the layer
 * and aperture-list choices the form shows, and collectFileLayers gives new layers default colors;
 * all of them read the per-file models in myData, keyed by the descriptor's string form.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.UI;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.Core.Client;
using GALDELIO.Core.FaultMonitor;
using GALDELIO.Core.UI.Common;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Linq;
using System;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Methods and functions handling the preview image and import options
    /// </summary>
    public partial class ImportPreviewController : IDisposable
    {
        ///<summary>
        /// Updates all data that is shown in preview after
        /// a click on load button.
        ///</summary>
        ///<returns>False,if no updates were necessary. Otherwise true.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UpdateLoaded(IList<string> theFileNames)
        {
            // Without a form there is neither a loaded-file list nor a format lookup, so nothing
            // can be updated and false is returned.
            if (myForm == null)
                return false;
            // LoadedFiles holds every file now in the form, while theFileNames holds only the
            // files just loaded; later steps compare the two sets.
            string[] loadedFiles = myForm.LoadedFiles;
            if (loadedFiles == null || loadedFiles.Length == 0)
                return false;
            // isUpdated turns true only when an Excellon file is reloaded; hasUpdatedGerber
            // records that a Gerber file was reloaded because of a new aperture list.
            bool isUpdated = false;
            IList<FileDescriptor> apertureListFiles = new List<FileDescriptor>();
            bool hasGerber = false;
            bool hasUpdatedGerber = false;
            bool hasExcellon = false;
            // The aperture-list test comes first in the chain, so a file recognized as an aperture
            // list is never also counted as Gerber or Excellon.
            foreach (string fileName in theFileNames)
            {
                FormatDescriptor format = myForm.GetFileFormat(fileName);
                FileDescriptor descriptor = new FileDescriptor(fileName, format);
                if (isApertureList(descriptor))
                    apertureListFiles.Add(descriptor);
                else if (descriptor.IsGerber)
                    hasGerber = true;
                else if (descriptor.IsExcellon)
                    hasExcellon = true;
            }
            // New aperture lists can change which list the earlier files should use, so only files
            // not in theFileNames are re-examined here.
            if (apertureListFiles.Count > 0)
            {
                List<string> otherFiles = new List<string>();
                foreach (string fileName in loadedFiles)
                    if (!theFileNames.Contains(fileName))
                        otherFiles.Add(fileName);
                if (otherFiles.Count > 0)
                {
                    // All new aperture lists must have the same configuration for it to limit
                    // which files are updated. With mixed configurations it becomes null, and
                    // updateApertureLists then considers every format. Example: lists of "CP100"
                    // and "CP100" keep "CP100"; "CP100" and "PritaLio" give null.
                    string configuration = null;
                    foreach (FileDescriptor descriptor in apertureListFiles)
                    {
                        string currentConfiguration = getConfiguration(descriptor);
                        // An empty configuration counts as not yet set, so it neither causes a
                        // mismatch nor blocks the next one; for example "", then "CP100", gives
                        // "CP100".
                        if (string.IsNullOrEmpty(configuration))
                            configuration = currentConfiguration;
                        else if (!configuration.Equals(currentConfiguration))
                        {
                            configuration = null;
                            break;
                        }
                    }
                    // autoUpdate is false so updateApertureLists does not call UpdateLoaded again;
                    // this method does the follow-up itself. The result holds only the descriptors
                    // whose reload succeeded.
                    IList<FileDescriptor> updatedFiles = updateApertureLists(configuration, otherFiles.ToArray(), false);
                    if (updatedFiles != null && updatedFiles.Count > 0)
                        foreach (FileDescriptor descriptor in updatedFiles)
                            if (descriptor.IsGerber)
                            {
                                // One reloaded Gerber file is enough: it enables the Excellon
                                // adjustment below and lets newly loaded Excellon files take part
                                // in it.
                                hasGerber = true;
                                hasUpdatedGerber = true;
                                break;
                            }
                }
            }
            // Adjustment parameters are derived from all loaded files and applied to Excellon
            // files, and only when the adjust option is on.
            if (hasGerber && myIsAdjustExcellon)
            {
                string[] adjustParameters = getExcelAdjustParameters(loadedFiles);
                if (adjustParameters != null && adjustParameters.Length > 0)
                {
                    IList<string> excellonFiles = new List<string>();
                    foreach (string fileName in loadedFiles)
                    {
                        FormatDescriptor format = myForm.GetFileFormat(fileName);
                        FileDescriptor descriptor = new FileDescriptor(fileName, format);
                        // A just-loaded Excellon file is skipped unless a Gerber file was
                        // reloaded. Example: new ["a.drl"], loaded ["a.drl","b.drl","c.gbr"], no
                        // reloaded Gerber: only b.drl is adjusted.
                        if (descriptor.IsExcellon)
                            if (hasUpdatedGerber || !theFileNames.Contains(fileName))
                                excellonFiles.Add(fileName);
                    }
                    if (excellonFiles.Count > 0)
                    {
                        // The progress range counts every candidate file, but a file without a
                        // format is skipped without advancing, so the bar can stop short before it
                        // is reset.
                        myForm.Progressable.Reset(TranslationController.tr(nameof(ImportPreviewController.UpdateLoaded), myForm), excellonFiles.Count);
                        int progress = 0;
                        foreach (string fileName in excellonFiles)
                        {
                            FormatDescriptor format = myForm.GetFileFormat(fileName);
                            if (format != null)
                            {
                                FileDescriptor descriptor = new FileDescriptor(fileName, format);
                                string[] parameters = null;
                                // A file already in the preview keeps its stored parameters as the
                                // base; otherwise the format's defaults are used.
                                string key = descriptor.ToString();
                                if (myData.ContainsKey(key))
                                    parameters = myData[key].Parameters;
                                else
                                    parameters = myForm.GetDefaultParameters(format);
                                // The adjustment values are combined with the base parameters
                                // before the reload.
                                parameters = mergeParameters(adjustParameters, parameters);
                                LoadFile(descriptor, parameters, myForm.GetSelectedApertureList(fileName));
                                // Setting hasExcellon here makes the verification pass below run
                                // even when no Excellon file was among the new files.
                                hasExcellon = true;
                                isUpdated = true;
                                myForm.Progressable.SetValue(++progress);
                            }
                        }
                        myForm.Progressable.Reset();
                    }
                }
            }
            // A second pass checks every loaded Excellon file's adjustment result and reloads the
            // files that fail it with the best parameters found.
            if (hasExcellon && myIsAdjustExcellon)
            {
                IList<string> unadjustedFiles = new List<string>();
                foreach (string fileName in loadedFiles)
                {
                    FormatDescriptor format = myForm.GetFileFormat(fileName);
                    FileDescriptor descriptor = new FileDescriptor(fileName, format);
                    if (descriptor.IsExcellon && !checkAdjustingResult(descriptor))
                        unadjustedFiles.Add(fileName);
                }
                if (unadjustedFiles.Count > 0)
                {
                    string[] bestParameters = null;
                    string additionalParameter = string.Empty;
                    // bestParameters starts as null and is passed by ref; if it is still null
                    // afterwards, no best set was found and the files are left as they are.
                    getBestExcelParameters(ref bestParameters, out additionalParameter);
                    if (bestParameters != null)
                    {
                        myForm.Progressable.Reset(TranslationController.tr(nameof(ImportPreviewController.UpdateLoaded), myForm), unadjustedFiles.Count);
                        int progress = 0;
                        foreach (string fileName in unadjustedFiles)
                        {
                            FormatDescriptor format = myForm.GetFileFormat(fileName);
                            if (format != null)
                            {
                                FileDescriptor descriptor = new FileDescriptor(fileName, format);
                                string[] parameters = null;
                                string key = descriptor.ToString();
                                if (myData.ContainsKey(key))
                                    parameters = myData[key].Parameters;
                                else
                                    parameters = myForm.GetDefaultParameters(format);
                                parameters = mergeParameters(bestParameters, parameters);
                                LoadFile(descriptor, parameters, myForm.GetSelectedApertureList(fileName));
                                isUpdated = true;
                                // The additional parameter is not used for the load; it is merged
                                // only into the parameters stored in myData for this file, read
                                // after LoadFile has run.
                                if (!string.IsNullOrEmpty(additionalParameter))
                                    myData[key].Parameters = mergeParameters(new string[] { additionalParameter }, myData[key].Parameters);
                                myForm.Progressable.SetValue(++progress);
                            }
                        }
                        myForm.Progressable.Reset();
                    }
                }
            }
            // True only if at least one Excellon file was reloaded; aperture-list reloads alone
            // leave the result false.
            return isUpdated;
        }

        /// <summary>
        /// Treats the form's current file as freshly loaded, so the other files get their aperture
        /// lists and Excellon adjustment refreshed against it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool updateDependentFiles() =>
            UpdateLoaded(new List<string>(new string[1] { myForm.CurrentFile }));

        ///<summary>
        /// Updates the list of aperture lists of respective gerber/excellon files
        /// in data.matchedcontents
        ///</summary>
        ///<param name="theConfiguration">"CP100" or "PritaLio" or ...</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<FileDescriptor> updateApertureLists(string theConfiguration, string[] theFileNames, bool theAutoUpdate)
        {
            // Collects the descriptors whose LoadFile returned true; a null file list gives an
            // empty result.
            IList<FileDescriptor> loadedFiles = new List<FileDescriptor>();
            if (theFileNames == null)
                return loadedFiles;
            foreach (string fileName in theFileNames)
            {
                FormatDescriptor format = myForm.GetFileFormat(fileName);
                if (format != null)
                    if (string.IsNullOrEmpty(theConfiguration) || theConfiguration.Contains(format.Name))
                    {
                        FileDescriptor descriptor = new FileDescriptor(fileName, format);
                        string key = descriptor.ToString();
                        // Only files that already have a model in myData and whose aperture list
                        // can be chosen are considered.
                        if (myData.ContainsKey(key) && myData[key].ApertureListSelectable)
                        {
                            ApertureListDescriptorObject selectedList = myForm.GetSelectedApertureList(fileName);
                            IList<ApertureListDescriptorObject> importedLists = getImportedApertureLists(format, true);
                            bool isChanged = false;
                            // A missing list or one without a prefix counts as no selection and is
                            // not a change; a list no longer among the imported lists is dropped
                            // and does count as a change.
                            if (selectedList == null || string.IsNullOrEmpty(selectedList.Prefix))
                                selectedList = null;
                            else if (!importedLists.Contains(selectedList))
                            {
                                selectedList = null;
                                isChanged = true;
                            }
                            // Only a single imported list is picked automatically; with none or
                            // several, the selection stays null. Example: the old list was removed
                            // and one list is imported, so that list is chosen and the file
                            // reloads.
                            if (selectedList == null && importedLists != null && importedLists.Count == 1)
                            {
                                selectedList = importedLists[0];
                                isChanged = true;
                            }
                            // A change reloads the file with the new selection; otherwise only the
                            // shown aperture-list choices are refreshed, without a reload.
                            if (isChanged)
                            {
                                if (LoadFile(descriptor, selectedList))
                                    loadedFiles.Add(descriptor);
                            }
                            else
                                InfoFileApertureLists(descriptor, selectedList);
                        }
                    }
            }
            // With autoUpdate, the reloaded files are passed to UpdateLoaded as newly loaded
            // files; UpdateLoaded calls back here with autoUpdate false, so the calls do not
            // cycle.
            if (theAutoUpdate && loadedFiles.Count > 0)
            {
                IList<string> fileNames = new List<string>(loadedFiles.Count);
                foreach (FileDescriptor descriptor in loadedFiles)
                    fileNames.Add(descriptor.FileName);
                UpdateLoaded(fileNames);
            }
            return loadedFiles;
        }

        ///<summary>
        /// Updates layer information and image depending on given parameters.
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool InfoFileLayerList(FileDescriptor theFileDescriptor, string theCurrentLayer)
        {
            // Returns false for an invalid descriptor or a file without a model; otherwise it
            // always displays the layers and returns true.
            if (theFileDescriptor == null || !theFileDescriptor.IsValid)
                return false;
            string key = theFileDescriptor.ToString();
            if (!myData.ContainsKey(key))
                return false;
            string fileName = theFileDescriptor.FileName;
            ImportModelDescriptor model = myData[key];
            string[] layers = null;
            bool hasLayerText = false;
            bool isLayerSelectable = model.LayerSelectable;
            bool isMatched = false;
            bool isNoApertureList = true;
            // For aperture-list files the choice is the matched layer or template alone, or else a
            // copy of all the model's layers.
            if (isApertureList(theFileDescriptor))
            {
                isNoApertureList = false;
                if (model.Matched != null && !string.IsNullOrEmpty(model.Matched.LayerOrTemplate))
                {
                    isMatched = true;
                    layers = new string[1];
                    layers[0] = model.Matched.LayerOrTemplate;
                }
                else
                {
                    layers = new string[model.Layers.Length];
                    model.Layers.CopyTo(layers, 0);
                }
            }
            else
            {
                // Other files show their layers as one joined text, and GerberX2 names go through
                // myLayerRenames. Example: layers ["Top","Bot"] with Top renamed to "Copper" give
                // "Copper, Bot".
                string layerText = string.Empty;
                if (model.Layers != null && model.Layers.Length > 0)
                {
                    string[] layerNames = model.Layers;
                    if (theFileDescriptor.IsGerberX2)
                    {
                        layerNames = new string[model.Layers.Length];
                        for (int i = 0; i < model.Layers.Length; i++)
                            layerNames[i] = myLayerRenames.ContainsKey(model.Layers[i]) ? myLayerRenames[model.Layers[i]] : model.Layers[i];
                    }
                    layerText = string.Join(", ", layerNames);
                    hasLayerText = true;
                }
                // A matched layer or template replaces every other choice, and in the display call
                // below it makes the entry neither editable text nor selectable.
                if (model.Matched != null && !string.IsNullOrEmpty(model.Matched.LayerOrTemplate))
                {
                    isMatched = true;
                    layers = new string[1];
                    layers[0] = model.Matched.LayerOrTemplate;
                }
                else if (!isLayerSelectable && hasLayerText)
                {
                    // A file whose layer cannot be chosen shows only its own layer text.
                    layers = new string[1];
                    layers[0] = layerText;
                }
                else
                {
                    // The selectable list is laid out as optional layer text, then the file name
                    // without its extension, then the document layers. Example: with layer text
                    // and 3 document layers, count is 5, the text is at 0, the name at 1 and the
                    // layers at 2 to 4.
                    int offset = hasLayerText ? 2 : 1;
                    IList<string> documentLayers = GetDocumentSortedLayers();
                    int count = offset;
                    if (documentLayers != null)
                        count += documentLayers.Count;
                    layers = new string[count];
                    if (hasLayerText)
                        layers[0] = layerText;
                    layers[offset - 1] = Path.GetFileNameWithoutExtension(fileName);
                    if (documentLayers != null)
                        documentLayers.CopyTo(layers, offset);
                }
            }
            // Layer text is editable only if it exists and nothing is matched; selection is
            // allowed only if the model permits it and nothing is matched.
            myForm.DisplayFileLayers(fileName, layers, theCurrentLayer, hasLayerText && !isMatched, isLayerSelectable && !isMatched, isNoApertureList);
            return true;
        }

        /// <summary>
        /// Initializes or collects file layer data.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool collectFileLayers(FileDescriptor theFileDescriptor)
        {
            // Returns true only when at least one new color entry is added; aperture lists and
            // files without a model add none.
            if (theFileDescriptor == null || !theFileDescriptor.IsValid)
                return false;
            if (isApertureList(theFileDescriptor))
                return false;
            string key = theFileDescriptor.ToString();
            if (!myData.ContainsKey(key))
                return false;
            ImportModelDescriptor model = myData[key];
            bool isAdded = false;
            bool hasLayers = model.Layers != null && model.Layers.Length > 0;
            // The file-name layer is registered when the file's layer can be chosen or the file
            // has no layers of its own, so a file without layers still gets a color entry.
            if (model.LayerSelectable || !hasLayers)
            {
                string fileLayer = Path.GetFileNameWithoutExtension(theFileDescriptor.FileName);
                // Existing entries keep their colors; only missing names get the default drawn and
                // flash colors.
                if (!myLayerColors.ContainsKey(fileLayer))
                {
                    LayerColorDescriptor fileLayerColor = new LayerColorDescriptor(fileLayer);
                    fileLayerColor.DrawnColor = myDefaultLayerColor;
                    fileLayerColor.FlashColor = myDefaultLayerColor;
                    myLayerColors[fileLayer] = fileLayerColor;
                    isAdded = true;
                }
            }
            if (hasLayers)
            {
                foreach (string layer in model.Layers)
                {
                    // A layer that appears twice in the model is added once, because the second
                    // occurrence finds the entry made by the first.
                    if (myLayerColors.ContainsKey(layer))
                        continue;
                    LayerColorDescriptor layerColor = new LayerColorDescriptor(layer);
                    layerColor.DrawnColor = myDefaultLayerColor;
                    layerColor.FlashColor = myDefaultLayerColor;
                    myLayerColors[layer] = layerColor;
                    isAdded = true;
                }
            }
            return isAdded;
        }

        /// <summary>
        /// Builds the aperture-list choices for one file and shows them in the form; returns false
        /// for an invalid descriptor or a file without a model.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool InfoFileApertureLists(FileDescriptor theFileDescriptor, ApertureListDescriptorObject theCurrentApeList)
        {
            if (theFileDescriptor == null || !theFileDescriptor.IsValid)
                return false;
            string key = theFileDescriptor.ToString();
            if (!myData.ContainsKey(key))
                return false;
            string fileName = theFileDescriptor.FileName;
            ImportModelDescriptor model = myData[key];
            ApertureListDescriptorObject[] apertureLists = null;
            ApertureListDescriptorObject selectedList = theCurrentApeList;
            bool isSelectable = model.ApertureListSelectable;
            bool isMatched = false;
            if (model.Matched != null && !string.IsNullOrEmpty(model.Matched.ApertureList))
            {
                if (model.ApertureListSelectable)
                {
                    // findMatchedApertureList may replace selectedList through the ref parameter.
                    // If the first returned list is named like the form's current format, the
                    // model's IsDefined flag is cleared.
                    apertureLists = findMatchedApertureList(theFileDescriptor, ref selectedList);
                    // aperture list matches ap list of mc
                    if (apertureLists != null && apertureLists.Count() > 0 && string.Equals(apertureLists[0].Name, myForm.CurrentFormat.Name))
                        model.IsDefined = false;
                }
                else
                {
                    // A matched file whose list cannot be chosen shows its own lists, which are
                    // also stored on the model, and the selection is locked.
                    isMatched = true;
                    apertureLists = getApertureListsOf(theFileDescriptor).ToArray();
                    model.ApertureLists = apertureLists;
                }
            }
            else if (isSelectable)
                apertureLists = getAppropriateApListsFor(theFileDescriptor, ref selectedList);
            else
            {
                // A file whose list cannot be chosen and is not matched shows exactly one entry:
                // its only available list, or, with none or several available, a placeholder with
                // id -1 named after the file.
                apertureLists = new ApertureListDescriptorObject[1];
                IList<ApertureListDescriptorObject> availableLists = getApertureListsOf(theFileDescriptor);
                if (availableLists.Count == 1)
                    apertureLists[0] = availableLists[0];
                else
                    apertureLists[0] = new ApertureListDescriptorObject(-1, Path.GetFileNameWithoutExtension(fileName), "", fileName);
            }
            // The selection can be changed only when the model allows choosing and no match locked
            // it.
            myForm.DisplayFileApertureLists(fileName, apertureLists, selectedList, isSelectable && !isMatched);
            return true;
        }
    }
}
