/*
 * Inserts an element at a slash-separated path below a node, creating any missing intermediate
 * elements. Do takes off the first segment, finds or creates a child with that name, and recurses
 * on the rest until one segment remains; that is where the element is appended.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using System.Diagnostics;

namespace Infrastructure
{
	public class AppendChildRecursive
	{
		public static void Do(XmlNode root, XmlElement e, string xpath)
		{
			XmlDocument xd;
			string childName = null;
			XmlNode child = null;
			xd = null;

			int nSeparatorPos = xpath.IndexOf('/');
			if (-1 == nSeparatorPos)
			{	
				// root xpath
				Debug.Assert(e.Name == xpath, "Called AppendChildRecursive() with a parameter [e] the name of which does not match that in parameter [xpath]");
				root.AppendChild(e);
			}
			else
			{
				childName = xpath.Substring(0, nSeparatorPos);
				child = root.SelectSingleNode("child::" + childName);
				if (null == child)
				{
					xd = root.OwnerDocument;
					if (null == xd)
					{
						// A null OwnerDocument means root is the document itself. A document
						// allows only one document element, so an existing one with a different
						// name is rejected.
						xd = (XmlDocument)root;
						if (null != xd.DocumentElement && xd.DocumentElement.Name != childName)
							throw new Exception("The document already has a root elelement with a name different from " +  childName);
					}
					child = root.AppendChild(xd.CreateElement(childName));
				}
				// For example, "a/b/c" creates or reuses a, then b, then appends e under b.
				Do(child, e, xpath.Substring(nSeparatorPos + 1));
			}
		}
	}
}
