/*
 * Provides a dockable window whose only content is a tree view that fills it and allows extended
 * multi-selection. Pressing Escape clears the shared selection through UILogicController, and each
 * visibility change copies the application-wide wait-cursor flag onto the tree. LocalizeObject
 * takes the window title as the translation key when no key is set, translates the title, and then
 * has the tree view localize itself.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using System.Drawing;
using TD.SandDock;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// ViewFrameData
    /// </summary>
    public class ViewFrameData : UserDockableWindow, ILocalizableForm
    {

        #region - Constructor -
        /// <summary>
        /// Constructor
        /// </summary>
        public ViewFrameData()
        {
            // InitializeComponent creates myTreeView, so it must run before the selection mode is
            // set.
            InitializeComponent();
            myTreeView.SupportedSelectionMode = SelectionMode.MultiExtended;

            // The Guid(string) constructor throws if CAppModel.CurrentGuid is not a valid GUID
            // string.
            Guid = new Guid(CAppModel.CurrentGuid);
            // An empty key tells LocalizeObject to adopt the current window text as the key on its
            // first call.
            myLocKey = string.Empty;

        }
        #endregion Constructor. 

        #region - Properties -

        public CProTreeView TreeView
        {
            get { return myTreeView; }
        }

        public CProTreeView GetContainedDataTreeView()
        {
            return myTreeView;
        }
        #endregion props

        #region Processing keys
        /// <summary>
        /// Processes the cmd key.
        /// </summary>
        protected override bool ProcessCmdKey(
                 ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                UILogicController.SelectionController.ClearSelected();
            }


            // Escape is not consumed here: after the selection is cleared, the key still goes to
            // the base handler.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        protected override void OnVisibleChanged(System.EventArgs theArgs)
        {
            // The flag is copied only when visibility changes, so a later change to
            // Application.UseWaitCursor reaches the tree only at the next show or hide.
            myTreeView.UseWaitCursor = Application.UseWaitCursor;

            base.OnVisibleChanged(theArgs);
        }
        #region - Implementation of ILocalizableForm -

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
        /// <summary>
        /// Localizes this instance.
        /// </summary>
        /// <returns>true, if localization was successful, otherwise false.</returns>
        public bool LocalizeObject()
        {
            bool _bLocalized = false;

            // The key is taken from Text only while no key is set, so later calls keep translating
            // from the untranslated title rather than from text that is already translated.
            if (LocKey == String.Empty &&
                this.Text != String.Empty &&
                this.Text != "<placeholder>")
            {
                LocKey = this.Text;
            }

            if (LocKey != String.Empty)
            {
                this.Text = TranslationController.tr(LocKey, this);
            }

            _bLocalized = TranslationController.IsTranslated(LocKey, this.Text);

            // A localization failure in the tree view makes the result false, even if the title
            // was translated.
            if (!TreeView.LocalizeObject(this))
            {
                _bLocalized = false;
            }

            return _bLocalized;
        }
        #endregion


#region Windows Forms Designer Generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            myTreeView = new CProTreeView();
            this.SuspendLayout(); 
						// myTreeView
						myTreeView.Dock = DockStyle.Fill;
						myTreeView.Location = new System.Drawing.Point(0, 0);
						myTreeView.Name = "myTreeView";
						myTreeView.Size = new Size(250, 400);
						myTreeView.TabIndex = 5;
						this.Controls.Add(myTreeView); 
						// ViewFrameData
						this.Name = "ViewFrameData";
						this.ResumeLayout(false);

				}

				#endregion

        #region Member Variables

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private CProTreeView myTreeView;
        /// <summary>
        /// Holds the translation key; it stays empty until it is set or adopted from the window
        /// text.
        /// </summary>
        private string myLocKey;
        #endregion members

        #region - IDisposable Members -

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
