using System;
using System.Collections.Generic;
using System.IO;

using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;

using GALDELIO.CPro2DBase.OCC.Algo;

namespace GALDELIO.CPro2DBase.UI {
   /// <summary>
   /// Handles the import preview by managing the files. It slices structures into layers, builds an assignment
   /// of file objects to machine layers and programs. More at <see cref="FormImport"/>.
   /// </summary>
   public partial class ImportPreviewController : IDisposable
      {

      #region ** private methods

      /// <summary>
      /// Checks if the import failed because of a non-available layer. If so, an according logging message is created.
      /// </summary>
      /// <param name="theFileDescriptor">File descriptor of the file to import.</param>
      /// <returns>Returns <c>False</c> if the operation failed because of a non-available layer.</returns>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private Boolean checkImportResult(FileDescriptor theFileDescriptor){
         Boolean theResult = true;

         // Only layer files that already have stored data are checked. The first "Output="
         // parameter found ends the scan.
         if (isLayerFile(theFileDescriptor)) {
            String theKey = theFileDescriptor.ToString();
            if (myData.ContainsKey(theKey)) {
               foreach (string theParam in myData[theKey].Parameters) {
                  if(theParam.Contains("Output=")) {
                     theResult = false;

                     # region *** logging info
                     UILogicController.MessageController.AddMessage(MSG_TYPE.MESSAGE,
                        String.Format(
                        Strings.ResourceManager.GetString("LAYER_ERROR_SELECTED"),
                        this,
                        (theFileDescriptor.FileName)));
                     #endregion

                     break;
                     }
                  }
               }
            }
         return theResult;
         }

      /// <summary>
      /// Loads a file for use in the file and layer import dialog.
      /// </summary>
      /// <param name="theFileDescriptor">A description of the file to load.</param>
      /// <returns><c>True</c> if the file was loaded successfully. <c>False</c> otherwise.</returns>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private Boolean LoadFile(FileDescriptor theFileDescriptor) {

         #region ** check input parameter
         // Null and unsupported files are rejected before any form or import state is touched.
         if (theFileDescriptor == null) return false;
         if (!IsValidFile(theFileDescriptor)) return false;
         #endregion

