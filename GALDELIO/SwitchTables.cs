/*
 * Two static string-to-int dictionaries shared across the program; each stays null until assigned.
 */
using System.Collections.Generic;

internal class SwitchTables
{
    internal static Dictionary<string, int> FirstTable;
    internal static Dictionary<string, int> SecondTable;
}
