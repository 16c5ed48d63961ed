namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Enumeration to differ between main/auxiliary toolpaths.
	/// </summary>
	public enum ToolpathType
	{
		/// <summary>
		/// main toolpaths with fixed modes: Engraving, Isolation etc.
		/// </summary>
		Main = 0,
		/// <summary>
		/// auxiliary toolpaths with variable modes: milling
		/// </summary>
		Auxiliary,
	};
}
