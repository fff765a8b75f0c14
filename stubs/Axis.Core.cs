// Stand-in for the Axis.Core library: only the members that AcsConfig calls.
namespace Axis.Core.Contracts
{
    using System;

    /// <summary>
    /// Checks the preconditions of a call.
    /// </summary>
    public static class Asserter
    {
        /// <summary>
        /// Throws when the precondition does not hold.
        /// </summary>
        public static void Requires(bool condition)
        {
            if (!condition)
            {
                throw new InvalidOperationException("A precondition was not met.");
            }
        }
    }
}

namespace Axis.Core.Logging
{
    using System;

    /// <summary>
    /// Writes log messages to the standard output.
    /// </summary>
    public static class Log
    {
        public static void Info(string message)
        {
            Console.WriteLine("INFO " + message);
        }
    }
}

namespace Axis.Core.DependencyInjection
{
    using System;

    /// <summary>
    /// Marks a class that the container creates once.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SingleInstanceAttribute : Attribute
    {
    }
}
