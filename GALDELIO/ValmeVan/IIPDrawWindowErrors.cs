/*
 * Hands out sequential integer error codes for the draw window interface and keeps a description
 * for each. Codes are created by AddDescription while the static fields are initialized in
 * declaration order, so No error is 0 and UNKNOWN_ERROR is 5. get_ErrCode turns a known code into
 * a CErrCode tagged with the interface name, and get_Description looks up the text.
 */
using System;
using System.Collections.Generic;

namespace ValmeVan
{
    using DeviceError;

    public class IIPDrawWindowErrors
    {
        /// <summary>
        /// These two fields must stay above the m_IIPDRAW fields. Static initializers run in
        /// textual order, and AddDescription needs the counter and the map to exist already.
        /// </summary>
        static int m_NextValue = 0;
        static Dictionary<int, String> m_mapDesc = new Dictionary<int, string>();

        // Error codes of interface IIPDrawWindow
        public static int IIPDRAW_NOERR { get { return m_IIPDRAW_NOERR; } }
        public static int IIPDRAW_INVALID_WINDOW { get { return m_IIPDRAW_INVALID_WINDOW; } }
        public static int IIPDRAW_NOT_READY { get { return m_IIPDRAW_NOT_READY; } }
        public static int IIPDRAW_ERROR_BUSY { get { return m_IIPDRAW_ERROR_BUSY; } }
        public static int IIPDRAW_ERROR_INIT { get { return m_IIPDRAW_ERROR_INIT; } }
        public static int IIPDRAW_UNKNOWN_ERROR { get { return m_IIPDRAW_UNKNOWN_ERROR; } }

        /// <summary>
        /// Each line takes the next number, so inserting or reordering a line renumbers every code
        /// after it.
        /// </summary>
        static int m_IIPDRAW_NOERR = AddDescription("No error");
        static int m_IIPDRAW_INVALID_WINDOW = AddDescription("MSG_IIPDRAW_INVALID_WINDOW");
        static int m_IIPDRAW_NOT_READY = AddDescription("MSG_IIPDRAW_NOT_READY");
        static int m_IIPDRAW_ERROR_BUSY = AddDescription("MSG_IIPDRAW_ERROR_BUSY");
        static int m_IIPDRAW_ERROR_INIT = AddDescription("MSG_IIPDRAW_ERROR_INIT");
        static int m_IIPDRAW_UNKNOWN_ERROR = AddDescription("MSG_IIPDRAW_UNKNOWN_ERROR");

        public static CErrCode get_ErrCode(int code)
        {
            if (!m_mapDesc.ContainsKey(code))
            {
                // A code never added, such as 6, is rejected here instead of becoming a CErrCode.
                throw new ArgumentException();
            }
            return new CErrCode(code, typeof(IIPDrawWindow).Name);
        }

        public static String get_Description(int code)
        {
            try
            {
                // A missing key throws KeyNotFoundException, which is caught so the method returns
                // an empty string instead of throwing.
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
            // The post-increment returns the current value and then advances the counter, so the
            // first call returns 0 and the next returns 1.
            return m_NextValue++;
        }
    }
}
