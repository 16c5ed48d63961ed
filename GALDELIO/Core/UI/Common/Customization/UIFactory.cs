#region Using declarations
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;

#endregion

namespace GALDELIO.Core.UI.Common.Customization
{
    /// <summary>
    /// singleton that creates manages all UI inforamtion for an application
    /// </summary>
    public class UIFactory
    {
        /// <summary>
        /// Root element written by Serialize. Deserialize does not check it; it searches for the
        /// section names below whatever root it is given.
        /// </summary>
        public const String MENU_ROOT_ELEMENT_NAME = "Menu"; 
        /// <summary>
        /// Root element written by SerializeTemplates. Templates have no UICStructures section.
        /// </summary>
        public const String TEMPLATES_ROOT_ELEMENT_NAME = "Templates";
        public const String TEMPLATES_FILE_NAME = "Templates.xml";
        public const string DEFAULT_TEMPLATES_FILE_NAME = "DefaultTemplates.xml";

        #region Properties

        /// <summary>
        /// name of the last Templates.XML file to be loaded
        /// </summary>
        private static String myTemplateXmlPath = @"..\..\xml\Templates.xml";

        /// <summary>
        /// flag, ob Templates schon initialisiert sind
        /// </summary>
        private bool myTemplatesInitialized;

        /// <summary>
        /// Path of menu structure
        /// </summary>
        private string myLastPath;

        #endregion

        #region Properties

        /// <summary>
        /// name of the last Templates.XML file to be loaded
        /// </summary>
        public static String TemplateXmlPath
        {
            // Shared by the whole process. Set it before the first Instance access. Once a
            // template file has loaded, later changes are not read.
            get { return myTemplateXmlPath; }
            set { myTemplateXmlPath = value; }
        }

        /// <summary>
        /// Path of menu structure
        /// </summary>
        public string LastPath
        {
            // Set by Serialize(string) and Deserialize(string) before the file is touched, so it
            // holds that path even if the save or load threw.
            get { return myLastPath; }
            set { myLastPath = value; }
        }		
        #endregion

        #region Ctor
        /// <summary>
        /// constructor
        /// </summary>
        private UIFactory()
        {
            // All catalogs are keyed by the object's Name, using the default ordinal,
            // case-sensitive string comparison. They are plain dictionaries without locking, so
            // calls must not overlap across threads.
            myDisplayItems = new Dictionary<String, DisplayItem>();
            myDisplayContainers = new Dictionary<String, DisplayItemContainer>();
            myUIStructNodes = new Dictionary<string, UIStructNode>();
            myUICStructures = new Dictionary<string, UICStructure>();

            myCommands = new Dictionary<String, CommandObject>();

            // The template catalogs are kept apart from the working ones. Clear and Deserialize
            // never touch them.
            myTemplateDisplayItems = new Dictionary<string, DisplayItem>();
            myTemplateDisplayContainers = new Dictionary<string, DisplayItemContainer>();
            myTemplateUIStructNodes = new Dictionary<string, UIStructNode>();
            myTemplateCommands = new Dictionary<string, CommandObject>();
        }
        #endregion

        #region Singleton

        class Nested
        {
            /// <summary>
            /// The runtime runs this static initializer once and thread-safely. The constructor is
            /// private, so this is the only instance.
            /// </summary>
            internal readonly static UIFactory instance = new UIFactory();
        }

        /// <summary>
        /// singleton access to the UIFactory
        /// </summary>
        public static UIFactory Instance
        {
            get
            {
                UIFactory instance = Nested.instance;
                // InitTemplates loads through Deserialize, which clears the working catalogs.
                // While the flag is still false, the first access after the template file appears
                // therefore empties whatever the application had registered.
                if (!instance.myTemplatesInitialized)
                {
                    instance.InitTemplates();
                }
                return instance;
            }
        }
        #endregion

        #region Display Items

        #region Create Display Items

        /// <summary>
        /// fabricates a new MenuItem with the given name
        /// </summary>
        /// <param name="theName">name of the MenuItem</param>
        /// <returns>new MenuItem, which is automatically managed by the factory</returns>
        public MenuItem CreateMenuItem(string theName)
        {
            MenuItem newMenuItem = MenuItem.Create(theName);
            // Add throws ArgumentException if the name is already registered, so check with
            // ContainsDisplayItem first when the name may exist. The key is the created item's
            // Name.
            myDisplayItems.Add(newMenuItem.Name, newMenuItem);
            return newMenuItem;
        }

        /// <summary>
        /// fabricates a new SeparatorItem with the given name
        /// </summary>
        /// <param name="theName">name of the SeparatorItem</param>
        /// <returns>new SeparatorItem, which is automatically managed by the factory</returns>
        public SeparatorItem CreateSeparatorItem(string theName)
        {
            SeparatorItem newSeparatorItem = SeparatorItem.Create(theName);
            myDisplayItems.Add(newSeparatorItem.Name, newSeparatorItem);
            return newSeparatorItem;
        }

        /// <summary>
        /// fabricates a new ToolbarButtonItem with the given name
        /// </summary>
        /// <param name="theName">name of the ToolbarButtonItem</param>
        /// <returns>new ToolbarButtonItem, which is automatically managed by the factory</returns>
        public ToolbarButtonItem CreateToolbarButtonItem(string theName)
        {
            ToolbarButtonItem newToolbarButtonItem = ToolbarButtonItem.Create(theName);
            myDisplayItems.Add(newToolbarButtonItem.Name, newToolbarButtonItem);
            return newToolbarButtonItem;
        }

        /// <summary>
        /// fabricates a new ToolbarComboBoxItem with the given name
        /// </summary>
        /// <param name="theName">name of the ToolbarComboBoxItem</param>
        /// <returns>new ToolbarComboBoxItem, which is automatically managed by the factory</returns>
        public ToolbarComboBoxItem CreateToolbarComboBoxItem(string theName)
        {
            ToolbarComboBoxItem newToolbarComboBoxItem = ToolbarComboBoxItem.Create(theName);
            myDisplayItems.Add(newToolbarComboBoxItem.Name, newToolbarComboBoxItem);
            return newToolbarComboBoxItem;

        }

        /// <summary>
        /// fabricates a new StackedToggleButtonItem with the given name
        /// </summary>
        /// <param name="theName">name of the StackedToggleButtonItem</param>
        /// <returns>new StackedToggleButtonItem, which is automatically managed by the factory</returns>
        public StackedToggleButtonItem CreateStackedToggleButtonItem(string theName)
        {
            StackedToggleButtonItem newStackedToggleButtonItem = StackedToggleButtonItem.Create(theName);
            myDisplayItems.Add(newStackedToggleButtonItem.Name, newStackedToggleButtonItem);
            return newStackedToggleButtonItem;
        }


        /// <summary>
        /// fabricates a new ToggleToolStripMenuItem with the given name
        /// </summary>
        /// <param name="theName">name of the ToggleToolStripMenuItem</param>
        /// <returns>new ToggleToolStripMenuItem, which is automatically managed by the factory</returns>
        public ToggleToolStripMenuItem CreateToggleToolStripMenuItem(string theName)
        {
            ToggleToolStripMenuItem newToggleToolStripMenuItem = ToggleToolStripMenuItem.Create(theName);
            myDisplayItems.Add(newToggleToolStripMenuItem.Name, newToggleToolStripMenuItem);
            return newToggleToolStripMenuItem;
        }


        #endregion

        #region Manage DisplayItem Instances

        /// <summary>
        /// removes a diplay item by its name
        /// </summary>
        /// <param name="theName">name of the display item to be removed</param>
        public void RemoveDisplayItem(string theName)
        {
            // Unknown names are ignored. Only the catalog entry is dropped; containers and nodes
            // holding the item keep their reference.
            if (myDisplayItems.ContainsKey(theName))
            {
                myDisplayItems.Remove(theName);
            }
        }


        /// <summary>
        /// accesses a display item by its name
        /// </summary>
        /// <param name="theName">name of the display item to be accessed</param>
        /// <returns>display item with the given name (null if not existing)</returns>
        public DisplayItem GetDisplayItem(string theName)
        {
            // A null name makes ContainsKey throw ArgumentNullException. An unknown name returns
            // null.
            if (myDisplayItems.ContainsKey(theName))
            {
                return myDisplayItems[theName];
            }
            return null;
        }

