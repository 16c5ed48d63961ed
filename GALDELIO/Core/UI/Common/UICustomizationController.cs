/*
 * Loads menu items, commands and named layouts from a customization XML file in the user's config
 * folder into three name-keyed dictionaries, lets callers query and edit them, and writes them
 * back. Load must run before the query and edit methods. Within a load, menu items are read before
 * layouts, because layout menus and toolbars keep only item names already in the pool. Layout
 * menus and toolbars are trees of MenuItemStructure, built from XML or from live ToolStrip items
 * and written back as nested item elements. Save rewrites only the menu-items and layouts sections
 * of the same file.
 */
using GALDELIO.Core.OCC;
using GALDELIO.Core.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace GALDELIO.Core.UI.Common
{
	public partial class UICustomizationController : UICustomazationBase
	{
        /// <summary>
        /// Filter passed to Load: it gets each menu item's name attribute, and returning false
        /// drops that item from the pool, and so also from every layout tree built in the same
        /// load.
        /// </summary>
        public delegate bool IsItemOk(string theItemName);
		/// <summary>
		/// Shared entry built once in the static constructor; createMenuStructure(ToolStripItem)
		/// maps every ToolStripSeparator to it, whether or not the pool holds it.
		/// </summary>
		public static MenuItemGaldelio Separator;			//separator
		/// <summary>
		/// Keyed by each item's name attribute; a later element with the same name replaces an
		/// earlier one.
		/// </summary>
		private Dictionary<string, MenuItemGaldelio> myMenuItemsPool;
		private Dictionary<string, LayoutGaldelio> myLayouts;
		private Dictionary<string, CommandGaldelio> myCommands;

		static UICustomizationController()
		{
			Separator = new MenuItemGaldelio(UICustomazationBase.Separator);
		}

		/// <summary>
		/// Returns the live dictionary, so callers that add or remove entries change what Save
		/// writes.
		/// </summary>
		public Dictionary<string, MenuItemGaldelio> MenuItems
		{
			get
			{
				return this.myMenuItemsPool;
			}

		}
		internal Dictionary<string, LayoutGaldelio> Layouts
		{
			get
			{
				return this.myLayouts;
			}
		}

		public  Dictionary<string, CommandGaldelio> Commands
		{
			get
			{
				return this.myCommands;
			}
		}

		/// <summary>
		/// Merges into the existing dictionaries by key rather than clearing them. Returns false,
		/// with nothing read, when the root has no customization node; each section may be absent.
		/// Menu items come first so that createLayout, which checks names against the pool, sees
		/// them.
		/// </summary>
		private bool loadMenuXML(string theFilePath, IsItemOk theIsItemValid)
		{
			XmlDocument aXMLDoc = new XmlDocument();
			XmlElement aRoot;
			XmlNode aCustomizationNode;
			XmlNode aMenuItemsNode;
			XmlNode aCommandsNode;
			XmlNode aLayoutsNode;

			// With no resolver, the document does not fetch external resources such as DTDs
			// referenced by the file.
			aXMLDoc.XmlResolver = null;
			aXMLDoc.Load(theFilePath);
			aRoot = aXMLDoc.DocumentElement;
			aCustomizationNode = aRoot.SelectSingleNode(XML_CUSTOMIZATION);
			if (aCustomizationNode == null)
			{
				return false;
			}
			aMenuItemsNode = aCustomizationNode.SelectSingleNode(XML_MENUITEMS);
			if (aMenuItemsNode != null)
			{
				foreach (XmlNode aItem in aMenuItemsNode.ChildNodes)
				{
					if (aItem.NodeType == XmlNodeType.Comment)
					{
						continue;
					}
					// Only menu items pass through the filter; commands and layouts are kept
					// whatever their names.
					if (!theIsItemValid(aItem.Attributes[XML_ATT_NAME].Value))
					{
						continue;
					}
					myMenuItemsPool[aItem.Attributes[XML_ATT_NAME].Value] = createMenuItemGaldelio(aItem);
				}
			}
			aCommandsNode = aCustomizationNode.SelectSingleNode(XML_COMMANDS);
			if (aCommandsNode != null)
			{
				foreach (XmlNode aItem in aCommandsNode.ChildNodes)
				{
					if (aItem.NodeType == XmlNodeType.Comment)
					{
						continue;
					}
					myCommands[aItem.Attributes[XML_ATT_NAME].Value] = createCommand(aItem);
				}
			}
			aLayoutsNode = aCustomizationNode.SelectSingleNode(XML_LAYOUTS);
			if (aLayoutsNode != null)
			{
				foreach (XmlNode aItem in aLayoutsNode.ChildNodes)
				{
					if (aItem.NodeType == XmlNodeType.Comment)
					{
						continue;
					}
					myLayouts[aItem.Attributes[XML_ATT_NAME].Value] = createLayout(aItem);
				}
			}

			// Links each item to its command object by name; an item whose command is empty or was
			// not loaded keeps CommandValue unset.
			foreach (MenuItemGaldelio item in this.myMenuItemsPool.Values)
			{
				if (!string.IsNullOrEmpty(item.Command) && myCommands.ContainsKey(item.Command))
				{
					item.CommandValue = myCommands[item.Command];
				}
			}
			return true;
		}

		/// <summary>
		/// Each child element contributes the value of its first child, normally its text. An
		/// element with no content is skipped, so that field stays an empty string, and when an
		/// element name repeats, the last one wins.
		/// </summary>
		private static MenuItemGaldelio createMenuItemGaldelio(object anItemNode)
		{
			string aText = string.Empty;
			string aTooltip = string.Empty;
			string aCheckable = string.Empty;
			string aChecked = string.Empty;
			string aExclusiveGroup = string.Empty;
			string aImageKey = string.Empty;
			string aShortCut = string.Empty;
			string aCommand = string.Empty;

			XmlNode aParameter;
			foreach (XmlNode aChild in ((XmlNode)anItemNode).ChildNodes)
			{
				if (aChild.NodeType == XmlNodeType.Comment)
				{
					continue;
				}
				aParameter = aChild.FirstChild;
				if (aParameter == null)
				{
					continue;
				}
				if (aChild.Name == XML_TEXT)
				{
					aText = aParameter.Value;
				}
				else if (aChild.Name == XML_TOOLTIP)
				{
					aTooltip = aParameter.Value;
				}
				else if (aChild.Name == XML_CHECKABLE)
				{
					aCheckable = aParameter.Value;
				}
				else if (aChild.Name == XML_CHECKED)
				{
					aChecked = aParameter.Value;
				}
				else if (aChild.Name == XML_EXCLUSIVEGROUP)
				{
					aExclusiveGroup = aParameter.Value;
				}
				else if (aChild.Name == XML_ICON)
				{
					aImageKey = aParameter.Value;
				}
				else if (aChild.Name == XML_SHORTCUT)
				{
					aShortCut = aParameter.Value;
				}
				else if (aChild.Name == XML_COMMAND)
				{
					aCommand = aParameter.Value;
				}
			}
			// The item's key and its Name come from the same name attribute read in loadMenuXML.
			return new MenuItemGaldelio(((XmlNode)anItemNode).Attributes[XML_ATT_NAME].Value,
				aText,
				aTooltip,
				aCheckable,
				aChecked,
				aExclusiveGroup,
				aImageKey,
				aShortCut,
				aCommand);
		}

		/// <summary>
		/// Reads the same way as createMenuItemGaldelio: unknown or empty elements leave their
		/// field as an empty string.
		/// </summary>
		private static CommandGaldelio createCommand(object anItemNode)
		{
			string aCommandName = string.Empty;
			string aText = string.Empty;
			string aCategory = string.Empty;
			string aDescritpion = string.Empty;
			XmlNode aNode;
			foreach (XmlNode aChild in ((XmlNode)anItemNode).ChildNodes)
			{
				if (aChild.NodeType == XmlNodeType.Comment)
				{
					continue;
				}
				if (aChild.Name == XML_COMMAND)
				{
					aNode = aChild.FirstChild;
					if (aNode != null)
					{
						aCommandName = aNode.Value;
					}
				}
				else if (aChild.Name == XML_TEXT)
				{
					aNode = aChild.FirstChild;
					if (aNode != null)
					{
						aText = aNode.Value;
					}
				}
				else if (aChild.Name == XML_CATEGORY)
				{
					aNode = aChild.FirstChild;
					if (aNode != null)
					{
						aCategory = aNode.Value;
					}
				}
				else if (aChild.Name == XML_DESCRIPTION)
				{
					aNode = aChild.FirstChild;
					if (aNode != null)
					{
						aDescritpion = aNode.Value;
					}
				}
			}
			// The category is read under Category and the operation id under Command; the text is the
			// operation's parameter and the description names its binding.
			return new CommandGaldelio(aCategory, aCommandName, aText, aDescritpion);
		}
		/// <summary>
		/// Returns null for comments and for names missing from the pool, which drops that node's
		/// whole subtree. ChildItems stays null when no child survives, and serializeItem relies on
		/// that null check.
		/// </summary>
		private MenuItemStructure createSingleMenuItemStructure(XmlNode theNode)
		{
			string aName;
			MenuItemStructure aItemStructure;
			MenuItemStructure aChildItem;
			if (theNode.NodeType == XmlNodeType.Comment)
			{
				return null;
			}
			if (!myMenuItemsPool.ContainsKey(aName = theNode.Attributes[XML_ATT_NAME].Value))
			{
				return null;
			}
			aItemStructure = new MenuItemStructure(aName, myMenuItemsPool[aName]);
			foreach (XmlNode aChildNode in theNode)
			{
				// Only nested item elements form submenus; other children of the item are ignored.
				if (aChildNode.Name != XML_ITEM)
				{
					continue;
				}

				if ((aChildItem = createSingleMenuItemStructure(aChildNode)) != null)
				{
					if (aItemStructure.ChildItems == null)
					{
						aItemStructure.ChildItems = new List<MenuItemStructure>();
					}
					aItemStructure.ChildItems.Add(aChildItem);
				}
			}
			return aItemStructure;
		}
		/// <summary>
		/// Reads the children of the first child element named ITEM, the wrapper that
		/// serializeItems writes. It returns an empty list, never null, when that wrapper or the
		/// node is missing.
		/// </summary>
		private List<MenuItemStructure> createMenuStructure(XmlNode theItemsNode)
		{
			List<MenuItemStructure> aResult = new List<MenuItemStructure>();
			if (theItemsNode != null && theItemsNode[ITEM] != null)
			{
				MenuItemStructure aItem;
				foreach (XmlNode aNode in theItemsNode[ITEM].ChildNodes)
				{
					if ((aItem = createSingleMenuItemStructure(aNode)) != null)
					{
						aResult.Add(aItem);
					}
				}
			}
			return aResult;
		}
		/// <summary>
		/// Visible defaults to true and falls back to true when unparsable. bool.TryParse is
		/// case-insensitive, so the "True"/"False" written by serializeLayout reads back. Dock and
		/// Row stay as raw strings.
		/// </summary>
		private ToolstripGaldelio createToolbarStructure(XmlNode theToolbarNode)
		{
			string aVisible;
			string aDock = string.Empty;
			string aRow = string.Empty;
			XmlNode aChild;
			bool aBVisible = true;
			ToolstripGaldelio aToolstripGaldelio;
			foreach (XmlNode aToolbarChild in theToolbarNode)
			{
				aChild = aToolbarChild.FirstChild;
				if (aToolbarChild.Name == XML_VISIBLE)
				{
					if (aChild != null)
					{
						aVisible = aChild.Value;
						if (!bool.TryParse(aVisible, out aBVisible))
						{
							aBVisible = true;
						}
					}
				}
				else if (aToolbarChild.Name == XML_DOCK)
				{
					if (aChild != null)
					{
						aDock = aChild.Value;
					}
				}
				else if (aToolbarChild.Name == XML_ROW)
				{
					if (aChild != null)
					{
						aRow = aChild.Value;
					}
				}
			}
			aToolstripGaldelio = new ToolstripGaldelio(aDock, aRow, aBVisible);
			// The toolbar's items live in the same node as its Dock, Row and Visible settings,
			// under the ITEM wrapper.
			aToolstripGaldelio.Items = createMenuStructure(theToolbarNode);
			return aToolstripGaldelio;
		}
		/// <summary>
		/// Only children with content are examined, so an empty menu or toolbars element leaves
		/// Menu or Toolbars null. Comment nodes match no name and are ignored.
		/// </summary>
		private LayoutGaldelio createLayout(XmlNode anItemNode)
		{
			List<MenuItemStructure> aMenu = null;
			string aLayoutString = string.Empty;
			string aDefault = string.Empty;
			string aText = string.Empty;
			string aGroup = string.Empty;
			Dictionary<string, ToolstripGaldelio> aToolbars = null;
			foreach (XmlNode aChild in anItemNode.ChildNodes)
			{
				XmlNode aKid = aChild.FirstChild;
				if (aKid != null)
					if (aChild.Name == XML_DEFAULT)
						aDefault = aKid.Value;
					else if (aChild.Name == XML_TEXT)
						aText = aKid.Value;
					else if (aChild.Name == XML_GROUP)
						aGroup = aKid.Value;
					else if (aChild.Name == XML_MENU)
						aMenu = createMenuStructure(aChild);
					else if (aChild.Name == XML_LAYOUT)
						aLayoutString = aKid.Value;
					else if (aChild.Name == XML_TOOLBARS)
					{
						aToolbars = new Dictionary<string, ToolstripGaldelio>();
						// Toolbars are keyed by name attribute; a repeated name keeps the last
						// toolbar.
						foreach (XmlNode aToolBarChild in aChild)
							if (aToolBarChild.Name == ITEMS)
								aToolbars[aToolBarChild.Attributes[XML_ATT_NAME].Value] = createToolbarStructure(aToolBarChild);
					}
			}
			LayoutGaldelio aLayoutGaldelio = new LayoutGaldelio(aDefault, aGroup, aText);
			aLayoutGaldelio.Menu = aMenu;
			aLayoutGaldelio.Toolbars = aToolbars;
			aLayoutGaldelio.LayoutString = aLayoutString;
			return aLayoutGaldelio;
		}
		private void addProperty(XmlNode theItem, string thePropName, string thePropValue)
		{
			addProperty(theItem, thePropName, thePropValue, false);
		}

		/// <summary>
		/// Without isEmptyAllowed, a null or empty value writes no element. On reading, a missing
		/// element gives an empty string, so both round-trip to the same value. Default, Dock and
		/// the layout string are written even when empty.
		/// </summary>
		private void addProperty(XmlNode theItem, string thePropName, string thePropValue, bool isEmptyAllowed)
		{
			if (!isEmptyAllowed)
			{
				if (!string.IsNullOrEmpty(thePropValue))
				{
					XmlElement anElem = theItem.OwnerDocument.CreateElement(thePropName);
					XmlText aText = theItem.OwnerDocument.CreateTextNode(thePropValue);
					anElem.AppendChild(aText);
					theItem.AppendChild(anElem);
				}
			}
			else
			{
				XmlElement anElem = theItem.OwnerDocument.CreateElement(thePropName);
				XmlText aText = theItem.OwnerDocument.CreateTextNode(thePropValue);
				anElem.AppendChild(aText);
				theItem.AppendChild(anElem);
			}
		}

		private void addAttribute(XmlNode theItem, string theAttrName, string theAttrValue)
		{
			XmlAttribute anElem = theItem.OwnerDocument.CreateAttribute(theAttrName);
			anElem.Value = theAttrValue;
			theItem.Attributes.Append(anElem);
		}

		/// <summary>
		/// Writes the same element names that createMenuItemGaldelio reads, so a saved item loads
		/// back with equal fields.
		/// </summary>
		private XmlNode serializeMenuItem(XmlDocument theDoc, MenuItemGaldelio theItem)
		{
			XmlElement anItem = theDoc.CreateElement(XML_ITEM);
			addAttribute(anItem, XML_ATT_NAME, theItem.Name);
			addProperty(anItem, XML_TEXT, theItem.Text);
			addProperty(anItem, XML_TOOLTIP, theItem.Tooltip);
			addProperty(anItem, XML_CHECKABLE, theItem.Checkable);
			addProperty(anItem, XML_CHECKED, theItem.Checked);
			addProperty(anItem, XML_EXCLUSIVEGROUP, theItem.ExclusiveGroup);
			addProperty(anItem, XML_ICON, theItem.ImageKey);
			addProperty(anItem, XML_SHORTCUT, theItem.ShortCut);
			addProperty(anItem, XML_COMMAND, theItem.Command);

			return anItem;
		}
		/// <summary>
		/// Writes only names and nesting; item details are stored once in the menu-items section
		/// and looked up by name on load.
		/// </summary>
		private XmlNode serializeItem(XmlDocument theDoc, MenuItemStructure theItemStructure)
		{
			XmlElement aResult = theDoc.CreateElement(XML_ITEM);
			addAttribute(aResult, XML_ATT_NAME, theItemStructure.Name);
			if (theItemStructure.ChildItems != null)
			{
				foreach (MenuItemStructure ChildItem in theItemStructure.ChildItems)
				{
					aResult.AppendChild(serializeItem(theDoc, ChildItem));
				}
			}
			return aResult;
		}
		/// <summary>
		/// Wraps the items in an ITEM element, the wrapper createMenuStructure(XmlNode) looks for.
		/// </summary>
		private XmlNode serializeItems(XmlDocument theDoc, IEnumerable<MenuItemStructure> theItems)
		{
			XmlElement aResult = theDoc.CreateElement(ITEM);
			foreach (MenuItemStructure ItemStrucute in theItems)
			{
				aResult.AppendChild(serializeItem(theDoc, ItemStrucute));
			}
			return aResult;
		}

		private XmlNode serializeLayout(XmlDocument theDoc, string theLayoutName, LayoutGaldelio theLayout)
		{
			XmlElement aResult = theDoc.CreateElement(XML_LAYOUT);
			XmlNode aNode;
			XmlElement aNode1;
			addAttribute(aResult, XML_ATT_NAME, theLayoutName);
			addProperty(aResult, XML_DEFAULT, theLayout.Default, true);
			addProperty(aResult, XML_GROUP, theLayout.Group);
			addProperty(aResult, XML_TEXT, theLayout.Text);
			if (theLayout.Menu != null)
			{
				aNode = theDoc.CreateElement(XML_MENU);
				aNode.AppendChild(serializeItems(theDoc, theLayout.Menu));
				aResult.AppendChild(aNode);
			}
			if (theLayout.Toolbars != null)
			{
				aNode = theDoc.CreateElement(XML_TOOLBARS);
				foreach (KeyValuePair<string, ToolstripGaldelio> aToolbars in theLayout.Toolbars)
				{
					aNode1 = theDoc.CreateElement(ITEMS);
					addAttribute(aNode1, XML_ATT_NAME, aToolbars.Key);
					addProperty(aNode1, XML_DOCK, aToolbars.Value.Dock, true);
					addProperty(aNode1, XML_ROW, aToolbars.Value.Row);
					// Written as "True" or "False", which createToolbarStructure parses back.
					addProperty(aNode1, XML_VISIBLE, aToolbars.Value.Visible.ToString());
					if (aToolbars.Value.Items != null)
					{
						aNode1.AppendChild(serializeItems(theDoc, aToolbars.Value.Items));
					}
					aNode.AppendChild(aNode1);

				}
				aResult.AppendChild(aNode);
			}
			addProperty(aResult, XML_LAYOUT, theLayout.LayoutString, true);
			return aResult;
		}

		/// <summary>
		/// Starts from the file on disk so the root and the other sections, such as commands, are
		/// kept. The menu-items and layouts nodes are emptied by RemoveAll, which also drops their
		/// attributes, and refilled from memory. Items filtered out at Load are not in the pool, so
		/// they disappear from the saved file.
		/// </summary>
		private bool saveInXML(string theLoadFilePath, string theSaveFilePath)
		{
			XmlDocument aDoc;
			XmlElement aRoot;
			XmlNode aCustomizationNode;
			XmlNode aLayoutItems;
			XmlNode aItems;
			aDoc = new XmlDocument();
			aDoc.XmlResolver = null;
			aDoc.Load(theLoadFilePath);
			aRoot = aDoc.DocumentElement;
			aCustomizationNode = aRoot.SelectSingleNode(XML_CUSTOMIZATION);
			if (aCustomizationNode == null)
			{
				return false;
			}
			aItems = aCustomizationNode.SelectSingleNode(XML_MENUITEMS);
			aItems.RemoveAll();
			foreach (MenuItemGaldelio anItem in myMenuItemsPool.Values)
			{
				aItems.AppendChild(serializeMenuItem(aDoc, anItem));
			}
			aLayoutItems = aCustomizationNode.SelectSingleNode(XML_LAYOUTS);
			aLayoutItems.RemoveAll();
			foreach (KeyValuePair<string, LayoutGaldelio> aLayoutPair in myLayouts)
			{
				aLayoutItems.AppendChild(serializeLayout(aDoc, aLayoutPair.Key, aLayoutPair.Value));
			}
			aDoc.Save(theSaveFilePath);
			return true;
		}

		private static string getMenuFile()
		{
			return Path.Combine(SettingsConfiguration.GetUserConfigPath(), CONFIG_FILE_NAME);			
		}
		/// <summary>
		/// Reads the file returned by getMenuFile; XmlDocument.Load throws when it cannot be read.
		/// </summary>
		public bool Load(IsItemOk theIsOker)
		{
			return loadMenuXML(getMenuFile(), theIsOker);
		}
		public bool Save()
		{
			// Loads from and saves to the same path, so the file must already exist.
			return saveInXML(getMenuFile(), getMenuFile());
		}
		/// <summary>
		/// Turns a live ToolStrip item back into a structure for storing in a layout. Separators
		/// map to the shared Separator, and names missing from the pool return null and are skipped
		/// with their drop-downs. A drop-down with no items keeps ChildItems null.
		/// </summary>
		internal MenuItemStructure createMenuStructure(ToolStripItem theItem)
		{
			string aName;
			MenuItemStructure aMenuItemStructure;
			List<MenuItemStructure> aChildItems;
			MenuItemStructure aChildStructure;
			if (theItem == null)
			{
				return null;
			}
			if (theItem is ToolStripSeparator)
			{
				return new MenuItemStructure(Separator.Name, Separator);
			}
			aName = theItem.Name;
			if (!myMenuItemsPool.ContainsKey(aName))
			{
				return null;
			}
			aMenuItemStructure = new MenuItemStructure(aName, myMenuItemsPool[aName]);
			if (theItem is ToolStripDropDownItem)
			{
				if (((ToolStripDropDownItem)theItem).DropDownItems.Count > 0)
				{
					aChildItems = new List<MenuItemStructure>(((ToolStripDropDownItem)theItem).DropDownItems.Count);
					foreach (ToolStripItem aToolStripItem in ((ToolStripDropDownItem)theItem).DropDownItems)
					{
						if ((aChildStructure = createMenuStructure(aToolStripItem)) != null)
						{
							aChildItems.Add(aChildStructure);
						}
					}
					aMenuItemStructure.ChildItems = aChildItems;
				}
			}
			return aMenuItemStructure;
		}

		/// <summary>
		/// Returns the first layout flagged as default in dictionary enumeration order, or an empty
		/// string when none is flagged.
		/// </summary>
		public string GetDefaultApplicationLayoutName()
		{
			foreach (KeyValuePair<string, LayoutGaldelio> aItem in myLayouts)
			{
				if (aItem.Value.DefaultValue)
				{
					return aItem.Key;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Only Default, Group and Text carry over from an existing layout; its menu, toolbars and
		/// layout string are not copied into the new object. A new name gets Default "False".
		/// </summary>
		public void CreateLayout(string theLayoutName)
		{
			// A layout saved again (the current one, when the customization closes) stays what it
			// was: a default layout stays the default.
			string aDefault = false.ToString(), aGroup = string.Empty, aText = string.Empty;
			if (myLayouts.ContainsKey(theLayoutName))
			{
				aDefault = myLayouts[theLayoutName].Default;
				aGroup = myLayouts[theLayoutName].Group;
				aText = myLayouts[theLayoutName].Text;
				myLayouts.Remove(theLayoutName);
			}
			myLayouts[theLayoutName] = new LayoutGaldelio(aDefault, aGroup, aText);
		}

		/// <summary>
		/// Returns an empty string for an unknown layout name.
		/// </summary>
		public string GetLayoutString(string theLayoutName)
		{
			if (myLayouts.ContainsKey(theLayoutName))
			{
				return myLayouts[theLayoutName].LayoutString;
			}
			return string.Empty;
		}
		/// <summary>
		/// An unknown name is ignored, so CreateLayout must run first for a new layout.
		/// </summary>
		public void SetLayoutString(string theLayoutName, string theValue)
		{
			if (myLayouts.ContainsKey(theLayoutName))
			{
				myLayouts[theLayoutName].LayoutString = theValue;
			}
		}
		/// <summary>
		/// Returns an empty string for an unknown item and for an item with no shortcut.
		/// </summary>
		public string GetShortCut(string theItemName)
		{
			if (myMenuItemsPool.ContainsKey(theItemName))
			{
				if (myMenuItemsPool[theItemName].ShortCut != null)
				{
					return myMenuItemsPool[theItemName].ShortCut;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// The dictionary serves as a set: each non-empty category appears once, however many
		/// commands share it.
		/// </summary>
		public IEnumerable<string> GetCategories()
		{
			Dictionary<string, bool> aResult = new Dictionary<string, bool>();
			foreach (CommandGaldelio aCommand in myCommands.Values)
			{
				if (!string.IsNullOrEmpty(aCommand.Category))
				{
					aResult[aCommand.Category] = false;
				}
			}
			return aResult.Keys;
		}

		/// <summary>
		/// Lists layouts that are neither the current one, named by CurrentLayoutName, nor flagged
		/// as default.
		/// </summary>
		public IEnumerable<string> GetUserLayouts()
		{
			List<string> aResult = new List<string>();
			foreach (KeyValuePair<string, LayoutGaldelio> aItem in myLayouts)
			{
				if (!aItem.Key.Equals(CurrentLayoutName) && !aItem.Value.DefaultValue)
				{
					aResult.Add(aItem.Key);
				}
			}
			return aResult;
		}

		/// <summary>
		/// Compares categories with case-sensitive string equality and returns the command keys.
		/// theCategory must not be null.
		/// </summary>
		public IList<string> GetCommands(string theCategory)
		{
			List<string> aResult = new List<string>();
			foreach (KeyValuePair<string, CommandGaldelio> aItem in myCommands)
			{
				if (theCategory.Equals(aItem.Value.Category))
				{
					aResult.Add(aItem.Key);
				}
			}
			return aResult;
		}
		/// <summary>
		/// Does nothing, without reporting it, when the old name is missing or the new name is
		/// taken.
		/// </summary>
		public void RenameLayout(string theOldName, string theNewName)
		{
			LayoutGaldelio aLayout;
			if (myLayouts.ContainsKey(theOldName) && !myLayouts.ContainsKey(theNewName))
			{
				aLayout = myLayouts[theOldName];
				myLayouts.Remove(theOldName);
				myLayouts.Add(theNewName, aLayout);
			}
		}
        public void RemoveLayout(string theName)
        {
            if (myLayouts.ContainsKey(theName))
            {
                myLayouts.Remove(theName);
            }
        }
		public void DeleteToolbarFromLayout(string theLayoutName, string theToolbarName)
		{
			if (myLayouts.ContainsKey(theLayoutName))
			{
				if (myLayouts[theLayoutName].Toolbars.ContainsKey(theToolbarName))
				{
					myLayouts[theLayoutName].Toolbars.Remove(theToolbarName);
				}
			}
		}

		/// <summary>
		/// Returns false when the layout or toolbar is missing or the new name is taken. Renaming
		/// "Main" to "Main" therefore returns false, because the new name already exists.
		/// </summary>
		public bool RenameToolbar(string theLayoutName, string theToolbarName, string theNewToolbarName)
		{
			ToolstripGaldelio aToolbar;
			if (myLayouts.ContainsKey(theLayoutName) == false)
			{
				return false;
			}
			if (myLayouts[theLayoutName].Toolbars.ContainsKey(theToolbarName) == false)
			{
				return false;
			}
			if (myLayouts[theLayoutName].Toolbars.ContainsKey(theNewToolbarName) == true)
			{
				return false;
			}
			// The same toolbar object is re-keyed, so its dock, row, visibility and items are
			// kept.
			aToolbar = myLayouts[theLayoutName].Toolbars[theToolbarName];
			myLayouts[theLayoutName].Toolbars.Remove(theToolbarName);
			myLayouts[theLayoutName].Toolbars.Add(theNewToolbarName, aToolbar);

			return true;
		}
	}
}
