/*
 * Deletes document objects as a transactional UI operation, either from the current selection
 * after an interactive confirmation or from IDs supplied through SetParameter. startOperation
 * gathers the target IDs into two maps (ID to type and type to IDs) plus the member lists. It
 * widens them with dependents found in data views (interactive path only) and in the connectivity,
 * toolpath-group and BREP models, then runs doDelete inside a transaction that it opens only when
 * none is open. doDelete removes objects type by type in a fixed order, and processDeleteResult
 * turns each outcome into messages, LastDeleteResult and the ObjectsDeleted event. Afterwards
 * surviving phases are renumbered, ObjectsModified names the objects to redraw and the selection
 * is restored minus what was deleted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.UI
{
	/// <summary>
	/// Besides running the deletion, exposes ObjectsDeleted and ObjectsModified to listeners and
	/// takes its input through SetParameter before the operation starts.
	/// </summary>
	public sealed class OperationDelete : OperationTransaction, IParameterizable, IObjectsModifier, IObjectsDeleter
	{
		#region Inner Types

		/// <summary>
		/// Outcome of the last run as set by setLastDeleteResult: nothing deleted, some deleted
		/// with failures reported, or everything requested deleted.
		/// </summary>
		public enum DeleteResult
		{
			NoObjectsDeleted = 0,
			SomeObjectsDeletedSomeFailed = 1,
			AllObjectsDeleted = 2,
		}

		/// <summary>
		/// Input for a non-interactive run, stored by SetParameter and read back in startOperation
		/// as the container's last parameter. A null ObjectsToDelete adds nothing, so the run
		/// aborts.
		/// </summary>
		public sealed class DeleteParameter
		{
			#region Fields

			#endregion

			#region Constructors

			public DeleteParameter(IEnumerable<int> theObjectsToDelete, bool theUseProgressable, bool theDoRedisplayOfDependentObjects)
			{
				ObjectsToDelete = theObjectsToDelete;
				UseProgressable = theUseProgressable;
				DoRedisplayOfDependentObjects = theDoRedisplayOfDependentObjects;
			}

			#endregion

			#region Properties

			public IEnumerable<int> ObjectsToDelete
			{
				get;
				set;
			}

			/// <summary>
			/// startOperation passes this value to doDelete as its theUseProgressable argument,
			/// which turns on progress reporting and one-object batches.
			/// </summary>
			public bool UseProgressable
			{
				get;
				set;
			}

			/// <summary>
			/// When false, startOperation neither collects nor redraws dependent objects, so
			/// ObjectsModified is not raised.
			/// </summary>
			public bool DoRedisplayOfDependentObjects
			{
				get;
				set;
			}

			#endregion
		}

		#endregion

		#region Fields

		private event EventHandler<ObjectDeletedEventArgs> myObjectsDeletedHandler;

		/// <summary>
		/// Translated once when the type is initialised; doDelete shows it in the progress bar.
		/// </summary>
		public static string DeletingProgressMessage = TranslationController.tr("MSG_DELETING", "GALDELIO.Core.UI.OperationDelete");

		private event EventHandler<ObjectModifiedEventArgs> myObjectsModifiedHandler;

		/// <summary>
		/// IDs queued for deletion, in the order addObjects first saw them. It is kept in step with
		/// the two maps built in startOperation, and the exclude methods trim it.
		/// </summary>
		private List<int> myObjectsToDelete;
		/// <summary>
		/// Children found through data views that are deleted only when the dialog or the stored
		/// preference picks the dependent scope. It can hold repeats, because
		/// addObjectsToDeleteAndTheirDependents appends without checking.
		/// </summary>
		private List<int> myDependentObjects;
		/// <summary>
		/// Running total of IDs the document actually deleted across all batches of one run. It
		/// feeds the progress value, the final message and the selection restore.
		/// </summary>
		private IList<int> myObjectsDeleted;

		private OperationParametersContainer myParameterContainer;

		/// <summary>
		/// Reset to NoObjectsDeleted at each start and changed afterwards only by
		/// setLastDeleteResult.
		/// </summary>
		private DeleteResult myLastDeleteResult;

		#endregion

		#region Events

		/// <summary>
		/// Explicit accessors over private delegates; raiseObjectsDeleted and
		/// redrawDependentObjects invoke them only when a handler is attached.
		/// </summary>
		public event EventHandler<ObjectDeletedEventArgs> ObjectsDeleted
		{
			add
			{
				myObjectsDeletedHandler += value;
			}
			remove
			{
				myObjectsDeletedHandler -= value;
			}
		}

		public event EventHandler<ObjectModifiedEventArgs> ObjectsModified
		{
			add
			{
				myObjectsModifiedHandler += value;
			}
			remove
			{
				myObjectsModifiedHandler -= value;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// The lists and the parameter container live as long as the object and are reused by every
		/// run.
		/// </summary>
		public OperationDelete()
			: base(20)
		{
			myObjectsToDelete = new List<int>();
			myDependentObjects = new List<int>();
			myObjectsDeleted = new List<int>();

			myParameterContainer = new OperationParametersContainer();
		}

		#endregion

		#region Properties

		public DeleteResult LastDeleteResult
		{
			get
			{
				return myLastDeleteResult;
			}
		}

		#endregion

		#region Methods


		protected override void startOperation()
		{
			myLastDeleteResult = DeleteResult.NoObjectsDeleted;

			// All three lists are per-run state and must be empty before addObjects starts
			// appending to myObjectsToDelete.
			myObjectsToDelete.Clear();
			myDependentObjects.Clear();
			myObjectsDeleted.Clear();

			// get document
			OCC.Common.OccDocument aDocument = UILogicController.Document as OCC.Common.OccDocument;
			if (null == aDocument)
			{
				Abort();
				return;
			}

			SelectionController aSelector = UILogicController.SelectionController;
			IList<int> aSelectedObjects = aSelector.Selected();

			IEnumerable<int> aObjectsToDelete = null;

			object lastParameter = myParameterContainer.GetLastParameter();

			// A DeleteParameter in the container selects the non-interactive path: no dialog, no
			// exclusions and quiet mode in doDelete. Without one, the current selection is used
			// and doDisplayWarning starts as true.
			bool useProgressable = lastParameter != null && lastParameter is DeleteParameter;
			bool doDisplayWarning = !useProgressable;
			bool doRedisplayOfDependentObjects = true;
			if (useProgressable)
			{
				var deleteParameter = lastParameter as DeleteParameter;
				aObjectsToDelete = deleteParameter.ObjectsToDelete;
				doDisplayWarning = deleteParameter.UseProgressable;
				doRedisplayOfDependentObjects = deleteParameter.DoRedisplayOfDependentObjects;
			}
			else
			{
				aObjectsToDelete = new List<int>(aSelectedObjects);
			}

			// Some information about objects to delete is necessary in many methods that follows later
			var aObjToType = new Dictionary<int, ObjectType>();
			var aTypeToObj = new Dictionary<ObjectType, List<int>>();
			// addObjects fills both maps and myObjectsToDelete; the later steps read these maps
			// and keep adding to them.
			addObjects(aObjectsToDelete, aDocument, aObjToType, aTypeToObj);

			// Modal UI question what to delete (may do nothing now)
			bool result = true;
			if (!useProgressable)
			{
				result = getObjectsToRemoveInteractively(aObjectsToDelete, aObjToType, aTypeToObj);
				// A cancelled dialog, or one with nothing left to delete, clears the list so the
				// check below aborts before any transaction is opened.
				if (false == result)
				{
					// clear
					myObjectsToDelete.Clear();
				}
			}

			// now add remaining dependent objects
			if (result)
			{
				// Runs on both paths, so connectivity, toolpath-group and BREP dependents are
				// added even when the delete is driven by a parameter.
				addAdditionalDependentObjectsToDelete(aObjToType, aTypeToObj, aDocument);
			}

			// check list
			if (null == myObjectsToDelete || 0 == myObjectsToDelete.Count)
			{
				Abort();
				return;
			}
			IList<int> aObjectsToRedraw = null;

			if (doRedisplayOfDependentObjects)
			{
				// Computed before deleting, while the aperture model can still report which
				// objects use each aperture.
				aObjectsToRedraw = getObjectsToRedraw(aDocument, aObjToType, aTypeToObj);
			}

			PhaseModel aModel = new PhaseModel(aDocument);
			// The phase list is read before deleting so that the old orders are still known for
			// the renumbering below.
			IList<PhaseDescriptorObject> aOriginalPhases = aModel.GetPhases(false);

			// clear selection
			aSelector.ClearSelected();

			// maybe not yet under Transaction control
			bool bStartLocalTransaction = (false == hasOpenTransaction());
			// A transaction is opened here only when none is open, and only such a local one is
			// committed or rolled back below. In the doDelete call that follows, useProgressable
			// (true when a DeleteParameter was found) is passed as the quiet-mode flag and
			// doDisplayWarning as the progress flag.
			if (bStartLocalTransaction)
			{
				openTransaction();
			}

			// do delete
			if (doDelete(aDocument, aObjToType, aTypeToObj, useProgressable, doDisplayWarning))
			{
				// remove PHASE objects from tree without re-ordering
				if (aTypeToObj.ContainsKey(ObjectType.T_PHASE))
				{
					// Only phases that were actually deleted are counted, because a failed batch
					// can leave some requested phases in place.
					IList<int> aPhasesDeleted = new List<int>();
					foreach (int anObj in aTypeToObj[ObjectType.T_PHASE])
					{
						if (myObjectsDeleted.Contains(anObj))
						{
							aPhasesDeleted.Add(anObj);
						}
					}

					// Walking the phases in the order GetPhases returned them, each survivor moves
					// up by the number of deleted phases before it. Example: with orders 1,2,3,4
					// and phase 2 deleted, aNDeleted becomes 1 from phase 3 on, so 3 becomes 2 and
					// 4 becomes 3, while phase 1 is untouched.
					int aNDeleted = 0;
					foreach (PhaseDescriptorObject aPhase in aOriginalPhases)
					{
						if (aPhasesDeleted.Contains(aPhase.ID))
						{
							++aNDeleted;
						}
						else if (0 < aNDeleted)
						{
							aModel.SetOrder(aPhase.ID, aPhase.Order - aNDeleted);
							if (null != aObjectsToRedraw)
							{
								// Renumbered phases are redrawn too, but only when a redraw list
								// exists.
								aObjectsToRedraw.Add(aPhase.ID);
							}
						}
					}
				}


				// WARNING: must not commit transaction because it will commit the opened deletion command too
				if (bStartLocalTransaction)
				{
					commitTransaction();
				}

				// redraw
				if (doRedisplayOfDependentObjects)
				{
					redrawDependentObjects(aObjectsToRedraw);
				}

				// select
				IList<int> aObjectsToSelect = ObjectsUtilities.Subtract(aSelectedObjects, myObjectsDeleted);
				if (null != aObjectsToSelect && aObjectsToSelect.Count > 0)
				{
					aSelector.SetSelected(aObjectsToSelect);
				}

				// finish
				Commit();
			}
			else
			{
				if (bStartLocalTransaction)
				{
					// Only a transaction opened here is rolled back; an outer one is left to
					// whoever opened it.
					abortOperation();
				}

				// restore selection
				var aOriginalSelection = new List<int>(aSelectedObjects);
				// Uses the copy taken before ClearSelected, so the user sees the same objects
				// selected as before.
				aSelector.SetSelected(aOriginalSelection);

				Abort();
			}

		}

		/// <summary>
		/// Extends both maps and myObjectsToDelete with objects tied to what is already queued.
		/// Each step reads the type map after the earlier steps may have grown it, and addObjects
		/// skips IDs that are already present.
		/// </summary>
		private void addAdditionalDependentObjectsToDelete(Dictionary<int, ObjectType> theObjToType, Dictionary<ObjectType, List<int>> theTypeToObj, OCC.Common.OccDocument theDocument)
		{
			// when ConnectionDescriptor (==> ApertureList) will delete, it will take all apertures, referenced _exclusively_ from of this APL

			#region Deleting Of ApertureList, ConnectionDescriptor, ConnectionModel - group "connectivity (vectors)"

			if (theTypeToObj.ContainsKey(ObjectType.T_CONNECTIONDESCRIPTOR))
			{
				var aConnectionModel = new OCC.Common.ApertureListModel(theDocument, string.Empty);
				foreach (int aConnectionID in theTypeToObj[ObjectType.T_CONNECTIONDESCRIPTOR])
				{
					addObjects(aConnectionModel.GetApertureIDs(aConnectionID), theDocument, theObjToType, theTypeToObj);
				}
			}
			#endregion

			{
				if (theTypeToObj.ContainsKey(ObjectType.T_TOOLSETTINGS))
				{
					var aToolpathModel = new OCC.Common.ToolpathModel(theDocument);
					// Groups the queued tool-settings descriptors by their toolpath group ID. For
					// example, descriptors 7 and 9 in group 40 give {40: [7, 9]}; ungrouped
					// descriptors are left out.
					var aToolpathGroupsToDelete = new Dictionary<int, IList<int>>();
					foreach (int aToolpathDescriptorID in theTypeToObj[ObjectType.T_TOOLSETTINGS])
					{
						if (aToolpathModel.IsGrouped(aToolpathDescriptorID))
						{
							int aGroupID = aToolpathModel.GetGroup(aToolpathDescriptorID);
							if (false == aToolpathGroupsToDelete.ContainsKey(aGroupID))
							{
								aToolpathGroupsToDelete[aGroupID] = new List<int>();
							}
							aToolpathGroupsToDelete[aGroupID].Add(aToolpathDescriptorID);
						}
					}
					if (0 < aToolpathGroupsToDelete.Count)
					{
						IEnumerable<IDisplayView> aViews = UILogicController.DisplayController.DisplayViews();
						var aGroupsToDelete = new List<int>();
						foreach (IDisplayView aView in aViews)
						{
							if (aView is DataViewController)
							{
								var aDataView = aView as DataViewController;
								foreach (KeyValuePair<int, IList<int>> aGroupAndItsToolpathDescriptors in aToolpathGroupsToDelete)
								{
									// Only counts are compared: a group is queued when its
									// distinct children in this data view number the same as its
									// queued descriptors. With several data views the same group
									// can be listed more than once, and addObjects ignores the
									// repeats.
									IList<int> aGroupMembers = aDataView.ChildObjects(aGroupAndItsToolpathDescriptors.Key);
									if (null != aGroupMembers)
									{
										IEnumerable<int> aDistinctGroupMembers = aGroupMembers.Distinct();
										if (null != aDistinctGroupMembers &&
											aDistinctGroupMembers.Count() == aGroupAndItsToolpathDescriptors.Value.Count)
										{
											aGroupsToDelete.Add(aGroupAndItsToolpathDescriptors.Key);
										}
									}
								}
							}
						}
						if (0 < aGroupsToDelete.Count)
						{
							addObjects(aGroupsToDelete, theDocument, theObjToType, theTypeToObj);
						}
					}

				}
			}

			#region Deleting Of BREP - group "BREP"


			// Any queued assembly pulls in every T_SOLID3D in the whole document whose BRep type
			// is BREP_FINAL, not only those linked to that assembly.
			if (theTypeToObj.ContainsKey(ObjectType.T_ASSEMBLY))
			{
				IList<int> aExtraSolidsToList = new List<int>();

				var aBRepModel = new OCC.Common.BRepModel(theDocument);
				foreach (int aBREPID in theDocument.GetObjects(ObjectType.T_SOLID3D))
				{
					if (OCC.Common.BRepType.BREP_FINAL == aBRepModel.GetType(aBREPID))
					{
						aExtraSolidsToList.Add(aBREPID);
					}
				}
				addObjects(aExtraSolidsToList, theDocument, theObjToType, theTypeToObj);
			}

			#endregion


		}



		/// <summary>
		/// Evaluates the result of deleting and sets it as a member of the class
		/// </summary>
		/// <param name="theObjectstDeleted">List of ids of objects deleted</param>
		/// <param name="theObjectsNotDeleted">List of ids of objects not deleted</param>
		private void setLastDeleteResult(IList<int> theObjectstDeleted, IList<int> theObjectsNotDeleted)
		{
			// A null theObjectsNotDeleted counts as no failures; the final successful report
			// passes null this way.
			if (theObjectstDeleted.Count == 0)
			{
				myLastDeleteResult = DeleteResult.NoObjectsDeleted;
			}
			else if (null == theObjectsNotDeleted || 0 == theObjectsNotDeleted.Count)
			{
				myLastDeleteResult = DeleteResult.AllObjectsDeleted;
			}
			else
			{
				myLastDeleteResult = DeleteResult.SomeObjectsDeletedSomeFailed;
			}
		}


		/// <summary>
		/// Deletes one batch through the document and records what went. theOutCommitResult is true
		/// when this batch removed at least one object; after a failure doDelete returns it, so
		/// startOperation commits the partial work instead of rolling it back.
		/// </summary>
		private bool doDeleteInternal(OCC.Common.OccDocument theDocument, Dictionary<int, ObjectType> theObjToType, IList<int> theObjectsToDelete,
			Dictionary<ObjectType, bool> theTypesDeleted, bool theIsQuietMode, out bool theOutCommitResult)
		{
			// try to delete specified list of "theObjectsToDelete"
			var aIDsDeleted = new List<int>();
			IList<int> aIDsNotDeleted;
			// The document fills aIDsDeleted and returns the IDs it could not delete through
			// aIDsNotDeleted.
			bool result = theDocument.DeleteObjects(theObjectsToDelete, aIDsDeleted, out aIDsNotDeleted);
			if (0 < aIDsDeleted.Count)
			{
				foreach (int id in aIDsDeleted)
				{
					// Only the keys of theTypesDeleted are read later, as the types reported in
					// ObjectsDeleted; the stored value is never used.
					theTypesDeleted[theObjToType[id]] = false;
					myObjectsDeleted.Add(id);
				}
			}
			// A failed batch that deleted something is committed with the earlier batches, so all of them
			// are reported; one that deleted nothing is rolled back with them, so none is.
			processDeleteResult(result, false, theDocument, 0 < aIDsDeleted.Count ? myObjectsDeleted : aIDsDeleted, 0 < aIDsDeleted.Count ? theTypesDeleted.Keys : null, aIDsNotDeleted, theIsQuietMode);
			theOutCommitResult = aIDsDeleted.Count > 0;
			return result;
		}

		/// <summary>
		/// Called with theFinalCall false after each batch and true once after all batches succeed.
		/// A successful intermediate batch does nothing here. A failure or the final call sets
		/// LastDeleteResult and raises ObjectsDeleted, and doDelete stops after either, so
		/// listeners are told once per run.
		/// </summary>
		private void processDeleteResult(bool theDeleteResult, bool theFinalCall, OCC.Common.OccDocument theDocument, IList<int> theObjectsDeleted, IEnumerable<ObjectType> theTypesDeleted,
									IList<int> theObjectsNotDeleted, bool theIsQuietMode)
		{
			if (!theIsQuietMode)
			{
				IMessageController aMsgController = UILogicController.MessageController;
				if (!theDeleteResult)
				{
					// The document's own error text is preferred; the translated general message
					// is used when it is empty.
					string aMsg = theDocument.ErrorMessage;
					if (string.IsNullOrEmpty(aMsg))
					{
						aMsg = TranslationController.tr("MSG_FAILED_TO_DELETE_OBJECTS_GENERAL_FAILURE_OF_DATA_MODEL", this);
					}
					// When nothing was deleted the message is a plain error. With partial success,
					// the objects left behind are selected and attached to a warning.
					if (0 == theObjectsDeleted.Count)
					{
						aMsgController.AddMessage(MSG_TYPE.MSG_ERROR, aMsg);
					}
					else
					{
						if (null != theObjectsNotDeleted)
						{
							UILogicController.SelectionController.SetSelected(theObjectsNotDeleted);
						}
						aMsgController.AddMessage(MSG_TYPE.MSG_WARNING, aMsg, theObjectsNotDeleted);
					}
				}
				else if (theFinalCall)
				{
					// Reports the total deleted; with 5 objects, the MSG_OBJECTS_REMOVED text is
					// formatted with 5.
					aMsgController.AddMessage(MSG_TYPE.MSG_INFORMATION, String.Format(TranslationController.tr("MSG_OBJECTS_REMOVED", this), theObjectsDeleted.Count));
				}
			}

			// perform some update only in case of not error call
			if (!theDeleteResult || theFinalCall)
			{
				// remember/set result - currently redundant
				setLastDeleteResult(theObjectsDeleted, theObjectsNotDeleted);

				raiseObjectsDeleted(theTypesDeleted, theObjectsDeleted);
			}
		}

		/// <summary>
		/// Tells ObjectsModified listeners which objects to refresh in all views, then has every
		/// layer view recount its objects.
		/// </summary>
		private void redrawDependentObjects(IList<int> theObjectstToRedraw)
		{

			if (myObjectsModifiedHandler != null)
			{
				myObjectsModifiedHandler(this, new ObjectModifiedEventArgs(ViewType.VT_ALL, theObjectstToRedraw));
			}

			IList<IDisplayView> aViews = UILogicController.DisplayController.DisplayViews(ViewType.VT_LAYER);
			foreach (IDisplayView aView in aViews)
			{
				(aView as LayerViewController).UpdateNumberOfObjects();
			}
		}

		/// <summary>
		/// Returns every object the aperture model lists for each queued aperture. An object that
		/// uses several of these apertures appears once per aperture.
		/// </summary>
		private IList<int> getObjectsToRedraw(OCC.Common.OccDocument theDocument, Dictionary<int, ObjectType> theObjToType, Dictionary<ObjectType, List<int>> theTypeToObj)
		{
			// for convenience of this method, the aptertures must update it's products - the only objects, referencing apertures - group "geometry"

			var aObjectsToRedraw = new List<int>();

			// group "Connectivity"
			if (theTypeToObj.ContainsKey(ObjectType.T_APERTURE))
			{
				var aApertureList = new OCC.Common.ApertureListModel(theDocument, string.Empty);
				foreach (int anID in theTypeToObj[ObjectType.T_APERTURE])
				{
					aObjectsToRedraw.AddRange(aApertureList.GetObjectsWithAperture(anID));
				}
			}

			return aObjectsToRedraw;
		}

		/// <summary>
		/// Deletes the queued objects type by type in aOrder, then in one more batch any IDs still
		/// undeleted. Returns true on full success. After a failure it returns whether the last
		/// batch deleted anything, which startOperation treats as success.
		/// </summary>
		private bool doDelete(OCC.Common.OccDocument theDocument, Dictionary<int, ObjectType> theObjToType, Dictionary<ObjectType, List<int>> theTypeToObj, bool theIsQuietMode, bool theUseProgressable)
		{
			IProgressable aProgressable = UILogicController.Progressable;

			if (theUseProgressable)
			{
				// The progress maximum is the number of distinct queued IDs, and
				// myObjectsDeleted.Count approaches it as the batches finish.
				aProgressable.Reset(DeletingProgressMessage, theObjToType.Count);
			}
			// use special order of types
			ObjectType[] aOrder = new ObjectType[] {
				ObjectType.T_APERTURE,
				ObjectType.T_CONNECTIONDESCRIPTOR,
				ObjectType.T_TOOLCOMPENSATION,
				ObjectType.T_TOOL,
				ObjectType.T_TOOLSETTINGS,
				ObjectType.T_SOLID3D,// must be later than ObjectType.T_TOOLSETTINGS because of ONDEL code
				ObjectType.T_GERBERDATA,
				ObjectType.T_UNDEF_AUTO,
				ObjectType.T_VECTORBASED,
				ObjectType.T_FONTSTROKE_DATA,
				ObjectType.T_NEST_GROUP,

				ObjectType.T_NEST,

				ObjectType.T_PHASE,// always last before WORKPIECE (phase holds a reference to the nest)
				ObjectType.T_WORKPIECE
			};

			// remember deleted types
			var aTypesDeleted = new Dictionary<ObjectType, bool>();

			// delete
			bool result = true;
			bool outCommitResult = false;
			foreach (ObjectType aType in aOrder)
			{
				if (theTypeToObj.ContainsKey(aType))
				{
					result = false;

					if (theUseProgressable)
					{
						List<int> anObjectsToDelete = theTypeToObj[aType];
						int aCount = anObjectsToDelete.Count;
						// The batch size is one object. With three objects the loop takes indices
						// 0, 1 and 2 with GetRange(index, 1), updating progress after each single
						// deletion. A larger size would take Math.Min(remaining, size) IDs per
						// call.
						int aSmallPortion = 1;
						for (int anIndex = 0, aSmallPortionCount = 0; anIndex < aCount; anIndex += aSmallPortionCount)
						{
							aSmallPortionCount = Math.Min(aCount - anIndex, aSmallPortion);
							List<int> aRange = anObjectsToDelete.GetRange(anIndex, aSmallPortionCount);
							result = doDeleteInternal(theDocument, theObjToType, aRange, aTypesDeleted, theIsQuietMode, out outCommitResult);
							aProgressable.SetValue(myObjectsDeleted.Count);
							if (false == result)
							{
								break;
							}
						}

					}
					else
					{
						// Without progress reporting, each type goes to the document in one call.
						result = doDeleteInternal(theDocument, theObjToType, theTypeToObj[aType], aTypesDeleted, theIsQuietMode, out outCommitResult);
					}

					if (false == result)
					{
						break;
					}
				}
			}

			// delete the remaining objects, that are now not found in order list
			if (result && myObjectsToDelete.Count > myObjectsDeleted.Count)
			{
				// This changes the member list: myObjectsToDelete keeps only the IDs not deleted
				// so far, such as those whose type is missing from aOrder, and they go to the
				// document together.
				foreach (int aCandD in myObjectsDeleted)
				{
					myObjectsToDelete.Remove(aCandD);
				}
				result = doDeleteInternal(theDocument, theObjToType, myObjectsToDelete, aTypesDeleted, theIsQuietMode, out outCommitResult);
			}

			// Deleted objects are erased from the display even when a later batch failed.
			UILogicController.DisplayController.EraseObjects(myObjectsDeleted);

			if (theUseProgressable)
			{
				aProgressable.Reset();
			}

			if (false == result)
			{
				// After a failure the final report is skipped, because doDeleteInternal already
				// passed that failure to processDeleteResult.
				return outCommitResult;
			}

			// final result report
			processDeleteResult(true, true, theDocument, myObjectsDeleted, aTypesDeleted.Keys,
				null, theIsQuietMode);

			return true;
		}

		/// <summary>
		/// Drops every queued ID of theType from both maps and myObjectsToDelete, then posts a
		/// warning listing them. A null or empty message drops them silently, as is done for
		/// workpieces.
		/// </summary>
		private void excludeObjectsOfType(ObjectType theType, Dictionary<int, ObjectType> theObjToType, Dictionary<ObjectType, List<int>> theTypeToObj, string theWarningMsg)
		{
			IList<int> aWarningCollection = null;
			if (theTypeToObj.ContainsKey(theType))
			{
				foreach (int anID in theTypeToObj[theType])
				{
					myObjectsToDelete.Remove(anID);
					theObjToType.Remove(anID);
					if (null == aWarningCollection)
					{
						aWarningCollection = new List<int>();
					}
					aWarningCollection.Add(anID);
				}
				theTypeToObj.Remove(theType);
			}
			if (null != aWarningCollection && false == string.IsNullOrEmpty(theWarningMsg))
			{
				UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_WARNING, theWarningMsg, aWarningCollection);
			}
		}

		/// <summary>
		/// Drops queued IDs below zero. Their type lists are trimmed inside the loop, which is
		/// allowed because the loop enumerates theObjToType, and emptied type entries are removed
		/// so that later ContainsKey checks only find types with IDs.
		/// </summary>
		private void excludeNegativeObjects(Dictionary<int, ObjectType> theObjToType, Dictionary<ObjectType, List<int>> theTypeToObj)
		{
			// cannot remove objects within foreach (but only after)
			IList<int> aNegative = null;
			foreach (var anObj2Type in theObjToType)
			{
				if (anObj2Type.Key < 0)
				{
					if (null == aNegative)
					{
						aNegative = new List<int>();
					}
					aNegative.Add(anObj2Type.Key);
					theTypeToObj[anObj2Type.Value].Remove(anObj2Type.Key);
					if (0 == theTypeToObj[anObj2Type.Value].Count)
					{
						theTypeToObj.Remove(anObj2Type.Value);
					}
				}
			}
			// now remove them from objects to delete and from the internal information to be complete
			if (null != aNegative)
			{
				foreach (int aNegativeID in aNegative)
				{
					theObjToType.Remove(aNegativeID);
					myObjectsToDelete.Remove(aNegativeID);
				}
			}
		}

		/// <summary>
		/// Looks up the type of each new ID in the document and appends the ID to both maps and to
		/// myObjectsToDelete. An ID already in theObjToType is skipped, so it is queued at most
		/// once while it stays in the map. A null input adds nothing.
		/// </summary>
		private void addObjects(IEnumerable<int> theObjectsToAdd, IDocument theDocument, Dictionary<int, ObjectType> theObjToType, Dictionary<ObjectType, List<int>> theTypeToObj)
		{
			if (null != theObjectsToAdd)
			{
				ObjectType aType;
				foreach (int anID in theObjectsToAdd)
				{
					if (false == theObjToType.ContainsKey(anID))
					{
						aType = theDocument.GetObjectType(anID);
						theObjToType[anID] = aType;
						if (false == theTypeToObj.ContainsKey(aType))
						{
							theTypeToObj[aType] = new List<int>();
						}
						theTypeToObj[aType].Add(anID);
						myObjectsToDelete.Add(anID);
					}
				}
			}
		}

		/// <summary>
		/// Filters the selection, gathers dependents from the open data views and, depending on the
		/// preferences, asks the user whether to include them. Returns false when nothing deletable
		/// remains or when the dialog is not confirmed with OK, which makes startOperation abort.
		/// </summary>
		private bool getObjectsToRemoveInteractively(IEnumerable<int> theOriginallySelected, Dictionary<int, ObjectType> theObjToType, Dictionary<ObjectType, List<int>> theTypeToObj)
		{
			IDocument aDocument = UILogicController.Document;
			// simple check and warnings for non-removable objects
			excludeObjectsOfType(ObjectType.T_WORKPIECE, theObjToType, theTypeToObj, null);
			excludeObjectsOfType(ObjectType.T_TOOL, theObjToType, theTypeToObj, TranslationController.tr("MSG_TOOLS_CAN_BE_REMOVED_ONLY_USING_TOOL_LIBRARY_DIALOG", this));
			excludeObjectsOfType(ObjectType.T_NEST, theObjToType, theTypeToObj, TranslationController.tr("MSG_NESTS_ARE_A_CONSTANT_PART_OF_A_DOCUMENT_THEY_CAN_NOT_BE_REMOVED", this));
			excludeNegativeObjects(theObjToType, theTypeToObj);

			// if no object remains to be deleted return now
			if (0 == myObjectsToDelete.Count)
			{
				return false;
			}



			// check for the dependent objects to display:
			// if is any, ask
			IList<IDisplayView> aDisplayViews = UILogicController.DisplayController.DisplayViews();
			// This walks the unfiltered selection, so excluded tools, nests and negative IDs still
			// contribute their children.
			foreach (int aCandidateForDeleteObject in theOriginallySelected)
			{
				foreach (IDisplayView aView in aDisplayViews)
				{
					// display views opened
					if ((aView is DataViewController) && aView.IsDisplayed(aCandidateForDeleteObject))
					{
						addObjectsToDeleteAndTheirDependents(theObjToType, theTypeToObj, aDocument, aCandidateForDeleteObject, aView as DataViewController);
					}
				}
			}

			bool supressDialogNextTime = true;
			// When the preference is missing the value stays true, which means the dialog is
			// shown.
			if (UILogicController.PreferencesController.IsValueFound(null, (uint)CfgVarId.VAR_SUPRESS_DIALOG_DELETE_OBJECTS))
			{
				supressDialogNextTime = UILogicController.PreferencesController.GetBoolValue(null, (uint)CfgVarId.VAR_SUPRESS_DIALOG_DELETE_OBJECTS);
			}

			bool deleteDependent = true;
			if (UILogicController.PreferencesController.IsValueFound(null, (uint)CfgVarId.VAR_HAS_TO_DELETE_DEPENDETS))
			{
				deleteDependent = UILogicController.PreferencesController.GetBoolValue(null, (uint)CfgVarId.VAR_HAS_TO_DELETE_DEPENDETS);
			}

			if (supressDialogNextTime)
			{
				FormDeleteObjects aForm = new FormDeleteObjects();
				aForm.DeleteScopeChanged += onDeleteScopeChanged;

				string aObjectName = string.Empty;
				if (myObjectsToDelete.Count == 1)
				{
					aObjectName = aDocument.GetObjectName(myObjectsToDelete[0]);
				}
				else
				{
					aObjectName = myObjectsToDelete.Count.ToString() + " " + TranslationController.tr("MSG_SELECTED_OBJECTS", this);
				}

				aForm.InitObjecsData(aObjectName, myDependentObjects.Count);

				aForm.MinimumSize = new Size(aForm.GetMaxLengthText(), aForm.Height);
				aForm.Size = new Size(aForm.GetMaxLengthText(), aForm.Height);

				// The dependent scope is preselected only when there is more than one dependent
				// entry; with exactly one, the dialog opens on selected objects.
				if (deleteDependent && myDependentObjects.Count > 1)
				{
					aForm.DeleteScope = FormDeleteObjects.ObjectsScope.SelectedAndDependentObjects;
				}
				else
				{
					aForm.DeleteScope = FormDeleteObjects.ObjectsScope.SelectedObjects;
				}

				DialogResult result = aForm.ShowDialog(UILogicController.MainFrame);

				// The stored flag is the inverse of the form's checkbox: ticking
				// SupressDialogNextTime stores false, so the next run skips the dialog and applies
				// the stored deleteDependent instead.
				supressDialogNextTime = !aForm.SupressDialogNextTime;

				UILogicController.PreferencesController.SetValue(null, (uint)CfgVarId.VAR_SUPRESS_DIALOG_DELETE_OBJECTS, supressDialogNextTime);

				if (result != DialogResult.OK)
				{
					return false;
				}

				deleteDependent = aForm.DeleteScope == FormDeleteObjects.ObjectsScope.SelectedAndDependentObjects ? true : false;

				if (deleteDependent)
				{
					// Dependents join the queue only here, after the user has confirmed.
					addObjects(myDependentObjects, aDocument, theObjToType, theTypeToObj);
				}
				UILogicController.PreferencesController.SetValue(null, (uint)CfgVarId.VAR_HAS_TO_DELETE_DEPENDETS, deleteDependent);
			}
			else if (deleteDependent)
			{
				addObjects(myDependentObjects, aDocument, theObjToType, theTypeToObj);
			}
			return true;
		}

		/// <summary>
		/// Walks theDataView's child tree below theObjectID, depth first. Children of negative IDs,
		/// connection descriptors and nests are queued outright, and other children only become
		/// optional dependents. Every child is then visited, so grandchildren are classified by
		/// their own parent.
		/// </summary>
		private void addObjectsToDeleteAndTheirDependents(Dictionary<int, ObjectType> theObjToType, Dictionary<ObjectType, List<int>> theTypeToObj, IDocument theDocument, int theObjectID, DataViewController theDataView)
		{
			IList<int> aChilds = theDataView.ChildObjects(theObjectID);
			if (aChilds != null && aChilds.Count > 0)
			{
				bool bIsApertureList = theObjToType.ContainsKey(theObjectID) && theObjToType[theObjectID] == ObjectType.T_CONNECTIONDESCRIPTOR;
				// A nest removed by excludeObjectsOfType is no longer in theObjToType, so bIsNest
				// is false for it.
				bool bIsNest = theObjToType.ContainsKey(theObjectID) && theObjToType[theObjectID] == ObjectType.T_NEST;

				if (theObjectID < 0 || bIsApertureList || bIsNest)
				{
					addObjects(aChilds, theDocument, theObjToType, theTypeToObj);
				}
				else
				{
					myDependentObjects.AddRange(aChilds);
				}

				foreach (int aChild in aChilds)
				{
					addObjectsToDeleteAndTheirDependents(theObjToType, theTypeToObj, theDocument, aChild, theDataView);
				}
			}
		}

		private void onDeleteScopeChanged(object sender, IdEventArgs args)
		{
			// Mirrors the dialog's scope in the live selection while the dialog is open: the
			// queued objects are always selected, and ID 1 also passes the dependents with the
			// second SetSelected argument set.
			UILogicController.SelectionController.SetSelected(myObjectsToDelete);

			if (args.ID == 1)//selected and dependent objects
			{
				UILogicController.SelectionController.SetSelected(myDependentObjects, true);
			}
		}

		private void raiseObjectsDeleted(IEnumerable<ObjectType> theTypes, IEnumerable<int> theDeletedObjectIDs)
		{
			if (myObjectsDeletedHandler != null)
			{
				myObjectsDeletedHandler(this, new ObjectDeletedEventArgs(theTypes, theDeletedObjectIDs));
			}
		}

		/// <summary>
		/// myObjectsDeleted is not cleared here; startOperation clears it at the start of the next
		/// run.
		/// </summary>
		protected override void stopOperation()
		{
			myObjectsToDelete.Clear();
			myDependentObjects.Clear();
			base.stopOperation();
		}

		public void SetParameter(object theParameter)
		{
			// A bare ID sequence is wrapped with UseProgressable false and redisplay on, so such a
			// run is quiet and shows no progress. A parameter of any other type is ignored.
			if (theParameter is IEnumerable<int>)
			{
				DeleteParameter aParameter = new DeleteParameter(theParameter as IEnumerable<int>, false, true);
				myParameterContainer.AddParameter(aParameter);

				return;
			}

			if (theParameter is DeleteParameter)
			{
				myParameterContainer.AddParameter(theParameter);
			}
		}

		#endregion
	}
}
