/*
 * Shows a dialog that collects typed, grouped report messages in a tree view and can save them as
 * RTF or plain text or send them to the print operation. Callers add each Message through
 * AddMessage, which stores it in myMessages and passes it to displayMessage. The getParentNode
 * overloads place error and warning groups under header nodes at the top and info and detail
 * groups as root nodes below them. The stored list feeds saving, printing and the detail toggle,
 * while the tree holds only what is shown now. When created with the calculation flag, the form
 * shows a progress placeholder and disables its buttons until the first real message arrives.
 */
namespace GALDELIO.CPro2DBase.UI
{
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.OCC.Common;
    using GALDELIO.Core.UI;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
    using GALDELIO.Core.UI.Print;
    using GALDELIO.Core.Utility;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Text;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using GALDELIO.Core.ToolLibrary;

    /// <summary>
    /// Dialog which shows grouped report messages.
    /// </summary>
    public class FormReport : CProBaseForm
    {
        #region Nested types

        /// <summary>
        /// A single report message.
        /// </summary>
        public class Message
        {
            #region Public Fields
            /// <summary>
            /// Specifies how indentation for detail information will be realized.
            /// </summary>
            public static string Indent = "   ";
            /// <summary>
            /// The message type.
            /// </summary>
            public MSG_TYPE Type;
            /// <summary>
            /// The group name of the message.
            /// </summary>
            public string Group;
            /// <summary>
            /// The message text.
            /// </summary>
            public string[] Text;
            /// <summary>
            /// The control for which the Message is.
            /// </summary>
            public Control Control;

            /// <summary>
            /// Optional integer list given to the five-argument constructor; the shorter
            /// constructors leave it null.
            /// </summary>
            public List<int> Objects;
            #endregion
            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <see cref="Message" /> class.
            /// </summary>
            /// <param name="theType"></param>
            /// <param name="theGroupName"></param>
            /// <param name="theText"></param>
            public Message(MSG_TYPE theType, string theGroupName, string[] theText)
                : this(theType, theGroupName, theText, null, null)
            {
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="Message" /> class.
            /// </summary>
            /// <param name="theType">Type of the message.</param>
            /// <param name="theGroupName">Name of the group.</param>
            /// <param name="theText">The text to display.</param>
            /// <param name="theControl">The control.</param>
            public Message(MSG_TYPE theType, string theGroupName, string[] theText, Control theControl)
                : this(theType, theGroupName, theText, theControl, null)
            {
            }

            /// <summary>
            /// Both shorter overloads chain here, passing null for the missing control and object
            /// list. Values are stored as given with no checks, so a null or empty Text makes
            /// displayMessage skip the message, while save and print still write its group heading.
            /// </summary>
            public Message(MSG_TYPE theType, string theGroupName, string[] theText, Control theControl, List<int> theObjects)
            {
                this.Type = theType;
                this.Group = theGroupName;
                this.Text = theText;
                this.Control = theControl;
                this.Objects = theObjects;
            }
            #endregion
        }
        #endregion
        #region Private Fields
        /// <summary>
        /// All messages of the report.
        /// </summary>
        private IList<Message> myMessages;
        /// <summary>
        /// Whether detail messages are visible.
        /// </summary>
        private bool myDetailsVisible;
        /// <summary>
        /// The font of the group nodes.
        /// </summary>
        private Font myHeaderFont;
        /// <summary>
        /// The indent of non-header lines when printing or saving.
        /// </summary>
        private int myPrintingIndent;
        /// <summary>
        /// Whether the form shows a calculation in progress.
        /// </summary>
        private bool myFormShowsCalculationInProgress;

        private IContainer components;
        private TableLayoutPanel myTableLayoutPanel;
        private CProButton myClose;
        private CProButton mySaveBtn;
        private CProButton myPrintBtn;
        private CProButton myDetailsBtn;
        private CProTreeView myView;
        #endregion
        #region Event first in the handlers
        /// <summary>
        /// Updates the text of the close button depending on whether a tool is selected in a message combobox.
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        private void onComboBoxSelectedIndexChanged(object theSender, EventArgs theArgs)
        {
            // Only combobox events change the close button text; other senders leave it as it is.
            if (!(theSender is ComboBox))
            {
                return;
            }

            // Check messages
            foreach (Message aMessage in Messages)
            {
                // Check if message has an own control.
                if (aMessage.Control != null && aMessage.Control is ComboBox)
                {
                    ComboBox aComboBox = (ComboBox)aMessage.Control;
                    // The close button shows the confirm text as soon as any message combobox has
                    // a ToolClass item selected, and the first match ends the search. A
                    // SelectedIndex of -1 means nothing is selected and is checked before Items is
                    // indexed.
                    if (aComboBox.SelectedIndex != -1 && aComboBox.Items[aComboBox.SelectedIndex] is ToolClass)
                    {
                        myClose.Text = GALDELIO.Core.Utility.TranslationController.tr("#LOC_CPRO_SETTINGS_MANAGEMENT_TOOL_SETBASETOOL_OK_0");
                        return;
                    }
                }
            }
            // No combobox holds a tool, so the text falls back to the button's own localization
            // key.
            myClose.Text = GALDELIO.Core.Utility.TranslationController.tr(myClose.LocKey, this);
        }
        #endregion
        #region Primary Prroperties