         // A first load uses the default parameters of the file's format and no replacement
         // aperture list.
         String[] theParamList = myForm.GetDefaultParameters(theFileDescriptor.Format);
         return LoadFile(theFileDescriptor, theParamList, null );

      }

      /// <summary>
      /// Loads a file for use in the file and layer import dialog.
      /// </summary>
      /// <param name="theFileDescriptor">A description of the file to load.</param>
      /// <param name="theApertureList">The apertures of this list supersede the apertures of the input file.
      /// If it is null, the apertures inside the input file are used.</param>
      /// <returns><c>True</c> if the file was loaded successfully. <c>False</c> otherwise.</returns>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private Boolean LoadFile(FileDescriptor theFileDescriptor, ApertureListDescriptorObject theApertureList ) {
         String theFileName = null;
         String[] theParamList = null;

         #region ** check input parameter
         if (theFileDescriptor == null) 
            return false;
         if (!IsValidFile(theFileDescriptor)) 
            return false;
         #endregion

         #region ** read the parameters
         // checks if the parameter string already contains setting parameters (e.g. reload)
         theFileName = theFileDescriptor.ToString();
         // On a reload the parameters already stored for this file win over the format defaults.
         if (myData.ContainsKey(theFileName)) {
            theParamList = myData[theFileName].Parameters;
            }
         else
            theParamList = myForm.GetDefaultParameters(theFileDescriptor.Format);
         #endregion

         #region ** preserve the file apertures
         // Parameters stored for the chosen aperture list are merged into the file's parameters.
         // This only happens when that list is known to this controller and has been loaded
         // itself.
         if ( theApertureList != null && myApertureLists.ContainsKey(theApertureList)) {
            String theApertureListName = theApertureList.ToString();
            FileDescriptor theApertureListDescriptor = new FileDescriptor(theApertureListName, myForm.GetFileFormat(theApertureListName));
            if (isApertureList(theApertureListDescriptor)) {
               String theApertureListKey = theApertureListDescriptor.ToString();
               if (myData.ContainsKey(theApertureListKey)) {
                  theParamList = mergeParameters(myData[theApertureListKey].Parameters, theParamList);
                  #region ** Excel
                  // Excel files need their merged parameters adjusted before loading.
                  if (IsExcellonFile(theFileDescriptor))
                     adjustExcelParameters(ref theParamList);
                  #endregion
                  }
               }
            }
         #endregion

         return LoadFile(theFileDescriptor, theParamList, theApertureList);
         }

      #endregion

      #region ** public methods

      /// <summary>
      /// Loads the apertures defined inside the fileDescriptor and adds them to the file descriptor.
      /// The aperture lists of the fileDescriptor add defined apertures to the file aperture list.
      /// </summary>
      /// <param name="theFileDescriptor">The file/aperture list to load.</param>
      /// <param name="theParamList">The list of parameters.</param>
      /// <param name="theApertureList">The apertures of this list supersede the apertures of the input file.</param>
      /// <returns><c>True</c> if the file was loaded successfully, <c>False</c> otherwise.</returns>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public Boolean LoadFile(FileDescriptor theFileDescriptor, String[] theParamList, ApertureListDescriptorObject theApertureList) {
         // -1 keeps the reimport group of an already loaded file.
         return LoadFile(theFileDescriptor, theParamList, theApertureList, -1);
         }

      /// <summary>
      /// Loads the apertures defined inside the fileDescriptor and adds them to the file descriptor.
      /// The aperture lists of the fileDescriptor add defined apertures to the file aperture list.
      /// </summary>
      /// <param name="theFileDescriptor">The file/aperture list to load.</param>
      /// <param name="theParamList">The list of parameters.</param>
      /// <param name="theApertureList">The apertures of this list supersede the apertures of the input file.</param>
      /// <param name="theReimportGroup">The reimport group of the file. If it is -1, the group of an already loaded file is kept.</param>
      /// <returns><c>True</c> if the file was loaded successfully, <c>False</c> otherwise.</returns>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public Boolean LoadFile(FileDescriptor theFileDescriptor, String[] theParamList, ApertureListDescriptorObject theApertureList, Int32 theReimportGroup) {

         #region ** check input parameter
         if (theFileDescriptor == null)
            return false;
         if (!IsValidFile(theFileDescriptor))
            return false;
         #endregion

         String theFileName = theFileDescriptor.FileName;
         FormatDescriptor theFormat = theFileDescriptor.Format;

         #region ** register the file at the form
         // A file unknown to the form is registered first. The load stops if the form refuses it.
         if (myForm.GetFileFormat(theFileName) == null) {
            if (!myForm.AddFile(theFileName, theFormat, 15, null))
               return false;
            }
         #endregion

         IMessageController theMessageController = UILogicController.MessageController;

         #region ** API import part
         Boolean theSuccessFlag = false;
         IntPtr theDataModel = IntPtr.Zero;
         IList<String> theLayers = null;
         IList<ApertureListDescriptorObject> theApertureLists = null;
         Boolean theLayerSelectable = true;
         Boolean theApertureListSelectable = true;
         String theHeaderInfo = "";
         Int32 theInfoValue = 0;
         IList<String> theParameters = new List<String>();
         // Works on a copy, so the importer can change its own parameter list by ref without
         // touching the caller's array.
         if (theParamList != null && theParamList.Length > 0) {
            ((List<String>)theParameters).AddRange(theParamList);
            }
         #endregion

         String theDataKey = theFileDescriptor.ToString();
         // The file's current apertures are cleared here and kept in this list, so they can be
         // merged back after a successful load when aperture lists are selectable.
         IList<ApertureDescriptorObject> theFileApertures = clearFileApertures(theFileName);
         ImportAssignmentDescriptor theAssignment = findImportAssignment(theFileName, theFormat.Name);

         #region ** check layer and template selection
         String theSelectedLayer = String.Empty;
         if (myData.ContainsKey(theDataKey)) {
            Boolean theIsDefault = false;
            theSelectedLayer = myForm.GetSelectedLayer(theFileName, out theIsDefault);
            // A default selection, or one equal to the bare file name, counts as no explicit
            // choice, so the assignment or the first template can take over below.
            if (theIsDefault || String.Equals(Path.GetFileName(theFileName), theSelectedLayer))
               theSelectedLayer = String.Empty;
            }
         #endregion

         #region ** import the model
         // Aperture lists are loaded through a separate path. A file with no format identifier
         // that is not an aperture list is not loaded at all, so the success flag stays false.
         if (String.IsNullOrEmpty(theFormat.Format) || isApertureList(theFileDescriptor)) {
            if (isApertureList(theFileDescriptor)) {
               // get layers
               if (myData.ContainsKey(theDataKey) && myData[theDataKey].Layers != null)
                  theLayers = myData[theDataKey].Layers;
               else
                  theLayers = myImportAlgo.GetTemplates(theFileName);

               // A remembered selection that is no longer among the templates is discarded.
               if (!theLayers.Contains(theSelectedLayer))
                  theSelectedLayer = String.Empty;

               // Fallback order is the stored assignment's layer or template first, then the first
               // template found.
               if (String.IsNullOrEmpty(theSelectedLayer)) {
                  if (theAssignment != null && !String.IsNullOrEmpty(theAssignment.LayerOrTemplate))
                     theSelectedLayer = theAssignment.LayerOrTemplate;
                  else if (theLayers != null && theLayers.Count > 0)
                     theSelectedLayer = theLayers[0];
                  }

               theSuccessFlag = myImportAlgo.LoadApertureList(
                  theFileName,
                  theSelectedLayer,
                  out theParameters,
                  out theDataModel,
                  out theApertureLists,
                  out theLayerSelectable,
                  out theApertureListSelectable,
                  out theHeaderInfo,
                  out theInfoValue);
               }
            }
         else {
            // Exceptions from the importer are logged and turned into a failed load, so the dialog
            // still gets its file info update below.
            try {
               theSuccessFlag = myImportAlgo.Load(      // dataimport here
                  theFileName,
                  theFormat.Name,
                  theFormat.Format,
                  ref theParameters,
                  out theDataModel,
                  out theApertureLists,
                  out theLayers,
                  out theLayerSelectable,
                  out theApertureListSelectable);
               }
            catch (Exception theException) {
               theMessageController.AddMessage(MSG_TYPE.ERROR,
                  String.Format(Strings.ResourceManager.GetString("SET_ERROR_RFIR"),
                  this), theException);
               theSuccessFlag = false;
               }
            }
         #endregion

         #region ** finalise the file descriptors and description parameter

         // link the preview model
         ImportModelDescriptor importModelDescriptor = new ImportModelDescriptor();
         importModelDescriptor.DataModel = theDataModel;
         importModelDescriptor.Info = theHeaderInfo;
         importModelDescriptor.PreviewLoaded = false;
         // Layer and aperture list choices are only offered when the load succeeded, even if the
         // importer reported them as selectable.
         importModelDescriptor.LayerSelectable = theLayerSelectable ? theSuccessFlag : false;
         if (theLayers != null && theLayers.Count > 0) {
            importModelDescriptor.Layers = new string[theLayers.Count];
            theLayers.CopyTo(importModelDescriptor.Layers, 0);
            }
         // Drops the remembered layer when no layer can be chosen, so the layer list below is
         // filled without a selection.
         if (!importModelDescriptor.LayerSelectable)
            theSelectedLayer = String.Empty;
         importModelDescriptor.ApertureListSelectable = theApertureListSelectable ? theSuccessFlag : false;
         if (theApertureLists != null && theApertureLists.Count > 0) {
            importModelDescriptor.ApertureLists = new ApertureListDescriptorObject[theApertureLists.Count];
            theApertureLists.CopyTo(importModelDescriptor.ApertureLists, 0);
            }
         importModelDescriptor.Parameters = mergeParameters(theParameters, theParamList);

         #region ** adjust description
         // A layer file that reported no layers cannot offer a layer choice, so its first
         // PARAMETER_KEY entry is switched off. Only the first matching entry is changed.
         if (isLayerFile(theFileDescriptor) && (importModelDescriptor.Layers == null || importModelDescriptor.Layers.Length == 0)) {
            for (int theI = 0; theI < importModelDescriptor.Parameters.Length; ++theI) {
               String theParam = importModelDescriptor.Parameters[theI];
               if (theParam.StartsWith("PARAMETER_KEY")) {
                  // Keeps the text up to and including the first colon and sets the value to
                  // "false". For example, "PARAMETER_KEY:true" becomes "PARAMETER_KEY:false". If
                  // there is no colon, the whole entry becomes "false".
                  importModelDescriptor.Parameters[theI] = theParam.Substring(0, theParam.IndexOf(':') + 1) + false.ToString().ToLower();
                  break;
                  }
               }
            }
         #endregion

         importModelDescriptor.Matched = theAssignment;
         importModelDescriptor.IsDefined = false;
         // Only a successful load can count as defined.
         if (theSuccessFlag) {
            // A layer file needs both a layer or template and an aperture list in its stored
            // assignment, whatever the selectable flags say.
            if (isLayerFile(theFileDescriptor)) {
               if (importModelDescriptor.Matched != null
                  && !String.IsNullOrEmpty(importModelDescriptor.Matched.LayerOrTemplate)
                  && !String.IsNullOrEmpty(importModelDescriptor.Matched.ApertureList)) {
                  importModelDescriptor.IsDefined = true;
                  }
               }
            else {
               // Other files start out defined and lose that state only for a choice they offer
               // but that the assignment leaves empty.
               importModelDescriptor.IsDefined = true;
               if (importModelDescriptor.LayerSelectable) {
                  if (importModelDescriptor.Matched == null || String.IsNullOrEmpty(importModelDescriptor.Matched.LayerOrTemplate))
                     importModelDescriptor.IsDefined = false;
                  }
               if (importModelDescriptor.ApertureListSelectable) {
                  if (importModelDescriptor.Matched == null || String.IsNullOrEmpty(importModelDescriptor.Matched.ApertureList))
                     importModelDescriptor.IsDefined = false;
                  }
               }
            }

         importModelDescriptor.ReimportGroup = theReimportGroup;
         if (myData.ContainsKey(theDataKey)) {
            // Release the preview model of the previous load before replacing the entry, so a
            // reload does not keep two native models alive for one key.
            myImportAlgo.DeleteModel(myData[theDataKey].DataModel);
            // A reimport group of -1 means the caller gave no group, so a reloaded file keeps the
            // group it already had.
            if (importModelDescriptor.ReimportGroup == -1)
               importModelDescriptor.ReimportGroup = myData[theDataKey].ReimportGroup;
            myData[theDataKey] = importModelDescriptor;
            }
         else if (theSuccessFlag) {
            // A failed first load is never stored. A failed reload still replaces the stored
            // entry, so the old model is released and IsDefined is false.
            myData.Add(theDataKey, importModelDescriptor);
            }

         #endregion

         if (!theSuccessFlag) {
            // Files without a format identifier give no importer message to show.
            if (!String.IsNullOrEmpty(theFormat.Format))
               theMessageController.AddMessage(MSG_TYPE.WARNING, myImportAlgo.ErrorMessage);
            // Marks the file as not loaded with an empty info text, so the dialog shows the
            // failure.
            myForm.DisplayFile(theFileName, false, 15, "", 0);
            return theSuccessFlag;
            }

         // Logs a message when stored parameters of a layer file contain an "Output=" entry. The
         // return value is not used here.
         checkImportResult(theFileDescriptor);

         # region *** logging info
         theMessageController.AddMessage(MSG_TYPE.MESSAGE,
            String.Format(Strings.ResourceManager.GetString("IMPORT_FILE_INFO"),
            this, theFileDescriptor.FriendlyName));
         #endregion

         #region ** apertures of the file
         collectFileApertures(theFileDescriptor);
         if (importModelDescriptor.ApertureListSelectable && theFileApertures != null && theFileApertures.Count > 0) {
            mergeApertures(theFileName, theFileApertures);
            }
         #endregion

         #region ** file info
         // Importers that give no header info get a size text instead. It is built from the model
         // box width and height, converted to the current length unit and rounded to its number of
         // decimals, for example "12.5 8.25" followed by the unit name.
         if (String.IsNullOrEmpty(importModelDescriptor.Info)) {
            Double theX, theY, theWidth, theHeight;
            myImportAlgo.GetModelBox(theDataModel, getFileApertures(theFileDescriptor, theApertureList), out theX, out theY, out theWidth, out theHeight);
            Int32 theDecimals = NumberProvider.GetDefaultPrecision(MeasureType.Length);
            importModelDescriptor.Info = String.Format("{0} {1} {2}",
               Math.Round(UnitSystem.ConvertToUserValue(theWidth, MeasureType.Length), theDecimals),
               Math.Round(UnitSystem.ConvertToUserValue(theHeight, MeasureType.Length), theDecimals),
               UnitSystem.GetUnitNotation(MeasureType.Length));
            }
         // The sort order depends on the format and the info text.
         myForm.DisplayFile(theFileName, true, getFileOrder(theFormat, importModelDescriptor.Info), importModelDescriptor.Info, theInfoValue);
         #endregion

         // Gerber X2 layers are renamed only when the file actually reported layers.
         if (IsGerberX2File(theFileDescriptor) && importModelDescriptor.Layers != null && importModelDescriptor.Layers.Length > 0) {
            renameGerberX2Layers(theFileName);
            }
         InfoFileLayerList(theFileDescriptor, theSelectedLayer);
         InfoFileApertureLists(theFileDescriptor, theApertureList);

         return theSuccessFlag;
         }

      #endregion
      }
   }