        /// <summary>
        /// accesses a display item by its index
        /// </summary>
        /// <param name="theItemIndex">index of the display item to be accessed</param>
        /// <returns>display item with the given index (null if not existing)</returns>
        public DisplayItem GetDisplayItem(int theItemIndex)
        {
            if (theItemIndex >= 0 && theItemIndex < myDisplayItems.Count)
            {
                // ElementAt walks the keys from the start on every call, so a loop over 0..Count-1
                // costs O(n²). An index is only meaningful until the next add or remove.
                return myDisplayItems[myDisplayItems.Keys.ElementAt(theItemIndex)];
            }
            return null;
        }


        /// <summary>
        /// tells if the given display item exists
        /// </summary>
        /// <param name="theName">name of the display item to be checked</param>
        /// <returns>true if a display item with the given name exists, false otherwise</returns>
        public bool ContainsDisplayItem(string theName)
        {
            return (GetDisplayItem(theName) != null);
        }


        /// <summary>
        /// gets the total number of stored display items
        /// </summary>
        /// <returns>total number of display items</returns>
        public int GetDisplayItemCount()
        {
            return myDisplayItems.Count;
        }

        /// <summary>
        /// copies a display item by giving the old and new name suffix (if the suffix is an empty string the original name is truncated and the new name suffix is appended)
        /// </summary>
        /// <param name="theName">name of the display item to be copied</param>
        /// <param name="theOldNameSuffix">old name suffix, which is replaced by the new name suffix (can be an empty string)</param>
        /// <param name="theNewNameSuffix">name suffix, which is appended to the new name</param>
        /// <returns>copied display item</returns>
        public DisplayItem CopyDisplayItem(string theName, string theOldNameSuffix, string theNewNameSuffix)
        {
            DisplayItem srcDisplayItem = GetDisplayItem(theName);
            if (srcDisplayItem == null)
            {
                return null;
            }
            String newName = this.CreateNewCopyName(theName, theOldNameSuffix, theNewNameSuffix);
            // An existing item under the new name is returned as is and not overwritten.
            DisplayItem dstDisplayItem = GetDisplayItem(newName);
            if (dstDisplayItem == null)
            {
                dstDisplayItem = (DisplayItem)(srcDisplayItem.Clone());
                dstDisplayItem.Name = newName;
                // Cleared so the copy does not share the source's WindowsItem.
                dstDisplayItem.WindowsItem = null;
                myDisplayItems.Add(newName, dstDisplayItem);
            }
            return dstDisplayItem;
        }

        #endregion

        #endregion

        #region Display Item Containers

        #region Create DisplayItemContainer

        /// <summary>
        /// fabricates a new DisplayItemContainer with the given name
        /// </summary>
        /// <param name="theName">name of the DisplayItemContainer</param>
        /// <returns>new DisplayItemContainer, which is automatically managed by the factory</returns>
        public DisplayItemContainer CreateDisplayItemContainer(string theName)
        {
            DisplayItemContainer newDisplayContainer = DisplayItemContainer.Create(theName);
            // Unlike the display item factories, the indexer silently replaces a container of the
            // same name. Objects that still hold the old container keep it.
            myDisplayContainers[theName] = newDisplayContainer;
            return newDisplayContainer;
        }
        #endregion

        #region Manage DisplayItemContainer Instances

        /// <summary>
        /// removes a displayContainer by its name
        /// </summary>
        /// <param name="theName">name of the UIStructNode to be removed</param>
        public void RemoveDisplayItemContainer(string theName)
        {
            if (myDisplayContainers.ContainsKey(theName))
            {
                myDisplayContainers.Remove(theName);
            }
        }


        /// <summary>
        /// accesses a displayContainer by its name
        /// </summary>
        /// <param name="theName">name of the UIStructNode to be accessed</param>
        /// <returns>UIStructNode with the given name (null if not existing)</returns>
        public DisplayItemContainer GetDisplayItemContainer(string theName)
        {
            if (myDisplayContainers.ContainsKey(theName))
            {
                return myDisplayContainers[theName];
            }
            return null;
        }

        /// <summary>
        /// tells if the given displayContainer exists
        /// </summary>
        /// <param name="theName">name of the UIStructNode to be checked</param>
        /// <returns>true if a UIStructNode with the given name exists, false otherwise</returns>
        public bool ContainsDisplayItemContainer(string theName)
        {
            return (GetDisplayItemContainer(theName) != null);
        }

        /// <summary>
        /// accesses a displayItemContainer by its index
        /// </summary>
        /// <param name="theIndex">index of the display item container to be accessed</param>
        /// <returns>display item container with the given index (null if not existing)</returns>
        public DisplayItemContainer GetDisplayItemContainer(int theIndex)
        {
            if (theIndex >= 0 && theIndex < myDisplayContainers.Count)
            {
                // Same index rules as GetDisplayItem(int).
                return myDisplayContainers[myDisplayContainers.Keys.ElementAt(theIndex)];
            }
            return null;
        }

        /// <summary>
        /// gets the number of registrered DisplayItemContaienrs
        /// </summary>
        /// <returns>number of display item containers</returns>
        public int GetDisplayItemContainerCount()
        {
            return myDisplayContainers.Count;
        }

        /// <summary>
        /// copies a display container by giving the old and new name suffix (if the suffix is an empty string the original name is truncated and the new name suffix is appended)
        /// </summary>
        /// <param name="theName">name of the display container to be copied</param>
        /// <param name="theOldNameSuffix">old name suffix, which is replaced by the new name suffix (can be an empty string)</param>
        /// <param name="theNewNameSuffix">name suffix, which is appended to the new name</param>
        /// <returns>copied display container</returns>
        public DisplayItemContainer CopyDisplayItemContainer(string theName, string theOldNameSuffix, string theNewNameSuffix)
        {
            DisplayItemContainer srcContainer = GetDisplayItemContainer(theName);
            if (srcContainer == null)
            {
                return null;
            }
            String newName = this.CreateNewCopyName(theName, theOldNameSuffix, theNewNameSuffix);
            DisplayItemContainer dstContainer = GetDisplayItemContainer(newName);
            if (dstContainer == null)
            {
                dstContainer = (DisplayItemContainer)(srcContainer.Clone());
                dstContainer.Name = newName;
                // The container is registered before its items are copied. Each menu and toolbar
                // entry is replaced by its copy under the same suffix rule. An entry whose name is
                // not registered makes CopyDisplayItem return null, and that null is stored in the
                // list.
                myDisplayContainers.Add(newName, dstContainer);
                // copy menu items and toolbar items
                for (int i = 0; i < dstContainer.MenuItems.Count;i++ )
                {
                    // The item is copied under its own name. For example, "mi_Open_A" with old
                    // "_A" and new "_B" becomes "mi_Open_B", and a name without the old suffix
                    // just gets "_B" appended.
                    dstContainer.MenuItems[i] = this.CopyDisplayItem(dstContainer.MenuItems[i].Name, theOldNameSuffix, theNewNameSuffix);
                }
                for (int i = 0; i < dstContainer.ToolbarItems.Count; i++)
                {
                    dstContainer.ToolbarItems[i] = this.CopyDisplayItem(dstContainer.ToolbarItems[i].Name, theOldNameSuffix, theNewNameSuffix);
                }
            }
            return dstContainer;
        }
        #endregion

        #endregion

        #region UIStructNodes

        #region Create UIStruct Nodes
        /// <summary>
        /// creates a new UIStructNode
        /// </summary>
        /// <param name="theName">name for the new node (index + name for internal VPM dialogs)</param>
        /// <returns>the newly created node</returns>
        public UIStructNode CreateUIStructNode(string theName)
        {
            UIStructNode newNode = UIStructNode.Create(theName);
            // The indexer replaces a node of the same name without error.
            myUIStructNodes[theName] = newNode;
            return newNode;
        }

        /// <summary>
        /// clones an existing ui struct node
        /// </summary>
        /// <param name="theName">name for the new node (index + name for internal VPM dialogs)</param>
        /// <returns>the newly created node</returns>
        public UIStructNode CloneUIStructNode(string theName)
        {
            if (ContainsUIStructNode(theName))
            {
                UIStructNode oldNode = myUIStructNodes[theName];
                UIStructNode newNode = (UIStructNode)oldNode.Clone();

                // set unique name
                newNode.Name = CreateUniqueName(newNode.Name);

                // The GUID suffix keeps the clone's name unique. Links, container and command are
                // whatever Clone carries; nothing further is copied here.
                myUIStructNodes[newNode.Name] = newNode;
                return newNode;
            }
            return null;
        }
        #endregion

