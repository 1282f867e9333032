/*
 * Holds five shared static string-to-int dictionaries; none is created here, so each stays null
 * until something assigns it.
 */
using System.Collections.Generic;
internal sealed class LookupTables
{
internal static Dictionary<string, int> NameIndex;
internal static Dictionary<string, int> KeyIndex;
internal static Dictionary<string, int> CodeIndex;
internal static Dictionary<string, int> TextIndex;
internal static Dictionary<string, int> ValueIndex;
}
