/*
 * Converts objects to XML elements and back by reflecting over their public properties, with
 * static helpers that build child elements and attributes. ToXml writes one child element per
 * property not marked XmlIgnore, named after that property: references to display items,
 * containers, commands and structure nodes are written only as their Name, while node lists,
 * display item lists and layouts are nested as their own XML. FromXml walks the child nodes,
 * matches each one by name to a property and rebuilds its value. Names are resolved through
 * UIFactory.Instance, nested lists and layouts are rebuilt from their subtree, and simple types
 * are parsed from the element text.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace GALDELIO.Core.UI.Common.Customization
{
    /// <summary>
    /// Base class for customizable entities.
    /// Defines an XML serialization method.
    /// </summary>
    public abstract class XmlSerializable
    {
        #region Properties

        /// <summary>
        /// Gets or sets the name of the item.
        /// </summary>
        public abstract string Name { get; set; }

        #endregion

        /// <summary>
        /// Converts the given String to a String for xml.
        /// </summary>
        /// <param name="theString"></param>
        /// <returns></returns>
        public static string ToXmlString(string theString)
        {
            // Only the ampersand is escaped. For example, "A&B" becomes "A&amp;B", while "<" and
            // quotes pass through unchanged.
            string s = theString.Replace("&", "&amp;");

            return s;
        }

        /// <summary>
        /// Adds a child node to the given xml node.
        /// </summary>
        /// <param name="theParent">Parent node.</param>
        /// <param name="theName">Name of the child node.</param>
        /// <returns>XmlElement: Child node.</returns>
        public static XmlElement AddChild(XmlElement theParent, string theName)
        {
            // The element is created through the parent's OwnerDocument so it belongs to the same
            // document and can be appended, and it is added as the parent's last child.
            XmlElement e = theParent.OwnerDocument.CreateElement(theName);
            theParent.AppendChild(e);

            return e;
        }

        /// <summary>
        /// Adds a child node to the given xml node.
        /// </summary>
        /// <param name="theParent">Parent node.</param>
        /// <param name="theName">Name of the child node.</param>
        /// <returns>XmlElement: Child node.</returns>
        public static XmlElement AddChild(XmlElement theParent, string theName, object theValue)
        {
            XmlElement e = AddChild(theParent, theName);
            // A null value is written as empty text rather than left out, so the element still
            // exists; a string property read back by FromXml then becomes "" instead of null.
            if (theValue != null)
            {
                // The value is formatted with its own ToString, which is the text that the int,
                // bool, float and double Parse branches in FromXml read back.
                e.InnerText = theValue.ToString();
            }
            else
            {
                e.InnerText = "";
            }
            theParent.AppendChild(e);

            return e;
        }

        /// <summary>
        /// Adds an attribute to the given element.
        /// </summary>
        /// <param name="theElement">Parent element.</param>
        /// <param name="theName">Name of the attribute.</param>
        public static void AddAttribute(XmlElement theElement, string theName, object theValue)
        {
            // FromXml reads only child elements, so a value stored as an attribute is not restored
            // by it.
            XmlAttribute e = theElement.OwnerDocument.CreateAttribute(theName);
            if (theValue != null)
            {
                e.InnerText = theValue.ToString();
            }
            else
            {
                e.InnerText = "";
            }
            theElement.Attributes.Append(e);
        }

        /// <summary>
        /// Makes an xml element from this object.
        /// </summary>
        /// <param name="theDoc">Xml Document object.</param>
        /// <returns>XmlElement.</returns>
        public virtual XmlElement ToXml(XmlDocument theDoc)
        {
            // The element is named after the runtime type, not the declared one, so with this base
            // ToXml a nested UIToolbarLayout writes <UIToolbarLayout>, the name that the layout
            // branch of FromXml looks for.
            XmlElement e = theDoc.CreateElement(GetType().Name);
            // The result includes inherited public instance properties and the overridden Name, so
            // Name is written as a child element like any other property.
            System.Reflection.PropertyInfo[] pis = GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);

            foreach (System.Reflection.PropertyInfo pi in pis)
            {
                // Inherited XmlIgnore marks also exclude a property, and FromXml makes the same
                // check, so an excluded property is neither written nor read.
                object[] oa = pi.GetCustomAttributes(typeof(XmlIgnoreAttribute), true);

                if ((oa == null) || (oa.Length == 0))
                {
                    Type type = pi.PropertyType;
                    object val = null; 

                    // These properties refer to other UI objects and are stored by name only, not
                    // expanded; on reading, FromXml passes that name to UIFactory.Instance and
                    // stores whatever object it returns.
                    if ((type == typeof(DisplayItem)) ||    
                        (typeof(DisplayItem).IsAssignableFrom(type)) ||   // covers abstract classes Axis and Analysis
                        (type == typeof(DisplayItemContainer)) ||
                        (type == typeof(CommandObject)) ||
                        (type == typeof(UIStructNode))
                        )
                    {
                        val = pi.GetValue(this, null);
                        if (val != null)
                        {
                            // A null reference skips this step and becomes an empty element
                            // through AddChild.
                            val = ((XmlSerializable)val).Name;
                        }
                        AddChild(e, pi.Name, val);
                    }
                    else if (type == typeof(List<string>))
                    {
                        // The list becomes a wrapper element with one item child per string, e.g.
                        // ["a","b"] under a property P gives <P><item>a</item><item>b</item></P>.
                        XmlElement parent = AddChild(e, pi.Name, null);
                        List<string> items = (List<string>)pi.GetValue(this, null);
                        foreach (string s in items)
                        {
                            AddChild(parent, "item", s);
                        }
                    }
                    else 
                    {
                        val = pi.GetValue(this, null);
                        // These type tests use the runtime value, so a null list or layout fails
                        // every test, reaches the last branch and is written as an empty element;
                        // FromXml turns an empty layout element back into null.
                        if (val is UIStructNodeList)
                        {
                            XmlElement el = AddChild(e, pi.Name);
                            // The nested element comes from the list's own ToXml and sits inside a
                            // wrapper named after the property, which is the element that FromXml
                            // later hands back to the list.
                            el.AppendChild(((UIStructNodeList)val).ToXml(theDoc));
                        }
                        else if (val is DisplayItemList)
                        {
                            XmlElement el = AddChild(e, pi.Name);
                            el.AppendChild(((DisplayItemList)val).ToXml(theDoc));
                        }
                        else if (val is UILayout)
                        {
                            if (val != null)
                            {
                                XmlElement el = AddChild(e, pi.Name);
                                el.AppendChild(((UILayout)val).ToXml(theDoc));
                            }
                        }
                        else
                        {
                            // Any other value, strings and numbers included, is written as its
                            // ToString text.
                            AddChild(e, pi.Name, val);
                        }
                    }
                }
            }

            return e;
        }

        /// <summary>
        /// Creates an object from the given xml element.
        /// </summary>
        /// <param name="theElement">XmlElement.</param>
        public virtual void FromXml(XmlElement theElement)
        {
            // ChildNodes also holds text and comment nodes; their names begin with '#', match no
            // property and are skipped, as is any element whose name is not a property of this
            // type.
            foreach (XmlNode node in theElement.ChildNodes)
            {
                System.Reflection.PropertyInfo pi = GetType().GetProperty(node.Name);

                if (pi != null)
                {
                    object[] oa = pi.GetCustomAttributes(typeof(XmlIgnoreAttribute), true);

                    if ((oa == null) || (oa.Length == 0))
                    {
                        // InnerText of a wrapper element joins all of its descendant text, so only
                        // the name-lookup and simple-type branches make use of it.
                        string s = node.InnerText;
                        Type type = pi.PropertyType;
                        object val = null;
                        if ((type == typeof(DisplayItem)) ||
                            (typeof(DisplayItem).IsAssignableFrom(type)))   // covers abstract classes Axis and Analysis
                        {
                            val = UIFactory.Instance.GetDisplayItem(s);
                        }
                        else if (type == typeof(DisplayItemContainer))
                        {
                            val = UIFactory.Instance.GetDisplayItemContainer(s);
                        }
                        else if (type == typeof(CommandObject))
                        {
                            val = UIFactory.Instance.GetCommand(s);
                        }
                        else if (type == typeof(UIStructNode))
                        {
                            val = UIFactory.Instance.GetUIStructNode(s);
                        }
                        else if (type == typeof(UIStructNodeList))
                        {
                            UIStructNodeList list = new UIStructNodeList();
                            // The list reads from the wrapper element that ToXml wrote under the
                            // property name, not from the list's own root element inside it.
                            list.FromXml((XmlElement)node);
                            val = list;
                        }
                        else if (type == typeof(DisplayItemList))
                        {
                            DisplayItemList list = new DisplayItemList();
                            list.FromXml((XmlElement)node);
                            val = list;
                        }
                        else if (type == typeof(List<string>))
                        {
                            List<string> items = new List<string>();
                            // The query runs from the parent element, with the property name as
                            // the path, so it collects the item children of every child element
                            // with that name, not only of the current node.
                            XmlNodeList nl = theElement.SelectNodes(pi.Name + "/item");
                            foreach (XmlNode n in nl)
                            {
                                items.Add(n.InnerText);
                            }
                            val = items;
                        }
                        else if (type == typeof(UILayout))
                        {
                            UILayout lay = null;
                            // The layout class is chosen by the name of the nested element:
                            // UILayout gives a UILayout and UIToolbarLayout gives a
                            // UIToolbarLayout, and any other child, or none, leaves the property
                            // null.
                            XmlNode uiLayK = node.SelectSingleNode("UILayout");
                            if (uiLayK != null)
                            {
                                lay = new UILayout();
                            }
                            else if ((uiLayK = node.SelectSingleNode("UIToolbarLayout")) != null)
                            {
                                lay = new UIToolbarLayout();
                            }
                            if (lay != null)
                            {
                                lay.FromXml((XmlElement)uiLayK);
                            }
                            val = lay;
                        }
                        else if (type == typeof(string))
                        {
                            val = s;
                        }
                        else if (type == typeof(int))
                        {
                            // Parse throws a FormatException on empty or malformed text, so an
                            // empty element for an int property stops the whole read at this
                            // point.
                            val = int.Parse(s);
                        }
                        else if (type == typeof(bool))
                        {
                            val = bool.Parse(s);
                        }
                        else if (type == typeof(float))
                        {
                            val = float.Parse(s);
                        }
                        else if (type == typeof(double))
                        {
                            val = double.Parse(s);
                        }
                        // A property type that matches no branch above keeps val as null, and that
                        // null is what gets passed to SetValue.
                        pi.SetValue(this, val, null);
                    }
                }
            }
        }
    }
}