        #region Manage UIStructNode Instances
        /// <summary>
        /// removes a UIStructNode by its name
        /// </summary>
        /// <param name="theName">name of the UIStructNode to be removed</param>
        public void RemoveUIStructNode(string theName)
        {
            if (myUIStructNodes.ContainsKey(theName))
            {
                myUIStructNodes.Remove(theName);
            }
        }
        /// <summary>
        /// removes a UIStructNode including all associated items (DisplayContainer and CommandObject)
        /// </summary>
        /// <param name="theName">name of the UIStructNode to be removed</param>
        /// <param name="theRemoveNodeSubItems">true if node subitem (display container, command) shall ne removed, too (has to be false if these items are shared with other nodes)</param>
        public void RemoveUIStructNodeCompletely(String theName, bool theRemoveNodeSubItems)
        {
            UIStructNode node = GetUIStructNode(theName);
            if (node != null)
            {
                // remove sub node items
                if (theRemoveNodeSubItems)
                {
                    // Sub items are removed from the catalogs by name only. Other nodes that still
                    // reference them keep the object but can no longer find it by name. Pass false
                    // when they are shared.
                    if (node.DisplayItemContainer != null)
                    {
                        foreach (DisplayItem item in node.DisplayItemContainer.MenuItems)
                        {
                            RemoveDisplayItem(item.Name);
                        }
                        foreach (DisplayItem item in node.DisplayItemContainer.ToolbarItems)
                        {
                            RemoveDisplayItem(item.Name);
                        }
                        RemoveDisplayItemContainer(node.DisplayItemContainer.Name);
                    }
                    if (node.Command != null)
                    {
                        RemoveCommand(node.Command.Name);
                    }
                }
                // remove from linked list
                if (node.Prev != null)
                {
                    // The neighbours are linked to each other so the Prev/Next chain skips this
                    // node. The parent's Children list is not changed here.
                    node.Prev.Next = node.Next;
                }
                if (node.Next != null)
                {
                    node.Next.Prev = node.Prev;
                }
                // recursively remove children
                foreach (UIStructNode child in node.Children)
                {
                    // Children are removed before the node itself. A child already removed earlier
                    // is not found again and is skipped.
                    RemoveUIStructNodeCompletely(child.Name, theRemoveNodeSubItems);
                }
                // remove node itself
                this.RemoveUIStructNode(theName);
            }
        }

        /// <summary>
        /// accesses a UIStructNode by its name
        /// </summary>
        /// <param name="theName">name of the UIStructNode to be accessed</param>
        /// <returns>UIStructNode with the given name (null if not existing)</returns>
        public UIStructNode GetUIStructNode(string theName)
        {
            if (myUIStructNodes.ContainsKey(theName))
            {
                return myUIStructNodes[theName];
            }
            return null;
        }

        /// <summary>
        /// accesses a ui struct node item by its index
        /// </summary>
        /// <param name="theIndex">index of the command to be accessed</param>
        /// <returns>ui struct node with the given index (null if not existing)</returns>
        public UIStructNode GetUIStructNode(int theIndex)
        {
            if (theIndex >= 0 && theIndex < myUIStructNodes.Count)
            {
                // Same index rules as GetDisplayItem(int).
                return myUIStructNodes[myUIStructNodes.Keys.ElementAt(theIndex)];
            }
            return null;
        }

        /// <summary>
        /// tells if the given UIStructNode exists
        /// </summary>
        /// <param name="theName">name of the UIStructNode to be checked</param>
        /// <returns>true if a UIStructNode with the given name exists, false otherwise</returns>
        public bool ContainsUIStructNode(string theName)
        {
            return (GetUIStructNode(theName) != null);
        }

        /// <summary>
        /// gets the total number of stored command items
        /// </summary>
        /// <returns>total number of ui struct nodes</returns>
        public int GetUIStructNodeCount()
        {
            return myUIStructNodes.Count;
        }

        /// <summary>
        /// gets all nodes for a specific operation
        /// </summary>
        /// <param name="theOperationId">id of operation (e.g. pcbobject.cs:Operation_MILLING)</param>
        /// <returns>list of nodes</returns>
        public List<UIStructNode> GetOperationNodes(int theOperationId)
        {
            List<UIStructNode> nodes = new List<UIStructNode>();
            foreach (UIStructNode node in myUIStructNodes.Values)
            {
                // Nodes without a command never match.
                if (node.Command != null && node.Command.OperationID == theOperationId)
                {
                    nodes.Add(node);
                }
            }
            return nodes;
        }

        /// <summary>
        /// enables or disables the passed nodes
        /// </summary>
        /// <param name="theNodes">list of nodes which shall be enabled or disabled</param>
        /// <param name="theEnable">if true, nodes are enabled, otherwise disabled</param>
        public void EnableNodes(List<UIStructNode> theNodes, bool theEnable)
        {
            foreach (UIStructNode node in theNodes)
            {
                if (node.DisplayItemContainer != null)
                {
                    // Only the display items change here; the command's Enabled flag is left
                    // alone. EnableCommand sets both.
                    node.DisplayItemContainer.EnableDisplayItems(theEnable);
                }
            }
        }

        /// <summary>
        /// Enables or disables the display items (menu and toolbar) of all registered nodes of a specific operation with the given id
        /// </summary>
        /// <param name="theOperationId">id of operation (e.g. pcbobject.cs:Operation_MILLING)</param>
        /// <param name="theEnable">true -> enable, false -> disable</param>
        public void EnableOperationNodes(int theOperationId, bool theEnable)
        {
            List<UIStructNode> nodes = this.GetOperationNodes(theOperationId);
            this.EnableNodes(nodes, theEnable);            
        }

        /// <summary>
        /// accesses all ui struct node item names
        /// </summary>
        /// <returns>list of ui struct node names (returns empty list if none existing)</returns>
        public List<String> GetUIStructNodeNames()
        {
            // A snapshot of the keys, so later adds or removes do not change the returned list.
            return myUIStructNodes.Keys.ToList();
        }

        /// <summary>
        /// accesses all ui struct node item categories
        /// </summary>
        /// <returns>list of ui struct node categories (returns empty list if none existing)</returns>
        public List<String> GetNodeCategories()
        {
            // SortedDictionary yields distinct names, sorted with the default string comparer.
            // Categories come from every registered command, including commands no node uses.
            SortedDictionary<String, String> categories = new SortedDictionary<string, string>();
            foreach (CommandObject command in myCommands.Values)
            {
                // Null and empty categories are skipped.
                if (!String.IsNullOrEmpty(command.Category))
                {
                    // category does not already exist
                    if (!categories.ContainsKey(command.Category))
                    {
                        // add category to lit of categories
                        categories.Add(command.Category, "");
                    }
                }
            }
            return categories.Keys.ToList();
        }

        /// <summary>
        /// accesses all ui struct nodes command item
        /// </summary>
        /// <returns>list of ui struct nodes (returns empty list if none existing)</returns>
        public List<UIStructNode> GetUIStructNodes()
        {
            // This is a new list, so callers may add or remove entries without changing the
            // catalog. The nodes themselves are the registered instances.
            List<UIStructNode> nodes = new List<UIStructNode>();
            foreach (UIStructNode node in myUIStructNodes.Values)
            {
                nodes.Add(node);
            }
            return nodes;
        }

