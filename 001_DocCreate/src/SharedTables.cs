/*
 * Two static string-keyed integer dictionaries that any code in the assembly can read or replace.
 */
using System.Collections.Generic;

internal class SharedTables
{
    internal static Dictionary<string, int> Lookup;

    internal static Dictionary<string, int> Parameters;
}
