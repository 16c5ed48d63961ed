namespace GALDELIO.Core.UI.Common.Customization
{
	using System;

	/// <summary>
	/// This is a menu separator item definition class.
	/// </summary>
	public class SeparatorItem : DisplayItem
	{
		/// <summary>
		/// Hidden constructor.
		/// </summary>
		private SeparatorItem()
		{}

		/// <summary>
		/// Internal creation engine.
		/// </summary>
		internal static SeparatorItem Create(String theName)
		{
			SeparatorItem aRetVal = new SeparatorItem();
			aRetVal.Name = theName;
			return aRetVal;
		}

		/// <see cref="DisplayItem.Clone()"/>
		public override object Clone()
		{
			// Exclusive and ExclusiveChecked are not copied, so a cloned separator always has
			// their defaults.
			SeparatorItem aCln = new SeparatorItem();
			aCln.Name = this.Name;
			aCln.Enabled = this.Enabled;
			aCln.ImageKey = this.ImageKey;
			aCln.Text = this.Text;
			aCln.ToolTipText = this.ToolTipText;
			aCln.WindowsItem = this.WindowsItem;
			return aCln;
		}
	}
}
