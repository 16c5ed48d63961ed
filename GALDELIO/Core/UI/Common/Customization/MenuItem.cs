namespace GALDELIO.Core.UI.Common.Customization
{
	using System;

	/// <summary>
	/// This is a menu item definition class.
	/// </summary>
	public class MenuItem : DisplayItem
	{
		/// <summary>
		/// Hidden constructor.
		/// </summary>
		private MenuItem()
		{}

		/// <summary>
		/// Internal creation engine.
		/// </summary>
		internal static MenuItem Create(String theName)
		{
			// Only the name is set here; every other property keeps whatever default DisplayItem
			// gives it.
			MenuItem aRetVal = new MenuItem();
			aRetVal.Name = theName;
			return aRetVal;
		}

		/// <see cref="DisplayItem.Clone()"/>
		public override object Clone()
		{
			// Each DisplayItem property is copied one by one, so a property added to DisplayItem
			// stays at its default in the copy unless it is added here.
			MenuItem aCln = new MenuItem();
			aCln.Name = this.Name;
			aCln.Enabled = this.Enabled;
			aCln.Exclusive = this.Exclusive;
			aCln.ExclusiveChecked = this.ExclusiveChecked;
			aCln.ImageKey = this.ImageKey;
			aCln.Text = this.Text;
			aCln.ToolTipText = this.ToolTipText;
			aCln.WindowsItem = this.WindowsItem;
			return aCln;
		}
	}
}
