using System;

/// <summary>
/// Table of the program's hidden strings, read by index. The table itself is not part of these
/// sources, so every read fails.
/// </summary>
internal static class ResourceStrings
{
    public static string GetString(int index)
    {
        throw new NotSupportedException("La table des chaînes (ResourceStrings, index " + index + ") ne fait pas partie de ces sources.");
    }
}
