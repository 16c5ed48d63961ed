/*
 * Declares the controls, layout panels and state fields of a partial Windows Forms view derived
 * from OperationView, and releases its component container when the view is disposed. The state it
 * keeps is two 2D corner points that start as null, two doubles that start at zero, two boolean
 * flags and four event handler slots.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.UI;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.OCC.Common;
using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.UI;
using System.Runtime.CompilerServices;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.Pritalio.UI {
    /// <summary>
    /// Formular für die Definition einer Materiallage
    /// </summary>
    public partial class FormMaterialPlacement : OperationView {

        /// <summary>
        /// Container for designer-created components. It is the only member Dispose releases
        /// explicitly, and it may be null, which Dispose allows for.
        /// </summary>
        private IContainer components;
        private CProLabel labelMaterialType;
        private CProLabel labelSurfaceThickness;
        private CProLabel labelMaterialThickness;
        private CProLabel labelUnderlayPlateThickness;
        private CProLabel labelMachineAction;
        private CProLabel labelPosition;
        private CProLabel myCorners;
        private CProGroupBox myPropGB;
        private TableLayoutPanel tableLayoutPanel1;
        private CProGroupBox myLocationGB;
        private TableLayoutPanel tableLayoutPanel2;
        private CProLineControl cProLineControl1;
        private TableLayoutPanel tableLayoutPanel4;
        private TableLayoutPanel myMainTableLayout;
        private CProLabel myMaterialTypeLbl;
        private CProLabel myMaterialWidthLbl;
        private CProLabel myMaterialHeightLbl;
        private CProLabel myMaterialDepthLbl;
        private CProGroupBox cProGroupBox1;
        private TableLayoutPanel tableLayoutPanel3;
        private CProLineControl cProLineControl2;
        private CProLabel mySurfaceLabel;
        private CProLabel cProLabel2;
        private TableLayoutPanel tableLayoutPanel5;
        private CProLabel cProLabel3;
        private ControlPush mySurfaceBtn;
        private ControlPush myLowerLeftButton;
        private ControlPush myUpperRightButton;
        private ControlPush myTeachOffsetButton;
        private CProLabel cProLabel1;
        private CProLabel myAngle;
        private TableLayoutPanel tableLayoutPanel6;
        private CProLabel mySideLbl;

        /// <summary>
        /// Destroys this view.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing) {
            // Components are released only on an explicit dispose, not on a finalizer call where
            // disposing is false. The null check covers a form whose container was never assigned.
            if (disposing && components != null) {
                components.Dispose();
            }
            // Runs on both paths, so the OperationView base always releases its own resources,
            // even when there is no component container.
            base.Dispose(disposing);
        }

        private EventHandler myEventHandler1;
        private EventHandler myEventHandler2;
        private EventHandler myEventHandler3;
        private EventHandler myEventHandler4;
        private bool myIsProductionViewMode = false;
        /// <summary>
        /// Both corners start as null, so code that reads them must handle the case where no corner
        /// point has been assigned yet.
        /// </summary>
        private GALDELIO.Core.Utility.Point2D myLowerCorner = null;
        private GALDELIO.Core.Utility.Point2D myUpperCorner = null;
        /// <summary>
        /// The surface level and the angle both start at 0.0 until they are assigned.
        /// </summary>
        private double mySurfaceLevel = 0.0;
        private double myAreaAngle = 0.0;
        private bool myInternalFlag;
    }
}
