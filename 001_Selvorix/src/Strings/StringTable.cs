using System;

namespace Strings
{
    /// <summary>
    /// The product's hidden string table. Its strings are not part of these sources, so every
    /// lookup fails with an error that names the string's number.
    /// </summary>
    internal static class StringTable
    {
        public static string Get(int id)
        {
            throw new NotSupportedException(String.Format("Hidden string {0} is not part of these sources.", id));
        }
    }
}
