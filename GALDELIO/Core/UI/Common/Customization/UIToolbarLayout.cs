namespace GALDELIO.Core.UI.Common.Customization
{
	/// <summary>
	/// Where a customized toolbar stands: its window, whether it is shown, its docking position, its
	/// index inside the dock and its position.
	/// </summary>
	public class UIToolbarLayout : UILayout
	{
		public bool Visible { get; set; }

		public int DockingPosition { get; set; }

		public int IndexInsideDock { get; set; }

		public int PosX { get; set; }

		public int PosY { get; set; }
	}
}
