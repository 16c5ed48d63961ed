namespace GALDELIO.Core.UI.Common.Customization
{
	using System;

	/// <summary>
	/// Toolbar combo box item definition class.
	/// </summary>
	public class ToolbarComboBoxItem : DisplayItem
	{
		/// <summary>
		/// Find out which item is selected.
		/// </summary>
		private ToolbarButtonItem mySelectedItem;

		/// <summary>
		/// The selected item
		/// </summary>
		public ToolbarButtonItem SelectedItem
		{
			get { return mySelectedItem; }
			set { mySelectedItem = value; }
		}

		/// <summary>
		/// Internal creation engine.
		/// </summary>
		internal static ToolbarComboBoxItem Create(String theName)
		{
			// Unlike the other item types, this class has no hidden constructor, so it can also be
			// built outside Create.
			ToolbarComboBoxItem aRetVal = new ToolbarComboBoxItem();
			aRetVal.Name = theName;
			return aRetVal;
		}

		/// <see cref="DisplayItem.Clone()"/>
		public override object Clone()
		{
			// SelectedItem is copied after the common DisplayItem properties, in the same order
			// the other item types use.
			ToolbarComboBoxItem aCln = new ToolbarComboBoxItem();
			aCln.Name = this.Name;
			aCln.Enabled = this.Enabled;
			aCln.Exclusive = this.Exclusive;
			aCln.ExclusiveChecked = this.ExclusiveChecked;
			aCln.ImageKey = this.ImageKey;
			aCln.Text = this.Text;
			aCln.ToolTipText = this.ToolTipText;
			aCln.WindowsItem = this.WindowsItem;
			// The selected button is shared by reference, not cloned, so the copy and the source
			// point at the same ToolbarButtonItem.
			aCln.SelectedItem = this.SelectedItem;
			return aCln;
		}
	}
}
