using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace GALDELIO.Core.UI.Common.Customization
{
    /// <summary>Basic menu/toolbar entry used to create an actual representation. Menu Item,
    /// toolbar item, combo box etc. Assign a skin action marked with a Skin-attribute of type
    /// e.g. SkinActionRegularAttribute to this menu item using the ActionName property.</summary>
    public abstract class DisplayItem : XmlSerializable, ICloneable
    {
        private string myName;
        private bool myEnabled;
        private bool myExclusive;
        /// <summary>
        /// Stored as given, whatever Exclusive holds. This class does nothing to uncheck other
        /// items of the same group.
        /// </summary>
        private bool myExclusiveChecked;
        private string myImageKey;
        private string myText;
        private string myToolTipText;
        /// <summary>
        /// This field holds only the runtime control. WindowsItem is excluded from XML, so it is
        /// null after deserialization until setup assigns it again.
        /// </summary>
        private ToolStripItem myWindowsItem;

        /// <summary>Create the item as a copy of this one.</summary>
        /// <returns>Copy of this item.</returns>
        public abstract object Clone();

        /// <summary>Name of the command to execute. Assigned statically to the menu item / tool item.
        /// Any arguments must be set when setting up the customization (at run time). Example:
        /// "Run", corresponds to [SkinActionRegular("Run")] skin icommand method attribute.</summary>
        public override string Name
        {
            get { return myName; }
            set { myName = value; }
        }

        /// <summary>Whether this item is enabled (can be changed on the fly at runtime). The linked
        /// windows item, if any, is enabled/disabled as well.</summary>
        public bool Enabled
        {
            get { return myEnabled; }
            set
            {
                // The flag is stored even without a linked control. Assigning WindowsItem later
                // does not push this value onto the control.
                myEnabled = value;
                // The linked ToolStripItem is kept in step with the flag, so runtime enabling and
                // disabling shows in the UI immediately.
                if (myWindowsItem != null)
                    myWindowsItem.Enabled = value;
            }
        }

        /// <summary>Whether this item is an exclusive one (no other exclusive items of the same group can be checked).</summary>
        public bool Exclusive
        {
            get { return myExclusive; }
            set { myExclusive = value; }
        }

        /// <summary>Whether this exclusive item is checked.</summary>
        public bool ExclusiveChecked
        {
            get { return myExclusiveChecked; }
            set { myExclusiveChecked = value; }
        }

        /// <summary>Only the key of the image to use.</summary>
        public string ImageKey
        {
            get { return myImageKey; }
            set { myImageKey = value; }
        }

        /// <summary>User text representing the item in the user interface.</summary>
        public string Text
        {
            get { return myText; }
            set { myText = value; }
        }

        /// <summary>Tool tip text: text displayed e.g. in the popup when the mouse is over this icon.</summary>
        public string ToolTipText
        {
            get { return myToolTipText; }
            set { myToolTipText = value; }
        }

        /// <summary>Temporarily used during setup.</summary>
        [XmlIgnore]
        public ToolStripItem WindowsItem
        {
            get { return myWindowsItem; }
            set { myWindowsItem = value; }
        }

        /// <summary>Temporarily used during setup.</summary>
        [XmlIgnore]
        public bool HasWindowsItem
        {
            // HasWindowsItem is computed from WindowsItem rather than stored, and is false
            // whenever no control is linked.
            get { return myWindowsItem != null; }
        }

        internal static DisplayItem Create(string theName)
        {
            return null;
        }

        /// <summary>Default constructor.</summary>
        protected DisplayItem()
        {
            // New items start enabled. EnableDisplayItems or the Enabled setter must be used to
            // disable them.
            myEnabled = true;
        }
    }
}
