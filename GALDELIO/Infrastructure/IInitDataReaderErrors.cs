/*
 * Static registry that hands out consecutive integer error codes, each with a description. The
 * codes are assigned while the type's static fields initialize. get_ErrCode wraps a registered
 * code in a CErrCode, and get_Description looks up its text.
 */
using System;
using System.Collections.Generic;
using DeviceError;

namespace Infrastructure
{
    /// <summary>
    /// Error codes and descriptions of the initialization data reader
    /// </summary>
    public class IInitDataReaderErrors
    {
        /// <summary>
        /// These two fields must stay above the AddDescription initializers. Static initializers
        /// run in textual order, and AddDescription needs both fields already set.
        /// </summary>
        private static int m_NextValue = 0;
        private static Dictionary<int, string> m_mapDesc = new Dictionary<int, string>();
        /// <summary>
        /// The codes follow declaration order: READ is 0, LOAD 1, VERSION 2 and INVALID 3.
        /// </summary>
        private static int m_INIT_DATA_READ = AddDescription("Errors while parsing the initialization data");
        private static int m_INIT_DATA_LOAD = AddDescription("Errors while loading the initialization data");
        private static int m_INIT_DATA_VERSION = AddDescription("Unsupported version of initialization data");
        private static int m_INIT_DATA_INVALID = AddDescription("Invalid initialization data");

        public static DeviceError.CErrCode get_ErrCode(int code)
        {
            // An unregistered code, for example 4, throws ArgumentException instead of producing a
            // CErrCode.
            if (!m_mapDesc.ContainsKey(code))
            {
                throw new ArgumentException();
            }
            DeviceError.CErrCode errCode = new DeviceError.CErrCode(code, "IInitDataReader");
            return errCode;
        }

        public static string get_Description(int code)
        {
            try
            {
                // An unknown code makes the indexer throw. That exception is caught, so the caller
                // gets an empty string.
                return m_mapDesc[code];
            }
            catch (Exception)
            {
                return "";
            }
        }

        private static int AddDescription(string descr)
        {
            // The counter only ever increases, so each Add gets a fresh key.
            m_mapDesc.Add(m_NextValue, descr);
            int value = m_NextValue;
            m_NextValue = m_NextValue + 1;
            return value;
        }

        public static int INIT_DATA_READ
        {
            get { return m_INIT_DATA_READ; }
        }

        public static int INIT_DATA_LOAD
        {
            get { return m_INIT_DATA_LOAD; }
        }

        public static int INIT_DATA_VERSION
        {
            get { return m_INIT_DATA_VERSION; }
        }

        public static int INIT_DATA_INVALID
        {
            get { return m_INIT_DATA_INVALID; }
        }

        public IInitDataReaderErrors()
        {
        }
    }
}
