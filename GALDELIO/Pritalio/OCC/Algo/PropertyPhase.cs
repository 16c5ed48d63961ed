/*
 * Property-grid wrapper for a phase: the constructor creates a PhaseModel with no document and
 * fills two lookup tables. One maps each phase identifier to a technical-descriptor key, and the
 * other maps each phase display mode to a display-mode key. Both tables are keyed by the enum
 * values cast to int, and the stored strings are prefixed names, not the display text. Detach runs
 * the base detach and then clears the model's document, GetSortedCategories returns three
 * translated categories with a flag each, and SelectedCountGetter only stores and returns a count
 * set by its caller.
 */
using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.IContracts;
using System.ComponentModel;


namespace GALDELIO.Pritalio.OCC.Algo {
  /// <summary> The properties of a phase </summary>
  [TypeConverter (typeof (RuntimePropertyConverter))]
  [DefaultProperty ("TechnicalDescriptor")]
  public partial class PropertyPhase : PropertyIObject, ISortable {

  #region constructors

    /// <summary>public constructor</summary>
    public PropertyPhase () :
      base (ViewType.VIEW_3D_MACHINE) {
      // If any step below throws, the catch disposes the partly built object through Dispose(true)
      // and rethrows with the original exception and stack trace, so the constructor never hands
      // out a half-initialised instance.
      try {
        // The model starts without a document, the same state that Detach returns it to.
        myModel = new PhaseModel (null);

        // Keys are the int values of PHASE_IDENTIFIER members, and values are the member names
        // with an IT_ prefix: for example, PHASE_ID_DRILL_FIDUCIALS maps to
        // IT_PHASE_ID_DRILL_FIDUCIALS. The capacity argument only sizes the initial storage; the
        // dictionary grows to hold every entry added below.
        myTechDescriptors = new Dictionary<int, string> (56);
        // The indexer assigns rather than adds, so if two enum members shared one numeric value
        // the later line would silently replace the earlier key instead of throwing as Add would.
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_DRILL_FIDUCIALS] = "IT_PHASE_ID_DRILL_FIDUCIALS";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MOUNT_MATERIAL] = "IT_PHASE_ID_MOUNT_MATERIAL";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_DISMOUNT_MATERIAL] = "IT_PHASE_ID_DISMOUNT_MATERIAL";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_FLIP_MATERIAL] = "IT_PHASE_ID_FLIP_MATERIAL";
        // Milling phases run top, layers 2 to 7, then bottom; the text-milling and
        // fiducial-reading groups below follow the same top, 2 to 7, bottom pattern.
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MILLING_TOP] = "IT_PHASE_ID_MILLING_TOP";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MILLING_LAYER_2] = "IT_PHASE_ID_MILLING_LAYER_2";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MILLING_LAYER_3] = "IT_PHASE_ID_MILLING_LAYER_3";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MILLING_LAYER_4] = "IT_PHASE_ID_MILLING_LAYER_4";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MILLING_LAYER_5] = "IT_PHASE_ID_MILLING_LAYER_5";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MILLING_LAYER_6] = "IT_PHASE_ID_MILLING_LAYER_6";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MILLING_LAYER_7] = "IT_PHASE_ID_MILLING_LAYER_7";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MILLING_BOTTOM] = "IT_PHASE_ID_MILLING_BOTTOM";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MILLING_TEXT_TOP] = "IT_PHASE_ID_MILLING_TEXT_TOP";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MILLING_TEXT_LAYER_2] = "IT_PHASE_ID_MILLING_TEXT_LAYER_2";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MILLING_TEXT_LAYER_3] = "IT_PHASE_ID_MILLING_TEXT_LAYER_3";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MILLING_TEXT_LAYER_4] = "IT_PHASE_ID_MILLING_TEXT_LAYER_4";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MILLING_TEXT_LAYER_5] = "IT_PHASE_ID_MILLING_TEXT_LAYER_5";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MILLING_TEXT_LAYER_6] = "IT_PHASE_ID_MILLING_TEXT_LAYER_6";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MILLING_TEXT_LAYER_7] = "IT_PHASE_ID_MILLING_TEXT_LAYER_7";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MILLING_TEXT_BOTTOM] = "IT_PHASE_ID_MILLING_TEXT_BOTTOM";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_DRILLING_PLATED] = "IT_PHASE_ID_DRILLING_PLATED";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_DRILLING_UNPLATED] = "IT_PHASE_ID_DRILLING_UNPLATED";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_READ_FIDUCIALS_TOP] = "IT_PHASE_ID_READ_FIDUCIALS_TOP";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_READ_FIDUCIALS_LAYER_2] = "IT_PHASE_ID_READ_FIDUCIALS_LAYER_2";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_READ_FIDUCIALS_LAYER_3] = "IT_PHASE_ID_READ_FIDUCIALS_LAYER_3";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_READ_FIDUCIALS_LAYER_4] = "IT_PHASE_ID_READ_FIDUCIALS_LAYER_4";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_READ_FIDUCIALS_LAYER_5] = "IT_PHASE_ID_READ_FIDUCIALS_LAYER_5";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_READ_FIDUCIALS_LAYER_6] = "IT_PHASE_ID_READ_FIDUCIALS_LAYER_6";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_READ_FIDUCIALS_LAYER_7] = "IT_PHASE_ID_READ_FIDUCIALS_LAYER_7";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_READ_FIDUCIALS_BOTTOM] = "IT_PHASE_ID_READ_FIDUCIALS_BOTTOM";
        // Topography reading repeats the same per-layer layout, with eight entries from top to
        // bottom.
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_READ_TOPOGRAPHY_TOP] = "IT_PHASE_ID_READ_TOPOGRAPHY_TOP";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_READ_TOPOGRAPHY_LAYER_2] = "IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_2";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_READ_TOPOGRAPHY_LAYER_3] = "IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_3";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_READ_TOPOGRAPHY_LAYER_4] = "IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_4";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_READ_TOPOGRAPHY_LAYER_5] = "IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_5";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_READ_TOPOGRAPHY_LAYER_6] = "IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_6";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_READ_TOPOGRAPHY_LAYER_7] = "IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_7";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_READ_TOPOGRAPHY_BOTTOM] = "IT_PHASE_ID_READ_TOPOGRAPHY_BOTTOM";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_THROUGH_HOLE_PLATING] = "IT_PHASE_ID_THROUGH_HOLE_PLATING";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_APPLY_PROTECTION_FILM] = "IT_PHASE_ID_APPLY_PROTECTION_FILM";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_PROCESS_PRO_CONDUCT] = "IT_PHASE_ID_PROCESS_PRO_CONDUCT";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_PROCESS_EASY_CONTAC] = "IT_PHASE_ID_PROCESS_EASY_CONTAC";
        // Press phases name the layer pairs they join. PHASE_ID_PRESS_LAYER_2_LAYER5 is registered
        // further down, and since lookup is by key, the position of a line in this list has no
        // effect.
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_PRESS_LAYER_TOP_BOTTOM] = "IT_PHASE_ID_PRESS_LAYER_TOP_BOTTOM";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_PRESS_LAYER_2_LAYER7] = "IT_PHASE_ID_PRESS_LAYER_2_LAYER7";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_PRESS_LAYER_3_LAYER6] = "IT_PHASE_ID_PRESS_LAYER_3_LAYER6";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_PRESS_ALL_LAYER] = "IT_PHASE_ID_PRESS_ALL_LAYER";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_CONTOUR_ROUTING] = "IT_PHASE_ID_CONTOUR_ROUTING";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_BOARD_PRODUCTION_FINISHED] = "IT_PHASE_ID_BOARD_PRODUCTION_FINISHED";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_DISPENSE_TOP] = "IT_PHASE_ID_DISPENSE_TOP";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_DISPENSE_BOTTOM] = "IT_PHASE_ID_DISPENSE_BOTTOM";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MATERIAL_SETTINGS] = "IT_PHASE_ID_MATERIAL_SETTINGS";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MARKING_DRILLS] = "IT_PHASE_ID_MARKING_DRILLS";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_PLACEMENT] = "IT_PHASE_ID_PLACEMENT";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MOUNT_LAMINAT] = "IT_PHASE_ID_MOUNT_LAMINAT";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MOUNT_MATERIAL_TOP] = "IT_PHASE_ID_MOUNT_MATERIAL_TOP";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MOUNT_MATERIAL_BOTTOM] = "IT_PHASE_ID_MOUNT_MATERIAL_BOTTOM";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_PREPARE_CORE] = "IT_PHASE_ID_PREPARE_CORE";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_PREPARE_LAMINAT_TOP] = "IT_PHASE_ID_PREPARE_LAMINAT_TOP";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_PREPARE_LAMINAT_BOTTOM] = "IT_PHASE_ID_PREPARE_LAMINAT_BOTTOM";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_PRESS_LAYER_2_LAYER5] = "IT_PHASE_ID_PRESS_LAYER_2_LAYER5";
        // The 25D milling and processing phases each have a top and a bottom entry.
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MILLING_25D_TOP] = "IT_PHASE_ID_MILLING_25D_TOP";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_MILLING_25D_BOTTOM] = "IT_PHASE_ID_MILLING_25D_BOTTOM";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_PROCESS_25D_TOP] = "IT_PHASE_ID_PROCESS_25D_TOP";
        myTechDescriptors[(int) PHASE_IDENTIFIER.PHASE_ID_PROCESS_25D_BOTTOM] = "IT_PHASE_ID_PROCESS_25D_BOTTOM";

        // Display-mode keys follow the same int-keyed layout with a PR_DISPLAY_MODE_ prefix; the
        // capacity of 3 matches the three modes registered.
        myDisplayModesKeys = new Dictionary<int, string> (3);
        myDisplayModesKeys[(int) PHASE_DISPLAYMODE.PHASE_DISPLAYMODE_THIN_LINE] = "PR_DISPLAY_MODE_THIN_LINE";
        myDisplayModesKeys[(int) PHASE_DISPLAYMODE.PHASE_DISPLAYMODE_OUTLINE] = "PR_DISPLAY_MODE_OUTLINE";
        myDisplayModesKeys[(int) PHASE_DISPLAYMODE.PHASE_DISPLAYMODE_THUE_WIDTH] = "PR_DISPLAY_MODE_THUE_WIDTH";
      } catch {
        // Dispose(true) runs before the rethrow, so anything set up so far is released before the
        // exception leaves the constructor.
        Dispose (true);
        throw;
      }
    }
  #endregion

  #region Detach

    /// <summary>
    /// Called by the property device; Detach property; set model's document to null!
    /// </summary>
    public override void Detach () {
      // The base detach runs first, while the model still has its document; the cast reaches
      // Document through BaseModel.
      base.Detach ();
      ((BaseModel) myModel).Document = null;
    }
  #endregion

  #region ISortable interface

    /// <summary>
    /// Returns a dictionary holding the categories in sorting order.
    /// </summary>
    public virtual IDictionary<string, bool> GetSortedCategories () {

      IDictionary<string, bool> aCategories = null;

      // The capacity of 3 matches the three categories added. Add throws ArgumentException if two
      // translations come back as the same text, so the translated labels must stay distinct.
      aCategories = new Dictionary<string, bool> (3);
      // The phase and visual categories carry true and the general category carries false. The
      // general label is translated under the fully qualified PropertyIObject context rather than
      // this class's.
      aCategories.Add (TranslationController.tr ("CAT_PHASE_PROPERTIES", "PropertyPhase"), true);
      aCategories.Add (TranslationController.tr ("CAT_VISUAL_PROPERTIES", "PropertyPhase"), true);
      aCategories.Add (TranslationController.tr ("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);
      return aCategories;
    }
  #endregion

  #region Properties
  #region Entry display properties

    /// <summary>Returns the number of selected elements ( Plot elements not PrimitiveElements )</summary>
    [System.ComponentModel.Browsable (false)]
    public int SelectedCountGetter {
      // A plain backing field with no validation: the getter returns whatever was last set.
      set { mySelectedCount = value; }
      get { return mySelectedCount; }
    }
  #endregion
  #endregion
  }
}
