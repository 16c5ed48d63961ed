namespace GALDELIO.Core.OCC.Common
{
    using System.Collections.Generic;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.OCC.UnmanagedCommon;

    public partial class PhaseModel
    {
        private const string KeyTechnology = "Technology";
        private const string KeyOrder = "Order";
        private const string KeyLinked = "Linked";
        private const string KeyMirrored = "IsMirrored";
        private const string KeyDataPhase = "IsDataPhase";
        private const string KeyDeactivated = "IsDeactivated";

        /// <summary>
        /// Creates a phase; it is ordered after the phases there are.
        /// </summary>
        /// <returns>ID of the new phase, InvalidID without a valid document.</returns>
        public int CreatePhase(string theName, int theTechnology, bool theIsMirrored, bool theIsDataPhase)
        {
            if (!checkModelValidity())
            {
                return InvalidID;
            }
            int order = Document.GetObjects(ObjectType.PhaseObject).Count;
            int id = Document.CreateObject(ObjectType.PhaseObject, theName);
            NativeObject phase = Document.Native.GetObject(id);
            setValue(phase, KeyTechnology, theTechnology);
            setValue(phase, KeyOrder, order);
            setValue(phase, KeyLinked, InvalidID);
            setValue(phase, KeyMirrored, theIsMirrored ? 1 : 0);
            setValue(phase, KeyDataPhase, theIsDataPhase ? 1 : 0);
            return id;
        }

        /// <summary>
        /// Gets the descriptors of all phases, by their order when theIsSorted is set, else in
        /// creation order.
        /// </summary>
        public IList<PhaseDescriptorObject> GetPhases(bool theIsSorted)
        {
            var result = new List<PhaseDescriptorObject>();
            if (!checkModelValidity())
            {
                return result;
            }
            foreach (int id in Document.GetObjects(ObjectType.PhaseObject))
            {
                NativeObject phase = Document.Native.GetObject(id);
                result.Add(new PhaseDescriptorObject(id, phase.Name, getValue(phase, KeyTechnology, 0), getValue(phase, KeyOrder, 0),
                    getValue(phase, KeyLinked, InvalidID), getValue(phase, KeyMirrored, 0) != 0, getValue(phase, KeyDataPhase, 0) != 0));
            }
            if (theIsSorted)
            {
                // A stable sort, so phases of equal order keep their creation order.
                var sorted = new List<PhaseDescriptorObject>(result);
                result.Sort((a, b) => a.Order != b.Order ? a.Order.CompareTo(b.Order) : sorted.IndexOf(a).CompareTo(sorted.IndexOf(b)));
            }
            return result;
        }

        /// <summary>
        /// Gets the toolpaths assigned to a phase, by ID when theIsDoSorting is set; deactivated
        /// toolpaths only when theIsWithDeactivated is set.
        /// </summary>
        public IList<int> GetToolpaths(int thePhaseID, bool theIsDoSorting, bool theIsWithDeactivated)
        {
            var result = new List<int>();
            if (getObject(thePhaseID, ObjectType.PhaseObject) == null)
            {
                return result;
            }
            foreach (int id in Document.Native.GetLinked(LinkPhase, thePhaseID))
            {
                if (theIsWithDeactivated || getValue(Document.Native.GetObject(id), KeyDeactivated, 0) == 0)
                {
                    result.Add(id);
                }
            }
            if (theIsDoSorting)
            {
                result.Sort();
            }
            return result;
        }

        /// <summary>
        /// Assigns a toolpath to a phase.
        /// </summary>
        /// <returns>true if and only if both exist.</returns>
        public bool AssignToolpathToPhase(int theToolpathID, int thePhaseID)
        {
            if (getObject(thePhaseID, ObjectType.PhaseObject) == null)
            {
                return false;
            }
            NativeObject toolpath = getObject(theToolpathID, ObjectType.ToolpathObject);
            if (toolpath == null)
            {
                return false;
            }
            setLink(toolpath, LinkPhase, thePhaseID);
            return true;
        }

        /// <summary>
        /// Takes a toolpath out of its phase.
        /// </summary>
        /// <returns>true if and only if the toolpath was in a phase.</returns>
        public bool RemoveToolpathFromPhase(int theToolpathID)
        {
            NativeObject toolpath = getObject(theToolpathID, ObjectType.ToolpathObject);
            if (toolpath == null || toolpath.GetLink(LinkPhase) == InvalidID)
            {
                return false;
            }
            setLink(toolpath, LinkPhase, InvalidID);
            return true;
        }

        /// <summary>
        /// Gets the phase of a toolpath; InvalidID when it is in none.
        /// </summary>
        public int GetPhaseOfToolpath(int theToolpathID)
        {
            NativeObject toolpath = getObject(theToolpathID, ObjectType.ToolpathObject);
            return toolpath == null ? InvalidID : toolpath.GetLink(LinkPhase);
        }

        /// <summary>
        /// Gets whether a phase works on the mirrored side.
        /// </summary>
        public bool GetIsMirrored(int thePhaseID)
        {
            return getValue(getObject(thePhaseID, ObjectType.PhaseObject), KeyMirrored, 0) != 0;
        }

        /// <summary>
        /// Gets the order of a phase; InvalidID for an unknown phase.
        /// </summary>
        public int GetOrder(int thePhaseID)
        {
            return getValue(getObject(thePhaseID, ObjectType.PhaseObject), KeyOrder, InvalidID);
        }

        /// <summary>
        /// Sets the order of a phase.
        /// </summary>
        /// <returns>true if and only if the phase exists.</returns>
        public bool SetOrder(int thePhaseID, int theOrder)
        {
            NativeObject phase = getObject(thePhaseID, ObjectType.PhaseObject);
            if (phase == null)
            {
                return false;
            }
            setValue(phase, KeyOrder, theOrder);
            return true;
        }
    }
}
