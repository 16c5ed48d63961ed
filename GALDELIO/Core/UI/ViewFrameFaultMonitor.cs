/*
 * A dockable window that holds one fault monitor panel filling its area, gives callers that panel
 * and its toolstrip, and translates its own title. The title key is set during component setup,
 * and the title is translated again whenever the window is shown in a language other than the last
 * one applied successfully.
 */
using System;
using TD.SandDock;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;
using System.Windows.Forms;
using GALDELIO.Core.FaultMonitor;

namespace GALDELIO.Core.UI
{
    public partial class ViewFrameFaultMonitor : UserDockableWindow, IControlWithToolstrip, ILocalizableForm
    {
        public ViewFrameFaultMonitor()
            : base()
        {
            InitializeComponent();
            // Set after the components are built, so every instance of this window carries the
            // same fixed Guid.
            Guid = new Guid("{1DEFF1DA-3FC4-4ae0-B20E-A6F114D1DB85}");
        }

        #region -- Components --

        /// <summary>
        /// Passes through the hosted panel's toolstrip instead of owning one.
        /// </summary>
        public ToolStrip Toolstrip
        {
            get { return myFaultMonitorViewPanel.Toolstrip; }
        }

        public FaultMonitorViewPanel FaultMonitorPanel
        {
            get { return myFaultMonitorViewPanel; }
        }

        #endregion

        #region ILocalizableForm members

        public string LocKey
        {
            get
            {
                return myLocKey;
            }

            set
            {
                myLocKey = value;
            }
        }

        public bool LocalizeObject()
        {
            // An empty key leaves Text unchanged, but the result still reports whether the current
            // Text counts as translated.
            if (myLocKey != string.Empty)
                Text = TranslationController.tr(myLocKey, this);
            return TranslationController.IsTranslated(myLocKey, Text);
        }

        // overriding virtual method, which is necessary for doing on-the-fly translation
        protected override void OnVisibleChanged(EventArgs theArgs)
        {
            base.OnVisibleChanged(theArgs);
            if (Visible)
            {
                // An empty myLangKey means no translation has succeeded yet, and it only changes
                // when LocalizeObject reports success, so a failed translation is tried again the
                // next time the window is shown.
                if (myLangKey.Equals(string.Empty) || !myLangKey.Equals(TranslationController.GetCurentLanguage()))
                {
                    if (LocalizeObject())
                    {
                        myLangKey = TranslationController.GetCurentLanguage();
                    }
                }
            }
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.myFaultMonitorViewPanel = new GALDELIO.Core.FaultMonitor.FaultMonitorViewPanel();
            this.SuspendLayout();
            // 
            // myFaultMonitorViewPanel
            // 
            this.myFaultMonitorViewPanel.Dock = DockStyle.Fill;
            this.myFaultMonitorViewPanel.IsActive = true;
            this.myFaultMonitorViewPanel.Location = new System.Drawing.Point(0, 0);
            this.myFaultMonitorViewPanel.Name = "myFaultMonitorViewPanel";
            this.myFaultMonitorViewPanel.Size = new System.Drawing.Size(784, 225);
            this.myFaultMonitorViewPanel.TabIndex = 0;
            // 
            // ViewFrameFaultMonitor
            // 
            this.Controls.Add(this.myFaultMonitorViewPanel);
            this.Name = "ViewFrameFaultMonitor";
            this.Size = new System.Drawing.Size(784, 225);
            this.LocKey = "LK_FAULTMON_TITLE";
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private FaultMonitorViewPanel myFaultMonitorViewPanel;

        /// <summary>
        /// Both start empty, and InitializeComponent replaces myLocKey with the title key.
        /// </summary>
        private string myLocKey = string.Empty;
        private string myLangKey = string.Empty;
    }
}
