using GALDELIO.Core.IContracts;
using System.Collections.Generic;

namespace GALDELIO.Core.UI.Common
{
    /// <summary>
    /// This access controller keeps the availability of views and operations regardless of the user level
    /// </summary>
    public class VirtualAccessController : AccessController
    {
        /// <summary>
        /// Any int is accepted as an operation id, with no range check.
        /// </summary>
        private Dictionary<int, bool> myOperationsAvailability;
        private Dictionary<ViewType, bool> myViewsAvailability;

        /// <summary>Starts with every view and operation unavailable; it reads no preferences.</summary>
        public VirtualAccessController() : base(null)
        {
            myOperationsAvailability = new Dictionary<int, bool>();
            myViewsAvailability = new Dictionary<ViewType, bool>();
        }

        /// <summary>
        /// Gets the view's availability
        /// </summary>
        public override bool IsViewValid(ViewType theViewType)
        {
            bool aValue = false;

            // TryGetValue sets the out value to false when the view was never set, so an unset
            // view reads as unavailable.
            myViewsAvailability.TryGetValue(theViewType, out aValue);
            return aValue;
        }

        /// <summary>
        /// Gets the view's availability
        /// </summary>
        public override bool IsViewValid(ViewType theViewType, string theUserLevel)
        {
            // The user level is ignored, so every level sees the same availability for a view.
            return IsViewValid(theViewType);
        }

        /// <summary>
        /// Indicates if an operation is valid
        /// </summary>
        public override bool IsOperationValid(int theOperationID)
        {
            bool aValue = false;

            // A missing id leaves the out value false, so an operation never set counts as
            // unavailable.
            myOperationsAvailability.TryGetValue(theOperationID, out aValue);
            return aValue;
        }

        /// <summary>
        /// Indicates if an operation is valid
        /// </summary>
        public override bool IsOperationValid(int theOperationID, string theUserLevel)
        {
             // The user level is ignored; one availability per operation id covers all levels.
             return IsOperationValid(theOperationID);
        }

        /// <summary>
        /// Sets the view's availability
        /// </summary>
        public override void SetViewValid(ViewType theViewType, bool theIsValid, string theUserLevel)
        {
            // The indexer adds or overwrites, so the last call wins whatever level was passed.
            myViewsAvailability[theViewType] = theIsValid;
        }

        /// <summary>
        /// Sets the view's availability
        /// </summary>
        public override void SetViewValid(ViewType theViewType, bool theIsValid)
        {
            myViewsAvailability[theViewType] = theIsValid;
        }

        /// <summary>
        /// Sets the specified operation valid.
        /// </summary>
        public override void SetOperationValid(int theOperationId, bool theIsValid, string theUserLevel)
        {
            // The user level is ignored; setting the same id again overwrites the earlier value.
            myOperationsAvailability[theOperationId] = theIsValid;
        }

        /// <summary>
        /// Sets the specified operation valid.
        /// </summary>
        public override void SetOperationValid(int theOperationId, bool theIsValid)
        {
            myOperationsAvailability[theOperationId] = theIsValid;
        }
    }
}
