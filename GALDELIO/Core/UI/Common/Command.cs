using GALDELIO.Core.IContracts;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GALDELIO.Core.UI.Common
{
    /// <summary>
    /// Represents a command that is shared between different UI parts (menu, toolbar, etc.)
    /// The command can be enabled or disabled. Also the text, image ort tooltip can be wired dynamically.
    /// </summary>
    public class Command : ICommand
    {
        private string myCategory;
        private bool myEnabled;
        private string myImageKey;

        private IList<ToolStripItem> myMenuItems;
        private IList<ToolStripItem> myToolStripItems;

        // Beobachteruri von Haus aus ausschalten, muss explizit gesetzt werden
        private CommandBinding bi = CommandBinding.Off;
        private bool isToggle = false;
        private bool isSep = false;

        #region ICommand Interface Impl

        /// <summary>
        /// Category of the command
        /// </summary>
        public String Category
        {
            get { return myCategory; }
            set { myCategory = value; }
        }


        /// <summary>
        /// Determines whether the command is enables or not (will be visualized in the user interface)
        /// </summary>
        public Boolean Enabled
        {
            // Reflects the last value assigned. Items added to either list later keep their own
            // Enabled state until this is set again.
            get { return this.myEnabled; }
            set
            {
                // The attached items are updated before the stored value. If an item's setter
                // throws, myEnabled keeps its previous value.
                if (myToolStripItems != null)
                {
                    foreach (ToolStripItem stripItem in myToolStripItems)
                    {
                        stripItem.Enabled = value;
                    }
                }

                if (myMenuItems != null)
                {
                    // Each entry is cast to ToolStripMenuItem, so MenuItems must hold only menu
                    // items. Any other ToolStripItem raises an InvalidCastException here.
                    foreach (ToolStripMenuItem item in myMenuItems)
                    {
                        item.Enabled = value;
                    }
                }

                this.myEnabled = value;
            }
        }


        /// <summary>
        /// Optional: Adds an image for button/menu (and other) display
        /// </summary>
        public Image Image
        {
            get
            {
                // A null or empty key, a missing resource, or a resource that is neither an Icon
                // nor an Image all yield null.
                if (this.myImageKey != null && !String.IsNullOrEmpty(this.myImageKey))
                {
                    var resource = CoreResources.Icons.ResourceManager.GetObject(myImageKey);
                    // Icon resources are converted with ToBitmap, which builds a new Bitmap on
                    // every read. Callers that keep or dispose the result own that copy.
                    if (resource is System.Drawing.Icon)
                        return ((Icon)resource).ToBitmap();

                    else if (resource != null)
                        return resource as Image;
                }

                return null;
            }
        }


        /// <summary>
        /// Optional: Key of the image in the icon resources
        /// </summary>
        public String ImageKey
        {
            // The key is only stored here. The resource is looked up each time Image is read, so
            // an unknown key shows up there as null, not here.
            set
            {
                this.myImageKey = value;
            }
        }

        /// <summary>
        /// Menu entries for this command
        /// </summary>
        public IList<ToolStripItem> MenuItems
        {
            get { return myMenuItems; }
        }


        /// <summary>
        /// Commandname
        /// </summary>
        public String Name { get; set; }


        /// <summary>
        /// Optional: Id of an operation or system element
        /// This information is used for context menu population
        /// </summary>
        public Int32 OperationID { get; set; }


        /// <summary>
        /// Optional: persistent data for serialization
        /// </summary>
        public String PersistentData { get; set; }

        /// <summary>
        /// Optional: persistent key for serialization
        /// </summary>
        public String PersistentKey { get; set; }


        /// <summary>
        /// Keyboard shortcut (e.g. for accelerators)
        /// <example>
        /// Ctrl-P
        /// </example>
        /// </summary>
        public String ShortCut { get; set; }


        /// <summary>
        /// User interface items, that represent that command (e.g. toolbar button and menuitem)
        /// </summary>
        public IList<ToolStripItem> ToolStripItems
        {
            get { return myToolStripItems; }
        }


        /// <summary>
        /// Text for a tooltip (might be used for tooltips on toolbar and statusbar)
        /// </summary>
        public String ToolTipText { get; set; }


        /// <summary>
        /// Gets/sets information if the command references a follower (Observor) or not (Do command)
        /// </summary>
        public CommandBinding BindingInfo
        {
            get { return this.bi; }
            set { this.bi = value; }
        }


        /// <summary>
        /// Gets/sets information if the command is a toggle command or not (used for ribbon bar command representation)
        /// </summary>
        public Boolean IsToggleCommand
        {
            get { return this.isToggle; }
            set { this.isToggle = value; }
        }

        /// <summary>
        /// Gets/sets information if the command is only a separator or normal command (used for menu representation)
        /// </summary>
        public Boolean IsSeparator
        {
            get { return this.isSep; }
            set { this.isSep = value; }
        }

        /// <summary>
        /// Tag property.
        /// </summary>
        public String Tag { get; set; }

        #endregion


        /// <summary>
        /// Initializes a new Command class instance.
        /// </summary>
        public Command()
        {
            // Text members start as empty strings rather than null, so UI binding and ToString
            // never see null by default.
            Name = String.Empty;
            Category = String.Empty;
            // New commands start disabled until Enabled is set explicitly.
            myEnabled = false;
            ToolTipText = String.Empty;
            ShortCut = String.Empty;

            // Both lists are created here and exposed only through getters. Callers attach UI
            // items by adding to them.
            myToolStripItems = new List<ToolStripItem>();

            myMenuItems = new List<ToolStripItem>();


            myImageKey = String.Empty;
            IsToggleCommand = false;
            PersistentData = String.Empty;
            PersistentKey = String.Empty;
            IsSeparator = false;

            // -1 marks a command with no operation or system element assigned.
            OperationID = -1;

            Tag = String.Empty;
        }


        /// <summary>
        /// Overwrite for .NET tree representations
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            return Name;
        }
    }
}
