/*
 * Hands out sequential integer error codes for the IP manager and stores a readable description
 * for each. AddDescription assigns the numbers while the static fields are initialized in
 * declaration order, which gives NOERR 0, INTERFACE_REQ_REQUIRES_INIT 1, INVALID_REFERENCE 2,
 * MEMORY_ERROR 3, IMG_SIZE_TOO_SMALL 4, IMG_SIZE_TOO_BIG 5 and UNKNOWN_ERROR 6. get_ErrCode wraps
 * a known code in a CErrCode named after IIPManager, and get_Description returns its text.
 */
using System;
using System.Collections.Generic;

namespace ValmeVan
{
    using DeviceError;

    public class IIPManagerErrors
    {
        /// <summary>
        /// These must be declared before the m_IPMAN fields. Static initializers run top to bottom,
        /// and AddDescription uses both fields.
        /// </summary>
        static int m_NextValue = 0;
        static Dictionary<int, String> m_mapDesc = new Dictionary<int, string>();

        // Error codes of interface IIPManager
        public static int IPMAN_NOERR { get { return m_IPMAN_NOERR; } }
        public static int IPMAN_INTERFACE_REQ_REQUIRES_INIT { get { return m_IPMAN_INTERFACE_REQ_REQUIRES_INIT; } }
        public static int IPMAN_INVALID_REFERENCE { get { return m_IPMAN_INVALID_REFERENCE; } }
        public static int IPMAN_MEMORY_ERROR { get { return m_IPMAN_MEMORY_ERROR; } }
        public static int IPMAN_IMG_SIZE_TOO_SMALL { get { return m_IPMAN_IMG_SIZE_TOO_SMALL; } }
        public static int IPMAN_IMG_SIZE_TOO_BIG { get { return m_IPMAN_IMG_SIZE_TOO_BIG; } }
        public static int IPMAN_UNKNOWN_ERROR{ get { return m_IPMAN_UNKNOWN_ERROR; } }

        /// <summary>
        /// The order of these lines fixes the numeric codes. Adding a line in the middle shifts
        /// every later value.
        /// </summary>
        static int m_IPMAN_NOERR = AddDescription("No error");
        static int m_IPMAN_INTERFACE_REQ_REQUIRES_INIT = AddDescription("IP manager: This interface will be exposed only after initalization!");
        static int m_IPMAN_INVALID_REFERENCE = AddDescription("IP manager: Invalid reference error");
        static int m_IPMAN_MEMORY_ERROR = AddDescription("IP manager memory error");
        static int m_IPMAN_IMG_SIZE_TOO_SMALL = AddDescription("IP manager: Image size too small");
        static int m_IPMAN_IMG_SIZE_TOO_BIG = AddDescription("IP manager: Image size too big");
        static int m_IPMAN_UNKNOWN_ERROR = AddDescription("Unknown IP manager error");

        public static CErrCode get_ErrCode(int code)
        {
            if (!m_mapDesc.ContainsKey(code))
            {
                // Any code not in the map, for example 7 or -1, throws ArgumentException here.
                throw new ArgumentException();
            }
            return new CErrCode(code, typeof(IIPManager).Name);
        }

        public static String get_Description(int code)
        {
            try
            {
                // An unknown code throws KeyNotFoundException, which the catch below turns into an
                // empty string.
                return m_mapDesc[code];
            }
            catch(Exception)
            {
                return "";
            }
        }

        static int AddDescription( String descr)
        {
            m_mapDesc.Add(m_NextValue, descr);
            // Returns the number just used and then advances the counter, so successive calls
            // yield 0, 1, 2 and so on.
            return m_NextValue++;
        }
    }
}
