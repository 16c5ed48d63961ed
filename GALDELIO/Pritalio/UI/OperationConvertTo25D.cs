/*
 * Converts selected objects onto 2.5D layers and keeps a combined B-rep of all 2.5D objects in
 * step with them. startOperation checks the selection, fills the form's destination list and
 * presets the destination layer and the maximum Z. onViewApply then runs doConvert inside one
 * transaction, deletes the sources unless copies were requested, rebuilds the combined B-rep and
 * commits. The four models and the selection filter all point at the current document, and
 * onDocumentSet re-points them when the controller switches documents. OnObjectsDeleted and
 * OnObjectsModified rebuild the combined B-rep after outside changes to 2.5D geometry, opening a
 * transaction only when none is open.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.OCC.Algo;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

namespace GALDELIO.Pritalio.UI
{
    public partial class OperationConvertTo25D : OperationTransaction, IObjectsCreator, IObjectsModifier
    {
		/// <summary>
		/// Runs the conversion, reports the combining results and supplies the document that
		/// deleteExistingCombinedBRep and combine25DObjects work on.
		/// </summary>
		protected ConvertInto25DAlgo myConvertModel;

		/// <summary>
		/// Answers layer questions: an object's layer, a layer's phase and technology, and the
		/// layers of a given technology.
		/// </summary>
		protected LayerModel myLayerModel;

		protected PhaseModel myPhaseModel;

		/// <summary>
		/// Used only to colour the combined B-rep after it is built.
		/// </summary>
		protected BRepModel myBRepModel;

		/// <summary>
		/// Installed on the selection controller while the form is open, so only Polyline and
		/// POLYGON objects can be picked.
		/// </summary>
		protected FilterObjectType myFilter;

		protected OperationConvertTo25D(int theOperationID)
			: base(theOperationID)
		{
			// set the operation view
			OperationView = new FormConvertTo25D();

			// The cast yields null when the current document is not an OccDocument, so the models
			// may start without a document until onDocumentSet supplies one.
			myConvertModel = new ConvertInto25DAlgo(UILogicController.Document as OccDocument);
			myLayerModel = new LayerModel(UILogicController.Document as OccDocument);
			myPhaseModel = new PhaseModel(UILogicController.Document as OccDocument);
			myBRepModel = new BRepModel(UILogicController.Document as OccDocument);
			myFilter = new FilterObjectType(ObjectType.Polyline, ObjectType.POLYGON, UILogicController.Document);

			// Keeps the models in step with later document switches; without this they would keep
			// pointing at the document that was open at construction.
			UILogicController.Instance.DocumentSet += onDocumentSet;
		}
        /// <summary>
        /// Raised by onViewApply with the converted object ids and by combine25DObjects with the id
        /// of the rebuilt B-rep.
        /// </summary>
        public event EventHandler<GALDELIO.Core.IContracts.EventArgs.ObjectCollectionEventArgs> NewObjectsCreated;
        public event EventHandler<GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs> ObjectsModified;

        // destination layer id of the 'add new layer' entry
        private static readonly int MAX_NUM_ADD_LAYERS = -10;

        /// <summary>
        /// Public entry point that registers the operation under OperationID.ConvertInto25D.
        /// </summary>
        public OperationConvertTo25D()
            : this((int)OperationID.ConvertInto25D)
        {
        }

        /// <summary>
        /// When document or pointer to model objects changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected virtual void onDocumentSet(object sender, GALDELIO.Core.Utility.EventArgs.DocumentEventArgs args)
        {
            // A null args or a document of another type leaves doc null, so every model and the
            // filter are detached together rather than left on the old document.
            GALDELIO.Core.OCC.Common.OccDocument doc = null;
            if (null != args)
            {
                doc = args.Document as GALDELIO.Core.OCC.Common.OccDocument;
            }

            myConvertModel.Document = doc;
            myLayerModel.Document = doc;
            myPhaseModel.Document = doc;
            myBRepModel.Document = doc;

            // The filter must follow the same document as the models, or it would judge selections
            // against a stale document.
            myFilter.Document = doc;
        }

        protected override void startOperation()
        {
            IMessageController aMessageController = UILogicController.MessageController;

            #region check inputs
            // The selection is read before the filter is installed, so the checks below see it as
            // it was when the operation started.
            IList<int> aSelObjects = UILogicController.SelectionController.Selected();
            // The filter is installed before the input checks. It is removed again in onViewClose,
            // or by each early abort below.
            UILogicController.SelectionController.InstallFilter(myFilter, true);
            // An empty selection is rejected here; isSameSourceLayer would also return false for
            // it.
            if (null == aSelObjects || 0 == aSelObjects.Count)
            {
                aMessageController.AddMessage(GALDELIO.Core.IContracts.MSG_TYPE.ERROR, TranslationController.tr(Properties.Resources.Strings_NoDocOpen, "GALDELIO.Pritalio.UI.OperationConvertTo25D"));
                UILogicController.SelectionController.RemoveFilter(myFilter);
                Abort();
                return;
            }

            if (!checkSourceLayers(aSelObjects))
            {
                aMessageController.AddMessage(GALDELIO.Core.IContracts.MSG_TYPE.ERROR, TranslationController.tr(Properties.Resources.Strings_InvalidSourceLayers, "GALDELIO.Pritalio.UI.OperationConvertTo25D"));
                UILogicController.SelectionController.RemoveFilter(myFilter);
                Abort();
                return;
            }
            #endregion

            FormConvertTo25D aForm = (OperationView as FormConvertTo25D);

            // When preference 2024 is positive the form's maximum Z comes from preference 2006,
            // otherwise from 2005; combine25DObjects makes the same positive test on 2024 for its
            // Z scale.
            double aMaxDepth = UILogicController.PreferencesController.GetDoubleValue(null, 2024);
            if (aMaxDepth > 0.0)
            {
                aForm.MaxZValue = UILogicController.PreferencesController.GetDoubleValue(null, 2006);
            }
            else
            {
                aForm.MaxZValue = UILogicController.PreferencesController.GetDoubleValue(null, 2005);
            }

            // only display destination layers that have a 2.5D technology
            IList<BaseDescriptorObject> aDestinationLayers = retrieveDestinationLayers();
            // Single-layer selection: the form either locks onto that layer or preselects a
            // matching milling layer.
            if (isSameSourceLayer(aSelObjects))
            {
                int aSourceLayer = myLayerModel.GetObjectLayer(aSelObjects[0]);
                // Tests whether the shared source layer is itself one of the 2.5D destination
                // layers; if so the objects are already on a 2.5D layer.
                bool aIsDestination = aDestinationLayers.Contains(new GALDELIO.Core.Utility.BaseDescriptorObject(aSourceLayer, string.Empty));

                // Controls are disabled when the source is already a destination and enabled
                // otherwise.
                aForm.EnableControls(!aIsDestination);
                aForm.DestinationLayers = aDestinationLayers;

                if (aIsDestination)
                {
                    aForm.CurrentDestinationLayer = aSourceLayer;
                }
                else
                {
                    // The source layer's phase technology picks the side: id 23 selects the first
                    // top-milling destination and any other id the first bottom-milling one; with
                    // no match the form keeps its previous destination.
                    int aPhaseID = myLayerModel.GetPhaseID(aSourceLayer);
                    int aPhaseTechID = myPhaseModel.GetTechDescriptor(aPhaseID);
                    bool aMatchTop = 23 == aPhaseTechID;

                    foreach (BaseDescriptorObject aDestinationLayer in aDestinationLayers)
                    {
                        int aTechId = myLayerModel.GetTechnology(aDestinationLayer.ID);
                        if ((aMatchTop && LayerModel.TD_MILL25DTOP == aTechId) ||
                            (!aMatchTop && LayerModel.TD_MILL25DBOTTOM == aTechId))
                        {
                            aForm.CurrentDestinationLayer = aDestinationLayer.ID;
                            break;
                        }
                    }
                }
            }
            else
            {
                // objects of several layers: offer a new layer on top of the list
                aDestinationLayers.Insert(0, new GALDELIO.Core.Utility.BaseDescriptorObject(MAX_NUM_ADD_LAYERS, TranslationController.tr(Properties.Resources.Strings_AddLayer, this)));
                // The list reaches this branch only after checkSourceLayers confirmed that every
                // object already sits on one of these destination layers.
                aForm.DestinationLayers = aDestinationLayers;
                // Preselects the add-layer entry, whose id -10 doConvert reads as 'convert each
                // object onto its own layer'.
                aForm.CurrentDestinationLayer = MAX_NUM_ADD_LAYERS;
                aForm.EnableControls(false);
            }

            // The operation stays open after this; onViewApply does the work and onViewClose
            // removes the filter.
            aForm.Show(UILogicController.MainFrame);
        }

        /// <summary>
        ///  return true if all objects lie on the same layer or on one of the destination layers
        /// </summary>
        /// <param name="theObjectIDs"></param>
        /// <returns></returns>
        private bool checkSourceLayers(IList<int> theObjectIDs)
        {
            // return immediately if all the selected items have the same source layer
            if (isSameSourceLayer(theObjectIDs))
                return true;

            // take each selected id
            IEnumerable<BaseDescriptorObject> aList = retrieveDestinationLayers();
            // Each object's layer must appear in the destination list; the first object whose
            // layer is missing fails the whole check. With objects on layers 3 and 4 and
            // destinations {4, 7}, layer 3 is not found and the result is false.
            bool aFoundIt = false;
            foreach (int aId in theObjectIDs)
            {
                aFoundIt = false;
                int aLayerId = myLayerModel.GetObjectLayer(aId);
                foreach (BaseDescriptorObject anObject in aList)
                {
                    if (aLayerId == anObject.ID)
                    {
                        aFoundIt = true;
                        break;
                    }
                }
                if (!aFoundIt)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Removes the filter installed in startOperation before the base class closes the view.
        /// </summary>
        protected override void onViewClose(object theSender, EventArgs theArgs)
        {
            UILogicController.SelectionController.RemoveFilter(myFilter);
            base.onViewClose(theSender, theArgs);
        }

        private bool isSameSourceLayer(IList<int> theObjectIDs)
        {
            // Null or empty input gives false; a single object gives true because the loop starts
            // at index 1.
            bool aRetVal = false;
            if (null != theObjectIDs && theObjectIDs.Count > 0)
            {
                // The first object's layer is the reference, and the loop stops at the first
                // object that differs from it.
                int aLayer = myLayerModel.GetObjectLayer(theObjectIDs[0]);

                aRetVal = true;
                for (int ii = 1; ii < theObjectIDs.Count; ++ii)
                {
                    if (myLayerModel.GetObjectLayer(theObjectIDs[ii]) != aLayer)
                    {
                        aRetVal = false;
                        break;
                    }
                }
            }
            return aRetVal;
        }

        /// <summary>
        /// Collects the layers of the four 2.5D technologies in a fixed order: bottom milling, top
        /// milling, bottom drilling, top drilling.
        /// </summary>
        private IList<BaseDescriptorObject> retrieveDestinationLayers()
        {
            // insert the front and back 25D layers so the user can select either one
            List<int> aLayers = new List<int>();
            aLayers.AddRange(myLayerModel.GetLayersByTech(LayerModel.TD_MILL25DBOTTOM));
            aLayers.AddRange(myLayerModel.GetLayersByTech(LayerModel.TD_MILL25DTOP));
            aLayers.AddRange(myLayerModel.GetLayersByTech(LayerModel.TD_DRILL25DBOTTOM));
            aLayers.AddRange(myLayerModel.GetLayersByTech(LayerModel.TD_DRILL25DTOP));

            
            // Each layer id is paired with its name from the document, and those names are what
            // the form shows.
            List<BaseDescriptorObject> aRetVal = new List<BaseDescriptorObject>(aLayers.Count);
            IDocument aDoc = myLayerModel.Document;
            foreach (int aLayer in aLayers)
            {
                aRetVal.Add(new BaseDescriptorObject(aLayer, aDoc.GetObjectName(aLayer)));
            }
                
            return aRetVal;
        }

        /// <summary>
        /// Convert the selected objects onto the chosen destination layer
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        protected override void onViewApply(object theSender, EventArgs theArgs)
        {
            FormConvertTo25D aForm = OperationView as FormConvertTo25D;
            IMessageController aMessageController = UILogicController.MessageController;

            IList<int> aSelectedObjs = UILogicController.SelectionController.Selected();
            // An empty selection ends Apply silently, with no message and no transaction.
            if (0 == aSelectedObjs.Count)
                return;

            int aLayerID = aForm.CurrentDestinationLayer;
            double aZValue = aForm.ZValue;
            bool aIsCreate = aForm.IsCreateCopy;
            // Preference 59 supplies the tolerance passed on to the conversion.
            double aTol = UILogicController.PreferencesController.GetDoubleValue(null, 59);

            IProgressable aProgessor = UILogicController.MainFrame.Progressable; 
            // Two progress steps: step 1 is set before converting and step 2 only after a
            // successful commit; every failure path resets the bar instead.
            int aNumSteps = 2;
            aProgessor.Reset(TranslationController.tr(Properties.Resources.Strings_ObjectConversion, this), aNumSteps);
            aProgessor.SetValue(1);

            // Any transaction left open earlier is discarded, so this one holds only the
            // conversion, the deletion and the B-rep rebuild.
            if (hasOpenTransaction())
                abortTransaction();
            openTransaction();

            List<int> aCreatedObjIDs = null,
                      aIDsToRemove = null,
                      aBadIDs = null;
            bool aSuccess = doConvert(aSelectedObjs, aLayerID, aZValue, aTol,
                                      out aCreatedObjIDs,
                                      out aIDsToRemove,
                                      out aBadIDs);

            // On failure nothing is kept: the transaction is rolled back and the error text is the
            // algorithm's own or a generic one.
            if (!aSuccess)
            {
                abortTransaction();

                string aErrorMessage = myConvertModel.ErrorMessage;
                if (string.IsNullOrEmpty(aErrorMessage))
                {
                    aErrorMessage = TranslationController.tr(Properties.Resources.Strings_ShowConversionError, this);
                }

                // The offending ids travel with the message only when the algorithm reported some.
                if (null != aBadIDs && aBadIDs.Count > 0)
                {
                    aMessageController.AddMessage(GALDELIO.Core.IContracts.MSG_TYPE.ERROR, aErrorMessage, aBadIDs);
                }
                else
                {
                    aMessageController.AddMessage(GALDELIO.Core.IContracts.MSG_TYPE.ERROR, aErrorMessage);
                }
                aProgessor.Reset();
                return;
            }

            // In move mode the source objects named by the algorithm are deleted inside the same
            // transaction, so an abort below restores them too.
            if (!aIsCreate && null != aIDsToRemove && aIDsToRemove.Count > 0)
            {
                 deleteObjects(aIDsToRemove);
            }

            // The combined B-rep is rebuilt from scratch; if that fails the whole transaction,
            // conversion included, is rolled back.
            if (!UpdateBReps(true))
            {
                abortTransaction();
                aProgessor.Reset();
                aMessageController.AddMessage(GALDELIO.Core.IContracts.MSG_TYPE.ERROR, TranslationController.tr(Properties.Resources.Strings_UpdateBrepFailed, this));
                return;
            }

            // Listeners hear of the new objects before the commit.
            if (NewObjectsCreated != null)
            {
                NewObjectsCreated(this, new GALDELIO.Core.IContracts.EventArgs.ObjectCollectionEventArgs(aCreatedObjIDs));
            }
            commitTransaction();
            aProgessor.SetValue(aNumSteps);

            string aMessage = TranslationController.format(Properties.Resources.Strings_ObjectsConverted, this, aCreatedObjIDs.Count);
            aMessageController.AddMessage(GALDELIO.Core.IContracts.MSG_TYPE.INFORMATION, aMessage);
            // The converted objects become the new selection, ready for a further step.
            UILogicController.SelectionController.SetSelected(aCreatedObjIDs);
        }

        private bool doConvert(IList<int> theSelectedObjs, int theLayerID, double theZValue, double theTol,
                               out List<int> theCreatedObjIDs, out List<int> theIDsToRemove, out List<int> theBadIDs)
        {
            // assume failure
            theCreatedObjIDs = new List<int>();
            // The out lists are always fresh and non-null, so callers can read Count even when
            // false is returned.
            theIDsToRemove   = new List<int>();
            theBadIDs        = new List<int>();

            // convert selected objects to new layer
            IList<int> aCreatedObjIDs = null,
                       aIDsToRemove   = null,
                       aBadIDs        = null;

            bool aSuccess = false;

            // in the normal case create copies of the source objs
            if (0 < theLayerID)
            {
                // A positive id means one real destination layer, so the whole selection goes to
                // the algorithm in a single call.
                aSuccess = myConvertModel.PerformConversion(theSelectedObjs, theLayerID, theZValue, theTol,
                                                            out aCreatedObjIDs, out aIDsToRemove, out aBadIDs);
                theCreatedObjIDs.AddRange(aCreatedObjIDs);
                theIDsToRemove.AddRange(aIDsToRemove);
                theBadIDs.AddRange(aBadIDs);
                return aSuccess;
            }

            // the 'add new layer' case create copies of the source objs
            if (MAX_NUM_ADD_LAYERS == theLayerID)
            {
                // separate selected objects by layer
                Dictionary<int, IList<int>> aSepObjLayers = new Dictionary<int, IList<int>>();
                // Groups object ids by their current layer. For example, objects 5 and 6 on layer
                // 3 and object 7 on layer 4 give {3: [5, 6], 4: [7]}.
                foreach (int anObjId in theSelectedObjs)
                {
                    int aLayerId = myLayerModel.GetObjectLayer(anObjId);
                    if (!aSepObjLayers.ContainsKey(aLayerId))
                        aSepObjLayers[aLayerId] = new List<int>();
                    aSepObjLayers[aLayerId].Add(anObjId);
                }

                // do the conversion
                foreach (KeyValuePair<int, IList<int>> aEntry in aSepObjLayers)
                {
                    // convert single layer selection
                    aSuccess = myConvertModel.PerformConversion(aEntry.Value, aEntry.Key, theZValue, theTol,
                                                                out aCreatedObjIDs, out aIDsToRemove, out aBadIDs);
                    // The first failing group returns false at once; the lists then keep only what
                    // earlier groups added.
                    if (!aSuccess)
                        return false;

                    theCreatedObjIDs.AddRange(aCreatedObjIDs);
                    theIDsToRemove.AddRange(aIDsToRemove);
                    theBadIDs.AddRange(aBadIDs);
                }

                // they have to have succeed or we wouldn't have gotten to this point
                return true;
            }

            // Any other non-positive id matches neither case and gives false with empty lists.
            return false;
        }

        /// <summary>
        /// update the combined 2.5D brep data
        /// </summary>
        /// <param name="toDelete"> if the existing combined brep is deleted first</param>
        private void doUpdateBreps(bool toDelete)
        {
            // A transaction is opened here only when the caller has none, and only then is it
            // committed or aborted below; otherwise the caller's transaction decides.
            bool isCancel = !hasOpenTransaction();
            if (isCancel)
            {
                openTransaction();
            }

            // The success message is posted before the rebuild, whatever its outcome.
            UILogicController.MessageController.AddMessage(GALDELIO.Core.IContracts.MSG_TYPE.INFORMATION, TranslationController.tr(Properties.Resources.Strings_Success, this));

            // With a local transaction, a failed rebuild rolls back any B-rep deletion it made.
            bool isSucceed = UpdateBReps(toDelete);

            if (isCancel)
            {
                if (isSucceed)
                    commitTransaction();
                else
                    abortTransaction();
            }
        }

        /// <summary>
        /// update brep of 2.5D objects
        /// </summary>
        /// <returns> true if the combination was successful </returns>
        public bool UpdateBReps(bool toDelete)
        {
            // The result depends only on combine25DObjects; deleting first cannot change it.
            bool isSucceed = false;

            if (toDelete)
            {
                deleteExistingCombinedBRep();
            }

            isSucceed = combine25DObjects();

            return isSucceed;
        }

        /// <summary>
        /// Deletes the combined model of the 2.5D objects, so the next combine builds it anew.
        /// </summary>
        private void deleteExistingCombinedBRep()
        {
            // With no document there is nothing to delete and the method returns quietly.
            GALDELIO.Core.OCC.Common.OccDocument aDocument = myConvertModel.Document;
            if (aDocument == null)
            {
                return;
            }
            IList<int> aNotDeleted;
            // Deletes every BRepObject in the document; ids that could not be deleted are ignored.
            aDocument.DeleteObjects(aDocument.GetObjects(ObjectType.BRepObject), new List<int>(), out aNotDeleted);
        }

        /// <summary>
        /// combine 2.5D object from objects
        /// </summary>
        /// <returns> true if combine successful</returns>
        private bool combine25DObjects()
        {
            // Every Geom25DObject in the document goes into the combination, not only the objects
            // just converted.
            IList<int> aAddedObjs = myConvertModel.Document.GetObjects(ObjectType.Geom25DObject);
            IMessageController aMessageController = UILogicController.MessageController;
            GALDELIO.Core.UI.Common.PreferencesController aPrefesController = UILogicController.PreferencesController;

            // Scale factors per axis come from preferences 2022, 2023 and 2024; a non-positive Z
            // value is replaced by preference 2029.
            double[] aScale = { 
                aPrefesController.GetDoubleValue(null, 2022),
                aPrefesController.GetDoubleValue(null, 2023),
                aPrefesController.GetDoubleValue(null, 2024)
            };
            if (aScale[2] <= 0.0)
            {
                aScale[2] = aPrefesController.GetDoubleValue(null, 2029);
            }

            int aBRepId = -1;
            int aNumCombined = 0;

            try
            {
                // With 2.5D objects the list overload runs and reports how many were combined;
                // without any the other overload runs and aNumCombined stays 0.
                if (aAddedObjs.Count > 0)
                    myConvertModel.Combine25D(aAddedObjs, aScale, out aBRepId, out aNumCombined);
                else
                    myConvertModel.Combine25D(aScale, out aBRepId);

                // Only a positive id is coloured; the colour comes from the material properties
                // operation.
                if (aBRepId > 0)
                {
                    myBRepModel.SetColor(aBRepId, OperationMaterialProperties.GetMaterialColor());
                }
            }
            catch (Exception aException)
            {
                // Any exception from combining or colouring becomes a user error message and a
                // false result, which makes the callers abort.
                string aMiss = TranslationController.format(Properties.Resources.Strings_Exception_message, this, aException.Message);
                aMessageController.AddMessage(GALDELIO.Core.IContracts.MSG_TYPE.ERROR, aMiss);
                return false;
            }

            if (null != NewObjectsCreated)
            {
                // Raised with the returned id even when it is not positive.
                NewObjectsCreated(this, new GALDELIO.Core.IContracts.EventArgs.ObjectCollectionEventArgs(new int[] { aBRepId }));
            }
                
            if (aNumCombined > 0)
            {
                string aMiss = TranslationController.format(Properties.Resources.Strings_ExchangeObjectCombine2_5D, this, aNumCombined);
                aMessageController.AddMessage(GALDELIO.Core.IContracts.MSG_TYPE.INFORMATION, aMiss);
            }
            return true;
        }

        /// <summary>
        /// check the operation is valid
        /// </summary>
        /// <param name="theOtherOperationID"> operation ID </param>
        /// <returns></returns>
        public override bool IsValid(int theOtherOperationID)
        {
            // Only the delete operation can run alongside this operation.
            return (theOtherOperationID == (int)GALDELIO.Core.UI.OperationID.Delete);
        }

        /// <summary>
        /// update brep if received delete 
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        public void OnObjectsDeleted(object theSender, GALDELIO.Core.IContracts.EventArgs.ObjectDeletedEventArgs theArgs)
        {
            // Deletions that do not touch Geom25DObject leave the combined B-rep as it is.
            if (theArgs == null || theArgs.Types == null || !theArgs.Types.Contains(ObjectType.Geom25DObject))
                return;

            bool toDelete = true;

            // For the delete operation a rebuild happens only when B-rep objects were among the
            // deleted types, and the existing B-rep is then not deleted first; other senders
            // trigger delete-then-rebuild.
            if (theSender is GALDELIO.Core.UI.OperationDelete)
            {
                if (!theArgs.Types.Contains(ObjectType.BRepObject))
                    return;

                toDelete = false;
            }

            doUpdateBreps(toDelete);
        }

        /// <summary>
        /// update brep if received changed
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        public void OnObjectsModified(object theSender, GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs theArgs)
        {
            if (theArgs != null)
            {
                // Sorts the modified ids by type in the current document; a rebuild follows only
                // if any of them is a Geom25DObject.
                IDictionary<ObjectType, IList<int>> aSortedObjs = GALDELIO.Core.Utility.ObjectsUtilities.SortObjectsByType(myPhaseModel.Document, theArgs.ObjectIDs);
                if (aSortedObjs.ContainsKey(ObjectType.Geom25DObject))
                {
                    doUpdateBreps(true);
                }
            }
        }

    }

}
