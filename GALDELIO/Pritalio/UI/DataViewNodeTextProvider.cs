#region Usings
using System;
using System.Collections;
using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.DataViewController;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.OCC.Algo;
#endregion

namespace GALDELIO.Pritalio.UI {
    /// <summary>
    /// provides the texts of the nodes in the DataView
    /// </summary>
    internal class DataViewNodeTextProvider : DefaultNodePropertiesProvider {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the DataViewTextProvider class
        /// </summary>
        public DataViewNodeTextProvider()
            : base() {
            // The models start without a document; the Document setter attaches the current one to
            // all four, so they must not be queried before a document is set.
            myPhaseModel = new GALDELIO.Core.OCC.Common.PhaseModel(null);
            myToolModel = new GALDELIO.Core.OCC.Common.ToolModel(null);
            myToolpathModel = new GALDELIO.Pritalio.OCC.Algo.ToolpathModelExt(null);
            myAperModel = new GALDELIO.Core.OCC.Common.ApertureListModel(null, "");
        }
        #endregion

        #region General Interface

        /// <summary>
        /// Gets/Sets the current document.
        /// </summary>
        public override GALDELIO.Core.IContracts.IDocument Document {
            set {
                base.Document = value;
                // A document that is not an OccDocument is passed on as null to every model, while
                // the base class still receives the original value.
                GALDELIO.Core.OCC.Common.OccDocument doc = value as GALDELIO.Core.OCC.Common.OccDocument;
                myPhaseModel.Document = doc;
                myToolModel.Document = doc;
                myToolpathModel.Document = doc;
                myAperModel.Document = doc;
            }
        }

        #endregion

        /// <summary>
        /// Gets the index of the nodes which have to be displayed.
        /// </summary>
        /// <param name="theObjectIDs">IDictionary of the identifiers of an object and his object type</param>
        /// <param name="theParentID">The identifier of the parent of the nodes.</param>
        /// <returns>An IDictionary with the identifier of the object and its index, or null if the indexes couldn't be determined.</returns>
        public override System.Collections.Generic.IDictionary<int, int> GetNodeIndexes(System.Collections.Generic.IDictionary<int, GALDELIO.Core.IContracts.ObjectType> theObjectIDs, int theParentID) {
            System.Collections.Generic.IDictionary<int, int> indexes = new System.Collections.Generic.Dictionary<int, int>();
            // Every ID starts here and is removed once this class assigns it an index; whatever is
            // left is ordered by the base provider.
            System.Collections.Generic.IDictionary<int, GALDELIO.Core.IContracts.ObjectType> remainingIDs = new System.Collections.Generic.Dictionary<int, GALDELIO.Core.IContracts.ObjectType>(theObjectIDs);

            if (theObjectIDs != null && theObjectIDs.Count > 0) {
                // Declare helpfull variables
                System.Collections.Generic.IList<GALDELIO.Core.OCC.Common.PhaseDescriptorObject> phaseObjs = null;
                System.Collections.Generic.IList<GALDELIO.Core.OCC.Common.ToolDescriptorObject> toolObjs = null;
                // Looked up once before the loop because the parent decides how toolpath profiles
                // are ordered.
                GALDELIO.Core.IContracts.ObjectType parentObjType = this.Document.GetObjectType(theParentID);
                foreach (System.Collections.Generic.KeyValuePair<int, GALDELIO.Core.IContracts.ObjectType> keyValuePair in theObjectIDs) {

                    GALDELIO.Core.IContracts.ObjectType type = keyValuePair.Value;
                    switch (type) {
                        case GALDELIO.Core.IContracts.ObjectType.ONePhase:
                            // The phase list is fetched lazily and at most once per call, so a
                            // call holding no phases never queries the phase model.
                            if (phaseObjs == null) {
                                phaseObjs = myPhaseModel.GetPhases(false);
                            }
                            if (phaseObjs != null) {
                                // A new descriptor is built from the ID only to find its position;
                                // IndexOf relies on the descriptor's equality, and a phase not in
                                // the list gets index -1.
                                GALDELIO.Core.OCC.Common.PhaseDescriptorObject phaseObj = new GALDELIO.Core.OCC.Common.PhaseDescriptorObject(keyValuePair.Key);
                                // Dictionary.Add throws if the same key is added twice; each key
                                // of the input dictionary is unique, so this cannot happen here.
                                indexes.Add(keyValuePair.Key, phaseObjs.IndexOf(phaseObj));
                                // If the phase list came back null the ID stays in remainingIDs
                                // and falls through to the base provider instead.
                                remainingIDs.Remove(keyValuePair.Key);
                            }
                            break;

                        case GALDELIO.Core.IContracts.ObjectType.ECGTool:
                            // Only library tools are searched, so a tool outside that list gets
                            // index -1 rather than going to the base provider.
                            if (toolObjs == null) {
                                toolObjs = myToolModel.Tools(GALDELIO.Core.UI.OperationTools.LibraryTools);
                            }
                            if (toolObjs != null) {
                                GALDELIO.Core.OCC.Common.ToolDescriptorObject toolObj = new GALDELIO.Core.OCC.Common.ToolDescriptorObject(keyValuePair.Key);
                                indexes.Add(keyValuePair.Key, toolObjs.IndexOf(toolObj));
                                remainingIDs.Remove(keyValuePair.Key);
                            }
                            break;

                        case GALDELIO.Core.IContracts.ObjectType.EToolPathProfile:
                            // Toolpath profiles below a phase are ordered by their processing order, all others by their sorted index.
                            if (parentObjType == ObjectType.ONePhase) {
                                indexes.Add(keyValuePair.Key, myToolpathModel.GetProcessingOrderValue(keyValuePair.Key));
                                remainingIDs.Remove(keyValuePair.Key);
                            }
                            else {
                                // Outside a phase the profile is placed by its sorted position, so
                                // the same profile can sit at different indexes under different
                                // parents.
                                indexes.Add(keyValuePair.Key, myToolpathModel.GetSortedIndex(keyValuePair.Key));
                                remainingIDs.Remove(keyValuePair.Key);
                            }
                            break;
                    }
                }
            }

            // Also called when the input is empty, so the base provider sees every ID this class
            // did not handle; its results are merged, and a key present in both would make Add
            // throw.
            IDictionary<int, int> remainingIndexes = base.GetNodeIndexes(remainingIDs, theParentID);
            if (remainingIndexes != null && remainingIndexes.Count > 0) {
                foreach (KeyValuePair<int, int> keyValuePair in remainingIndexes) {
                    indexes.Add(keyValuePair.Key, keyValuePair.Value);
                }
            }
            return indexes;
        }

