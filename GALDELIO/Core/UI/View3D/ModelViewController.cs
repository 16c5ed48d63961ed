namespace GALDELIO.Core.UI.View3D
{
	/// <summary>
	/// The model view's orientation names, as the working-plane entries of the operation stack hand them on.
	/// </summary>
	public class ModelViewController
	{
		/// <summary>The orientation of the working plane.</summary>
		public enum TopDown
		{
			Top,
			Bottom,
			UpLower,
			LowerUp,
			Screen
		}
	}
}
