/*
 * Assigns a set of objects to a target layer inside a transaction, either directly or, for the
 * copy operation, by copying them through the clipboard model and assigning the pasted copies. The
 * layer and an optional object list come from the last parameter given to SetParameter, either a
 * bare layer ID or an AssignToLayerParameter. Without an object list, the current 3D selection of
 * shapes and layers is used. Both models follow the active document through the DocumentSet
 * handler. Afterwards the views are refreshed, a success message is posted and the affected
 * objects become the selection.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using System;
using System.Collections.Generic;


namespace GALDELIO.CPro2DBase.UI
{
    public partial class OperationAssignToLayer : OperationTransaction, IParameterizable, IObjectsCreator
    {
        private readonly LayerModel myModel;
        private readonly ClipboardModel myCopyModel;
        private readonly OperationParametersContainer myParameters = new OperationParametersContainer();

        public OperationAssignToLayer(int theOperationID)
            : base(theOperationID)
        {
            // The as-cast leaves the model with a null document when the active document is not an
            // OccDocument.
            myModel = new LayerModel(UILogicController.Document as OccDocument);
            myCopyModel = new ClipboardModel(UILogicController.Document as OccDocument);
            // Keeps both models pointed at whichever document is set later, since they are created
            // only once per operation instance.
            UILogicController.Instance.DocumentSet += OnDocumentSet;
        }

        #region Members

        public partial class AssignToLayerParameter
        {
            public int LayerID { get; private set; }
            public IList<int> ObjectsToAssign { get; private set; }

            /// <summary>
            /// The list is stored as given, so changes the caller makes to it later are seen when
            /// the operation starts.
            /// </summary>
            public AssignToLayerParameter(int theLayerID, IList<int> theObjList)
            {
                LayerID = theLayerID;
                ObjectsToAssign = theObjList;
            }
        }
        #endregion Members

        #region Operation-only events        
        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;
        #endregion Operation-only events

        #region Event and attribute handlers
        /// <summary>
        /// A null argument or a document that is not an OccDocument sets both models' documents to
        /// null.
        /// </summary>
        private void OnDocumentSet(object sender, GALDELIO.Core.Utility.EventArgs.DocumentEventArgs args)
        {
            OccDocument cOCCDoc = null;

            if (args != null)
            {
                cOCCDoc = args.Document as OccDocument;
            }

            myCopyModel.Document = cOCCDoc;
            myModel.Document = cOCCDoc;
        }
        #endregion Event and attribute handlers

        #region IParameterizable Members
        /// <summary>
        /// Parameters accumulate in the container, but startOperation reads only the last one
        /// added.
        /// </summary>
        public void SetParameter(object theParam)
        {
            myParameters.AddParameter(theParam);
        }
        #endregion IParameterizable Members

        protected override void startOperation()
        {
            int theLayerID = -1;
            List<int> aObjs = new List<int>();
            IList<int> aLayerObjs;
            IList<int> aPastedObjs = null;
            bool paste = false;
            object aParam;

            // An int parameter gives only the layer; an AssignToLayerParameter can also give the
            // objects; anything else leaves the layer at -1.
            aParam = myParameters.GetLastParameter();
            if (aParam != null)
            {
                if (aParam is int)
                {
                    theLayerID = Convert.ToInt32(aParam);
                }
                else if (aParam is AssignToLayerParameter)
                {
                    theLayerID = (aParam as AssignToLayerParameter).LayerID;
                    if ((aParam as AssignToLayerParameter).ObjectsToAssign != null)
                    {
                        aObjs.AddRange((aParam as AssignToLayerParameter).ObjectsToAssign);
                    }
                }
            }

            // -1 means no usable layer ID arrived through the parameters, so the operation stops
            // before touching the selection.
            if (theLayerID == -1)
            {
                UILogicController.MessageController.AddMessage
                    (MSG_TYPE.Information, TranslationController.tr("Error_MixOfShapesAndLayers", this));
                Abort();
                return;
            }

            // The selection is used only when the parameter supplied no objects; shape and layer
            // IDs are gathered into one list.
            if (aObjs.Count == 0)
            {
                IDictionary<ObjectType, IList<int>> allSelectedObjs
                    = UILogicController.SelectionController.SelectedByTypes(ViewType.View3D);

                if (allSelectedObjs != null)
                {
                    if (allSelectedObjs.ContainsKey(ObjectType.Shape))
                    {
                        aObjs.AddRange(allSelectedObjs[ObjectType.Shape]);
                    }

                    if (allSelectedObjs.ContainsKey(ObjectType.Layer))
                    {
                        aObjs.AddRange(allSelectedObjs[ObjectType.Layer]);
                    }
                }
            }

            if (aObjs.Count == 0)
            {
                string aMessage;

                aMessage = TranslationController.tr("Error_NoSelectedLayersOrObjects", this);
                UILogicController.MessageController.AddMessage(MSG_TYPE.Information, aMessage);
                Abort();
                return;
            }

            // Records the objects' current layers before any change, so their object counts can be
            // refreshed after the assignment.
            aLayerObjs = myModel.GetObjectLayer(aObjs);

            try
            {
                openTransaction();
                // For the copy operation the original IDs are replaced by the pasted IDs, so the
                // copies, not the originals, are assigned. A failed paste leaves paste false and
                // aborts the transaction.
                if (ID == (int)OperationID2DBase.CopyToLayer)
                {
                    myCopyModel.Copy(aObjs);
                    paste = myCopyModel.Paste(null, null, out aPastedObjs);
                    aObjs.Clear();
                    if (paste && aPastedObjs != null)
                    {
                        aObjs.AddRange(aPastedObjs);
                    }
                }
                else
                {
                    // Assigning without copying has no paste step, so it counts as successful
                    // here.
                    paste = true;
                }

                if (paste)
                {
                    myModel.SetObjectsLayer(aObjs, theLayerID);
                }
            }
            catch (Exception aEx)
            {
                // Any exception from copying, pasting or assigning goes through the same abort
                // path as a failed paste.
                paste = false;
                string aMessage = TranslationController.format("Error_AssignToLayerOperation", this, new object[] { aEx.Message });
                UILogicController.MessageController.AddMessage(MSG_TYPE.Information, aMessage);
            }

            if (!paste)
            {
                abortTransaction();
                Abort();
                return;
            }

            // When copies were created, listeners are told about the new objects. Otherwise the
            // target layer is redisplayed in each 3D view and the first layer view refreshes the
            // counts of the previous layers and the target layer.
            if (aPastedObjs != null && aPastedObjs.Count > 0)
            {
                if (NewObjectsCreated != null)
                {
                    NewObjectsCreated(this, new ObjectCollectionEventArgs(aPastedObjs));
                }
            }
            else
            {
                foreach (ViewController viewController in UILogicController.DisplayController.DisplayViews(ViewType.View3D))
                {
                    if (viewController != null)
                    {
                        viewController.RedisplayLayer(theLayerID, false, false, false, true, UILogicController.Progressable);
                    }
                }

                IList<IDisplayView> aObjList = UILogicController.DisplayController.DisplayViews(ViewType.LayerView);
                LayerViewController aLayer = null;

                if (aObjList != null && aObjList.Count > 0)
                {
                    aLayer = aObjList[0] as LayerViewController;
                }

                if (aLayer != null)
                {
                    if (aLayerObjs != null && aLayerObjs.Count > 0)
                    {
                        foreach (int aObj in aLayerObjs)
                        {
                            aLayer.UpdateNumberOfObjects(aObj);
                        }
                    }
                    aLayer.UpdateNumberOfObjects(theLayerID);
                }
            }

            // Committed before the message and the selection change, so those reflect the finished
            // assignment.
            commitTransaction();

            // In the copy path the count and the selection refer to the pasted objects rather than
            // the originals.
            string aResult = TranslationController.format("Message_ObjectsAssignedToLayer", this,
                new object[] { aObjs.Count, UILogicController.Document.GetObjectName(theLayerID) });
            UILogicController.MessageController.AddMessage(MSG_TYPE.Success, aResult, aObjs);
            UILogicController.SelectionController.SetSelected(aObjs);
            Commit();
        }
    }
}
