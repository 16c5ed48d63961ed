using System.Collections.Generic;
using System.ComponentModel;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.OCC.Algo
{
	/// <summary>
	///     This class is the PropertyClass of the IsulationAlgo class.
	///     This class is the PropertyClass of the InsulationAlgo class which manages the displayed properties
	///     of a view for an insulation algo object.
	///     This class manages:
	///     <list type="bullet">
	///         <item>The name of the source layer.</item>
	///         <item>The name of the destination layer.</item>
	///         <item>The name of the phase layer which is the result of the isolation.</item>
	///         <item>The name of the seeconardy phase layer.</item>
	///         <item>The aperture to be used.</item>
	///         <item>The isolation overlap.</item>
	///         <item>The number of loops.</item>
	///         <item>The information if outline or hatching isolation should be used.</item>
	///         <item>The direction of the milling (up, down or climb cut).</item>
	///     </list>
	/// </summary>
	[DefaultProperty("SrcObjects")]
	internal partial class PropertyInsulation : PropertyIObjectMeasure, ISortable
	{
		#region Miscellaneous functions

		/// <summary>
		///     Constructs a <code>Insulation</code> model of geom type.
		///     For detailled informations see <code>Insulation</code>.
		/// </summary>
		public PropertyInsulation() : base(ViewType.VT_INTERACTION_PARAMETER)
		{
			// The algorithm starts with no document. The base is disposed if creating it throws.
			bool isCompleted = false;
			try {
				myModel = new InsulationAlgo(null);
				isCompleted = true;
			}
			finally {
				if (!isCompleted)
					base.Dispose(true);
			}
		}

		/// <summary>
		///     Uninstall special handlings.
		///     Method to uninstall special handlings.
		/// </summary>
		public override void Detach()
		{
			// The model's document is cleared only after base detach, so base detach can still
			// reach it.
			base.Detach();
			myModel.Document = null;
		}

		public virtual IDictionary<string, bool> GetSortedCategories()
		{
			IDictionary<string, bool> theCategories = null;
			// Insertion order sets the display order of the seven categories. Only the general
			// category starts collapsed.
			theCategories = new Dictionary<string, bool>(7);
			theCategories.Add(TranslationController.tr("CAT_SOURCE", "PropertyInsulation"), true);
			theCategories.Add(TranslationController.tr("CAT_DESTINATION", "PropertyInsulation"), true);
			theCategories.Add(TranslationController.tr("CAT_PRIMARY_INSULATION", "PropertyInsulation"), true);
			theCategories.Add(TranslationController.tr("CAT_SECONDARY_INSULATION", "PropertyInsulation"), true);
			theCategories.Add(TranslationController.tr("CAT_COMPUTATION_SETTINGS", "PropertyInsulation"), true);
			theCategories.Add(TranslationController.tr("CAT_MEASUREMENT", "PropertyIObjectMeasure"), true);
			theCategories.Add(TranslationController.tr("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);
			return theCategories;
		}
		#endregion

		#region Getter/Setter

		[Browsable(false)]
		public int SelectedCountGetter
		{
			get { return myNbSelected; }
			set { myNbSelected = value; }
		}
		#endregion
	}
}
