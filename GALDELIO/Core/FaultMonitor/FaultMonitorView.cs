/*
 * Shows fault entries in a DataGridView that runs in virtual mode, so the CellValueNeeded and
 * CellValuePushed handlers supply row values instead of the cells storing them. The constructor
 * loads four 16-pixel status icons and applies base grid options. It then builds twelve fixed
 * columns at the positions given by the column-index constants, and creates the settings object
 * before the model that takes it by reference. GetColumnsArrangement saves the column layout as
 * text, and SetColumnsArrangement restores it, switching to the UI thread when needed. One lock,
 * shared by all instances, serializes subscriptions to the two public events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using GALDELIO.Core.Client;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.FaultMonitor
{
    public partial class FaultMonitorView : DataGridView, ILocalizable
    {
        #region member variables

        // global available object for locking
        private static object myLockObj = new object();
        private IContainer components = null;
        /// <summary>
        /// Set to true once InitComponents has created the hidden font sizer.
        /// </summary>
        private bool mySizerAvailable;
        /// <summary>
        /// contains the accepted Icon
        /// </summary>
        private Icon myAcceptedIcon;
        /// <summary>
        /// contains the fault Icon
        /// </summary>
        private Icon myFaultIcon;
        /// <summary>
        /// contains the warning Icon
        /// </summary>
        private Icon myWarningIcon;
        /// <summary>
        /// contains the information Icon
        /// </summary>
        private Icon myInformationIcon;
        /// <summary>
        /// contains the FaultMonitorFontSizer 
        /// </summary>
        private FaultMonitorFontSizer myFaultMonitorFontSizer;
        /// <summary>
        /// contains the DataModel
        /// </summary>
        private FaultMonitorModel myDataModel;
        /// <summary>
        /// contains the current Settings
        /// </summary>
        private FaultMonitorSettings myCurrentSettings;
        /// <summary>
        /// contains the current timespan of update
        /// </summary>
        private DateTime myTimer;
        /// <summary>
        /// Localized string used as the name of the icon column, while its header text stays empty;
        /// it is read in the constructor before InitComponents needs it.
        /// </summary>
        private string iconColumnName;
        public bool ShowZoomView;
        /// <summary>
        /// flag to stop sending all faults in single thread mode
        /// </summary>
        private bool myAbortSendingAllFaults;

        #endregion

        #region define CongfiParmeters

        /// <summary>
        /// Positions of the twelve grid columns, 0 to 11. InitComponents inserts the columns in
        /// exactly this order, GetColumnsArrangement walks indices 0 to ACCEPT_TIME_COL, and
        /// setColumnArrangement stops at 12 entries, so adding a column means changing all of these
        /// together.
        /// </summary>
        public const int ICON_COL = 0;
		public const int CLIENT_ID_COL = 1;
		public const int CLIENT_DESC_COL = 2;
		public const int UNIT_ID_COL = 3;
		public const int UNIT_DESC_COL = 4;
		public const int FAULT_ID_COL = 5;
		public const int FAULT_TYPE_COL = 6;
		public const int FAULT_TIME_COL = 7;
		public const int FAULT_CODE_COL = 8;
		public const int FAULT_DESC_COL = 9;
        public const int ACCEPT_COL = 10;
        public const int ACCEPT_TIME_COL = 11;

        #endregion

        #region delegates

        /// <summary>
        /// Backing delegates for the explicit event accessors below; they stay null until the first
        /// handler is added.
        /// </summary>
        private EventHandler FaultDataChangedEvent;
        private EventHandler<InfoEventArgs> OnInfoEventHandler;

        #endregion

        #region events

        /// <summary>
        /// Event for chaning fault data (new fault set)
        /// </summary>
        public event EventHandler FaultDataChanged
        {
            add
            {
                // The lock is static, so add and remove calls on any view instance wait for each
                // other, and two threads subscribing at once cannot lose a handler in the
                // read-combine-write sequence.
                lock (myLockObj)
                {
                    // Delegate.Combine accepts a null first argument, so the first subscriber
                    // simply becomes the whole delegate.
                    FaultDataChangedEvent = (EventHandler)Delegate.Combine(FaultDataChangedEvent, value);
                }
            }
            remove
            {
                lock (myLockObj)
                {
                    // Delegate.Remove drops the last matching occurrence and yields null when no
                    // handler is left; removing a handler that was never added leaves the list
                    // unchanged.
                    FaultDataChangedEvent = (EventHandler)Delegate.Remove(FaultDataChangedEvent, value);
                }
            }
        }

        /// <summary>
        /// Event is called during function call
        /// </summary>
        public event EventHandler<InfoEventArgs> OnInfo
        {
            add
            {
                // Uses the same static lock as FaultDataChanged, so both events share one critical
                // section.
                lock (myLockObj)
                {
                    OnInfoEventHandler = (EventHandler<InfoEventArgs>)Delegate.Combine(OnInfoEventHandler, value);
                }
            }
            remove
            {
                lock (myLockObj)
                {
                    OnInfoEventHandler = (EventHandler<InfoEventArgs>)Delegate.Remove(OnInfoEventHandler, value);
                }
            }
        }

        #endregion

        #region user defined functions

        /// <summary>
        /// destroys the used resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The container is only disposed on an explicit Dispose call, not from a finalizer,
            // where other managed objects must not be touched.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// initialize the object - FaultView
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();

            this.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.BackgroundColor = SystemColors.Window;
            this.MultiSelect = false;
            this.RowHeadersVisible = false;
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.MouseClick += new MouseEventHandler(this.FaultMonitorViewMouseClick);

            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// constructor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FaultMonitorView()
        {
            // Each icon is taken from its resource at 16 by 16 pixels so it fits a row without
            // scaling, since the icon column uses Normal layout.
            this.myAcceptedIcon = new Icon(Icons.accepted16, 16, 16);
            this.myFaultIcon = new Icon(Icons.attention_red, 16, 16);
            this.myWarningIcon = new Icon(Icons.attention_orange, 16, 16);
            this.myInformationIcon = new Icon(Icons.info, 16, 16);

            // Must be set before InitComponents, which names the icon column from it.
            this.iconColumnName = Strings.stringsColumnIconHeader;

            // InitializeComponent sets the base grid options first; InitComponents then builds the
            // columns, the settings and the model.
            InitializeComponent();
            InitComponents();

            // Virtual mode is switched on after the columns exist; from here the grid asks for
            // every displayed value through CellValueNeeded instead of keeping it in cells.
            this.VirtualMode = true;

            // Without these handlers a virtual-mode grid would show empty cells.
            this.CellValueNeeded += new DataGridViewCellValueEventHandler(this.onCellValueNeeded);
            this.CellValuePushed += new DataGridViewCellValueEventHandler(this.onCellValuePushed);


            // Cleared so that sending all faults is not treated as aborted before it starts.
            this.myAbortSendingAllFaults = false;
        }

        /// <summary>
        /// initialize the columns and the helper objects of the FaultView
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitComponents()
        {
            // font sizer, hidden at start
            this.myFaultMonitorFontSizer = new FaultMonitorFontSizer();
            // Parenting the sizer to the grid places it inside the grid; it stays hidden until
            // something makes it visible.
            this.myFaultMonitorFontSizer.Parent = this;
            this.myFaultMonitorFontSizer.Visible = false;
            this.mySizerAvailable = true;

            // don't allow user to add new rows manually
            this.AllowUserToAddRows = false;

            // hide delete row button
            this.AllowUserToDeleteRows = false;

            this.AllowUserToOrderColumns = true;

            this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

            this.ReadOnly = true;
            // All columns size to their content, except the accept time column, which overrides
            // this with Fill.
            this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;

            this.myCurrentSettings = new FaultMonitorSettings();
            // The settings object must exist before the model is built, because the model receives
            // this field by reference.
            this.myDataModel = new FaultMonitorModel(ref this.myCurrentSettings);

            // two plain columns, later used for fault type and accept state
            this.ColumnCount = 2;

            // Information icon column
            DataGridViewImageColumn iconColumn = new DataGridViewImageColumn();
            iconColumn.Name = iconColumnName;
            iconColumn.HeaderText = "";
            iconColumn.ImageLayout = DataGridViewImageCellLayout.Normal;
            // Inserting at index 0 pushes the two plain columns made by ColumnCount to indices 1
            // and 2; each later insert pushes them further right.
            this.Columns.Insert(ICON_COL, iconColumn);

            // Client identification column
            CProDataGridViewTextBoxColumn theClientIDColumn = new CProDataGridViewTextBoxColumn();
            theClientIDColumn.Name = FaultEntry.ClientIDName;
            theClientIDColumn.HeaderText = FaultEntry.ClientIDName;
            this.Columns.Insert(CLIENT_ID_COL, theClientIDColumn);

            // Client description column
            CProDataGridViewTextBoxColumn theClientDescriptionColumn = new CProDataGridViewTextBoxColumn();
            theClientDescriptionColumn.Name = FaultEntry.ClientDescriptionName;
            theClientDescriptionColumn.HeaderText = FaultEntry.ClientDescriptionName;
            this.Columns.Insert(CLIENT_DESC_COL, theClientDescriptionColumn);

            // Unit identifiaction column
            CProDataGridViewTextBoxColumn theUnitIDColumn = new CProDataGridViewTextBoxColumn();
            theUnitIDColumn.Name = FaultEntry.UnitIDName;
            theUnitIDColumn.HeaderText = FaultEntry.UnitIDName;
            this.Columns.Insert(UNIT_ID_COL, theUnitIDColumn);

            // Unit description column
            CProDataGridViewTextBoxColumn theUnitDescriptionColumn = new CProDataGridViewTextBoxColumn();
            theUnitDescriptionColumn.Name = FaultEntry.UnitDescriptionName;
            theUnitDescriptionColumn.HeaderText = FaultEntry.UnitDescriptionName;
            this.Columns.Insert(UNIT_DESC_COL, theUnitDescriptionColumn);

            // Fault Identification column
            CProDataGridViewTextBoxColumn theFaultIDColumn = new CProDataGridViewTextBoxColumn();
            theFaultIDColumn.Name = FaultEntry.FaultIDName;
            theFaultIDColumn.HeaderText = FaultEntry.FaultIDName;
            this.Columns.Insert(FAULT_ID_COL, theFaultIDColumn);

            // Fault type column
            this.Columns[FAULT_TYPE_COL].Name = FaultEntry.FaultTypeName;
            // The six inserts at indices 0 to 5 pushed the first plain column to index 6, which is
            // how Columns[FAULT_TYPE_COL] above found and renamed it; from here it is reached by
            // its new name and hidden.
            this.Columns[FaultEntry.FaultTypeName].HeaderText = FaultEntry.FaultTypeName;
            this.Columns[FaultEntry.FaultTypeName].Visible = false;

            // Fault time column
            CProDataGridViewTextBoxColumn theFaultTimeColumn = new CProDataGridViewTextBoxColumn();
            theFaultTimeColumn.Name = FaultEntry.FaultTimeName;
            theFaultTimeColumn.HeaderText = FaultEntry.FaultTimeName;
            // Inserting at 7 pushes the second plain column from 7 to 8; the next two inserts move
            // it on to 10.
            this.Columns.Insert(FAULT_TIME_COL, theFaultTimeColumn);

            // Fault code column
            CProDataGridViewTextBoxColumn theFaultCodeColumn = new CProDataGridViewTextBoxColumn();
            theFaultCodeColumn.Name = FaultEntry.FaultCodeName;
            theFaultCodeColumn.HeaderText = FaultEntry.FaultCodeName;
            this.Columns.Insert(FAULT_CODE_COL, theFaultCodeColumn);

            // Fault description column
            CProDataGridViewTextBoxColumn theFaultDescriptionColumn = new CProDataGridViewTextBoxColumn();
            theFaultDescriptionColumn.Name = FaultEntry.FaultDescriptionName;
            theFaultDescriptionColumn.HeaderText = FaultEntry.FaultDescriptionName;
            this.Columns.Insert(FAULT_DESC_COL, theFaultDescriptionColumn);

            // Fault is accepted column
            this.Columns[ACCEPT_COL].Name = FaultEntry.IsAcceptedName;
            // After the inserts at 7, 8 and 9 the second plain column sits at index 10, so
            // Columns[ACCEPT_COL] above renamed it; like the fault type column it is hidden.
            this.Columns[FaultEntry.IsAcceptedName].HeaderText = FaultEntry.IsAcceptedName;
            this.Columns[FaultEntry.IsAcceptedName].Visible = false;

            // Fault accepted time column
            CProDataGridViewTextBoxColumn theFaultAcceptedTimeColumn = new CProDataGridViewTextBoxColumn();
            theFaultAcceptedTimeColumn.Name = FaultEntry.AcceptTimeName;
            theFaultAcceptedTimeColumn.HeaderText = FaultEntry.AcceptTimeName;
            // Fill makes this last column take the leftover grid width instead of sizing to its
            // cells.
            theFaultAcceptedTimeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // This insert lands at index 11, giving twelve columns in total.
            this.Columns.Insert(ACCEPT_TIME_COL, theFaultAcceptedTimeColumn);
        }

        /// <summary>
        /// get column arrangement from faultmonitor
        /// </summary>
        /// <returns>Arrangement in string representation</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetColumnsArrangement()
        {
            string arrangement;

            // save column arrangement
            arrangement = string.Empty;
            // Walks the columns by index 0 to 11, so entries follow column index, not the order
            // shown on screen.
            for (int i = 0; i < ACCEPT_TIME_COL + 1; i++)
            {
                // Each column adds [Visible;DisplayIndex;Width]|, so a visible column shown first
                // and 22 pixels wide gives [True;0;22]|; a bool prints as True or False, which
                // Convert.ToBoolean reads back.
                arrangement = arrangement + "[" + Columns[i].Visible + ";" + Columns[i].DisplayIndex + ";" + Columns[i].Width + "]|";
            }
            return arrangement;
        }

        /// <summary>
        /// set column arrangement to faultmonitor
        /// </summary>
        /// <returns>Arrangement in string representation</returns>  
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetColumnsArrangement(string theColumnOrder)
        {
            FaultMonitorView.setColumnDelegate SetColumnDelegate;

            // Control members must be used on the thread that owns the handle, so calls from other
            // threads go through Invoke, which blocks until the UI thread has run
            // setColumnArrangement.
            if (this.InvokeRequired == true)
            {
                SetColumnDelegate = new FaultMonitorView.setColumnDelegate(this.setColumnArrangement);
                this.Invoke(SetColumnDelegate, theColumnOrder);
            }
            else
                // is the same context, so we can invoke the function so the same thread
                this.setColumnArrangement(theColumnOrder);

            return;
        }

        /// <summary>
        /// set column arrangement to faultmonitor
        /// </summary>
        /// <returns>Arrangement in string representation</returns>  
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setColumnArrangement(string theColumnOrder)
        {
            // Splitting on the brackets and the bar with empty entries removed turns
            // [True;0;22]|[False;6;50]| into True;0;22 and False;6;50.
            string[] tdata = theColumnOrder.Split(new char[3] { '[', ']', '|' }, StringSplitOptions.RemoveEmptyEntries);
            string[] temp1;

            // Entries map to columns by position; at most 12 are applied, and with fewer entries
            // the remaining columns keep their current state.
            for (int i = 0; i < tdata.Length && i < 12; i++)
            {
                // Each entry needs three parts. A missing part throws IndexOutOfRangeException,
                // and a part that is not a bool or a number throws FormatException; either way,
                // columns handled before it stay changed.
                temp1 = tdata[i].Split(';');
                this.Columns[i].Visible = Convert.ToBoolean(temp1[0]);
                this.Columns[i].DisplayIndex = Convert.ToInt32(temp1[1]);
                this.Columns[i].Width = Convert.ToInt32(temp1[2]);
            }
        }

        #endregion

    }
}
