namespace GALDELIO.Core.OCC.Common
{
    using GALDELIO.Core.Utility;

    /// <summary>
    /// Descriptor object for phase objects.
    /// </summary>
    public class PhaseDescriptorObject : BaseDescriptorObject
    {
        #region Constructor & Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PhaseDescriptorObject"/> class.
        /// </summary>
        /// <param name="theID">The ID.</param>
        public PhaseDescriptorObject(int theID)
            : base(theID, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PhaseDescriptorObject"/> class.
        /// </summary>
        /// <param name="theID">The ID.</param>
        /// <param name="theName">Name of the phase.</param>
        /// <param name="theTechnology">The technology id.</param>
        /// <param name="theOrder">The order.</param>
        /// <param name="theLinked">The theLinked.</param>
        /// <param name="theIsMirrored">if set to <c>true</c> [theIsMirrored].</param>
        /// <param name="theIsDataPhase">if set to <c>true</c> [theIsDataPhase].</param>
        public PhaseDescriptorObject(int theID, string theName, int theTechnology, int theOrder, int theLinked, bool theIsMirrored, bool theIsDataPhase)
            : base(theID, theName)
        {
            // Order, Technology and LinkedID are stored as given with no range checks; the ID-only
            // constructor leaves them at 0 and both flags false.
            Technology = theTechnology;
            Order = theOrder;
            LinkedID = theLinked;
            IsMirrored = theIsMirrored;
            IsDataPhase = theIsDataPhase;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the phase order.
        /// </summary>
        /// <value>The order.</value>
        public int Order
        {
            get
            {
                return myOrder;
            }
            set
            {
                myOrder = value;
            }
        }
 
        /// <summary>
        /// Gets or sets the technology id.
        /// </summary>
        /// <value>The technology id.</value>
        public int Technology
        {
            get
            {
                return myTechnology;
            }
            set
            {
                myTechnology = value;
            }
        }
         
        /// <summary>
        /// Gets or sets the ID of the linked phase.
        /// </summary>
        /// <value>The linked ID.</value>
        public int LinkedID
        {
            get
            {
                return myLinked;
            }
            set
            {
                myLinked = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether phase is mirrored
        /// </summary>
        /// <value>True if phase is mirrored. False otherwise.</value>
        public bool IsMirrored
        {
            get
            {
                return myIsMirrored;
            }
            set
            {
                myIsMirrored = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether phase is marked as 'data'.
        /// </summary>
        /// <value>True if phase is marked as 'data'. False otherwise.</value>
        public bool IsDataPhase
        {
            get
            {
                return myIsDataPhase;
            }
            set
            {
                myIsDataPhase = value;
            }
        }

        #endregion

        #region Member data

        /// <summary>
        /// The order inside phases.
        /// </summary>
        private int myOrder;

        /// <summary>
        /// The chosen technology
        /// </summary>
        private int myTechnology;

        /// <summary>
        /// The linked phase
        /// </summary>
        private int myLinked;

        /// <summary>
        /// Flag "IsMirrored"
        /// </summary>
        private bool myIsMirrored;

        /// <summary>
        /// Flag "IsDataPhase"
        /// </summary>
        private bool myIsDataPhase;

        #endregion
    }
}
