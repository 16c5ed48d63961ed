/*
 * Creates a new phase or edits the one selected phase. The values come either from a
 * PhaseParameters object passed in through SetParameter or from a FormNewPhase dialog.
 * startOperation chooses edit mode when exactly one phase is selected in the data model, and
 * myEditID holds that phase's ID or -1 for create mode. Both the parameter path and the dialog's
 * apply handler end in createOrUpdatePhase. That method does its writes in one transaction, moves
 * the order of the other phases, then commits or aborts and reports through events and console
 * messages. OnDocumentSet keeps the phase model pointed at the current document.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.OCC.Common;
using EventArgs = System.EventArgs;

using ResourcesLib = GALDELIO.Core.UI.Common.CoreResources;
using BaseDescriptorObject = GALDELIO.Core.OCC.Common.BaseDescriptorObject;

namespace GALDELIO.CPro2DBase.UI
{
    internal partial class OperationNewPhase : OperationTransaction, IParameterizable, IObjectsCreator, IObjectsModifier
    {
        private readonly PhaseModel myPhaseModel;
        private readonly OperationParametersContainer myParameters = new OperationParametersContainer();
        /// <summary>
        /// Holds the ID of the phase being edited. startOperation sets it to -1 for create mode,
        /// and every later create-or-edit check compares against -1.
        /// </summary>
        private int myEditID = BaseModel.InvalidID;

        public OperationNewPhase()
            : base((int)OperationID2DBase.NewPhase)
        {
            // The model is built for whatever document is current at construction, and
            // OnDocumentSet replaces that document later.
            myPhaseModel = new PhaseModel(UILogicController.Document as OccDocument);
            UILogicController.Instance.DocumentSet += OnDocumentSet;
            OperationView = new FormNewPhase();
            (OperationView as FormNewPhase).LinkedPhaseChanged += onLinkPhaseChanged;
        }

        /*typedef for the optional phasename input dialog*/
        private class PhaseParameters
        {
            public string NewName { get; set; }
            public PhaseID Technology { get; set; }
            public int Order { get; set; }
            public bool IsMirrored { get; set; }
            public bool IsDataPhase { get; set; }
            public int LinkTo { get; set; }        // wird auf -1 vorbelegt, soll nur in der API verwendet werden, FormNewPhase kann das übersteuern

            /// <summary>
            /// Leaves LinkTo at -1, so a phase built through this overload is written with no link.
            /// </summary>
            public PhaseParameters(string theName, PhaseID theTech, int theOrder, bool theIsMirrored, bool theIsDataPhase)
            {
                NewName = theName;
                Technology = theTech;
                Order = theOrder;
                IsMirrored = theIsMirrored;
                IsDataPhase = theIsDataPhase;
                LinkTo = -1;
            }

            /// <summary>
            /// The dialog apply path uses this overload so the link chosen in the dialog is carried
            /// through.
            /// </summary>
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



        /// <summary>
        /// Raised only after a successful commit: NewObjectsCreated for a created phase,
        /// ObjectsModified for a rename refresh and for changed orders.
        /// </summary>
        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;
        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;


        private void OnDocumentSet(object sender, DocumentEventArgs args)
        {
            // A null argument or a document that is not an OccDocument leaves the model with a
            // null document.
            OccDocument doc = args == null ? null : args.Document as OccDocument;
            myPhaseModel.Document = doc;
        }

        /*sets the parameters (from cli)*/
        public void SetParameter(object theParam)
        {
            // Parameters accumulate in the container, but startOperation reads back only the last
            // one.
            myParameters.AddParameter(theParam);
        }

        protected override void startOperation()
        {
            // Reset on every start so an edit ID from an earlier run cannot turn a create into an
            // update.
            myEditID = -1;

            //--- Get the selected objects.
            IList<int> selected = UILogicController.SelectionController.Selected(ViewType.DataModel);

            /* edit an existing phase if exactly one phase is selected */
            if (selected != null && selected.Count == 1 &&
                   UILogicController.Document.GetObjectType(selected[0]) == ObjectType.Phase)
            {
                // Zero selected objects, several, or one that is not a phase all leave create mode
                // in place.
                myEditID = selected[0];
            }

            // Only a PhaseParameters object skips the dialog; any other parameter type falls
            // through to the dialog path.
            object optParam = myParameters.GetLastParameter();

            /* eventually existing parameters */
            if (optParam != null && optParam is PhaseParameters)
            {
                createOrUpdatePhase(myEditID, optParam as PhaseParameters);

                // Ends the operation straight away, so the view is never shown on this path.
                Commit();

                return;
            }

            /***** no parameters => use dialog ********/
            initForm(myEditID);
            OperationView.ShowView(UILogicController.MainFrame);
        }
        
        /// <summary>
        /// inits the dialog with the phase information of the given ID
        /// </summary>
        /// <param name="theEditID"></param>
        private void initForm(int theEditID)
        {
            FormNewPhase phaseDialog = OperationView as FormNewPhase;
            PhaseDescriptorObject phaseInfo = null;

            // Fills the link list first so that setting LinkToObject below can find its entry.
            refillDataModelObjects();       //should be done after the View is set

            if (theEditID == -1)            //create new phase
            {
                phaseDialog.Text = TranslationController.tr("new_phase", this);
                phaseDialog.NewName = string.Empty;
                // Create mode starts with fixed defaults: technology MountMaterial, order 1, both
                // flags off, and no link.
                phaseDialog.Technology = PhaseID.MountMaterial;
                phaseDialog.Order = 1;
                phaseDialog.IsMirroredPhase = false;
                phaseDialog.IsDataPhase = false;
                phaseDialog.LinkToObject = -1;
            }
            else                            //attributes from existing phase
            {
                phaseInfo = myPhaseModel.GetPhaseInfo(theEditID);
                phaseDialog.Text = TranslationController.format("edit_phase_properties", this, new object[] { phaseInfo.Name });

                phaseDialog.NewName = phaseInfo.Name;
                phaseDialog.Order = phaseInfo.Order;
                phaseDialog.IsMirroredPhase = phaseInfo.IsMirrored;
                phaseDialog.IsDataPhase = phaseInfo.IsDataPhase;
                phaseDialog.LinkToObject = phaseInfo.LinkedID;

                // The stored technology is an int and is cast back to the enum for the dialog.
                phaseDialog.Technology = (PhaseID)phaseInfo.Technology;
            }
        }

        /// <summary>
        /// collects available Phase list and sends it to the dialog
        /// </summary>
        private void refillDataModelObjects()
        {
            FormNewPhase phaseDialog = OperationView as FormNewPhase;
            IList<PhaseDescriptorObject> phases;
            int offset = 1;
            BaseDescriptorObject[] phaseList;

            //--- All available phases
            if (phaseDialog != null)
            {
                phases = myPhaseModel.GetPhases(true);

                // Slot 0 holds the -1 entry, and the phases follow from slot 1; with 3 phases the
                // array has 4 entries.
                phaseList = new BaseDescriptorObject[phases.Count + offset];  //include parameterized setting (-1)
                phaseList[0] = new BaseDescriptorObject(-1, TranslationController.tr("parameterized", this));

                int index = offset;

                foreach (PhaseDescriptorObject currentPhase in phases)
                {
                    phaseList[index++] = currentPhase;
                }

                phaseDialog.InitPhaseObjects(phaseList);
            }
        }

        protected override void onViewApply(object theSender, EventArgs theArgs)
        {
            FormNewPhase dlg = OperationView as FormNewPhase;
            PhaseParameters p;

            // Unlike the API path, LinkTo here comes from the dialog, not the -1 default.
            p = new PhaseParameters(dlg.NewName, dlg.Technology, dlg.Order, dlg.IsMirroredPhase, dlg.IsDataPhase, dlg.LinkToObject);
            createOrUpdatePhase(myEditID, p);
        }

        /*View is always a FormNewPhase*/
        private void onLinkPhaseChanged(object theSender, EventArgs theArgs)
        {
            // only in edit mode a link can lead back to the phase itself
            if (myEditID == -1)
            {
                return;
            }

            FormNewPhase dlg = OperationView as FormNewPhase;
            bool createsCycle = false;

            // follow the chain of links starting at the currently set phase link
            int linkedPhase = dlg.LinkToObject;

            // Walks the stored links from the newly chosen target. Example: editing phase 5, the
            // user picks 7, and 7 links to 5; the walk reaches 5 and flags a cycle.
            while (linkedPhase != -1)
            {
                if (linkedPhase == myEditID)
                {
                    createsCycle = true;
                    break;
                }

                linkedPhase = myPhaseModel.GetLink(linkedPhase);
            }

            // a cyclic link is not allowed => restore the current link
            if (createsCycle)
            {
                // Puts back the link the edited phase has in the model, which undoes the choice in
                // the dialog.
                dlg.LinkToObject = myPhaseModel.GetLink(myEditID);
            }
        }

        private void createOrUpdatePhase(int theEditID, PhaseParameters theParams)
        {
            int oldOrder;

            IList<int> list;
            IList<PhaseDescriptorObject> phases;

            string msg;
            int[] createID;

            // All model writes below happen inside this transaction, so a failed create is rolled
            // back as a whole.
            openTransaction();

            oldOrder = 0;
            // Collects the IDs whose data-model view must refresh. An edited phase is always
            // added, and a created phase is never added.
            list = new List<int>();

            bool create = theEditID == -1;

            if (create)          /* Create a new phase */
            {
                // CreatePhase returns -1 on failure, and the checks below use that -1 to skip the
                // link and order steps.
                theEditID = myPhaseModel.CreatePhase(theParams.NewName, (int)theParams.Technology, theParams.IsMirrored, theParams.IsDataPhase);

                if (theEditID != -1)
                {
                    // The order the new phase got at creation is compared below with the requested
                    // one.
                    oldOrder = myPhaseModel.GetOrder(theEditID);
                }
            }
            else                 /* update a phase */
            {
                UILogicController.Document.SetObjectName(theEditID, theParams.NewName);
                myPhaseModel.SetTechDescriptor(theEditID, (int)theParams.Technology);
                myPhaseModel.SetIsMirrored(theEditID, theParams.IsMirrored);
                myPhaseModel.SetIsDataPhase(theEditID, theParams.IsDataPhase);

                list.Add(theEditID);     /* Update also the current one */

                oldOrder = myPhaseModel.GetOrder(theEditID);
            }

            if (theEditID != -1)
            {
                // Runs for both create and update; a -1 link from the API path clears any existing
                // link.
                myPhaseModel.SetLinkTo(theEditID, theParams.LinkTo);

                //--- process order changes
                if (oldOrder != theParams.Order)
                {
                    myPhaseModel.SetOrder(theEditID, theParams.Order);     /* Set new order in the database to see the effects on the other phase sets. */

                    // Read after SetOrder, so the edited phase appears with its new order and is
                    // skipped by ID in the loop.
                    phases = myPhaseModel.GetPhases(false);

                    foreach (PhaseDescriptorObject currentPhase in phases)
                    {
                        if (currentPhase.ID == theEditID)
                            continue;

                        if (oldOrder < theParams.Order)
                        {
                            if (currentPhase.Order > oldOrder && currentPhase.Order <= theParams.Order)
                            {
                                myPhaseModel.SetOrder(currentPhase.ID, currentPhase.Order - 1);

                                list.Add(currentPhase.ID);
                            }
                        }
                        else if (oldOrder > theParams.Order)
                        {
                            if (currentPhase.Order < oldOrder && currentPhase.Order >= theParams.Order)
                            {
                                myPhaseModel.SetOrder(currentPhase.ID, currentPhase.Order + 1);

                                list.Add(currentPhase.ID);
                            }
                        }
                    }
                }
            }

            // Only a failed create reaches this branch, because the update path never sets the ID
            // to -1.
            if (theEditID == -1)
            {
                /* Error creating new phase. Mostly caused by non-unique values in the database. */
                abortTransaction();

                // The model's own error text is preferred, with the translated generic message
                // used when it is empty.
                String errorMessage = myPhaseModel.ErrorMessage;

                if (string.IsNullOrEmpty(errorMessage))
                {
                    errorMessage = TranslationController.tr("plugin_msg_failed_phase", this);
                }

                //--- Give a message on the console
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, errorMessage);
            }
            else
            {
                //--- Accept open phase transactions
                commitTransaction();

                // The created phase is announced, and then the dialog is prepared for the next
                // one.
                if (create)  // only if we are creating a new phase, and its not just an update call
                {
                    if (NewObjectsCreated != null)
                    {
                        NewObjectsCreated(this, new ObjectCollectionEventArgs(new[] { theEditID }));
                    }

                    msg = TranslationController.format("phase_created", this, new object[]
                    {
                        UILogicController.Document.GetObjectName(theEditID)
                    });

                    //--- Give a message on the console
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_INFO, msg, theEditID);

                    // Runs on the parameter path as well, and there it changes the dialog values
                    // even though no dialog is shown.
                    initNextPhase(theParams);
                }
                else
                {
                    // An edit raises a rename refresh for the explorer view.
                    if (ObjectsModified != null)
                    {
                        ObjectsModified(this, new ObjectModifiedEventArgs(
                                    ViewType.Explorer,
                                    ObjectModifiedEventArgs.ViewUpdateType.Rename,
                                    new[] { theEditID }));
                    }

                    msg = TranslationController.format("phase_modified", this, new object[]
                    {
                        UILogicController.Document.GetObjectName(theEditID)
                    });

                    //--- Give a message on the console
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_INFO, msg, theEditID);
                }
            }

            // The new selection is just the created or edited phase.
            createID = new int[1];
            createID[0] = theEditID;
            List<int> selection = new List<int>(createID);

            // A create with no order change, and any failed create, leave the list empty. Both
            // return without a data-model refresh or a change of selection.
            if (list.Count <= 0)
            {
                return;
            }

            if (ObjectsModified != null)
            {
                ObjectsModified(this, new ObjectModifiedEventArgs(
                            ViewType.DataModel,
                            ObjectModifiedEventArgs.ViewUpdateType.Layer,
                            list,
                            myPhaseModel.ErrorMessage));

                // The selection is moved only when there is a subscriber to ObjectsModified.
                UILogicController.SelectionController.SetSelected(selection);
            }
        }

        private void initNextPhase(PhaseParameters theParams)
        {
            // The constructor always sets a FormNewPhase as the view, so this cast does not give
            // null.
            FormNewPhase dlg = OperationView as FormNewPhase;

            // Proposes the slot right after the phase just created.
            dlg.Order = theParams.Order + 1;

            // The technology moves on by one only while its integer value is below 52; otherwise
            // the dialog keeps its current technology.
            if ((int)theParams.Technology < 52)
                dlg.Technology = (PhaseID)((int)theParams.Technology + 1);

            // Marks the proposed phase as a data phase when its technology's enum name starts with
            // one of these three prefixes.
            dlg.IsDataPhase = dlg.Technology.ToString().StartsWith("ReferenceObject_BOTTOM")
                || dlg.Technology.ToString().StartsWith("ReferenceObject_TOP")
                || dlg.Technology.ToString().StartsWith("_BOTTOM_MIRROR");

            // The next phase is proposed without a link.
            dlg.LinkToObject = -1;
        }
    }
}
