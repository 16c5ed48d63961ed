/*
 * Filters the selected curves inside one transaction, using a maximum filter length read from
 * preferences. startOperation takes only Curve objects from the typed selection and runs
 * EditPathModel.FilterCurve, which fills a list of modified IDs. It then commits and raises
 * ObjectsModified twice, once for the DocumentData view and once for the ToolPath view. An
 * exception or a false result rolls the transaction back and aborts. myAlgo follows document
 * changes through OnDocumentSet.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI;
using GALDELIO.Pritalio.OCC.Algo;

using CoreUtilities = GALDELIO.Core.Utility;

#endregion

namespace GALDELIO.Pritalio.UI
{
	sealed class OperationFilterCurve : OperationTransaction, IObjectsModifier
	{
		#region Members

		private EditPathModel myAlgo;

		/// <summary>
		/// Raised only when at least one curve was modified.
		/// </summary>
		public event EventHandler< ObjectModifiedEventArgs > ObjectsModified;

		#endregion Members

		#region Construction

		/// <summary>
		/// Default constructor
		/// </summary>
		public OperationFilterCurve()
			: base( 1155 )
		{
			myAlgo = new EditPathModel( UILogicController.Document as OccDocument );
			UILogicController.Instance.DocumentSet += new EventHandler<CoreUtilities.EventArgs.DocumentEventArgs>( OnDocumentSet );
		}

		#endregion Construction

		#region Methods

		private void OnDocumentSet( object sender, CoreUtilities.EventArgs.DocumentEventArgs args )
		{
			OccDocument theDoc = null;
			if ( args != null ) {
				theDoc = args.Document as OccDocument;
			}
			myAlgo.Document = theDoc;
		}

		protected override void startOperation()
		{
			IMessageController theMsgCtrl = UILogicController.MessageController;

			// Non-curve objects in the selection are ignored; a null result means no curves were
			// selected.
			IList< int > selObjs = filterSelected();
			if ( null == selObjs || selObjs.Count == 0 ) {
				theMsgCtrl.AddMessage( MSG_TYPE.MT_WARNING, TranslationController.tr( "MSG_INVALID_SELECTION", this ) );
				Abort();
				return;
			}

			bool	bRes			= false;
			IList< int >   theModifiedIDs	= new List< int >();
			// Preference key 1040 supplies the maximum length handed to FilterCurve.
			double	theMaxFilterLength	= UILogicController.PreferencesController.GetDoubleValue( null, 1040 );
			openTransaction();
			try {
				bRes	= myAlgo.FilterCurve( selObjs, theMaxFilterLength, theModifiedIDs );
			} catch ( Exception exc ) {
				abortTransaction();
				theMsgCtrl.AddMessage( MSG_TYPE.MT_ERROR, TranslationController.tr( "MSG_ALGO_EXCEPTION", this ), exc );
				Abort();
				return;
			}
			// A false result also rolls back, and the model's ErrorMessage is shown as the
			// warning.
			if ( !bRes ) {
				abortTransaction();
				theMsgCtrl.AddMessage( MSG_TYPE.MT_WARNING, myAlgo.ErrorMessage );
				Abort();
				return;
			}
			commitTransaction();
			// The commit happens even when nothing changed; the user is then told that no objects
			// were filtered.
			if ( (null == theModifiedIDs) || (0 == theModifiedIDs.Count) ) {
				theMsgCtrl.AddMessage( MSG_TYPE.MT_INFO, TranslationController.tr( "MSG_NO_FILTERED_OBJECTS", this ) );
			}
			else {
				theMsgCtrl.AddMessage( MSG_TYPE.MT_INFO, string.Format( TranslationController.tr( "MSG_MODIFIED_OBJECTS", this ), theModifiedIDs.Count ), theModifiedIDs );
				if ( null != ObjectsModified ) {
					// The same ID list is sent once per view type so both the document and the
					// toolpath views refresh.
					ObjectsModified( this, new ObjectModifiedEventArgs( ViewType.DocumentData, theModifiedIDs ) );
					ObjectsModified( this, new ObjectModifiedEventArgs( ViewType.ToolPath, theModifiedIDs ) );
				}
			}
			Commit();
		}

		private IList< int > filterSelected()
		{
			IList< int >	theSelObjs	= null;

			IDictionary< ObjectType, IList< int > >		theSelObjsByTypes	= UILogicController.SelectionController.SelectedByTypes();
			// A null or empty dictionary, or one without a Curve entry, returns null, which
			// startOperation treats as an invalid selection.
			if ( (null != theSelObjsByTypes) && (theSelObjsByTypes.Count > 0) )
			{
				if ( theSelObjsByTypes.ContainsKey( ObjectType.Curve ) ) {
					theSelObjs = theSelObjsByTypes[ ObjectType.Curve ];
				}
			}
			return theSelObjs;
		}

		#endregion Methods
	}
}
