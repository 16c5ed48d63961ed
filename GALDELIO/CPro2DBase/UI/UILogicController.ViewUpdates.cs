using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using GALDELIO.Core;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using static GALDELIO.Core.Utility.UI.ThreadSafeAccess;

namespace GALDELIO.CPro2DBase.UI
{
   /// <summary>
   /// Base class for the UI logic controllers.
   /// </summary>
   public abstract partial class UILogicController : global::GALDELIO.Core.UI.UILogicController
   {
      /// <summary>
      /// Numeric preference entry keys read with a null section. 1009 and 1012 to 1025 are not used
      /// here.
      /// </summary>
      private const int PrefView2DSettings = 1003;
      private const int PrefXRayProjectionEnabled = 1004;
      private const int PrefManageLayersAsOverlays = 1005;
      private const int PrefXRayFrontOffset = 1006;
      private const int PrefXRayBackOffset = 1007;
      private const int PrefView2DHilightColor = 1008;
      private const int PrefXRayFrontTransparency = 1010;
      private const int PrefXRayBackTransparency = 1011;
      private const int PrefView3DSettings = 1026;

      private void setToolLibraryUserLevel()
      {
         string userLevelStr = string.Empty;
         if (ConfigurationModule.DefaultConfigFile.GetString
            (UIKeyConstants.SECTION_UI, UIKeyConstants.ENTRY_USER_LEVEL, out userLevelStr))
         {
            try
            {
               // Enum.Parse throws on an empty or unknown name. The error is then shown to the
               // user and the tool library's UserLevel keeps its previous value.
               UserLevel userLevel = (UserLevel)Enum.Parse(typeof(UserLevel),
                  userLevelStr);
               ToolLibrary.UserLevel = userLevel;
            }
            catch (Exception ex)
            {
               GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowException(ex);
            }
         }
         else
         {
            // Without a user level entry in the configuration file, the tool library falls back to
            // the GALDELIO level.
            ToolLibrary.UserLevel = UserLevel.GALDELIO;
         }
      }

      /// <summary>
      /// Updates the language of all strings seen in the UI.
      /// </summary>
      public override void UpdateLanguage()
      {
         // Translations in the tool library depend on the user level.
         setToolLibraryUserLevel();
      }

      /// <summary>
      /// Writes the information about the design templates to the preference file.
      /// </summary>
      protected override void checkTemplates()
      {
         // The product's templates are known from here on (late initialization).
         initTemplates();
         for (int i = 0; i < myTemplates.Length; i++)
         {
            // Each template gets its own group, the installed-template prefix followed by its
            // index (0, 1, 2, ...), which the new-document dialog lists; the file lies in the
            // standard templates folder. updateTemplates reads the same groups back.
            string templateSection = PreferencesController.InstalledTemplatesPrefix + i.ToString();
            myPrefController.SetValue(templateSection,
               (int)Parameter.INST_TEMPLATE_NAME,
               myTemplates[i].TemplateName);
            myPrefController.SetValue(templateSection,
               (int)Parameter.INST_TEMPLATE_FILE,
               System.IO.Path.Combine(SettingsConfiguration.GetStandardTemplatesPath(), myTemplates[i].FileName));
            myPrefController.SetValue(templateSection,
               (int)Parameter.INST_TEMPLATE_ICON,
               myTemplates[i].Description);
         }
         if (myTemplates != null)
         {
            // The stored count tells updateTemplates how many indexed sections to read.
            myPrefController.SetValue(null, (int)Parameter.INST_TEMPLATE_COUNT, myTemplates.Length);
         }
      }

      /// <summary>
      /// Loads all template information from the preference file.
      /// </summary>
      protected override void updateTemplates()
      {
         // A count of zero means nothing has been stored yet, so the in-memory templates stay as
         // they are.
         int templates = myPrefController.GetIntegerValue(null, (int)Parameter.INST_TEMPLATE_COUNT);
         if (templates == 0 ||
            myTemplates == null)
         {
            return;
         }
         // If the stored count differs from the current template set, the preferences are
         // rewritten from the in-memory templates instead of being loaded.
         if (templates != myTemplates.Length)
         {
            checkTemplates();
            return;
         }
         for (int i = 0; i < myTemplates.Length; i++)
         {
            string templateSection = PreferencesController.InstalledTemplatesPrefix + i.ToString();
            // Only the name and description are loaded back. FileName stays as it is in memory.
            myTemplates[i].TemplateName = myPrefController.GetStringValue(templateSection,
               (int)Parameter.INST_TEMPLATE_NAME);
            myTemplates[i].Description = myPrefController.GetStringValue(templateSection,
               (int)Parameter.INST_TEMPLATE_ICON);
         }
      }