        /// <summary>
        /// copies a node by giving the old and new name suffix (if the suffix is an empty string the original name is truncated and the new name suffix is appended)
        /// </summary>
        /// <param name="theName">name of the node to be copied</param>
        /// <param name="theOldNameSuffix">old name suffix, which is replaced by the new name suffix (can be an empty string)</param>
        /// <param name="theNewNameSuffix">name suffix, which is appended to the new name</param>
        /// <returns>copied node</returns>
        public UIStructNode CopyUIStructNode(string theName, string theOldNameSuffix, string theNewNameSuffix, bool theCopyNodeSubItems)
        {
            UIStructNode srcNode = GetUIStructNode(theName);
            if (srcNode == null)
            {
                return null;
            }
            // The new name follows CreateNewCopyName. For example, "Milling_A" with old suffix
            // "_A" and new suffix "_B" gives "Milling_B".
            String newName = this.CreateNewCopyName(theName, theOldNameSuffix, theNewNameSuffix);
            UIStructNode dstNode = GetUIStructNode(newName);
            // If a node already exists under the new name, it is returned unchanged. Copying twice
            // with the same suffixes gives the same object and overwrites nothing.
            if (dstNode == null)
            {
                dstNode = (UIStructNode)(srcNode.Clone());
                dstNode.Name = newName;
                // The copy is registered before its references are followed. A cycle through
                // Parent, Children, Prev or Next therefore comes back to GetUIStructNode(newName)
                // and gets this same copy, instead of recursing without end.
                myUIStructNodes.Add(newName, dstNode);
                // copy references
                if (dstNode.Parent != null && !dstNode.Parent.Name.EndsWith(theNewNameSuffix))
                {
                    dstNode.Parent = this.CopyUIStructNode(dstNode.Parent.Name, theOldNameSuffix, theNewNameSuffix, theCopyNodeSubItems);
                }
                if (dstNode.Prev != null && !dstNode.Prev.Name.EndsWith(theNewNameSuffix))
                {
                    dstNode.Prev = this.CopyUIStructNode(dstNode.Prev.Name, theOldNameSuffix, theNewNameSuffix, theCopyNodeSubItems);
                }
                if (dstNode.Next != null && !dstNode.Next.Name.EndsWith(theNewNameSuffix))
                {
                    dstNode.Next = this.CopyUIStructNode(dstNode.Next.Name, theOldNameSuffix, theNewNameSuffix, theCopyNodeSubItems);
                }
                for (int i = 0; i < dstNode.Children.Count; i++)
                {
                    UIStructNode child = dstNode.Children[i];
                    if (!child.Name.EndsWith(theNewNameSuffix))
                    {
                        child = this.CopyUIStructNode(child.Name, theOldNameSuffix, theNewNameSuffix, theCopyNodeSubItems);
                        dstNode.Children[i] = child;
                    }
                }
                // copy node sub items
                if (theCopyNodeSubItems)
                {
                    if (dstNode.DisplayItemContainer != null && !dstNode.DisplayItemContainer.Name.EndsWith(theNewNameSuffix))
                    {
                        dstNode.DisplayItemContainer = this.CopyDisplayItemContainer(dstNode.DisplayItemContainer.Name, theOldNameSuffix, theNewNameSuffix);
                    }
                    if (dstNode.Command != null && !dstNode.Command.Name.EndsWith(theNewNameSuffix))
                    {
                        dstNode.Command = this.CopyCommand(dstNode.Command.Name, theOldNameSuffix, theNewNameSuffix);
                    }
                }
            }
            return dstNode;
        }
        #endregion

        #endregion

        #region UICStructures
        #region Create UICStruct 
        /// <summary>
        /// creates a new UICStructure
        /// </summary>
        /// <param name="theName">name for the new setup (index + name for internal VPM dialogs)</param>
        /// <returns>the newly created setup</returns>
        public UICStructure CreateUICStructure(string theName)
        {
            UICStructure newStructure = UICStructure.Create(theName);
            // The indexer replaces a structure of the same name without error.
            myUICStructures[theName] = newStructure;
            return newStructure;
        }
        #endregion

        #region Manage UICStructure Instances
        /// <summary>
        /// removes a UICStructure by its name
        /// </summary>
        /// <param name="theName">name of the UICStructure to be removed</param>
        public void RemoveUICStructure(string theName)
        {
            if (myUICStructures.ContainsKey(theName))
            {
                myUICStructures.Remove(theName);
            }
        }


        /// <summary>
        /// accesses a UICStructure by its name
        /// </summary>
        /// <param name="theName">name of the UICStructure to be accessed</param>
        /// <returns>UICStructure with the given name (null if not existing)</returns>
        public UICStructure GetUICStructure(string theName)
        {
            if (myUICStructures.ContainsKey(theName))
            {
                return myUICStructures[theName];
            }
            return null;
        }

        /// <summary>
        /// accesses a UICStructure by its index
        /// </summary>
        /// <param name="theIndex">index of the command to be accessed</param>
        /// <returns>UICStructure with the given index (null if not existing)</returns>
        public UICStructure GetUICStructure(int theIndex)
        {
            if (theIndex >= 0 && theIndex < myUICStructures.Count)
            {
                // Same index rules as GetDisplayItem(int).
                return myUICStructures[myUICStructures.Keys.ElementAt(theIndex)];
            }
            return null;
        }

        /// <summary>
        /// tells if the given UICStructure exists
        /// </summary>
        /// <param name="theName">name of the UICStructure to be checked</param>
        /// <returns>true if a UICStructure with the given name exists, false otherwise</returns>
        public bool ContainsUICStructure(string theName)
        {
            return (GetUICStructure(theName) != null);
        }

        /// <summary>
        /// gets the total number of stored command items
        /// </summary>
        /// <returns>total number of ui struct nodes</returns>
        public int GetUICStructureCount()
        {
            return myUICStructures.Count;
        }
        #endregion
        /// <summary>
        /// renames a UICStructure (to rename, the new name must not already exist and the old name must exist))
        /// </summary>
        /// <param name="theOldName">existing UICStructure to be changed (will not be found any more after renaming)</param>
        /// <param name="theNewName">new name, which must not already exist</param>
        public void RenameUICStructure(String theOldName, String theNewName)
        {
            // Does nothing if theOldName is unknown or theNewName is already taken. Removal comes
            // before Add so the key always equals the Name.
            if (ContainsUICStructure(theOldName) && !ContainsUICStructure(theNewName))
            {
                UICStructure node = GetUICStructure(theOldName);
                RemoveUICStructure(theOldName);
                node.Name = theNewName;
                myUICStructures.Add(theNewName, node);
            }
        }

        /// <summary>
        /// returns a copy of a name by given the old and new name suffix (if the suffix is an empty string the original name is truncated and the new name suffix is appended)
        /// </summary>
        /// <param name="theName">new name</param>
        /// <param name="theOldNameSuffix">old name suffix, which is be replaced by the new name suffix (can be an empty string)</param>
        /// <param name="theNewNameSuffix">name suffix, which is appended to the new name</param>
        /// <returns>new name</returns>
        protected string CreateNewCopyName(string theName, string theOldNameSuffix, string theNewNameSuffix)
        {
            String newName = theName;
            // Only a suffix at the very end is cut. Examples with new suffix "_B": "Open_A" with
            // old suffix "_A" gives "Open_B"; "Open_X" with old suffix "_A" gives "Open_X_B"; an
            // empty old suffix gives "Open_A_B".
            if (!String.IsNullOrEmpty(theOldNameSuffix) && newName.EndsWith(theOldNameSuffix))
            {
                // EndsWith has already succeeded, so LastIndexOf finds the trailing occurrence.
                // Only that one is cut, even if the suffix also appears earlier in the name, e.g.
                // "a_A_A" becomes "a_A".
                newName = newName.Substring(0, newName.LastIndexOf(theOldNameSuffix));
            }
            newName = newName + theNewNameSuffix;
            return newName;

        }

        /// <summary>
        /// copies a UICStructure by giving the old and new name suffix (if the suffix is an empty string the original name is truncated and the new name suffix is appended)
        /// </summary>
        /// <param name="theName">name of the UICStructure to be copied</param>
        /// <param name="theOldNameSuffix">old name suffix, which is replaced by the new name suffix (can be an empty string)</param>
        /// <param name="theNewNameSuffix">name suffix, which is appended to the new name</param>
        /// <returns>copied UICStructure</returns>
        public UICStructure CopyUICStructure(string theName, string theNewName, string theOldNameSuffix, string theNewNameSuffix, bool theCopyNodeSubItems)
        {
            UICStructure srcStructure = GetUICStructure(theName);
            if (srcStructure == null)
            {
                return null;
            }

            // remove destination structure completely, so no node sub items (containers, commands) remain if they are replaced
            UICStructure dstStructure = GetUICStructure(theNewName);
            // An existing target is removed together with its nodes, but with false. Containers
            // and commands those nodes used stay registered, because other nodes may share them.
            if (dstStructure != null)
            {
                this.RemoveUICStructureCompletely(theNewName, false);
            }

            // make the copy
            dstStructure = (UICStructure)(srcStructure.Clone());
            dstStructure.Name = theNewName;
            // Add cannot collide here, because any structure under theNewName was removed above.
            myUICStructures.Add(theNewName, dstStructure);
            // copy references
            if (dstStructure.RootNode != null && !dstStructure.RootNode.Name.EndsWith(theNewNameSuffix))
            {
                // The root node and each listed node go through CopyUIStructNode, which returns
                // the existing copy when the new name is taken. A node reached both as root and
                // through Nodes is therefore copied only once.
                dstStructure.RootNode = this.CopyUIStructNode(dstStructure.RootNode.Name, theOldNameSuffix, theNewNameSuffix, theCopyNodeSubItems);
            }
            for (int i = 0; i < dstStructure.Nodes.Count; i++)
            {
                UIStructNode node = dstStructure.Nodes[i];
                if (!node.Name.EndsWith(theNewNameSuffix))
                {
                    node = this.CopyUIStructNode(node.Name, theOldNameSuffix, theNewNameSuffix, theCopyNodeSubItems);
                    dstStructure.Nodes[i] = node;
                }
            }
            return dstStructure;
        }

