using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts;
using AR=GALDELIO.Core.UI.Common.CoreResources.AR;
using GALDELIO.Core.UI.Common.CoreResources;
using PopupEventArgs = GALDELIO.Core.IContracts.EventArgs.PopupEventArgs;

namespace GALDELIO.Core.UI
{
	public abstract partial class UILogicController
	{
		#region Methods

		#region Public

		/// <summary>
		/// Returns a new instance of the operation's intern document updater.
		/// </summary>
		public virtual IDocumentUpdater CreateDocumentUpdater()
		{
			return new GALDELIO.Core.OCC.Common.OccDocument.OccDocumentUpdater();
		}

		/// <summary>
		/// Gets the default processingID paameter value for the payloadData Frame
		/// </summary>
		/// <param name="theParameter"></param>
		/// <returns></returns>
		public virtual object GetDefaultParameterValue(int theParameter)
		{
			// Parameter numbers not listed here return null, so callers must handle null.
			object x = null;
			switch (theParameter)
			{
				case 14:
					x = 10;
					break;
				case 15:
					x = 10;
					break;
				case 16:
					x = GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.On;
					break;
				case 60:
					x = true;
					break;
				case 68:
					x = true;
					break;
				case 70:
					// The workspace ID is read each time this is called, not cached.
					x = getDefaultWorkspaceID();
					break;
				default:
					break;
			}
			return x;
		}

		/// <summary>
		/// Invoked when objects have been modified.
		/// </summary>
		/// <param name="theSender"></param>
		/// <param name="theArgs"></param>
		public virtual void OnObjectsModified(object theSender, ObjectModifiedEventArgs theArgs)
		{
			// Null args or a null ID list do nothing at all, and the refresh below is skipped too.
			if (theArgs != null)
			{
				ObjectModifiedEventArgs.ViewUpdateType x = theArgs.UpdateType;
				IList<int> aIDList = ((ObjectCollectionEventArgs)theArgs).ObjectIDs;

				if (aIDList != null)
				{
					switch (x)
					{
						case ObjectModifiedEventArgs.ViewUpdateType.Create:
							myDisplayController.Display(aIDList, ((ObjectCollectionEventArgs)theArgs).ViewCategory);
							mySelectionController.UpdateSelection(theArgs.ViewCategory);
							break;

						// Delete erases the objects from all views because no category is passed.
						// It then raises a selection change with the deleted IDs before the
						// selections are updated.
						case ObjectModifiedEventArgs.ViewUpdateType.Delete:
							myDisplayController.EraseObjects(aIDList);
							updateCurrentObjects(this, new GALDELIO.Core.IContracts.EventArgs.ObjectCollectionEventArgs(aIDList));
							mySelectionController.UpdateSelection(theArgs.ViewCategory);
							break;

						// Modify erases and then displays again in the same category, so old
						// presentations are replaced and not shown twice.
						case ObjectModifiedEventArgs.ViewUpdateType.Modify:
							myDisplayController.EraseObjects(aIDList, ((ObjectCollectionEventArgs)theArgs).ViewCategory);
							myDisplayController.Display(aIDList, ((ObjectCollectionEventArgs)theArgs).ViewCategory, myProgressable);
							mySelectionController.UpdateSelection(theArgs.ViewCategory);
							break;

						// Redisplay only touches the views of the given category. The selection is
						// left as it is.
						case ObjectModifiedEventArgs.ViewUpdateType.Redisplay:
							foreach (IDisplayView aView in myDisplayController.DisplayViews(((ObjectCollectionEventArgs)theArgs).ViewCategory))
							{
								aView.Redisplay(aIDList, myProgressable);
							}
							break;

						case ObjectModifiedEventArgs.ViewUpdateType.Erase:
							myDisplayController.EraseObjects(aIDList, ((ObjectCollectionEventArgs)theArgs).ViewCategory);
							break;

						default:
							break;
					}

					// The refresh runs for every update type, unknown ones too, as long as the ID
					// list is not null.
					refreshAfterObjectsModified();
				}
			}
		}

		public void SetDocument(OperationLoadDocument theLoadOperation)
		{
			// A loaded document is always set with quiet mode off.
			this.setDocumentBase(theLoadOperation.Document, false);
		}

		public void SetDocument(OperationNewDocument theNewDocumentOperation, bool isQuietMode)
		{
			this.setDocumentBase(theNewDocumentOperation.Document, isQuietMode);
		}
		
		public void UnsetDocument()
		{
			setDocumentBase(null, false);
		}
		
