/*
 * Holds one static string-to-integer dictionary shared within this assembly.
 */
using System.Collections.Generic;

internal class SwitchMaps
{
    internal static Dictionary<string, int> StringSwitchMap;
}
