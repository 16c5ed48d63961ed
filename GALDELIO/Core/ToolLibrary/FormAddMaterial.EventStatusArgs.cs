namespace GALDELIO.Core.ToolLibrary
{
    using System;
    using System.ComponentModel;

    internal partial class FormAddMaterial
    {
        /// <summary>
        /// An object providing a status of an event. Shall be used in the
        /// event handler to indicate if the event should be handled or rejected
        /// </summary>
        public class EventStatusArgs : System.EventArgs
        {
            /// <summary>
            /// Shows a status of the event. Can be rejected by the caller to indicate
            /// that event handling had to be skipped
            /// </summary>
            public enum EventStatus
            {
                /// <summary>
                /// Undefined is the starting value and must stay distinct from both decisions,
                /// because the form treats it as "no handler answered" and leaves its state
                /// unchanged.
                /// </summary>
                Undefined,
                Rejected,
                Accepted
            };

            /// <summary>
            /// Status describing is wether the event should be handled
            /// or rejected by the caller
            /// </summary>
            private EventStatus status;

            /// <summary>
            /// Initializes a new instance of the <see cref="EventStatusArgs"/> class.
            /// Constructor used to initialize the EventStatusArgs
            /// </summary>
            public EventStatusArgs()
            {
                // Each request starts out undecided, so a handler that returns without setting
                // Status causes neither the accept path nor the reject path.
                this.Status = EventStatus.Undefined;
            }

            /// <summary>
            /// Gets or sets the current Event Status.
            /// When the EventStatus is set to Accepted, the handling of 
            /// the particular Event will be done. But if the EventStatus
            /// is set to Rejected, no further event handling will take place.
            /// </summary>
            [DefaultValue("Undefined")]
            public EventStatus Status
            {
                // Any handler in a multicast chain can overwrite the value; the form reads only
                // what the last handler left.
                get { return status; }
                set { status = value; }
            }
        }
    }
}
