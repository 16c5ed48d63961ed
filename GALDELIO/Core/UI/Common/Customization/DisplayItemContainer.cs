using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace GALDELIO.Core.UI.Common.Customization
{
    /// <summary>Container that is shown in a popup menu/windows menu.</summary>
    public class DisplayItemContainer : XmlSerializable, ICloneable
    {
        private string myName;
        private DisplayItemList myMenuItems;
        private DisplayItemList myToolbarItems;
        private string myShortCut;

        /// <summary>Name of the item container. Items are referenced by name, displayed to user.</summary>
        public override string Name
        {
            get { return myName; }
            set { myName = value; }
        }

        /// <summary>If container is a popup menu these items are displayed in a ToolStrip.</summary>
        public DisplayItemList MenuItems
        {
            get { return myMenuItems; }
            set { myMenuItems = value; }
        }

        /// <summary>If the container is a windows menu popup these items are displayed in
        /// a ToolStrip within a ToolStripPanel. This panel can be docked.</summary>
        public DisplayItemList ToolbarItems
        {
            get { return myToolbarItems; }
            set { myToolbarItems = value; }
        }

        /// <summary>Shortcut used if DisplayItemContainer is a popup menu (SkinActionPopAttribute).</summary>
        public string ShortCut
        {
            get { return myShortCut; }
            set { myShortCut = value; }
        }

        /// <summary>Enable/disable menu and toolbar items referenced in this container.</summary>
        /// <param name="theEnable">Whether to enable/disable the menu and toolbar items in this container.</param>
        public void EnableDisplayItems(bool theEnable)
        {
            // Each assignment goes through DisplayItem.Enabled, so any linked ToolStripItem is
            // switched along with the stored flag.
            foreach (DisplayItem anItem in myMenuItems)
            {
                anItem.Enabled = theEnable;
            }

            foreach (DisplayItem anItem in myToolbarItems)
            {
                anItem.Enabled = theEnable;
            }
        }

        /// <summary>
        /// Both lists start empty, so a new container can be enabled, cloned or filled at once
        /// without null checks.
        /// </summary>
        private DisplayItemContainer()
        {
            myMenuItems = new DisplayItemList();
            myToolbarItems = new DisplayItemList();
        }

        /// <summary>
        /// The constructor is private, so code outside this class obtains containers only through
        /// Create or Clone.
        /// </summary>
        internal static DisplayItemContainer Create(string theName)
        {
            return new DisplayItemContainer { Name = theName };
        }

        /// <summary>Create a new container as a copy of this one (copy the menu items as well).</summary>
        /// <returns>Copy of this container.</returns>
        public object Clone()
        {
            // The private constructor gives the copy its own empty lists, which are filled below
            // with copies of this container's items, in the same order.
            DisplayItemContainer aContainer = new DisplayItemContainer();
            aContainer.Name = Name;
            foreach (DisplayItem anItem in MenuItems)
            {
                aContainer.MenuItems.Add((DisplayItem)anItem.Clone());
            }
            foreach (DisplayItem anItem in ToolbarItems)
            {
                aContainer.ToolbarItems.Add((DisplayItem)anItem.Clone());
            }

            aContainer.ShortCut = ShortCut;
            return aContainer;
        }
    }
}