        /// <summary>
        /// Gets or sets a value determining whether details are visible or not.
        /// </summary>
        /// <value>The value indicating whether the details are visible.</value>
        public bool DetailsVisible
        {
            // The field is stored before updateDetails runs because getParentNode reads
            // DetailsVisible while detail messages are displayed. Every assignment runs
            // updateDetails, which adds or removes detail groups and relabels the details button.
            set
            {
                myDetailsVisible = value;
                updateDetails();
            }
            get
            {
                return myDetailsVisible;
            }
        }
        #endregion
        #region Public Fields

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public FormReport()
            : this(false)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="isSetFormShowCalcuclationInProgress"></param>
        public FormReport(bool isSetFormShowCalcuclationInProgress)
        {
            // Create Icons
            ImageList aImages = new ImageList();
            // The keys match the ImageKey values given to header and group nodes in getParentNode.
            // The first image has index 0, which the designer sets as the tree's default
            // ImageIndex, so nodes without an ImageKey show the empty icon.
            aImages.Images.Add("nulti", GALDELIO.Core.UI.Common.CoreResources.Icons.Empty);
            aImages.Images.Add("error", GALDELIO.Core.UI.Common.CoreResources.Icons.Messages_ShowErrorMessages);
            aImages.Images.Add("warning", GALDELIO.Core.UI.Common.CoreResources.Icons.Messages_ShowWarningMessages);
            aImages.Images.Add("info", GALDELIO.Core.UI.Common.CoreResources.Icons.Messages_ShowInfoMessages);

            // Create the list of all messages (needed for printing etc.)
            myMessages = new List<Message>();

            // Initialize
            InitializeComponent();
            // The bold header font is derived from the tree font, so it must come after
            // InitializeComponent, which creates myView.
            myHeaderFont = new Font(myView.Font, FontStyle.Bold);

            // Add constraining icons to the tree view (needed for showing messages).
            myView.ImageList = aImages;

            // Clear the control
            Clear();
            // Clear relabels myDetailsBtn through DetailsVisible and this setter changes the
            // button states, so both need the controls created by InitializeComponent.
            this.FormShowsCalculationInProgress = isSetFormShowCalcuclationInProgress;
            // Default indent when printing
            myPrintingIndent = 10;
        }
        #endregion
        #region Primary Methods
        /// <summary>
        /// Clears all messages.
        /// </summary>
        public void Clear()
        {
            // Setting DetailsVisible to false runs updateDetails, which removes detail groups and
            // sets the show-details text; Nodes.Clear then removes everything left, including
            // headers and any progress placeholder.
            myMessages.Clear();
            DetailsVisible = false;
            myView.Nodes.Clear();
        }

        public void AddMessage(Message theMessage)
        {
            // Redraw is suspended only while the form is on screen; EndUpdate below runs in either
            // case.
            if (Visible)
            {
                myView.BeginUpdate();
            }

            // The first real message replaces the progress placeholder: the setter re-enables the
            // buttons and Clear removes the placeholder node, together with any messages stored
            // before the flag was set.
            if (myFormShowsCalculationInProgress)
            {
                FormShowsCalculationInProgress = false;
                Clear();
            }

            // Stored before display so saving, printing and the detail toggle see every message,
            // including detail messages that are hidden now.
            myMessages.Add(theMessage);
            // Subscribes the form so a ToolClass selection in this combobox relabels the close
            // button.
            if (theMessage.Control != null && theMessage.Control is ComboBox)
            {
                ((ComboBox)theMessage.Control).SelectedIndexChanged += onComboBoxSelectedIndexChanged;
            }

            // Messages without text, and detail messages while details are hidden, are stored but
            // produce no nodes here.
            displayMessage(theMessage);
            myView.EndUpdate();
            // Processes pending window messages so the new nodes are painted right away.
            Application.DoEvents();
        }

