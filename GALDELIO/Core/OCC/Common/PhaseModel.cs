/*
 * Answers phase questions for the document. The toolpath overloads fill in false for the omitted
 * flags. One check reports whether moving toolpaths between phases can change their orientation,
 * and another renumbers phase orders so that repeated values become distinct, writing each change
 * back through SetOrder.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.OCC.Common
{
    /// <summary>
    /// Provides a view model for phases.
    /// </summary>
    public partial class PhaseModel : BaseModel
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PhaseModel"/> class.
        /// </summary>
        /// <param name="doc">The doc.</param>
        public PhaseModel(OccDocument doc) : base(doc)
        {
            
        }

        #endregion
 
        public IList<int> GetToolpaths(int thePhaseID, bool theIsDoSorting)
        {
            return GetToolpaths(thePhaseID, theIsDoSorting, false);
        }

        public IList<int> GetToolpaths(int thePhaseID)
        {
            return GetToolpaths(thePhaseID, false);
        }

        public bool CheckToolpathOrientaionCanChanged(int theNewPhaseID, int thePrevPhaseID)
        {

            IList<int> functionIDs = null;
            // Cleared first, so a false result leaves no message from an earlier call.
            myErrorMessage = string.Empty;

            // The same phase or a change in mirroring counts as a possible orientation change, but
            // the result is true only when the new phase already holds toolpaths, and the message
            // carries their count.
            if ((theNewPhaseID == thePrevPhaseID) || (GetIsMirrored(theNewPhaseID) != GetIsMirrored(thePrevPhaseID)))
            {
                functionIDs = GetToolpaths(theNewPhaseID);
                if (functionIDs.Count > 0)
                {
                    myErrorMessage = string.Format(
                        TranslationController.tr("MSG_ISMIRROR_CAN_CHANGE_TOOLPATH_ORIENTAION", this), 
                        functionIDs.Count);
                    return true;
                }
            }
            return false;
        }

        public bool CheckPhaseOrders()
        {
            IList<PhaseDescriptorObject> descriptorList = null;
            PhaseDescriptorObject descriptor;
            PhaseDescriptorObject prevDescriptor = null;

            Dictionary<int, bool> orderCheckList = null;
            bool isCheck = false;
            int shift = 0;

            descriptorList = GetPhases(false);
            if (descriptorList != null)
            {
                int descriptorCount = descriptorList.Count;
                orderCheckList = new Dictionary<int, bool>(descriptorCount);
                for (int i = 0; i < descriptorCount; i++)
                {
                    // The current phase's Order is read from the descriptor list loaded at the
                    // start, so the shifts applied in earlier iterations are added to it.
                    prevDescriptor = descriptorList[i];
                    int currentOrder = prevDescriptor.Order + shift;
                    if (orderCheckList.ContainsKey(currentOrder))
                    {
                        isCheck = true;
                        // Example with orders 1, 2, 2, 3: at i = 2, order 2 is already seen, so
                        // the last two phases are set to 3 and 4, shift becomes 1 and 3 is
                        // recorded; at i = 3, loaded order 3 plus shift gives 4, which is new.
                        for (int j = i; j < descriptorCount; j++)
                        {
                            descriptor = descriptorList[j];
                            SetOrder(descriptor.ID, descriptor.Order + shift + 1);
                        }
                        shift++;
                        currentOrder++;
                    }

                    // Only the keys matter, because the dictionary records which orders are
                    // already taken.
                    orderCheckList[currentOrder] = false;
                }

            }

            return isCheck;
        }
    }
}
