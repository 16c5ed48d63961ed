/*
 * Converts the selected document objects into a target layer in one transaction. FillDropDown
 * offers every document layer as a menu item whose Tag is the layer ID. SetParameter stores an int
 * parameter in myLayerID, which startOperation passes through doConvert to the conversion model.
 * The four models share one document and are rebound together whenever the controller raises
 * DocumentSet. On success, the objects the model reports as consumed are deleted,
 * NewObjectsCreated listeners receive the new IDs and the transaction is committed; on failure the
 * transaction is rolled back and the operation aborts with a warning.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Pritalio.OCC.Algo;
using GALDELIO.Core.UI;

using CoreUtilities = GALDELIO.Core.Utility;

#endregion

namespace GALDELIO.Pritalio.UI
{
	internal partial class OperationConvertTo2D : OperationTransaction, IDropDown, IObjectsCreator, IParameterizable
	{
		#region Members

		/// <summary>
		/// Runs the actual conversion and supplies ErrorMessage when PerformConversion fails.
		/// </summary>
		protected	ConvertInto2DAlgo	myConvertModel;
		protected	LayerModel			myLayerModel;
		protected	PhaseModel			myPhaseModel;
		protected	BRepModel			myBRepModel;
		/// <summary>
		/// Target layer ID, stays 0 until SetParameter runs; doConvert returns false for any value
		/// not greater than zero, so starting without a parameter ends in the failure warning.
		/// </summary>
		private		int					myLayerID;

		#endregion Members

		#region Construction

		public OperationConvertTo2D( int theOperationID ) : base( theOperationID )
		{
			// Each model is bound to the document current at construction time; onDocumentSet
			// keeps all four in step afterwards.
			myConvertModel = new ConvertInto2DAlgo( UILogicController.Document as OccDocument );
			myLayerModel	= new LayerModel( UILogicController.Document as OccDocument );
			myPhaseModel	= new PhaseModel( UILogicController.Document as OccDocument );
			myBRepModel		= new BRepModel( UILogicController.Document as OccDocument );
			UILogicController.Instance.DocumentSet += new EventHandler<GALDELIO.Core.Utility.EventArgs.DocumentEventArgs>( onDocumentSet );
		}

		#endregion Construction

		#region Methods OperationBase

		public void SetParameter( object theParam )
		{
			// Unboxing cast: theParam must be a boxed int, otherwise an InvalidCastException is
			// thrown.
			myLayerID	= (int) theParam;
		}

		/// <summary>
		/// Updates the models on a document change
		/// </summary>
		protected virtual void onDocumentSet( object sender, GALDELIO.Core.Utility.EventArgs.DocumentEventArgs args )
		{
			// A null args, or a document that is not an OccDocument (the as cast yields null),
			// sets all four models to null rather than leaving them on the previous document.
			OccDocument theDoc = null;
			if ( args != null ) {
				theDoc	= args.Document as OccDocument;
			}
			myConvertModel.Document		= theDoc;
			myLayerModel.Document		= theDoc;
			myPhaseModel.Document		= theDoc;
			myBRepModel.Document		= theDoc;
		}

		/// <summary>
		/// Starts an operation
		/// <para> The operation converts the selected objects </para>
		/// </summary>
		protected override void startOperation()
		{
			IMessageController		theMsgCtrl = UILogicController.MessageController;
			// Only objects selected in the DocumentData view are converted.
			IList<int>				allSelObjs	= UILogicController.SelectionController.Selected( ViewType.DocumentData );

			// Check selected objects
			if ( null == allSelObjs || allSelObjs.Count == 0 ) {
				theMsgCtrl.AddMessage( MSG_TYPE.MT_WARNING, CoreUtilities.TranslationController.tr( "MSG_CONVERTING_PARAMETERS_CHECK_NO_SELECTED_OBJECTS", this ) );
				Abort();
				return;
			}
			if ( isSameSourceLayer( allSelObjs ) ) {
				myLayerModel.GetObjectLayer( allSelObjs[ 0 ]);
			}
			if ( 0 != allSelObjs.Count ) {
				// Read from preferences under key 48 and passed to PerformConversion as its
				// tolerance.
				double		theAngTol		= UILogicController.PreferencesController.GetDoubleValue( null, 48 );
				IProgressable	theProg		= UILogicController.MainFrame.Progressable;
				// Step 1 is set before converting and step 2 after the commit, so the bar ends
				// full only on success.
				int			theProgCount	= 2;				// read out model + convert

				theProg.Reset( CoreUtilities.TranslationController.tr( "OPERATION_NAME", this ), theProgCount );
				theProg.SetValue( 1 );
				// A transaction left open is rolled back first, so the conversion runs in a fresh
				// one.
				if ( hasOpenTransaction() ) {
					abortTransaction();
				}
				openTransaction();

				// Converting objects
				List< int >	theNewCreatedIDs;
				List< int >	theIDsToRemove;
				bool		bRes	= doConvert( allSelObjs, myLayerID, theAngTol, out theNewCreatedIDs, out theIDsToRemove );
				// Rolling back before reporting discards any partial changes; the model's own
				// ErrorMessage is preferred, and the generic translated text is used only when it
				// is null or empty.
				if ( !bRes ) {
					abortTransaction();
					string	theErrMsg	= myConvertModel.ErrorMessage;
					if ( String.IsNullOrEmpty( theErrMsg ) == true) {
						theErrMsg	= CoreUtilities.TranslationController.tr( "MSG_CONVERTING_FAILED", this );
					}
					theMsgCtrl.AddMessage( MSG_TYPE.MT_WARNING, theErrMsg );
					theProg.Reset();
					Abort();
					return;
				}
				// Deleting inside the same transaction means the removed originals and the new
				// objects are committed or discarded together.
				if ( (null != theIDsToRemove) && (theIDsToRemove.Count > 0) ) {
					deleteObjects( theIDsToRemove );
				}

				// If some objects were created then inform the object controller
				if ( null != NewObjectsCreated ) {
					// Listeners receive the new IDs before the transaction is committed.
					NewObjectsCreated( this, new ObjectCollectionEventArgs( theNewCreatedIDs ) );
				}
				commitTransaction();
				theProg.SetValue( theProgCount );

				// Output: number of converted objects
				string		strMsg	= string.Format( CoreUtilities.TranslationController.tr( "MSG_IS_CONVERTED", this ), theNewCreatedIDs.Count );
				theMsgCtrl.AddMessage( MSG_TYPE.MT_INFO, strMsg );
			}
			Commit();
		}

		/// <summary>
		/// Checks whether all given object's are originated by the same layer
		/// </summary>
		private bool isSameSourceLayer( IList< int > theObjectIDs )
		{
			// Returns false for a null or empty list; otherwise it compares every object's layer
			// with that of the first, e.g. layers 4, 4, 7 gives false at the third object and
			// stops the loop.
			bool	bRes	= false;

			if ( (null != theObjectIDs) && (theObjectIDs.Count > 0) ) {
				int		theSrcLayerID	= myLayerModel.GetObjectLayer( theObjectIDs[ 0 ]);
				bRes	= true;
				foreach ( int id in theObjectIDs ) {
					if ( theSrcLayerID != myLayerModel.GetObjectLayer( id ) ) {
						bRes	= false;
						break;
					}
				}
			}
			return bRes;
		}

		/// <summary>
		/// Performs the conversion of the selected objects into the target layer. Shows a progress bar.
		/// </summary>
		/// <para> theCreatedObjIDs - the list of the created new objects</para>
		/// <para> theIDsToRemove - the list of objects to remove as they were converted</para>
		private bool doConvert( IList< int > theSelectedObjs,
								int theLayerID, double theTol,
								out List< int > theCreatedObjIDs, out List< int > theIDsToRemove )
		{
			// Both out lists are created up front, so callers get empty lists rather than null
			// even when the layer ID is rejected and false is returned.
			theCreatedObjIDs	= new List< int >();
			theIDsToRemove		= new List< int >();

			IProgressable	theProg			= UILogicController.MainFrame.Progressable;
			int				theProgCount	= 2;
			theProg.Reset( CoreUtilities.TranslationController.tr( "OPERATION_NAME", this ), theProgCount );
			theProg.SetValue( 1 );

			// create Parameters
			IList< int >	theNewObjs;
			IList< int >	theObjectsToDelete;
			// Only positive layer IDs reach the conversion model; zero or negative returns false
			// without converting.
			if ( theLayerID > 0 ) {
				bool	bRes	= myConvertModel.PerformConversion( theSelectedObjs,
																	theLayerID,
																	theTol,
																	out theNewObjs, out theObjectsToDelete );

				// merge found IDs
				theCreatedObjIDs.AddRange( theNewObjs );
				theIDsToRemove.AddRange( theObjectsToDelete );

				// all new created objects
				return bRes;
			}
			return false;
		}

		public override bool IsValid( int theOtherOperationID )
		{
			// This operation reports itself compatible only with operation 20.
			if ( theOtherOperationID == 20 ) {
				return true;
			}
			return false;
		}

		#endregion Methods

		#region IDropDown

		public virtual void FillDropDown( ToolStripDropDownItem theItem )
		{
			IList< BaseDescriptorObject >		theSrcLayers	= getSourceLayers();
			foreach ( BaseDescriptorObject objDesc in theSrcLayers ) {
				// Each label is the layer name followed by "..."; the Tag carries the layer ID for
				// later selection.
				ToolStripItem	theNewItem	= theItem.DropDownItems.Add( objDesc.Name + "..." );
				theNewItem.Tag				= objDesc.ID;
			}
		}

		/// <summary>
		/// Gets all layers of the document
		/// </summary>
		/// <returns></returns>
		private IList< BaseDescriptorObject > getSourceLayers()
		{
			// Collects every Layer object of the current document with its name; a document
			// without layers gives an empty list and an empty drop-down.
			IList< BaseDescriptorObject >	listRes	= new List< BaseDescriptorObject >();
			IList< int >	theLayers	= UILogicController.Document.GetObjects( ObjectType.Layer );
			foreach ( int theLayerID in theLayers ) {
				listRes.Add( new BaseDescriptorObject( theLayerID, UILogicController.Document.GetObjectName( theLayerID ) ) );
			}
			return listRes;
		}

		#endregion IDropDown

		#region IObjectsCreator

		/// <summary>
		/// Raised from startOperation only after a successful conversion, before the commit.
		/// </summary>
		public event EventHandler< ObjectCollectionEventArgs >	NewObjectsCreated;

		#endregion IObjectsCreator
	}
}