		/// <summary>
		/// Run the new document dialog
		/// This function may be overriden to suppress the new document dialog
		/// </summary>
		public virtual void RunNewDocumentWizard(bool isForce)
		{
			// do nothing. I like it.
		}

		/// <summary>
		/// Gives the icon displayed in the new document wizard and the tool box.
		/// </summary>
		public virtual Icon NewDocumentWizardIcon
		{
			get { return null; }
		}
		public bool SupportDocumentTemplates
		{
			get { return myIsSupportDocumentTemplates; }
			set { myIsSupportDocumentTemplates = value; }
		}

		#endregion

		#region Protected

		/// <summary>
		/// Called right before the start of the given operation.
		/// </summary>
		/// <param name="theSender">The sender.</param>
		/// <param name="theArgs">The arguments.</param>
		protected virtual void onStartActionHandler(object theSender, IdEventArgs theArgs)
		{
			// If access is denied the operation is not started. checkAccessRights has already
			// posted the warning.
			if ((theArgs != null) && (this.checkAccessRights(theArgs.ID)))
			{
				myOperationStack.StartOperation(theArgs.ID);
			}
		}

		/// <summary>
		/// Called if the given operation been canceled.
		/// </summary>
		/// <param name="theSender">The sender.</param>
		/// <param name="theArgs">The arguments.</param>
		protected virtual void onCancelActionHandler(object theSender, IdEventArgs theArgs)
		{
			if (theArgs != null)
			{
				IOperationController aController = myOperationStack.GetOperation(theArgs.ID);

				// Only a running or executed operation is cancelled. Progress is ended and the
				// active operation is cleared only in that case.
				if ((aController != null) && ((aController.State == OperationState.Running) || (aController.State == OperationState.Executed)))
				{
					aController.Abort();
					myProgressable.Reset();
					myMainFrame.SetActiveOperation(null);
				}
			}
		}

		/// <summary>
		/// Called if the given operation is required to clear
		/// </summary>
		/// <param name="theSender">The sender.</param>
		/// <param name="theArgs">The arguments.</param>
		protected virtual void onClearActionHandler(object theSender, IdEventArgs theArgs)
		{
			if (theArgs != null)
			{
				myOperationStack.RemoveOperation(theArgs.ID);
			}
		}

		/// <summary>
		/// Set the value of the given mode
		/// </summary>
		/// <param name="theSender">The sender.</param>
		/// <param name="theArgs">The arguments.</param>
		protected void SetOperationMode(object theSender, UserDataEventArgs theArgs)
		{
			if (theArgs != null)
			{
				IOperationController aController = myOperationStack.GetOperation(theArgs.ID);

				if (aController != null)
				{
					if (aController is IVariform)
					{
						// UserData must hold a ModeState or the cast throws. Controllers that are
						// not IVariform are ignored without notice.
						OperationTracker.ModeState aState = (OperationTracker.ModeState)theArgs.UserData;

						(aController as IVariform).SwitchModeOnOff(aState.Mode, aState.Checked);

						// The tracker is updated after the controller, so it records the mode that
						// was applied.
						myOperationTracker.SetModeState(theArgs.ID, aState);
					}
				}
			}
		}

		/// <summary>
		/// Get the value of the desired mode
		/// </summary>
		/// <param name="theSender">The sender.</param>
		/// <param name="theArgs">The arguments.</param>
		protected void GetOperationMode(object theSender, UserDataEventArgs theArgs)
		{
			if (theArgs != null)
			{
				IOperationController aController = myOperationStack.GetOperation(theArgs.ID);

				if (aController != null)
				{
					if (aController is IVariform)
					{
						OperationTracker.ModeState aState = (OperationTracker.ModeState)theArgs.UserData;

						aState.Checked = (aController as IVariform).IsModeOnOff(aState.Mode);

						// The result is written back to UserData, so the caller reads the mode
						// from the args.
						theArgs.UserData = aState;
					}
				}
			}
		}

		/// <summary>
		/// Called for every popup call in the main frame
		/// </summary>
		/// <param name="theSender"></param>
		/// <param name="theArgs"></param>
		protected virtual void OnPopupRequested(object theSender, PopupEventArgs theArgs)
		{
			IOperationController aOper = myOperationStack.CurrentOperation;

			// We goes with the operation popup handler.
			if (aOper != null)
			{
				if (aOper.PopupHandler != null)
				{
					aOper.PopupHandler(theSender, theArgs);

					// The operation's own handler goes first. The internal builder runs only when
					// there is no handler or the menu is still not built.
					if (theArgs.IsBuilt)
					{
						return;
					}
				}
			}
			// Lets with intern popup.
            myPopupController.OnPopupRequested(theSender, theArgs);
		}

