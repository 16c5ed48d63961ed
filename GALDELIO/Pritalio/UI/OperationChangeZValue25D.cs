/*
 * Lets the user set the Z value (depth) of the selected objects through the operation's dialog.
 * Starting the operation installs a selection filter, subscribes to selection changes, sets the
 * dialog's depth limit from preferences, fills the dialog from the current selection and shows it.
 * Stopping removes the filter and the subscription again. Apply writes the dialog's value to every
 * selected object inside a transaction, aborts with an error message if the model or the BRep
 * update fails, and otherwise commits and raises ObjectsModified. myConvertModel and myFilter are
 * inherited from the base class.
 */
using GALDELIO.Core;
using GALDELIO.Core.FaultMonitor;
using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.OCC.Common;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.UI;
using GALDELIO.Core.IContracts.EventArgs;
using EventArgs = System.EventArgs;

//----------------------------------------------------------------------------------
namespace GALDELIO.Pritalio.UI
{
    //----------------------------------------------------------------------------
    public sealed class OperationChangeZValue25D : OperationConvertTo25D, IObjectsModifier
    {
        // IObjectsModifier
        #region Events

        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

        #endregion

        // Keeps the dialog's depth in step with the selection while the operation runs.
        private readonly EventHandler mySelectionChangedHandler;

        /// <summary>
        /// Creates the operation with its own dialog.
        /// </summary>
        public OperationChangeZValue25D()
            : base((int)OperationID.ChangeZValue25D)
        {
            // The dialog is created once per operation, so the casts to FormChangeZValue25D in the
            // other methods rely on this assignment.
            OperationView = new FormChangeZValue25D();
            // Kept in a field so that startOperation and stopOperation add and remove the same
            // delegate.
            mySelectionChangedHandler = new EventHandler(onSelectionChanged);
        }

        #region Private/Public/Friend Methods

        // Ensure the correct values on property pages.
        private void onSelectionChanged(object theSender, EventArgs theArgs)
        {
            // Return if the property dialog is not active.
            var aFormChangeZValue25D = this.OperationView as FormChangeZValue25D;
            // Returns without touching anything when the view is not this operation's dialog.
            if (null == aFormChangeZValue25D)
            {
                return;
            }

            var anObjectIdList = UILogicController.SelectionController.Selected();
            // A null selection is treated like an empty one: the count drops to 0 and the shown
            // depth keeps its last value.
            if (null == anObjectIdList)
            {
                aFormChangeZValue25D.SelectedObjects = 0;
                return;
            }

            if (anObjectIdList.Count > 0)
            {
                // Only the first selected object's depth is shown. For example, with three objects
                // selected the dialog shows the first object's Z value and a count of 3.
                aFormChangeZValue25D.CurrentZValue = myConvertModel.GetZValue(anObjectIdList[0]);
                aFormChangeZValue25D.SelectedObjects = (uint)anObjectIdList.Count;
            }
            else
            {
                aFormChangeZValue25D.SelectedObjects = 0;
            }
        }


        #endregion

        #region Protected Methods

        /// <summary>
        /// Keeps the selection filter bound to the current document. Null args or a document that
        /// is not an OccDocument leave the filter with a null document.
        /// </summary>
        protected override void onDocumentSet(object sender,
            DocumentEventArgs args)
        {
            base.onDocumentSet(sender, args);

            OccDocument aDocument = null;
            if (null != args)
            {
                aDocument = args.Document as OccDocument;
            }

            myFilter.Document = aDocument;
        }

        protected override void startOperation()
        {
            // Install the selection filter.
            UILogicController.SelectionController.InstallFilter(myFilter, true);

            // Get property dialog instance.
            var aFormChangeZValue25D = this.OperationView as FormChangeZValue25D;

            // Preference 2024 decides which preference gives the dialog's maximum depth: a value
            // of 0 or less selects 2005, and anything above 0 selects 2006.
            double aZValue = UILogicController.PreferencesController.GetDoubleValue
                     (null, 2024);

            // Set the depth limit depending on the z-value preference.
            if (aZValue <=0)
            {
                // The limit is set before the first selection sync, and the handler is subscribed
                // before that sync, so the dialog is filled before it opens.
                aFormChangeZValue25D.MaxZValue = UILogicController.PreferencesController.GetDoubleValue
                  (null, 2005);
            }
            else
            {
                aFormChangeZValue25D.MaxZValue = UILogicController.PreferencesController.GetDoubleValue
                  (null, 2006);
            }

            // Handle selection changed event.
            UILogicController.SelectionController.SelectionChanged += mySelectionChangedHandler;

            // Ensure the correct values.
            onSelectionChanged(this, System.EventArgs.Empty);

            // Pops up the operation's property dialog.
            aFormChangeZValue25D.ShowView((IWin32Window)UILogicController.MainFrame);
        }

        /// <summary>
        /// Reverses the filter and subscription from startOperation and leaves the dialog to the
        /// base class.
        /// </summary>
        protected override void stopOperation()
        {
            // Deinstall the operation's specific selection filter.
            UILogicController.SelectionController.RemoveFilter(myFilter);

            // Remove selection changed event handler.
            UILogicController.SelectionController.SelectionChanged -= mySelectionChangedHandler;
        }

        protected override void onViewApply(object theSender, System.EventArgs theArgs)
        {
            IMessageController msgController = UILogicController.MessageController;

            // The same list is passed to the model and to the ObjectsModified event, so observers
            // redisplay exactly the objects that were changed.
            IList<int> theSelectedObjectList = UILogicController.SelectionController.Selected();

            // Get the selected value.
            var newZValue = (this.OperationView as FormChangeZValue25D).CurrentZValue;

            // Rollback/abort in case of an leaked transaction.
            if (this.hasOpenTransaction())
            {
                // A transaction still open from an earlier step is discarded, so each apply starts
                // a fresh one.
                this.abortTransaction();
            }

            this.openTransaction();

            // cancel the operation itself on input error.
            try
            {
                // An exception here rolls back the whole transaction, so no object keeps a partial
                // change, and the user is shown the exception text.
                myConvertModel.SetZValue(theSelectedObjectList, newZValue);
            }
            catch (Exception aException)
            {
                // remove open openTransaction.
                this.abortTransaction();

                string aMessage = TranslationController.format(Properties.Resources.DoubleSliceImportError, this, aException.Message);
                msgController.AddMessage(MSG_TYPE.MSG_ERROR, aMessage);

                return;
            }

            // Update view.
            if (UpdateBReps(true))
            {
                // Commit all modifications.
                this.commitTransaction();

                // The event is raised only after a successful commit and only when it has
                // subscribers.
                if (null != ObjectsModified)
                {
                    // inform all observers.
                    ObjectsModified(this,
                        new ObjectModifiedEventArgs(
                            ViewType.View2D,
                            ObjectModifiedEventArgs.ViewUpdateType.Redisplay,
                            theSelectedObjectList
                            )
                            );
                }
            }
            else
            {
                // Masking exceptions is forbidden.
                this.abortTransaction();
                // The BRep update failed, so the changes are rolled back. Unlike the exception
                // path, this message has no detail text.
                string aMessage = TranslationController.tr(Properties.Resources.DoubleSliceImportError, this);
                msgController.AddMessage(MSG_TYPE.MSG_ERROR, aMessage);
                return;
            }
        }

        #endregion
    }
    //--------------------------------------------------------------------------
}
