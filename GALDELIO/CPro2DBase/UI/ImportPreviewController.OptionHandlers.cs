using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.CPro2DBase.UI {
  /// <summary>
  /// Handles preview and layer colors.
  /// </summary>
  public partial class ImportPreviewController : IDisposable {
    /// <summary>
    /// Called when the form elements change which affect the preview.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void onGerberOptionsChanged(object sender, EventArgs e)
    {
      // Get the selected files.
      string[] fileNames = myForm.SelectedFiles;
      if (fileNames == null || fileNames.Length == 0)
        return;

      // DoEvents lets the wait cursor show before the blocking reload starts; it is turned off
      // again only on the normal exit path.
      Application.UseWaitCursor = true;
      Application.DoEvents();

      // Progress is counted in files, so every selected file advances it by one, including files
      // that are not Gerber and are skipped.
      myForm.Progressable.Reset(GALDELIO.Core.Utility.TranslationController.tr("", myForm), fileNames.Length);

      IList<string> gerberParameters = new List<string>(myForm.GerberOptions);
      int progress = 0;
      bool x2Layers = false;

      for (int i = 0; i < fileNames.Length; i++) {
        // Get a filename.
        string fileName = fileNames[i];

        CPro2DBase.OCC.Algo.FormatDescriptor format = myForm.GetFileFormat(fileName);

        FileDescriptor file = new FileDescriptor(fileName, format);

        if (file.IsGerber) {
          // Get the parameters of the format.
          string[] parameters = myForm.GetDefaultParameters(format);

          string key = file.ToString();
          // Parameters already stored for this file take precedence over the defaults of its
          // format, so earlier per-file settings survive the merge with the dialog's Gerber
          // options.
          if (myData.ContainsKey(key)) {
            parameters = myData[key].Parameters;
          }

          parameters = mergeParameters(gerberParameters, parameters);

          // The flag is OR-ed across the loop, so a single X2 file is enough to trigger the rename
          // once after all files are loaded.
          x2Layers |= checkGerberX2Layers(file, parameters);

          LoadFile(file, parameters, myForm.GetSelectedApertureList(fileName));
        }

        myForm.Progressable.SetValue(++progress);
      }

      myForm.Progressable.Reset();

      if (x2Layers) {
        // Currently we did not found a way to perform this 
        // step silently after the file is actually loaded. 
        // But this is necessary in order to preserve the 
        // correct order of the files.
        renameGerberX2Layers();
      }

      // Reset the apertures shown flag.
      myAperturesShown = false;

      // Reset the preview flag.
      myPreviewShown = false;

      // The preview and apertures flags were cleared first so that this call redraws the current
      // machine file from the reloaded data.
      displayFileContent(new FileDescriptor(myForm.CurrentFile, myForm.CurrentFormat), false);

      Application.UseWaitCursor = false;
      Application.DoEvents();
    }

    /// <summary>
    /// Called when the form elements change which affect the aperture preview.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void onApertureChanged(object sender, EventArgs e)
    {
      CPro2DBase.OCC.Algo.ApertureDescriptorObject descriptor = sender as CPro2DBase.OCC.Algo.ApertureDescriptorObject;

      // Only used for aperture user values
      if (descriptor == null)
        return;

      // Get the selected aperture list
      ApertureListDescriptorObject selectedList = myForm.CurrentApertureList;

      // An unnamed list or one not held in myApertureLists is not edited, but the files that use
      // it are still marked for reload below.
      if (!string.IsNullOrEmpty(selectedList.Name) && myApertureLists.ContainsKey(selectedList)) {
        IList<CPro2DBase.OCC.Algo.ApertureDescriptorObject> apertures = myApertureLists[selectedList];

        foreach (CPro2DBase.OCC.Algo.ApertureDescriptorObject aperture in apertures) {
          // Check if the aperture to update is found
          if (aperture.Name != descriptor.Name)
            continue;

          aperture.Type = descriptor.Type;
          aperture.Rotation = descriptor.Rotation;
          aperture.Dimension = descriptor.Dimension;
          break;
        }

        // The aperture list file needs to be reloaded.
        string listFileName = selectedList.FileName;
        FileDescriptor listFile = new FileDescriptor(listFileName, myForm.GetFileFormat(listFileName));

        string listKey = listFile.ToString();
        if (myData.ContainsKey(listKey))
          myData[listKey].PreviewLoaded = false;
      }

      string[] fileNames = myForm.SelectedFiles;

      if (fileNames != null && fileNames.Length > 0) {
        for (int i = 0; i < fileNames.Length; i++) {
          string fileName = fileNames[i];

          // Get aperture list
          ApertureListDescriptorObject apertureList = myForm.GetSelectedApertureList(fileName);

          // Only the files which use the selected aperture list
          if (apertureList != selectedList)
            continue;

          FileDescriptor file = new FileDescriptor(fileName, myForm.GetFileFormat(fileName));

          string key = file.ToString();

          // Clearing PreviewLoaded leaves the actual reload to the next displayFileContent call
          // instead of reloading each file here.
          if (myData.ContainsKey(key))
            myData[key].PreviewLoaded = false;
        }
      }

      // Reset the preview flag.
      myPreviewShown = false;

      displayFileContent(new FileDescriptor(myForm.CurrentFile, myForm.CurrentFormat), false);
    }

    /// <summary>
    /// Called when a file is added/removed from/to the files selection or the files are ordered.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void onCurrentLayerChanged(object sender, EventArgs e)
    {
      FileDescriptor file = new FileDescriptor(myForm.CurrentFile, myForm.CurrentFormat);

      if (isApertureList(file)) {
        Application.UseWaitCursor = true;
        Application.DoEvents();

        // The configuration is read before and after the reload. If it is unchanged, only the
        // dependent Gerber files are reloaded. If it changed, the aperture lists are rebuilt.
        string parameters = getConfiguration(file);
        LoadFile(file);
        string loadedParameters = getConfiguration(file);

        string[] fileNames = myForm.LoadedFiles;

        if (fileNames != null && fileNames.Length > 0) {
          if (loadedParameters == parameters) {
            // Reload the files which use this aperture list.
            List<string> loadedFiles = new List<string>();

            for (int i = 0; i < fileNames.Length; i++) {
              string fileName = fileNames[i];

              ApertureListDescriptorObject apertureList = myForm.GetSelectedApertureList(fileName);

              if (apertureList == null || !myApertureLists.ContainsKey(apertureList))
                continue;

              // Only files whose aperture list comes from the current machine file are reloaded.
              if (!string.Equals(apertureList.FileName, myForm.CurrentFile))
                continue;

              FileDescriptor gerberFile = new FileDescriptor(fileName, myForm.GetFileFormat(fileName));

              // LoadFile runs before the IsGerber check, so a file that is not Gerber is still
              // loaded but is left out of UpdateLoaded.
              if (LoadFile(gerberFile, apertureList) && gerberFile.IsGerber)
                loadedFiles.Add(fileName);
            }

            if (loadedFiles.Count > 0)
              UpdateLoaded(loadedFiles);
          }
          else {
            updateApertureLists(parameters, myForm.LoadedFiles, true);
            updateDependentFiles();
          }
        }

        myAperturesShown = false;

        displayFileContent(file, false);

        Application.UseWaitCursor = false;
        Application.DoEvents();
        return;
      }

      if (file.IsGerber) {
        // Get the parameters to use for the import operation.
        string[] importParameters = myForm.GerberOptions;

        if (importParameters != null && importParameters.Length > 0) {
          // The first Gerber parameter is taken as "name:value"; everything after the first ':'
          // must parse as a boolean. When it is true, it is reset to false and written back to the
          // form.
          string value = importParameters[0].Substring(importParameters[0].IndexOf(':') + 1);

          if (Convert.ToBoolean(value)) {
            importParameters[0] = importParameters[0].Substring(0, importParameters[0].IndexOf(':') + 1) + false.ToString();
            myForm.GerberOptions = importParameters;
          }
        }
      }

      string key = file.ToString();

      // Files without preview data get no layer or colour assignment.
      if (!myPreviewData.ContainsKey(key))
        return;

      string layer;
      bool directAliasing;

      // Get the file destination
      getFileDestinationLayer(file, out layer, out directAliasing);

      // A layer seen for the first time gets the default colour for both aliased and aliasing, and
      // the full colour set is pushed to the preview again.
      if (!myLayerColors.ContainsKey(layer)) {
        CPro2DBase.OCC.Algo.LayerColorDescriptor layerColor = new CPro2DBase.OCC.Algo.LayerColorDescriptor(layer);
        layerColor.DrawnColor = myDefaultLayerColor;
        layerColor.FlashColor = myDefaultLayerColor;

        myLayerColors[layer] = layerColor;

        myPreview.SetLayerColors(myLayerColors.Values
                                              .ToList());
      }

      myPreview.SetLayer(myPreviewData[key], layer, directAliasing);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void onSelectedStateChanged(object sender, EventArgs e)
    {
      FileDescriptor file = new FileDescriptor(myForm.CurrentFile, myForm.CurrentFormat);

      // Changing the selected state only matters for aperture list files, because it rebuilds the
      // lists that other files depend on.
      if (!isApertureList(file))
        return;

      string parameters = getConfiguration(file);
      updateApertureLists(parameters, myForm.LoadedFiles, true);
    }
  }
}
