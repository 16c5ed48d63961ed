/*
 * Implements a step-and-repeat command for the 2D layout: it copies the selected geometry objects
 * in a grid along X and Y. Whenever the selection changes, the selection's bounding box is drawn
 * as a temporary green rectangle, and the box's width and height are offered as the default step.
 * Apply works in one transaction. It can first combine the selection into a new flash on a new
 * aperture, which may also need a new aperture list. It then multiplies the objects, reports what
 * was created and raises events. myCreatedIDs carries results from onViewApply and getApertureList
 * into getSuccessfulMessage, and myRecTmpKey links the rectangle drawn in processSelected to the
 * erase calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using GALDELIO.Core;
using GALDELIO.Core.FaultMonitor;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.CPro2DBase.OCC.Algo;

using LC = GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI
{
    using OCC = GALDELIO.Core.OCC.Common;

	#region Class OperationStepRepeat

	/// <summary>
	/// Relies on inherited members for the aperture model, the algorithm model, the transaction
	/// helpers and the creation event, and exposes its own ObjectsModified event.
	/// </summary>
	internal class OperationStepRepeat : OperationCombineToFlash, IObjectsModifier
	{
		private OCC.TransformModel myTransformModel;
		/// <summary>
		/// IDs created by the current apply, grouped by object type; cleared at the start of every
		/// apply and read when the success message is built.
		/// </summary>
		private Dictionary<ObjectType, IList<int>> myCreatedIDs;
		/// <summary>
		/// The only object types whose selected IDs filterSelected passes on; any other selected
		/// type is ignored.
		/// </summary>
		private ObjectType[] myTypes = { ObjectType.GeomObject };
		/// <summary>
		/// Display key of the temporary selection rectangle; -1 until a rectangle has been drawn.
		/// </summary>
		private int myRecTmpKey = -1;
		private System.Drawing.Color mySelectedFrameColor = System.Drawing.Color.LightGreen;

		public OperationStepRepeat()
			: base((int)OperationID2DBase.StepAndRepeat)
		{
			OperationView = new FormStepRepeat();
			// The transform model is bound to the active document here, and OnDocumentSet rebinds
			// it whenever another document is set.
			this.myTransformModel = new OCC.TransformModel(UILogicController.Document as OCC.OccDocument);
			this.myCreatedIDs = new Dictionary<ObjectType, IList<int>>();
			UILogicController.Instance.DocumentSet += this.OnDocumentSet;
		}


		#region event ObjectsModified

		public event EventHandler<GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs> ObjectsModified;

		#endregion event ObjectsModified

		#region method OnDocumentSet

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDocumentSet(object sender, GALDELIO.Core.Utility.EventArgs.DocumentEventArgs args)
		{
			OCC.OccDocument doc = null;
			// Null arguments, or a document that is not an OccDocument, leave the transform model
			// with no document.
			if (args != null)
			{
				doc = args.Document as OCC.OccDocument;
			}

			this.myTransformModel.Document = doc;
		}

		#endregion method OnDocumentSet

		#region method startOperation

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void startOperation()
		{
			// Lists and default values are filled before the view is shown, and resumeOperation
			// then reads the current selection so the rectangle and the measured steps appear at
			// once.
			initApertureLists();
			refillByDefaultValues();

			OperationView.ShowView(GALDELIO.Core.UI.UILogicController.MainFrame);

			resumeOperation();
		}

		#endregion method startOperation

		#region method stopOperation

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void stopOperation()
		{
			suspendOperation();
		}

		#endregion method stopOperation

		#region method resumeOperation

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void resumeOperation()
		{
			SelectionChanged();
		}

		#endregion method resumeOperation

		#region method suspendOperation

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void suspendOperation()
		{
			// Passing null skips the box and only erases and refreshes; the explicit erase below
			// removes the rectangle by its stored key.
			processSelected(null);

			GALDELIO.Core.UI.View3D.ViewController vc = OperationUtilities.GetView2D();

			if (vc != null)
			{
				vc.DisplayerPrimitives.ErasePrimitive(this.myRecTmpKey);
			}

			if (vc != null) vc.UpdateView();

		}

		#endregion method suspendOperation

		#region method initApertureLists

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initApertureLists()
		{
			FormStepRepeat fStepRepeat = OperationView as FormStepRepeat;

			List<GALDELIO.Core.OCC.Common.ApertureListDescriptorObject> descriptors =
				this.myApertureModel.GetApertureLists();

			if (descriptors.Count > 0)
			{
				// If a current aperture list exists it is preselected in the view; if it is -1,
				// the lists are shown with nothing chosen.
				fStepRepeat.InitApertureLists(descriptors.ToArray());

				int currTableIndex = UILogicController.Instance.GetCurrentObject(ObjectType.Aperturelist);

				if (currTableIndex == -1)
				{
					return;
				}

				foreach (GALDELIO.Core.OCC.Common.ApertureListDescriptorObject apertureListModel in descriptors)
				{
					if (apertureListModel.ID == currTableIndex)
					{
						fStepRepeat.ApertureList = apertureListModel;

						break;
					}
				}
			}
			else
			{
				// With no lists in the document, a placeholder with ID -1 and the default name is
				// offered; getApertureList treats a negative ID as a list that still has to be
				// created.
				descriptors.Insert(0, new GALDELIO.Core.OCC.Common.ApertureListDescriptorObject(-1, DefaultApertureListName, string.Empty));

				fStepRepeat.InitApertureLists(descriptors.ToArray());
			}
		}

		#endregion method initApertureLists

		#region method filterSelected

		[MethodImpl(MethodImplOptions.NoInlining)]
		private IList<int> filterSelected()
		{
			List<int> filteredObjects = new List<int>();

			// IDs are collected in the order of myTypes; an empty or null selection gives an empty
			// list, never null.
			IDictionary<ObjectType, IList<int>> selectedIDs = GALDELIO.Core.UI.UILogicController.SelectionController.SelectedByTypes();

			if (selectedIDs != null && selectedIDs.Count > 0)
			{
				foreach (ObjectType type in myTypes)
				{
					if (selectedIDs.ContainsKey(type))
					{
						filteredObjects.AddRange(selectedIDs[type]);
					}
				}
			}

			return filteredObjects;
		}

		#endregion method filterSelected

		#region method SelectionChanged

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SelectionChanged()
		{
			IList<int> selectedObjs = filterSelected();

			processSelected(selectedObjs);

		}

		#endregion method SelectionChanged

		#region method processSelected

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void processSelected(IList<int> selectedObjs)
		{
			FormStepRepeat fStepRepeat = OperationView as FormStepRepeat;

			GALDELIO.Core.UI.View3D.ViewController vc = OperationUtilities.GetView2D();

			if (vc != null)
			{
				//Clear Rectangle Selection
				vc.DisplayerPrimitives.ErasePrimitive(this.myRecTmpKey);
			}

			double minX, minY, minZ, maxX, maxY, maxZ;
			// The rectangle and steps are updated only when a box can be computed; otherwise the
			// previous step values stay in the view. Example: a box from (2,3) to (7,5) gives
			// StepX 5 and StepY 2, so the copies sit edge to edge.
			if (this.myTransformModel.GetBox((IEnumerable<int>)selectedObjs, out minX, out minY, out minZ, out maxX, out maxY, out maxZ))
			{
				IList<double> coordinates = new List<double>();

				coordinates.Add(minX);
				coordinates.Add(minY);
				coordinates.Add(maxX);
				coordinates.Add(maxY);

				if (vc != null)
					this.myRecTmpKey = vc.DisplayerPrimitives.DisplayPrimitive(GALDELIO.Core.UI.View3D.PrimitiveType.RectangleByTwoPoints, coordinates, this.mySelectedFrameColor);

				fStepRepeat.StepX = maxX - minX;
				fStepRepeat.StepY = maxY - minY;

				bool isFlashCombineSupported = false;

				// Combining to a flash is enabled only when at least one selected object is a
				// Feature_Trace.
				foreach (int objId in selectedObjs)
				{
					if (GALDELIO.Core.UI.UILogicController.Document.GetObjectType(objId) == ObjectType.Feature_Trace)
					{
						isFlashCombineSupported = true;
						break;
					}
				}

				fStepRepeat.IsCombineToFlashEnable = isFlashCombineSupported;
			}

			if (vc != null)
				vc.UpdateView();
		}

		#endregion method processSelected

		#region method onViewApply

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void onViewApply(object sender, EventArgs e)
		{
			FormStepRepeat fStepRepeat = OperationView as FormStepRepeat;

			IMessageController mc = GALDELIO.Core.UI.UILogicController.MessageController;

			string cmdName = TranslationController.tr("Step & Repeat", this);

			// Cleared before validation so that a rejected or failed apply leaves no IDs from an
			// earlier run.
			this.myCreatedIDs.Clear();

			IList<int> selectedIds = filterSelected();

			if (selectedIds == null || selectedIds.Count == 0)
			{
				mc.AddMessage(MSG_TYPE.Error, TranslationController.tr("No traces or pads are selected.", this));

				return;
			}

			// A zero step is allowed only for a single column: CountX 3 with StepX 0.00005 falls
			// under the 1e-4 tolerance and is rejected, while CountX 1 with StepX 0 passes.
			if (fStepRepeat.CountX > 1 && Math.Abs(fStepRepeat.StepX) < 1e-4)
			{
				mc.AddMessage(MSG_TYPE.Warning, TranslationController.tr("Spacing in X axis must be bigger than zero.", this));

				return;
			}

			if (fStepRepeat.CountY > 1 && Math.Abs(fStepRepeat.StepY) < 1e-4)
			{
				mc.AddMessage(MSG_TYPE.Warning, TranslationController.tr("Spacing in Y axis must be bigger than zero.", this));

				return;
			}

			// A leftover transaction is aborted so the apply starts clean, and each early return
			// after openTransaction aborts the one opened here.
			if (hasOpenTransaction())
			{
				abortTransaction();
			}

			openTransaction();

			IList<int> objIds = null;

			bool transformed = false;

			// On success the flash replaces the combined source objects in selectedIds, so
			// Multiply steps the flash. On failure the user may continue and step the original
			// selection unchanged.
			if (fStepRepeat.IsCombineToFlash)
			{
				int apertureListId = getApertureList();

				if (apertureListId == -1)
				{
					abortTransaction();

					mc.AddMessage(MSG_TYPE.Warning, TranslationController.format("{0}: The aperture list of the stepped traces and pads is invalid.", this, new object[] { cmdName }));

					return;
				}

				// An empty string is passed as the new aperture's name.
				int apertureId = this.myApertureModel.CreateNewAperture(apertureListId, string.Empty);

				if (apertureId == -1)
				{
					abortTransaction();

					mc.AddMessage(MSG_TYPE.Warning, TranslationController.format("{0}: The aperture could not be created.", this, new object[] { cmdName }));

					return;
				}

				int flashId = -1;

				transformed = this.myAlgoModel.CombineToFlash(
					selectedIds,
					apertureId,
					out flashId,
					out objIds);

				if (transformed)
				{
					this.myCreatedIDs.Add(ObjectType.Aperture, new List<int>() { apertureId });
					this.myCreatedIDs.Add(ObjectType.Feature_Trace, new List<int>() { flashId });

					foreach (int id in objIds)
					{
						selectedIds.Remove(id);
					}

					// The aperture and flash IDs recorded above later reach the success message
					// and the list of created objects.
					selectedIds.Add(flashId);
				}
				else
				{
					mc.AddMessage(MSG_TYPE.Error, this.myTransformModel.ErrorMessage);

					DialogResult result = LC.Forms.CProMessageBox.ShowWarningOn(
						GALDELIO.Core.UI.UILogicController.MainFrame,
						TranslationController.tr("The objects could not be combined to a flash. Continue without combining?", this),
						TranslationController.tr("Step & Repeat", this));

					if (result == DialogResult.No)
					{
						abortTransaction();

						mc.AddMessage(MSG_TYPE.Warning, TranslationController.tr("Step & Repeat was cancelled.", this));

						return;
					}
				}
			}

			IEnumerable<int> createdObjIds = null;

			IList<int> modifiedIds = null;

			// The copies are laid out as a CountX by CountY grid, with StepX and StepY as the
			// spacing, and progress is reported through the shared progress object.
			transformed =
				this.myTransformModel.Multiply(
				selectedIds,
				fStepRepeat.CountX,
				fStepRepeat.StepX,
				fStepRepeat.CountY,
				fStepRepeat.StepY,
				out createdObjIds,
				out modifiedIds,
				GALDELIO.Core.UI.UILogicController.Progressable);

			if (!transformed)
			{
				abortTransaction();

				mc.AddMessage(MSG_TYPE.Warning, TranslationController.tr("Step & Repeat could not be executed.", this));

				return;
			}

			// Source objects absorbed into the flash are deleted only after Multiply has
			// succeeded, inside the same transaction, so an abort keeps them.
			if (objIds != null && objIds.Count > 0)
			{
				deleteObjects(objIds);
			}

			// Modified objects are announced before the commit.
			raiseObjectsModified(modifiedIds);

			commitTransaction();

			// The flash branch stores a List<int> under Feature_Trace, which makes the cast valid;
			// the copies are appended to it so the flash and the copies are counted together.
			if (this.myCreatedIDs.ContainsKey(ObjectType.Feature_Trace))
			{
				(this.myCreatedIDs[ObjectType.Feature_Trace] as List<int>).AddRange(createdObjIds);
			}
			else
			{
				this.myCreatedIDs.Add(ObjectType.Feature_Trace, createdObjIds as IList<int>);
			}

			string message = getSuccessfulMessage();

			List<int> createdIds = new List<int>();

			// The combined list holds any new aperture list, the aperture, the flash, every copy
			// and the modified IDs; it goes to both the message and the creation event.
			foreach (IList<int> ids in this.myCreatedIDs.Values)
			{
				createdIds.AddRange(ids);
			}

			if (modifiedIds != null)
			{
				createdIds.AddRange(modifiedIds);
			}

			mc.AddMessage(MSG_TYPE.Info, message, createdIds);

			raiseNewObjectsCreated(createdIds);

			// Reloads the aperture lists so that a list created by this apply becomes selectable.
			if (fStepRepeat.IsCombineToFlashEnable)
			{
				initApertureLists();
			}
		}

		#endregion method onViewApply

		#region method getApertureList

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int getApertureList()
		{
			FormStepRepeat fStepRepeat = OperationView as FormStepRepeat;

			// A negative ID marks the placeholder descriptor; a list is then created under its
			// name and recorded so that the message can name it. The caller treats a returned -1
			// as failure.
			int id = getObjectID(fStepRepeat.ApertureList);

			if (id < 0 && fStepRepeat.ApertureList is BaseDescriptorObject)
			{
				string name = (fStepRepeat.ApertureList as BaseDescriptorObject).Name;

				id = this.myApertureModel.CreateNewApertureList(name);

				this.myCreatedIDs.Add(ObjectType.Aperturelist, new List<int>() { id });
			}

			return id;
		}

		#endregion method getApertureList

		#region method getSuccessfulMessage

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getSuccessfulMessage()
		{
			FormStepRepeat fStepRepeat = OperationView as FormStepRepeat;

			IDocument doc = GALDELIO.Core.UI.UILogicController.Document;

			string message = string.Empty;

			string cmdName = TranslationController.tr("Step & Repeat", this);

			// onViewApply always adds the Feature_Trace entry before calling this method, so the
			// lookup succeeds.
			int createdCount = this.myCreatedIDs[ObjectType.Feature_Trace].Count;

			if (fStepRepeat.IsCombineToFlash && this.myCreatedIDs.ContainsKey(ObjectType.Aperture))
			{
				int apertureId = this.myCreatedIDs[ObjectType.Aperture][0];

				string apertureName = doc.GetObjectName(apertureId);

				if (this.myCreatedIDs.ContainsKey(ObjectType.Aperturelist))
				{
					int apertureListId = this.myCreatedIDs[ObjectType.Aperturelist][0];

					message = TranslationController.format(
						"{0}: The aperture list {1} and the aperture {2} were created, {3} objects were created.",
						this,
						new object[] { cmdName, doc.GetObjectName(apertureListId), apertureName, createdCount });
				}
				else
				{
					message = TranslationController.format(
						"{0}: The aperture {1} was created, {2} objects were created.",
						this,
						new object[] { cmdName, apertureName, createdCount });
				}
			}
			else
			{
				// The modified count comes from the document's modified objects, not from the IDs
				// returned by Multiply.
				message = TranslationController.format(
					"{0}: {1} objects were created, {2} objects were modified.",
					this,
					new object[] { cmdName, createdCount, doc.ModifiedObjects().Count });
			}

			return message;
		}

		#endregion method getSuccessfulMessage

		#region method refillByDefaultValues

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void refillByDefaultValues()
		{
			FormStepRepeat fStepRepeat = OperationView as FormStepRepeat;

			// Starts as a single 1 by 1 cell with unit spacing; the first selection processed
			// afterwards replaces the steps with the box size.
			fStepRepeat.StepX = 1.0;
			fStepRepeat.StepY = 1.0;
			fStepRepeat.CountX = 1;
			fStepRepeat.CountY = 1;
		}

		#endregion method refillByDefaultValues

		#region method raiseObjectsModified

		/// <summary>
		/// Informs subscribers of generation of the event.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void raiseObjectsModified(System.Collections.Generic.IList<int> theModifiedIDs)
		{
			// The event is raised only when it has subscribers, and it always names the layout
			// view.
			if (ObjectsModified != null)
			{
				ObjectsModified(
					this, 
					new GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs(ViewType.LayoutView, 
					theModifiedIDs));
			}
		}

		#endregion method raiseObjectsModified

		#region method IsValid

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool IsValid(int theOtherOperationID)
		{
			// Besides whatever the base class allows, this operation may also run alongside the
			// conversion into 2.5D.
			bool isValid = base.IsValid(theOtherOperationID);

			return isValid ||
				theOtherOperationID == (int)OperationID2DBase.ConvertInto25D;
		}

		#endregion method IsValid
	}

	#endregion Class OperationStepRepeat
}
