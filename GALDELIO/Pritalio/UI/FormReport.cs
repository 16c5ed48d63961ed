/*
 * A dialog that collects status messages in memory, shows them in an always-expanded tree grouped
 * by type and group name, and can save or print the same list. AddMessage stores each message and
 * renders it through displayMessage, which uses the two getParentNode overloads to find or create
 * the error root, the warning root, their sub-groups and the top-level detail groups. Toggling
 * DetailsVisible replays the stored MSG_DDETAILS messages into the tree or removes their groups.
 * Saving writes the stored list to a rich text box and then to a file. Printing turns the same
 * list into PrintLine entries for the shared print operation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.Print;
using GALDELIO.Core.Utility;

using System.Text;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// The tree is only a view: myMessages holds every accepted message, and save, print and detail
    /// replays all read from that list rather than from the nodes.
    /// </summary>
    public class FormReport : CProBaseForm
    {
        #region Helper Classes

        /// <summary>
        /// A plain record of one entry. Text may be null or empty; the tree then shows nothing for
        /// it, but save and print still write its group header, and for error types the failed
        /// line, and a blank line.
        /// </summary>
        public class Message
        {
            public static string Indent;

            public MSG_TYPE Type;
            public string Group;
            public string[] Text;


            public Message(MSG_TYPE theType, string theGroupName, string[] theText)
            {
                this.Type = theType;
                this.Group = theGroupName;
                this.Text = theText;
            }

            static Message()
            {
                Indent = "     ";
            }
        }
        #endregion

        #region Designer

        private IContainer components;
        private TableLayoutPanel myTableLayoutPanel;
        private CProButton myClose;
        private CProButton mySaveBtn;
        private CProButton myPrintBtn;
        private CProButton myDetailsBtn;
        private CProTreeView myView;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out three columns and six rows. The tree spans columns 0 to 1 and rows 0 to 4.
        /// Close, save and print sit in column 2 at rows 0, 2 and 3, with row 1 as a fixed 10-pixel
        /// gap. The details button is in row 5, column 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.myTableLayoutPanel = new TableLayoutPanel();
            this.mySaveBtn = new CProButton();
            this.myPrintBtn = new CProButton();
            this.myClose = new CProButton();
            this.myDetailsBtn = new CProButton();
            this.myView = new CProTreeView();
            this.myTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new Size(567, 495);
            // 
            // myTableLayoutPanel
            // 
            this.myTableLayoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.myTableLayoutPanel.BackColor = Color.Transparent;
            this.myTableLayoutPanel.ColumnCount = 3;
            this.myTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.myTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.myTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.myTableLayoutPanel.Controls.Add(this.mySaveBtn, 2, 2);
            this.myTableLayoutPanel.Controls.Add(this.myPrintBtn, 2, 3);
            this.myTableLayoutPanel.Controls.Add(this.myClose, 2, 0);
            this.myTableLayoutPanel.Controls.Add(this.myDetailsBtn, 0, 5);
            this.myTableLayoutPanel.Controls.Add(this.myView, 0, 0);
            this.myTableLayoutPanel.Location = new Point(3, 26);
            this.myTableLayoutPanel.Margin = new Padding(5);
            this.myTableLayoutPanel.Name = "myTableLayoutPanel";
            this.myTableLayoutPanel.RowCount = 6;
            this.myTableLayoutPanel.RowStyles.Add(new RowStyle());
            this.myTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.myTableLayoutPanel.RowStyles.Add(new RowStyle());
            this.myTableLayoutPanel.RowStyles.Add(new RowStyle());
            this.myTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.myTableLayoutPanel.RowStyles.Add(new RowStyle());
            this.myTableLayoutPanel.Size = new Size(567, 476);
            this.myTableLayoutPanel.TabIndex = 3;
            // 
            // mySaveBtn
            // 
            this.mySaveBtn.AutoSize = true;
            this.mySaveBtn.BackColor = Color.Transparent;
            this.mySaveBtn.DisableForeColor = Color.FromArgb(204, 204, 204);
            this.mySaveBtn.Dock = DockStyle.Fill;
            this.mySaveBtn.FillColor = Color.White;
            this.mySaveBtn.Font = new Font("CorpoS", 15F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.mySaveBtn.ForeColor = Color.Black;
            this.mySaveBtn.GradientBottom = Color.FromArgb(165, 165, 165);
            this.mySaveBtn.GradientTop = Color.FromArgb(222, 222, 222);
            this.mySaveBtn.Location = new Point(395, 66);
            this.mySaveBtn.Margin = new Padding(12, 5, 12, 5);
            this.mySaveBtn.Name = "mySaveBtn";
            this.mySaveBtn.PrimaryButton = false;
            this.mySaveBtn.Size = new Size(160, 30);
            this.mySaveBtn.SizePolicy = CProButtonStdWidth.Width160;
            this.mySaveBtn.TabIndex = 10;
            this.mySaveBtn.Text = "BTN_SAVE";
            this.mySaveBtn.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            this.mySaveBtn.UseVisualStyleBackColor = false;
            this.mySaveBtn.VisualTheme = StyleTheme.Light;
            this.mySaveBtn.Click += new EventHandler(this.onSaveClick);
            // 
            // myPrintBtn
            // 
            this.myPrintBtn.AutoSize = true;
            this.myPrintBtn.BackColor = Color.Transparent;
            this.myPrintBtn.DisableForeColor = Color.FromArgb(204, 204, 204);
            this.myPrintBtn.FillColor = Color.White;
            this.myPrintBtn.Font = new Font("CorpoS", 15F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.myPrintBtn.ForeColor = Color.Black;
            this.myPrintBtn.GradientBottom = Color.FromArgb(165, 165, 165);
            this.myPrintBtn.GradientTop = Color.FromArgb(222, 222, 222);
            this.myPrintBtn.Location = new Point(395, 106);
            this.myPrintBtn.Margin = new Padding(12, 5, 12, 5);
            this.myPrintBtn.Name = "myPrintBtn";
            this.myPrintBtn.PrimaryButton = false;
            this.myPrintBtn.Size = new Size(160, 29);
            this.myPrintBtn.SizePolicy = CProButtonStdWidth.Width160;
            this.myPrintBtn.TabIndex = 9;
            this.myPrintBtn.Text = "BTN_PRINT";
            this.myPrintBtn.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            this.myPrintBtn.UseVisualStyleBackColor = false;
            this.myPrintBtn.VisualTheme = StyleTheme.Light;
            this.myPrintBtn.Click += new EventHandler(this.onPrintClick);
            // 
            // myClose
            // 
            this.myClose.AutoSize = true;
            this.myClose.BackColor = Color.Transparent;
            this.myClose.DialogResult = DialogResult.OK;
            this.myClose.DisableForeColor = Color.FromArgb(204, 204, 204);
            this.myClose.FillColor = Color.White;
            this.myClose.Font = new Font("CorpoS", 15F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.myClose.ForeColor = Color.White;
            this.myClose.GradientBottom = Color.FromArgb(22, 79, 142);
            this.myClose.GradientTop = Color.FromArgb(0, 157, 224);
            this.myClose.Location = new Point(395, 17);
            this.myClose.Margin = new Padding(12, 17, 12, 5);
            this.myClose.Name = "myClose";
            this.myClose.Padding = new Padding(1);
            this.myClose.PrimaryButton = true;
            this.myClose.Size = new Size(160, 29);
            this.myClose.SizePolicy = CProButtonStdWidth.Width160;
            this.myClose.TabIndex = 8;
            this.myClose.Text = "BTN_CLOSE";
            this.myClose.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            this.myClose.UseVisualStyleBackColor = false;
            this.myClose.VisualTheme = StyleTheme.Light;
            this.myClose.Click += new EventHandler(this.onCloseClicked);
            // 
            // myDetailsBtn
            // 
            this.myDetailsBtn.BackColor = Color.Transparent;
            this.myDetailsBtn.DisableForeColor = Color.FromArgb(204, 204, 204);
            this.myDetailsBtn.FillColor = Color.White;
            this.myDetailsBtn.Font = new Font("CorpoS", 15F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.myDetailsBtn.ForeColor = Color.Black;
            this.myDetailsBtn.GradientBottom = Color.FromArgb(165, 165, 165);
            this.myDetailsBtn.GradientTop = Color.FromArgb(222, 222, 222);
            this.myDetailsBtn.Location = new Point(12, 430);
            this.myDetailsBtn.Margin = new Padding(12, 5, 12, 17);
            this.myDetailsBtn.Name = "myDetailsBtn";
            this.myDetailsBtn.PrimaryButton = false;
            this.myDetailsBtn.Size = new Size(160, 29);
            this.myDetailsBtn.SizePolicy = CProButtonStdWidth.Width160;
            this.myDetailsBtn.TabIndex = 11;
            this.myDetailsBtn.Text = "BTN_SHOW_DETAILS";
            this.myDetailsBtn.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            this.myDetailsBtn.UseVisualStyleBackColor = false;
            this.myDetailsBtn.VisualTheme = StyleTheme.Light;
            this.myDetailsBtn.Click += new EventHandler(this.onDisplayDetails);
            this.myDetailsBtn.IsLocalizable = false;
            // 
            // myView
            // 
            this.myView.BackColor = Color.White;
            this.myTableLayoutPanel.SetColumnSpan(this.myView, 2);
            this.myView.Dock = DockStyle.Fill;
            this.myView.Font = new Font("CorpoS", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.myView.ForeColor = Color.Black;
            this.myView.Indent = 18;
            this.myView.Location = new Point(12, 12);
            this.myView.Margin = new Padding(12, 12, 5, 5);
            this.myView.Name = "myView";
            this.myTableLayoutPanel.SetRowSpan(this.myView, 5);
            this.myView.ShowLines = false;
            this.myView.ShowPlusMinus = false;
            this.myView.ShowRootLines = false;
            this.myView.Size = new Size(366, 408);
            this.myView.TabIndex = 12;
            this.myView.VisualTheme = StyleTheme.Light;
            this.myView.BeforeCollapse += new TreeViewCancelEventHandler(this.preventCollapse);
            this.myView.BeforeSelect += new TreeViewCancelEventHandler(this.preventSelection);
            // 
            // FormReport
            // 
            this.AcceptButton = this.myClose;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.ClientSize = new Size(573, 505);
            this.Controls.Add(this.myTableLayoutPanel);
            this.Name = "FormReport";
            this.Text = "FRM_FORM_RESULT_DIALOG";
            this.Shown += new EventHandler(this.onShown);
            this.CloserPressed += new EventHandler<EventArgs>(this.onCloseClicked);
            this.Controls.SetChildIndex(this.myTableLayoutPanel, 0);
            this.myTableLayoutPanel.ResumeLayout(false);
            this.myTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region Internals

        /// <summary>
        /// Every message accepted by AddMessage, in arrival order, including detail messages not
        /// currently shown; Clear is the only place it is emptied.
        /// </summary>
        private IList<Message> myMessages;
        /// <summary>
        /// Backing field for DetailsVisible; writes should go through the property so the tree and
        /// button text stay in step.
        /// </summary>
        private bool myDetailsVisible;
        /// <summary>
        /// Bold copy of the tree font, used for root and group nodes and for group header lines in
        /// saved and printed output.
        /// </summary>
        private Font myHeaderFont;
        /// <summary>
        /// Indent applied to body lines in saved files and printed pages; header lines use 0.
        /// </summary>
        private int myPrintingIndent;
        #endregion

        #region C-Tor

        /// <summary>
        /// Constructor
        /// </summary>
        public FormReport()
        {
            // Public fields, so callers can replace them before saving. onSaveClick joins the two
            // with "|", and the second one is treated as the RTF choice.
            this.FileFilterTxt = TranslationController.tr("MSG_FILTER_ASCII", "GALDELIO.Pritalio.UI.FormReport");

            this.FileFilterRtf = TranslationController.tr("MSG_FILTER_RTF", "GALDELIO.Pritalio.UI.FormReport");

            this.InitializeComponent();

            this.CloserPressed += this.onCloseClicked;

            // "Empty" is added first, so it sits at index 0, which the tree falls back to for
            // nodes with no image key of their own, such as message text lines.
            ImageList aImagelist = new ImageList();
            aImagelist.Images.Add("Empty", CoreResources.Icons.Empty);
            aImagelist.Images.Add("Error", CoreResources.Icons.Messages_ShowErrorMessages);
            aImagelist.Images.Add("Warning", CoreResources.Icons.Messages_ShowWarningMessages);
            aImagelist.Images.Add("Info", CoreResources.Icons.Messages_ShowInfoMessages);
            this.myView.ImageList = aImagelist;

            // Built from the view font, so headers match the body size and differ only in weight.
            this.myHeaderFont = new Font(this.myView.Font, FontStyle.Bold);

            this.myPrintingIndent = 10;

            // Init internals
            this.myMessages = new List<Message>();

            // Clear sets DetailsVisible to false, which runs updateDetails, so the details button
            // gets its translated "show" text at construction.
            this.Clear();
        }
        #endregion

        #region Persistant data

        /// <summary>
        /// Details visible?
        /// </summary>
        public bool DetailsVisible
        {
            get
            {
                return this.myDetailsVisible;
            }
            // Every assignment runs updateDetails, even when the value does not change.
            set
            {
                this.myDetailsVisible = value;
                this.updateDetails();
            }
        }

        public string FileFilterTxt;

        public string FileFilterRtf;

        /// <summary>
        /// Clears the log.
        /// </summary>
        public void Clear()
        {
            // The messages are cleared before the details are hidden. The hide branch only removes
            // nodes, and the final Nodes.Clear removes whatever remains.
            this.myMessages.Clear();
            this.DetailsVisible = false;
            this.myView.Nodes.Clear();
        }

        /// <summary>
        /// Adds a message to the log.
        /// </summary>
        /// <param name="theMessage"></param>
        public void AddMessage(Message theMessage)
        {
            // While the form is not visible, messages are dropped entirely. They are not stored,
            // so they never reach save, print or a later detail replay.
            if (this.Visible)
            {
                // The message is stored even when displayMessage shows nothing, such as a
                // MSG_DDETAILS message with details hidden, so updateDetails can replay it later.
                this.myMessages.Add(theMessage);

                this.myView.BeginUpdate();
                this.displayMessage(theMessage);
                this.myView.EndUpdate();

                // Pumps pending window messages so the tree repaints between additions.
                Application.DoEvents();
            }
        }
        #endregion

        /// <summary>
        /// Returns the root for error or warning types and null for any other type. Failed and
        /// error messages share one root tagged MSG_FAILED, which is kept at index 0, and the
        /// warning root directly follows it. Example: with nodes [Warning, GroupA], an error
        /// inserts a new root at 0, giving [Error, Warning, GroupA].
        /// </summary>
        private TreeNode getParentNode(MSG_TYPE theType)
        {
            TreeNode aNode = null;

            if (theType == MSG_TYPE.MSG_FAILED || theType == MSG_TYPE.MSG_ERROR)
            {
                if (this.myView.Nodes.Count > 0 &&
                    (MSG_TYPE)this.myView.Nodes[0].Tag == MSG_TYPE.MSG_FAILED)
                {
                    // Root already present
                    aNode = this.myView.Nodes[0];
                }
                else
                {
                    // Create new Root !
                    aNode = new TreeNode(TranslationController.tr("NODE_ERROR", this));
                    aNode.Tag = MSG_TYPE.MSG_FAILED;
                    aNode.ImageKey = "Error";
                    aNode.NodeFont = this.myHeaderFont;
                    this.myView.Nodes.Insert(0, aNode);
                }
            }
            else if (theType == MSG_TYPE.MSG_WARNING)
            {
                // The warning root belongs at index 1 when an error root already occupies index 0,
                // otherwise at index 0.
                int anIndex = 0;
                if (this.myView.Nodes.Count > 0 &&
                    (MSG_TYPE)this.myView.Nodes[0].Tag == MSG_TYPE.MSG_FAILED)
                {
                    anIndex = 1;
                }

                if (this.myView.Nodes.Count > anIndex &&
                    (MSG_TYPE)this.myView.Nodes[anIndex].Tag == MSG_TYPE.MSG_WARNING)
                {
                    // Root already present
                    aNode = this.myView.Nodes[anIndex];
                }
                else
                {
                    // Create new Root !
                    aNode = new TreeNode(TranslationController.tr("NODE_WARNING", this));
                    aNode.Tag = MSG_TYPE.MSG_WARNING;
                    aNode.ImageKey = "Warning";
                    aNode.NodeFont = this.myHeaderFont;
                    this.myView.Nodes.Insert(anIndex, aNode);
                }
            }
            return aNode;
        }

        /// <summary>
        /// Maps a message to the node its text lines go under. MSG_DETAILS, and MSG_DDETAILS while
        /// details are visible, get a top-level group matched by exact text. Error and warning
        /// messages get a sub-group under their root. Anything else, including MSG_DDETAILS while
        /// hidden, gets null.
        /// </summary>
        private TreeNode getParentNode(MSG_TYPE theType, string theGroup)
        {
            TreeNode aNode = null;

            if (theType == MSG_TYPE.MSG_DDETAILS || theType == MSG_TYPE.MSG_DETAILS)
            {
                if (this.DetailsVisible || theType == MSG_TYPE.MSG_DETAILS)
                {
                    // Find existing group
                    foreach (TreeNode aGroupNode in this.myView.Nodes)
                    {
                        if (aGroupNode.Text == theGroup)
                        {
                            aNode = aGroupNode;
                            break;
                        }
                    }

                    if (aNode == null)
                    {
                        // Create new Group
                        aNode = new TreeNode(theGroup);
                        // The tag lets updateDetails tell MSG_DDETAILS groups, which it may
                        // remove, from MSG_DETAILS groups, which stay.
                        aNode.Tag = theType;
                        aNode.ImageKey = "Info";
                        aNode.NodeFont = this.myHeaderFont;
                        this.myView.Nodes.Add(aNode);
                    }
                }
            }
            else
            {
                TreeNode aParent = this.getParentNode(theType);
                if (aParent != null)
                {
                    // Find existing sub group
                    foreach (TreeNode aGroupNode in aParent.Nodes)
                    {
                        if (aGroupNode.Text == theGroup)
                        {
                            aNode = aGroupNode;
                            break;
                        }
                    }

                    if (aNode == null)
                    {
                        // Create new sub group
                        aNode = new TreeNode(theGroup);
                        aNode.NodeFont = this.myHeaderFont;
                        aParent.Nodes.Add(aNode);

                        // Expands the root so the new sub-group is visible; preventCollapse keeps
                        // it that way.
                        if (!aParent.IsExpanded)
                            aParent.ExpandAll();
                    }

                }
            }

            return aNode;
        }

        /// <summary>
        /// Adds one child per text line plus one blank child as a separator. A group holding a
        /// single three-line message therefore has four children, a count updateDetails relies on.
        /// Returns null when there is no text or no parent node.
        /// </summary>
        private TreeNode displayMessage(Message theMessage)
        {
            TreeNode aNode = null;

            if (theMessage.Text != null && theMessage.Text.Length > 0)
            {
                // Get/Create group
                aNode = this.getParentNode(theMessage.Type, theMessage.Group);
                if (aNode != null)
                {
                    // Display text
                    foreach (string aText in theMessage.Text)
                    {
                        aNode.Nodes.Add(aText);
                    }

                    // Add empty line
                    aNode.Nodes.Add(new TreeNode());

                    // Expand node
                    if (!aNode.IsExpanded)
                        aNode.ExpandAll();
                }
            }

            return aNode;
        }

        /// <summary>
        /// Show branch: the first MSG_DETAILS group is the anchor. Each replayed MSG_DDETAILS group
        /// that was just created is moved in front of the anchor. Each stored MSG_DETAILS message
        /// for the anchor's group moves the anchor to its next sibling. Example: stored [DD "X", D
        /// "A"] with nodes [A] appends X, giving [A, X], then moves X before A, giving [X, A]. The
        /// tree thus follows the stored message order.
        /// </summary>
        private void updateDetails()
        {
            if (this.myDetailsVisible)
            {
                // Append messages after error summary
                TreeNode anErrorNode = null;
                foreach (TreeNode aNode in this.myView.Nodes)
                {
                    if ((MSG_TYPE)aNode.Tag == MSG_TYPE.MSG_DETAILS)
                    {
                        anErrorNode = aNode;
                        break;
                    }
                }

                this.myView.BeginUpdate();

                foreach (Message aMessage in this.myMessages)
                {
                    if (aMessage.Type == MSG_TYPE.MSG_DDETAILS)
                    {
                        TreeNode aNode = this.displayMessage(aMessage);
                        // A child count of exactly lines + 1 means this message created the group,
                        // so only a new group is moved. A group that already held earlier lines
                        // stays where it is.
                        if (aNode != null && aNode.Nodes.Count == aMessage.Text.Length + 1 && anErrorNode != null)
                        {
                            this.myView.Nodes.Remove(aNode);
                            this.myView.Nodes.Insert(anErrorNode.Index, aNode);
                        }
                    }
                    else if (aMessage.Type == MSG_TYPE.MSG_DETAILS &&
                        anErrorNode != null && anErrorNode.Text == aMessage.Group)
                    {
                        anErrorNode = anErrorNode.NextNode;
                    }
                }

                this.myView.EndUpdate();

                // Change Button text to Hide
                this.myDetailsBtn.Text = TranslationController.tr("BTN_HIDE_DETAILS", this);
            }
            else
            {
                // Removal happens after the loop, so the collection being enumerated is not
                // changed during the loop. The messages themselves stay in myMessages.
                List<TreeNode> aNodesToRemove = new List<TreeNode>();
                foreach (TreeNode aNode in this.myView.Nodes)
                {
                    if ((MSG_TYPE)aNode.Tag == MSG_TYPE.MSG_DDETAILS)
                    {
                        aNodesToRemove.Add(aNode);
                    }
                }

                // Quick cleanup
                if (aNodesToRemove.Count > 0)
                {
                    this.myView.BeginUpdate();
                    foreach (TreeNode aNode in aNodesToRemove)
                    {
                        this.myView.Nodes.Remove(aNode);
                    }
                    this.myView.EndUpdate();
                }

                // Change Button text to Show
                this.myDetailsBtn.Text = TranslationController.tr("BTN_SHOW_DETAILS", this);
            }

            Application.DoEvents();
        }

        /// <summary>
        /// FilterIndex is 1-based, so 2 selects the RTF filter by default. Choosing 1 saves plain
        /// text, which drops the fonts and indents.
        /// </summary>
        private void onSaveClick(object sender, EventArgs e)
        {
            FileDialogEx aDialog = new FileDialogEx();
            String[] aList = { this.FileFilterTxt, this.FileFilterRtf };

            aDialog.Filter = String.Join("|", aList);
            // Order is important, since we need RTF as default.
            aDialog.FilterIndex = 2;
            aDialog.RestoreDirectory = true;

            if (aDialog.ShowDialog(this))
            {
                RichTextBoxStreamType aFormat = RichTextBoxStreamType.PlainText;
                if (aDialog.FilterIndex == 2)
                {
                    aFormat = RichTextBoxStreamType.RichText;
                }

                CProRichTextBox aLog = new CProRichTextBox();

                if (this.myMessages.Count > 0)
                {
                    // A header is written whenever the group differs from the previous message's
                    // group, not once per distinct group. Groups A, B, A produce three headers.
                    // Messages with an empty group that come first get no header.
                    string aLastGroup = string.Empty;

                    foreach (Message aMessage in this.myMessages)
                    {    
                        if (aMessage.Group != aLastGroup)
                        {
                            StringBuilder aLineParser = new StringBuilder();
                            aLineParser.AppendLine(aMessage.Group);
                            aLineParser.AppendLine();
                            // Header
                            aLog.SelectionFont = this.myHeaderFont;
                            aLog.SelectionIndent = 0;
                            aLog.AppendText(aLineParser.ToString());
                            // Body
                            aLog.SelectionFont = this.myView.Font;
                            aLog.SelectionIndent = this.myPrintingIndent;

                            aLastGroup = aMessage.Group;
                        }

                        StringBuilder aMessageParser = new StringBuilder();
                        // Error and failed messages get a translated failure line before their
                        // text, which the tree does not show.
                        if (aMessage.Type == MSG_TYPE.MSG_FAILED ||
                            aMessage.Type == MSG_TYPE.MSG_ERROR)
                            aMessageParser.AppendLine(TranslationController.tr("MSG_FAILED", this));

                        if (aMessage.Text != null && aMessage.Text.Length > 0)
                        {
                            foreach (string aText in aMessage.Text)
                            {
                                aMessageParser.AppendLine(aText);
                            }
                        }

                        // Add empty line
                        aMessageParser.AppendLine();

                        aLog.AppendText(aMessageParser.ToString());
                    }
                }

                aLog.SaveFile(aDialog.FileName, aFormat);
            }
        }


        /// <summary>
        /// Builds the same sequence as onSaveClick, with headers unindented in the bold font and
        /// body lines indented. If an exception is raised, the error is shown in a message box and
        /// null is returned instead of a list.
        /// </summary>
        private List<PrintLine> getPrintLinesList()
        {
            List<PrintLine> aList = new List<PrintLine>();

            try
            {
                if (this.myMessages.Count > 0)
                {
                    string aLastGroup = string.Empty;


                    // Build Printing data
                    foreach (Message aMessage in this.myMessages)
                    {
                        if (aMessage.Group != aLastGroup)
                        {
                            aList.Add(this.getPrintingLine(aMessage.Group, true));
                            // Add empty line
                            aList.Add(this.getPrintingLine(string.Empty, true));

                            aLastGroup = aMessage.Group;
                        }

                        if (aMessage.Type == MSG_TYPE.MSG_FAILED ||
                            aMessage.Type == MSG_TYPE.MSG_ERROR)
                            aList.Add(this.getPrintingLine(TranslationController.tr("MSG_FAILED", this), false));

                        if (aMessage.Text != null && aMessage.Text.Length > 0)
                        {
                            foreach (string aText in aMessage.Text)
                            {
                                aList.Add(this.getPrintingLine(aText, false));
                            }
                        }

                        // Add empty line
                        aList.Add(this.getPrintingLine(string.Empty, false));
                    }
                }
            }
            catch(Exception anError)
            {
                MessageBox.Show(this, anError.Message);
                aList = null;
            }

            return aList;
        }

        private void onPrintClick(object sender, EventArgs e)
        {
            // The print operation is fetched by its operation id. The result is
            // used without a null check, so that operation must be registered as an
            // OperationPrint.
            OperationPrint aPrint = UILogicController.OperationStack.GetOperation((int)GALDELIO.Core.UI.OperationID.Print) as OperationPrint;

            aPrint.PrintDocument.PrintMode = ViewPrintDocument.Mode.Normal;
            // The list is regenerated from the stored messages on each print, so hidden detail
            // messages are printed as well.
            aPrint.PrintDocument.TextToPrint = this.getPrintLinesList();

            aPrint.Start();
        }

        /// <summary>
        /// PrintLine is a struct filled field by field. Definite assignment requires every one of
        /// its fields to be set before the return, so a new field would have to be assigned in both
        /// branches.
        /// </summary>
        private PrintLine getPrintingLine(string theText, bool theHeader)
        {
            PrintLine aLine;
            aLine.Text = theText;
            if (theHeader)
            {
                aLine.Font = this.myHeaderFont;
                aLine.Indent = 0;
            }
            else
            {
                aLine.Font = this.myView.Font;
                aLine.Indent = this.myPrintingIndent;
            }

            return aLine;
        }

        /// <summary>
        /// Attached to the close button and to CloserPressed. The button also carries
        /// DialogResult.OK, so both paths close with OK.
        /// </summary>
        private void onCloseClicked(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Scrolls the first root into view. That is the error root when one exists, since it is
        /// always inserted at index 0.
        /// </summary>
        private void onShown(object sender, EventArgs e)
        {
            if (this.myView.Nodes.Count > 0)
            {
                this.myView.Nodes[0].EnsureVisible();
            }
        }

        /// <summary>
        /// BeforeCollapse also fires for collapses made from code, so with plus/minus glyphs
        /// hidden, every node stays expanded.
        /// </summary>
        private void preventCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Do not allow user to collapse nodes
            e.Cancel = true;
        }

        private void preventSelection(object sender, TreeViewCancelEventArgs e)
        {
            // Do not allow user to select nodes
            e.Cancel = true;
        }

        /// <summary>
        /// Goes through the property, so each click runs updateDetails and swaps the button text.
        /// </summary>
        private void onDisplayDetails(object sender, EventArgs e)
        {
            this.DetailsVisible = !this.DetailsVisible;
        }
    }
}
