// Stand-in for TD.SandDock (commercial docking-window library): the docked window, its two kinds
// and the enums and event arguments the program uses. A window sits as a tab in a layout system of a
// DockContainer, or floats in a tool form of its own; it opens, closes, floats and reports its state.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TD.SandDock
{
    public enum DockSituation { None, Docked, Document, Floating }

    public enum WindowOpenMethod { OnScreen, OnScreenActivate, OnScreenFloating }

    public enum DockControlCloseAction { HideOnly, Dispose }

    public class DockControlEventArgs : EventArgs
    {
        public DockControlEventArgs(DockControl theDockControl) { DockControl = theDockControl; }
        public DockControl DockControl { get; }
    }

    public class DockControlClosingEventArgs : CancelEventArgs
    {
        public DockControlClosingEventArgs(DockControl theDockControl) { DockControl = theDockControl; }
        public DockControl DockControl { get; }
    }

    public delegate void DockControlClosingEventHandler(object sender, DockControlClosingEventArgs e);

    public class DockControl : ContainerControl
    {
        private DockSituation mySituation = DockSituation.None;
        private Form myFloatingForm;

        public Guid Guid { get; set; } = Guid.NewGuid();
        public DockControlCloseAction CloseAction { get; set; }
        public bool PersistState { get; set; } = true;
        public Image TabImage { get; set; }

        public DockSituation DockSituation => mySituation;
        public bool IsOpen => mySituation != DockSituation.None;

        public event DockControlClosingEventHandler Closing;

        /// <summary>The tab group the window belongs to (set when a layout system takes it in).</summary>
        internal ControlLayoutSystem LayoutSystem { get; set; }
        internal TabPage Page { get; set; }
        internal SandDockManager Manager => LayoutSystem?.Container?.Manager;

        public void Open() { Open(WindowOpenMethod.OnScreen); }

        /// <summary>Shows the window in its tab group (floating when it has none, or when asked), a window
        /// hidden before (Control.Hide) too; OnScreenActivate also gives it the focus. Any other value opens
        /// it as OnScreen does.</summary>
        public void Open(WindowOpenMethod theMethod)
        {
            Visible = true;
            if (theMethod == WindowOpenMethod.OnScreenFloating || LayoutSystem == null)
                openFloating();
            else
            {
                closeFloatingForm();
                LayoutSystem.Show(this);
                mySituation = LayoutSystem is DocumentLayoutSystem ? DockSituation.Document : DockSituation.Docked;
                LayoutSystem.Container?.UpdateVisibility();
            }
            Manager?.OnLayoutChanged();
            if (theMethod == WindowOpenMethod.OnScreenActivate)
                Activate();
        }

        /// <summary>Brings the window to the front (opening it first) and reports it as the active one.</summary>
        public void Activate()
        {
            if (!IsOpen)
                Open(WindowOpenMethod.OnScreen);
            if (mySituation == DockSituation.Floating)
                myFloatingForm.Activate();
            else
                LayoutSystem.Show(this);
            Focus();
            Manager?.OnDockControlActivated(this);
        }

        /// <summary>Asks the Closing handlers, then takes the window off the screen; CloseAction.Dispose
        /// also disposes it.</summary>
        public void Close()
        {
            DockControlClosingEventArgs anArgs = new DockControlClosingEventArgs(this);
            Closing?.Invoke(this, anArgs);
            if (anArgs.Cancel)
                return;
            closeFloatingForm();
            LayoutSystem?.Hide(this);
            mySituation = DockSituation.None;
            if (Manager != null && Manager.ActiveControl == this)
                Manager.ActiveControl = null;
            LayoutSystem?.Container?.UpdateVisibility();
            Manager?.OnLayoutChanged();
            if (CloseAction == DockControlCloseAction.Dispose)
                Dispose();
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            Manager?.OnDockControlActivated(this);
        }

        private void openFloating()
        {
            if (mySituation == DockSituation.Floating)
                return;
            LayoutSystem?.Hide(this);
            myFloatingForm = new Form
            {
                FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false, Text = Text,
                ClientSize = Size.Width > 0 && Size.Height > 0 ? Size : new Size(300, 200),
                Owner = Manager?.OwnerForm, StartPosition = FormStartPosition.CenterParent
            };
            Dock = DockStyle.Fill;
            myFloatingForm.Controls.Add(this);
            myFloatingForm.FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Close(); } };
            myFloatingForm.Activated += (s, e) => Manager?.OnDockControlActivated(this);
            mySituation = DockSituation.Floating;
            LayoutSystem?.Container?.UpdateVisibility();
            myFloatingForm.Show();
        }

        private void closeFloatingForm()
        {
            if (myFloatingForm == null)
                return;
            Form aForm = myFloatingForm;
            myFloatingForm = null;
            aForm.Controls.Remove(this);
            aForm.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                closeFloatingForm();
            base.Dispose(disposing);
        }
    }

    /// <summary>A tool window (docks at the edges of the main form).</summary>
    public class UserDockableWindow : DockControl { }

    /// <summary>A document window (docks in the document area of the main form).</summary>
    public class UserTabbedDocument : DockControl { }
}
