/*
 * Provides the property-grid view of a phase model for the interaction-parameter view type. The
 * constructor builds a PhaseModel with no document and fills two lookup tables that map integer
 * codes to translation keys, one for technical descriptors and one for display modes. Detach runs
 * the base detach and then unhooks the model from its document, while keeping the model instance
 * itself. GetSortedCategories lists the grid categories, each paired with a flag, and
 * SelectedCountGetter gives read and write access to the inherited selection count.
 */
using System.Collections.Generic;
using System.ComponentModel;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.OCC.Algo
{
	/// <summary>
	///     This class is the PropertyClass of the PhaseModel class.
	///     This class is the PropertyClass of the PhaseModel class which manages the displayed properties
	///     of a view for a phase object.
	/// </summary>
	[TypeConverter(typeof (RuntimePropertyConverter))]
	[DefaultProperty("TechnicalDescriptor")]
	public partial class PropertyPhase : PropertyIObject, ISortable
	{
		#region Miscellaneous functions

		/// <summary>
		///     Constructor.
		///     For detailled informations see <see cref="PhaseControl" />
		/// </summary>
		public PropertyPhase() : base(ViewType.VT_INTERACTION_PARAMETER)
		{
			// The flag is set only after every step has run, so an exception anywhere in the try
			// block makes the finally block call base.Dispose(true) before it propagates.
			bool isCompleted = false;
			try {
				// The model starts with a null document; Detach later sets Document back to null,
				// so attach and detach leave the model in the same unattached state.
				myModel = new PhaseModel(null);

				// the values of the map are in the lngfile
				myTechDescriptors = new Dictionary<int, string>(56);
				// Codes are sparse and not added in numeric order: 24, 35, 53 and 81 have no
				// entry, and 84 is added among the 50s, so a lookup must allow for a missing key.
				// Each value is a translation key, not display text.
				myTechDescriptors[1] = "IT_PHASE_ID_DRILL_FIDUCIALS";
				myTechDescriptors[5] = "IT_PHASE_ID_MOUNT_MATERIAL";
				myTechDescriptors[11] = "IT_PHASE_ID_DISMOUNT_MATERIAL";
				myTechDescriptors[17] = "IT_PHASE_ID_FLIP_MATERIAL";
				// Milling pvtrot
				myTechDescriptors[23] = "IT_PHASE_ID_MILLING_TOP";
				// Milling codes for layers 2 to 7 run consecutively from 25, so the layer number
				// plus 23 gives the code, for example layer 4 gives 27; top is 23 and bottom is
				// 31.
				myTechDescriptors[25] = "IT_PHASE_ID_MILLING_LAYER_2";
				myTechDescriptors[26] = "IT_PHASE_ID_MILLING_LAYER_3";
				myTechDescriptors[27] = "IT_PHASE_ID_MILLING_LAYER_4";
				myTechDescriptors[28] = "IT_PHASE_ID_MILLING_LAYER_5";
				myTechDescriptors[29] = "IT_PHASE_ID_MILLING_LAYER_6";
				myTechDescriptors[30] = "IT_PHASE_ID_MILLING_LAYER_7";
				myTechDescriptors[31] = "IT_PHASE_ID_MILLING_BOTTOM";
				// Milling pvtrottext
				myTechDescriptors[65] = "IT_PHASE_ID_MILLING_TEXT_TOP";
				myTechDescriptors[66] = "IT_PHASE_ID_MILLING_TEXT_LAYER_2";
				myTechDescriptors[67] = "IT_PHASE_ID_MILLING_TEXT_LAYER_3";
				myTechDescriptors[68] = "IT_PHASE_ID_MILLING_TEXT_LAYER_4";
				myTechDescriptors[69] = "IT_PHASE_ID_MILLING_TEXT_LAYER_5";
				myTechDescriptors[70] = "IT_PHASE_ID_MILLING_TEXT_LAYER_6";
				myTechDescriptors[71] = "IT_PHASE_ID_MILLING_TEXT_LAYER_7";
				myTechDescriptors[72] = "IT_PHASE_ID_MILLING_TEXT_BOTTOM";
				// Drilling pvtdrill
				myTechDescriptors[32] = "IT_PHASE_ID_DRILLING_PLATED";
				myTechDescriptors[33] = "IT_PHASE_ID_DRILLING_UNPLATED";

				// Fiducial reading uses 34 for top, then 36 to 41 for layers 2 to 7 and 42 for
				// bottom, so 35 is skipped.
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

				// Display modes are keyed from 1 to 3 with no entry for 0, so a mode value of 0
				// finds no key here.
				myDisplayModesKeys = new Dictionary<int, string>(3);
				myDisplayModesKeys[1] = "PR_DISPLAY_MODE_THIN_LINE";
				myDisplayModesKeys[2] = "PR_DISPLAY_MODE_OUTLINE";
				myDisplayModesKeys[3] = "PR_DISPLAY_MODE_THUE_WIDTH";
				isCompleted = true;
			}
			finally {
				if (!isCompleted)
					base.Dispose(true);
			}
		}

		/// <summary>
		///     Detaches the model pointer from phase.
		///     Method to uninstall special handlings. The model pointer can not be
		///     detached.
		/// </summary>
		public override void Detach()
		{
			// The base detach runs first, and only then is the document cleared, so any base
			// handling still sees the model attached to its document.
			base.Detach();
			myModel.Document = null;
		}

		/// <summary>
		/// A new dictionary is built on every call with three entries: the phase and visual
		/// categories are flagged true, and the shared general category, translated in the
		/// PropertyIObject context, is flagged false.
		/// </summary>
		public virtual IDictionary<string, bool> GetSortedCategories()
		{
			IDictionary<string, bool> theCategories = null;
			theCategories = new Dictionary<string, bool>(3);
			theCategories.Add(TranslationController.tr("CAT_PHASE_PROPERTIES", "PropertyPhase"), true);
			theCategories.Add(TranslationController.tr("CAT_VISUAL_PROPERTIES", "PropertyPhase"), true);
			theCategories.Add(TranslationController.tr("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);
			return theCategories;
		}
		#endregion

		#region Getter/Setter

		/// <summary>
		/// Hidden from the property grid; code reads and writes the selection count through this
		/// property.
		/// </summary>
		[Browsable(false)]
		public int SelectedCountGetter
		{
			get { return myNbSelected; }
			set { myNbSelected = value; }
		}
		#endregion
	}
}
