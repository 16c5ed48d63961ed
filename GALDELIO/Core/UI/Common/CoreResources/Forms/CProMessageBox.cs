using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Core.UI.Common.CoreResources.Forms
{
    /// <summary>Message box of the kit: a header, a text, an icon and the standard buttons (each with its DialogResult).</summary>
    public class CProMessageBox : CProBaseForm
    {
        private static readonly CProStdButton[] ourOrder = { CProStdButton.Yes, CProStdButton.No, CProStdButton.OK, CProStdButton.Continue, CProStdButton.Next, CProStdButton.Abort, CProStdButton.Retry, CProStdButton.Ignore, CProStdButton.Cancel };
        private static readonly string[] ourNames = { "Yes", "No", "OK", "Continue", "Next", "Abort", "Retry", "Ignore", "Cancel" };
        private static Form ourGlobalParent;
        private static CProMessageBox ourShownMessage;

        private readonly Label myHeader = new Label { Dock = DockStyle.Top, AutoSize = true, Font = new Font(SystemFonts.MessageBoxFont, FontStyle.Bold), Padding = new Padding(8) };
        private readonly Label myInfo = new Label { Dock = DockStyle.Fill, Padding = new Padding(8) };
        private readonly PictureBox myIcon = new PictureBox { Dock = DockStyle.Left, Width = 48, SizeMode = PictureBoxSizeMode.CenterImage };
        private readonly FlowLayoutPanel myButtonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
        private readonly Dictionary<CProStdButton, Button> myButtons = new Dictionary<CProStdButton, Button>();

        public CProMessageBox()
        {
            Size = new Size(420, 200);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            myBaseMainPanel.Controls.AddRange(new Control[] { myInfo, myIcon, myHeader, myButtonPanel });
            for (int i = 0; i < ourOrder.Length; i++)
            {
                Button aControl = new Button { Name = ourNames[i], Text = ourNames[i], DialogResult = resultOf(ourOrder[i]), Visible = false };
                aControl.Click += onButtonClick;
                myButtons[ourOrder[i]] = aControl;
            }
            // The panel fills from the right, so the buttons are added last first to read in their order.
            for (int i = ourOrder.Length - 1; i >= 0; i--) myButtonPanel.Controls.Add(myButtons[ourOrder[i]]);
            UpdateButtons(CProStdButton.OK);
        }

        public event EventHandler OKPressed;
        public event EventHandler CancelPressed;

        public string HeaderText { get { return myHeader.Text; } set { myHeader.Text = value; Text = value; } }
        public string InfoText { get { return myInfo.Text; } set { myInfo.Text = value; } }
        public string MessageCaption { get { return HeaderText; } set { HeaderText = value; } }
        public string MessageText { get { return InfoText; } set { InfoText = value; } }
        public Icon MessageIcon { set { myIcon.Image = value == null ? null : value.ToBitmap(); } }

        public MessageBoxDefaultButton DefaultButton
        {
            set
            {
                List<Button> aShown = new List<Button>();
                foreach (CProStdButton aButton in ourOrder) if (myButtons[aButton].Visible) aShown.Add(myButtons[aButton]);
                int anIndex = value == MessageBoxDefaultButton.Button3 ? 2 : value == MessageBoxDefaultButton.Button2 ? 1 : 0;
                if (anIndex < aShown.Count) AcceptButton = aShown[anIndex];
            }
        }

        private void onButtonClick(object theSender, EventArgs theArgs)
        {
            DialogResult aResult = ((Button)theSender).DialogResult;
            if (aResult == DialogResult.OK) OKPressed?.Invoke(this, EventArgs.Empty);
            if (aResult == DialogResult.Cancel) CancelPressed?.Invoke(this, EventArgs.Empty);
            if (!Modal) Close();
        }

        private static DialogResult resultOf(CProStdButton theButton)
        {
            switch (theButton)
            {
                case CProStdButton.Yes: return DialogResult.Yes;
                case CProStdButton.No: return DialogResult.No;
                case CProStdButton.Abort: return DialogResult.Abort;
                case CProStdButton.Retry: return DialogResult.Retry;
                case CProStdButton.Ignore: return DialogResult.Ignore;
                case CProStdButton.Cancel: return DialogResult.Cancel;
                default: return DialogResult.OK;
            }
        }

        public void UpdateButtons(CProStdButton theButtons)
        {
            foreach (KeyValuePair<CProStdButton, Button> aPair in myButtons) aPair.Value.Visible = (theButtons & aPair.Key) != 0;
            AcceptButton = null;
            foreach (CProStdButton aButton in ourOrder) if ((theButtons & aButton) != 0) { AcceptButton = myButtons[aButton]; break; }
            CancelButton = (theButtons & CProStdButton.Cancel) != 0 ? myButtons[CProStdButton.Cancel] : null;
        }

        public void UpdateButtons(MessageBoxButtons theButtons) { UpdateButtons(toStd(theButtons)); }
        public void SetMessageBoxButtons(MessageBoxButtons theButtons) { UpdateButtons(toStd(theButtons)); }
        public void HideButtons() { UpdateButtons(CProStdButton.None); }
        public void UpdateButtonText(CProStdButton theButton, string theText) { myButtons[theButton].Text = theText; }
        public void SetButtonText(CProStdButton theButton, string theText) { UpdateButtonText(theButton, theText); }
        public void UpdateButtonTextDelLocKey(CProStdButton theButton, string theText) { UpdateButtonText(theButton, theText); }

        public void UpdateIcon(MessageBoxIcon theIcon)
        {
            Icon anIcon = null;
            switch (theIcon)
            {
                case MessageBoxIcon.Error: anIcon = SystemIcons.Error; break;
                case MessageBoxIcon.Warning: anIcon = SystemIcons.Warning; break;
                case MessageBoxIcon.Question: anIcon = SystemIcons.Question; break;
                case MessageBoxIcon.Information: anIcon = SystemIcons.Information; break;
            }
            MessageIcon = anIcon;
        }

        private static CProStdButton toStd(MessageBoxButtons theButtons)
        {
            switch (theButtons)
            {
                case MessageBoxButtons.OKCancel: return CProStdButton.OK | CProStdButton.Cancel;
                case MessageBoxButtons.AbortRetryIgnore: return CProStdButton.Abort | CProStdButton.Retry | CProStdButton.Ignore;
                case MessageBoxButtons.YesNoCancel: return CProStdButton.YesNoCancel;
                case MessageBoxButtons.YesNo: return CProStdButton.Yes | CProStdButton.No;
                case MessageBoxButtons.RetryCancel: return CProStdButton.Retry | CProStdButton.Cancel;
                default: return CProStdButton.OK;
            }
        }

        /// <summary>Shows the message without waiting (from any thread); CloseMessage or HideSafe takes it away.</summary>
        public void ShowSafe(Control theOwner)
        {
            ourShownMessage = this;
            ThreadSafeAccess.InvokeIfRequired(theOwner, () => { if (!Visible) Show(theOwner == null ? ourGlobalParent : theOwner.FindForm()); });
        }

        public void HideSafe() { ThreadSafeAccess.InvokeIfRequired(this, Hide); }

        public DialogResult ShowOn(Control theOwner) { return ShowDialogOn(theOwner); }
        public DialogResult UIShow() { return ShowDialogOn(null); }

        public DialogResult ShowDialogOn(Control theOwner)
        {
            Form anOwner = theOwner == null ? ourGlobalParent : theOwner.FindForm();
            return anOwner != null && anOwner.Visible ? ShowDialog(anOwner) : ShowDialog();
        }

        public static CProMessageBox CreateInstance(Control theOwner)
        {
            return new CProMessageBox { Owner = theOwner == null ? ourGlobalParent : theOwner.FindForm() };
        }

        public static void RegisterGlobalParentForm(Form theForm) { ourGlobalParent = theForm; }

        public static void CloseMessage()
        {
            CProMessageBox aMessage = ourShownMessage;
            ourShownMessage = null;
            if (aMessage != null && !aMessage.IsDisposed) ThreadSafeAccess.InvokeIfRequired(aMessage, aMessage.Close);
        }

        public static DialogResult ShowDialogOn(Control theOwner, string theText, string theCaption, MessageBoxButtons theButtons = MessageBoxButtons.OK, MessageBoxIcon theIcon = MessageBoxIcon.None, MessageBoxDefaultButton theDefault = MessageBoxDefaultButton.Button1)
        {
            DialogResult aResult = DialogResult.None;
            ThreadSafeAccess.InvokeIfRequired(theOwner, () =>
            {
                using (CProMessageBox aBox = new CProMessageBox())
                {
                    aBox.HeaderText = theCaption;
                    aBox.InfoText = theText;
                    aBox.UpdateButtons(theButtons);
                    aBox.UpdateIcon(theIcon);
                    aBox.DefaultButton = theDefault;
                    aResult = aBox.ShowDialogOn(theOwner);
                }
            });
            return aResult;
        }

        /// <summary>A message with buttons of the given texts: the first answers OK, the second Cancel.</summary>
        public static DialogResult ShowDialogOn(Control theOwner, string theCaption, string theText, string theOkText, string theCancelText, MessageBoxIcon theIcon)
        {
            using (CProMessageBox aBox = new CProMessageBox())
            {
                aBox.HeaderText = theCaption;
                aBox.InfoText = theText;
                aBox.UpdateIcon(theIcon);
                aBox.UpdateButtons(string.IsNullOrEmpty(theCancelText) ? CProStdButton.OK : CProStdButton.OK | CProStdButton.Cancel);
                aBox.UpdateButtonText(CProStdButton.OK, theOkText);
                if (!string.IsNullOrEmpty(theCancelText)) aBox.UpdateButtonText(CProStdButton.Cancel, theCancelText);
                return aBox.ShowDialogOn(theOwner);
            }
        }

        public static DialogResult ShowDialogOn(Control theOwner, string theCaption, string theText, string theOkText, MessageBoxIcon theIcon)
        {
            return ShowDialogOn(theOwner, theCaption, theText, theOkText, null, theIcon);
        }

        public static DialogResult ShowDialog(string theCaption, string theText, string theOkText, string theCancelText, MessageBoxIcon theIcon)
        {
            return ShowDialogOn(null, theCaption, theText, theOkText, theCancelText, theIcon);
        }

        public static DialogResult ShowDialog(string theCaption, string theText, string theOkText, MessageBoxIcon theIcon)
        {
            return ShowDialogOn(null, theCaption, theText, theOkText, null, theIcon);
        }

        /// <summary>As ShowDialogOn with button texts; after the given seconds without an answer it closes with Cancel.</summary>
        public static DialogResult ShowDialogTimerOn(Control theOwner, string theCaption, string theText, string theOkText, string theCancelText, MessageBoxIcon theIcon, int theSeconds)
        {
            using (CProMessageBox aBox = new CProMessageBox())
            using (Timer aTimer = new Timer { Interval = Math.Max(1, theSeconds) * 1000 })
            {
                aBox.HeaderText = theCaption;
                aBox.InfoText = theText;
                aBox.UpdateIcon(theIcon);
                aBox.UpdateButtons(CProStdButton.OK | CProStdButton.Cancel);
                aBox.UpdateButtonText(CProStdButton.OK, theOkText);
                aBox.UpdateButtonText(CProStdButton.Cancel, theCancelText);
                aTimer.Tick += (s, e) => aBox.DialogResult = DialogResult.Cancel;
                aBox.Shown += (s, e) => aTimer.Start();
                return aBox.ShowDialogOn(theOwner);
            }
        }

        /// <summary>A message with a link below its text; a click on the link opens it.</summary>
        public static DialogResult ShowDialog(string theCaption, string theText, LinkLabel.Link theLink, MessageBoxButtons theButtons, MessageBoxIcon theIcon)
        {
            using (CProMessageBox aBox = new CProMessageBox())
            {
                LinkLabel aLink = new LinkLabel { Dock = DockStyle.Bottom, Text = Convert.ToString(theLink.LinkData), AutoSize = true };
                aLink.LinkClicked += (s, e) => System.Diagnostics.Process.Start(aLink.Text);
                aBox.myBaseMainPanel.Controls.Add(aLink);
                aLink.BringToFront();
                aBox.HeaderText = theCaption;
                aBox.InfoText = theText;
                aBox.UpdateButtons(theButtons);
                aBox.UpdateIcon(theIcon);
                return aBox.ShowDialogOn(null);
            }
        }

        public static DialogResult ShowDialog(string theText, string theCaption, MessageBoxButtons theButtons = MessageBoxButtons.OK, MessageBoxIcon theIcon = MessageBoxIcon.None, MessageBoxDefaultButton theDefault = MessageBoxDefaultButton.Button1)
        {
            return ShowDialogOn(null, theText, theCaption, theButtons, theIcon, theDefault);
        }

        public static DialogResult ShowDialogOnTopMost(Control theOwner, string theText, string theCaption, MessageBoxButtons theButtons, MessageBoxIcon theIcon)
        {
            return ShowDialogOn(theOwner, theText, theCaption, theButtons, theIcon);
        }

        public static DialogResult ShowDialogTopMost(string theText, string theCaption, MessageBoxButtons theButtons, MessageBoxIcon theIcon)
        {
            return ShowDialogOn(null, theText, theCaption, theButtons, theIcon);
        }

        public static DialogResult ShowError(string theText, string theCaption) { return ShowDialogOn(null, theText, theCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        public static DialogResult ShowErrorOn(Control theOwner, string theText, string theCaption) { return ShowDialogOn(theOwner, theText, theCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        public static DialogResult ShowWarning(string theText, string theCaption) { return ShowDialogOn(null, theText, theCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
        public static DialogResult ShowWarningOn(Control theOwner, string theCaption, string theText) { return ShowDialogOn(theOwner, theText, theCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
        public static DialogResult ShowInformation(string theText, string theCaption) { return ShowDialogOn(null, theText, theCaption, MessageBoxButtons.OK, MessageBoxIcon.Information); }
        public static DialogResult ShowInformationOn(Control theOwner, string theCaption, string theText) { return ShowDialogOn(theOwner, theText, theCaption, MessageBoxButtons.OK, MessageBoxIcon.Information); }
        public static DialogResult ShowInformationTopMost(string theCaption, string theText) { return ShowDialogOn(null, theText, theCaption, MessageBoxButtons.OK, MessageBoxIcon.Information); }

        /// <summary>Shows an exception with Abort, Retry and Ignore; the answer tells the caller whether to end the program.</summary>
        public static DialogResult ShowException(Exception theException) { return ShowExceptionOn(null, theException); }

        public static DialogResult ShowExceptionOn(Control theOwner, Exception theException)
        {
            return ShowDialogOn(theOwner, theException.Message + Environment.NewLine + Environment.NewLine + theException, theException.GetType().Name, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
        }
    }
}
