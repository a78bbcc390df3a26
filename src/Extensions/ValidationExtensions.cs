using System;
using System.Runtime.CompilerServices;
using NLog;


namespace CaltaRia.Extensions
{
    /// <summary>
    /// Provides extension methods for validation tasks.
    /// </summary>
    public static class ValidationExtensions
    {
        /// <summary>
        /// One shared logger for all extension calls, named after this class rather than the
        /// caller.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Throws an <see cref="ArgumentNullException"/> if the object is null.
        /// </summary>
        /// <param name="obj">The object to check.</param>
        /// <param name="memberName">The name of the member being checked.</param>
        public static void ThrowIfNull<T>(this T obj, string memberName = "")
            where T : class
        {
            if (obj == null)
                throw new ArgumentNullException(memberName);
        }

        /// <summary>
        /// Throws an <see cref="ArgumentException"/> if the value is true.
        /// </summary>
        /// <param name="value">The value to evaluate.</param>
        /// <param name="memberName">The name of the member being evaluated.</param>
        public static void ThrowIfTrue(this bool value, [CallerMemberName] string memberName = "")
        {
            // The caller's member name becomes the exception message, not a parameter name.
            if (value) throw new ArgumentException(memberName);
        }

        /// <summary>
        /// Throws an <see cref="ArgumentException"/> if the value is false.
        /// </summary>
        /// <param name="value">The value to evaluate.</param>
        /// <param name="memberName">The name of the member being evaluated.</param>
        public static void ThrowIfFalse(this bool value, [CallerMemberName] string memberName = "")
        {
            (!value).ThrowIfTrue(memberName);
        }

        /// <summary>
        /// Logs a warning message if the object is null.
        /// </summary>
        /// <param name="obj">The object to check.</param>
        /// <param name="memberName">The name of the member being checked.</param>
        /// <param name="callerMemberName">The name of the caller member.</param>
        /// <param name="sourceFilePath">The source file path of the caller.</param>
        /// <param name="sourceLineNumber">The source line number of the caller.</param>
        /// <returns>True if the object is null; otherwise, false.</returns>
        public static bool LogIfNull<T>(
            this T obj,
            string memberName = "",
            [CallerMemberName] string callerMemberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
            where T : class
        {
            // Reference check only; the caller's file, method and line are filled in by the
            // compiler attributes.
            if (obj is not null) return false;
            var message = $"Object {memberName} is null. Trace: Method \"{callerMemberName}\" in file \"{sourceFilePath}\" on line {sourceLineNumber}";

            logger.Warn(message);
            return true;
        }

        /// <summary>
        /// Throws an <see cref="ArgumentException"/> if the string is empty or whitespace.
        /// </summary>
        /// <param name="str">The string to check.</param>
        /// <param name="memberName">The name of the member being checked.</param>
        /// <returns>The input string.</returns>
        public static string ThrowIfNullOrWhiteSpace(this string str, string memberName = "")
        {
            // Null raises ArgumentNullException before the whitespace check, so the two cases stay
            // distinguishable.
            str.ThrowIfNull(memberName);
            if (string.IsNullOrWhiteSpace(str)) throw new ArgumentException("String is empty or whitespace.", memberName);
            return str;
        }
    }
}
