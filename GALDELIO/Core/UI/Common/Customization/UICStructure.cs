using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.Drawing.Design;

using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.Customization
{
	/// <summary>
	/// UI customization structure
	/// </summary>
	public class UICStructure : XmlSerializable, ICloneable
	{
		#region -------------------- Fields ---------------------------------------------

		private string myName;
		private string myDisplayName;
		private UIStructNode myRootNode;
		private UIStructNodeList myNodes;
		private UILayout myLayout;
		#endregion

		#region -------------------- Properties ---------------------------------------------

		/// <summary>
		/// Name of the structure
		/// </summary>
		public override string Name
		{
			get
			{
				return this.myName;
			}
			set
			{
				this.myName = value;
			}
		}

		/// <summary>
		/// Display Name
		/// </summary>
		public string DisplayName
		{
			get
			{
				return this.myDisplayName;
			}
			set
			{
				this.myDisplayName = value;
			}
		}

		/// <summary>
		/// The tree structure
		/// </summary>
		public UIStructNode RootNode
		{
			get
			{
				return this.myRootNode;
			}
			set
			{
				this.myRootNode = value;
			}
		}

		/// <summary>
		/// A list of UI structure nodes
		/// </summary>
		public UIStructNodeList Nodes
		{
			get
			{
				return this.myNodes;
			}
			set
			{
				this.myNodes = value;
			}
		}

		/// <summary>
		/// Layout of the structure
		/// </summary>
		public UILayout Layout
		{
			get
			{
				return this.myLayout;
			}
			set
			{
				this.myLayout = value;
			}
		}
		#endregion

		#region -------------------- Construction ---------------------------------------------

		/// <summary>
		/// Default Constructor (use Create to instanciate this class)
		/// </summary>
		private UICStructure()
			: base()
		{
			// Nodes and Layout always start non-null so Clone and GetAllReferencedNodes can
			// iterate them, while RootNode stays null until it is set.
			this.myNodes = new UIStructNodeList();
			this.myLayout = new UILayout();
		}

		/// <summary>
		/// Create a new UIStructure and set the given name to the property Name of the new one.
		/// </summary>
		/// <param name="theName">Name of the new structure</param>
		/// <returns>The new UIStructure</returns>
		internal static UICStructure Create(String theName)
		{
			UICStructure uics = new UICStructure();
			uics.Name = theName;
			return uics;
		}


		#endregion

		#region -------------------- Methods ---------------------------------------------
		/// <summary>
		/// Find the first node without parent and without previous neighbor.
		/// </summary>
		/// <returns>The root node or null if none is found</returns>
		public UIStructNode FindRootNode()
		{
			foreach (UIStructNode uisn in this.Nodes)
			{
				// Nodes are scanned in list order, so if several nodes have neither parent nor
				// previous neighbour, only the first one is returned.
				if (uisn.Parent == null && uisn.Prev == null)
				{
					return uisn;
				}
			}
			return null;
		}

		/// <summary>
		/// See base class XMLSerializable.
		/// </summary>
		/// <param name="theDoc">The XML document to add the element created</param>
		/// <returns>The XmlElement created</returns>
		public override XmlElement ToXml(XmlDocument theDoc)
		{
			XmlElement thename = base.ToXml(theDoc);
			return thename;
		}

		/// <summary>
		/// Initiate a copy of this reference
		/// </summary>
		public object Clone()
		{
			// This is a shallow copy. The node list is new but holds the same node objects, and
			// RootNode is the same instance, so editing a node through the copy also changes the
			// original. Only Layout is deep-copied.
			UICStructure reference = new UICStructure();
			reference.Name = this.Name;
			reference.DisplayName = this.DisplayName;
			reference.RootNode = this.RootNode;
			foreach (UIStructNode node in this.Nodes)
			{
				reference.Nodes.Add(node);
			}
			// Throws NullReferenceException if Layout has been set to null.
			reference.Layout = (UILayout)this.Layout.Clone();
			return reference;
		}

		/// <summary>
		/// Adds the root, the listed nodes and everything they reach to the dictionary, keyed by
		/// Name. A node whose name is already a key is skipped, so the first node found under a
		/// name wins. A null name throws from Dictionary.
		/// </summary>
		public void GetAllReferencedNodes(Dictionary<string, UIStructNode> theNodesDict)
		{
			List<UIStructNode> newNodes = new List<UIStructNode>();

			if (this.RootNode != null)
			{
				if (!theNodesDict.ContainsKey(this.RootNode.Name))
				{
					theNodesDict.Add(this.RootNode.Name, this.RootNode);
					newNodes.Add(this.RootNode);
				}
			}
			foreach (UIStructNode node in this.Nodes)
			{
				if (!theNodesDict.ContainsKey(node.Name))
				{
					theNodesDict.Add(node.Name, node);
					newNodes.Add(node);
				}
			}
			// Only nodes added by this call are expanded. Each name is therefore expanded at most
			// once, which ends the walk even though parent, child and neighbour links form cycles.
			foreach (UIStructNode newNode in newNodes)
			{
				newNode.GetAllReferencedNodes(theNodesDict);
			}
		}

		#endregion
	}
}
