namespace GALDELIO.Core.OCC.Common
{
    using System.Collections.Generic;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.OCC.UnmanagedCommon;

    public partial class PhaseModel
    {
        private const string KeyVisible = "IsVisible";
        private const string KeySelectable = "IsSelectable";

        /// <summary>
        /// Assigns the document the model works on.
        /// </summary>
        public void SetDocument(OccDocument theDocument)
        {
            Document = theDocument;
        }

        /// <summary>
        /// Gets the descriptor of a phase; null for an unknown phase.
        /// </summary>
        public PhaseDescriptorObject GetPhaseInfo(int thePhaseID)
        {
            foreach (PhaseDescriptorObject phase in GetPhases(false))
            {
                if (phase.ID == thePhaseID)
                {
                    return phase;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the technology (phase kind) of a phase; 0 for an unknown phase.
        /// </summary>
        public int GetTechDescriptor(int thePhaseID)
        {
            return getValue(getObject(thePhaseID, ObjectType.PhaseObject), KeyTechnology, 0);
        }

        /// <summary>
        /// Gets the kind of a phase, which is its technology.
        /// </summary>
        public int GetPhaseType(int thePhaseID)
        {
            return GetTechDescriptor(thePhaseID);
        }

        public bool SetTechDescriptor(int thePhaseID, int theTechnology)
        {
            return setPhaseValue(thePhaseID, KeyTechnology, theTechnology);
        }

        /// <summary>
        /// Gets the phases of a technology.
        /// </summary>
        public IList<int> GetPhasesByTech(int theTechnology)
        {
            var result = new List<int>();
            foreach (PhaseDescriptorObject phase in GetPhases(false))
            {
                if (phase.Technology == theTechnology)
                {
                    result.Add(phase.ID);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the phase a phase is linked to; InvalidID when it is linked to none.
        /// </summary>
        public int GetLink(int thePhaseID)
        {
            return getValue(getObject(thePhaseID, ObjectType.PhaseObject), KeyLinked, InvalidID);
        }

        public bool SetLinkTo(int thePhaseID, int theLinkedPhaseID)
        {
            return setPhaseValue(thePhaseID, KeyLinked, theLinkedPhaseID);
        }

        public bool IsMirrored(int thePhaseID)
        {
            return GetIsMirrored(thePhaseID);
        }

        public bool SetIsMirrored(int thePhaseID, bool theIsMirrored)
        {
            return setPhaseValue(thePhaseID, KeyMirrored, theIsMirrored ? 1 : 0);
        }

        public bool GetIsDataPhase(int thePhaseID)
        {
            return getValue(getObject(thePhaseID, ObjectType.PhaseObject), KeyDataPhase, 0) != 0;
        }

        public bool SetIsDataPhase(int thePhaseID, bool theIsDataPhase)
        {
            return setPhaseValue(thePhaseID, KeyDataPhase, theIsDataPhase ? 1 : 0);
        }

        /// <summary>
        /// Gets whether a phase is shown; a phase is shown until it is hidden.
        /// </summary>
        public bool GetIsVisible(int thePhaseID)
        {
            return getValue(getObject(thePhaseID, ObjectType.PhaseObject), KeyVisible, 1) != 0;
        }

        /// <summary>
        /// Gets whether the objects of a phase can be selected; a phase is selectable until it is set otherwise.
        /// </summary>
        public bool GetIsSelectable(int thePhaseID)
        {
            return getValue(getObject(thePhaseID, ObjectType.PhaseObject), KeySelectable, 1) != 0;
        }

        public bool SetIsSelectable(int thePhaseID, bool theIsSelectable)
        {
            return setPhaseValue(thePhaseID, KeySelectable, theIsSelectable ? 1 : 0);
        }

        /// <summary>
        /// Gets whether an object lies in a phase that is worked on the machine (not a data phase).
        /// </summary>
        public bool HasPhysicalPhase(int theObjectID)
        {
            NativeObject nativeObject = checkModelValidity() ? Document.Native.GetObject(theObjectID) : null;
            int phase = nativeObject == null ? InvalidID : nativeObject.GetLink(LinkPhase);
            return phase != InvalidID && !GetIsDataPhase(phase);
        }

        /// <summary>
        /// Gets the phase of a toolpath set; InvalidID when it is in none.
        /// </summary>
        public int GetPhase(int theToolpathSetID)
        {
            NativeObject nativeObject = checkModelValidity() ? Document.Native.GetObject(theToolpathSetID) : null;
            return nativeObject == null ? InvalidID : nativeObject.GetLink(LinkPhase);
        }

        /// <summary>
        /// Puts the toolpaths of a phase back into their default order. The model keeps no order
        /// of its own: the default one, by ID, is what GetToolpaths gives when asked to sort.
        /// </summary>
        public void PerformDefaultSorting(int thePhaseID)
        {
        }

        private bool setPhaseValue(int thePhaseID, string theKey, int theValue)
        {
            NativeObject phase = getObject(thePhaseID, ObjectType.PhaseObject);
            if (phase == null)
            {
                return false;
            }
            setValue(phase, theKey, theValue);
            return true;
        }
    }
}
