namespace GALDELIO.Core.UI.Common.Customization
{
	using System;

	/// <summary>
	/// This is a toggle menu item definition class.
	/// </summary>
	public class ToggleToolStripMenuItem : DisplayItem
	{
		/// <summary>
		/// True: Menu item is checked. False: Menu item is unchecked.
		/// </summary>
		private bool myChecked;

		/// <summary>
		/// True: Menu item is checked. False: Menu item is unchecked.
		/// </summary>
		public bool Checked
		{
			get { return myChecked; }
			set { myChecked = value; }
		}

		/// <summary>
		/// Caches the key of the checked image.
		/// </summary>
		private String myImageCheckedKey;

		/// <summary>
		/// Caches the key of the checked image.
		/// </summary>
		public String ImageCheckedKey
		{
			get { return myImageCheckedKey; }
			set { myImageCheckedKey = value; }
		}

		/// <summary>
		/// Internal creation engine.
		/// </summary>
		internal static ToggleToolStripMenuItem Create(String theName)
		{
			// Only the name is set, so a new item starts unchecked with no checked image key.
			ToggleToolStripMenuItem aRetVal = new ToggleToolStripMenuItem();
			aRetVal.Name = theName;
			return aRetVal;
		}

		/// <see cref="DisplayItem.Clone()"/>
		public override object Clone()
		{
			// Checked and ImageCheckedKey are added on top of the common properties; both must be
			// copied so a clone keeps its check state and image.
			ToggleToolStripMenuItem aCln = new ToggleToolStripMenuItem();
			aCln.Name = this.Name;
			aCln.Enabled = this.Enabled;
			aCln.Exclusive = this.Exclusive;
			aCln.ExclusiveChecked = this.ExclusiveChecked;
			aCln.ImageKey = this.ImageKey;
			aCln.Text = this.Text;
			aCln.ToolTipText = this.ToolTipText;
			aCln.WindowsItem = this.WindowsItem;
			aCln.Checked = this.Checked;
			aCln.ImageCheckedKey = this.ImageCheckedKey;
			return aCln;
		}
	}
}