        /// <summary>
        /// Gets a list of all messages.
        /// <br>
        /// <i> This list is a copy of the internal message list, so further modifications to this list do not influence
        /// this form. </i></br>
        /// </summary>
        /// <value>The list of all messages.</value>
        public List<Message> Messages
        {
            get
            {
                // A new list is built on each read, so changes made to it never reach myMessages.
                return new List<Message>(myMessages);
            }
        }

        /// <summary>
        /// While true, the close, save, print and details buttons are disabled until AddMessage
        /// resets the flag.
        /// </summary>
        public bool FormShowsCalculationInProgress
        {
            set
            {
                if (value)
                {
                    myPrintBtn.Enabled = false;
                    mySaveBtn.Enabled = false;
                    myDetailsBtn.Enabled = false;
                    myClose.Enabled = false;
                    myView.BeginUpdate();
                    // The placeholder goes straight to displayMessage and not into myMessages, so
                    // it is never saved or printed and disappears when Clear runs. Its group is
                    // passed as the raw key string, which becomes the node text, while the body
                    // line is translated.
                    Message aMessage = new Message(GALDELIO.Core.IContracts.MSG_TYPE.MSG_TYPE_INFO,
                                                          "#LOC_VIRTUALCUT_GROUP_PROGRESS",
                                                          new string[] { GALDELIO.Core.Utility.TranslationController.tr("#LOC_VIRTUALCUT_ANIMATION_IN_PROGRESS_BODY", this) });
                    displayMessage(aMessage);
                    myView.EndUpdate();
                }
                else
                {
                    myPrintBtn.Enabled = true;
                    mySaveBtn.Enabled = true;
                    myDetailsBtn.Enabled = true;
                    myClose.Enabled = true;
                }
                // Setting false only re-enables the buttons; the placeholder node stays in the
                // tree until Clear runs.
                myFormShowsCalculationInProgress = value;
            }
            get
            {
                return myFormShowsCalculationInProgress;
            }
        }
        #endregion
        #region Private Primary Methods

