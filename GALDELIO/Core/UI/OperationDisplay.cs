/*
 * Shows the currently selected objects in the 3D views, once for each registered view type and its
 * display mode. startOperation gathers object ids from the selection. It keeps displayable types
 * as they are and replaces selected components with their toolpaths. It then passes the ids to
 * every view of each registered type and resyncs that type's selection. Commit runs even after a
 * display error has been caught and reported. The abort, commit, stop, resume and suspend hooks
 * are empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
	public partial class OperationDisplay : OperationController
	{
		public OperationDisplay(int theOperationId, ViewType theViewType) : this(theOperationId, theViewType, -1)
		{
		}

		public Dictionary<ViewType, int> GetViewTypes()
		{
			// Returns the live dictionary, so a caller that changes it changes what startOperation
			// iterates.
			return myViewTypesToDisplayModes;
		}

		public void AddViewType(ViewType theViewType, int theDisplayMode)
		{
			// Dictionary.Add throws ArgumentException for a view type already present, so each
			// view type holds one display mode.
			myViewTypesToDisplayModes.Add(theViewType, theDisplayMode);
		}

		public override bool IsGranted()
		{
			return true;
		}

		protected virtual bool isDisplayableObjectType(ObjectType theType)
		{
			// Component is left out here because getDisplayedObjects expands it separately.
			return theType == ObjectType.Source || theType == ObjectType.WorkPiece || theType == ObjectType.Machine || theType == ObjectType.ToolpathSource || theType == ObjectType.Layer || theType == ObjectType.Toolpath || theType == ObjectType.Tool || theType == ObjectType.Fixture || theType == ObjectType.Geometry;
		}

		protected virtual IList<int> getDisplayedObjects()
		{
			IDictionary<ObjectType, IList<int>> dictionary = UILogicController.SelectionController.SelectedByTypes();
			List<int> list = new List<int>();
			foreach (KeyValuePair<ObjectType, IList<int>> keyValuePair in dictionary)
			{
				if (isDisplayableObjectType(keyValuePair.Key))
				{
					list.AddRange(keyValuePair.Value);
				}
				else if (keyValuePair.Key == ObjectType.Component)
				{
					foreach (int theComponentId in keyValuePair.Value)
					{
						// A component adds its toolpath ids, not its own id, and no duplicates are
						// removed.
						list.AddRange(AlgoModel.GetToolpaths(UILogicController.Document as OccDocument, theComponentId));
					}
				}
			}
			return list;
		}

		protected override void startOperation()
		{
			IProgressable operationProgress = (IProgressable) UILogicController.Progressable;
			DisplayController displayController = UILogicController.DisplayController;
			IList<int> objectIds = getDisplayedObjects();
			try
			{
				foreach (KeyValuePair<ViewType, int> keyValuePair in myViewTypesToDisplayModes)
				{
					IList<IDisplayView> list = displayController.DisplayViews(keyValuePair.Key);
					foreach (IDisplayView displayView in list)
					{
						displayView.Display(objectIds, keyValuePair.Value, Color.Empty, operationProgress);
					}
					// Selection is synced only after every view of this type has displayed.
					UILogicController.SelectionController.SyncSelected(keyValuePair.Key);
				}
			}
			catch (OutOfMemoryException)
			{
				// The stored integer, or 72 if none is stored, is cast to the enum, and Low picks
				// the first message.
				PerformanceQualitySettings performanceQualitySettings = (PerformanceQualitySettings) UILogicController.PreferencesController.GetIntegerValue("DISPLAY_APP_FRAGMENTIZATION", 72);
				if (performanceQualitySettings == PerformanceQualitySettings.Low)
				{
					UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr("^01OutOfMemoryException", this));
				}
				else
				{
					UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr("^01OutOfMemoryException_32BitApp", this));
				}
			}
			catch (Exception e)
			{
				// Only this branch resets progress; the out-of-memory branch leaves it as it is.
				if (operationProgress != null)
				{
					operationProgress.Reset();
				}
				UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, "^07InternalError", e);
			}
			Commit();
		}

		protected override void abortOperation()
		{
		}

		protected override void commitOperation()
		{
		}

		protected override void stopOperation()
		{
		}

		protected override void resumeOperation()
		{
		}

		protected override void suspendOperation()
		{
		}

		public override string ToString()
		{
			return OperationStack.ToString(this);
		}
	}
}
