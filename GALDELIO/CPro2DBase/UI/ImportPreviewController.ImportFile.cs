/*
 * Removes files from the import preview, imports one previewed file into the open document, and
 * compacts imported objects. Removal takes the form's selected files and drops their entries from
 * the controller's data, preview, pattern and aperture-list collections. If aperture lists or
 * GerberX2 files were among them, it refreshes the remaining aperture lists or renames GerberX2
 * layers. ImportFile looks up the prepared model by the descriptor's string key, resolves the
 * target layer or template and the aperture list, and saves it through the import algorithm under
 * a profiler. Import and compaction report failures through the message controller and skip the
 * algorithm's error text after an out-of-memory message.
 */
using System.Linq;

namespace GALDELIO.CPro2DBase.UI
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Windows.Forms;

  using GALDELIO.CPro2DBase.OCC.Algo;
  using GALDELIO.Core.UI.Common;
  using GALDELIO.Core.UI.View3D;
  using GALDELIO.Core.OCC.Common;
  using GALDELIO.Core.ToolLibrary;
  using GALDELIO.Core.Utility;
  using GALDELIO.Core.Utility.Profiler;
  using GALDELIO.Core.IContracts;

  /// <summary>
  /// Controller class for the import preview of the control files.
  /// </summary>
  public partial class ImportPreviewController : IDisposable
  {
    /// <summary>
    /// Handler for layer remove button pressing.
    /// </summary>
    /// <param name="sender">Sender object.</param>
    /// <param name="e">Event arguments.</param>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void onRemoveFilePressed(object sender, EventArgs e)
    {
      // These flags and the layer collect facts across all selected files, so the aperture list
      // refresh and the GerberX2 layer renaming run at most once, after the loop.
      bool isApertureListRemoved = false;
      // Null means no aperture list was seen yet. Otherwise it holds the first aperture list's
      // configuration, or empty once two differ. For example, configurations A and A keep A, while
      // A and B give empty.
      string layer = null;
      bool isGerberX2Removed = false;
      string[] selectedItems = this.myForm.SelectedFiles;
      foreach (string file in selectedItems)
      {
        FileDescriptor descriptor = new FileDescriptor(file, this.myForm.GetFileFormat(file));
        if (isApertureList(descriptor))
        {
          string confFile = getConfiguration(descriptor);
          // Once the layer is empty it stays empty, because the IsNullOrEmpty check stops any
          // later configuration from setting it again.
          if (layer == null)
          {
            layer = confFile;
          }
          else if (!string.IsNullOrEmpty(layer) && !layer.Equals(confFile))
          {
            layer = string.Empty;
          }

          isApertureListRemoved = true;
        }
        else if (descriptor.IsGerberX2)
        {
          isGerberX2Removed = true;
        }

        // Matching keys are collected first and removed afterwards, because removing from a
        // dictionary while enumerating its Keys throws InvalidOperationException.
        List<string> removeFiles = new List<string>();
        foreach (string item in this.myData.Keys)
        {
          // Every entry of the file under any format (its path followed by the format part of
          // FileDescriptor's key) is removed; another file whose path starts with this one stays.
          if (item == file || item.StartsWith(file + Strings.FMT))
          {
            removeFiles.Add(item);
          }
        }

        if (removeFiles.Count > 0)
        {
          foreach (string item in removeFiles)
          {
            this.myData.Remove(item);
            // Only entries that were shown in the preview have preview data, so the removal from
            // the preview view is guarded.
            if (this.myPreviewData.ContainsKey(item))
            {
              this.myPreview.RemoveFile(this.myPreviewData[item]);
              this.myPreviewData.Remove(item);
            }

            this.myPatterns.Remove(item);
          }
        }

        // ToList takes a snapshot so that entries can be removed from myApertureLists while
        // iterating.
        foreach (var pair in this.myApertureLists.ToList())
        {
          if (pair.Key.FileName == file)
          {
            this.myApertureLists.Remove(pair.Key);
          }
        }
      }

      // The form rows are removed only after the controller's collections are cleaned, so the
      // refresh below sees just the remaining displayed files.
      this.myForm.RemoveFiles(selectedItems);
      if (isApertureListRemoved)
      {
        this.updateApertureLists(layer, this.myForm.DisplayedFiles, true);
      }

      if (isGerberX2Removed)
      {
        this.renameGerberX2Layers();
      }
    }

    /// <summary>
    /// Updates the preview when layer settings in the dialog have been changed.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdatePreview()
    {
      // Clearing PreviewLoaded forces every model to be reloaded. It also makes ImportFile rebuild
      // the aperture vector instead of reusing the one from the preview.
      foreach (var theModelDescriptor in this.myData.Values)
      {
        theModelDescriptor.PreviewLoaded = false;
      }

      this.myPreviewShown = false;

      // Only the form's current file is redisplayed; the other files reload when they are shown
      // next.
      this.displayFileContent(new FileDescriptor(this.myForm.CurrentFile, this.myForm.CurrentFormat), false);
    }

    /// <summary>
    /// Imports and displays an external control file.
    /// </summary>
    /// <param name="theFileDescriptor">FileDescriptor of controlfile to be imported.</param>
    /// <param name="theTimeString">The time which was needed.</param>
    /// <returns>Flag whether the file was successfully imported.</returns>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool ImportFile(FileDescriptor theFileDescriptor, out string theTimeString)
    {
      theTimeString = string.Empty;
      // A null or invalid descriptor fails at once and leaves the time string empty.
      if (theFileDescriptor == null || !theFileDescriptor.IsValid)
      {
        return false;
      }

      string key = theFileDescriptor.ToString();
      // Only files that were added to the preview data can be imported, because the prepared model
      // comes from myData.
      if (!this.myData.ContainsKey(key))
      {
        return false;
      }

      string filename = theFileDescriptor.FileName;
      string shortName = Path.GetFileName(filename);

      Profiler profiler;
      ProfilingController.Instance.CreateProfilerByName(TranslationController.format(ObjectInfo.Getkey(107072), this, shortName), out profiler);
      profiler.StartMeasurement();

      ImportModelDescriptor mydata = this.myData[key];
      // A ReimportGroup other than -1 marks a reimport. The objects of that group, plus related
      // toolpaths when the flag is set, are deleted before the new data is saved.
      if (mydata.ReimportGroup != -1)
      {
        IList<int> objectsToDelete = this.getAffectedObjects(mydata.ReimportGroup);
        if (this.myIsReimportToDeleteToolpaths)
        {
          this.checkRelatedToolpaths(objectsToDelete, anObject => this.addRelatedToolpath(anObject, objectsToDelete));
        }

        IList<int> notDeleted;
        ((OccDocument)GALDELIO.Core.UI.UILogicController.Document).DeleteObjects(objectsToDelete, new List<int>(), out notDeleted);
      }

      var parameters = new List<string>();
      if (mydata.Parameters != null && mydata.Parameters.Length > 0)
      {
        parameters.AddRange(mydata.Parameters);
      }

      IntPtr apertureVector = IntPtr.Zero;
      // The aperture vector built while previewing is reused. Otherwise it is built from the
      // file's apertures and cached on the descriptor. With no apertures it stays IntPtr.Zero.
      if (mydata.PreviewLoaded)
      {
        apertureVector = mydata.ApertureVector;
      }
      else
      {
        var apertures = this.getFileApertures(theFileDescriptor);
        if (apertures != null && apertures.Count > 0)
        {
          apertureVector = this.myImportAlgo.ConvertToApertureVector(apertures, mydata.DataModel);
          mydata.ApertureVector = apertureVector;
        }
      }

      bool useFileLayers;
      string layerOrTemplate = this.myForm.GetSelectedLayer(filename, out useFileLayers);
      // Layer and platine files always keep their own layers, whatever the form selected.
      if (isLayerFile(theFileDescriptor) || isPlatineFile(theFileDescriptor))
      {
        useFileLayers = true;
      }

      bool isMatched = false;
      // Matched settings override the form. A matched layer or template also turns off file
      // layers.
      if (mydata.Matched != null && !string.IsNullOrEmpty(mydata.Matched.LayerOrTemplate))
      {
        useFileLayers = false;
        layerOrTemplate = mydata.Matched.LayerOrTemplate;
        isMatched = true;
      }

      // The aperture list name falls back to the file name without its path. A form selection
      // overrides it, and a matched aperture list overrides both.
      string apertureList = shortName;
      ApertureListDescriptorObject selectedApertureList = this.myForm.GetSelectedApertureList(filename);
      if (selectedApertureList != null)
      {
        apertureList = selectedApertureList.Name;
      }

      if (mydata.Matched != null && !string.IsNullOrEmpty(mydata.Matched.ApertureList))
      {
        apertureList = mydata.Matched.ApertureList;
        isMatched = true;
      }

      if (isMatched)
      {
        GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.info, TranslationController.format(ObjectInfo.Getkey(107106), this, filename, mydata.Matched));
      }

      bool success = false;
      bool outOfMemoryHappened = false;

      try
      {
        GALDELIO.Core.UI.Common.PreferencesController preferencesController = GALDELIO.Core.UI.UILogicController.PreferencesController;
        bool pixelChanged = true;
        // If preference 1049 is absent, the resolution from preference 1037 is always applied.
        if (preferencesController.IsValueFound(null, 1049))
        {
          pixelChanged = preferencesController.GetBoolValue(null, 1049);
        }

        if (pixelChanged)
        {
          double theResolution = preferencesController.GetDoubleValue(null, 1037);
          myImportAlgo.SetResolution(mydata.DataModel, theResolution);
        }

        if (theFileDescriptor.IsGerberX2)
        {
          // GerberX2 layer renames are applied only when the file's own layers are kept.
          if (useFileLayers)
          {
            this.myImportAlgo.RenameLayers(mydata.DataModel, this.myLayerRenames);
          }
        }

        success = this.myImportAlgo.Save(filename, theFileDescriptor.Format.ToString(), parameters, mydata.DataModel, layerOrTemplate, useFileLayers, apertureList, apertureVector, mydata.ReimportGroup);
      }
      catch (OutOfMemoryException)
      {
        GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.error, TranslationController.tr(ObjectInfo.Getkey(107172), this));
        success = false;
        outOfMemoryHappened = true;
      }
      catch (Exception e)
      {
        GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.error, TranslationController.tr(ObjectInfo.Getkey(107232), this), e);
        success = false;
      }

      // The measured time covers the group deletion, the aperture conversion and the save,
      // including failed saves.
      long longTime = profiler.StopMeasurement();

      theTimeString = Profiler.ConvertTicksToString(longTime, Profiler.MyTimeResolutionFormatInfo.Milliseconds);

      // The algorithm's error text is added as a warning only when no out-of-memory message was
      // already shown.
      if (!success && !outOfMemoryHappened)
      {
        GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.warning, this.myImportAlgo.ErrorMessage);
      }

      return success;
    }

    /// <summary>
    /// Compacting of vectors, groups and polygons.
    /// </summary>
    /// <param name="theObjects">IDs of the objects to be compacted are stored here.</param>
    /// <returns>Flag whether compacting was successful.</returns>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool CompactData(List<int> theObjects)
    {
      bool success = false;
      bool outOfMemoryHappened = false;
      try
      {
        // The same preference 1037 that sets the import resolution serves as the compaction
        // accuracy.
        double accuracy = GALDELIO.Core.UI.UILogicController.PreferencesController.GetDoubleValue(null, 1037);
        success = this.myImportAlgo.CompactModel(theObjects, accuracy);
      }
      catch (OutOfMemoryException)
      {
        GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.error, TranslationController.tr(ObjectInfo.Getkey(107290), this));
        success = false;
        outOfMemoryHappened = true;
      }
      catch (Exception e)
      {
        GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.error, TranslationController.tr(ObjectInfo.Getkey(107350), this), e);
        success = false;
      }

      // The algorithm error is shown only if no out of memory message was shown before.
      if (!success && !outOfMemoryHappened)
      {
        GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.warning, this.myImportAlgo.ErrorMessage);
      }

      return success;
    }

    /// <summary>
    /// Displays import information in a messagebox.
    /// </summary>
    /// <param name="theFileDescriptor">Descriptor of the file.</param>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void DisplayImportInformation(FileDescriptor theFileDescriptor)
    {
      // The check of the import result does all the work for the given file.
      this.checkImportResult(theFileDescriptor);
    }
  }
}
