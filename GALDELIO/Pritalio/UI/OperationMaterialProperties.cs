/*
 * Keeps the stock material's width, height, depth and material choice in the preferences, lets the
 * user edit them in a dialog, and draws the material outline in every 2D view. startOperation
 * fills the reused form from the stored values, else from the stored defaults, else from 100 x 100
 * x 10. After OK it writes the preferences inside a transaction, rebuilds the 2.5D BReps, resets
 * the placement and redraws the outline. initMaterial picks the material through a chain of
 * fallbacks and reports whether it had to substitute one. The static helpers read the same
 * preference keys for other callers, and CheckMaterialSize can defer a second check until the main
 * frame is shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using GALDELIO.Core;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.ToolLibrary.Enumerations;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.UI;

namespace GALDELIO.Pritalio.UI
{
   /// <summary>
   /// initial the material properties.
   /// </summary>
   partial class OperationMaterialProperties : OperationTransaction, IParameterizable
   {
        /// <summary>
        /// A single dialog instance, created in the constructor and reused by every startOperation
        /// call and by SetParameter.
        /// </summary>
        private FormMaterialProperties myForm;
        /// <summary>
        /// Starts at -1. After each presentation update it holds the handle created for the last 2D
        /// view enumerated.
        /// </summary>
        private int myMaterialPrsCAMView;
        /// <summary>
        /// Maps each 2D view to its own temporary primitive handle, so the next update can erase
        /// and remove the old outline before creating a new one.
        /// </summary>
        private Dictionary<IDisplayView, int> myMaterialPrsByView = new Dictionary<IDisplayView, int>();
        private GALDELIOToolLibrary myToolLibrary;

        public OperationMaterialProperties()
            : base((int)OperationID.MaterialProperties)
        {
            // -1 marks "no primitive yet". updateCAMMaterialPresentation uses the same value for a
            // view it has no handle for.
            myMaterialPrsCAMView = -1;

            myForm = new FormMaterialProperties();
            myToolLibrary = UILogicController.InstanceRP.ToolLibrary;
        }
      #region public methods

      /// <summary>
      /// Check if the material size and a valid material are defined.
      /// </summary>
      /// <param name="theIsQuietMode">If true, display no warning message.</param>
      /// <param name="theIsUpdatePresentation">Updates the material presentation.</param>
      public static bool CheckMaterialProperties(bool theIsQuietMode, bool theIsUpdatePresentation)
      {
         // Starts true, so a missing operation instance or a non-3D job counts as valid.
         bool lMaterialSizeValid = true;
         OperationMaterialProperties lOperation = UILogicController.OperationStack.GetOperation((int)OperationID.MaterialProperties) as OperationMaterialProperties;
         // The static method reaches the tool library and the presentation through the registered
         // operation instance. Without one, or for a non-3D job, it skips all checks and returns
         // true.
         if (null == lOperation || !MachineProcessDatas.Is3DJob)
            return lMaterialSizeValid;

         PreferencesController lPreferencesController = UILogicController.PreferencesController;

         // All four keys must exist. If any is missing, the else branch returns false without a
         // warning, even outside quiet mode.
         if (lPreferencesController.IsValueFound(null, PreferenceKeys.MaterialWidth) &&
             lPreferencesController.IsValueFound(null, PreferenceKeys.MaterialHeight) &&
             lPreferencesController.IsValueFound(null, PreferenceKeys.MaterialDepth) &&
             lPreferencesController.IsValueFound(null, PreferenceKeys.MaterialGUID))
         {
            String lMaterialGUID = lPreferencesController.GetStringValue(null, PreferenceKeys.MaterialGUID);
            Material lToolLibraryMaterial = lOperation.myToolLibrary.ToolDataHandler.FindMaterial(lMaterialGUID);
            // The result depends only on whether the stored GUID resolves to a valid library
            // material. The size values are checked only for presence, not for their values.
            lMaterialSizeValid = Material.IsValid(lToolLibraryMaterial);

            if (false == theIsQuietMode && false == lMaterialSizeValid)
            {
               UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, TranslationController.tr("MSG_NO_DEFINED_MATERIAL", lOperation));
            }
         }
         else
         {
            lMaterialSizeValid = false;
         }

         // The outline is redrawn only when the check passed and the caller asked for it.
         if (lMaterialSizeValid && theIsUpdatePresentation)
            lOperation.updateCAMMaterialPresentation();

         return lMaterialSizeValid;
      }

      // --------------------------------------------------------------------------------
      /// <summary>
      /// Update the material presentation. If the material size is not defined in quiet mode,
      /// the presentation is checked again when the main frame is shown.
      /// </summary>
      /// <param name="theIsQuietMode">Don't show a warning, the user is warned later.</param>
      public bool CheckMaterialSize(bool theIsQuietMode)
      {
         bool lMaterialSizeValid = true;

         // Unlike CheckMaterialProperties, a non-3D job makes this method return false.
         if (!MachineProcessDatas.Is3DJob)
            return false;

         PreferencesController lPreferences = UILogicController.PreferencesController;

         // Only the three size keys are checked here; the material GUID is not.
         if (!(lPreferences.IsValueFound(null, PreferenceKeys.MaterialWidth) &&
               lPreferences.IsValueFound(null, PreferenceKeys.MaterialHeight) &&
               lPreferences.IsValueFound(null, PreferenceKeys.MaterialDepth)))
         {
            lMaterialSizeValid = false;
            // In quiet mode the check is repeated once the main frame is shown. A non-quiet call
            // with missing sizes just returns false without subscribing.
            if (theIsQuietMode)
            {
               // Update presentation at MainFrame.Shown event.
               UILogicController.MainFrame.Shown += new EventHandler(MainFrame_Shown);
            }
         }

         // The presentation is updated whatever the result. With missing sizes,
         // updateCAMMaterialPresentation replaces the primitive and returns before drawing
         // anything.
         updateCAMMaterialPresentation();
         return lMaterialSizeValid;
      }

      // --------------------------------------------------------------------------------
      void MainFrame_Shown(object sender, EventArgs e)
      {
         // Unsubscribing first makes the handler run once per subscription. The retry passes
         // false, so it never subscribes again.
         UILogicController.MainFrame.Shown -= new EventHandler(MainFrame_Shown);

         // The retry happens only while a machine is connected; otherwise the handler does nothing
         // more.
         if (UILogicController.InstanceRP.MachineController.IsMachineConnected)
         {
            CheckMaterialSize(false);
         }
      }

      // --------------------------------------------------------------------------------
      /// <summary>
      /// Resolve whether another operation is to be chained to this one, i.e. whether
      /// it may directly follow this operation in terms of a "blanket permission".
      /// </summary>
      public override bool IsValid(int theOtherOperationID)
      {
         // Only ProcessAll and ConvertInto25D may directly follow this operation.
         return theOtherOperationID == (int)OperationID2DBase.ProcessAll ||
                theOtherOperationID == (int)OperationID.ConvertInto25D;
      }

      // --------------------------------------------------------------------------------
      /// <summary>
      /// Shows the material properties dialog and stores the entered values.
      /// </summary>
      protected override void startOperation()
      {
         PreferencesController prefs = UILogicController.PreferencesController;

         // Without preferences or a tool library the method returns silently, calling neither
         // Abort nor Commit.
         if (prefs == null || myToolLibrary == null || myToolLibrary.ToolDataHandler == null)
            return;

         FormMaterialProperties lForm = myForm;
         // The material list is filled before the sizes and the selected material are preset.
         lForm.InitPredefinedMaterials(myToolLibrary.ToolDataHandler.GetAvailableMaterials());

         // Becomes true when the stored sizes are incomplete, so the dialog is forced even if the
         // material itself is fine.
         bool lForceMode = false;
         if (prefs.IsValueFound(null, PreferenceKeys.MaterialWidth) &&
             prefs.IsValueFound(null, PreferenceKeys.MaterialHeight) &&
             prefs.IsValueFound(null, PreferenceKeys.MaterialDepth))
         {
            lForm.MaterialWidth = prefs.GetDoubleValue(null, PreferenceKeys.MaterialWidth);
            lForm.MaterialHeight = prefs.GetDoubleValue(null, PreferenceKeys.MaterialHeight);
            lForm.MaterialDepth = prefs.GetDoubleValue(null, PreferenceKeys.MaterialDepth);
         }
         else
         {
            lForceMode = true;

            if (prefs.IsValueFound(null, PreferenceKeys.DefaultMaterialWidth) &&
                prefs.IsValueFound(null, PreferenceKeys.DefaultMaterialHeight) &&
                prefs.IsValueFound(null, PreferenceKeys.DefaultMaterialDepth))
            {
               lForm.MaterialWidth = prefs.GetDoubleValue(null, PreferenceKeys.DefaultMaterialWidth);
               lForm.MaterialHeight = prefs.GetDoubleValue(null, PreferenceKeys.DefaultMaterialHeight);
               lForm.MaterialDepth = prefs.GetDoubleValue(null, PreferenceKeys.DefaultMaterialDepth);
            }
            else
            {
               // Last-resort sizes, the same as GetDefaultMaterialSize and
               // GetDefaultMaterialThickness. SaveAsDefault is preset so that confirming the
               // dialog also stores them as defaults.
               lForm.MaterialWidth = 100;
               lForm.MaterialHeight = 100;
               lForm.MaterialDepth = 10;
               lForm.SaveAsDefault = true;
            }
         }

         // Depth before the dialog, compared afterwards to detect a change in thickness.
         double myOldMaterialThickness = lForm.MaterialDepth;

         Material lActualMaterialSetByUser = null;
         // Forced when initMaterial had to substitute a material or the sizes were missing.
         // Example: stored sizes exist, but the stored GUID is not in the library while the
         // default GUID is; initMaterial returns true, so ForceMode is true.
         lForm.ForceMode = initMaterial(out lActualMaterialSetByUser) || lForceMode;
         lForm.MaterialType = lActualMaterialSetByUser;

         // Cancel aborts the operation before the transaction opens, so no preference is written.
         if (lForm.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
         {
            Abort();
            return;
         }

         // The preference writes, BRep update and placement reset all happen between
         // openTransaction and commitTransaction.
         openTransaction();

         prefs.SetValue(null, PreferenceKeys.MaterialWidth, lForm.MaterialWidth);
         prefs.SetValue(null, PreferenceKeys.MaterialHeight, lForm.MaterialHeight);
         prefs.SetValue(null, PreferenceKeys.MaterialDepth, lForm.MaterialDepth);
         prefs.SetValue(null, PreferenceKeys.MaterialGUID, lForm.MaterialType.GUID);

         UILogicController.InstanceRP.ProcessTools.ActualMaterial = lForm.MaterialType;

         // Any change of depth, compared exactly as doubles, clears the surface-level flag.
         if (myOldMaterialThickness != lForm.MaterialDepth)
            UILogicController.InstanceRP.ProcessDatas.IsSurfaceLevelDefined = false;

         // The default keys are written only when SaveAsDefault is checked, either by the user or
         // by the preset above.
         if (lForm.SaveAsDefault)
         {
            prefs.SetValue(null, PreferenceKeys.DefaultMaterialWidth, lForm.MaterialWidth);
            prefs.SetValue(null, PreferenceKeys.DefaultMaterialHeight, lForm.MaterialHeight);
            prefs.SetValue(null, PreferenceKeys.DefaultMaterialDepth, lForm.MaterialDepth);
            prefs.SetValue(null, PreferenceKeys.DefaultMaterialGUID, lForm.MaterialType.GUID);
         }

         // The cast assumes the operation registered for ConvertInto25D is an
         // OperationConvertTo25D. UpdateBReps runs after the new sizes are stored.
         IOperationController lOperation25D = UILogicController.OperationStack.GetOperation((int)OperationID.ConvertInto25D);
         ((OperationConvertTo25D)lOperation25D).UpdateBReps(true);

         // The material placement is reset first, then the project placement is updated from it.
         OperationMaterialPlacement.ResetMaterialPlacement();
         OperationMaterialPlacement.UpdateProjectPlacement();

         commitTransaction();
         // The outline is redrawn after the commit, from the values just written.
         updateCAMMaterialPresentation();

         // The machine's material parameters are pushed only while a machine is connected.
         if (UILogicController.InstanceRP.MachineControllerPritalio.IsMachineConnected)
            UILogicController.InstanceRP.MachineControllerPritalio.UpdateMaterialParameters();

         Commit();
      }

      // -------------------- ------------------------------------------------------------
      private void updateCAMMaterialPresentation()
      {
         // First pass: for each 2D view, erase and remove the previous primitive (or handle -1 if
         // none is known), then create a fresh line primitive and record its handle.
         foreach (GALDELIO.Core.IContracts.IDisplayView lCAMView in UILogicController.DisplayController.DisplayViews(ViewType.View2D))
         {
            int lPrs;
            if (!myMaterialPrsByView.TryGetValue(lCAMView, out lPrs))
               lPrs = -1;
            ((ViewController)lCAMView).DisplayerPrimitives.EraseTemporary(lPrs);
            ((ViewController)lCAMView).DisplayerPrimitives.RemoveTemporary(lPrs);
            // Each view gets a fresh temporary line primitive and keeps its own handle; the
            // field holds the one created last.
            myMaterialPrsCAMView = ((ViewController)lCAMView).DisplayerPrimitives.CreateTemporary(PrimitiveType.Line, -1);
            myMaterialPrsByView[lCAMView] = myMaterialPrsCAMView;
         }

         // Second pass: draw the outline into the primitive each view received in the first pass.
         foreach (GALDELIO.Core.IContracts.IDisplayView lView in UILogicController.DisplayController.DisplayViews(ViewType.View2D))
         {
            ViewController lViewController = lView as ViewController;

            int lViewPrs = myMaterialPrsByView[lView];
            lViewController.DisplayerPrimitives.EraseTemporary(lViewPrs);

            Rect2D lBaseRectangle;
            double lZ_mm;
            bool lMarginsSet = GetMaterialSize(out lBaseRectangle, out lZ_mm);

            // This return ends the whole method, not just this iteration. Views not yet reached
            // keep their fresh, undrawn primitives.
            if (!lMarginsSet || null == lBaseRectangle)
               return;

            // Two corner points, (XMin, YMin) and (XMax, YMax). Example: a 200 x 150 material
            // gives [0, 0, 200, 150].
            List<double> lCoords = new List<double>(4);

            lCoords.Add(lBaseRectangle.XMin);
            lCoords.Add(lBaseRectangle.YMin);

            lCoords.Add(lBaseRectangle.XMax);
            lCoords.Add(lBaseRectangle.YMax);

            lViewController.DisplayerPrimitives.DisplayTemporary(lViewPrs,
               lCoords,
               GetMaterialColor(),
               2);

            // The temporary context is refreshed per view, right after its primitive is drawn.
            lViewController.DisplayerPrimitives.UpdateTemporaryContext();
         }
      }

      #endregion: public methods

      #region public static methods

      /// <summary>
      /// Get the current material color
      /// </summary>
      public static Color GetMaterialColor()
      {
         // The colour is chosen from the default material key, not from MaterialGUID.
         String lMaterialGUID = UILogicController.PreferencesController.GetStringValue(null, PreferenceKeys.DefaultMaterialGUID);

         // Silver only for the CFRP_250 standard material. Any other GUID, or no stored value,
         // gives DarkOrange.
         if (GALDELIO.Core.ToolLibrary.Enumerations.GUIDAttribute.GetGUID(StandardMaterials.CFRP_250).Equals(lMaterialGUID))
         {
            return Color.Silver;
         }
         
         return Color.DarkOrange;
      }

      /// <summary>
      /// get the material size
      /// </summary>
      /// <param name="theBaseRectangle">X,Y dimensions</param>
      /// <param name="theZ_mm">Z dimension</param>
      public static bool GetMaterialSize(out Rect2D theBaseRectangle, out double theZ_mm)
      {
         PreferencesController lPreferences = UILogicController.PreferencesController;

         // All three size keys are required. Otherwise the outputs are a null rectangle and 0, and
         // the result is false.
         if (!lPreferences.IsValueFound(null, PreferenceKeys.MaterialWidth) ||
             !lPreferences.IsValueFound(null, PreferenceKeys.MaterialHeight) ||
             !lPreferences.IsValueFound(null, PreferenceKeys.MaterialDepth))
         {
            theBaseRectangle = null;
            theZ_mm = 0;
            return false;
         }

         // The rectangle is anchored at the origin, with width along X and height along Y.
         // Example: width 200 and height 150 give XMin 0, XMax 200, YMin 0, YMax 150.
         theBaseRectangle = new GALDELIO.Core.Utility.Maths.Rect2D(0, // XMin
            lPreferences.GetDoubleValue(null, PreferenceKeys.MaterialWidth), // XMax
            0, // YMin 
            lPreferences.GetDoubleValue(null, PreferenceKeys.MaterialHeight)); // YMax

         theZ_mm = lPreferences.GetDoubleValue(null, PreferenceKeys.MaterialDepth);

         return true;
      }

      // --------------------------------------------------------------------------------
      public static Rect2D GetDefaultMaterialSize()
      {
         PreferencesController lPreferences = UILogicController.PreferencesController;

         // Both default width and height must exist; otherwise 100 x 100 is returned. Depth is not
         // needed here.
         if (lPreferences.IsValueFound(null, PreferenceKeys.DefaultMaterialWidth) && lPreferences.IsValueFound(null, PreferenceKeys.DefaultMaterialHeight))
         {
            return new GALDELIO.Core.Utility.Maths.Rect2D(
               0,                       // XMin
               lPreferences.GetDoubleValue(null, PreferenceKeys.DefaultMaterialWidth),         // XMax
               0,                       // YMin 
               lPreferences.GetDoubleValue(null, PreferenceKeys.DefaultMaterialHeight));          // YMax
         }
         return new GALDELIO.Core.Utility.Maths.Rect2D(
            0,                       // XMin
            100,                     // XMax
            0,                       // YMin 
            100);                    // YMax
      }

      // --------------------------------------------------------------------------------
      public static double GetDefaultMaterialThickness()
      {
         PreferencesController lPreferences = UILogicController.PreferencesController;

         if (lPreferences.IsValueFound(null, PreferenceKeys.DefaultMaterialDepth))
         {
            return lPreferences.GetDoubleValue(null, PreferenceKeys.DefaultMaterialDepth);
         }

         // 10 matches the hard fallback depth used in startOperation.
         return 10;
      }

       // --------------------------------------------------------------------------------
      public static bool GetProjectMaterial(out GALDELIO.Core.ToolLibrary.Material theMaterial)
      {
         // Inverts initMaterial: true means the stored project material was used directly. The out
         // value is still set when a substitute was chosen, and it is null when preferences or the
         // library are missing.
         return !initMaterial(out theMaterial);
      }

      #endregion: public static methods

      #region private static methods

      // --------------------------------------------------------------------------------
      /// <summary>
      /// Get the material which is saved in the preferences.
      /// </summary>
      /// <param name="theMaterial">Returns material, if not existing null.</param>
      /// <returns>If the saved material could not be used, return true.</returns>
      private static bool initMaterial(out GALDELIO.Core.ToolLibrary.Material theMaterial)
      {
         // Set to true whenever the material comes from anything other than the stored
         // MaterialGUID.
         bool lIsMaterialOutOfLibrary = false;
         theMaterial = null;

         PreferencesController lPreferences = UILogicController.PreferencesController;
         GALDELIOToolLibrary lToolLibrary = UILogicController.InstanceRP.ToolLibrary;

         // If preferences or the library are unavailable, the result is false with a null
         // material.
         if (lPreferences != null && lToolLibrary != null && lToolLibrary.ToolDataHandler != null)
         {
            if (lPreferences.IsValueFound(null, PreferenceKeys.MaterialGUID))
            {
               String lMaterialGUID = lPreferences.GetStringValue(null, PreferenceKeys.MaterialGUID);
               Material lToolLibraryMaterial = lToolLibrary.ToolDataHandler.FindMaterial(lMaterialGUID);

               // A candidate must be both valid and Available. This rule applies to each step of
               // the fallback chain.
               if ((Material.IsValid(lToolLibraryMaterial)) && (lToolLibraryMaterial.Available))
               {
                  theMaterial = lToolLibraryMaterial;
               }
            }

            // Fallback 1: the stored default material.
            if (theMaterial == null && lPreferences.IsValueFound(null, PreferenceKeys.DefaultMaterialGUID))
            {
               String lDefaultMaterialGUID = lPreferences.GetStringValue(null, PreferenceKeys.DefaultMaterialGUID);
               Material lDefaultMaterial = lToolLibrary.ToolDataHandler.FindMaterial(lDefaultMaterialGUID);

               if ((Material.IsValid(lDefaultMaterial)) && (lDefaultMaterial.Available))
               {
                  theMaterial = lDefaultMaterial;
                  lIsMaterialOutOfLibrary = true;
               }
            }

            if (theMaterial == null)
            {
               Material lStandardMaterial;
               // Fallback 2: the CFRP_250 standard material from the library.
               lStandardMaterial = lToolLibrary.ToolDataHandler.FindMaterial(GALDELIO.Core.ToolLibrary.Enumerations.StandardMaterials.CFRP_250);

               if ((Material.IsValid(lStandardMaterial)) && (lStandardMaterial.Available))
               {
                  theMaterial = lStandardMaterial;
                  lIsMaterialOutOfLibrary = true;
               }
            }

            // Fallback 3: the first available material. The flag is set even when the list is
            // empty, so the result can be true with a null material.
            if (theMaterial == null)
            {
               IEnumerable<Material> lMaterials = lToolLibrary.ToolDataHandler.GetAvailableMaterials();
               if (lMaterials.Count() > 0)
               {
                  theMaterial = lMaterials.First<Material>();
               }
               lIsMaterialOutOfLibrary = true;
            }
         }

         return lIsMaterialOutOfLibrary;
      }
      #endregion: private methods

      #region IParameterizable Members

      // --------------------------------------------------------------------------------
      public void SetParameter(Object theParameter)
      {
         // Non-Boolean parameters are ignored. A Boolean sets ForceMode on the reused form, and
         // startOperation later assigns ForceMode again before showing the dialog.
         if (theParameter is Boolean)
         {
            myForm.ForceMode = (bool)theParameter;
         }
      }

      #endregion IParameterizable Members
   }
}
