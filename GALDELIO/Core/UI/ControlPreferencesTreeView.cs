/*
 * Shows preferences as a tree whose nodes carry an integer type, a string key and a table of
 * integer-keyed string values. Nodes are found by a depth-first search on type and key, and child
 * nodes are attached by finding their parent that way, so a parent must be added before its
 * children.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace GALDELIO.Core.UI {
    public partial class ControlPreferencesTreeView : TreeView {
        /// <summary>
        /// Checks this node first, then each child subtree in order, and returns the first match;
        /// children that are not Node instances become null and are skipped with their whole
        /// subtree.
        /// </summary>
        private static Node FindNode(object node, int type, object key) {
            if (node == null) {
                return null;
            }

            if (((Node)node).Type == type && ((Node)node).Key == (string)key) {
                return (Node)node;
            }

            foreach (TreeNode child in ((TreeNode)node).Nodes) {
                Node returnedNode = FindNode(child as Node, type, key);
                if (returnedNode == null) {
                    continue;
                }

                return returnedNode;
            }
            return null;
        }

        /// <summary>
        /// Roots are searched in order, each with its full subtree, so when type and key pairs
        /// repeat, a match deep under the first root wins over one at the second root.
        /// </summary>
        public Node FindNode(int type, string key) {
            foreach (TreeNode node in Nodes) {
                Node findNode = FindNode(node as Node, type, key);
                if (findNode == null) {
                    continue;
                }
                return findNode;
            }
            return null;
        }

        public Node AddNode(
            string text,
            int type,
            string key,
            int parentType,
            string parentKey) {
            // If no node has the parent type and key, nothing is added and null is returned.
            if (FindNode(parentType, parentKey) is TreeNode parentNode) {
                Node newNode = new Node(text, type, key);

                parentNode.Nodes.Add(newNode);

                return newNode;
            }
            return null;
        }

        /// <summary>
        /// There is no duplicate check, so a root with an existing type and key is added after the
        /// earlier one, which FindNode keeps returning.
        /// </summary>
        public Node AddNode(string text, int type, string key) {
            Node newNode = new Node(text, type, key);
            Nodes.Add(newNode);
            return newNode;
        }

        public partial class Node : TreeNode {
            private Dictionary<int, string> myValues;
            private int myType;
            private string myKey;

            public Node(string text, int type, string key) : base(text) {
                myType = type;
                myKey = key;
                myValues = new Dictionary<int, string>();
            }

            public int Type {
                get { return myType; }
                set { myType = value; }
            }

            public string Key {
                get { return myKey; }
                set { myKey = value; }
            }

            /// <summary>
            /// Overwrites any value already stored under the same number.
            /// </summary>
            public void SetValue(int paramName, string paramValue) {
                myValues[paramName] = paramValue;
            }

            /// <summary>
            /// Returns null both when no entry exists and when null was stored; HasValue tells the
            /// two apart.
            /// </summary>
            public string GetValue(int paramName) {
                if (!HasValue(paramName)) {
                    return null;
                }
                return myValues[paramName];
            }

            public bool HasValue(int paramName) {
                return myValues.ContainsKey(paramName);
            }
        }

        public ControlPreferencesTreeView() {
            InitializeComponent();
        }
    }
}
