namespace GALDELIO.Core.UI.Common
{
	/// <summary>
	/// Holds the images of the attribute nodes of the data view, as static non-public properties
	/// whose names start with IMAGE_KEY_PREFIX; the data view reads them by reflection.
	/// </summary>
	internal static class AttributeGroupCreator
	{
	}
}
