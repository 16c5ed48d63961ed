using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D.Controller;
using GALDELIO.Core.UI.View3D.ViewControllers;
using GALDELIO.Core.UI.View3D.Views;
using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Operation class that provides for all access to copy, cut and paste functionality.
    /// </summary>
    public sealed partial class OperationClipboard : OperationTransaction, IObjectsCreator, IObjectsDeleter
    {
        /// <summary>
        /// Occurs when new objects have been created.
        /// </summary>
        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;
        /// <summary>
        /// Occurs when objects have been deleted.
        /// </summary>
        public event EventHandler<ObjectDeletedEventArgs> ObjectsDeleted;

        /// <summary>
        /// Called when a changed document has been attached to UILogicController.
        /// </summary>
        private void OnDocumentSet( object sender, Utility.EventArgs.DocumentEventArgs args )
        {
            // A missing argument or a document that is not an OccDocument sets the model's
            // document to null.
            OccDocument doc = args != null ? args.Document as OccDocument : null;

            this.myModel.Document = doc;
        }

        /// <summary>
        /// Sets the clipboard's available data.
        /// </summary>
        /// <param name="theTypes">A dictionary of key ObjectType, value bool describing if we can copy the object or not.</param>
        public void SetCopyAvailableTypes( Dictionary<ObjectType, bool> theTypes )
        {
            // Pass the chosen data-types to our model.
            myModel.SetAvailableTypes( theTypes );
        }
        
        /// <summary>
        /// Gets if we can copy the specified object-type.
        /// </summary>
        /// <returns>True if we can copy the data-type, false otherwise.</returns>
        public bool CanCopy( ObjectType theType )
        {
            // The answer depends on the types last passed to SetCopyAvailableTypes.
            return myModel.CanCopy( theType );
        }

        /// <summary>
        /// Gets the objects we want to operate on.
        /// </summary>
        /// <remarks>
        /// This function will take into account the selection and which view is currently open. For example: the InstanceView has only 'one' selection - the selected layers,
        /// as opposed to the 3d view with both layers and stuff on the layers.
        /// </remarks>        
        private IList<int> getSelectedObjects()
        {
            IList<int> selected = null;
            LayerViewController set = null;
            // If we are in the layer view then get its selection.
            if ( GALDELIO.Core.UI.UILogicController.MainFrame.ActiveViewType == ViewType.InstanceLayerView )
            {
                IList<IDisplayView> views = UILogicController.DisplayController.DisplayViews( ViewType.InstanceLayerView );

                if ( views != null && views.Count > 0 )
                {
                    // Only the first instance layer view is used; if it is not a
                    // LayerViewController, the general selection is used instead.
                    set = views[ 0 ] as LayerViewController;
                }
            }

            if ( set != null )
            {
                // In the layer view only the selected layers count; objects lying on those layers
                // are not added.
                selected = set.GetSelectedLayers();
            }
            else
            {
                selected = UILogicController.SelectionController.Selected();
            }

            return selected;
        }
        /// <summary>
        /// Performs all needed actions when we copy a bundle of selected objects.
        /// </summary>
        private void copy()
        {
            IList<int> selectedObjects = this.getSelectedObjects();

            // An empty or missing selection leaves the clipboard as it was.
            if ( selectedObjects != null && selectedObjects.Count > 0 )
            {
                myModel.Copy( selectedObjects );
            }
        }
        /// <summary>
        /// Performs all needed actions when we try to cut the selected objects.
        /// </summary>
        private void cut()
        {
            IList<int> selectedObjects = this.getSelectedObjects();

            Dictionary<ObjectType, IList<int>> sortedByTypes;
            Dictionary<int, ObjectType> sortedByKeys;

            // With no selection, nothing is erased, no transaction is opened and paste is not
            // enabled.
            if ( selectedObjects != null && selectedObjects.Count > 0 )
            {
                IList<int> notDeletedObjects;
                // Erase the objects from the view and remember their types before we change the model.
                UILogicController.DisplayController.EraseObjects( selectedObjects );
                // The types must be read now, while the objects still exist in the document; after
                // the cut they can no longer be looked up.
                ObjectsUtilities.SortObjectsByType( myModel.Document, selectedObjects, out sortedByKeys, out sortedByTypes );

                // Start a transaction because we are going to change the model.
                openTransaction();
                notDeletedObjects = null;

                // Cut the objects from the model and get the objects we could not cut.
                bool cut = myModel.Cut( selectedObjects, out notDeletedObjects );

                if ( !cut )
                {
                    IMessageController msgController = UILogicController.MessageController;
                    // This dereferences notDeletedObjects, so a failed Cut is expected to always
                    // return the list of objects it kept.
                    string message = TranslationController.format( "$(CutFailedMessage)", this, new object[] { notDeletedObjects.Count } );
                    msgController.AddMessage( MSG_TYPE.MSG_ERROR, message, notDeletedObjects );
                }

                // Work on a copy so the caller's selection stays intact; it is still needed to
                // redisplay every object when nothing could be cut.
                List<int> selectedCopy = new List<int>( selectedObjects );

                // Remove the objects we could not cut from the deleted ones.
                if ( notDeletedObjects != null )
                {
                    foreach ( int objectId in notDeletedObjects )
                    {
                        selectedCopy.Remove( objectId );
                        // Every id in notDeletedObjects comes from the selection, so the type map
                        // built before the cut is expected to hold it; an id outside the selection
                        // would throw here.
                        ObjectType objectType = sortedByKeys[ objectId ];

                        if ( sortedByTypes.ContainsKey( objectType ) && sortedByTypes[ objectType ].Contains( objectId ) )
                        {
                            sortedByTypes[ objectType ].Remove( objectId );

                            // Drop a type once no cut object of it is left, so the deleted event
                            // only names types that really lost objects.
                            if ( sortedByTypes[ objectType ].Count == 0 )
                            {
                                sortedByTypes.Remove( objectType );
                            }
                        }
                    }
                }

                // Listeners are told about the deletion only when at least one object was really
                // removed, and only then is the transaction kept.
                if ( selectedCopy.Count > 0 )
                {
                    if ( ObjectsDeleted != null )
                    {
                        // The event is raised before the commit, so listeners run while the
                        // transaction is still open.
                        ObjectsDeleted( this, new ObjectDeletedEventArgs( sortedByTypes.Keys, selectedCopy ) );
                    }
                    commitTransaction();
                }
                else
                {
                    // Nothing was cut: undo the transaction and display the objects again.
                    abortTransaction();
                    // The objects were erased from the view before the cut, so they have to be
                    // shown again when none was removed.
                    UILogicController.DisplayController.Display( selectedObjects );
                }

                // Pasting is possible from now on.
                UILogicController.AccessController.SetOperationValid( ( int )Operations.PASTE_SELECTED, true );
            }
        }
        /// <summary>
        /// Performs all needed actions after invoking a pasting operation.
        /// </summary>
        private void paste()
        {
            string              message;
            IList<int>          newInsertedObjects;
            IMessageController  msgController;

            // Open a transaction for the objects we create.
            openTransaction();
            msgController = UILogicController.MessageController;

            newInsertedObjects = null;
            // Paste is called with null for both leading arguments; the out list is only read
            // after a successful paste.
            bool    success = myModel.Paste( null, null, out newInsertedObjects );
            
            if ( success )
            {
                // Now commit the transaction
                commitTransaction();
                // Now set paste specific messages
                addPastedMessage( newInsertedObjects );

                // Use the ModifiedObjects list to determine the added objects.
                IList<int> modifiedObjects = UILogicController.Document.ModifiedObjects();
                ( newInsertedObjects as List<int> ).AddRange( modifiedObjects );

                if ( NewObjectsCreated != null )
                    NewObjectsCreated( this, new ObjectCollectionEventArgs( newInsertedObjects ) );
            }
            else
            {
                // Failed to paste, not a good thing. Undo the transaction and issue a message.
                abortTransaction();
                message = TranslationController.tr( "$(TransactionFailedMessage)", this );
                msgController.AddMessage( MSG_TYPE.MSG_ERROR, message );
            }
        }
        /// <summary>
        /// Adds pasted message to the main frame 'messages' window.
        /// </summary>
        private void addPastedMessage( IList<int> theNewInsertedObjects )
        {
            IDictionary<ObjectType, IList<int>> sortedObjects = ObjectsUtilities.SortObjectsByType( UILogicController.Document, theNewInsertedObjects );

			if ( sortedObjects != null )
			{
				IMessageController msgController = UILogicController.MessageController;

				foreach ( KeyValuePair<ObjectType, IList<int>> objectTypes in sortedObjects )
				{
					string msg = TranslationController.format( "$(PasteMessage)", this, new object[] { objectTypes.Value.Count, objectTypes.Key } );
					msgController.AddMessage( IContracts.MSG_TYPE.MSG_INFORM, msg, objectTypes.Value );
				}
			}
        }
        
        /// <summary>
        /// Starts an operation.
        /// </summary>
        protected override void startOperation()
        {
            switch ( this.ID )
            {
                case ( ( int )Operations.COPY_SELECTED ):
                {
                    copy();
                }
                break;
                
                case ( ( int )Operations.CUT_SELECTED ):
                {
                    cut();
                }
                break;
                
                case ( ( int )Operations.PASTE_SELECTED ):
                {
                    paste();
                }
                break;
            }

            // Should we commit?
            Commit();
        }
        
        /// <summary>
        /// Gets if the specified operation is valid for us.
        /// </summary>
        public override bool IsValid( int theOtherOperationID )
        {
            // Only entering the command line may run while this operation is active.
            return ( (int)Operations.ENTER_COMMAND_LINE == theOtherOperationID );
        }
    }
}
