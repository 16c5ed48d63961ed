namespace GALDELIO.Core.OCC.Common
{
    using System.Collections.Generic;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.OCC.UnmanagedCommon;

    public partial class ToolpathModel
    {
        private const string KeyDeactivated = "IsDeactivated";
        private const string KeyProcessingOrder = "ProcessingOrder";
        private const string LinkGroup = "Group";
        private const string LinkSourceLayer = "SourceLayer";

        public void AssignDocument(OccDocument theDocument)
        {
            Document = theDocument;
        }

        public void SetDocument(OccDocument theDocument)
        {
            Document = theDocument;
        }

        /// <summary>
        /// Gets the group (toolpath set) a toolpath belongs to; InvalidID when none.
        /// </summary>
        public int GetGroup(int theToolpathID)
        {
            NativeObject toolpath = checkModelValidity() ? Document.Native.GetObject(theToolpathID) : null;
            return toolpath == null ? InvalidID : toolpath.GetLink(LinkGroup);
        }

        /// <summary>
        /// A toolpath is 3D when the document holds it as a 3D toolpath.
        /// </summary>
        public bool Is3D(int theToolpathID)
        {
            return checkModelValidity() && Document.GetObjectType(theToolpathID) == ObjectType.Toolpath3DObject;
        }

        public bool IsGrouped(int theToolpathID)
        {
            return GetGroup(theToolpathID) != InvalidID;
        }

        /// <summary>
        /// Gets the toolpaths of a group (toolpath set).
        /// </summary>
        public IList<int> GetToolpaths(int theGroupID)
        {
            return checkModelValidity() ? Document.Native.GetLinked(LinkGroup, theGroupID) : new List<int>();
        }

        /// <summary>
        /// Gets the groups (toolpath sets) of the document with their names.
        /// </summary>
        public IList<BaseDescriptorObject> GetToolpathGroups()
        {
            var result = new List<BaseDescriptorObject>();
            if (checkModelValidity())
            {
                foreach (int id in Document.GetObjects(ObjectType.GroupObject))
                {
                    if (Document.Native.GetLinked(LinkGroup, id).Count > 0)
                    {
                        result.Add(new BaseDescriptorObject(id, Document.GetObjectName(id)));
                    }
                }
            }
            return result;
        }

        public bool IsDeactivated(int theToolpathID)
        {
            return getValue(getObject(theToolpathID, ObjectType.ToolpathObject), KeyDeactivated, 0) != 0;
        }

        public bool SetIsDeactivated(int theToolpathID, bool theIsDeactivated)
        {
            NativeObject toolpath = getObject(theToolpathID, ObjectType.ToolpathObject);
            if (toolpath == null)
            {
                return false;
            }
            setValue(toolpath, KeyDeactivated, theIsDeactivated ? 1 : 0);
            return true;
        }

        /// <summary>
        /// Gets the algorithm object that made a toolpath; InvalidID when none.
        /// </summary>
        public int GetAlgorithm(int theToolpathID)
        {
            NativeObject toolpath = getObject(theToolpathID, ObjectType.ToolpathObject);
            return toolpath == null ? InvalidID : toolpath.GetLink(LinkAlgo);
        }

        /// <summary>
        /// Gets the layer a toolpath was made from; InvalidID when none.
        /// </summary>
        public int GetSourceLayer(int theToolpathID)
        {
            NativeObject toolpath = getObject(theToolpathID, ObjectType.ToolpathObject);
            return toolpath == null ? InvalidID : toolpath.GetLink(LinkSourceLayer);
        }

        /// <summary>
        /// Gets the value a toolpath is ordered by when processed; its ID unless one was set.
        /// </summary>
        public int GetProcessingOrderValue(int theToolpathID)
        {
            return getValue(getObject(theToolpathID, ObjectType.ToolpathObject), KeyProcessingOrder, theToolpathID);
        }

        /// <summary>
        /// Gets the place of a toolpath in its phase's sorted toolpaths; InvalidID when it is in none.
        /// </summary>
        public int GetSortedIndex(int theToolpathID)
        {
            PhaseModel phases = new PhaseModel(Document);
            int phase = phases.GetPhaseOfToolpath(theToolpathID);
            return phase == InvalidID ? InvalidID : phases.GetToolpaths(phase, true, true).IndexOf(theToolpathID);
        }

        #region Processing order the toolpath order operations set
        /// <summary>
        /// Sets the value a toolpath is ordered by when processed; false when there is no such toolpath.
        /// </summary>
        public bool SetProcessingOrderValue(int theToolpathID, int theValue)
        {
            NativeObject toolpath = getObject(theToolpathID, ObjectType.ToolpathObject);
            if (toolpath == null)
            {
                return false;
            }
            setValue(toolpath, KeyProcessingOrder, theValue);
            return true;
        }
        #endregion
    }
}