        /// <summary>
        /// removes a UICStructure with all of its nodes (which were not otherwise referenced before)
        /// </summary>
        /// <param name="theName">name of the UICStructure to be removed</param>
        /// <param name="theRemoveNodeSubItems">true if node subitem (display container, command) shall be removed, too (has to be false if these items are shared with other nodes)</param>
        public void RemoveUICStructureCompletely(String theName, bool theRemoveNodeSubItems)
        {
            UICStructure structure = GetUICStructure(theName);
            if (structure != null)
            {
                // remove all nodes
                Dictionary<String, UIStructNode> nodes = new Dictionary<String, UIStructNode>();
                // Collecting into a dictionary keyed by name lists each node once, even if it is
                // reached several ways. Nodes already removed through the recursion into children
                // are not found again, so removing them again does nothing.
                structure.GetAllReferencedNodes(nodes);
                foreach (String nodeName in nodes.Keys)
                {
                    this.RemoveUIStructNodeCompletely(nodeName, theRemoveNodeSubItems);
                }
                // remove structure
                myUICStructures.Remove(theName);
            }
        }
        #endregion 

        #region CommandObjects
        #region Create CommandObject

        /// <summary>
        /// fabricates a new CommandObject with the given name
        /// </summary>
        /// <param name="theName">name of the command</param>
        /// <returns>new CommandObject, which is automatically managed by the factory</returns>
        public CommandObject CreateCommand(string theName)
        {
            CommandObject newCommand = CommandObject.Create(theName);
            // The indexer replaces a command of the same name without error.
            myCommands[theName] = newCommand;
            return newCommand;
        }
        #endregion

        #region Manage CommandObject Instances
        /// <summary>
        /// removes a command by its name
        /// </summary>
        /// <param name="theName">name of the command to be removed</param>
        public void RemoveCommand(string theName)
        {
            if (myCommands.ContainsKey(theName))
            {
                myCommands.Remove(theName);
            }
        }
        /// <summary>
        /// accesses a command by its name
        /// </summary>
        /// <param name="theName">name of the command to be accessed</param>
        /// <returns>command with the given name (null if not existing)</returns>
        public CommandObject GetCommand(string theName)
        {
            if (myCommands.ContainsKey(theName))
            {
                return myCommands[theName];
            }
            return null;
        }

        /// <summary>
        /// accesses a command item by its index
        /// </summary>
        /// <param name="theIndex">index of the command to be accessed</param>
        /// <returns>command with the given index (null if not existing)</returns>
        public CommandObject GetCommand(int theIndex)
        {
            if (theIndex >= 0 && theIndex < myCommands.Count)
            {
                // Same index rules as GetDisplayItem(int).
                return myCommands[myCommands.Keys.ElementAt(theIndex)];
            }
            return null;
        }

        /// <summary>
        /// tells if the given command exists
        /// </summary>
        /// <param name="theName">name of the command to be checked</param>
        /// <returns>true if a command with the given name exists, false otherwise</returns>
        public bool ContainsCommand(string theName)
        {
            return (GetCommand(theName) != null);
        }

        /// <summary>
        /// gets the total number of stored command items
        /// </summary>
        /// <returns>total number of commands</returns>
        public int GetCommandCount()
        {
            return myCommands.Count;
        }

        /// <summary>
        /// gets all commands for a specific operation
        /// </summary>
        /// <param name="theOperationId">id of operation (e.g. pcbobject.cs:Operation_MILLING)</param>
        /// <returns>list of commands</returns>
        public List<CommandObject> GetOperationCommands(int theOperationId)
        {
            List<CommandObject> commands = new List<CommandObject>();
            foreach (CommandObject command in myCommands.Values)
            {
                if (command.OperationID == theOperationId)
                {
                    commands.Add(command);
                }
            }
            return commands;
        }

        /// <summary>
        /// Enables or disables the display items (menu and toolbar) of all registered nodes of a specific operation with the given id
        /// </summary>
        /// <param name="theOperationId">id of operation (e.g. pcbobject.cs:Operation_MILLING)</param>
        /// <param name="theEnable">true -> enable display items, false -> disable display items</param>
        public void EnableCommand(int theOperationId, bool theEnable)
        {
            List<CommandObject> commands = this.GetOperationCommands(theOperationId);
            foreach (CommandObject command in commands)
            {
                // Commands of this operation are switched even if no node uses them. Nodes are
                // handled separately below.
                command.Enabled = theEnable;
            }
            // also enable/disable associated nodes
            this.EnableOperationNodes(theOperationId, theEnable);
        }

        /// <summary>
        /// copies a command by giving the old and new name suffix (if the suffix is an empty string the original name is truncated and the new name suffix is appended)
        /// </summary>
        /// <param name="theName">name of the command to be copied</param>
        /// <param name="theOldNameSuffix">old name suffix, which is replaced by the new name suffix (can be an empty string)</param>
        /// <param name="theNewNameSuffix">name suffix, which is appended to the new name</param>
        /// <returns>copied command</returns>
        public CommandObject CopyCommand(string theName, string theOldNameSuffix, string theNewNameSuffix)
        {
            CommandObject srcCommand = GetCommand(theName);
            if (srcCommand == null)
            {
                return null;
            }
            String newName = this.CreateNewCopyName(theName, theOldNameSuffix, theNewNameSuffix);
            CommandObject dstCommand = GetCommand(newName);
            // An existing command under the new name is returned unchanged.
            if (dstCommand == null)
            {
                dstCommand = (CommandObject)(srcCommand.Clone());
                dstCommand.Name = newName;
                myCommands.Add(newName, dstCommand);
            }
            return dstCommand;
        }
        #endregion

        #endregion

        #region Serialization

         #region UIFactory Items

        /// <summary>
        /// serializes the current factory content to an xml node
        /// </summary>
        /// <returns>XmlNode describing the factory content as xml hierarchy</returns>
        public XmlNode Serialize()
        {
            // Each call uses a fresh document. The returned element belongs to it, which is why
            // Serialize(string) imports it into the document it saves.
            XmlDocument doc = new XmlDocument();
            XmlElement node = doc.CreateElement(MENU_ROOT_ELEMENT_NAME);

            doc.AppendChild(node);

            // Section order is DisplayItems, DisplayItemContainers, UIStructNodes, UICStructures,
            // Commands. Deserialize finds the sections by name, so it does not rely on this order.
            XmlElement dispItems = XmlSerializable.AddChild(node, "DisplayItems");
            
            // serialize display items first

            foreach (DisplayItem item in myDisplayItems.Values)
            {
                XmlElement child = item.ToXml(doc);
                dispItems.AppendChild(child);
            }

            // serialize display containers

            XmlElement dispContainers = XmlSerializable.AddChild(node, "DisplayItemContainers");

            foreach (DisplayItemContainer container in myDisplayContainers.Values)
            {
                XmlElement child = container.ToXml(doc);
                dispContainers.AppendChild(child);
            }

            // serialize structure nodes

            XmlElement structNodes = XmlSerializable.AddChild(node, "UIStructNodes");

            foreach (UIStructNode structNode in myUIStructNodes.Values)
            {
                XmlElement child = structNode.ToXml(doc);
                structNodes.AppendChild(child);
            }

            // serialize ui conditional structures

            XmlElement structures = XmlSerializable.AddChild(node, "UICStructures");

            foreach (UICStructure structure in myUICStructures.Values)
            {
                XmlElement child = structure.ToXml(doc);
                structures.AppendChild(child);
            }

            // serialize uiactions
            XmlElement uiActions = XmlSerializable.AddChild(node, "Commands");

            foreach (CommandObject action in myCommands.Values)
            {                
                XmlElement child = action.ToXml(doc);
                uiActions.AppendChild(child);
            }

            return node;
        }

