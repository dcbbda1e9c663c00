/*
 * Converts any value to its string form without risking a null dereference: both extensions return
 * null for a null receiver, and otherwise return the value's own ToString result.
 */
using System;

namespace Extensions
{ 
    internal static class ObjectExtensions
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static String ToStringOrNull(this object value)
        {
            return value?.ToString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static String EnumToStringOrNull(this Enum value)
        {
            return value?.ToString();
        }

    }
}
