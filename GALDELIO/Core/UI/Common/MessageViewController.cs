/*
 * Collects messages from the application and the document kernel into a list view. For each
 * message type it also decides whether the message pops up in a message box or brings the docked
 * message window forward. Every message goes through the four-argument AddMessage: inactive types
 * are dropped, the popup rules are checked, the text is flattened to one line, any object ids in
 * the parameter are attached, and the entry goes to the own view or to a redirect target,
 * marshalled to that view's thread when needed. Subscribers get the new per-type count through
 * MessageCountChanged. Selecting list entries turns their referenced object ids into a document
 * selection or into temporary display objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

using TD.SandDock;

namespace GALDELIO.Core.UI.Common
{
    public sealed partial class MessageViewController:SelectionView, IMessageController
    {
        /// <summary>
        /// Used with Control.Invoke so that AddMessage runs ControlMessageView.AddMessage on the
        /// thread that owns the view when it is called from another thread.
        /// </summary>
        private delegate void AddMessageDelegate(int theType, string theText, IList<int> theObjectIds);

        /// <summary>
        /// Lets AddMessage read the per-type count through Invoke on the view's thread, right after
        /// adding a message from another thread.
        /// </summary>
        private delegate int GetMessageCountDelegate(MSG_TYPE theType);

        /// <summary>
        /// Event data for MessageCountChanged and MessageTypeActiveChanged: the message type, its
        /// current count and whether the type is active.
        /// </summary>
        public sealed class MessageEventArgs:IContracts.EventArgs.EventArgs
        {
            private MSG_TYPE myType;

            public MSG_TYPE Type
            {
                get {
                    return myType;
                }
            }

            public int MessageCount
            {
                get {
                    return myMessageCount;
                }
            }

            private int myMessageCount;

            /// <summary>
            /// SetMessageTypeActive passes -1 as the number because only the active flag changed.
            /// AddMessage and Clear pass a real count.
            /// </summary>
            public MessageEventArgs(MSG_TYPE theType, int theNumber, bool theIsActive)
            {
                myType = theType;
                myMessageCount = theNumber;
                myIsActive = theIsActive;
            }

            public bool IsActive
            {
                get {
                    return myIsActive;
                }
            }

            private bool myIsActive;
        }

        /// <summary>
        /// maximum line length of message box text; longer text is wrapped
        /// </summary>
        private const int MaxMessageBoxTextLength = 100;

        /// <summary>
        /// Constructs MessageViewController
        /// </summary>
        public MessageViewController() : this(new ControlMessageView())
        {
        }

        /// <summary>
        /// Constructs a MessageViewController that shows its messages in the given view, as the
        /// message window of a main frame holds it.
        /// </summary>
        public MessageViewController(ControlMessageView theListView)
        {
            // The delegate is kept in a field, so the same instance that is registered with
            // OccDocument below stays referenced by this controller.
            myMessageCallback = addMessageCallback;
            myListView = theListView;
            myRedirected = false;
            myAddMessageDelegate = myListView.AddMessage;
            myGetMessageCountDelegate = myListView.GetMessageCount;
            myListOfTempDispObjects = new List<int>();
            // AddMessage and Clear index this dictionary without a lookup check, so every enum
            // value gets an entry here. All types start active.
            myActiveMessageTypes = new Dictionary<MSG_TYPE, bool>();
            foreach(MSG_TYPE aType in Enum.GetValues(typeof(MSG_TYPE)))
            {
                myActiveMessageTypes[aType] = true;
            }
            // A selection change in the list erases earlier temporary objects and passes the
            // selection on. A right click asks for the popup menu.
            myListView.SelectedIndexChanged += selectedIndexChanged;
            myListView.MouseDown += onMouseDown;
            // From here on, messages from the document kernel arrive through addMessageCallback.
            OccDocument.SetMessageCallback(myMessageCallback);
        }

        #region public methods

        /// <summary>
        /// decides to which view messages are redirected instead of the own view
        /// </summary>
        /// <param name="theListView">another message view</param>
        public void SetRedirection(ControlMessageView theListView)
        {
            // A null view switches back to the own view. While redirected, no message box or
            // window activation happens, and the count event is not raised.
            if(theListView != null)
            {
                myRedirected = true;
                myRedirectedView = theListView;
                myAddMessageDelegateRedirected = myRedirectedView.AddMessage;
            } else
            {
                myRedirected = false;
                myRedirectedView = null;
                myAddMessageDelegateRedirected = null;
            }
        }

        /// <summary>
        /// for draw commands
        /// </summary>
        private void onMouseDown(object theSender, MouseEventArgs theArgs)
        {
            // Only a right click on the own list raises the popup request, with the click position
            // relative to the list.
            if(theSender == myListView && theArgs.Button == MouseButtons.Right)
            {
                raisePopupRequested(myListView, theArgs.X, theArgs.Y);
            }
        }

        private void selectedIndexChanged(object theSender, EventArgs theArgs)
        {
            // Objects drawn only temporarily for the previous selection are erased before the new
            // selection is raised. Selected fills this list again.
            if(myListOfTempDispObjects != null && myListOfTempDispObjects.Count > 0)
            {
                DisplayController.EraseObjects(myListOfTempDispObjects);
                myListOfTempDispObjects.Clear();
            }
            // While this flag is set, Selected and SetSelected leave the list's selected indices
            // alone, so the selection that is being passed on is not cleared.
            myInsideSelectedIndexChanged = true;
            raiseSelectionChanged();
            myInsideSelectedIndexChanged = false;
        }

        /// <summary>
        /// Sets a message type active or nonactive
        /// </summary>
        /// <param name="theType">Message type</param>
        /// <param name="theIsActive">Active flag</param>
        public void SetMessageTypeActive(MSG_TYPE theType, bool theIsActive)
        {
            // An inactive type is dropped at the start of AddMessage: no message box, no list
            // entry and no count event.
            myActiveMessageTypes[theType] = theIsActive;
            if(MessageTypeActiveChanged != null)
            {
                MessageTypeActiveChanged(this, new MessageEventArgs(theType, -1, theIsActive));
            }
        }

        public event EventHandler<MessageEventArgs> MessageCountChanged;

        public event EventHandler<MessageEventArgs> MessageTypeActiveChanged;

        /// <summary>
        /// The comparisons below use &lt;=, so lower enum values count as more severe and pop up at
        /// any level at or above them.
        /// </summary>
        public MSG_TYPE PopupLevel { get; set; }

        public MSG_TYPE PopupLevelWithoutView { get; set; }

        /// <summary>
        /// Messages of this type and before in enum order pop up in a message box.
        /// </summary>
        public void SetMessageReporting(MSG_TYPE theType)
        {
            PopupLevel = theType;
        }

        /// <summary>
        /// Messages of this type and before pop up in a message box while the view is hidden.
        /// </summary>
        public void SetUserMessageReporting(MSG_TYPE theType)
        {
            PopupLevelWithoutView = theType;
        }

        /// <summary>
        /// Checks are made in this order. A redirected controller never shows a box. A type at or
        /// below PopupLevel always does. Otherwise a box appears only while the view is hidden and
        /// the type is at or below PopupLevelWithoutView.
        /// </summary>
        private bool isShowMessageBox(MSG_TYPE theType)
        {
            bool anIsVisible = FormUtilities.IsDockableVisible(myListView, true);
            if(myRedirected)
            {
                return false;
            }
            if(theType <= PopupLevel)
            {
                return true;
            }
            if(!anIsVisible)
            {
                return theType <= PopupLevelWithoutView;
            }
            return false;
        }

        /// <summary>
        /// should show message view
        /// </summary>
        private bool isShowMessageView(MSG_TYPE theType)
        {
            // The second check uses false as its flag. The view counts as inactive when the first
            // check says visible and the second says not.
            bool anIsViewVisibile = FormUtilities.IsDockableVisible(myListView, true);
            bool anIsViewInactive = false;
            if(anIsViewVisibile)
            {
                anIsViewInactive = !FormUtilities.IsDockableVisible(myListView, false);
            }
            // The method returns true only when the controller is not redirected, the view is
            // inactive in that sense and the type is at or below PopupLevelWithoutView. AddMessage
            // then activates the surrounding dock control.
            if(myRedirected)
            {
                return false;
            }
            if(!anIsViewInactive)
            {
                return false;
            }
            return theType <= PopupLevelWithoutView;
        }

        /// <summary>
        /// Wraps long text by inserting a newline after every theMaxLength characters. Null and
        /// short strings come back unchanged.
        /// </summary>
        private string checkStringLength(string theString, int theMaxLength)
        {
            if(theString == null || theString.Length <= theMaxLength)
            {
                return theString;
            }
            // The step is theMaxLength + 1 because each insert lengthens the string by one. For
            // 250 characters and a maximum of 100, newlines go in at 100 and 201, and the loop
            // stops at 302, which is past the new length of 252.
            for(int i = theMaxLength; i < theString.Length; i += theMaxLength + 1)
            {
                theString = theString.Insert(i, "\n");
            }
            return theString;
        }

        /// <summary>
        /// Gets the caption of the messagebox for the messagetype
        /// </summary>
        /// <param name="theType">the message type</param>
        /// <returns>the caption of the messagebox</returns>
        private string getMessageBoxCaption(MSG_TYPE theType)
        {
            switch(theType)
            {
                case MSG_TYPE.MSG_ERROR:
                    return TranslationController.tr(StringResources.MessageViewController_ErrorMessageBoxCaption, this);
                case MSG_TYPE.MSG_WARNING:
                    return TranslationController.tr(StringResources.MessageViewController_WarningMessageBoxCaption, this);
                case MSG_TYPE.MSG_RECOGNIZED:
                    return TranslationController.tr(StringResources.MessageViewController_RecognizedMessageBoxCaption, this);
                case MSG_TYPE.MSG_NOTE:
                case MSG_TYPE.MSG_NOTE2:
                    return TranslationController.tr(StringResources.MessageViewController_NoteMessageBoxCaption, this);
                default:
                    return TranslationController.tr(StringResources.MessageViewController_OtherMessageBoxCaption, this);
            }
        }

        /// <summary>
        /// Gets the text of the message box for the given type and text
        /// </summary>
        /// <param name="theType">Message type</param>
        /// <param name="theMessage">Message</param>
        /// <returns>the text of the messagebox</returns>
        private string getMessageBoxText(MSG_TYPE theType, string theMessage, object theMessageParameter)
        {
            string aMessageBoxText = null;
            // Null or empty text is replaced by a translated placeholder, so the box never shows
            // an empty body.
            if(string.IsNullOrEmpty(theMessage))
            {
                aMessageBoxText = TranslationController.tr("No message text", this);
            } else
            {
                aMessageBoxText = string.Copy(theMessage);
            }
            if(theType == MSG_TYPE.MSG_ERROR)
            {
                // The error prefix is added before wrapping, so it counts toward the first line's
                // length.
                aMessageBoxText = TranslationController.tr(StringResources.MessageViewController_ErrorText, this) + aMessageBoxText;
            }
            aMessageBoxText = checkStringLength(aMessageBoxText, MaxMessageBoxTextLength);
            // The exception message and stack trace are appended after wrapping, so their own line
            // breaks are kept as they are.
            if(theMessageParameter is Exception)
            {
                Exception anException = theMessageParameter as Exception;
                aMessageBoxText += TranslationController.format(StringResources.MessageViewController_ExceptionText, this, new object[] { anException.Message, anException.StackTrace });
            }
            return aMessageBoxText;
        }

        /// <summary>
        /// Gets the icon of the messagebox for the message type
        /// </summary>
        /// <param name="theType">The message type</param>
        /// <returns>The messagebox icon</returns>
        private MessageBoxIcon getMessageBoxIcon(MSG_TYPE theType)
        {
            switch(theType)
            {
                case MSG_TYPE.MSG_ERROR:
                case MSG_TYPE.MSG_WARNING:
                    return MessageBoxIcon.Hand;
                case MSG_TYPE.MSG_RECOGNIZED:
                    return MessageBoxIcon.Exclamation;
                case MSG_TYPE.MSG_NOTE:
                case MSG_TYPE.MSG_NOTE2:
                    return MessageBoxIcon.Asterisk;
                default:
                    return MessageBoxIcon.Hand;
            }
        }

        /// <summary>
        /// Adds message
        /// </summary>
        /// <param name="theType">Message type</param>
        /// <param name="theMessage">Message text</param>
        public void AddMessage(MSG_TYPE theType, string theMessage)
        {
            AddMessage(theType, theMessage, null);
        }

        /// <summary>
        /// Adds message
        /// </summary>
        /// <param name="theType">Message type</param>
        /// <param name="theMessage">Message text</param>
        /// <param name="theMessageParameter">Messages parameter</param>
        public void AddMessage(MSG_TYPE theType, string theMessage, object theMessageParameter)
        {
            AddMessage(theType, theMessage, theMessageParameter, null);
        }

        /// <summary>
        /// The other AddMessage overloads and addMessageCallback all end here. The box or window
        /// decision uses the original type, before errors are turned into warnings for the list.
        /// </summary>
        public void AddMessage(MSG_TYPE theType, string theMessage, object theMessageParameter,
							   object theOperationParametersContainer)
        {
            if(!myActiveMessageTypes[theType])
            {
                return;
            }
            // A message box is chosen first. The dock control is activated only when no box is
            // shown.
            if(isShowMessageBox(theType))
            {
                string aMessageBoxCaption = getMessageBoxCaption(theType);
                string aMessageBoxText = getMessageBoxText(theType, theMessage, theMessageParameter);
                if(theMessageParameter is Exception)
                {
                    CProMessageBox.ShowException(theMessageParameter as Exception);
                } else
                {
                    CProMessageBox.ShowDialog(aMessageBoxCaption, aMessageBoxText, MessageBoxButtons.OK,
                                              getMessageBoxIcon(theType));
                }
            } else if(isShowMessageView(theType))
            {
                DockControl anActiveMessageLogControl = FormUtilities.GetParentDockControl(myListView);
                if(anActiveMessageLogControl != null)
                {
                    anActiveMessageLogControl.Activate();
                }
            }
            // Error entries are stored in the list as warnings with a translated prefix. From here
            // on, the count event and the list see the warning type, not the error type.
            if(theType == MSG_TYPE.MSG_ERROR)
            {
                theType = MSG_TYPE.MSG_WARNING;
                theMessage = TranslationController.tr("PCBConverter", this) + theMessage;
            }
            // Null text becomes empty. Line breaks become spaces, so each message takes one list
            // row. Environment.NewLine is replaced first, so a CR LF pair turns into one space
            // rather than two.
            theMessage = (theMessage ?? string.Empty).Replace(Environment.NewLine, " ");
            theMessage = theMessage.Replace('\n', ' ');
            // Without a view and without a redirect target, the message has already had its box or
            // activation but is not listed.
            if(!myRedirected && myListView == null)
            {
                return;
            }
            // The parameter becomes the entry's object ids. An IList<int> is used as it is, a
            // single int is wrapped in a new list, and any other IEnumerable<int> is copied. Other
            // parameters, such as an exception, give no ids.
            IList<int> aList = null;
            if(theMessageParameter != null)
            {
                if(theMessageParameter is IList<int>)
                {
                    aList = theMessageParameter as IList<int>;
                } else if(theMessageParameter is int)
                {
                    aList = new List<int>(new int[] { (int)theMessageParameter });
                } else if(theMessageParameter is IEnumerable<int>)
                {
                    aList = new List<int>(theMessageParameter as IEnumerable<int>);
                }
            }
            if(myRedirected)
            {
                // The redirect target is filled on its own thread when needed. No count is read
                // and no event is raised for redirected messages.
                if(myRedirectedView.InvokeRequired)
                {
                    myRedirectedView.Invoke(myAddMessageDelegateRedirected, new object[] { theType, theMessage, aList });
                } else
                {
                    myRedirectedView.AddMessage((int)theType, theMessage, aList);
                }
                return;
            }
            int aCount = 0;
            if(myListView.InvokeRequired)
            {
                // On the thread path, the OperationController overload is not used, so the
                // operation data is not passed to the view.
                myListView.Invoke(myAddMessageDelegate, new object[] { theType, theMessage, aList });
                aCount = (int)myListView.Invoke(myGetMessageCountDelegate, new object[] { theType });
            } else
            {
                // Only internal messages whose parameter is an OperationController go to the view
                // together with that controller and the parameter container.
                if(theMessageParameter is OperationController && theType == MSG_TYPE.MSG_INTERNAL)
                {
                    myListView.AddMessage((int)theType, theMessage, aList, theMessageParameter as OperationController,
                                          theOperationParametersContainer);
                } else
                {
                    myListView.AddMessage((int)theType, theMessage, aList);
                }
                aCount = myListView.GetMessageCount(theType);
            }
            // Handler exceptions are swallowed, so a faulty subscriber cannot make adding a
            // message fail.
            if(MessageCountChanged != null)
            {
                try
                {
                    MessageCountChanged(this, new MessageEventArgs(theType, aCount, myActiveMessageTypes[theType]));
                } catch(Exception)
                {
                    // event error, does not have to be visible
                }
            }
        }

        public override ViewType Type()
        {
            return ViewType.VT_MESSAGEPOPUP;
        }

        /// <summary>
        /// Collects the object ids of all selected list items and hands them to theSelection. Items
        /// whose id list starts with -1 and has more entries are shown only as temporary display
        /// objects instead.
        /// </summary>
        public override void Selected(ref ISelectionData theSelection, bool theAppend)
        {
            List<int> anObjectList = new List<int>();

            if(myListView == null)
            {
                return;
            }
            foreach(int anIndex in myListView.SelectedIndices)
            {
                ControlMessageView.MessageListViewItem anItem =
                    myListView.Items[anIndex] as ControlMessageView.MessageListViewItem;
                if(anItem != null && anItem.ReferencedObjectIDs != null)
                {
                    anObjectList.AddRange(anItem.ReferencedObjectIDs);
                    // For ids [-1, 5, 7], the list first gets -1, 5 and 7. Then -1 is removed, 5
                    // and 7 go into the temporary list and are removed too, so nothing from this
                    // item is selected. The list's Remove drops only the first match of each id.
                    if(anItem.ReferencedObjectIDs.Count > 1 && anItem.ReferencedObjectIDs[0] == -1)
                    {
                        anObjectList.Remove(-1);
                        foreach(int anID in anItem.ReferencedObjectIDs)
                        {
                            if(anID == -1)
                            {
                                continue;
                            }
                            myListOfTempDispObjects.Add(anID);
                            anObjectList.Remove(anID);
                        }
                    }
                }
            }
            if(myListOfTempDispObjects != null && myListOfTempDispObjects.Count > 0)
            {
                // Temporary objects are displayed in both temporary view types.
                // selectedIndexChanged erases them before the next selection is raised.
                DisplayController.Display(myListOfTempDispObjects, ViewType.VT_MESSAGE_TEMP);
                DisplayController.Display(myListOfTempDispObjects, ViewType.VT_MESSAGE_TEMP_SELECTED);
            }
            // When the selection did not come from this list, the list's own highlight is cleared,
            // so it does not show entries that no longer match the selection.
            if(!myInsideSelectedIndexChanged)
            {
                myListView.SelectedIndices.Clear();
            }
            theSelection.SetSelected(anObjectList, theAppend);
        }

        public override IDocument Document
        {
            set {
                base.Document = value;
                // With a new document, the list drops its references to objects of the old one.
                onAfterSetNewDocument(value);
            }
        }

        private void onAfterSetNewDocument(IDocument theNewDocument)
        {
            if(myListView == null)
            {
                return;
            }
            myListView.ClearReferences();
        }

        /// <summary>
        /// A selection made elsewhere only clears the list's highlight. It never selects message
        /// entries.
        /// </summary>
        public override void SetSelected(ISelectionData theSelection, ISelectionView theSource)
        {
            if(myListView == null)
            {
                return;
            }
            if(!myInsideSelectedIndexChanged)
            {
                myListView.SelectedIndices.Clear();
            }
        }

        public void Clear()
        {
            myListView.Clear();
            // After the list is emptied, every type is reported with a count of 0, but only when
            // someone subscribes. Handler exceptions are not caught here, unlike in AddMessage.
            if(MessageCountChanged == null)
            {
                return;
            }
            foreach(MSG_TYPE anEnum in Enum.GetValues(typeof(MSG_TYPE)))
            {
                MessageCountChanged(this, new MessageEventArgs(anEnum, 0, myActiveMessageTypes[anEnum]));
            }
        }

        /// <summary>
        /// Writes one tab-separated line per message in the given scope: a kind code, a timestamp
        /// in year/month/day 24-hour format, and the text. Items that are not MessageListViewItem
        /// are skipped.
        /// </summary>
        public string GetMessagesAsText(MessageScope theScope)
        {
            StringBuilder aBuilder = new StringBuilder();
            IEnumerable aKind = myListView.GetMessageItems(theScope);
            // MessageType is used directly as an index into this table, each type at its own
            // value. Values outside 0 to 3 are written as "N.a.".
            string[] aKindOfMessageText = new string[4];
            aKindOfMessageText[(int)MSG_TYPE.MSG_ERROR] = "ERR";
            aKindOfMessageText[(int)MSG_TYPE.MSG_WARNING] = "WRN";
            aKindOfMessageText[(int)MSG_TYPE.MSG_RECOGNIZED] = "SUC";
            aKindOfMessageText[(int)MSG_TYPE.MSG_NOTE] = "I";
            foreach(object anObject in aKind)
            {
                ControlMessageView.MessageListViewItem anItem = anObject as ControlMessageView.MessageListViewItem;
                if(anItem == null)
                {
                    continue;
                }
                if(anItem.MessageType >= 0 && anItem.MessageType < aKindOfMessageText.Length)
                {
                    aBuilder.Append(aKindOfMessageText[anItem.MessageType]);
                }
                else
                {
                    aBuilder.Append("N.a.");
                }
                aBuilder.Append('\t');
                aBuilder.Append(anItem.Timestamp.ToString("yyyy/MM/dd HH:mm:ss"));
                aBuilder.Append("\t");
                aBuilder.Append(anItem.Text);
                aBuilder.AppendLine();
            }
            return aBuilder.ToString();
        }
        #endregion

        #region private methods

        /// <summary>
        /// Takes a message of the document kernel into the list; its gravity runs trace, info,
        /// warning, alarm, fail.
        /// </summary>
        private void addMessageCallback(string theMessage, int theGravity)
        {
            AddMessage(theGravity >= 3 ? MSG_TYPE.ERROR : theGravity == 2 ? MSG_TYPE.WARNING : MSG_TYPE.INFO, theMessage);
        }

        /// <summary>
        /// Returns the first visible open form whose active control has focus, or else
        /// Form.ActiveForm. The active control is read through ThreadSafeAccess.InvokeIfRequired,
        /// so a form owned by another thread is read on its own thread.
        /// </summary>
        private Form getActiveForm()
        {
            foreach(Form aForm in Application.OpenForms)
            {
                if(!aForm.Visible)
                {
                    continue;
                }
                Control anActiveControl = null;
                ThreadSafeAccess.InvokeIfRequired(aForm, () => {
                                                      anActiveControl = aForm.ActiveControl;
                                                  });
                if(anActiveControl != null && anActiveControl.Focused)
                {
                    return aForm;
                }
            }
            return Form.ActiveForm;
        }

        #endregion

        private ControlMessageView myListView;

        private ControlMessageView myRedirectedView;

        /// <summary>
        /// True exactly while myRedirectedView is set. SetRedirection keeps the flag, the view and
        /// the redirected delegate in step.
        /// </summary>
        private bool myRedirected;

        /// <summary>
        /// Set only during selectedIndexChanged, around raiseSelectionChanged.
        /// </summary>
        private bool myInsideSelectedIndexChanged;

        /// <summary>
        /// method which is called after adding a message via OCCPro to add it to our messagelist
        /// </summary>
        private MessageCallback myMessageCallback;

        private AddMessageDelegate myAddMessageDelegate;

        private GetMessageCountDelegate myGetMessageCountDelegate;

        /// <summary>
        /// Bound to the redirect target's AddMessage, for Invoke when a message comes from a thread
        /// other than that view's own.
        /// </summary>
        private AddMessageDelegate myAddMessageDelegateRedirected;

        /// <summary>
        /// Used to erase and display the temporary objects of message entries. It has to be set
        /// before a selection with temporary objects happens.
        /// </summary>
        public DisplayController DisplayController;

        /// <summary>
        /// Holds one entry per MSG_TYPE value, set in the constructor and changed only through
        /// SetMessageTypeActive.
        /// </summary>
        private Dictionary<MSG_TYPE, bool> myActiveMessageTypes;

        /// <summary>
        /// Ids currently drawn as temporary display objects. Selected adds to it, and
        /// selectedIndexChanged erases and clears it.
        /// </summary>
        private List<int> myListOfTempDispObjects;
    }
}
