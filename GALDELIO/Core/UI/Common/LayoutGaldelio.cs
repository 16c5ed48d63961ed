using System;
using System.Collections.Generic;

namespace GALDELIO.Core.UI.Common
{
	/// <summary>
	/// Represents a layout element.
	/// </summary>
	internal class LayoutGaldelio
	{
		#region --- Fields ---

		/// <summary>
		/// Stored as Object but only ever assigned a string, so the casts in the getters cannot
		/// fail.
		/// </summary>
		private readonly Object myDefault;
		private readonly bool myDefaultValue;
		private readonly Object myGroup;
		private readonly Object myText;
		private List<MenuItemStructure> myMenu;
		private Dictionary<string, ToolstripGaldelio> myToolbars;
		private string myLayoutString;
		#endregion


		#region --- Properties ---

		/// <summary>
		/// Gets the default.
		/// </summary>
		public string Default
		{
			get
			{
				return (String) myDefault;
			}
		}
		/// <summary>
		/// Gets the default value.
		/// </summary>
		public bool DefaultValue
		{
			get
			{
				return myDefaultValue;
			}
		}
		/// <summary>
		/// Gets the group.
		/// </summary>
		public string Group
		{
			get
			{
				return (string) myGroup;
			}
		}
		/// <summary>
		/// Gets the text.
		/// </summary>
		public string Text
		{
			get
			{
				return (String) myText;
			}
		}
		/// <summary>
		/// Gets or sets the menu.
		/// </summary>
		public List<MenuItemStructure> Menu
		{
			set
			{
				this.myMenu = value;
			}
			// Returns the stored list itself, so changes by callers affect this layout.
			get
			{
				return myMenu;
			}
		}
		/// <summary>
		/// Gets or sets the toolbars.
		/// </summary>
		public Dictionary<string, ToolstripGaldelio> Toolbars
		{
			set
			{
				this.myToolbars = value;
			}
			get
			{
				return myToolbars;
			}
		}
		/// <summary>
		/// Gets or sets the layout string.
		/// </summary>
		public string LayoutString
		{
			set
			{
				this.myLayoutString = value;
			}
			get
			{
				return myLayoutString;
			}
		}

		#endregion
		/// <summary>
		/// Menu, Toolbars and LayoutString start as null until a caller assigns them.
		/// </summary>
		public LayoutGaldelio(string theDefault, string theGroup, string theText)
		{
			myDefault = theDefault;
			myGroup = theGroup;
			myText = theText;
			// bool.TryParse ignores case and surrounding whitespace, so "True" or " true " set the
			// flag. Any other text, including null or empty, leaves it false, and the return value
			// is discarded.
			bool.TryParse(theDefault, out myDefaultValue);
		}
	}
}
