/*
 * Argument checks that throw: Guard.ThrowIf hands out one shared, stateless guard, and each check
 * is an extension method on IGuard. A check throws when its named condition holds and returns
 * otherwise.
 */
using System;
using System.IO;

namespace TelbeRen.ValiFrame.Base.Utilities
{
    /// <summary> What Guard.ThrowIf checks; the checks are extension methods, so each part can add its own. </summary>
    public interface IGuard
    {
    }

    /// <summary> Argument checks that throw: Guard.ThrowIf.IsFalse(condition), ... </summary>
    public static class Guard
    {
        private sealed class ThrowingGuard : IGuard
        {
        }

        public static IGuard ThrowIf { get; } = new ThrowingGuard();
    }

    /// <summary> The checks of Guard.ThrowIf. </summary>
    public static class GuardExtensions
    {
        public static void IsFalse(this IGuard guard, bool condition)
        {
            // Throws when condition is false: IsFalse(x > 0) passes for x = 1.
            if (!condition) throw new ArgumentException("The condition does not hold.");
        }

        public static void IsNull(this IGuard guard, object value)
        {
            // The exception always names the parameter "value", not the caller's argument.
            if (value == null) throw new ArgumentNullException(nameof(value));
        }

        public static void OutOfRange(this IGuard guard, int value, int minimum, int maximum, string name)
        {
            // Both bounds are inclusive: with 0 and 10, 10 passes and 11 throws.
            if (value < minimum || value > maximum)
                throw new ArgumentOutOfRangeException(name, value, name + " must lie between " + minimum + " and " + maximum);
        }

        public static void OutOfRange(this IGuard guard, int value, int minimum, int maximum, string name, string message)
        {
            if (value < minimum || value > maximum)
                throw new ArgumentOutOfRangeException(name, value, message);
        }

        public static void FileDoesNotExist(this IGuard guard, string path)
        {
            // A directory path also throws, as File.Exists returns false for it.
            if (!File.Exists(path)) throw new FileNotFoundException("File not found: " + path, path);
        }
    }
}
