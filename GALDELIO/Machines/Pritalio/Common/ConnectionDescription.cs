namespace GALDELIO.Machines.Pritalio.Common {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>Class defining a connection type together with a port id</summary>
    [ComVisible(false)]
    public class ConnectionDescription {
        /// <summary>
        /// A port id of -1 means no port has been set; ToString then cannot produce a COM name.
        /// </summary>
        private ConnectionType m_TypeOfConnection;
        private int m_PortId;

        /// <summary>the type of connection to use</summary>
        public ConnectionType TypeOfConnection {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return m_TypeOfConnection;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                m_TypeOfConnection = value;
            }
        }

        /// <summary>the target port id</summary>
        public int PortId {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return m_PortId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                m_PortId = value;
            }
        }

        /// <summary>Default constructor</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConnectionDescription() {
            m_TypeOfConnection = ConnectionType.UNKNOWN;
            m_PortId = -1;
        }

        /// <summary>To set a specific connection type only - all other properties will be default</summary>
        /// <param name="theType">the type of the connection</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConnectionDescription(ConnectionType theType) {
            m_TypeOfConnection = theType;
            m_PortId = -1;
        }

        /// <summary>To set a specific connection type only - all other properties will be default</summary>
        /// <param name="theType">the type of the connection</param>
        /// <param name="thePortId">the id of the port</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConnectionDescription(ConnectionType theType, int thePortId) {
            m_TypeOfConnection = theType;
            m_PortId = thePortId;
        }

        /// <summary>Copy constructor</summary>
        /// <param name="theDescription">the description to copy values from</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConnectionDescription(ConnectionDescription.Immutable theDescription) {
            m_TypeOfConnection = theDescription.TypeOfConnection;
            m_PortId = theDescription.PortId;
        }

        /// <summary>String representation of the current connection description</summary>
        /// <returns>the string representation</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() {
            string Result = null;
            switch (m_TypeOfConnection) {
            case ConnectionType.COM:
                if (m_PortId >= 0) {
                    // PortId is zero-based while COM names start at 1, so port id 0 prints as
                    // "COM1".
                    Result = string.Format("COM{0}", m_PortId + 1);
                }
                break;
            case ConnectionType.USB:
                Result = "USB";
                break;
            case ConnectionType.UNKNOWN:
                Result = "Unknown";
                break;
            case ConnectionType.VIRTUAL:
                Result = "Virtual";
                break;
            }

            // Also covers COM without a valid port and any connection type not handled by the
            // switch.
            if (string.IsNullOrEmpty(Result)) {
                return "Invalid Description";
            }

            return Result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ConnectionDescription DeepCopy() {
            // The object initializer can set the private fields because it runs inside the same
            // class.
            return new ConnectionDescription() {
                m_PortId = m_PortId,
                m_TypeOfConnection = m_TypeOfConnection
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj) {
            // Equality is delegated to Immutable, so a ConnectionDescription and an Immutable with
            // the same type and port compare as equal.
            return new Immutable(this).Equals(obj);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode() {
            // Matches Equals: both the mutable and the immutable form produce the same hash for
            // the same values.
            return new Immutable(this).GetHashCode();
        }

        /// <summary>Getter for immutable representation of the class</summary>
        /// <returns>the immutable representation</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Immutable GetImmutable() {
            return new Immutable(this);
        }

        /// <summary>immutable representation of the class</summary>
        public class Immutable {
            private readonly ConnectionType m_TypeOfConnection;
            private readonly int m_PortId;

            /// <summary>the type of connection to use</summary>
            public ConnectionType TypeOfConnection {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get {
                    return m_TypeOfConnection;
                }
            }

            /// <summary>the target port id</summary>
            public int PortId {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get {
                    return m_PortId;
                }
            }

            /// <summary>Default constructor</summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Immutable() {
                m_TypeOfConnection = ConnectionType.UNKNOWN;
                m_PortId = -1;
            }

            /// <summary>To set a specific connection type only - all other properties will be default</summary>
            /// <param name="theType">the type of the connection</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Immutable(ConnectionType theType) {
                m_TypeOfConnection = theType;
                m_PortId = -1;
            }

            /// <summary>To set a specific connection type only - all other properties will be default</summary>
            /// <param name="theType">the type of the connection</param>
            /// <param name="thePortId">the id of the port</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Immutable(ConnectionType theType, int thePortId) {
                m_TypeOfConnection = theType;
                m_PortId = thePortId;
            }

            /// <summary>Copy constructor</summary>
            /// <param name="theDescription">the description to copy values from</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Immutable(ConnectionDescription theDescription) {
                m_TypeOfConnection = theDescription.TypeOfConnection;
                // Reads the private field directly; the nested class has access to it, and it
                // gives the same value as PortId.
                m_PortId = theDescription.m_PortId;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool Equals(object obj) {
                // Accepts either an Immutable or a mutable ConnectionDescription; anything else,
                // null included, is unequal.
                Immutable TheConnectionDescriptionImmutable = obj as Immutable;
                if (TheConnectionDescriptionImmutable == null) {
                    ConnectionDescription TheConnection = obj as ConnectionDescription;
                    if (TheConnection != null) {
                        TheConnectionDescriptionImmutable = new Immutable(TheConnection);
                    }
                }

                // Equal only when both the port id and the connection type match.
                return TheConnectionDescriptionImmutable != null && TheConnectionDescriptionImmutable.PortId == PortId && TheConnectionDescriptionImmutable.TypeOfConnection == TypeOfConnection;
            }

            /// <summary>
            /// Example: type value 1 with port id 1 gives 2^1 * 3^2 = 18; all ids below 0 use
            /// exponent 0. Large port ids overflow the double-to-int cast, which only makes hashes
            /// collide and does not affect equality.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override int GetHashCode() {
                // 2^TypeOfConnection * 3^max(0, PortId + 1)
                return (int)(Math.Pow(2, (int)m_TypeOfConnection)
                    * Math.Pow(3, Math.Max(0, m_PortId + 1)));
            }
        }
    }
}