		private void onRecentFileActionHandler(object theSender, RecentFileEventArgs theArgs)
		{
			if ((theArgs != null) && (this.checkAccessRights(theArgs.ID)))
			{
				myOperationStack.StartOperation(theArgs.ID, theArgs.FileName);
			}
		}

		/// <summary>
		/// Called right before the start of the given operation.
		/// </summary>
		/// <param name="theSender">The sender.</param>
		/// <param name="theArgs">The arguments.</param>
		private void onStartDropDownActionHandler(object theSender, UserDataEventArgs theArgs)
		{
            if ((theArgs != null) && (this.checkAccessRights(theArgs.ID)))
			{				
				myOperationStack.StartOperation(theArgs.ID, theArgs.UserData);
			}
		}

		/// <summary>
		/// Checks the access rights.
		/// </summary>
		/// <param name="theOperationID">The operation ID.</param>
		/// <returns></returns>
		protected virtual bool checkAccessRights(int theOperationID)
		{
			// Rights are checked for the active user from the preferences. The denial message
			// names the operation through the Operations indexer.
			string aUser = myPrefController.GetStringValue(null, (int)GALDELIO.Core.UI.Common.Parameter.UserLevel);
			bool aRightsFlag = AccessController.IsOperationValid(theOperationID, aUser);
			if (!aRightsFlag)
			{
				myMessageViewController.AddMessage(MSG_TYPE.MSG_WARNING, AR.S(AccessRightIds.ACCESS_DENIED) + " : " + AR.S(myOperationStack.OperationName(theOperationID)));
			}
			return aRightsFlag;
		}

		/// <summary>
		/// The default of the length unit preference: the unit of the operating system.
		/// </summary>
		protected virtual int getDefaultWorkspaceID()
		{
			return (int)UnitSystem.GetOSUnitSystem().LengthUnit;
		}

		/// <summary>
		/// Brings the availability of the commands up to date after objects have changed.
		/// </summary>
		protected virtual void refreshAfterObjectsModified()
		{
			myCommandAvailabilityController.UpdateCommandAvailability();
		}

		/// <summary>
		/// Releases what the disposed document left behind: its undo/redo state and its memory.
		/// </summary>
		protected virtual void releaseDocumentResources()
		{
			OperationUndoRedo.UpdateAvailableStatus();
			GC.Collect();
		}

		/// <summary>
		/// Events run in a fixed order: DocumentSetting gets the new document before anything is cleared, the
		/// old document is disposed next, and DocumentSet runs after the swap. Passing null unsets the
		/// document but still disposes the old one.
		/// </summary>
		void setDocumentBase(IDocument theNewDocument, bool isQuietMode)
		{
			if (DocumentSetting != null)
			{
				DocumentSetting(this, new DocumentEventArgs(theNewDocument));
			}

			clearCurrentObjects();

			// Auto-save files are deleted before the old document is disposed, and its resources
			// are released only after that.
			if (myDocument != null)
			{
				DeleteAutoSaveFiles();
				myDocument.Dispose();
				releaseDocumentResources();
			}

			// The field is set before the preferences and SetDocumentSpecific run, so both see the
			// new document and never the old one.
			myDocument = theNewDocument;

            myPrefController.SetDocument(myDocument);

			bool aViewsAvailable = this.setDocument(theNewDocument, isQuietMode);

			if (DocumentSet != null)
			{
				DocumentSet(this, new DocumentEventArgs(myDocument));
			}

			// The assign-tool operation is cast to OperationAssignTool. Its cursor is reset and the document
			// state is updated before IsToolAssigned is read.
			IOperationController aController = myOperationStack.GetOperation((int)OperationID.AssignTool, false);
			((OperationAssignTool)aController).AutoAssignResult = false;
			onPreferencesChanged(true);

			// Views count as available if SetDocumentSpecific reported them or if a tool is
			// already assigned.
			aViewsAvailable = aViewsAvailable || ((OperationAssignTool)aController).AutoAssignResult;

			// When the document is unset, view availability is not set and the property view is
			// not refreshed.
			if (theNewDocument != null)
			{
				theNewDocument.SetViewsAvailable(aViewsAvailable);

				IList<ISelectionView> aViews = mySelectionController.SelectionViews(ViewType.Property);
				if ((aViews != null) && (aViews.Count > 0))
				{
					(aViews[0] as PropertyViewController).UpdateView();
				}
			}

			// The tracker is set up for 18 and 19 on every call, including an unset.
			myOperationTracker.Setup(false, 18);
			myOperationTracker.Setup(false, 19);
		}

		#endregion

		#endregion
	}
}
