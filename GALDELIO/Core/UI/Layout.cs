/*
 * Describes one stored layout: its name, a docking layout string, the menus and toolbars it shows,
 * the toolbar items it hides, and whether it is the default. Load reads these values from the
 * PreferencesController under the "UserOnly" domain and this layout's key, and Save writes them
 * back under the same names. Both return false as soon as a required value fails. A failure on the
 * invisible toolbar items does not stop either method.
 */
using System.Collections.Generic;
using System.Text;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Core.UI
{
	/// <summary>
	/// Beschreibung der Toolbar- und Menueleisteninhalte
	/// </summary>
	public class Layout
	{
		/// <summary>
		/// Preference domain for every value read or written here, together with myKey and a value
		/// name.
		/// </summary>
		const string VIEW_DOMAIN_USERONLY = "UserOnly";

		string myKey;
		string myName;
		string mySanddockLayout;
		List<string> myMenus;
		List<string> myToolbars;
		List<string> myInvisibleToolbarItems;
		bool myDefault;
        string myLocKey;
		/// <summary>
		/// Store used by Load and Save; when it is null, both return false without touching any
		/// field.
		/// </summary>
		PreferencesController myPrefCont;

		public string Key
		{
			get { return myKey; }
			set { myKey = value; }
		}

        public string LocKey
        {
            get { return myLocKey; }
            set { myLocKey = value; }
        }

		public string Name
		{
			get { return myName; }
			set { myName = value; }
		}

		public string SanddockLayout
		{
			get { return mySanddockLayout; }
			set { mySanddockLayout = value; }
		}

		public List<string> Menus
		{
			get { return myMenus; }
			set { myMenus = value; }
		}
		/// <summary>
		/// Returns 0 rather than throwing when Menus has been set to null through its setter.
		/// </summary>
		public int MenusCount
		{
			get
			{
				if (Menus != null)
					return Menus.Count;
				else
					return 0;
			}
		}

		public List<string> Toolbars
		{
			get { return myToolbars; }
			set { myToolbars = value; }
		}
		public int ToolbarsCount
		{
			get
			{
				if (Toolbars != null)
					return Toolbars.Count;
				else
					return 0;
			}
		}

		public bool Default
		{
			get { return myDefault; }
			set { myDefault = value; }
		}

		public List<string> InvisibleToolbarItems
		{
			get { return myInvisibleToolbarItems; }
			set { myInvisibleToolbarItems = value; }
		}

		/// <summary>
		/// The three lists start empty, so the counts and list properties are usable before any
		/// Load.
		/// </summary>
		public Layout(PreferencesController thePrefCont, string theKey)
		{
			myMenus = new List<string>();
			myToolbars = new List<string>();
			myInvisibleToolbarItems = new List<string>();
			myPrefCont = thePrefCont;
			myKey = theKey;
		}

		/// <summary>
		/// Each read writes straight into its field through the out argument. A failure partway
		/// leaves the earlier fields overwritten and the later ones unchanged.
		/// </summary>
		public bool Load()
		{
			if (myPrefCont == null)
				return false;

			SettingsResult res = myPrefCont.GetString(VIEW_DOMAIN_USERONLY,
				myKey, "CustomLayoutName", out myName);
			if (res != SettingsResult.ok)
				return false;
			res = myPrefCont.GetString(VIEW_DOMAIN_USERONLY,
				myKey, "CustomLayout", out mySanddockLayout);
			if (res != SettingsResult.ok)
				return false;
			res = myPrefCont.GetStringList(VIEW_DOMAIN_USERONLY,
				myKey, "Menus", out myMenus);
			if (res != SettingsResult.ok)
				return false;
			res = myPrefCont.GetStringList(VIEW_DOMAIN_USERONLY,
				myKey, "Toolbars", out myToolbars);
			if (res != SettingsResult.ok)
				return false;
			// Invisible Toolbar-Items
			res = myPrefCont.GetStringList(VIEW_DOMAIN_USERONLY,
				myKey, "CustomLayoutInvisibleToolbarItems", out myInvisibleToolbarItems);
			// A missing or unreadable hidden-items list is not an error; it falls back to an empty
			// list so Load can continue.
			if (res != SettingsResult.ok)
				myInvisibleToolbarItems = new List<string>();

			res = myPrefCont.GetBool(VIEW_DOMAIN_USERONLY,
				myKey, "Default", out myDefault);
			if (res != SettingsResult.ok)
				return false;

			return true;
		}

		/// <summary>
		/// Writes the values in the same order and under the same names that Load reads them.
		/// </summary>
		public bool Save()
		{
			if (myPrefCont == null)
				return false;

			SettingsResult res = myPrefCont.SetString(VIEW_DOMAIN_USERONLY,
				myKey, "CustomLayoutName", myName);
			if (res != SettingsResult.ok)
				return false;
			res = myPrefCont.SetString(VIEW_DOMAIN_USERONLY,
				myKey, "CustomLayout", mySanddockLayout);
			if (res != SettingsResult.ok)
				return false;
			res = myPrefCont.SetStringList(VIEW_DOMAIN_USERONLY,
				myKey, "Menus", myMenus);
			if (res != SettingsResult.ok)
				return false;
			res = myPrefCont.SetStringList(VIEW_DOMAIN_USERONLY,
				myKey, "Toolbars", myToolbars);
			if (res != SettingsResult.ok)
				return false;

			// Invisible Toolbar-Items
			res = myPrefCont.SetStringList(VIEW_DOMAIN_USERONLY,
				myKey, "CustomLayoutInvisibleToolbarItems", myInvisibleToolbarItems);
			res = myPrefCont.SetBool(VIEW_DOMAIN_USERONLY,
				myKey, "Default", myDefault);
			if (res != SettingsResult.ok)
				return false;

			return true;
		}
	}
}