        /// <summary>
        /// Provides the text of the currently selected node in the data view.
        /// </summary>
        /// <param name="theObjectID">The identifier of the DocumentObject which is added to the tree.</param>
        /// <param name="theObjectType">The ObjectType of the DocumentObject which is added to the tree.</param>
        /// <returns>The title of the currenty selected node.</returns>
        public override string GetNodeText(int theObjectID, GALDELIO.Core.IContracts.ObjectType theObjectType) {

            // The base text is kept and, for phases only, prefixed with the phase order.
            string text = base.GetNodeText(theObjectID, theObjectType);

            if (theObjectType == ObjectType.ONePhase) {
                System.Collections.Generic.IList<GALDELIO.Core.OCC.Common.PhaseDescriptorObject> phaseObjs = myPhaseModel.GetPhases(false);
                // Assumes GetPhases does not return null here, unlike GetNodeIndexes which checks
                // it.
                int indexOfObj = phaseObjs.IndexOf(new GALDELIO.Core.OCC.Common.PhaseDescriptorObject(theObjectID));
                if (indexOfObj >= 0) {
                    // Example: a phase with Order 2 and base text "Milling" shows as "2. Milling";
                    // a phase not found keeps the plain base text.
                    text = phaseObjs[indexOfObj].Order.ToString() + ". " + text;
                }
            }
            return text;
        }

        /// <summary>
        /// Gets the name of the image to show beside the node title.
        /// </summary>
        /// <param name="theObjectID">The identifier of the object which is added to the tree.</param>
        /// <param name="theObjectType">The type of the object which is added to the tree.</param>
        /// <returns>The name of the image to show beside the node title, or string.Empty if there is no image found.</returns>
        public override string GetNodeImageKey(int theObjectID, GALDELIO.Core.IContracts.ObjectType theObjectType) {

            // tool needs another image than other objects
            if (theObjectType == GALDELIO.Core.IContracts.ObjectType.ECGTool) {
                string classID = myToolModel.GetClassID(theObjectID);
                // Tools without a class ID, and class IDs that map to no case below, fall back to
                // the base image.
                if (!string.IsNullOrEmpty(classID)) {

                    StandardTools toolType = StandardToolIDs.ClassIDToTool(classID);
                    switch (toolType) {
                        case StandardTools.mill_universal:
                            return "TreeView_Universal_Cutter";

                        case StandardTools.millCutter_pcb:
                            return "TreeView_MicroCutter";

                        case StandardTools.mill_30:
                        case StandardTools.mill_10:
                        case StandardTools.mill_06:
                            return "TreeView_End_Mill_RF";

                        case StandardTools.mill_24:
                        case StandardTools.mill_20:
                        case StandardTools.mill_16:
                        case StandardTools.mill_12:
                            return "TreeView_End_Mill";

                        case StandardTools.mill_08:
                        case StandardTools.mill_16_4:
                            return "TreeView_End_Mill_lang";

                        case StandardTools.router_3:
                        case StandardTools.router_2:
                            return "TreeView_Contour_Router";

                        case StandardTools.drill_3_35:
                        case StandardTools.drill_3_50:
                        case StandardTools.drill_4_00:
                        case StandardTools.drill_4_50:
                        case StandardTools.drill_5_00:
                        case StandardTools.drill_5_50:
                        case StandardTools.drill_6_00:
                        case StandardTools.drill_6_50:
                        case StandardTools.drill_7_00:
                        case StandardTools.drill_7_50:
                        case StandardTools.drill_8_00:
                        case StandardTools.drill_8_50:
                        case StandardTools.drill_0_10:
                        case StandardTools.drill_0_15:
                        case StandardTools.drill_0_20:
                        case StandardTools.drill_0_30:
                        case StandardTools.drill_0_50:
                        case StandardTools.drill_0_70:
                        case StandardTools.drill_0_90:
                        case StandardTools.drill_1_10:
                        case StandardTools.drill_1_20:
                        case StandardTools.drill_1_50:
                        case StandardTools.drill_2_00:
                        case StandardTools.drill_2_50:
                        case StandardTools.drill_3_00:
                        case StandardTools.drill_0_40:
                            return "TreeView_Spiral_Drill";
                        default:
                            break;
                    }
                }
            }
            // Non-tool objects and unmatched tool kinds always take the base provider's image.
            return base.GetNodeImageKey(theObjectID, theObjectType);
        }

        #region Private Members

        #region Members

        private GALDELIO.Core.OCC.Common.PhaseModel myPhaseModel;
        private GALDELIO.Core.OCC.Common.ToolModel myToolModel;
        private GALDELIO.Pritalio.OCC.Algo.ToolpathModelExt myToolpathModel;
        private GALDELIO.Core.OCC.Common.ApertureListModel myAperModel;
        #endregion

        #endregion

    }
}
