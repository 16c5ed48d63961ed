using System;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.Core.UI.Common.CoreResources.Forms
{
    /// <summary>
    /// Form of the kit: its controls stand on the main panel; its title and controls are translated by key when it is
    /// loaded; a form or control is localizable unless set false (the forms' designer code gives most controls a key
    /// and no flag, and sets false where its texts come from the code).
    /// </summary>
    public class CProBaseForm : Form, ILocalizableForm
    {
        public Panel myBaseMainPanel;

        public CProBaseForm()
        {
            myBaseMainPanel = new MainPanel { Dock = DockStyle.Fill, Name = "myBaseMainPanel", AutoSize = true };
            Controls.Add(myBaseMainPanel);
            CloseIconVisible = true;
        }

        /// <summary>A form of the kit with its border and style, translated by key if localizable.</summary>
        public CProBaseForm(bool theIsLocalizable, FormBorderStyle theBorderStyle, FormStyle theStyle, System.Drawing.Icon theIcon) : this()
        {
            IsLocalizable = theIsLocalizable;
            FormBorderStyle = theBorderStyle;
            Style = theStyle;
            if (theIcon != null) Icon = theIcon;
        }

        public FormStyle Style { get; set; }

        public string LocKey { get; set; }
        public string LangKey { get { return LocKey; } set { LocKey = value; } }
        public bool IsLocalizable { get; set; } = true;
        public bool IsMainForm { get; set; }
        public bool CloseIconVisible { get { return ControlBox; } set { ControlBox = value; } }
        public bool MaximizeIconVisible { get { return MaximizeBox; } set { MaximizeBox = value; } }
        public bool MinimizeIconVisible { get { return MinimizeBox; } set { MinimizeBox = value; } }
        public bool Resizable { get { return FormBorderStyle == FormBorderStyle.Sizable; } set { FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedDialog; } }

        /// <summary>The user closed the form by its close box.</summary>
        public event EventHandler<EventArgs> CloserPressed;

        protected override void OnLoad(EventArgs e)
        {
            CProStyleManager.RegisterForm(this);
            if (IsLocalizable) LocalizeObject();
            base.OnLoad(e);
        }

        /// <summary>
        /// The title-bar closer raises CloserPressed instead of closing; its handler closes the window
        /// when closing is allowed. A Close() from code does not raise it.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x0112 && ((int)m.WParam & 0xFFF0) == 0xF060 && CloserPressed != null)
            {
                CloserPressed(this, EventArgs.Empty);
                return;
            }
            base.WndProc(ref m);
        }

        public virtual bool LocalizeObject()
        {
            if (!string.IsNullOrEmpty(LocKey)) Text = CoreTranslation.GetTranslation(LocKey, this, Text);
            return localize(Controls);
        }

        private bool localize(Control.ControlCollection theControls)
        {
            bool isLocalized = true;
            foreach (Control aControl in theControls)
            {
                ILocalizable aLocalizable = aControl as ILocalizable;
                if (aLocalizable != null) isLocalized &= aLocalizable.LocalizeObject(this);
                isLocalized &= localize(aControl.Controls);
            }
            return isLocalized;
        }

        /// <summary>The title bar (caption) is shown; without it the form has no border.</summary>
        public bool CaptionVisible { get { return FormBorderStyle != FormBorderStyle.None; } set { if (!value) FormBorderStyle = FormBorderStyle.None; else if (FormBorderStyle == FormBorderStyle.None) FormBorderStyle = FormBorderStyle.Sizable; } }

        public string LookupKey { get { return LocKey; } set { LocKey = value; } }
        public string SettingsKey { get; set; }

        /// <summary>
        /// The main panel counts with its size in the preferred size of a form that sizes itself (AutoSize), as a
        /// docked panel counts in .NET. Mono's layout counts a docked panel only when the panel sizes itself, so it
        /// does (AutoSize) and its preferred size is its size; else such a form shrank to its border.
        /// </summary>
        private class MainPanel : Panel
        {
            public override System.Drawing.Size GetPreferredSize(System.Drawing.Size theProposedSize)
            {
                return Size;
            }
        }

        #region Designer switch of the Pritalio dialogs
        /// <summary>
        /// Whether the form scales itself to the system font; false turns the scaling off.
        /// </summary>
        public new bool PerformAutoScale
        {
            get { return AutoScaleMode != AutoScaleMode.None; }
            set { if (!value) AutoScaleMode = AutoScaleMode.None; }
        }
        #endregion
    }

    /// <summary>Style of a kit form.</summary>
    public enum FormStyle
    {
        WINDOW
    }
}
