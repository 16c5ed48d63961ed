/*
 * Holds the property-grid state for phases in both 2D and 3D views. The constructor creates a
 * PhaseModel with no document and fills two lookups: one from numeric phase IDs to
 * technical-descriptor translation keys, and one from display-mode numbers to display-mode keys.
 * The keys are translation identifiers and not display text. GetSortedCategories gives the grid
 * three categories, with the general one flagged false. Detach clears the model's document after
 * the base class detaches. The constructor disposes and rethrows if any step fails.
 */
using System;
using System.ComponentModel;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.IContracts;
using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.OCC.Algo {

  [TypeConverter(typeof(RuntimePropertyConverter))]
  [DefaultProperty("TechnicalDescriptor")]
  public partial class PropertyPhase : GALDELIO.Core.OCC.Common.PropertyIObject, ISortable {

    public PropertyPhase()
      : base(GALDELIO.Core.IContracts.ViewType.VT_2DVIEW | GALDELIO.Core.IContracts.ViewType.VT_3DVIEW) {

      try {
        myModel = new GALDELIO.Core.OCC.Common.PhaseModel(null);

        // The 56 is only an initial capacity; the table below holds 64 entries, and the dictionary
        // grows to fit. The phase IDs are neither contiguous nor in ascending order (for example
        // 24, 35, 53 and 81 are absent), so a dictionary is used instead of an array. A lookup of
        // an absent ID finds no key.
        myTechDescriptors = new Dictionary<int, string>(56);
        myTechDescriptors[1] = "IT_PHASE_ID_DRILL_FIDUCIALS";
        myTechDescriptors[5] = "IT_PHASE_ID_MOUNT_MATERIAL";
        myTechDescriptors[11] = "IT_PHASE_ID_DISMOUNT_MATERIAL";
        myTechDescriptors[17] = "IT_PHASE_ID_FLIP_MATERIAL";
        // The milling IDs for each layer run consecutively from 25 to 30, with the top at 23 and
        // the bottom at 31. The text-milling IDs run from 65 to 72 in the same top, layers, bottom
        // order.
        myTechDescriptors[23] = "IT_PHASE_ID_MILLING_TOP";
        myTechDescriptors[25] = "IT_PHASE_ID_MILLING_LAYER_2";
        myTechDescriptors[26] = "IT_PHASE_ID_MILLING_LAYER_3";
        myTechDescriptors[27] = "IT_PHASE_ID_MILLING_LAYER_4";
        myTechDescriptors[28] = "IT_PHASE_ID_MILLING_LAYER_5";
        myTechDescriptors[29] = "IT_PHASE_ID_MILLING_LAYER_6";
        myTechDescriptors[30] = "IT_PHASE_ID_MILLING_LAYER_7";
        myTechDescriptors[31] = "IT_PHASE_ID_MILLING_BOTTOM";
        myTechDescriptors[65] = "IT_PHASE_ID_MILLING_TEXT_TOP";
        myTechDescriptors[66] = "IT_PHASE_ID_MILLING_TEXT_LAYER_2";
        myTechDescriptors[67] = "IT_PHASE_ID_MILLING_TEXT_LAYER_3";
        myTechDescriptors[68] = "IT_PHASE_ID_MILLING_TEXT_LAYER_4";
        myTechDescriptors[69] = "IT_PHASE_ID_MILLING_TEXT_LAYER_5";
        myTechDescriptors[70] = "IT_PHASE_ID_MILLING_TEXT_LAYER_6";
        myTechDescriptors[71] = "IT_PHASE_ID_MILLING_TEXT_LAYER_7";
        myTechDescriptors[72] = "IT_PHASE_ID_MILLING_TEXT_BOTTOM";
        myTechDescriptors[32] = "IT_PHASE_ID_DRILLING_PLATED";
        myTechDescriptors[33] = "IT_PHASE_ID_DRILLING_UNPLATED";
        // The fiducial-reading IDs go from 34 for the top to 42 for the bottom, skipping 35. The
        // topography IDs follow the same pattern from 73 to 80.
        myTechDescriptors[34] = "IT_PHASE_ID_READ_FIDUCIALS_TOP";
        myTechDescriptors[36] = "IT_PHASE_ID_READ_FIDUCIALS_LAYER_2";
        myTechDescriptors[37] = "IT_PHASE_ID_READ_FIDUCIALS_LAYER_3";
        myTechDescriptors[38] = "IT_PHASE_ID_READ_FIDUCIALS_LAYER_4";
        myTechDescriptors[39] = "IT_PHASE_ID_READ_FIDUCIALS_LAYER_5";
        myTechDescriptors[40] = "IT_PHASE_ID_READ_FIDUCIALS_LAYER_6";
        myTechDescriptors[41] = "IT_PHASE_ID_READ_FIDUCIALS_LAYER_7";
        myTechDescriptors[42] = "IT_PHASE_ID_READ_FIDUCIALS_BOTTOM";
        myTechDescriptors[73] = "IT_PHASE_ID_READ_TOPOGRAPHY_TOP";
        myTechDescriptors[74] = "IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_2";
        myTechDescriptors[75] = "IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_3";
        myTechDescriptors[76] = "IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_4";
        myTechDescriptors[77] = "IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_5";
        myTechDescriptors[78] = "IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_6";
        myTechDescriptors[79] = "IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_7";
        myTechDescriptors[80] = "IT_PHASE_ID_READ_TOPOGRAPHY_BOTTOM";
        myTechDescriptors[43] = "IT_PHASE_ID_THROUGH_HOLE_PLATING";
        myTechDescriptors[44] = "IT_PHASE_ID_APPLY_PROTECTION_FILM";
        myTechDescriptors[45] = "IT_PHASE_ID_PROCESS_PRO_CONDUCT";
        myTechDescriptors[46] = "IT_PHASE_ID_PROCESS_EASY_CONTAC";
        myTechDescriptors[47] = "IT_PHASE_ID_PRESS_LAYER_TOP_BOTTOM";
        myTechDescriptors[48] = "IT_PHASE_ID_PRESS_LAYER_2_LAYER7";
        myTechDescriptors[49] = "IT_PHASE_ID_PRESS_LAYER_3_LAYER6";
        myTechDescriptors[50] = "IT_PHASE_ID_PRESS_ALL_LAYER";
        myTechDescriptors[51] = "IT_PHASE_ID_CONTOUR_ROUTING";
        myTechDescriptors[52] = "IT_PHASE_ID_BOARD_PRODUCTION_FINISHED";
        // The dispense IDs are not adjacent: the top is 54 and the bottom is 84.
        myTechDescriptors[54] = "IT_PHASE_ID_DISPENSE_TOP";
        myTechDescriptors[84] = "IT_PHASE_ID_DISPENSE_BOTTOM";
        myTechDescriptors[55] = "IT_PHASE_ID_MATERIAL_SETTINGS";
        myTechDescriptors[56] = "IT_PHASE_ID_MARKING_DRILLS";
        myTechDescriptors[57] = "IT_PHASE_ID_PLACEMENT";
        myTechDescriptors[58] = "IT_PHASE_ID_MOUNT_LAMINAT";
        myTechDescriptors[59] = "IT_PHASE_ID_MOUNT_MATERIAL_TOP";
        myTechDescriptors[60] = "IT_PHASE_ID_MOUNT_MATERIAL_BOTTOM";
        myTechDescriptors[61] = "IT_PHASE_ID_PREPARE_CORE";
        myTechDescriptors[62] = "IT_PHASE_ID_PREPARE_LAMINAT_TOP";
        myTechDescriptors[63] = "IT_PHASE_ID_PREPARE_LAMINAT_BOTTOM";
        myTechDescriptors[64] = "IT_PHASE_ID_PRESS_LAYER_2_LAYER5";
        myTechDescriptors[82] = "IT_PHASE_ID_MILLING_25D_TOP";
        myTechDescriptors[83] = "IT_PHASE_ID_MILLING_25D_BOTTOM";
        myTechDescriptors[85] = "IT_PHASE_ID_PROCESS_25D_TOP";
        myTechDescriptors[86] = "IT_PHASE_ID_PROCESS_25D_BOTTOM";

        // The display-mode keys use 1 to 3, so a value of 0 has no entry.
        myDisplayModesKeys = new Dictionary<int, string>(3);
        myDisplayModesKeys[1] = "PR_DISPLAY_MODE_THIN_LINE";
        myDisplayModesKeys[2] = "PR_DISPLAY_MODE_OUTLINE";
        myDisplayModesKeys[3] = "PR_DISPLAY_MODE_THUE_WIDTH";
      }// try
      catch(Exception) {
        Dispose();
        throw;
      }// catch
    }// ctor

    public override void Detach() {
      base.Detach();
      // The model keeps no document reference once the base class has detached.
      myModel.Document = null;
    }// Detach

    public virtual IDictionary<string, bool> GetSortedCategories() {
      IDictionary<string, bool> Result = null;

      // The capacity of 3 matches the three categories. Phase and visual properties are flagged
      // true, and general is flagged false.
      Result = new Dictionary<string, bool>(3);
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_PHASE_PROPERTIES", "PropertyPhase"), true);
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_VISUAL_PROPERTIES", "PropertyPhase"), true);
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);

      return Result;
    }// GetSortedCateories

    [Browsable(false)]
    public int SelectedCountGetter {
      get { return mySelectedCount; }
      set { mySelectedCount = value; }
    }// SelectedCountGetter
  }// class PropertyPhase

}// namespace GALDELIO.Pritalio.OCC.Algo
