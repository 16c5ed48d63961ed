/*
 * Supplies the tree view's per-node ordering, text, color and icon for phase, tool and toolpath
 * objects, and leaves every other object to the base provider. Four models are created without a
 * document and only get one through the Document setter, so that setter has to run before the
 * query methods can return real results. GetNodeIndexes orders phases and library tools by their
 * position in the model lists, and toolpaths by processing order or sorted index. Whatever it does
 * not place goes to the base. The text, color and icon queries look up the object type first and
 * step in only for the types they handle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.CPro2DBase.UI
{
    public class DataViewNodeTextProvider : DataViewController.DefaultNodePropertiesProvider
    {

        /// <summary>
        /// Source of the phase list, used both to order phase nodes and to number their text.
        /// </summary>
        protected PhaseModel myPhaseModel;

        protected ToolModel myToolModel;

        protected ToolpathModelExt myToolpathModel;

        protected ApertureListModel myAperModel;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public DataViewNodeTextProvider()
            : base()
        {
            // Each model starts with a null document; the Document setter hands over the real one
            // later.
            myPhaseModel = new PhaseModel(null);
            myToolModel = new ToolModel(null);
            myToolpathModel = new ToolpathModelExt(null);
            myAperModel = new ApertureListModel(null, "");
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Set the document
        /// </summary>
        public override IDocument Document
        {
            set
            {
                // A value that is not an OccDocument yields null here, so the models lose their
                // document while the base still receives the original value.
                OccDocument occDocument = value as OccDocument;
                base.Document = value;
                myPhaseModel.Document = occDocument;
                myToolModel.Document = occDocument;
                myToolpathModel.Document = occDocument;
                myAperModel.Document = occDocument;
            }
        }

        /// <summary>
        /// Sets the indexes of the passed object ids within the tree filled by the SetData method.
        /// </summary>
        /// <param name="theObjectIDs">IDs of the objects for which to set the index.</param>
        /// <param name="theParentID">The ID of the parent object of the passed objects.</param>
        /// <returns>The passed index dictionary, with the index of the passed IDs set.</returns>
        public override IDictionary<int, int> GetNodeIndexes(IDictionary<int, ObjectType> theObjectIDs, int theParentID)
        {
            // The result maps object ID to index. notSortedObjects starts as a copy of the input
            // and drops each ID handled below, so only the leftovers reach the base provider.
            IDictionary<int, int> aRetVal = new Dictionary<int, int>();
            IDictionary<int, ObjectType> notSortedObjects = new Dictionary<int, ObjectType>(theObjectIDs);

            if ((theObjectIDs != null) && (theObjectIDs.Count > 0))
            {
                // The phase and tool lists are fetched at most once per call, on the first object
                // that needs them, and reused for the rest.
                IList<PhaseDescriptorObject> phases = null;
                IList<ToolDescriptorObject> tools = null;
                // The parent's type decides which ordering applies to toolpaths.
                ObjectType parentType = Document.GetObjectType(theParentID);
                foreach (KeyValuePair<int, ObjectType> id in theObjectIDs)
                {
                    switch (id.Value)
                    {
                        case ObjectType.PhaseCategory:
                            if (phases == null)
                            {
                                phases = myPhaseModel.GetPhases(false);
                            }

                            if (phases != null)
                            {
                                PhaseDescriptorObject phase = new PhaseDescriptorObject(id.Key);
                                // IndexOf returns -1 when no list entry equals a descriptor built
                                // from this ID, so an unmatched phase still gets an entry, with
                                // index -1.
                                aRetVal.Add(id.Key, phases.IndexOf(phase));
                                notSortedObjects.Remove(id.Key);
                            }

                            break;
                        case ObjectType.Tool:
                            if (tools == null)
                            {
                                // Only library tools are searched, so a tool outside that list
                                // gets index -1.
                                tools = myToolModel.Tools(OperationTools.LibraryTools);
                            }

                            if (tools != null)
                            {
                                ToolDescriptorObject tool = new ToolDescriptorObject(id.Key);
                                aRetVal.Add(id.Key, tools.IndexOf(tool));
                                notSortedObjects.Remove(id.Key);
                            }

                            break;
                        case ObjectType.Toolpath:
                            // Under a phase, toolpaths follow their processing order: an order of
                            // 3 gives index 3, while 0 or a negative value becomes -1. Under any
                            // other parent the model's sorted index is used.
                            if (parentType == ObjectType.PhaseCategory)
                            {
                                int order = myToolpathModel.GetProcessingOrderValue(id.Key);
                                aRetVal.Add(id.Key, (order > 0) ? order : -1);
                                notSortedObjects.Remove(id.Key);
                            }
                            else
                            {
                                aRetVal.Add(id.Key, myToolpathModel.GetSortedIndex(id.Key));
                                notSortedObjects.Remove(id.Key);
                            }

                            break;
                    }
                }
            }

            // Objects of other types, and phases or tools whose list came back null, are indexed
            // by the base. Their IDs were never added above, so adding them here does not clash
            // with earlier keys.
            IDictionary<int, int> defaultIndices = base.GetNodeIndexes(notSortedObjects, theParentID);
            if ((defaultIndices != null) && (defaultIndices.Count > 0))
            {
                foreach (KeyValuePair<int, int> id in defaultIndices)
                {
                    aRetVal.Add(id.Key, id.Value);
                }
            }

            return aRetVal;
        }

        /// <summary>
        /// Returns a string which should be displayed in the tree-node created for the passed object id.
        /// </summary>
        /// <param name="theObjectID">ID of the object for which the node text should be gotten.</param>
        /// <returns>Text to use for the node of the passed object ID.</returns>
        public override string GetNodeText(int theObjectID)
        {
            ObjectType objType = UILogicController.Document.GetObjectType(theObjectID);

            // The base text comes first. A phase with Order 2 and base text "Milling" is shown as
            // "2. Milling".
            string nodeText = base.GetNodeText(theObjectID);

            if (objType == ObjectType.PhaseCategory)
            {
                IList<PhaseDescriptorObject> phases = myPhaseModel.GetPhases(false);
                int pos = phases.IndexOf(new PhaseDescriptorObject(theObjectID));
                // A phase missing from the list keeps the plain base text.
                if (pos >= 0)
                {
                    var ph = phases[pos];
                    nodeText = ph.Order + ". " + nodeText;
                }
            }

            return nodeText;
        }

        /// <summary>
        /// Method returns the specific color of objects
        /// </summary>
        /// <param name="theCurrentColor">the current default color</param>
        /// <param name="theObjectID">object id</param>
        /// <returns>the special color</returns>
        public override Color ChangeNodeColor(Color theCurrentColor, int theObjectID)
        {
            ObjectType objType = Document.GetObjectType(theObjectID);
            // For a toolpath the current color is ignored: a deactivated one is gray, any other is
            // black.
            if (objType == ObjectType.Toolpath)
            {
                bool active = myToolpathModel.IsDeactivated(theObjectID);
                return active ? Color.Gray : Color.Black;
            }
            return base.ChangeNodeColor(theCurrentColor, theObjectID);
        }

        /// <summary>
        /// Get the name of the image which belongs to an object item.
        /// </summary>
        /// <param name="theObjectID">Id of the desired object item.</param>
        /// <returns>Specified image name.</returns>
        public override string GetNodeImageKey(int theObjectID)
        {
            ObjectType objType = UILogicController.Document.GetObjectType(theObjectID);

            // The tool icon depends on the tool type. A type not listed here falls through to the
            // base image key.
            if (objType == ObjectType.Tool)
            {
                ToolType toolType = myToolModel.GetToolType(theObjectID);

                switch (toolType)
                {
                    case ToolType.Drilling:
                    case ToolType.PlatedDrilling:
                        return "DrillingIcon";
                    case ToolType.UniversalCutter:
                    case ToolType.MicroCutter:
                    case ToolType.EndMill:
                        return "MillingIcon";
                    case ToolType.ContourRouter:
                        return "ContourRouterIcon";
                    case ToolType.Laser:
                        return "LaserIcon";
                    case ToolType.Dispenser:
                        return "DispenserIcon";
                    case ToolType.Camera:
                        return "CameraIcon";
                    case ToolType.Probe:
                        return "ProbeIcon";
                    case ToolType.Marker:
                        return "MarkerIcon";
                    case ToolType.Engraver:
                        return "EngravingIcon";
                    default:
                        break;
                }
            }

            // The phases node gets its own fixed icon.
            if (objType == ObjectType.Phases)
            {
                return "PhasesIcon";
            }

            return base.GetNodeImageKey(theObjectID);
        }

        #endregion

    }
}
