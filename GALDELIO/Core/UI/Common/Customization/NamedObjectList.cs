using System;
using System.Xml;
using System.Collections.Generic;

namespace GALDELIO.Core.UI.Common.Customization
{
    /// <summary>
    /// Display item with an integer toggle mode and a focused menu item; instances come only from
    /// Create or Clone because the constructor is private.
    /// </summary>
    public class StackedToggleButtonItem : DisplayItem
    {
        private int myToggleMode;

        private ToggleToolStripMenuItem myFocusedItem;

        #region Properties
        public int ToggleMode
        {
            get
            {
                return myToggleMode;

            }
            set
            {
                myToggleMode = value;
            }
        }

        public ToggleToolStripMenuItem FocusedItem
        {
            get
            {
                return myFocusedItem;

            }
            set
            {
                myFocusedItem = value;
            }
        }
        #endregion

        /// <summary>
        /// Creates a new instance of StackedToggleButtonItem.
        /// </summary>
        private StackedToggleButtonItem()
        {
        }

        /// <summary>
        /// Only the name is set; every other property keeps its default until the caller assigns
        /// it.
        /// </summary>
        internal static StackedToggleButtonItem Create(string theName)
        {
            StackedToggleButtonItem aItem = new StackedToggleButtonItem();
            aItem.Name = theName;
            return aItem;
        }

        /// <summary>
        /// Builds a fresh instance and copies the shared display properties plus ToggleMode;
        /// FocusedItem is left null on the copy.
        /// </summary>
        public override object Clone()
        {
            StackedToggleButtonItem aItem = new StackedToggleButtonItem();
            aItem.Name = Name;
            aItem.Enabled = Enabled;
            aItem.Exclusive = Exclusive;
            aItem.ExclusiveChecked = ExclusiveChecked;
            aItem.ImageKey = ImageKey;
            aItem.Text = Text;
            aItem.ToolTipText = ToolTipText;
            aItem.WindowsItem = WindowsItem;
            aItem.ToggleMode = ToggleMode;
            return aItem;
        }

    }
 
    /// <summary>
    /// A generic implementation of a list of objects that are accessed
    /// via their "Name" property.
    /// </summary>
    public class NamedObjectList<T> : List<T>
        where T : XmlSerializable
    {
        /// <summary>
        /// Returns an item from the list that has the specified name.
        /// If no such item is found, null is returned.
        /// </summary>
        public T GetByName(string theName)
        {
            // Names are compared with the string == operator, so matching is ordinal and
            // case-sensitive. With duplicate names the first match in list order wins.
            foreach (T aItem in this)
            {
                if (aItem.Name == theName)
                {
                    return aItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns, whether the list contains an object with the specified Name.
        /// </summary>
        public bool Contains(string theName)
        {
            // Overloads the inherited Contains(T) to test by name instead of by reference.
            return GetByName(theName) != null;
        }

        /// <summary>
        /// Indexer
        /// </summary>
        public T this[string theName]
        {
            get { return GetByName(theName); }
            // The setter replaces the item at the first index with that name; if no item has the
            // name, the assignment is silently ignored and nothing is added.
            set 
            {
                int aIndex = IndexOf(theName);
                if (aIndex != -1)
                {
                    this[aIndex] = value;
                }
            }
        }

        /// <summary>
        /// Linear scan that returns the position of the first item whose Name equals theName, for
        /// example 2 when the third item matches.
        /// </summary>
        public int IndexOf(string theName)
        {
            for (int i = 0; i < Count; i++)
            {
                T aItem = this[i];
                if (aItem.Name == theName)
                {
                    return i;
                }
            }
            return -1; //not found
        }

        #region XmlSerializable
        /// <summary>
        /// Only each item's Name and its runtime class name are written, so reading the list back
        /// depends on the items being obtainable by name from UIFactory.
        /// </summary>
        public XmlElement ToXml(XmlDocument theDoc)
        {
            XmlElement aElement = theDoc.CreateElement("items");

            foreach (XmlSerializable aItem in this)
            {
                XmlElement aItemElem = theDoc.CreateElement("item");

                XmlAttribute aAttr = theDoc.CreateAttribute("Name");
                aAttr.InnerXml = XmlSerializable.ToXmlString(aItem.Name);
                aItemElem.Attributes.Append(aAttr);

                aAttr = theDoc.CreateAttribute("Type");
                // GetType().Name gives the class name without its namespace, which is what FromXml
                // switches on.
                aAttr.InnerXml = aItem.GetType().Name;
                aItemElem.Attributes.Append(aAttr);

                aElement.AppendChild(aItemElem);
            }

            return aElement;
        }

        /// <summary>
        /// Items are appended to whatever the list already holds, since the list is not cleared
        /// first.
        /// </summary>
        public void FromXml(XmlElement theElement)
        {
            // The path is relative to theElement, so theElement must be the parent of an items
            // element and not the items element itself.
            XmlNodeList aNodes = theElement.SelectNodes("items/item");
            foreach (XmlNode aNode in aNodes)
            {
                // A missing Name or Type attribute makes the indexer return null, so the InnerText
                // access throws.
                string aName = aNode.Attributes["Name"].InnerText;
                string aType = aNode.Attributes["Type"].InnerText;

                switch (aType)
                {
                    case "MenuItem":
                    case "SeparatorItem":
                    case "ToolbarButtonItem":
                    case "ToolbarComboBoxItem":
                    case "ToggleToolStripMenuItem":
                    case "StackedToggleButtonItem":
                        // The item is fetched by name from UIFactory rather than built from the
                        // XML, so only the name and type travel through the XML.
                        XmlSerializable aItem = UIFactory.Instance.GetDisplayItem(aName);
                        // The cast throws InvalidCastException if the factory's object is not a T.
                        Add((T) aItem);
                        break;
                    case "UIStructNode":
                        XmlSerializable aStructNode = UIFactory.Instance.GetUIStructNode(aName);
                        Add((T) aStructNode);
                        break;
                    default:
                        // Any other type name stops loading, and items added before it stay in the
                        // list.
                        throw new Exception("List item not supported: " + aType);
                }
            }
        }

        #endregion
    }
}
