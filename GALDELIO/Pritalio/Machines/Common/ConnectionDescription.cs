/*
 * Describes a machine connection as a connection type plus a port number, where -1 marks no port.
 * The mutable ConnectionDescription and its nested read-only Immutable snapshot convert into each
 * other through their constructors and GetImmutable. Their Equals overrides accept either type, so
 * a description and a snapshot with the same type and port compare equal in both directions.
 * Hashing is passed from the mutable class to the snapshot, so both give the same hash code for
 * the same values. ToString turns the pair into a display label and falls back to "undefined"
 * where no label is produced.
 */
using System;
using System.Runtime.InteropServices;
//-----------------------------------------------------------------------------

namespace GALDELIO.Pritalio.Machines.Common
{
    [ComVisible(false)]
    public class ConnectionDescription
    {
        #region private members

        private ConnectionType m_TypeOfConnection;
        /// <summary>
        /// -1 means no port and is the value set by the constructors that take no port number.
        /// </summary>
        private int m_PortId;

        #endregion //--

        #region  public members

        public ConnectionType TypeOfConnection
        {
            get { return m_TypeOfConnection; }
            set { m_TypeOfConnection = value; }
        } //--

        public int PortId
        {
            get { return m_PortId; }
            set { m_PortId = value; }
        } //--

        public ConnectionDescription()
        {
            m_TypeOfConnection = ConnectionType.UNKNOWN;
            m_PortId = -1;
        } //--

        public ConnectionDescription(ConnectionType theType)
        {
            m_PortId = -1;
            m_TypeOfConnection = theType;
        } //--

        public ConnectionDescription(ConnectionType theType, int thePortId)
        {
            m_TypeOfConnection = theType;
            m_PortId = thePortId;
        } //--

        /// <summary>
        /// Copies the snapshot's type and port; a null snapshot throws a NullReferenceException
        /// when its properties are read.
        /// </summary>
        public ConnectionDescription(Immutable theDescription)
        {
            m_TypeOfConnection = theDescription.TypeOfConnection;
            m_PortId = theDescription.PortId;
        } //--

        public override string ToString()
        {
            string aResult = null;
            switch (TypeOfConnection)
            {
                case ConnectionType.UNKNOWN:
                    aResult = "unknown";
                    break;
                case ConnectionType.COM:
                    // Ports are stored zero-based and shown one-based, so port 0 prints as COM1; a
                    // COM connection with a negative port gets no label and prints as undefined.
                    if (m_PortId >= 0)
                    {
                        aResult = string.Format("COM{0}", m_PortId + 1);
                    }
                    break;
                case ConnectionType.USB:
                    aResult = TypeOfConnection.ToString();
                    break;
                // Ethernet connections set no label, so they print as undefined, as do enum values
                // not listed here.
                case ConnectionType.ETHERNET:
                    break;
                case ConnectionType.VIRTUAL:
                    aResult = "emulated machine";
                    break;
                default:
                    break;
            }

            if (string.IsNullOrEmpty(aResult))
            {
                return "undefined";
            }
            else
            {
                return aResult;
            }
        } //--

        /// <summary>
        /// Both fields are value types, so the copy shares no state with this instance.
        /// </summary>
        internal ConnectionDescription DeepCopy()
        {
            ConnectionDescription aDescription = new ConnectionDescription();
            aDescription.m_PortId = m_PortId;
            aDescription.m_TypeOfConnection = m_TypeOfConnection;
            return aDescription;
        } //--

        /// <summary>
        /// Wraps a ConnectionDescription argument in a snapshot so one comparison handles both
        /// argument types; null or any other type returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            ConnectionDescription.Immutable aVariable = null;
            var aDescription = obj as ConnectionDescription;

            if (null != aDescription)
            {
                aVariable = new ConnectionDescription.Immutable(aDescription);
            }
            else
            {
                aVariable = obj as ConnectionDescription.Immutable;
            }

            if (aVariable != null)
            {
                return aVariable.TypeOfConnection == TypeOfConnection && aVariable.PortId == this.PortId;
            }
            else
            {
                return false;
            }
        } //--

        /// <summary>
        /// Uses the same type and port that Equals compares, so equal instances hash alike;
        /// changing either property after the instance is used as a hash key changes its hash.
        /// </summary>
        public override int GetHashCode()
        {
            return new ConnectionDescription.Immutable(this).GetHashCode();
        } //--

        public ConnectionDescription.Immutable GetImmutable()
        {
            return new ConnectionDescription.Immutable(this);
        }
        #endregion //--

        #region public classes

        public class Immutable
        {
            private readonly ConnectionType m_TypeOfConnection;
            private readonly int m_PortId;

            public ConnectionType TypeOfConnection
            {
                get { return m_TypeOfConnection; }
            } //--

            public int PortId
            {
                get { return m_PortId; }
            } //--

            #region constructors

            public Immutable()
            {
                m_TypeOfConnection = ConnectionType.UNKNOWN;
                m_PortId = -1;
            } //--

            public Immutable(ConnectionType theType)
            {
                m_TypeOfConnection = theType;
                m_PortId = -1;
            } //--

            public Immutable(ConnectionType theType, int thePortId)
            {
                m_TypeOfConnection = theType;
                m_PortId = thePortId;
            } //--

            public Immutable(ConnectionDescription theDescription)
            {
                m_TypeOfConnection = theDescription.TypeOfConnection;
                m_PortId = theDescription.m_PortId;
            }
            #endregion //--

            /// <summary>
            /// Mirrors the outer class's Equals, so a snapshot and a description compare the same
            /// way from either side.
            /// </summary>
            public override bool Equals(object obj)
            {
                ConnectionDescription.Immutable aVariable = null;
                var aDescription = obj as ConnectionDescription;

                if (null != aDescription)
                {
                    aVariable = new ConnectionDescription.Immutable(aDescription);
                }
                else
                {
                    aVariable = obj as ConnectionDescription.Immutable;
                }

                if (aVariable != null)
                {
                    return aVariable.TypeOfConnection == TypeOfConnection && aVariable.PortId == this.PortId;
                }
                else
                {
                    return false;
                }
            } //--

            public override int GetHashCode()
            {
                // Raises 2 to the enum's numeric value and 3 to the port plus one, clamped at
                // zero; a type value of 1 with port 2 gives 2 × 27 = 54, and every port of -1 or
                // below gives exponent 0.
                return (int)(Math.Pow(2, (int)m_TypeOfConnection) * Math.Pow(3, Math.Max(0, m_PortId + 1)));
            }
        }

        #endregion //--

    }

} //-- NAMESPACE
//-----------------------------------------------------------------------------
