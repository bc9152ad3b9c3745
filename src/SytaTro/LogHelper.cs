/*
 * Extension methods on the log4net ILog that print each message to the console and also send it to
 * the log. The WARNING: and ERROR: prefixes are added on the console only. The format variants
 * pass the same format and arguments to both Console.WriteLine and log4net.
 */
using System;
using log4net;

namespace SytaTro
{
    public static class LogHelper
    {
        public static void LogInfo(this ILog log, string message)
        {
            Console.WriteLine(message);
            log.Info(message);
        }

        /// <summary>
        /// The message is always treated as a format string, even with no args, so literal braces
        /// must be doubled.
        /// </summary>
        public static void LogInfoFormat(this ILog log, string message, params object[] args)
        {
            Console.WriteLine(message, args);
            log.InfoFormat(message, args);
        }
        
        public static void LogWarning(this ILog log, string message)
        {
            Console.WriteLine("WARNING: " + message);
            log.Warn(message);
        }

        public static void LogWarningFormat(this ILog log, string message, params object[] args)
        {
            Console.WriteLine("WARNING: " + message, args);
            log.WarnFormat(message, args);
        }

        /// <summary>
        /// The console shows only the exception message, while the log receives the whole exception
        /// object.
        /// </summary>
        public static void LogError(this ILog log, Exception exception)
        {
            Console.WriteLine("ERROR: " + exception.Message);
            log.Error(exception);
        }

        public static void LogError(this ILog log, string message)
        {
            Console.WriteLine("ERROR: " + message);
            log.Error(message);
        }

        public static void LogErrorFormat(this ILog log, string message, params object[] args)
        {
            Console.WriteLine("ERROR: " + message, args);
            log.ErrorFormat(message, args);
        }
    }
}
