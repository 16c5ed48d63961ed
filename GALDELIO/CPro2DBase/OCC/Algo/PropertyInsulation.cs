using System.Collections.Generic;
using System.ComponentModel;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.OCC.Algo {
	using tr = TranslationController;

	[DefaultProperty("SrcObjects")]
	internal partial class PropertyInsulation : PropertyIObjectMeasure, ISortable {
		#region Constructors

		/// <summary>
		/// Default c'tor
		/// </summary>
		/// <exception cref="PresentationObjectException">
		/// Thrown on error situations. If possible, don't catch - not possible!
		/// </exception>
		public PropertyInsulation() : base(ViewType.ModelView) {
			// A failure in creating the model leaves the flag false and disposes the object before
			// the exception leaves the constructor.
			bool sc = false; // statement completed flag
			try {
				// Initialize myModel or throw PresentationObjectException
				myModel = new InsulationAlgo(null);

                sc = true; // statement completed
			} finally {
				if (!sc) {
					Dispose(true); // call Dispose because we reach
									// m-helper here
				}
			} // try/finally
		} // .ctor()

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Clears the model from this property
		/// </summary>
		public override void Detach() {
			// Base detach first, then the model's document reference is dropped.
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

            // Seven categories in display order, source first and General last; only General is
            // collapsed.
            result = new Dictionary<string, bool>(7);
			result.Add(tr.tr("CAT_SOURCE"                        , "PropertyInsulation"), true);
			result.Add(tr.tr("CAT_DESTINATION"                   , "PropertyInsulation"), true);
			result.Add(tr.tr("CAT_PRIMARY_INSULATION"            , "PropertyInsulation"), true);
			result.Add(tr.tr("CAT_SECONDARY_INSULATION"          , "PropertyInsulation"), true);
			result.Add(tr.tr("CAT_COMPUTATION_SETTINGS"          , "PropertyInsulation"), true);
            // Measurement and General keys are translated in the context of the classes that
            // declare them, so the labels match their category attributes.
            result.Add(tr.tr("CAT_MEASUREMENT"                   , "PropertyIObjectMeasure"), true);
            result.Add(tr.tr("CAT_GENERAL"                       , "GALDELIO.Core.OCC.Common.PropertyIObject"), false);

            return result;
		} // GetSortedCategories()

		#endregion Implementation of ISortable

		#endregion Methods

		#region Props

		#region Browsable

        [Browsable(false)]
		public int SelectedCountGetter { get { return sel_count;} set { sel_count = value;}	}

		#endregion Browsable

		#endregion Props
	} // PropertyInsulation
} // GALDELIO.CPro2DBase.OCC.Algo