        /// <summary>
        /// Gets (and eventually creates) the header node which represents the given type.
        /// </summary>
        /// <param name="theType">The type of the messages.</param>
        /// <returns>The requested node or null if the type has no header node.</returns>
        private TreeNode getParentNode(MSG_TYPE theType)
        {
            // Fatal messages share the error header, which is tagged MSG_TYPE_ERROR. Any type
            // other than error, fatal or warning gets null, so the two-argument overload shows no
            // group for it.
            TreeNode aNode = null;
            if (theType == MSG_TYPE.MSG_TYPE_ERROR || theType == MSG_TYPE.MSG_TYPE_FATAL)
            {
                // The error node is always the first node.
                if (myView.Nodes.Count > 0 && (MSG_TYPE)myView.Nodes[0].Tag == MSG_TYPE.MSG_TYPE_ERROR)
                {
                    aNode = myView.Nodes[0];
                }
                else
                {
                    // Inserting at index 0 keeps the error header above warnings and all root
                    // groups, whichever message arrived first.
                    aNode = new TreeNode(GALDELIO.Core.Utility.TranslationController.tr("#LOC_VIRTUALCUT_HEADER_ERRORS", this));
                    aNode.Tag = MSG_TYPE.MSG_TYPE_ERROR;
                    aNode.ImageKey = "error";
                    aNode.NodeFont = myHeaderFont;
                    myView.Nodes.Insert(0, aNode);
                }
            }
            else if (theType == MSG_TYPE.MSG_TYPE_WARNING)
            {
                // The warning node follows the error node.
                int aIndex = 0;
                // Warnings sit at index 1 when an error header exists, else at 0. Example: with
                // roots [Errors, GroupA], aIndex becomes 1; GroupA is not the warning header, so a
                // new one is inserted at 1, giving [Errors, Warnings, GroupA].
                if (myView.Nodes.Count > 0 && (MSG_TYPE)myView.Nodes[0].Tag == MSG_TYPE.MSG_TYPE_ERROR)
                {
                    aIndex++;
                }
                if (myView.Nodes.Count > aIndex && (MSG_TYPE)myView.Nodes[aIndex].Tag == MSG_TYPE.MSG_TYPE_WARNING)
                {
                    aNode = myView.Nodes[aIndex];
                }
                else
                {
                    aNode = new TreeNode(GALDELIO.Core.Utility.TranslationController.tr("#LOC_VIRTUALCUT_HEADER_WARNINGS", this));
                    aNode.Tag = MSG_TYPE.MSG_TYPE_WARNING;
                    aNode.ImageKey = "warning";
                    aNode.NodeFont = myHeaderFont;
                    myView.Nodes.Insert(aIndex, aNode);
                }
            }
            return aNode;
        }
        /// <summary>
        /// Gets (and eventually creates) the node which represents the given type.
        /// </summary>
        /// <param name="theType">The type of the messages.</param>
        /// <param name="theGroup">The group for the messages.</param>
        /// <returns>The requested node or null if the messages are not shown.</returns>
        private TreeNode getParentNode(MSG_TYPE theType, string theGroup)
        {
            TreeNode aNode = null;
            // Info and detail groups are root nodes matched by text, so groups with the same name
            // share one node, whose tag and icon come from the message that created it.
            if (theType == MSG_TYPE.MSG_TYPE_INFO || theType == MSG_TYPE.MSG_TYPE_DETAIL)
            {
                // Detail messages are only shown if the details are visible.
                if (DetailsVisible || theType == MSG_TYPE.MSG_TYPE_INFO)
                {
                    // This branch runs only for info messages or while details are visible; a
                    // hidden detail message gets null, which displayMessage passes on.
                    foreach (TreeNode aChild in myView.Nodes)
                    {
                        if (aChild.Text == theGroup)
                        {
                            aNode = aChild;
                            break;
                        }
                    }

                    if (aNode == null)
                    {
                        // A new root group is appended after all existing roots, below the error
                        // and warning headers. Its tag lets updateDetails find info anchors and
                        // detail groups.
                        aNode = new TreeNode(theGroup);
                        aNode.Tag = theType;
                        aNode.ImageKey = "info";
                        aNode.NodeFont = myHeaderFont;
                        myView.Nodes.Add(aNode);
                    }
                }
            }
            else
            {
                // Error, fatal and warning groups live one level down, under their header node.
                TreeNode aHeaderNode = getParentNode(theType);
                if (aHeaderNode != null)
                {
                    foreach (TreeNode aChild in aHeaderNode.Nodes)
                    {
                        if (aChild.Text == theGroup)
                        {
                            aNode = aChild;
                            break;
                        }
                    }

                    if (aNode == null)
                    {
                        // Child groups under a header need no tag, since updateDetails and the
                        // header lookup only read Tag on root nodes.
                        aNode = new TreeNode(theGroup);
                        aNode.NodeFont = myHeaderFont;
                        aHeaderNode.Nodes.Add(aNode);
                        // Expanding the header reveals the new group; preventCollapse keeps it
                        // open afterwards.
                        if (!aHeaderNode.IsExpanded)
                        {
                            aHeaderNode.ExpandAll();
                        }
                    }
                }
            }
            return aNode;
        }
        /// <summary>
        /// Creates nodes for the given message and adds them to the right node according
        /// to the message groups.
        /// </summary>
        /// <param name="theMessage">The message.</param>
        /// <returns>The group node or null if the message is not shown.</returns>
        private TreeNode displayMessage(Message theMessage)
        {
            TreeNode aNode = null;
            // Messages with null or empty text produce no nodes and return null, like hidden
            // detail messages.
            if (theMessage.Text != null && theMessage.Text.Length > 0)
            {
                aNode = getParentNode(theMessage.Type, theMessage.Group);
                if (aNode != null)
                {
                    // Each text line becomes one child node; an optional hosted control follows,
                    // then an empty spacer node. A message of three lines without a control
                    // therefore adds four children, a count updateDetails relies on.
                    foreach (string t in theMessage.Text)
                    {
                        aNode.Nodes.Add(t);
                    }

                    Control aControl = theMessage.Control;
                    if (aControl != null)
                    {
                        aNode.Nodes.Add(new CProTreeNode(string.Empty, null, aControl));
                    }
                    aNode.Nodes.Add(new TreeNode());

                    // Groups are expanded when filled, so every line is visible without clicking.
                    if (!aNode.IsExpanded)
                    {
                        aNode.ExpandAll();
                    }
                }
            }
            return aNode;
        }
        /// <summary>
        /// Shows or removes the detail messages.
        /// </summary>
        private void updateDetails()
        {
            if (myDetailsVisible)
            {
                // Detail groups are placed in front of the info groups.
                TreeNode aInfoNode = null;
                // The first info root is the anchor in front of which newly created detail groups
                // are moved.
                foreach (TreeNode aChild in myView.Nodes)
                {
                    if ((MSG_TYPE)aChild.Tag == MSG_TYPE.MSG_TYPE_INFO)
                    {
                        aInfoNode = aChild;
                        break;
                    }
                }

                myView.BeginUpdate();
                // Walking myMessages in insertion order lets the anchor advance past info groups
                // in the same order the messages came in.
                foreach (Message aMessage in myMessages)
                {
                    if (aMessage.Type == MSG_TYPE.MSG_TYPE_DETAIL)
                    {
                        TreeNode aTemp = displayMessage(aMessage);
                        // Only move groups which were created right now.
                        if (aTemp != null && aTemp.Nodes.Count == aMessage.Text.Length + 1 && aInfoNode != null)
                        {
                            myView.Nodes.Remove(aTemp);
                            // Inserting at the anchor's index places the detail group directly
                            // before the anchor.
                            myView.Nodes.Insert(aInfoNode.Index, aTemp);
                        }
                    }
                    else if (aMessage.Type == MSG_TYPE.MSG_TYPE_INFO && aInfoNode != null && aInfoNode.Text == aMessage.Group)
                    {
                        // Moving the anchor on when its own info message is passed keeps message
                        // order. Example: messages I(A), D(B), I(C) with roots [A, C]: the anchor
                        // starts at A, moves to C on I(A), then B is moved before C, giving [A, B,
                        // C].
                        aInfoNode = aInfoNode.NextNode;
                    }
                }
                myView.EndUpdate();
                myDetailsBtn.Text = GALDELIO.Core.Utility.TranslationController.tr("#LOC_VIRTUALCUT_HIDEDETAILS_BUTTON", this);
            }
            else
            {
                // Detail roots are gathered first and removed in a second pass, so the loop never
                // walks a collection it is shrinking.
                IList<TreeNode> aDetailNodes = new List<TreeNode>();
                foreach (TreeNode aChild in myView.Nodes)
                {
                    // Only root nodes tagged DETAIL are removed; detail lines that joined an info
                    // group of the same name stay until Clear.
                    if ((MSG_TYPE)aChild.Tag == MSG_TYPE.MSG_TYPE_DETAIL)
                    {
                        aDetailNodes.Add(aChild);
                    }
                }

                if (aDetailNodes.Count > 0)
                {
                    myView.BeginUpdate();
                    foreach (TreeNode aChild in aDetailNodes)
                    {
                        myView.Nodes.Remove(aChild);
                    }
                    myView.EndUpdate();
                }
                myDetailsBtn.Text = GALDELIO.Core.Utility.TranslationController.tr("#LOC_VIRTUALCUT_SHOWDETAILS_BUTTON", this);
            }
            // Processes pending window messages so the changed tree and button text are painted at
            // once.
            Application.DoEvents();
        }
        #endregion
        #region Events

