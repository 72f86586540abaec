// Stand-in for UnityEngine.Debug, ILogger and Logger (Unity engine): messages go to standard error
// while unityLogger.logEnabled is true.
using System;

namespace UnityEngine
{
    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;

        internal void Write(string level, object message)
        {
            if (logEnabled) Console.Error.WriteLine(level + message);
        }
    }

    public static class Debug
    {
        private static readonly Logger logger = new Logger();

        public static ILogger unityLogger => logger;

        public static void Log(object message) => logger.Write("", message);

        public static void LogWarning(object message) => logger.Write("Warning: ", message);

        public static void LogError(object message) => logger.Write("Error: ", message);

        public static void LogException(Exception exception) => logger.Write("Exception: ", exception);
    }
}
