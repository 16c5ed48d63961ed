using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.CPro2DBase.OCC.Algo {
	internal partial class PropertyContourRouting : PropertyIObject {
		#region Constructors

		/// <summary>
		/// Default c'tor, implementation of interface
		/// GALDELIO.Core.IContracts.IPropertyIObject
		/// </summary>
		/// <exception cref="PresentationObjectException">
		/// Thrown on error situations. If possible, don't catch - not possible!
		/// </exception>
		public PropertyContourRouting() : base(ViewType.ModelView) {
			// If building the model throws, the flag stays false and the object is disposed before
			// the exception propagates.
			bool sc = false; // statement completed flag
			try {
				// Initialize myModel or throw PresentationObjectException
				myModel = new ContourRoutingAlgo(null);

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
			// The base detach runs before the model's document reference is cleared.
			base.Detach();
			myModel.Document = null;
		} // Detach()

		#endregion Methods
	} // PropertyContourRouting
} // GALDELIO.CPro2DBase.OCC.Algo
