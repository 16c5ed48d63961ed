using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using TD.SandDock;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// The main window of the application: the tool strip container with the dock containers of
    /// the views in its centre, the status bar with the operation messages and the progress, and
    /// the docking layout that is saved and restored with the custom layouts. The derived frames
    /// create the views (CreateViews) and place them in dock containers.
    /// </summary>
    public class FormMainFrame : Form
    {
        #region Attributes

        protected IDictionary<ViewType, DockControl> myViews = new Dictionary<ViewType, DockControl>();

        protected IDictionary<ViewType, ToolStripMenuItem> myViewMenuItems = new Dictionary<ViewType, ToolStripMenuItem>();

        protected ToolStripContainer myMainContainer;

        protected StatusStrip myStatusStrip;

        private ToolStripStatusLabel myOperationModeLbl;

        private ToolStripStatusLabel myStatusMessageLbl;

        private ToolStripProgressBar myProgressBar;

        private SandDockManager myDockManager;

        private StatusProgress myProgressable;

        private ViewType myActiveViewType = ViewType.Undefined;

        private string myLayoutSection = string.Empty;

        private static string ourCustomTitle;

        #endregion

        public FormMainFrame()
        {
            InitializeComponent();
        }

        #region Properties

        public IDictionary<ViewType, DockControl> Views { get { return myViews; } }

        /// <summary>
        /// The view that was activated last.
        /// </summary>
        public ViewType ActiveViewType { get { return myActiveViewType; } }

        /// <summary>
        /// The progress bar of the status bar.
        /// </summary>
        public IProgressable Progressable { get { return myProgressable; } }

        public bool StatusBarVisible
        {
            get { return myStatusStrip.Visible; }
            set { myStatusStrip.Visible = value; }
        }

        /// <summary>
        /// The operation that runs in the frame, null when none runs.
        /// </summary>
        public IOperationController CurrentOperationController { get; private set; }

        /// <summary>
        /// The customizable hot keys, asked first for every key pressed in the frame.
        /// </summary>
        public HotKeyController HotKeyController { get; set; }

        /// <summary>
        /// Called when the user changed the docking of the views.
        /// </summary>
        public EventHandler LayoutModifiedEventHandler { get; set; }

        #endregion

        public void AddHotKeyController(HotKeyController theHotKeyController)
        {
            HotKeyController = theHotKeyController;
        }

        public void SetActiveOperation(IOperationController theOperation)
        {
            CurrentOperationController = theOperation;
        }

        #region Initialization

        /// <summary>
        /// Readies the frame for the controllers that fill it (menus, tool strips, hot keys).
        /// </summary>
        public void InitializeComponents()
        {
            KeyPreview = true;
            myStatusMessageLbl.Text = string.Empty;
            myOperationModeLbl.Text = string.Empty;
        }

        /// <summary>
        /// Creates the views and puts them in their docking places.
        /// </summary>
        public void InitializeViews()
        {
            CreateViews();
        }

        /// <summary>
        /// The derived frames create their views and lay them out, then call this.
        /// </summary>
        public virtual void CreateViews()
        {
            UpdateDockWindows();
        }

        public void SetLayoutSection(string theSection)
        {
            myLayoutSection = theSection;
        }

        public void SetLayoutModifiedEventHandler(EventHandler theHandler)
        {
            LayoutModifiedEventHandler = theHandler;
        }

        #endregion

        #region Views

        public DockControl GetView(ViewType theViewType)
        {
            DockControl aView;
            return myViews.TryGetValue(theViewType, out aView) ? aView : null;
        }

        public ViewType GetViewType(DockControl theView)
        {
            foreach (KeyValuePair<ViewType, DockControl> aPair in myViews)
            {
                if (aPair.Value == theView)
                    return aPair.Key;
            }
            return ViewType.Undefined;
        }

        public void ClearViewMenuItems()
        {
            myViewMenuItems.Clear();
        }

        /// <summary>
        /// The menu item that shows or hides the view; it stays checked while the view is open.
        /// </summary>
        public void AddViewMenuItem(ViewType theViewType, ToolStripMenuItem theMenuItem)
        {
            myViewMenuItems[theViewType] = theMenuItem;
            updateViewMenuItems();
        }

        /// <summary>
        /// A view that is not available is closed and its menu item disabled.
        /// </summary>
        public void UpdateOperationsInView(bool theIsAvailable, ViewType theViewType)
        {
            DockControl aView = GetView(theViewType);
            if (aView != null && !theIsAvailable && aView.IsOpen)
                aView.Close();
            if (myViewMenuItems.ContainsKey(theViewType))
                myViewMenuItems[theViewType].Enabled = theIsAvailable;
        }

        public virtual void UpdateViewUnit()
        {
        }

        /// <summary>
        /// Translates the texts of the status bar and of the views.
        /// </summary>
        public void UpdateLanguage()
        {
            foreach (ToolStripItem anItem in myStatusStrip.Items)
            {
                if (anItem is ILocalizableForm)
                    ((ILocalizableForm)anItem).LocalizeObject();
            }
            UpdateDockWindows();
        }

        /// <summary>
        /// Translates the titles of the views (and their tab tool tips).
        /// </summary>
        public void UpdateDockWindows()
        {
            foreach (DockControl aView in myViews.Values)
            {
                if (aView is ILocalizableForm)
                    ((ILocalizableForm)aView).LocalizeObject();
            }
            UpdateSandocToolTips(this);
        }

        /// <summary>
        /// Gives every docked tab the full title of its window as tool tip.
        /// </summary>
        public static void UpdateSandocToolTips(Form theForm)
        {
            updateToolTips(theForm);
        }

        private static void updateToolTips(Control theParent)
        {
            foreach (Control aControl in theParent.Controls)
            {
                TabPage aPage = aControl as TabPage;
                if (aPage != null && aPage.Controls.Count == 1 && aPage.Controls[0] is DockControl)
                {
                    ((TabControl)aPage.Parent).ShowToolTips = true;
                    aPage.ToolTipText = aPage.Controls[0].Text;
                }
                updateToolTips(aControl);
            }
        }

        protected DockContainer createDockContainer(DockStyle theDockStyle)
        {
            DockContainer aContainer = new DockContainer { Manager = myDockManager, Dock = theDockStyle };
            myMainContainer.ContentPanel.Controls.Add(aContainer);
            // WinForms docks in reverse z-order: the centre goes to the front, so it takes the room the edges leave
            if (theDockStyle == DockStyle.Fill)
                aContainer.BringToFront();
            return aContainer;
        }

        protected virtual void onViewActivated(object theSender, DockControlEventArgs theArgs)
        {
            myActiveViewType = GetViewType(theArgs.DockControl);
        }

        private void onDockingChanged(object theSender, EventArgs theArgs)
        {
            updateViewMenuItems();
            LayoutModifiedEventHandler?.Invoke(this, theArgs);
        }

        private void updateViewMenuItems()
        {
            foreach (KeyValuePair<ViewType, ToolStripMenuItem> aPair in myViewMenuItems)
            {
                DockControl aView = GetView(aPair.Key);
                if (aView != null)
                    aPair.Value.Checked = aView.IsOpen;
            }
        }

        #endregion

        #region Layout

        /// <summary>
        /// The docking of the views and the column layouts of the views, as one text.
        /// </summary>
        public string GetLayout()
        {
            XElement aLayout = new XElement("mainframe", XElement.Parse(myDockManager.GetLayout()));
            foreach (KeyValuePair<ViewType, string> aPair in getCustomViewLayouts())
                aLayout.Add(new XElement("view", new XAttribute("type", aPair.Key), aPair.Value ?? string.Empty));
            return aLayout.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Restores a layout written by GetLayout.
        /// </summary>
        public virtual void SetLayout(string theLayout)
        {
            XElement aLayout = XElement.Parse(theLayout);
            foreach (XElement aDocking in aLayout.Elements("layout"))
                myDockManager.SetLayout(aDocking.ToString());
            Dictionary<ViewType, string> aViewLayouts = new Dictionary<ViewType, string>();
            foreach (XElement aView in aLayout.Elements("view"))
                aViewLayouts[(ViewType)Enum.Parse(typeof(ViewType), (string)aView.Attribute("type"))] = aView.Value;
            setCustomViewLayouts(aViewLayouts);
            updateViewMenuItems();
        }

        /// <summary>
        /// Restores only the docking of the views (a text written by GetLayout); an empty text
        /// leaves it as it is.
        /// </summary>
        public void SetDockState(string theDockState)
        {
            if (string.IsNullOrEmpty(theDockState))
                return;
            foreach (XElement aDocking in XElement.Parse(theDockState).DescendantsAndSelf("layout"))
                myDockManager.SetLayout(aDocking.ToString());
            updateViewMenuItems();
        }

        /// <summary>
        /// Restores the window geometry "x;y;width;height;state" (state as FormWindowState).
        /// </summary>
        public void SetLocationSize(string theGeometry)
        {
            if (string.IsNullOrEmpty(theGeometry))
                return;
            string[] aParts = theGeometry.Split(';');
            if (aParts.Length < 4)
                return;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(int.Parse(aParts[0]), int.Parse(aParts[1]));
            Size = new Size(int.Parse(aParts[2]), int.Parse(aParts[3]));
            if (aParts.Length > 4)
                WindowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), aParts[4]);
        }

        /// <summary>
        /// The window geometry as SetLocationSize reads it (the normal bounds while minimized or
        /// maximized).
        /// </summary>
        public string GetLocationSize()
        {
            Rectangle aBounds = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
            return string.Join(";", aBounds.X, aBounds.Y, aBounds.Width, aBounds.Height,
                WindowState == FormWindowState.Minimized ? FormWindowState.Normal : WindowState);
        }

        protected virtual IDictionary<ViewType, string> getCustomViewLayouts()
        {
            return new Dictionary<ViewType, string>();
        }

        protected virtual void setCustomViewLayouts(IDictionary<ViewType, string> theLayouts)
        {
        }

        #endregion

        #region Status bar and title

        public void SetStatusMessage(string theMessage)
        {
            myStatusMessageLbl.Text = theMessage ?? string.Empty;
        }

        /// <summary>
        /// Shows the mode of the running operation; with theIsHidden the mode field is cleared.
        /// </summary>
        public void SetOperationModeMessage(string theMessage, bool theIsHidden)
        {
            myOperationModeLbl.Text = theIsHidden ? string.Empty : theMessage;
            myOperationModeLbl.Visible = !theIsHidden;
        }

        public void ToggleStatusBarVisibility(ref bool theIsVisible)
        {
            StatusBarVisible = !StatusBarVisible;
            theIsVisible = StatusBarVisible;
        }

        /// <summary>
        /// Lays the status bar out again after its items changed.
        /// </summary>
        public void UpdateStatusBar()
        {
            myStatusStrip.PerformLayout();
            myStatusStrip.Refresh();
        }

        /// <summary>
        /// Shows the custom title, or the application and the document, in the title bar.
        /// </summary>
        public void UpdateMainFrameName()
        {
            if (!string.IsNullOrEmpty(ourCustomTitle))
                Text = ourCustomTitle;
            else if (MainFrameNameUpdating != null)
                MainFrameNameUpdating(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised when the title is to show the application and the document (the logic controller
        /// writes it).
        /// </summary>
        public event EventHandler MainFrameNameUpdating;

        /// <summary>
        /// A title that replaces the application name in the window title.
        /// </summary>
        public static void SetCustomTitle(string theTitle)
        {
            ourCustomTitle = theTitle;
        }

        #endregion

        #region Keys

        /// <summary>
        /// The hot keys act first; the special keys act in the main window, except while a text is
        /// edited.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message theMessage, Keys theKeyData)
        {
            if (HotKeyController != null && HotKeyController.TriggerKeys(ref theMessage, theKeyData))
                return true;
            Control aFocused = ActiveControl;
            while (aFocused is ContainerControl && ((ContainerControl)aFocused).ActiveControl != null)
                aFocused = ((ContainerControl)aFocused).ActiveControl;
            if (!(aFocused is TextBoxBase) && KeyManager.Instance.HandleKey(this, theKeyData))
                return true;
            return base.ProcessCmdKey(ref theMessage, theKeyData);
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.myMainContainer = new System.Windows.Forms.ToolStripContainer();
            this.myStatusStrip = new System.Windows.Forms.StatusStrip();
            this.myStatusMessageLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.myOperationModeLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.myProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.myDockManager = new TD.SandDock.SandDockManager();
            this.myMainContainer.SuspendLayout();
            this.myStatusStrip.SuspendLayout();
            this.SuspendLayout();
            //
            // myMainContainer
            //
            this.myMainContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myMainContainer.Name = "myMainContainer";
            //
            // myStatusStrip
            //
            this.myStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.myStatusMessageLbl,
            this.myOperationModeLbl,
            this.myProgressBar});
            this.myStatusStrip.Name = "myStatusStrip";
            this.myStatusMessageLbl.Name = "myStatusMessageLbl";
            this.myStatusMessageLbl.Spring = true;
            this.myStatusMessageLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myOperationModeLbl.Name = "myOperationModeLbl";
            this.myProgressBar.Name = "myProgressBar";
            this.myProgressBar.Visible = false;
            //
            // myDockManager
            //
            this.myDockManager.OwnerForm = this;
            this.myDockManager.DockControlActivated += (s, e) => onViewActivated(s, e);
            this.myDockManager.LayoutChanged += onDockingChanged;
            //
            // FormMainFrame
            //
            this.Controls.Add(this.myMainContainer);
            this.Controls.Add(this.myStatusStrip);
            this.Name = "FormMainFrame";
            this.myProgressable = new StatusProgress(this.myProgressBar);
            this.myStatusStrip.ResumeLayout(false);
            this.myStatusStrip.PerformLayout();
            this.myMainContainer.ResumeLayout(false);
            this.myMainContainer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// The progress of a long operation in the status bar.
        /// </summary>
        private sealed class StatusProgress : IProgressable
        {
            private readonly ToolStripProgressBar myBar;
            private string myTitle = string.Empty;

            public StatusProgress(ToolStripProgressBar theBar) { myBar = theBar; }

            public void Reset(string theOperationName, int theMaxValue)
            {
                myTitle = theOperationName;
                myBar.Maximum = Math.Max(theMaxValue, 1);
                myBar.Value = 0;
                myBar.ToolTipText = theOperationName;
                myBar.Visible = true;
            }

            public void Reset()
            {
                myBar.Value = 0;
                myBar.Visible = false;
            }

            public void SetValue(int theValue)
            {
                myBar.Value = Math.Max(myBar.Minimum, Math.Min(theValue, myBar.Maximum));
            }

            public string GetTitle() { return myTitle; }
        }
    }
}
