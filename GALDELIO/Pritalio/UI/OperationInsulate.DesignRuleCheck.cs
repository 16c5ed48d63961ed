/*
 * Supports the insulation milling operation: it fills the parameter panel's layer grids, flags the
 * case where an empty mechanical layer coexists with rubout objects, runs the insulation, and can
 * follow it with a design rule check. RunInsulation clears the shared result state (messages,
 * myDRCLayers, result lists), validates through checkConditions, calls perform, and then calls
 * performDesignRuleCheck when the panel is in the DRC phase. The design rule check writes its
 * findings into per-category "DRC … Layer" layers. It stores the IDs of non-empty result layers in
 * myDRCLayers and deletes the empty ones.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.ClientUI;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.OperationDelete;
using GALDELIO.Core.UI.Utility;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.CPro2DBase.UI.Utility;

using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.UI
{
    internal sealed partial class OperationInsulate : OperationMillingBase
    {
        /// <summary>
        /// Rebuilds the tool grids first, then builds two descriptor arrays from the sorted
        /// document layers. Fixed pseudo-descriptors with negative IDs take the first slots, and
        /// the layers follow them.
        /// </summary>
        private void refillDataModelObjects() {
            IList<BaseDescriptorObject> aDataModelObjektLayers;
            BaseDescriptorObject[] aParameterDataModelObjects;
            BaseDescriptorObject[] aMultiViewDataModelObjects;
            int aShift;

            UpdateTools(true); // Rebuild datagrids
            aDataModelObjektLayers = GALDELIO.CPro2DBase.UI.OperationUtilities.GetDocumentSortedLayers(true);

            // Layers
            aShift = 2;
            // The array is sized as layer count plus aShift so the fixed entries fill the indexes
            // below aShift. For example, 4 layers give a length of 6, with the layers at indexes 2
            // to 5.
            aParameterDataModelObjects = new BaseDescriptorObject[aDataModelObjektLayers.Count + aShift];

            // Set well know Descriptors
            aParameterDataModelObjects[0] = new BaseDescriptorObject(-5, StringTables.StrBottomOuterContour);
            aParameterDataModelObjects[1] = new BaseDescriptorObject(-4, StringTables.StrTopOuterContour);

            // upper layers after the two descriptors
            GALDELIO.CPro2DBase.UI.OperationUtilities.AddStandardObjectDescriptors(aDataModelObjektLayers, aParameterDataModelObjects, aShift);

            // Without a panel the arrays are still built but are simply discarded.
            if (myParametersPanel != null) {
                ((FormPadDescriptorBasedObjects)myParametersPanel).DescriptorGridRefresh(aParameterDataModelObjects);
            }

            // MultiView
            aShift = 3;
            // The multi-view grid puts a third fixed entry (-1, all visible layers) in front of
            // the same -5 and -4 IDs. With 4 layers the length is 7.
            aMultiViewDataModelObjects = new BaseDescriptorObject[aDataModelObjektLayers.Count + aShift];

            aMultiViewDataModelObjects[0] = new BaseDescriptorObject(-1, StringTables.StrAllVisibleLayers); // etc object
            aMultiViewDataModelObjects[1] = new BaseDescriptorObject(-5, StringTables.StrMultiViewBottomLayers);
            aMultiViewDataModelObjects[2] = new BaseDescriptorObject(-4, StringTables.StrMultiViewTopLayers);

            // upper layers after the three descriptors
            GALDELIO.CPro2DBase.UI.OperationUtilities.AddStandardObjectDescriptors(aDataModelObjektLayers, aMultiViewDataModelObjects, aShift);

            if (myParametersPanel != null) {
                ((FormPadDescriptorBasedObjects)myParametersPanel).SetDataGridMultiView(aMultiViewDataModelObjects);
            }
        }

        /// <summary>
        /// Reaches SetTabState(-5) only when the selected data source is a mechanical layer with no
        /// objects on it, and at least one rubout layer references objects. Every other case
        /// returns without changing the panel.
        /// </summary>
        private void checkOutlineRubout() {
            int sMechanicalLayerID;
            IList<int> aRuboutLayer = null;
            List<int> aRubbedOutObjectIDs;
            IList<int> aCheckObjects;

            if (myParametersPanel == null) {
                return;
            }

            sMechanicalLayerID = myParametersPanel.GetSelectedDataSource();
            if (((LayerModel)myDataModel).GetLayerDescriptor(sMechanicalLayerID) != LayerModel.TD_MECHANICAL) {
                return;
            }

            aCheckObjects = ((LayerModel)myDataModel).GetReferencedObjects(sMechanicalLayerID);
            // A mechanical layer that already references objects needs nothing; a null or empty
            // list continues to the rubout search.
            if (aCheckObjects != null && aCheckObjects.Count != 0) {
                return;
            }

            aRubbedOutObjectIDs = new List<int>();
            aRuboutLayer = base.getLayersWithDescriptor((IDocument)myDataModel, LayerModel.TD_RUBOUT);

            #region Search referenced objects of the different rubout layers
            // Object IDs are gathered from every rubout layer, but only whether any were found
            // matters below.
            if (aRuboutLayer != null && aRuboutLayer.Count > 0) {
                foreach (int aRuboutLayerID in aRuboutLayer) {
                    IList<int> aReferencedObjectIDs = ((LayerModel)myDataModel).GetReferencedObjects(aRuboutLayerID);
                    if (aReferencedObjectIDs != null) {
                        aRubbedOutObjectIDs.AddRange(aReferencedObjectIDs);
                    }
                }
            }
            #endregion

            if (aRubbedOutObjectIDs.Count <= 0) {
                return;
            }
            // -5 is the same ID used for the bottom outer contour descriptor in
            // refillDataModelObjects.
            myParametersPanel.SetTabState(-5);
        }

        /// <summary>
        /// Performs the operation.
        /// </summary>
        /// <param name="theRemovedObjectIDs">list of deleted object ids after new milling objekts were created (is null if no
        /// new objekts should be created)</param>
        /// <returns></returns>
        public AlgoResult RunInsulation(out IList<int> theRemovedObjectIDs) {
            InsulationParameter sParameter;
            AlgoResult sRetVal;

            // State from a previous run is reset before validation, so a failed check returns with
            // empty results, null myDRCLayers and a null theRemovedObjectIDs.
            myErrorMessage = string.Empty;
            myWarningMessage = string.Empty;
            myDRCLayers = null;
            myResultToolpaths.Clear();
            ResultObjectIDs.Clear();
            theRemovedObjectIDs = null;

            sRetVal = checkConditions((FormInsulateBase)myParametersPanel, out sParameter);
            if (sRetVal != AlgoResult.OK) {
                return sRetVal;
            }

            // update state
            myParametersPanel.IsImportantObjectsMissing = true;
            // IsImportantObjectsMissing is true while perform and the design rule check run and is
            // set back to false only after both return. An exception leaves it true.
            sRetVal = perform(sParameter, out theRemovedObjectIDs);

            // The boolean from the design rule check is not used; the method always returns
            // perform's result.
            if (((FormInsulateBase)myParametersPanel).IsDRCPhase) {
                performDesignRuleCheck(sParameter);
            }

            myParametersPanel.IsImportantObjectsMissing = false;
            return sRetVal;
        }

        /// <summary>
        /// Performs the design rule check.
        /// </summary>
        /// <param name="theParameters">Insulation algo parameters.</param>
        /// <returns>True if the design rule check of at least one layer returned true.</returns>
        public bool performDesignRuleCheck(InsulationParameter theParameters) {
            bool sDRCCheck = false;
            List<int> aCreatedObjectIDs;
            List<int> aErasedObjectIDs;
            IDictionary<int, IList<int>> aLayerID2ObjectIDs;
            double aToolDiameter;
            GALDELIO.Core.OCC.Common.OccDocument aDataModel;
            DesignRuleCheckModel aDRCChecker;
            List<int> aTempLayerIDs;
            List<int> aEmptyLayerIDs;

            // These guards return false before any layer is created, leaving myDRCLayers as the
            // caller last set it.
            if (theParameters.SourceToolID == -1) {
                return false;
            }

            if (theParameters.SourceObjectIDs == null) {
                return false;
            }

            if (theParameters.SourceObjectIDs.Count == 0) {
                return false;
            }

            aCreatedObjectIDs = new List<int>();
            aErasedObjectIDs = new List<int>();

            // Split selected sources layers if neccessary !!!
            aLayerID2ObjectIDs = ((LayerModel)myDataModel).GetObjectByLayers(theParameters.SourceObjectIDs);

            // Objects on a layer whose type maps to a drawing layer type (a value > 0) are moved
            // into another selected layer of that type, and the source list is cleared. Only the
            // first match is used. Example: layer 7 {11,12} maps to type 3, and layer 2 of type 3
            // holds {5}. Afterwards layer 2 holds {5,11,12} and layer 7 is empty, so the check
            // loop skips it. Only the value lists change, not the dictionary's keys, so
            // enumeration continues.
            foreach (KeyValuePair<int, IList<int>> aTempInfo in aLayerID2ObjectIDs) {
                int aLayerType = ((LayerModel)myDataModel).GetLayerType(aTempInfo.Key);
                int aDrawingLayerType = getDrawingLayerIDOfTempLayerID(aLayerType);

                if (aDrawingLayerType > 0) {
                    foreach (KeyValuePair<int, IList<int>> aTempInfo2 in aLayerID2ObjectIDs) {
                        if (aTempInfo.Key == aTempInfo2.Key) {
                            continue;
                        }
                        int requestedLayerType = ((LayerModel)myDataModel).GetLayerType(aTempInfo2.Key);
                        if (aDrawingLayerType != requestedLayerType) {
                            continue;
                        }
                        foreach (int objectID in aTempInfo.Value) {
                            aLayerID2ObjectIDs[aTempInfo2.Key].Add(objectID);
                        }

                        // objects were moved to the drawing layer
                        aLayerID2ObjectIDs[aTempInfo.Key].Clear();
                        break;
                    }
                }
            }

            // use the smallest available tool
            aToolDiameter = ToolLibrary.GetToolDiameter(theParameters.SourceToolID);

            // The check uses the smallest diameter among the source tool and all available tools.
            // Example: source 0.4 with available 0.2 and 0.8 gives 0.2.
            if (theParameters.AvailableToolIDs != null && theParameters.AvailableToolIDs.Count > 0) {
                foreach (int aToolID in theParameters.AvailableToolIDs) {
                    double aDiameter = ToolLibrary.GetToolDiameter(aToolID);
                    if (aDiameter < aToolDiameter) {
                        aToolDiameter = aDiameter;
                    }
                }
            }

            aDataModel = (myDataModel as GALDELIO.Core.OCC.Common.OccDocument);
            aDRCChecker = new DesignRuleCheckModel(aDataModel);
            aTempLayerIDs = new List<int>();

            foreach (KeyValuePair<int, IList<int>> aLayerKeyValuePair in aLayerID2ObjectIDs) {
                IList<int> aSourceObjectIDs = aLayerKeyValuePair.Value;
                IList<int> aNewObjectIDs;
                IList<int> aRemovedObjectIDs;
                string aCategory;
                string aLayerName;
                int aDRCLayerID;
                bool aLayerCheck;

                // Lists emptied by the merge above land here and produce no DRC layer.
                if (aSourceObjectIDs == null || aSourceObjectIDs.Count <= 0) {
                    continue;
                }

                // The layer name comes from the category of the first object only. An existing
                // layer with that name is reused, so repeated runs and groups sharing a category
                // write into the same layer.
                aCategory = ((LayerModel)myDataModel).GetCategory(aSourceObjectIDs[0]);
                aLayerName = string.Concat("DRC ", aCategory, " Layer");

                aDRCLayerID = ((LayerModel)myDataModel).GetLayerIDByName(aLayerName);
                if (aDRCLayerID == -1) {
                    aDRCLayerID = ((LayerModel)myDataModel).CreateLayer(aLayerName);
                }
                aTempLayerIDs.Add(aDRCLayerID);

                // Perform DRC check
                aLayerCheck = aDRCChecker.DesignRuleCheck(aSourceObjectIDs, null, aDRCLayerID, aToolDiameter, out aNewObjectIDs, out aRemovedObjectIDs);
                aCreatedObjectIDs.AddRange(aNewObjectIDs);
                aErasedObjectIDs.AddRange(aRemovedObjectIDs);

                // The result is true if the check of at least one layer returned true.
                sDRCCheck = sDRCCheck || aLayerCheck;
            }

            myDRCLayers = new List<int>();
            aEmptyLayerIDs = new List<int>();

            // Each DRC layer is classified by its current contents. A null reference list leaves
            // the layer neither kept nor deleted.
            foreach (int aTempLayerID in aTempLayerIDs) {
                IList<int> aLayerObjectIDs = ((LayerModel)myDataModel).GetReferencedObjects(aTempLayerID);
                if (aLayerObjectIDs == null) {
                    continue;
                }
                if (aLayerObjectIDs.Count > 0) {
                    myDRCLayers.Add(aTempLayerID);
                } else {
                    aEmptyLayerIDs.Add(aTempLayerID);
                }
            }

            // remove layers without results
            if (aEmptyLayerIDs.Count > 0) {
                // Empty result layers are deleted through the OperationManager, and their IDs are
                // added to the erase list so the display drops them too.
                DeleteParameter aDeleteParameter = new DeleteParameter(aEmptyLayerIDs, false, false);
                OperationManager.Instance.ExecuteOperation(20, aDeleteParameter);
                aErasedObjectIDs.AddRange(aEmptyLayerIDs);
            }

            if (aErasedObjectIDs.Count > 0) {
                // The erase list holds both the objects removed by the check and the deleted empty
                // layers.
                DisplayController.Instance.EraseObjects(aErasedObjectIDs);
            }

            // The kept DRC layer IDs are reported together with the newly created objects.
            aCreatedObjectIDs.AddRange(myDRCLayers);
            base.raiseNewObjectsCreated(aCreatedObjectIDs);

            return sDRCCheck;
        }

        /// <summary>
        /// The event's Id is read as an insulate mode and used to reset the default values; null
        /// arguments are ignored.
        /// </summary>
        private void onInsulateModeChanged(object theSender, IdEventArgs theArgs) {
            if (theArgs != null) {
                setDefaultValues((OperationTechDialog.InsulateMode)theArgs.Id);
            }
        }
    }
}
