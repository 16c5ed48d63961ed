/*
 * Turns the 3D objects selected in the 3D view into 2D objects in a layer chosen beforehand
 * through SetParameter. startOperation checks the selection, reads a tolerance from preferences
 * and opens a transaction. It then calls doConvert, which runs ConvertInto2DAlgo and collects the
 * IDs it created and the IDs it marks for removal. After that it deletes the marked objects,
 * raises NewObjectsCreated and commits, or aborts the transaction if the conversion fails.
 * FillDropDown lists every layer of the document, tagging each entry with its layer ID.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Pritalio.Machines;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Converts 3d elements into a 2d object in an user defined layer.
    /// </summary>
    internal partial class OperationConvertTo2D : OperationTransaction, IDropDown, IParameterizable, IObjectsCreator
    {
		
		/// <summary>
		/// The four models share one document, which onDocumentSet replaces whenever the controller
		/// switches documents.
		/// </summary>
		protected	ConvertInto2DAlgo	myConvertModel;
		protected	LayerModel			myLayerModel;
		protected	PhaseModel			myPhaseModel;
		protected	BRepModel			myBRepModel;
		/// <summary>
		/// Target layer for the conversion. It stays 0 until SetParameter runs, and doConvert
		/// refuses any ID of 0 or below.
		/// </summary>
		private		int					myLayerID;

		
		
		public OperationConvertTo2D( int theOperationID ) : base( theOperationID )
		{
			myConvertModel = new ConvertInto2DAlgo( UILogicController.Document as OccDocument );
			myLayerModel	= new LayerModel( UILogicController.Document as OccDocument );
			myPhaseModel	= new PhaseModel( UILogicController.Document as OccDocument );
			myBRepModel		= new BRepModel( UILogicController.Document as OccDocument );
			// Keeps the models bound to the current document. Without this handler they would go
			// on working on the document present at construction.
			UILogicController.Instance.DocumentSet += new EventHandler<GALDELIO.Core.Utility.EventArgs.DocumentEventArgs>( onDocumentSet );
		}
        #region IObjectsCreator
        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;
        #endregion

        #region IParameterizable Members

        public void SetParameter(object theParam)
        {
            // Unboxes the parameter, so anything other than a boxed int throws. The drop-down tags
            // built in FillDropDown are ints.
            myLayerID = (int)theParam;
        }

        #endregion

        #region Events
        protected virtual void onDocumentSet(object sender, DocumentEventArgs args)
        {
            // With null args, or a document that is not an OccDocument, every model gets a null
            // document.
            OccDocument documentToSet = null;
            if (null != args)
                documentToSet = args.Document as OccDocument;

            myConvertModel.Document = documentToSet;
            myLayerModel.Document = documentToSet;
            myPhaseModel.Document = documentToSet;
            myBRepModel.Document = documentToSet;
        }
        #endregion



        #region OperationTransaction Members

        protected override void startOperation()
        {
            IMessageController aMsgController = UILogicController.MessageController;
            IList<int> aSelectedObjs = UILogicController.SelectionController.Selected(ViewType.View3D);

            List<int> aCreatedObjIDs = null;
            List<int> aIDsForRemove = null;

            // An empty selection ends the operation before any transaction is opened, so nothing
            // needs rolling back.
            if (null == aSelectedObjs || aSelectedObjs.Count == 0)
            {
                aMsgController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr("OPERATION_CONVERTTO2D_NO_OBJECT_SELECTED", this));

                Abort();
                return;
            }

            if (isSameSourceLayer(aSelectedObjs))
            {
                int aSourceLayer = myLayerModel.GetObjectLayer(aSelectedObjs[0]);
            }

            // Read as a double and passed on to the conversion as its tolerance.
            double safety_distFromPreferences = UILogicController.PreferencesController.GetDoubleValue(null, 59);
            IProgressable aProgressable = UILogicController.MainFrame.Progressable;
            int steps = 2;
            aProgressable.Reset(TranslationController.tr("OPERATION_CONVERTTO2D_PROGRESS", this), steps);
            aProgressable.SetValue(1);

            // Drops a transaction left open by an earlier run so the conversion starts from a
            // fresh one.
            if (hasOpenTransaction())
                abortTransaction();

            openTransaction();

            // Returns false when no positive layer ID has been set, or when the algorithm itself
            // fails.
            if (!doConvert(aSelectedObjs, myLayerID, safety_distFromPreferences, out aCreatedObjIDs, out aIDsForRemove))
            {
                // Rolls back anything the algorithm wrote before it failed. The algorithm's own
                // message is preferred, and a generic text is used only when it is empty.
                abortTransaction();

                string aErrorMessage = myConvertModel.ErrorMessage;
                if (String.IsNullOrEmpty(aErrorMessage))
                    aErrorMessage = TranslationController.tr("OPERATION_CONVERTTO2D_FAILED", this);
                aMsgController.AddMessage(MSG_TYPE.ERROR, aErrorMessage);

                aProgressable.Reset();
                Abort();
                return;
            }

            // Objects the algorithm marked for removal are deleted inside the same transaction, so
            // they are committed together with the new objects.
            if (aIDsForRemove != null && aIDsForRemove.Count > 0)
            {
                deleteObjects(aIDsForRemove);
            }

            // Listeners are told about the new IDs before the commit, while the transaction is
            // still open.
            if (NewObjectsCreated != null)
                NewObjectsCreated(this, new ObjectCollectionEventArgs(aCreatedObjIDs));

            commitTransaction();
            aProgressable.SetValue(steps);

            aMsgController.AddMessage(MSG_TYPE.INFO, String.Format(TranslationController.tr("OPERATION_CONVERTTO2D_OBJECTS_CREATED", this), aCreatedObjIDs.Count));

            Commit();
        }


        /// <summary>
        /// Returns true only when every ID is on the same layer as the first one. A null or empty
        /// list gives false. For example, layers 3, 3, 5 stop at the third ID and give false.
        /// </summary>
        private bool isSameSourceLayer(IList<int> theObjectIDs)
        {
            bool aRes = false;
            if (theObjectIDs != null && theObjectIDs.Count > 0)
            {
                var firstLayer = myLayerModel.GetObjectLayer(theObjectIDs[0]);

                aRes = true;
                foreach (var sourceObjId in theObjectIDs)
                {
                    if (myLayerModel.GetObjectLayer(sourceObjId) != firstLayer)
                    {
                        aRes = false;
                        break;
                    }
                }
            }

            return aRes;
        }

        private bool doConvert(IList<int> theSelectedObjs, int theLayerID, double theTol, out List<int> theCreatedObjIDs, out List<int> theIDsToRemove)
        {
            IMessageController aMsgController = UILogicController.MessageController;
            theCreatedObjIDs = new List<int>();
            theIDsToRemove = new List<int>();

            IProgressable aProgressable = UILogicController.MainFrame.Progressable;
            aProgressable.Reset(TranslationController.tr("OPERATION_CONVERTTO2D_PROGRESS", this), 2);
            aProgressable.SetValue(1);

            IList<int> aCreatedIDs = null;
            IList<int> otherObjectsToRemove = null;

            // A layer ID of 0 or below skips the algorithm, so both output lists stay empty and
            // the call returns false.
            if (theLayerID > 0)
            {
                var aRes = myConvertModel.PerformConversion(theSelectedObjs, theLayerID, theTol, out aCreatedIDs, out otherObjectsToRemove);
                // Copies the algorithm's results into the caller's fresh lists so that
                // startOperation receives concrete List instances.
                theCreatedObjIDs.AddRange(aCreatedIDs);
                theIDsToRemove.AddRange(otherObjectsToRemove);
                return aRes;
            }

            return false;
        }

        public override bool IsValid(int theOtherOperationID)
        {
            // Accepts only the ConvertInto25D operation. Every other operation ID gives false.
            return theOtherOperationID == (int)GALDELIO.CPro2DBase.UI.OperationID2DBase.ConvertInto25D;
        }
        #endregion

        #region IDropDown Members

        public virtual void FillDropDown(System.Windows.Forms.ToolStripDropDownItem theItem)
        {
            System.Windows.Forms.ToolStripItem aCurToolStripItem;

            IList<BaseDescriptorObject> aSrcLayers = getSourceLayers();
            foreach (BaseDescriptorObject aSrcLayer in aSrcLayers)
            {
                // Each entry carries its layer ID in Tag, so the item chosen from the menu
                // identifies the target layer.
                aCurToolStripItem = theItem.DropDownItems.Add(aSrcLayer.Name + "HEALING_LAYER_CONVERT");
                aCurToolStripItem.Tag = aSrcLayer.ID;
            }
        }
        #endregion

        private IList<BaseDescriptorObject> getSourceLayers()
        {
            IList<BaseDescriptorObject> aRes = new List<BaseDescriptorObject>();

            // Collects every LAYER object of the document with its name, whether or not it holds
            // any selected objects.
            IList<int> aLayers = UILogicController.Document.GetObjects(ObjectType.LAYER);
            foreach (int aCurLayerObjID in aLayers)
            {
                string aName = UILogicController.Document.GetObjectName(aCurLayerObjID);
                aRes.Add(new BaseDescriptorObject(aCurLayerObjID, aName));
            }

            return aRes;
        }
    }
}
