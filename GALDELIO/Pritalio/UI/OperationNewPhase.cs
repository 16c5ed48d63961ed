/*
 * Creates a new phase or edits the selected one, applying all changes inside a single transaction.
 * startOperation picks the edit target from the 3D selection. If a parameter object was supplied
 * through SetParameter, it applies that directly and commits. Otherwise it fills FormNewPhase and
 * shows it, and the form's apply step calls createOrUpdatePhase. myEditID is shared by
 * startOperation, onLinkPhaseChanged and onViewApply, so it must be set before the form reacts.
 * createOrUpdatePhase writes the properties and link, shifts the other phases' orders, then raises
 * the creation or modification events and posts a message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Pritalio.UI
{
	internal class OperationNewPhase : OperationTransaction, IParameterizable, IObjectsCreator, IObjectsModifier
	{
		public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

		public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;


		/// <summary>
		/// Created for the current document and retargeted by OnDocumentSet, so it keeps following
		/// whichever document is active.
		/// </summary>
		private PhaseModel myPhaseModel = null;

		private OperationParametersContainer myParameters;

		/// <summary>
		/// BaseModel.InvalidID means create mode; any other value is the ID of the phase being
		/// edited.
		/// </summary>
		private int myEditID;

		public OperationNewPhase()
			: base((int)GALDELIO.Core.OCC.Common.CommonMenuID.NewPhaseID)
		{
			myEditID = BaseModel.InvalidID;

			myParameters = new OperationParametersContainer();

			this.myPhaseModel = new PhaseModel(UILogicController.Document as OccDocument);

			UILogicController.Instance.DocumentSet += OnDocumentSet;

			this.OperationView = new FormNewPhase();

			(this.OperationView as FormNewPhase).LinkedPhaseChanged += onLinkPhaseChanged;
		}

		/// <summary>
		/// A null argument or a document that is not an OccDocument leaves the phase model with a
		/// null document.
		/// </summary>
		private void OnDocumentSet(object sender, DocumentEventArgs args)
		{
			OccDocument document = null;
			if (args != null)
			{
				document = args.Document as OccDocument;
			}
			myPhaseModel.Document = document;
		}

		/// <summary>
		/// Parameters accumulate; startOperation reads only the last one, and only when it is a
		/// PhaseParameters.
		/// </summary>
		public void SetParameter(object theParam)
		{
			myParameters.AddParameter(theParam);
		}

		protected override void startOperation()
		{
			myEditID = BaseModel.InvalidID;

			IList<int> selected = UILogicController.SelectionController.Selected(ViewType.SeViewType.e3DView);

			// Edit mode only when exactly one object is selected in the 3D view and it is a
			// Pritalio phase; any other selection means a new phase is created.
			if ((selected is object && selected.Count == 1) && UILogicController.Document.GetObjectType(selected[0]) == ObjectType.ePritalioPhase)
			{
				myEditID = selected[0];
			}

			PhaseParameters lastParam = myParameters.GetLastParameter() as PhaseParameters;
			if (lastParam is PhaseParameters)
			{
				// With parameters already supplied, no form is shown and the operation commits
				// immediately.
				createOrUpdatePhase(myEditID, lastParam);
				this.Commit();
			}
			else
			{
				initForm(myEditID);

				this.OperationView.ShowView(UILogicController.MainFrame);
			}
		}

		private void initForm(int theEditID)
		{
			this.refillDataModelObjects();

			FormNewPhase form = this.OperationView as FormNewPhase;

			if (BaseModel.InvalidID == theEditID)
			{
				form.Text = TranslationController.tr("MSG_CREATE_NEW_PHASE", "OperationNewPhase");
				// Never translate the object name. It will be stored within the model design file.
				// That is why it is not allowed to store translatable texts in the design file.
				form.IsLocalizable = false;
				// Initialize all controls with default values.
				form.NewName = "";
				// New phases default to MountMaterial at order 1, with no link.
				form.Technology = PhaseID.MountMaterial;
				form.Order = 1;
				form.IsMirroredPhase = false;
				form.IsDataPhase = false;
				form.LinkToObject = BaseModel.InvalidID;
			}
			else
			{
				PhaseDescriptorObject info = myPhaseModel.GetPhaseInfo(theEditID);

				form.Text = string.Format(TranslationController.tr("MSG_EDIT_PHASE_0", "OperationNewPhase"), info.Name);
				form.IsLocalizable = false;
				form.Technology = (PhaseID)info.Technology;
				form.NewName = info.Name;
				form.Order = info.Order;
				form.IsMirroredPhase = info.IsMirrored;
				form.IsDataPhase = info.IsDataPhase;
				form.LinkToObject = info.LinkedID;
			}
		}

		/// <summary>
		/// Builds the link choices with a "no phase" entry at index 0 carrying InvalidID, followed
		/// by every phase. For example, 3 phases give 4 entries, with the phases at indices 1 to 3.
		/// </summary>
		private void refillDataModelObjects()
		{
			FormNewPhase theForm = this.OperationView as FormNewPhase;
			if (theForm == null)
				return;

			const int OBJECT_OFFSET = 1;
			IList<PhaseDescriptorObject> objects = myPhaseModel.GetPhases(true);
			BaseDescriptorObject[] viewObjects = new BaseDescriptorObject[objects.Count + OBJECT_OFFSET];

			viewObjects[0] = new BaseDescriptorObject(BaseModel.InvalidID, TranslationController.tr("IT_NO_PHASE", this));
			int i = OBJECT_OFFSET;
			foreach (PhaseDescriptorObject descriptor in objects)
			{
				viewObjects[i++] = descriptor;
			}
			theForm.InitPhaseObjects(viewObjects);
		}

		protected override void onViewApply(object theSender, EventArgs theArgs)
		{
			FormNewPhase theForm = this.OperationView as FormNewPhase;
			PhaseParameters parameters = new PhaseParameters(theForm.NewName, theForm.Technology, theForm.Order, theForm.IsMirroredPhase, theForm.IsDataPhase, theForm.LinkToObject);
			createOrUpdatePhase(myEditID, parameters);
		}
		/// <summary>
		/// Walks the link chain starting at the newly chosen phase. If the chain reaches the edited
		/// phase, the choice would form a cycle, so the form is reset to the phase's current link.
		/// Example: if B links to A and the user links A to B, the walk goes B, then A, and the
		/// choice is reverted. New phases have no ID yet, so no check is made for them.
		/// </summary>
		private void onLinkPhaseChanged(object theSender, EventArgs theArgs)
		{
			if (myEditID != BaseModel.InvalidID)
			{
				FormNewPhase theForm = this.OperationView as FormNewPhase;
				bool found = false;
				int linkedPhasesId = theForm.LinkToObject;
				while (linkedPhasesId != BaseModel.InvalidID)
				{
					if (linkedPhasesId == myEditID)
					{
						found = true;
						break;
					}
					linkedPhasesId = myPhaseModel.GetLink(linkedPhasesId);
				}
				if (found == true)
				{
					theForm.LinkToObject = myPhaseModel.GetLink(myEditID);
				}
			}
		}


		private void createOrUpdatePhase(int theEditID, PhaseParameters theParams)
		{
			// All writes below share this transaction, so a failed creation is rolled back as a
			// whole.
			this.openTransaction();
			int oldOrder = 0;
			IList<int> movedObjects = new List<int> { };

			bool newPhase = (theEditID == BaseModel.InvalidID);
			if (newPhase == true)
			{
				// Returns InvalidID on failure, which routes the code to the abort branch and the
				// model's ErrorMessage.
				theEditID = myPhaseModel.CreatePhase(theParams.NewName, (int)theParams.Technology, theParams.IsMirrored, theParams.IsDataPhase);
				if (theEditID != BaseModel.InvalidID)
				{
					// The model assigns a new phase its own order; reading it back lets the
					// shifting below move the phase to the requested order.
					oldOrder = myPhaseModel.GetOrder(theEditID);
				}
			}
			else
			{
				UILogicController.Document.SetObjectName(theEditID, theParams.NewName);
				myPhaseModel.SetTechDescriptor(theEditID, (int)theParams.Technology);
				myPhaseModel.SetIsMirrored(theEditID, theParams.IsMirrored);
				myPhaseModel.SetIsDataPhase(theEditID, theParams.IsDataPhase);
				// The edited phase is always reported as moved, so a colour update is sent even
				// when its order does not change.
				movedObjects.Add(theEditID);
				oldOrder = myPhaseModel.GetOrder(theEditID);
			}

			if (theEditID != BaseModel.InvalidID)
			{
				myPhaseModel.SetLinkTo(theEditID, theParams.LinkTo);
			}

			if (oldOrder != theParams.Order && theEditID != BaseModel.InvalidID)
			{
				myPhaseModel.SetOrder(theEditID, theParams.Order);

				// Other phases are shifted to close the gap left at the old position. Example:
				// moving from 2 to 5 lowers phases 3 to 5 into 2 to 4. Moving from 5 to 2 raises
				// phases 2 to 4 into 3 to 5.
				IList<PhaseDescriptorObject> allObjects = myPhaseModel.GetPhases(false);
				foreach (PhaseDescriptorObject phase in allObjects)
				{
					if (phase.ID != theEditID)
					{
						if (oldOrder < theParams.Order && phase.Order > oldOrder && phase.Order <= theParams.Order)
						{
							myPhaseModel.SetOrder(phase.ID, phase.Order - 1);
							movedObjects.Add(phase.ID);
						}

						if (oldOrder > theParams.Order && phase.Order < oldOrder && phase.Order >= theParams.Order)
						{
							myPhaseModel.SetOrder(phase.ID, phase.Order + 1);
							movedObjects.Add(phase.ID);
						}
					}
				}
			}

			if (theEditID != BaseModel.InvalidID)
			{
				// Commits before raising events, so listeners see the stored state.
				commitTransaction();

				if (newPhase)
				{
					if (this.NewObjectsCreated != null)
					{
						this.NewObjectsCreated(this, new ObjectCollectionEventArgs(new int[] { theEditID }));
					}
					string theMessage = string.Format(TranslationController.tr("MSG_NEW_PHASE_0_WAS_CREATED", "OperationNewPhase"), UILogicController.Document.GetObjectName(theEditID));
					UILogicController.MessageController.AddMessage(ProtoMessageController.MSG1, theMessage, theEditID);

					// create the next phase
					initNextPhase(theParams);
				}
				else
				{
					if (this.ObjectsModified != null)
					{
						this.ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.SeViewType.ePhaseManagerView, ObjectModifiedEventArgs.ViewUpdateType.eEverything, new int[] { theEditID }));
					}
					string theMessage = string.Format(TranslationController.tr("MSG_PHASE_0_WAS_UPDATED", "OperationNewPhase"), UILogicController.Document.GetObjectName(theEditID));
					UILogicController.MessageController.AddMessage(ProtoMessageController.MSG1, theMessage, theEditID);
				}
			}
			else
			{
				// Only reachable when creation failed; an edit never makes theEditID invalid.
				abortTransaction();

				string errorMessage = myPhaseModel.ErrorMessage;
				if (string.IsNullOrEmpty(errorMessage))
				{
					errorMessage = TranslationController.tr("MSG_FAILED_TO_CREATE_OR_UPDATE_A_PHASE_OBJECT", "OperationNewPhase");
				}
				UILogicController.MessageController.AddMessage(ProtoMessageController.ERROR, errorMessage);
			}

			List<int> newObjects = new List<int> { theEditID };
			// On a failed creation movedObjects is empty, so neither the event nor the selection
			// change happens with InvalidID.
			if (movedObjects.Count > 0 && this.ObjectsModified != null)
			{
				this.ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.SeViewType.e3DView, ObjectModifiedEventArgs.ViewUpdateType.eChangeColor, movedObjects, myPhaseModel.ErrorMessage));
				UILogicController.SelectionController.SetSelected(newObjects);
			}
		}

		/// <summary>
		/// Moves the technology one step forward unless it is already at
		/// ContourRoutingArrowTrimming or later, and moves the order one step forward. The
		/// data-phase flag is derived from the enum name's prefix: Milling, Drilling or
		/// ContourRouting. The name field is left unchanged.
		/// </summary>
		private void initNextPhase(PhaseParameters theParams)
		{
			FormNewPhase theForm = this.OperationView as FormNewPhase;
			if (theParams.Technology < PhaseID.ContourRoutingArrowTrimming)
			{
				theForm.Technology = theParams.Technology + 1;
			}
			theForm.Order = theParams.Order + 1;
			theForm.IsDataPhase = theForm.Technology.ToString().StartsWith("Milling") || theForm.Technology.ToString().StartsWith("Drilling") || theForm.Technology.ToString().StartsWith("ContourRouting");
			theForm.LinkToObject = BaseModel.InvalidID;
		}



		/// <summary>
		/// One snapshot of the form's values. The five-argument constructor leaves the phase
		/// unlinked by setting LinkTo to InvalidID.
		/// </summary>
		private class PhaseParameters
		{
			public string NewName
			{
				get;
				set;
			}
			public PhaseID Technology
			{
				get;
				set;
			}
			public int Order
			{
				get;
				set;
			}
			public bool IsMirrored
			{
				get;
				set;
			}
			public bool IsDataPhase
			{
				get;
				set;
			}
			public int LinkTo
			{
				get;
				set;
			}

			public PhaseParameters(string theName, PhaseID theTech, int theOrder, bool theIsMirrored, bool theIsDataPhase)
			{
				NewName = theName;
				Technology = theTech;
				Order = theOrder;
				IsMirrored = theIsMirrored;
				IsDataPhase = theIsDataPhase;
				LinkTo = BaseModel.InvalidID;
			}
			public PhaseParameters(string theName, PhaseID theTech, int theOrder, bool theIsMirrored, bool theIsDataPhase, int theLinkTo)
			{
				NewName = theName;
				Technology = theTech;
				Order = theOrder;
				IsMirrored = theIsMirrored;
				IsDataPhase = theIsDataPhase;
				LinkTo = theLinkTo;
			}
		}
	}
}
