using System;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// Enum containing all results of the SettingsDatabase.
    /// </summary>
    [ComVisible(false)]
    public enum SettingsResult
    {
        /// <summary>
        /// ok is 0; every other value is a failure or a fallback case, so callers should compare
        /// against ok.
        /// </summary>
        ok = 0,
        serializer_not_set = 1,
        settings_already_exist = 2,
        settings_dont_exist = 3,
        section_doesnt_exist = 4,
        key_doesnt_exist = 5,
        wrong_type = 6,
        xml_serialization_failed = 7,
        xml_deserialization_failed = 8,
        /// <summary>
        /// Values 9 and 10 report that data was read from a default or backup source, not from the
        /// main data.
        /// </summary>
        xml_deserialization_from_default = 9,
        xml_deserialization_from_bak = 10,

        // Name under which 025 reads the same result.
        OK = ok
    }
}
