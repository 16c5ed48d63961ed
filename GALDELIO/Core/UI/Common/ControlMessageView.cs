/*
 * A virtual-mode ListView that keeps every message under a running integer index, records each
 * message's type, and shows only the indexes of types marked visible. AddMessage builds the item
 * and its three subitems, stores it, and passes the index to a background cacher. The cacher's
 * thread swaps out its pending list once per period and calls addItems, which switches to the UI
 * thread, appends indexes of visible types to myVisibleIndexes and resizes the virtual list.
 * onRetrieveVirtualItem maps each requested row onto myVisibleIndexes, reading it backwards when
 * sorting is descending. ShowHideMessages, Clear and sort changes rewrite the same shared index
 * lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using System.Drawing;
using TD.SandDock;

namespace GALDELIO.Core.UI.Common
{
	public sealed partial class ControlMessageView : ListView, ILocalizable
	{
		/// <summary>
		/// Every message item, keyed by the index it got when added; indexes start at 0 and rise by
		/// one until Clear resets them.
		/// </summary>
		private Dictionary<int, MessageListViewItem> myMessageItems;
		/// <summary>
		/// For each message type, the indexes of its messages in the order they were added, so each
		/// list is ascending.
		/// </summary>
		private Dictionary<int, List<int>> myTypeIndexes;
		/// <summary>
		/// Indexes of the messages the list shows, kept ascending; row positions of the virtual
		/// list are mapped onto this list.
		/// </summary>
		private List<int> myVisibleIndexes;
		/// <summary>
		/// Whether a message type is shown; a type first met in addItems is set to shown.
		/// </summary>
		private Dictionary<int, bool> myVisibleTypes;
		private MessageTimeStampSorter mySorter;
		private MessageListViewCacher myCacher;
		/// <summary>
		/// Next index to hand out; after an add, the newest item sits at myMaxItemIndex - 1.
		/// </summary>
		private int myMaxItemIndex;

		//returns reversed order if not ascending
		private sealed class MessageTimeStampSorter : IComparer<int>
		{
			private bool myIsAscending = true;
			public MessageTimeStampSorter(bool isAscending)
			{
				myIsAscending = isAscending;
			}

			public bool IsAscending
			{
				get { return myIsAscending; }
				set { myIsAscending = value; }
			}
			
			public int Compare(int x, int y)
			{
				// Indexes rise with each added message, so their difference orders messages by
				// when they were added; x=3, y=7 gives -4 ascending and 4 descending.
				int result = x - y;
				if (!myIsAscending)
					return -result;
				else
					return result;
			}
		}
		
		#region messageListViewItem
		internal sealed class MessageListViewItem : ListViewItem
		{
			private enum MSG_STATUS
			{
				EXECUTABLE = 0,
				DONE = 1,
				NOT_EXECUTABLE = 2
			}

			private IList<int> myReferencedObjectIds;
			//position of this item in ControlMessageView.myMessageItems
			private int myGIndex;
			private DateTime myTimeStamp;
			private object myOperationInitiator = null;
			private MSG_STATUS myMessageStatus = MSG_STATUS.NOT_EXECUTABLE;
			private object myOperationParametersContainer = null;

			public int MessageStatus
			{
				get { return (int)myMessageStatus; }
				set { myMessageStatus = (MSG_STATUS)value; }
			}

			public void MarkAsDone()
			{
				this.myMessageStatus = MSG_STATUS.DONE;
			}

			/// <summary>
			/// get or set the operation the message is related to
			/// </summary>
			public OperationController OperationInitiator
			{
				get { return (OperationController)myOperationInitiator; }
				set { myOperationInitiator = value; }
			}

			/// <summary>
			/// get or set the parameters of the operation the message is related to
			/// </summary>
			public object OperationParametersContainer
			{
				get { return myOperationParametersContainer; }
				set { myOperationParametersContainer = value; }
			}

			/// <summary>
			/// The timestamp is taken here, when AddMessage runs, not when the cacher later makes
			/// the item visible.
			/// </summary>
			public MessageListViewItem(string theText, IList<int> theObjectIds, int theGIndex, int theType)
				: base(theText)
			{
				this.myReferencedObjectIds = theObjectIds;
				this.myGIndex = theGIndex;
				this.MessageType = theType;
				this.myTimeStamp = DateTime.Now;
				// Only type 5 messages start as executable; all others start as not executable.
				if (5 == theType)
					this.myMessageStatus = MSG_STATUS.EXECUTABLE;
				else
					this.myMessageStatus = MSG_STATUS.NOT_EXECUTABLE;
			}
			
			public int GlobalIndex
			{
				get { return myGIndex; }
				set { myGIndex = value; }
			}

			public IList<int> ReferencedObjectIDs
			{
				get { return myReferencedObjectIds; }
				set { myReferencedObjectIds = value; }
			}

			/// <summary>
			/// Counts the ids that are zero or greater and skips negative ones; ids {4, -1, 9} give
			/// the translated "2 entities". With none counted or a null list the result stays
			/// empty.
			/// </summary>
			public string GetReferencedObjectsString()
			{
				string result = string.Empty;
				if (null != myReferencedObjectIds)
				{
					int removedCount = 0;
					foreach (int index in myReferencedObjectIds)
					{
						if (index < 0)
							continue;
						else
							removedCount++;
					}

					if (removedCount > 1)
						result = TranslationController.format("{0} entities", "GALDELIO.Core.UI.Common.ControlMessageView", removedCount);
					else if (removedCount == 1)
						result = TranslationController.format("{0} entity", "GALDELIO.Core.UI.Common.ControlMessageView", removedCount);
				}

				return result;
			}
			public string GetTimestampString()
			{
				// "T" is the long time pattern of the current culture.
				return (myTimeStamp.ToString("T"));
			}
			public string GetMessageStatusString()
			{
				if (MSG_STATUS.EXECUTABLE == myMessageStatus)
					return TranslationController.tr("Execute", "GALDELIO.Core.UI.Common.ControlMessageView");
				else if (MSG_STATUS.DONE == myMessageStatus)
					return TranslationController.tr("done", "GALDELIO.Core.UI.Common.ControlMessageView");
				else
					return string.Empty;
			}

			/// <summary>
			/// The type is stored in StateImageIndex shifted down by one, so type 1 uses state
			/// image 0 and the type chooses the row's state image.
			/// </summary>
			public int MessageType
			{
				get
				{
					return (StateImageIndex + 1);
				}
				set
				{
					this.StateImageIndex = (value - 1);
				}
			}

			public DateTime Timestamp
			{
				get { return myTimeStamp; }
			}

			/// <summary>
			/// Stores the initiator, draws the item in blue and marks it executable whatever its
			/// type.
			/// </summary>
			public void SetTaskPropertyes(OperationController theOperationInitiator)
			{
				myOperationInitiator = theOperationInitiator;
				this.ForeColor = Color.Blue;
				this.myMessageStatus = MSG_STATUS.EXECUTABLE;
			}
		}

		#endregion

		#region messageListViewCacher
		/// <summary>
		/// Buffers message indexes in one list while the background thread hands a second list to
		/// the view, so callers of AddMessage never wait on the UI.
		/// </summary>
		internal sealed class MessageListViewCacher
		{
			private object lockCache = new object();
			private ControlMessageView myControl;
			private IList<int> myItemCache;
			private IList<int> myItemsToShow;
			private int myUpdatePeriod;
			private Thread myAddMessageThread;

			public MessageListViewCacher(ControlMessageView theControl, int theUpdatePeriod)
			{
				myControl = theControl;
				myItemCache = new List<int>();
				myItemsToShow = new List<int>();
				myUpdatePeriod = theUpdatePeriod;
				// The thread starts with the cacher and loops until the view is disposed; as a
				// background thread it does not keep the process alive.
				myAddMessageThread = new Thread(new ThreadStart(addItemsToMessageView));
				myAddMessageThread.IsBackground = true;
				myAddMessageThread.Start();
			}

			public int UpdatePeriod
			{
				get { return myUpdatePeriod; }
				set { myUpdatePeriod = value; }
			}

			public void AddMessage(int theMessage)
			{
				lock (lockCache)
				{
					// The lock keeps a producer from adding to the list while the thread swaps the
					// two lists.
					myItemCache.Add(theMessage);
				}
			}

			private void addItemsToMessageView()
			{
				while (!myControl.IsDisposed)
				{
					// TryEnter keeps the loop from waiting on a producer; if the lock is held, the
					// swap waits for the next round.
					if (myItemCache.Count > 0 && Monitor.TryEnter(lockCache))
					{
						//swap the collecting list with the emptied list to show
						IList<int> cachedItems = myItemCache;
						// The emptied display list becomes the new collecting list, and the filled
						// one becomes the list to show.
						myItemCache = myItemsToShow;
						myItemsToShow = cachedItems;
						Monitor.Exit(lockCache);
					}
					if (myItemsToShow.Count > 0)
					{
						// addItems marshals to the UI thread with Invoke, which waits, so the list
						// is not cleared until the control has read it. A view whose window is gone
						// (closed between the loop's check and the Invoke) ends the loop at its check.
						try
						{
							myControl.addItems(myItemsToShow);
							myItemsToShow.Clear();
						}
						catch (InvalidOperationException) when (!myControl.IsHandleCreated)
						{
						}
					}
					// New messages therefore reach the view up to one period late; the view builds
					// its cacher with 1000 ms.
					Thread.Sleep(UpdatePeriod);
				}
			}
		}

		#endregion

		#region hooked functionality

		#region gui

		/// <summary>
		/// The collections and the sorter must exist before setupGui, because it calls
		/// SetAscendingMessageSorting, which reads mySorter and myVisibleIndexes.
		/// </summary>
		public ControlMessageView()
		{
			myVisibleTypes = new Dictionary<int, bool>();
			myMessageItems = new Dictionary<int, MessageListViewItem>();
			myTypeIndexes = new Dictionary<int, List<int>>();
			myVisibleIndexes = new List<int>();
			// Sorting starts descending, so the newest message is on top.
			mySorter = new MessageTimeStampSorter(false);
			setupGui();
			myCacher = new MessageListViewCacher(this, 1000);
			this.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(onRetrieveVirtualItem);
			this.VirtualListSize = 0;
			this.VirtualMode = true;
		}


		/// <summary>
		/// Column c3 gets no LocKey; its header text is set by SetAscendingMessageSorting, which
		/// treats Columns[2] as the timestamp column.
		/// </summary>
		private void setupGui()
		{
			CProColumnHeader c1, c2, c3, c4;
			c1 = new CProColumnHeader();
			c2 = new CProColumnHeader();
			c3 = new CProColumnHeader();
			c4 = new CProColumnHeader();
			c1.LocKey = "$$Message";
			c1.Width = 520;
			c2.LocKey = "$$Objects";
			c2.Width = c3.Width = 150;
			c4.LocKey = "$$Executable";
			c4.Width = 150;
			this.Columns.AddRange(new CProColumnHeader[] { c1, c2, c3, c4 });
			this.ColumnClick += new ColumnClickEventHandler(onColumnClick);
			this.HeaderStyle = ColumnHeaderStyle.Clickable;
			this.ShowGroups = false;
			this.UseCompatibleStateImageBehavior = false;
			this.View = View.Details;
			SetAscendingMessageSorting(mySorter.IsAscending);
		}

		public void SetAscendingMessageSorting(bool theIsAscending)
		{
			mySorter.IsAscending = theIsAscending; 
			if (theIsAscending)
				this.Columns[2].Text = TranslationController.tr("$$TimeStamp_ascending", "GALDELIO.Core.UI.Common.ControlMessageView");
			else
				this.Columns[2].Text = TranslationController.tr("$$TimeStamp_descending", "GALDELIO.Core.UI.Common.ControlMessageView");
			// Setting the size to 0 and back makes the list drop its rows and request every one
			// again in the new order.
			this.VirtualListSize = 0;
			Update();
			this.VirtualListSize = myVisibleIndexes.Count;
			Update();
		}

		private void onColumnClick(object theSender, ColumnClickEventArgs theArgs)
		{
			switch (theArgs.Column)
			{
				case 2:
					//timestamp column
					SetAscendingMessageSorting(!mySorter.IsAscending);
					break;
				default:
					break;
			}
		}
		
		/// <summary>
		/// Runs on the caller's thread and only stores the item; it becomes visible once the cacher
		/// passes its index to addItems.
		/// </summary>
		public void AddMessage(int theType, string theText, IList<int> theObjectIds)
		{
			MessageListViewItem theItem = new MessageListViewItem(theText, theObjectIds, myMaxItemIndex, theType);
			
			//update the lookup
			if (!myTypeIndexes.ContainsKey(theType))
				myTypeIndexes[theType] = new List<int>();

			myTypeIndexes[theType].Add(myMaxItemIndex);

			//generate the subItems
			ListViewItem.ListViewSubItem msgObjRef = new ListViewItem.ListViewSubItem(theItem, theItem.GetReferencedObjectsString());
			theItem.SubItems.Add(msgObjRef);

			ListViewItem.ListViewSubItem msgStamp = new ListViewItem.ListViewSubItem(theItem, theItem.GetTimestampString());
			theItem.SubItems.Add(msgStamp);

			ListViewItem.ListViewSubItem msgStatus = new ListViewItem.ListViewSubItem(theItem, theItem.GetMessageStatusString());
			theItem.SubItems.Add(msgStatus);

			myMessageItems.Add(myMaxItemIndex, theItem);

			myCacher.AddMessage(myMaxItemIndex);
			myMaxItemIndex++;
		}

		public void AddMessage(int theType, string theText, IList<int> theObjectIds, OperationController theOperationInitiator)
		{
			this.AddMessage(theType, theText, theObjectIds);
			// Relies on the plain overload having just used index myMaxItemIndex - 1 for the new
			// item.
			myMessageItems[myMaxItemIndex - 1].SetTaskPropertyes(theOperationInitiator);
		}

		public void AddMessage(int theType, string theText, IList<int> theObjectIds, OperationController theOperationInitiator, object theOperationParameters)
		{
			this.AddMessage(theType, theText, theObjectIds);
			myMessageItems[myMaxItemIndex - 1].SetTaskPropertyes(theOperationInitiator);
			myMessageItems[myMaxItemIndex - 1].OperationParametersContainer = theOperationParameters;
		}

		private delegate void AddItemsDelegate(IList<int> theItems);
		
		private void addItems(IList<int> theItemIndexes)
		{
			if (this.InvokeRequired)
			{
				// Invoke blocks until the UI thread has run addItems, so the caller can clear the
				// list safely afterwards.
				Invoke((AddItemsDelegate)addItems, theItemIndexes);
				return;
			}
			if (theItemIndexes != null)
			{
				MessageListViewItem mp;
				foreach (int item in theItemIndexes)
				{
					if (myMessageItems.ContainsKey(item))
					{
						mp = myMessageItems[item];
						// A type that is not yet known defaults to visible.
						if (!myVisibleTypes.ContainsKey(mp.MessageType))
							myVisibleTypes[mp.MessageType] = true;
						if (myVisibleTypes[mp.MessageType])
							myVisibleIndexes.Add(item);
					}
				}

				DockControl parentDock = Utility.UI.FormUtilities.GetParentDockControl(this);
				if (parentDock != null && !parentDock.IsOpen)
				{
					// Workaround fuer prob. mono-bug.
					this.VirtualListSize = 0;
				}
				this.VirtualListSize = myVisibleIndexes.Count;

				// Scrolls to the newest message: the last row when ascending, the first when
				// descending.
				if (this.VirtualListSize > 0)
				{
					if (mySorter.IsAscending)
						this.EnsureVisible(this.VirtualListSize - 1);
					else
						this.EnsureVisible(0);
				}
			}
		}

		/// <summary>
		/// make all messages of given type visible or hidden
		/// </summary>
		/// <param name="theIsShow">show or hide</param>
		/// <param name="theType">the message type</param>
		public void ShowHideMessages(bool theIsShow, int theType)
		{
			// Both index lists are ascending, so each search resumes from p, the last place found.
			// With visible {0,2,5} and type indexes {1,3}, 1 is inserted at position 1, then 3 at
			// position 3, giving {0,1,2,3,5}.
			int p = 0;
			int index = 0;

			// Stored even when the type has no messages yet, so messages of that type added later
			// follow this choice.
			myVisibleTypes[theType] = theIsShow;
			if (myTypeIndexes.ContainsKey(theType))
			{
				if (theIsShow)
				{
					foreach (int item in myTypeIndexes[theType])
					{
						for (index = p; index < myVisibleIndexes.Count; index++)
						{
							if (item < myVisibleIndexes[index])
								break;
						}
						if (index < myVisibleIndexes.Count)
						{
							myVisibleIndexes.Insert(index, item);
							p = index;
						}
						else
							myVisibleIndexes.Add(item);
					}
				}
				else
				{
					foreach (int item in myTypeIndexes[theType])
					{
						for (index = p; index < myVisibleIndexes.Count; index++)
						{
							if (item == myVisibleIndexes[index])
							{
								myVisibleIndexes.RemoveAt(index);
								p = index;
								break;
							}
						}
					}
				}
				// The virtual size changes only when the type has messages.
				this.VirtualListSize = myVisibleIndexes.Count;
			}
		}
		#endregion
		
		/// <summary>
		/// myVisibleTypes is kept, so types hidden before Clear stay hidden for new messages.
		/// </summary>
		public void Clear()
		{
			myVisibleIndexes.Clear();
			VirtualListSize = 0;
			this.myMessageItems.Clear();
			this.myMaxItemIndex = 0;
			this.myTypeIndexes.Clear();
		}

		/// <summary>
		/// Counts every message of the type, whether it is shown or hidden.
		/// </summary>
		public int GetMessageCount(MSG_TYPE theType)
		{
			if (!myTypeIndexes.ContainsKey((int)theType))
				return 0;
			else
				return (myTypeIndexes[(int)theType].Count);
		}

		/// <summary>
		/// A SortedList keyed by GlobalIndex returns items in the order they were added, whatever
		/// the view's sort direction. Types 1 to 4 match errors, warnings, notifications and user
		/// input; DEFAULT takes the messages currently shown.
		/// </summary>
		internal IList<MessageListViewItem> GetMessageItems(MessageScope theScope)
		{
			SortedList<int, MessageListViewItem> msgitems = new SortedList<int, MessageListViewItem>(0);
			foreach (MessageListViewItem mlitem in myMessageItems.Values)
			{
				int idx = mlitem.MessageType;

				if (theScope == MessageScope.ALL
					|| (theScope == MessageScope.SELECTED && mlitem.Selected)
					|| (theScope == MessageScope.ERRORS && idx == 1)
					|| (theScope == MessageScope.WARNINGS && idx == 2)
					|| (theScope == MessageScope.NOTIFICATIONS && idx == 3)
					|| (theScope == MessageScope.USR_INPUT && idx == 4)
					|| (theScope == MessageScope.DEFAULT && (myVisibleIndexes.Contains(mlitem.GlobalIndex))))
				{
					msgitems[mlitem.GlobalIndex] = mlitem;
				}
			}
			return msgitems.Values;
		}

		private void onRetrieveVirtualItem(object theSender, RetrieveVirtualItemEventArgs theArgs)
		{
			int realIndex;
			if (myVisibleIndexes.Count > theArgs.ItemIndex)
			{
				if (mySorter.IsAscending)
					realIndex = theArgs.ItemIndex;
				else		
					realIndex = myVisibleIndexes.Count - theArgs.ItemIndex - 1;

				theArgs.Item = myMessageItems[myVisibleIndexes[realIndex]];
			}
			else
				theArgs.Item = null;
		}

		/// <summary>
		/// Calling this method releases all references to objects belonging to messages
		/// </summary>
		public void ClearReferences()
		{
			foreach (MessageListViewItem messageItem in myMessageItems.Values)
			{
				if (messageItem != null)
				{
					messageItem.ReferencedObjectIDs = null;
				}
			}
		}

		protected override void OnItemActivate(System.EventArgs e)
		{
			base.OnItemActivate(e);
			// ExecuteOperation runs after the base handling for each activated item.
			ExecuteOperation();
		}

		#endregion


		#region ILocalizable Members

		/// <summary>
		/// Every column is cast to CProColumnHeader; one failing header makes the result false, but
		/// the remaining headers are still localized.
		/// </summary>
		public bool LocalizeObject(object theContext)
		{
			bool result = true;
			IEnumerator en = this.Columns.GetEnumerator();
			while (en.MoveNext())
			{
				CProColumnHeader header = (CProColumnHeader)en.Current;
				if (!header.LocalizeObject(this))
					result = false;
			}
			return result;
		}

		#endregion
	}
}