        /// <summary>
        /// Saves the report as plain or rich text.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onSaveClick(object sender, EventArgs e)
        {
            var aDiag = new FileDialogEx();
            aDiag.Filter = string.Join("|", new string[] { TranslationController.tr("Rich Text Format (*.rtf)|*.rtf", this), TranslationController.tr("Text File (*.txt)|*.txt", this) });
            // FilterIndex is 1-based, so 2 preselects the plain text entry, and a result of 1
            // selects RTF below.
            aDiag.FilterIndex = 2;
            aDiag.RestoreDirectory = true;
            if (aDiag.ShowDialog(this))
            {
                RichTextBoxStreamType aFileType = RichTextBoxStreamType.PlainText;
                if (aDiag.FilterIndex == 1)
                {
                    aFileType = RichTextBoxStreamType.RichText;
                }
                // The report is built in an off-screen rich text box so one SaveFile call can
                // write either format; plain text keeps the lines but loses bold headings and
                // indents.
                CProRichTextBox aTextBox = new CProRichTextBox();
                if (myMessages.Count > 0)
                {
                    // Messages are written in insertion order, including detail messages whatever
                    // DetailsVisible is. A heading is written whenever the group differs from the
                    // previous message's, so a group split by another gets a second heading, and a
                    // first message with an empty group gets none.
                    string group = string.Empty;
                    foreach (Message aMessage in myMessages)
                    {
                        StringBuilder sb;
                        if (aMessage.Group != group)
                        {
                            sb = new StringBuilder();
                            sb.AppendLine(aMessage.Group);
                            sb.AppendLine();
                            // Font and indent set before AppendText apply to the appended text:
                            // the heading bold at zero indent, the body after it at
                            // myPrintingIndent.
                            aTextBox.SelectionFont = myHeaderFont;
                            aTextBox.SelectionIndent = 0;
                            aTextBox.AppendText(sb.ToString());
                            aTextBox.SelectionFont = myView.Font;
                            aTextBox.SelectionIndent = myPrintingIndent;

                            group = aMessage.Group;
                        }
                        sb = new StringBuilder();
                        if (aMessage.Type == MSG_TYPE.MSG_TYPE_ERROR || aMessage.Type == MSG_TYPE.MSG_TYPE_FATAL)
                        {
                            // Error and fatal messages get a translated heading line above their
                            // text.
                            sb.AppendLine(GALDELIO.Core.Utility.TranslationController.tr("#LOC_VIRTUALCUT_HEADER_DETAILS_HEAD", this));
                        }
                        if (aMessage.Text != null && aMessage.Text.Length > 0)
                        {
                            foreach (string t in aMessage.Text)
                            {
                                sb.AppendLine(t);
                            }
                        }
                        // A blank line separates each message from the next.
                        sb.AppendLine();
                        aTextBox.AppendText(sb.ToString());
                    }
                }
                // Nothing is written when the dialog is cancelled; with no messages an empty
                // document is saved.
                aTextBox.SaveFile(aDiag.FileName, aFileType);
            }
        }

