using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.OCC.Algo
{
	/// <summary>
	///     This class is the PropertyClass of the RoutingAlgo class.
	///     This class is the PropertyClass of the ContourRoutingAlgo class which manages the displayed properties
	///     of a view for a routing algo object.
	///     This class manages:
	///     <list type="bullet">
	///         <item>The name of the source layer.</item>
	///         <item>The name of the phase layer which is the result of the isolation.</item>
	///         <item>The name of the secondary phase layer.</item>
	///         <item>The name of the primary aperture.</item>
	///         <item>The name of the secondary aperture.</item>
	///         <item>The isolation overlap.</item>
	///         <item>The number of loops.</item>
	///         <item>The information if outline or hatching isolation should be used.</item>
	///         <item>The direction of the milling (up, down or climb cut).</item>
	///     </list>
	/// </summary>
	internal partial class PropertyContourRouting : PropertyIObject
	{
		#region Public instance constructors

		/// <summary>
		///     Constructs a <code>ContourRouting</code>.
		///     For detailled informations see <code>ContourRouting</code>
		/// </summary>
		public PropertyContourRouting() : base(ViewType.VT_INTERACTION_PARAMETER)
		{
			// The model starts without a document. If construction fails, the base is disposed.
			bool isCompleted = false;
			try {
				myModel = new ContourRoutingAlgo(null);
				isCompleted = true;
			}
			finally {
				if (!isCompleted)
					base.Dispose(true);
			}
		}

		#endregion

		#region Overriden functions

		/// <summary>
		///     Method to uninstall special handlings.
		///     Method to uninstall special handlings.
		///     This method is called if the NIS node selction changes.
		/// </summary>
		public override void Detach()
		{
			// The base is detached before the model's document is cleared. Because of this order,
			// base detach code still sees the document.
			base.Detach();
			myModel.Document = null;
		}

		#endregion
	}
}
