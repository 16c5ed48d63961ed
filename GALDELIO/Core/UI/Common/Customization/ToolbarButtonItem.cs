namespace GALDELIO.Core.UI.Common.Customization
{
	using System;

	/// <summary>
	/// This is a toolbar button item definition class.
	/// </summary>
	public class ToolbarButtonItem : DisplayItem
	{
		/// <summary>
		/// Flag, if the item is a down-up button or a click button.
		/// </summary>
		private bool myIsToggle;

		/// <summary>
		/// This button is a toggle button or not.
		/// </summary>
		public bool IsToggle
		{
			get { return myIsToggle; }
			set { myIsToggle = value; }
		}

		/// <summary>
		/// Hidden constructor.
		/// </summary>
		private ToolbarButtonItem()
		{ }

		/// <summary>
		/// Internal creation engine.
		/// </summary>
		internal static ToolbarButtonItem Create(String theName)
		{
			// Only the name is set, so a new button is a click button until IsToggle is set.
			ToolbarButtonItem aRetVal = new ToolbarButtonItem();
			aRetVal.Name = theName;
			return aRetVal;
		}

		/// <see cref="DisplayItem.Clone()"/>
		public override object Clone()
		{
			// IsToggle is the only property this class adds; it must be copied here as well or
			// clones turn into click buttons.
			ToolbarButtonItem aCln = new ToolbarButtonItem();
			aCln.Name = this.Name;
			aCln.Enabled = this.Enabled;
			aCln.Exclusive = this.Exclusive;
			aCln.ExclusiveChecked = this.ExclusiveChecked;
			aCln.ImageKey = this.ImageKey;
			aCln.Text = this.Text;
			aCln.ToolTipText = this.ToolTipText;
			aCln.WindowsItem = this.WindowsItem;
			aCln.IsToggle = this.IsToggle;

			return aCln;
		}
	}
}
