/*
 * Holds helpers that run a delegate or a string conversion and swallow any exception it throws,
 * returning default(T) or null in its place. A further helper stringifies one object only when a
 * second one is also non-null.
 */
using System;

namespace Utilities
{
    internal static class SafeCall
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void TryInvoke(Action action)
        {
            try
            {
                action();
            }
            catch
            {
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static T TryInvokeResult<T>(Func<T> func)
        {
            try
            {
                return func();
            }
            catch
            {
                // This is null for reference types and zero for value types. A caller therefore
                // cannot tell a failure from a genuine default result.
                return default(T);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static String ToStringIfBothPresent(object o, object p)
        {
            // Only p is converted. The value of o is checked for null but otherwise never used.
            return o != null && p != null ? p.ToString() : null;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static T? ParseNullable<T>(this string text)
            where T : struct
        {
            T? result = null;

            try
            {

                // Null, empty and whitespace-only text leave the result null without calling the
                // converter.
                if (!String.IsNullOrEmpty(text) && text.Trim().Length > 0)
                {
                    var converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(T));

                    // Uses the type's registered TypeConverter, so "42" with T as int gives 42.
                    // Unparsable text throws inside the try, and the method still returns null.
                    result = (T)converter.ConvertFrom(text);
                  
                }
            }
            catch { }

            return result;
        }
    }
}
