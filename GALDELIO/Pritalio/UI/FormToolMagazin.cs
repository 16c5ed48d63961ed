/*
 * Holds the state of a Windows Forms view, derived from OperationView, in which a tool instance is
 * assigned to each tool type the task requires. That state includes the dialog's controls, lists
 * of per-row controls, marker bitmaps, status color pairs and event handler delegates kept in
 * private fields. The only method defined here is Dispose, which releases the components container
 * before handing off to the base class.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using GALDELIO.Core.Resources;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Pritalio.Machines.ToolControlling;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// The user assigns a tool instance to a tool type required by the task.
    /// </summary>
    public partial class FormToolMagazin : OperationView
    {
        /// <summary>
        /// Container for designer components. It may stay null, so Dispose checks it before use.
        /// </summary>
        private IContainer components;

        private CProButton myButtonApply;
        private CProButton myCheckMillingWidthButton;        
        private CProButton myDiscardToolBtn;        
        private CProToolTip myMainToolTip;        
        private CProLabel myMainInfoLbl;        
        private CProLabel myMachineInfoLbl;        
        private TableLayoutPanel myMachineLayout;        
        private FlowLayoutPanel flowLayoutPanel1;        
        private CProLineControl cProLineControl2;        
        private TableLayoutPanel myRequiredToolsLayout;        
        private TableLayoutPanel myMainToolLayout;        
        private CProCheckBox cProCheckBox1;        
        private CProLabel myToolLabel;        
        private CProLabel myToolLifeLabel;        
        private CProLineControl cProLineControl1;        
        private TableLayoutPanel myMainDialogPanel;        
        private CProGroupBox myReqiredToolsGB;        
        private CProGroupBox myMachineToolsGB;        
        private CProLabel myFunctionInforLabel;        
        private CProButton myDropToolButton;        
        private ToolTip myAddBtnToolTip;

        /// <summary>
        /// Set from a core resource string when the form is constructed, before any constructor
        /// body runs.
        /// </summary>
        private string myUserInfo = Core.UI.Common.CoreResources.Strings.FormMillingParameter_UserInforMsg;

        // Material GUID
        private string myMaterialGUID;

        /// <summary>
        /// Starts as false, as does myIsUserInput below, until code assigns it.
        /// </summary>
        private bool myToolPickEnabled;

        /// <summary>
        /// Like the other List and Dictionary fields here, this starts as an empty collection, so
        /// it is never null after construction.
        /// </summary>
        private List<CProLabel> myListRequiredToolMarkers = new List<CProLabel>();
        /// <summary>
        /// Null until assigned; nothing in this declaration loads the bitmaps.
        /// </summary>
        private Bitmap myErrorMarker, myOKMarker, myWarnMarker;
        private Dictionary<string, FlowLayoutPanel> myInfoPanels = new Dictionary<string, FlowLayoutPanel>();

        /// <summary>
        /// Declared as interfaces without initializers, so both stay null until a list is assigned.
        /// </summary>
        private IList<ToolInstanceItem> myToolInstancesList;
        private IList<ToolClassItem> myToolClassesList;

        // Tool type objects
        private IList<ToolDescriptorObject> myToolsNeeded;
        // Tool needed amount
        private IList<int> myToolsNeededAmount;

        private ToolHolderMagazine myToolHolder;
        private bool myIsUserInput;

        private List<CProCheckBox> myListToolHolders = new List<CProCheckBox>();
        private List<CProComboBox> myListComboBoxTool = new List<CProComboBox>();
        private List<CheckBox> myListMachineCheckBox = new List<CheckBox>();
        private List<CProProgressBar> myListToolLifeTime = new List<CProProgressBar>();
        private List<CProLabel> myListToolMarkers = new List<CProLabel>();        
        private List<CProLabel> myListToolLifeTimeLbl = new List<CProLabel>();

        /// <summary>
        /// Handlers are held as delegate fields rather than methods, so each one is null until a
        /// handler is assigned to it.
        /// </summary>
        private EventHandler<NewToolEventArgs> NewToolComboBoxToolCheckedChanged;        
        private EventHandler<SelectionChangedEventArgs> MyComboBox_SelectIndexChanged;        
        private EventHandler<EventArgs> myApply_Click;        
        private EventHandler<IdAndBoolEventArgs> myCheckMillingWidth_StatusChange;        
        private EventHandler<IdAndBoolEventArgs> myToolHolder_EnableStatusChange;        
        private EventHandler FormMillingParameter_HandleDestroyed;        
        private EventHandler myCheckMillingWidth_Click;        
        private EventHandler myDropTool_Click;        
        private EventHandler myDiscardToolBtn_Click;

        /// <summary>
        /// Center and border colors come in pairs for red, green and unknown. The first argument of
        /// Color.FromArgb is alpha, so each of these colors has alpha 1 out of 255.
        /// </summary>
        private Color myRedColorCenter = Color.FromArgb(1, 231, 111, 98);
        private Color myRedColorBorder = Color.FromArgb(1, 207, 104, 86);
        private Color myGreenColorCenter = Color.FromArgb(1, 101, 188, 97);
        private Color myGreenColorBorder = Color.FromArgb(1, 82, 152, 78);
        private Color myUnknownColorCenter = Color.FromArgb(1, 255, 254, 166);
        private Color myUnknownColorBorder = Color.FromArgb(1, 240, 236, 103);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // A true disposing value means an explicit Dispose call, so managed components are
            // released only in that case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs whether or not components existed, so the base view's cleanup always happens.
            base.Dispose(disposing);
        }
    }
}