        /// <summary>
        /// deserializes a Xml node and associated tree and initializes the factory content with all objects created from the Xml information
        /// </summary>
        /// <param name="theRoot">XmlNode, which is the root of a Xml tree describing the contents of the factory</param>
        public void Deserialize(XmlNode theRoot)
        {
            // Everything registered is dropped first, so the file replaces the current content
            // instead of merging with it. A failure part way through leaves the catalogs partly
            // filled.
            this.Clear();

            // display items
            XmlNode displayItems = theRoot.SelectSingleNode(".//DisplayItems");
            // First pass: only an empty object is created for each name. Every name of every
            // section is registered before any FromXml runs in the second pass, so any object a
            // FromXml call looks up already exists, whatever the order of entries in the file.
            foreach (XmlNode node in displayItems.ChildNodes)
            {
                
                string type = node.Name;
                // Every child element needs a Name child. The element's own name selects the
                // display item type.
                string name = node.SelectSingleNode("Name").InnerText;
                switch (type)
                {
                    case "MenuItem":
                        // Display items are added with Dictionary.Add, so a name listed twice
                        // throws ArgumentException. Containers, nodes, structures and commands
                        // below use the indexer, and the later entry wins.
                        this.CreateMenuItem(name);                      
                        break;

                    case "SeparatorItem":
                        this.CreateSeparatorItem(name);                        
                        break;

                    case "ToolbarButtonItem":
                        this.CreateToolbarButtonItem(name);                        
                        break;
                    
                    case "ToolbarComboBoxItem":
                        this.CreateToolbarComboBoxItem(name);                        
                        break;
                    
                    case "ToggleToolStripMenuItem":
                        this.CreateToggleToolStripMenuItem(name);
                        break;
                    
                    case "StackedToggleButtonItem":
                        this.CreateStackedToggleButtonItem(name);                        
                        break;
                    
                    default:
                        // Any other child node stops the load here, including an XML comment (its
                        // node name is "#comment"), and leaves the catalogs half filled.
                        throw new NotSupportedException("Type "+type+" not supported");                        
                }
            }

            // display containers containers
            XmlNode dispContainersNode = theRoot.SelectSingleNode(".//DisplayItemContainers");
            if (dispContainersNode != null)
            {
                foreach (XmlNode dispContainer in dispContainersNode.ChildNodes)
                {
                    String name = dispContainer.SelectSingleNode("Name").InnerText;
                    this.CreateDisplayItemContainer(name);
                }
            }

            // structure nodes
            XmlNode structNodesNode = theRoot.SelectSingleNode(".//UIStructNodes");
            if (structNodesNode != null)
            {
                foreach (XmlNode structNode in structNodesNode.ChildNodes)
                {
                    String name = structNode.SelectSingleNode("Name").InnerText;
                    this.CreateUIStructNode(name);
                }
            }

            // ui conditional structures
            XmlNode uicStructures = theRoot.SelectSingleNode(".//UICStructures");
            if (uicStructures != null)
            {
                foreach (XmlNode uiActionNode in uicStructures.ChildNodes)
                {
                    String name = uiActionNode.SelectSingleNode("Name").InnerText;
                    this.CreateUICStructure(name);
                }
            }

            // uiactions
            XmlNode uiActions = theRoot.SelectSingleNode(".//Commands");
            if (uiActions != null)
            {
                foreach (XmlNode uiActionNode in uiActions.ChildNodes)
                {
                    String name = uiActionNode.SelectSingleNode("Name").InnerText;
                    this.CreateCommand(name);
                }
            }

            // now initialize with the exsiting entries

            // display times
            if (displayItems != null)
            {
                // Second pass: each object is filled from its element. The lookups here find an
                // object because the first pass registered every name.
                foreach (XmlNode node in displayItems.ChildNodes)
                {
                    string name = node.SelectSingleNode("Name").InnerText;
                    DisplayItem item = GetDisplayItem(name);
                    item.FromXml((XmlElement)node);
                }
            }
            
            // display containers
            if (dispContainersNode != null)
            {
                foreach (XmlNode dispContainer in dispContainersNode.ChildNodes)
                {
                    String name = dispContainer.SelectSingleNode("Name").InnerText;
                    DisplayItemContainer container = GetDisplayItemContainer(name);
                    container.FromXml((XmlElement)dispContainer);
                }
            }

            // structure nodes
            if (structNodesNode != null)
            {
                foreach (XmlNode structNode in structNodesNode.ChildNodes)
                {
                    String name = structNode.SelectSingleNode("Name").InnerText;
                    UIStructNode item = GetUIStructNode(name);
                    item.FromXml((XmlElement)structNode);
                }
            }

            // uic structures
            if (uicStructures != null)
            {
                foreach (XmlNode uicStructure in uicStructures.ChildNodes)
                {
                    String name = uicStructure.SelectSingleNode("Name").InnerText;
                    UICStructure item = GetUICStructure(name);
                    item.FromXml((XmlElement)uicStructure);
                }
            }

            // uiactions
            if (uiActions != null)
            {
                foreach (XmlNode action in uiActions.ChildNodes)
                {
                    String name = action.SelectSingleNode("Name").InnerText;
                    CommandObject item = GetCommand(name);
                    item.FromXml((XmlElement)action);
                }
            }
        }

        /// <summary>
        ///	Serialize UIFactory to xml file
        /// </summary>
        /// <param name="thePath">xml file path</param>
        public void Serialize(string thePath)
        {
            this.myLastPath = thePath;
            XmlNode xmlContent = this.Serialize();
            XmlDocument xmlDocument = new XmlDocument();
            // An element owned by another XmlDocument cannot be appended directly, so it is
            // imported first.
            xmlDocument.AppendChild(xmlDocument.ImportNode(xmlContent, true));
            // Save overwrites an existing file at thePath.
            xmlDocument.Save(thePath);
        }

        /// <summary>
        ///	Deserialize UIFactory from xml file
        /// </summary>
        /// <param name="path">xml file path</param>
        public void Deserialize(string path)
        {
            this.myLastPath = path;
            XmlDocument xmlDocument = new XmlDocument();
            // Load throws on a missing file or malformed XML before anything is cleared, so the
            // catalogs then stay as they were.
            xmlDocument.Load(path);			
            this.Deserialize(xmlDocument.DocumentElement);
        }

        /// <summary>
        /// clears all catalogs (display items, ui struct nodes, ui conditional structures and commands)
        /// </summary>
        public void Clear()
        {
            // Only the working catalogs are cleared; templates and LastPath are kept.
            myDisplayItems.Clear();
            myDisplayContainers.Clear();
            myUIStructNodes.Clear();
            myUICStructures.Clear();
            myCommands.Clear();            
        }

        #endregion

        #endregion

        #region Templates

        /// <summary>
        /// serializes the templates from the file and clears all catalogs afterwards
        /// </summary>
        protected void InitTemplates()
        {
            // A relative path resolves against the process's current directory. If the file is
            // missing, nothing is loaded and the flag stays false, so every later Instance access
            // tries again.
            if (!String.IsNullOrEmpty(TemplateXmlPath) && File.Exists(TemplateXmlPath))
            {
                try
                {               
                    // The flag is set before loading, so a file that fails to load is not read
                    // again on later accesses.
                    this.myTemplatesInitialized = true;
                    
                    // deserialize templates (overrides existing catalogs)
                    this.Deserialize(TemplateXmlPath);

                    // take the content as the template catalogs
                    myTemplateDisplayItems.Clear();
                    myTemplateDisplayContainers.Clear();
                    myTemplateUIStructNodes.Clear();
                    myTemplateCommands.Clear();
                    // The template catalogs take over the very objects just loaded, not copies.
                    // The Clear below empties only the working dictionaries, so afterwards these
                    // objects are reachable only through the template catalogs.
                    foreach (KeyValuePair<String, DisplayItem> pair in myDisplayItems)
                    {
                        myTemplateDisplayItems.Add(pair.Key, pair.Value);
                    }
                    foreach (KeyValuePair<String, DisplayItemContainer> pair in myDisplayContainers)
                    {
                        myTemplateDisplayContainers.Add(pair.Key, pair.Value);
                    }
                    foreach (KeyValuePair<String, UIStructNode> pair in myUIStructNodes)
                    {
                        myTemplateUIStructNodes.Add(pair.Key, pair.Value);
                    }
                    foreach (KeyValuePair<String, CommandObject> pair in myCommands)
                    {
                        myTemplateCommands.Add(pair.Key, pair.Value);
                    }

                    // clear catlogs
                    this.Clear();
                }
                catch (Exception)
                {                    
                     // After a failed load the template nodes are emptied, so no templates are
                     // offered. The working catalogs are not cleared here and keep what was
                     // registered before the error.
                     myTemplateUIStructNodes.Clear();
                }                
            }
        }

