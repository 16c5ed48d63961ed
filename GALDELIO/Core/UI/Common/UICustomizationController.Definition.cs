using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace GALDELIO.Core.UI.Common
{
	/// <summary>
	/// The element and attribute names of the customization file (menu items, commands, layouts with their
	/// menus and toolbars), its construction, and the item check it is loaded with.
	/// </summary>
	public partial class UICustomizationController
	{
		private const string CONFIG_FILE_NAME = "Customization.xml";
		private const string XML_CUSTOMIZATION = "Customization";
		private const string XML_MENUITEMS = "MenuItems";
		private const string XML_COMMANDS = "Commands";
		private const string XML_LAYOUTS = "Layouts";
		private const string XML_ATT_NAME = "name";
		private const string XML_ITEM = "Item";
		private const string ITEM = "Items";
		private const string ITEMS = "Toolbar";
		private const string XML_TEXT = "Text";
		private const string XML_TOOLTIP = "Tooltip";
		private const string XML_CHECKABLE = "Checkable";
		private const string XML_CHECKED = "Checked";
		private const string XML_EXCLUSIVEGROUP = "ExclusiveGroup";
		private const string XML_ICON = "Icon";
		private const string XML_SHORTCUT = "ShortCut";
		private const string XML_COMMAND = "Command";
		private const string XML_CATEGORY = "Category";
		private const string XML_DESCRIPTION = "Description";
		private const string XML_DEFAULT = "Default";
		private const string XML_GROUP = "Group";
		private const string XML_MENU = "Menu";
		private const string XML_LAYOUT = "Layout";
		private const string XML_TOOLBARS = "Toolbars";
		private const string XML_VISIBLE = "Visible";
		private const string XML_DOCK = "Dock";
		private const string XML_ROW = "Row";

		/// <summary>Translation key of the message for a layout name that is not known.</summary>
		public string ErrorMessageInvalidLayoutName { get { return "ErrorMessageInvalidLayoutName"; } }

		/// <summary>The user's customization file starts as a copy of the shipped default one.</summary>
		public UICustomizationController(PreferencesController thePrefController, OperationTracker theTracker, Control theForm)
			: base(thePrefController, theTracker, theForm)
		{
			myMenuItemsPool = new Dictionary<string, MenuItemGaldelio>();
			myLayouts = new Dictionary<string, LayoutGaldelio>();
			myCommands = new Dictionary<string, CommandGaldelio>();
			string aDefaultFile = Path.Combine(SettingsConfiguration.GetDefaultConfigPath(), "Default" + CONFIG_FILE_NAME);
			if (!File.Exists(getMenuFile()) && File.Exists(aDefaultFile))
				File.Copy(aDefaultFile, getMenuFile());
		}

		/// <summary>Loads the customization, keeping only the menu items the check accepts.</summary>
		public bool RegisterItemCheck(IsItemOk theIsItemOk)
		{
			return Load(theIsItemOk);
		}
	}
}