      /// <summary>
      /// Calls Redisplay for a view type.
      /// (This method is vor views that contains all types of objects)
      /// </summary>
      /// <param name="theViewType">The type of the views to redisplay.</param>
      private void callViewRedisplay(ViewType theViewType)
      {
         // Every root object is redisplayed in each view of the given type, in this fixed order.
         foreach (var displayView in myDisplayController.DisplayViews(theViewType))
         {
            Redisplay(displayView, myDataViewRootObjects[ObjectType.LayerData]);
            Redisplay(displayView, myDataViewRootObjects[ObjectType.Document]);
            Redisplay(displayView, myDataViewRootObjects[ObjectType.TG]);
            Redisplay(displayView, myDataViewRootObjects[ObjectType.Data]);
            Redisplay(displayView, myDataViewRootObjects[ObjectType.DocumentPanel]);
            Redisplay(displayView, myDataViewRootObjects[ObjectType.PanelContent]);
         }
      }

      /// <summary>
      /// Redisplays one root object of the data view in the given view.
      /// </summary>
      private void Redisplay(IDisplayView theView, int theObjectID)
      {
         theView.Redisplay(new List<int> { theObjectID }, myProgressable);
      }

      /// <summary>
      /// Updates all 2D viewers.
      /// </summary>
      protected virtual void updateView2D()
      {
         // Load preferences
         Color hilightColor = myPrefController.GetColorValue(null, PrefView2DHilightColor);
         bool xRayProjectionEnabled = myPrefController.GetBoolValue(null, PrefXRayProjectionEnabled);
         bool manageLayersAsOverlays = myPrefController.GetBoolValue(null, PrefManageLayersAsOverlays);
         double xRayFrontOffset = myPrefController.GetDoubleValue(null, PrefXRayFrontOffset);
         double xRayBackOffset = myPrefController.GetDoubleValue(null, PrefXRayBackOffset);
         // Default x-ray colors, used when no transparency entry exists. Alpha 127 is front and
         // alpha 63 is back, on the same orange RGB.
         Color FrontXRayColor = Color.FromArgb(127, 239, 123, 0);
         Color BackXRayColor = Color.FromArgb(63, 239, 123, 0);
         DynamicHilightPolicy dhPolicy = (DynamicHilightPolicy)myPrefController.GetIntegerValue
            (null, UIKeyConstants.ENTRY_DYNAMIC_ON_MOUSE_OVER);
         PerformanceQualitySettings qualitySetting = (PerformanceQualitySettings)
            myPrefController.GetIntegerValue(null, UIKeyConstants.ENTRY_PERFORMANCE_DISPLAY);
         // In 2D, antialiasing defaults to on when no entry exists. updateView3D reads the entry
         // without this fallback.
         bool layer = true;
         if (myPrefController.IsValueFound(null, UIKeyConstants.ENTRY_ANTIALIASING))
         {
            layer = myPrefController.GetBoolValue(null, UIKeyConstants.ENTRY_ANTIALIASING);
         }
         // The x-ray transparencies are given in percent and limited to 0..100.
         if (myPrefController.IsValueFound(null, PrefXRayBackTransparency))
         {
            int backTransparency = myPrefController.GetIntegerValue(null, PrefXRayBackTransparency);
            if (backTransparency > 100)
            {
               backTransparency = 100;
            }
            if (backTransparency < 0)
            {
               backTransparency = 0;
            }
            // The clamped percent is scaled to an alpha value, keeping the RGB of the default
            // color. For example, 50 becomes 127.5, which Convert.ToInt32 rounds to even, giving
            // 128. 100 gives 255.
            BackXRayColor = Color.FromArgb(Convert.ToInt32(Convert.ToDouble(backTransparency) / 100d * 255d), BackXRayColor);
         }
         if (myPrefController.IsValueFound(null, PrefXRayFrontTransparency))
         {
            int frontTransparency = myPrefController.GetIntegerValue(null, PrefXRayFrontTransparency);
            if (frontTransparency > 100)
            {
               frontTransparency = 100;
            }
            if (frontTransparency < 0)
            {
               frontTransparency = 0;
            }
            FrontXRayColor = Color.FromArgb(Convert.ToInt32(Convert.ToDouble(frontTransparency) / 100d * 255d), FrontXRayColor);
         }

         // Take the values and give it to ViewController
         foreach (global::GALDELIO.Core.UI.View3D.ViewController viewController in myDisplayController.DisplayViews(ViewType.View2D))
         {
            // The view settings and the overlay settings are both filled from the same 2D
            // preference entry.
            applyPreferences(viewController.ViewSettings, PrefView2DSettings);
            applyPreferences(viewController.OverlaySettings, PrefView2DSettings);
            viewController.SetSelectionColor(hilightColor);
            // The x-ray colors are passed back first, then front.
            viewController.XRayProjection(xRayProjectionEnabled, xRayFrontOffset, xRayBackOffset, 4, BackXRayColor, FrontXRayColor);
            viewController.ManageLayersAsOverlays(manageLayersAsOverlays);
            viewController.DynamicHilight = dhPolicy;
            viewController.Antialiasing(layer);
            viewController.SetPerformanceQuality(qualitySetting, myProgressable);
            // The redisplay comes last, so it runs only after all settings for this view have been
            // applied.
            viewController.UpdateView(true);
         }

         // Display Panel Outlines
         bool showAllPanelOutlines = myPrefController.GetBoolValue(null, UIKeyConstants.ENTRY_PANEL_OUTLINES);
         // Panel outlines are handled once, after all 2D views have been updated.
         displayPageOutlines(showAllPanelOutlines);
      }