        /// <summary>
        /// serializes the templates to an xml node
        /// </summary>
        /// <returns>XmlNode describing the templatwe content as xml hierarchy</returns>
        public XmlNode SerializeTemplates()
        {
            // Only the four catalogs that InitTemplates takes over are written; templates hold no
            // UICStructures.
            XmlDocument doc = new XmlDocument();
            XmlElement node = doc.CreateElement(TEMPLATES_ROOT_ELEMENT_NAME);

            doc.AppendChild(node);

            XmlElement dispItems = XmlSerializable.AddChild(node, "DisplayItems");

            // serialize display items

            foreach (DisplayItem item in myTemplateDisplayItems.Values)
            {
                XmlElement child = item.ToXml(doc);
                dispItems.AppendChild(child);
            }

            // serialize display containers

            XmlElement dispContainers = XmlSerializable.AddChild(node, "DisplayItemContainers");

            foreach (DisplayItemContainer container in myTemplateDisplayContainers.Values)
            {
                XmlElement child = container.ToXml(doc);
                dispContainers.AppendChild(child);
            }

            // serialize structure nodes

            XmlElement structNodes = XmlSerializable.AddChild(node, "UIStructNodes");

            foreach (UIStructNode structNode in myTemplateUIStructNodes.Values)
            {
                XmlElement child = structNode.ToXml(doc);
                structNodes.AppendChild(child);
            }

            // serialize commands
            XmlElement commands = XmlSerializable.AddChild(node, "Commands");

            foreach (CommandObject action in myTemplateCommands.Values)
            {
                XmlElement child = action.ToXml(doc);
                commands.AppendChild(child);
            }

            return node;
        }

        /// <summary>
        ///	Serialize UIFactory templates to xml file
        /// </summary>
        /// <param name="thePath">xml template file path</param>
        public void SerializeTemplates(string thePath)
        {
            XmlNode xmlContent = this.SerializeTemplates();
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.AppendChild(xmlDocument.ImportNode(xmlContent, true));
            xmlDocument.Save(thePath);
        }

        /// <summary>
        /// creates a new ui struct node from the template catalog
        /// </summary>
        /// <param name="theName">name of the template node</param>
        /// <returns>new node created from the given template node (null if not existing)</returns>
        public UIStructNode CreateNodeFromTemplate(String theName)
        {
            if (myTemplateUIStructNodes.Keys.Contains(theName))
            {
                // make a copy of the template node, because it may be modified
                UIStructNode node = (UIStructNode)myTemplateUIStructNodes[theName].Clone();
                // change name to avoid name clash
                if (myUIStructNodes.ContainsKey(node.Name))
                {
                    // The template node is cloned so the template keeps its name and links. On a
                    // clash the registered copy gets a GUID-suffixed name, so the returned node's
                    // Name can differ from theName.
                    node.Name = CreateUniqueName(node.Name);
                }
                // register instance
                myUIStructNodes.Add(node.Name, node);
                // test for display items container
                if (node.DisplayItemContainer != null)
                {
                    // A container already registered under the same name is reused, so nodes made
                    // from the same template share it.
                    if (myDisplayContainers.ContainsKey(node.DisplayItemContainer.Name))
                    {
                        node.DisplayItemContainer = myDisplayContainers[node.DisplayItemContainer.Name];
                    }
                    else
                    {
                        DisplayItemContainer container = (DisplayItemContainer)node.DisplayItemContainer.Clone();
                        myDisplayContainers.Add(container.Name, container);
                        node.DisplayItemContainer = container;
                        // menu item
                        for (int i = 0; i < container.MenuItems.Count; i++ )
                        {
                            if (myDisplayItems.ContainsKey(container.MenuItems[i].Name))
                            {
                                container.MenuItems[i] = myDisplayItems[container.MenuItems[i].Name];
                            }
                            else
                            {
                                container.MenuItems[i] = (DisplayItem)container.MenuItems[i].Clone();
                            }
                        }
                        // toolbar items
                        for (int i = 0; i < container.ToolbarItems.Count; i++)
                        {
                            if (myDisplayItems.ContainsKey(container.ToolbarItems[i].Name))
                            {
                                container.ToolbarItems[i] = myDisplayItems[container.ToolbarItems[i].Name];
                            }
                            else
                            {
                                container.ToolbarItems[i] = (DisplayItem)container.ToolbarItems[i].Clone();
                            }
                        }
                    }
                }
                // commandObject
                if (node.Command != null)
                {
                    // Likewise, a command already registered under the same name is reused.
                    if (myCommands.ContainsKey(node.Command.Name))
                    {
                        node.Command = myCommands[node.Command.Name];
                    }
                    else
                    {
                        CommandObject cmd = (CommandObject)node.Command.Clone();
                        myCommands.Add(cmd.Name, cmd);
                        node.Command = cmd;
                    }
                }
                // The node is registered but not inserted into any structure here.
                return node;
            }
            return null;
        }

        /// <summary>
        /// register a new Command Template
        /// </summary>
        /// <param name="aCmd">command to be copied into the template catalog</param>
        /// <returns>registered template command (null if no command given)</returns>
        public CommandObject CreateCommandTemplate(CommandObject aCmd)
        {
            // The command is cloned so the caller's object is neither renamed nor registered. On a
            // clash the copy gets a GUID-suffixed name. A null argument returns null.
            if (aCmd != null)
            {
                // make a copy of the CommandObject, it will be modified
                aCmd = (CommandObject)aCmd.Clone();

                // change name to avoid name clash
                if (myTemplateCommands.ContainsKey(aCmd.Name))
                {
                    aCmd.Name = CreateUniqueName(aCmd.Name);
                }
                // register instance
                myTemplateCommands[aCmd.Name] = aCmd;
                return aCmd;
            }
            return null;
        }       

        /// <summary>
        /// creates a template from a given ui struct node
        /// </summary>
        /// <param name="theNode">node for which the template shall be created</param>
        /// <returns>name of the new template node</returns>
        public String CreateTemplateFromNode(UIStructNode theNode)
        {
            // get the shared items first
            CommandObject command = theNode.Command;
            // CreateCommandTemplate both copies and registers the command, so the template node
            // points to that copy and the caller's command stays untouched.
            if (command != null)
            {
                // copy command object so that the original items are untouched
                command = this.CreateCommandTemplate(command);

                // rename items if name clash
                if (myTemplateCommands.ContainsKey(command.Name) && myTemplateCommands[command.Name] != command)
                {
                    command.Name = CreateUniqueName(command.Name);
                }
                myTemplateCommands[command.Name] = command;
            }

            // now do the same with the display item container (first menu and then toolbar items)
            DisplayItemContainer container = null;
            if (theNode.DisplayItemContainer != null)
            {
                // copy display item container, for not changing original items
                container = (DisplayItemContainer)theNode.DisplayItemContainer.Clone();
                // Clone has to give the copy its own item lists. They are emptied here while the
                // source lists are read again below.
                container.MenuItems.Clear();
                container.ToolbarItems.Clear();

                // rename items if name clash
                if (myTemplateDisplayContainers.ContainsKey(container.Name))
                {
                    container.Name = CreateUniqueName(container.Name);
                }
                myTemplateDisplayContainers[container.Name] = container;

                // copy display items and set to container
                if (theNode.DisplayItemContainer.MenuItems.Count > 0)
                {
                    // Only the first menu item and the first toolbar item go into the template;
                    // any further entries are dropped.
                    DisplayItem displayItem = (DisplayItem)theNode.DisplayItemContainer.MenuItems[0].Clone();
                    
                    // rename items if name clash
                    if (myTemplateDisplayItems.ContainsKey(displayItem.Name))
                    {
                        displayItem.Name = CreateUniqueName(displayItem.Name);
                    }
                    myTemplateDisplayItems[displayItem.Name] = displayItem;

                    container.MenuItems.Add(displayItem);
                }
                if (theNode.DisplayItemContainer.ToolbarItems.Count > 0)
                {
                    DisplayItem displayItem = (DisplayItem)theNode.DisplayItemContainer.ToolbarItems[0].Clone();

                    // rename items if name clash
                    if (myTemplateDisplayItems.ContainsKey(displayItem.Name))
                    {
                        displayItem.Name = CreateUniqueName(displayItem.Name);
                    }
                    myTemplateDisplayItems[displayItem.Name] = displayItem;

                    container.ToolbarItems.Add(displayItem);
                }
            }

            // now do the same on to the node (first clear children and references, then set copied sub items)
            UIStructNode node = (UIStructNode)theNode.Clone();
            // The template is detached from its tree so it stands alone and can be placed anywhere
            // later.
            node.Parent = null;
            node.Prev = null;
            node.Next = null;
            node.DisplayItemContainer = container;
            node.Command = command;
            node.Children.Clear();

            // rename items if name clash
            if (myTemplateUIStructNodes.ContainsKey(node.Name))
            {
                node.Name = CreateUniqueName(node.Name);
            }
            myTemplateUIStructNodes[node.Name] = node;
            // This is the final key. It differs from theNode.Name when a clash forced a GUID
            // suffix.
            return node.Name;
        }

