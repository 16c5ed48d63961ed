using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.Core.UI.Common
{
    /// <summary>
    /// <c>ControlSettingsPanel</c> provides a structured list or tree and a detail pane to
    /// display details of the selected item.
    /// </summary>
    public class ControlSettingsPanel : UserControl
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The panel the tree view is placed onto.
        /// </summary>
        private System.Windows.Forms.SplitContainer mySplitContainer;
        /// <summary>
        /// The tree view the tree is placed onto.
        /// </summary>
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTreeView myTreeView;
        /// <summary>
        /// The property grid the details of the selected node are displayed onto.
        /// </summary>
        private System.Windows.Forms.PropertyGrid myPropertyGrid;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region *** Component Designer generated code ***/
        /// <summary>
        /// The initialization of all elements for the user control.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlSettingsPanel));
            this.mySplitContainer = new System.Windows.Forms.SplitContainer();
            this.myTreeView = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTreeView();
            this.myPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.mySplitContainer.Panel1.SuspendLayout();
            this.mySplitContainer.Panel2.SuspendLayout();
            this.mySplitContainer.SuspendLayout();
            this.SuspendLayout();
            this.mySplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mySplitContainer.Location = new System.Drawing.Point(0, 0);
            this.mySplitContainer.Name = "SplitContainer";
            (this.mySplitContainer).Panel1.Controls.Add(myTreeView);
            (this.mySplitContainer).Panel2.Controls.Add(myPropertyGrid);
            this.mySplitContainer.Size = new System.Drawing.Size(390, 212);
            this.mySplitContainer.SplitterDistance = 130;
            this.mySplitContainer.TabIndex = 0;
            this.myTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            myTreeView.HideSelection = false;
            myTreeView.Location = new System.Drawing.Point(0, 0);
            this.myTreeView.Name = "TreeView";
            myTreeView.NodesEqualityComparer = null;
            myTreeView.Size = new System.Drawing.Size(130, 212);
            myTreeView.SupportedSelectionMode = System.Windows.Forms.SelectionMode.One;
            this.myTreeView.TabIndex = 0;
            this.myPropertyGrid.BackColor = System.Drawing.Color.White;
            this.myPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            myPropertyGrid.HelpBackColor = System.Drawing.Color.White;
            this.myPropertyGrid.LineColor = System.Drawing.Color.FromArgb(193, 215, 239);
            this.myPropertyGrid.Location = new System.Drawing.Point(0, 0);
            myPropertyGrid.Name = "PropertiesGrid";
            myPropertyGrid.Size = new System.Drawing.Size(256, 212);
            this.myPropertyGrid.TabIndex = 0;
            this.myPropertyGrid.ToolbarVisible = false;
            myPropertyGrid.ViewBackColor = System.Drawing.Color.White;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.mySplitContainer);
            this.Name = "ControlSettingsPanel";
            this.Size = new System.Drawing.Size(390, 212);
            this.mySplitContainer.Panel1.ResumeLayout(false);
            this.mySplitContainer.Panel2.ResumeLayout(false);
            this.mySplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion *** Component Designer generated code ***/
        #endregion

        #region Properties

        /// <summary>
        /// The tree view of the user component control,
        /// <c>Tree</c> is the <c>TreeView</c> containing the hierarchical data structure.
        /// </summary>
        public GALDELIO.Core.UI.Common.CoreResources.Controls.CProTreeView Tree
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return myTreeView; }
        }

        /// <summary>
        /// The property Grid view of the user component control, <c>PropertyGrid</c>
        /// shows all the data elements for editing in this control.
        /// </summary>
        public PropertyGrid PropertyGrid
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return myPropertyGrid; }
        }
        /// <summary>
        /// Panel in the splitContainer where the tree view is placed onto.
        /// </summary>
        public SplitterPanel TreePanel
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return mySplitContainer.Panel1;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs <c>ControlSettingsPanel</c> object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ControlSettingsPanel()
        {
            InitializeComponent();
            try
            {
                System.Reflection.PropertyInfo dgvPropertyInfo = myPropertyGrid.GetType().GetProperty("Controls");
                System.Windows.Forms.Control.ControlCollection c_collection = (System.Windows.Forms.Control.ControlCollection)dgvPropertyInfo.GetValue(myPropertyGrid, null);
                foreach (System.Windows.Forms.Control c in c_collection)
                {
                    System.Type t = c.GetType();
                    if (t.Name == "PropertyGridView")
                    {
                        dgvPropertyInfo = t.GetProperty("ShowSort");
                        dgvPropertyInfo.SetValue(c, 80, null);
                        System.Reflection.FieldInfo fi = t.BaseType.GetField("showCommands", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                        fi.SetValue(c, true);
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Refresh associated tree view and the PropertyGrid
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RefreshAll()
        {
            myTreeView.Refresh();
            PropertyGrid.Refresh();
        }
        #endregion Public Methods
    }
}