        /// <summary>
        /// Creates the lines to print.
        /// </summary>
        /// <returns></returns>
        private List<PrintLine> getPrintLinesList()
        {
            // Follows the same layout as saving, so print and file match: group heading plus an
            // empty heading line, an optional error heading, the text lines and a blank line per
            // message.
            List<PrintLine> aPrintLines = new List<PrintLine>();
            try
            {
                if (myMessages.Count > 0)
                {
                    string aTextToPrint = string.Empty;
                    foreach (Message aMessage in myMessages)
                    {
                        if (aMessage.Group != aTextToPrint)
                        {
                            aPrintLines.Add(getPrintingLine(aMessage.Group, true));
                            aPrintLines.Add(getPrintingLine(string.Empty, true));
                            aTextToPrint = aMessage.Group;
                        }
                        if (aMessage.Type == MSG_TYPE.MSG_TYPE_ERROR || aMessage.Type == MSG_TYPE.MSG_TYPE_FATAL)
                        {
                            aPrintLines.Add(getPrintingLine(GALDELIO.Core.Utility.TranslationController.tr("#LOC_VIRTUALCUT_HEADER_DETAILS_HEAD", this), false));
                        }
                        if (aMessage.Text != null && aMessage.Text.Length > 0)
                        {
                            foreach (string aString in aMessage.Text)
                            {
                                aPrintLines.Add(getPrintingLine(aString, false));
                            }
                        }
                        aPrintLines.Add(getPrintingLine(string.Empty, false));
                    }
                }
                return aPrintLines;
            }
            catch (Exception exc)
            {
                // Any failure is shown to the user and null is returned, which onPrintClick passes
                // on as the text to print.
                MessageBox.Show(this, exc.Message);
                return null;
            }
        }
        /// <summary>
        /// Prints the report.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onPrintClick(object sender, EventArgs e)
        {
            // Printing runs through the print operation on the shared operation stack; this form
            // only supplies the lines and sets automatic mode.
            OperationPrint aPrintOp = UILogicController.OperationStack.GetOperation((int)OperationID.Print) as OperationPrint;
            aPrintOp.PrintDocument.PrintMode = ViewPrintDocument.Mode.Automatic;
            aPrintOp.PrintDocument.TextToPrint = getPrintLinesList();
            aPrintOp.Start();
        }

        /// <summary>
        /// Creates a line to print.
        /// </summary>
        /// <param name="theText"></param>
        /// <param name="theHeader"></param>
        /// <returns></returns>
        private PrintLine getPrintingLine(string theText, bool theHeader)
        {
            PrintLine aLine = new PrintLine();
            aLine.Text = theText;
            // Heading lines use the bold font at indent 0, matching the group nodes of the tree.
            if (theHeader)
            {
                aLine.Font = myHeaderFont;
                aLine.Indent = 0;
            }
            else
            {
                // Take the font from the treeview otherwise the print differs from the editor
                aLine.Font = myView.Font;
                // Body lines are indented by myPrintingIndent, 10 unless changed after
                // construction.
                aLine.Indent = myPrintingIndent;
            }
            return aLine;
        }

