using System.Collections.Generic;
using System.Linq;

namespace GALDELIO.Core.UI.Common
{
    /// <summary>
    /// this class holds all data for each item read from the XML file
    /// </summary>
    public class MenuItemStructure
    {
        /// <summary> name of the item </summary>
        private string myName = string.Empty;
        /// <summary> MenuItemGaldelio </summary>
        private MenuItemGaldelio myItem;
        /// <summary> child items of this item </summary>
        private List<MenuItemStructure> myChildItems;

        /// <summary> Name of the item </summary>
        public string Name { get { return this.myName; } }
        /// <summary> <see cref="MenuItemGaldelio">MenuItemGaldelio</see> object of the item </summary>
        public MenuItemGaldelio Item { get { return this.myItem; } }
        /// <summary> <see cref="MenuItemStructure">MenuItemStructure</see> object of the child item </summary>
        public List<MenuItemStructure> ChildItems
        {
            // Null until assigned. A leaf item may keep it null, so callers have to check before
            // walking the tree.
            get { return this.myChildItems; }
            set { this.myChildItems = value; }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="MenuItemStructure"/> class.
        /// </summary>
        /// <param name="theName">the name of the item</param>
        /// <param name="theItem">an instance of <see cref="MenuItemGaldelio"/> to be used</param>
        public MenuItemStructure(string theName, MenuItemGaldelio theItem)
        {
            // The name is stored separately from the item's own Name, and nothing here makes the
            // two match.
            this.myName = theName;
            // The item is held by reference and not copied, so changes made through CommandValue
            // or ShortCutValue show up here too.
            this.myItem = theItem;
        }
    }
}
