/*
 * Presents a machining phase's settings in a property grid over a PhaseModel created without a
 * document. The constructor also fills two lookup tables: one maps phase ids to IT_PHASE_ID
 * resource keys and the other maps display mode numbers to PR_DISPLAY_MODE keys. Both keep the
 * keys untranslated. GetSortedCategories orders the grid's categories and Detach clears the
 * model's document link. SelectedCountGetter passes sel_count through without showing it.
 */
using System.Collections.Generic;
using System.ComponentModel;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.CPro2DBase.OCC.Algo {
	[DefaultProperty("TechnicalDescriptor")]
	[TypeConverter(typeof(RuntimePropertyConverter))]
	public partial class PropertyPhase : PropertyIObject, ISortable {
        #region Constructors

        /// <summary>
        /// Default c'tor
        /// </summary>
        /// <exception cref="PresentationObjectException">
        /// Thrown on error situations. If possible, don't catch - not possible in runtime
        /// </exception>
        public PropertyPhase() : base(ViewType.ModelView) {
			// Stays false unless the model and both tables are built. On any exception the finally
			// disposes the partly built object before the exception propagates, as no caller holds
			// a reference yet.
			bool sc = false; // statement completed flag
			try {
				// Initialize myModel
				myModel = new PhaseModel(null);

				// Capacity 56 is only a starting size, and the 64 entries below make the
				// dictionary grow past it. Ids are neither contiguous nor inserted in numeric
				// order; for example, 65 to 72 come before 32, and 84 sits between 54 and 55. Code
				// must look ids up by key, and ids such as 35, 53 or 81 have no entry. Entries are
				// set by indexer, so a repeated id would silently replace the earlier key instead
				// of throwing.
				myTechDescriptors = new Dictionary<int, string>(56);
					myTechDescriptors[1]	= "IT_PHASE_ID_DRILL_FIDUCIALS";
					myTechDescriptors[5]	= "IT_PHASE_ID_MOUNT_MATERIAL";
					myTechDescriptors[11]	= "IT_PHASE_ID_DISMOUNT_MATERIAL";
					myTechDescriptors[17]	= "IT_PHASE_ID_FLIP_MATERIAL";
					myTechDescriptors[23]	= "IT_PHASE_ID_MILLING_TOP";
					myTechDescriptors[25]	= "IT_PHASE_ID_MILLING_LAYER_2";
					myTechDescriptors[26]	= "IT_PHASE_ID_MILLING_LAYER_3";
					myTechDescriptors[27]	= "IT_PHASE_ID_MILLING_LAYER_4";
					myTechDescriptors[28]	= "IT_PHASE_ID_MILLING_LAYER_5";
					myTechDescriptors[29]	= "IT_PHASE_ID_MILLING_LAYER_6";
					myTechDescriptors[30]	= "IT_PHASE_ID_MILLING_LAYER_7";
					myTechDescriptors[31]	= "IT_PHASE_ID_MILLING_BOTTOM";
					myTechDescriptors[65]	= "IT_PHASE_ID_MILLING_TEXT_TOP";
					myTechDescriptors[66]	= "IT_PHASE_ID_MILLING_TEXT_LAYER_2";
					myTechDescriptors[67]	= "IT_PHASE_ID_MILLING_TEXT_LAYER_3";
					myTechDescriptors[68]	= "IT_PHASE_ID_MILLING_TEXT_LAYER_4";
					myTechDescriptors[69]	= "IT_PHASE_ID_MILLING_TEXT_LAYER_5";
					myTechDescriptors[70]	= "IT_PHASE_ID_MILLING_TEXT_LAYER_6";
					myTechDescriptors[71]	= "IT_PHASE_ID_MILLING_TEXT_LAYER_7";
					myTechDescriptors[72]	= "IT_PHASE_ID_MILLING_TEXT_BOTTOM";
					myTechDescriptors[32]	= "IT_PHASE_ID_DRILLING_PLATED";
					myTechDescriptors[33]	= "IT_PHASE_ID_DRILLING_UNPLATED";
					myTechDescriptors[34]	= "IT_PHASE_ID_READ_FIDUCIALS_TOP";
					myTechDescriptors[36]	= "IT_PHASE_ID_READ_FIDUCIALS_LAYER_2";
					myTechDescriptors[37]	= "IT_PHASE_ID_READ_FIDUCIALS_LAYER_3";
					myTechDescriptors[38]	= "IT_PHASE_ID_READ_FIDUCIALS_LAYER_4";
					myTechDescriptors[39]	= "IT_PHASE_ID_READ_FIDUCIALS_LAYER_5";
					myTechDescriptors[40]	= "IT_PHASE_ID_READ_FIDUCIALS_LAYER_6";
					myTechDescriptors[41]	= "IT_PHASE_ID_READ_FIDUCIALS_LAYER_7";
					myTechDescriptors[42]	= "IT_PHASE_ID_READ_FIDUCIALS_BOTTOM";
					myTechDescriptors[73]	= "IT_PHASE_ID_READ_TOPOGRAPHY_TOP";
					myTechDescriptors[74]	= "IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_2";
					myTechDescriptors[75]	= "IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_3";
					myTechDescriptors[76]	= "IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_4";
					myTechDescriptors[77]	= "IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_5";
					myTechDescriptors[78]	= "IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_6";
					myTechDescriptors[79]	= "IT_PHASE_ID_READ_TOPOGRAPHY_LAYER_7";
					myTechDescriptors[80]	= "IT_PHASE_ID_READ_TOPOGRAPHY_BOTTOM";
					myTechDescriptors[43]	= "IT_PHASE_ID_THROUGH_HOLE_PLATING";
					myTechDescriptors[44]	= "IT_PHASE_ID_APPLY_PROTECTION_FILM";
					myTechDescriptors[45]	= "IT_PHASE_ID_PROCESS_PRO_CONDUCT";
					myTechDescriptors[46]	= "IT_PHASE_ID_PROCESS_EASY_CONTAC";
					myTechDescriptors[47]	= "IT_PHASE_ID_PRESS_LAYER_TOP_BOTTOM";
					myTechDescriptors[48]	= "IT_PHASE_ID_PRESS_LAYER_2_LAYER7";
					myTechDescriptors[49]	= "IT_PHASE_ID_PRESS_LAYER_3_LAYER6";
					myTechDescriptors[50]	= "IT_PHASE_ID_PRESS_ALL_LAYER";
					myTechDescriptors[51]	= "IT_PHASE_ID_CONTOUR_ROUTING";
					myTechDescriptors[52]	= "IT_PHASE_ID_BOARD_PRODUCTION_FINISHED";
					myTechDescriptors[54]	= "IT_PHASE_ID_DISPENSE_TOP";
					myTechDescriptors[84]	= "IT_PHASE_ID_DISPENSE_BOTTOM";
					myTechDescriptors[55]	= "IT_PHASE_ID_MATERIAL_SETTINGS";
					myTechDescriptors[56]	= "IT_PHASE_ID_MARKING_DRILLS";
					myTechDescriptors[57]	= "IT_PHASE_ID_PLACEMENT";
					myTechDescriptors[58]	= "IT_PHASE_ID_MOUNT_LAMINAT";
					myTechDescriptors[59]	= "IT_PHASE_ID_MOUNT_MATERIAL_TOP";
					myTechDescriptors[60]	= "IT_PHASE_ID_MOUNT_MATERIAL_BOTTOM";
					myTechDescriptors[61]	= "IT_PHASE_ID_PREPARE_CORE";
					myTechDescriptors[62]	= "IT_PHASE_ID_PREPARE_LAMINAT_TOP";
					myTechDescriptors[63]	= "IT_PHASE_ID_PREPARE_LAMINAT_BOTTOM";
					myTechDescriptors[64]	= "IT_PHASE_ID_PRESS_LAYER_2_LAYER5";
					myTechDescriptors[82]	= "IT_PHASE_ID_MILLING_25D_TOP";
					myTechDescriptors[83]	= "IT_PHASE_ID_MILLING_25D_BOTTOM";
					myTechDescriptors[85]	= "IT_PHASE_ID_PROCESS_25D_TOP";
					myTechDescriptors[86]	= "IT_PHASE_ID_PROCESS_25D_BOTTOM";

				// Keys start at 1, so a mode value of 0 has no entry. The values are resource key
				// names, not display text.
				myDisplayModesKeys = new Dictionary<int, string>(3);
					myDisplayModesKeys[1]       = "PR_DISPLAY_MODE_THIN_LINE";
					myDisplayModesKeys[2]       = "PR_DISPLAY_MODE_OUTLINE";
					myDisplayModesKeys[3]       = "PR_DISPLAY_MODE_THUE_WIDTH";

                sc = true; // statement completed
            } finally {
                if (!sc) {
                    Dispose(true);
                }
            } // try/finally
        } // .ctor()
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Clears the model from this property
        /// </summary>
        public override void Detach() {
            // Base detach first, then the model's document link is set to null. The model and both
            // lookup tables stay in place.
            base.Detach();
            myModel.Document = null;
        } // Detach()

        #region Implementation of ISortable

        /// <summary>
        /// Gets the sort order of the categories
        /// This is an implementation of the interface ISortable
        /// </summary>
        /// <returns>Sorted Categories</returns>
        public virtual IDictionary<string, bool> GetSortedCategories() {
            IDictionary<string, bool> result = null;

			// Two phase categories plus the general one from PropertyIObject, and only the general
			// one gets false. Add throws if two translated titles coincide.
			result = new Dictionary<string, bool>(3);
            result.Add(TranslationController.tr("CAT_PHASE_PROPERTIES"  , "PropertyPhase")				, true );
            result.Add(TranslationController.tr("CAT_VISUAL_PROPERTIES" , "PropertyPhase")				, true );
			result.Add(TranslationController.tr("CAT_GENERAL"           , "GALDELIO.Core.OCC.Common.PropertyIObject")   , false  );

            return result;
        } // GetSortedCategories()

        #endregion Implementation of ISortable

        #endregion Methods

        #region Props

		#region Browsable

		/// <summary>
		/// Hidden from the grid; reads and writes pass straight through to sel_count.
		/// </summary>
		[Browsable(false)]
		public int 		SelectedCountGetter 		{ get { return sel_count;}			 	set { sel_count = value;}		}

		#endregion Browsable

		#endregion Props
	} // PropertyPhase
} // GALDELIO.CPro2DBase.OCC.Algo
