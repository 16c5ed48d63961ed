using System;
using System.Collections.Generic;

namespace GALDELIO.Core.UI.Common
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// helperclass to parse the toolstrip definition and store it in a structured format
    /// </summary>
    internal class ToolstripGaldelio
    {
        /// <summary>
        /// Docking Position: left, top, right, bottom
        /// </summary>
        private object myDock = string.Empty;
        /// <summary>
        /// Docking position (enum version)
        /// </summary>
        private DockStyle myDockValue;
        /// <summary>
        /// visibility
        /// </summary>
        private bool myVisible = true;
        /// <summary>
        /// number of the toolstrip row to be displayed in
        /// </summary>
        private object myRow = string.Empty;
        /// <summary>
        /// integer version of Row
        /// </summary>
        private int myRowValue;
        /// <summary>
        /// items to be displayed in this strip
        /// </summary>
        private List<MenuItemStructure> myItems;

        /// <summary>
        /// <see cref="myDock"/>
        /// </summary>
        public string Dock
        {
            // The cast holds because every write to this field stores either a string or null.
            get { return (string)this.myDock; }
        }

        /// <summary>
        /// <see cref="myDockValue"/>
        /// </summary>
        public DockStyle DockValue
        {
            get { return this.myDockValue; }
            set
            {
                // The string form is rebuilt from the enum name, for example DockStyle.Top becomes
                // "Top", so both forms stay in step.
                this.myDockValue = value;
                this.myDock = value.ToString();
            }
        }

        /// <summary>
        /// <see cref="myVisible"/>
        /// </summary>
        public bool Visible
        {
            get { return this.myVisible; }
            set { this.myVisible = value; }
        }

        /// <summary>
        /// Whether the toolstrip fills its row; the definition does not hold it, so it stays false.
        /// </summary>
        public bool Stretch { get; set; }

        /// <summary>
        /// <see cref="myRow"/>
        /// </summary>
        public string Row
        {
            // The cast holds because every write to this field stores either a string or null.
            get { return (string)this.myRow; }
        }

        /// <summary>
        /// <see cref="myRowValue"/>
        /// </summary>
        public int RowValue
        {
            get { return this.myRowValue; }
            set
            {
                // Setting RowValue rewrites Row, for example 2 becomes "2", so the two never
                // disagree after a set.
                this.myRowValue = value;
                this.myRow = value.ToString();
            }
        }

        /// <summary>
        /// <see cref="myItems"/>
        /// </summary>
        public List<MenuItemStructure> Items
        {
            // Returns null until assigned, because the constructor does not create the list.
            get {return this.myItems;}
            set { this.myItems = value; }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ToolstripGaldelio"/> class.
        /// </summary>
        /// <param name="theDock">the position of the toolbar <see cref="myDock"/></param>
        /// <param name="theRow">> the number of the toolbar row <see cref="myRow"/></param>
        /// <param name="theVisible">visibility on start <see cref="myVisible"/></param>
        public ToolstripGaldelio(string theDock, string theRow, bool theVisible)
        {
            // The string fields keep the input exactly as it was written, even when the parsing
            // below changes the typed value.
            this.myDock = theDock;
            this.myRow = theRow;
            this.myVisible = theVisible;
            // Parsing is case-sensitive. It must name a DockStyle member such as "Top" or "Left",
            // and any other value throws, so the toolstrip is not created.
            this.myDockValue = (DockStyle)Enum.Parse(typeof(System.Windows.Forms.DockStyle), theDock);
            // When the row is not an integer, RowValue becomes 0 while Row still returns the
            // original text.
            int.TryParse(theRow, out this.myRowValue);
        }
    }
}