        /// <summary>
        /// accesses all ui struct node template item names
        /// </summary>
        /// <returns>list of ui struct node names (returns empty list if none existing)</returns>
        public List<String> GetTemplateNames()
        {
            return myTemplateUIStructNodes.Keys.ToList();
        }

        /// <summary>
        /// accesses all ui struct node template categories
        /// </summary>
        /// <returns>list of ui struct node categories (returns empty list if none existing)</returns>
        public List<String> GetTemplateCategories()
        {
            // Distinct names in dictionary enumeration order; unlike GetNodeCategories they are
            // not sorted.
            Dictionary<string, string> categories = new Dictionary<string, string>();
            foreach (CommandObject command in myTemplateCommands.Values)
            {
                if (!String.IsNullOrEmpty(command.Category))
                {
                    // category does not already exist
                    if (!categories.ContainsKey(command.Category))
                    {
                        // add category to lit of categories
                        categories.Add(command.Category, "");
                    }
                }
            }
            return categories.Keys.ToList();
        }

        /// <summary>
        /// accesses all ui struct node template item names for a specific category
        /// </summary>
        /// <returns>list of template nodes for a specific category (returns empty list if none existing)</returns>
        public Dictionary<String, UIStructNode> GetTemplateCategoryNodes(String category)
        {
            Dictionary<String, UIStructNode> nodes = new Dictionary<String, UIStructNode>();
            foreach (UIStructNode node in myTemplateUIStructNodes.Values)
            {
                // Nodes without a command or a category never appear. The category match is exact
                // and case-sensitive.
                if (node.Command != null && node.Command.Category != null && node.Command.Category == category)
                {
                    if (!nodes.ContainsKey(node.Name))
                    {
                        // Clones are returned so callers can change them without touching the
                        // template catalog. The keys are the clones' names.
                        UIStructNode t = (UIStructNode)node.Clone();
                        nodes.Add(t.Name, t);
                    }
                }
            }
            return nodes;
        }

        /// <summary>
        /// accesses all ui struct node template item names for all categories
        /// </summary>
        /// <returns>dictionary of dictionaries containing a list of template nodes for each category (returns empty dictionaries if no categories or templates are existing)</returns>
        public Dictionary<String, Dictionary<String, UIStructNode>> GetAllTemplateCategoryNodes()
        {
            Dictionary<String, Dictionary<String, UIStructNode>> categoryNodes = new Dictionary<String, Dictionary<String, UIStructNode>>();

            // Each category gets its own fresh set of clones. A template node appears only under
            // its command's category.
            List<String> categories = this.GetTemplateCategories();
            foreach (String category in categories)
            {
                // fill category nodes
                Dictionary<String, UIStructNode> nodes = this.GetTemplateCategoryNodes(category);
                // Add cannot collide, because the category names are already distinct.
                categoryNodes.Add(category, nodes);
            }

            return categoryNodes;
        }
        #endregion

        #region Utility

        /// <summary>
        /// creates the missing display items for all unitialized display item containers (i.e. menu of toolbar is empty)
        /// </summary>
        public void CreateMissingDisplayItems()
        {
            // now test if all nodes have a menu and a toolbar item and complete it
            foreach (DisplayItemContainer container in myDisplayContainers.Values)
            {
                // Only containers with exactly one side empty are completed; containers with both
                // sides empty or both filled are left unchanged. The first entry of the filled
                // side serves as the pattern.
                if (container.MenuItems.Count > 0)
                {
                    // create missing toolbar items
                    if (container.ToolbarItems.Count == 0)
                    {
                        // If the first entry is not a MenuItem, the as cast yields null and
                        // nothing is added.
                        MenuItem menu = container.MenuItems[0] as MenuItem;		                		
                        if (menu != null)
                        {
                            // check -> toolbar item already existed but not registered in xml file
                            String name = "tbi_" + menu.Name;
                            // Toolbar items are paired with menu items by the "tbi_" prefix, so
                            // menu "Open" maps to "tbi_Open". An existing item with that name is
                            // reused as it is; properties are copied only when the item is created
                            // here.
                            DisplayItem tbItem = this.GetDisplayItem(name);
                            if (tbItem == null)
                            {
                                // create new toolbar item
                                tbItem = (DisplayItem)this.CreateToolbarButtonItem(name);
                                tbItem.Text = menu.Text;
                                tbItem.ToolTipText = menu.ToolTipText;
                                tbItem.ImageKey = menu.ImageKey;
                                tbItem.Enabled = menu.Enabled;                            
                            }
                            container.ToolbarItems.Add(tbItem);
                        }
                    }
                }
                else
                {
                    // create menu items
                    if (container.ToolbarItems.Count > 0)
                    {
                        // If the first entry is not a ToolbarButtonItem, the as cast yields null
                        // and nothing is added.
                        ToolbarButtonItem toolbar = container.ToolbarItems[0] as ToolbarButtonItem;		                		
                        if (toolbar != null)
                        {
                            // check -> menu item already existed but not registered in xml file
                            String name = toolbar.Name;
                            if (name.StartsWith("tbi_"))
                            {
                                // 4 is the length of "tbi_", so "tbi_Open" maps back to menu
                                // "Open".
                                name = name.Substring(4);
                            }
                            DisplayItem menuItem = this.GetDisplayItem(name);
                            if (menuItem == null)
                            {
                                // create new menu item
                                menuItem = (DisplayItem)this.CreateMenuItem(name);
                                menuItem.Text = toolbar.Text;
                                menuItem.ToolTipText = toolbar.ToolTipText;
                                menuItem.ImageKey = toolbar.ImageKey;
                                menuItem.Enabled = toolbar.Enabled;
                            }
                            container.MenuItems.Add(menuItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// creates a new unique name basing on a given base name and GUID
        /// </summary>
        /// <param name="theBaseName">name prefix</param>
        /// <returns>new name</returns>
        public string CreateUniqueName(String theBaseName)
        {
            // The default Guid format has 36 characters with hyphens, so "Open" becomes a
            // 41-character name. A new GUID is made on every call, so two calls in practice never
            // return the same name.
            return (theBaseName + "_" + System.Guid.NewGuid());
        }
        #endregion
    
        // member variables
        #region Member Objects

        /// <summary>
        /// doctionary holding all UIStructNodes, which have been created
        /// </summary>
        private Dictionary<string, UIStructNode> myTemplateUIStructNodes;

        /// <summary>
        /// dictionary holding all DisplayItems, which have been created
        /// </summary>
        private Dictionary<String, DisplayItem> myTemplateDisplayItems;

        /// <summary>
        /// dictionary holding all DisplayItemContainers, which have been created
        /// </summary>
        private Dictionary<String, DisplayItemContainer> myTemplateDisplayContainers;

        /// <summary>
        /// dictionary holding all CommandObjects, which have been created
        /// </summary>
        private Dictionary<string, CommandObject> myTemplateCommands;

        /// <summary>
        /// dictionary holding all UIStruct Nodes, which have been created
        /// </summary>
        private Dictionary<string, UIStructNode> myUIStructNodes;

        /// <summary>
        /// dictionary holding all UICStructures, which have been created
        /// </summary>
        private Dictionary<string, UICStructure> myUICStructures;

        /// <summary>
        /// catalog (dictionary), which holds all instances of the DisplayItems class hierarchy
        /// </summary>
        private Dictionary<String, DisplayItem> myDisplayItems;

        /// <summary>
        /// catalog (dictionary), which holds all instances of the DisplayItemContainer class
        /// </summary>
        private Dictionary<String, DisplayItemContainer> myDisplayContainers;


        /// <summary>
        /// dictionary holding all ui actions, which have been created
        /// </summary>
        private Dictionary<string, CommandObject> myCommands;

        #endregion
    }
}
