namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// The user interface layouts of the process control: this program shows the standard layout, not the V8 one.
	/// </summary>
	public static class TPPLayouts
	{
		public const int UI_LAYOUT_STANDARD = 0;
		public const int UI_LAYOUT_V8 = 8;

		public static int UILayoutID
		{
			get { return UI_LAYOUT_STANDARD; }
		}
	}
}
