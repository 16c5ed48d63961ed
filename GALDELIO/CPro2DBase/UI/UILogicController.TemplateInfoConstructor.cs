/*
 * Gives the nested TemplateInfo struct a constructor that stores a file name, template name and
 * description.
 */
namespace GALDELIO.CPro2DBase.UI
{
	public abstract partial class UILogicController : Core.UI.UILogicController
	{
		protected partial struct TemplateInfo
		{
			public TemplateInfo( string theFile, string theName, string theDescription )
			{
				// The strings are stored as given, without null or empty checks.
				FileName = theFile;
				TemplateName = theName;
				Description = theDescription;
			}
		}
	}
}