        /// <summary>
        /// Close button clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onCloseClicked(object sender, EventArgs e)
        {
            // Both handlers end in Close; the result tells the caller whether the close button
            // (OK) or the window closer (Cancel) was used.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        ///  Cancel button clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onCancelClicked(object sender, EventArgs e)
        {
            // Wired to CloserPressed of the base form in InitializeComponent.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// Shows the first node if there is any.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onShown(object sender, EventArgs e)
        {
            // Scrolls the tree to its first root, normally the error header when errors exist.
            if (myView.Nodes.Count > 0)
            {
                myView.Nodes[0].EnsureVisible();
            }
        }
        /// <summary>
        /// Prevents that a node will be collapsed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void preventCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Cancelling every collapse keeps all groups open; the designer also hides the plus
            // and minus glyphs.
            e.Cancel = true;
        }
        /// <summary>
        /// Prevents that a node will be selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void preventSelection(object sender, TreeViewCancelEventArgs e)
        {
            // Cancelling every selection keeps the tree a read-only list of lines.
            e.Cancel = true;
        }
        /// <summary>
        /// Toggles the detail visibility.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onDisplayDetails(object sender, EventArgs e)
        {
            // The property setter does the work, so the tree and the button text change together.
            DetailsVisible = !DetailsVisible;
        }
        #endregion
        #region Overrides
        /// <summary>
        /// Releases the resources of the form.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, not from a finalizer.
            if (components != null && disposing)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Windows Form Designer generated code

        /// <summary>
        /// Builds a 3-column, 6-row layout: the tree spans columns 0 and 1 over rows 0 to 4, close,
        /// save and print sit in column 2 at rows 0, 2 and 3, and the details button sits in column
        /// 1, row 5. Row 1 is a fixed 10-pixel gap and row 4 takes the remaining height. Close is
        /// the AcceptButton, so Enter closes with OK, and the details button is not localizable
        /// because updateDetails sets its text.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormReport));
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
            this.myTableLayoutPanel.Controls.Add(this.myDetailsBtn, 1, 5);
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
            this.mySaveBtn.Font = new Font("Segoe UI", 9F);
            this.mySaveBtn.ForeColor = Color.Black;
            this.mySaveBtn.GradientBottom = Color.FromArgb(165, 165, 165);
            this.mySaveBtn.GradientTop = Color.FromArgb(222, 222, 222);
            this.mySaveBtn.IsLocalizable = true;
            this.mySaveBtn.Location = new Point(395, 66);
            this.mySaveBtn.LocKey = "#LOC_REPORT_SAVE_BUTTON";
            this.mySaveBtn.Margin = new Padding(12, 5, 12, 5);
            this.mySaveBtn.Name = "mySaveBtn";
            this.mySaveBtn.PrimaryButton = false;
            this.mySaveBtn.Size = new Size(160, 30);
            this.mySaveBtn.SizePolicy = CProButtonStdWidth.Width160;
            this.mySaveBtn.TabIndex = 10;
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
            this.myPrintBtn.Font = new Font("Segoe UI", 9F);
            this.myPrintBtn.ForeColor = Color.Black;
            this.myPrintBtn.GradientBottom = Color.FromArgb(165, 165, 165);
            this.myPrintBtn.GradientTop = Color.FromArgb(222, 222, 222);
            this.myPrintBtn.IsLocalizable = true;
            this.myPrintBtn.Location = new Point(395, 106);
            this.myPrintBtn.LocKey = "#LOC_REPORT_PRINT_BUTTON";
            this.myPrintBtn.Margin = new Padding(12, 5, 12, 5);
            this.myPrintBtn.Name = "myPrintBtn";
            this.myPrintBtn.PrimaryButton = false;
            this.myPrintBtn.Size = new Size(160, 29);
            this.myPrintBtn.SizePolicy = CProButtonStdWidth.Width160;
            this.myPrintBtn.TabIndex = 9;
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
            this.myClose.Font = new Font("Segoe UI", 9F);
            this.myClose.ForeColor = Color.White;
            this.myClose.GradientBottom = Color.FromArgb(22, 79, 142);
            this.myClose.GradientTop = Color.FromArgb(0, 157, 224);
            this.myClose.IsLocalizable = true;
            this.myClose.Location = new Point(395, 17);
            this.myClose.LocKey = "#LOC_REPORT_CLOSE_BUTTON";
            this.myClose.Margin = new Padding(12, 17, 12, 5);
            this.myClose.Name = "myClose";
            this.myClose.Padding = new Padding(1);
            this.myClose.PrimaryButton = true;
            this.myClose.Size = new Size(160, 29);
            this.myClose.SizePolicy = CProButtonStdWidth.Width160;
            this.myClose.TabIndex = 8;
            this.myClose.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            this.myClose.UseVisualStyleBackColor = false;
            this.myClose.VisualTheme = StyleTheme.Light;
            this.myClose.Click += new EventHandler(this.onCloseClicked);
            // 
            // myDetailsBtn
            // 
            this.myDetailsBtn.Anchor = AnchorStyles.Right;
            this.myDetailsBtn.BackColor = Color.Transparent;
            this.myDetailsBtn.DisableForeColor = Color.FromArgb(204, 204, 204);
            this.myDetailsBtn.FillColor = Color.White;
            this.myDetailsBtn.Font = new Font("Segoe UI", 9F);
            this.myDetailsBtn.ForeColor = Color.Black;
            this.myDetailsBtn.GradientBottom = Color.FromArgb(165, 165, 165);
            this.myDetailsBtn.GradientTop = Color.FromArgb(222, 222, 222);
            this.myDetailsBtn.IsLocalizable = false;
            this.myDetailsBtn.Location = new Point(211, 430);
            this.myDetailsBtn.LocKey = "#LOC_REPORT_DETAILS_BUTTON";
            this.myDetailsBtn.Margin = new Padding(12, 5, 12, 17);
            this.myDetailsBtn.Name = "myDetailsBtn";
            this.myDetailsBtn.PrimaryButton = false;
            this.myDetailsBtn.Size = new Size(160, 29);
            this.myDetailsBtn.SizePolicy = CProButtonStdWidth.Width160;
            this.myDetailsBtn.TabIndex = 11;
            this.myDetailsBtn.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            this.myDetailsBtn.UseVisualStyleBackColor = false;
            this.myDetailsBtn.VisualTheme = StyleTheme.Light;
            this.myDetailsBtn.Click += new EventHandler(this.onDisplayDetails);
            // 
            // myView
            // 
            this.myView.BackColor = Color.White;
            this.myTableLayoutPanel.SetColumnSpan(this.myView, 2);
            this.myView.DisabledNodes = (List<TreeNode>)resources.GetObject("myView.DisabledNodes");
            this.myView.Dock = DockStyle.Fill;
            this.myView.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            this.myView.Font = new Font("Segoe UI", 9F);
            this.myView.ForeColor = Color.Black;
            this.myView.HotTracking = true;
            this.myView.ImageIndex = 0;
            this.myView.Indent = 19;
            this.myView.LastClickedNode = null;
            this.myView.Location = new Point(12, 12);
            this.myView.Margin = new Padding(12, 12, 5, 5);
            this.myView.Name = "myView";
            this.myView.NodesEqualityComparer = null;
            this.myTableLayoutPanel.SetRowSpan(this.myView, 5);
            this.myView.SelectedImageIndex = 0;
            this.myView.SelectedNodes = (List<TreeNode>)resources.GetObject("myView.SelectedNodes");
            this.myView.ShowLines = false;
            this.myView.ShowPlusMinus = false;
            this.myView.ShowRootLines = false;
            this.myView.Size = new Size(366, 408);
            this.myView.SupportedSelectionMode = SelectionMode.One;
            this.myView.TabIndex = 12;
            this.myView.TreeViewClosedNodeColor = Color.FromArgb(204, 204, 204);
            this.myView.TreeViewDisabledNodeColor = Color.FromArgb(204, 204, 204);
            this.myView.TreeViewInactiveSelectedNodeColor = Color.FromArgb(220, 220, 220);
            this.myView.TreeViewNodeColorMouseOver = Color.FromArgb(0, 157, 224);
            this.myView.TreeViewOpenedNodeColor = Color.FromArgb(0, 157, 224);
            this.myView.TreeViewSelectedNodeColor = Color.FromArgb(204, 235, 249);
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
            this.LocKey = "#LOC_REPORT_TITLE";
            this.Name = "FormReport";
            this.Shown += new EventHandler(this.onShown);
            this.CloserPressed += new EventHandler<EventArgs>(this.onCancelClicked);
            this.Controls.SetChildIndex(this.myTableLayoutPanel, 0);
            this.myTableLayoutPanel.ResumeLayout(false);
            this.myTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