      /// <summary>
      /// Updates all 3D viewers.
      /// </summary>
      protected virtual void updateView3D()
      {
         // Load preferences
         PerformanceQualitySettings qualitySetting = (PerformanceQualitySettings)
            myPrefController.GetIntegerValue(null, UIKeyConstants.ENTRY_PERFORMANCE_DISPLAY);
         bool layer = myPrefController.GetBoolValue(null, UIKeyConstants.ENTRY_ANTIALIASING);
         DynamicHilightPolicy dhPolicy = (DynamicHilightPolicy)myPrefController.GetIntegerValue(null,
            UIKeyConstants.ENTRY_DYNAMIC_ON_MOUSE_OVER);

         // Take the values and give it to ViewController
         foreach (IDisplayView c in myDisplayController.DisplayViews(ViewType.View3D))
         {
            global::GALDELIO.Core.UI.View3D.ViewController viewController = c as global::GALDELIO.Core.UI.View3D.ViewController;
            applyPreferences(viewController.ViewSettings, PrefView3DSettings);
            viewController.DynamicHilight = dhPolicy;
            viewController.Antialiasing(layer);
            viewController.SetPerformanceQuality(qualitySetting, myProgressable);
         }
      }

      /// <summary>
      /// Update the the machining view.
      /// </summary>
      public void UpdateMachiningView()
      {
         // The main frame is preferred for marshalling to the UI thread. If it is missing or
         // disposed, the first open form that is not disposed is used instead.
         Control control = myMainFrame;
         if (control == null || control.IsDisposed)
         {
            foreach (Form form in Application.OpenForms)
            {
               if (form != null && !form.IsDisposed)
               {
                  control = form;
                  break;
               }
            }
         }

         // Control.Invoke blocks until updateMachView has run on the control's thread. If no
         // usable control exists, or the caller is already on the UI thread, the method runs
         // directly on the calling thread.
         if (control != null && !control.IsDisposed && control.InvokeRequired)
         {
            ParameterlessVoidFunctionDelegate del = updateMachView;
            control.Invoke(del);
         }
         else
         {
            updateMachView();
         }
      }
   }
}
