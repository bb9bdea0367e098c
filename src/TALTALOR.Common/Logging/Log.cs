namespace TALTALOR.Common.Logging
{
    using System;

    public enum LogCategory
    {
        Detailed,
        DetailFunc,
        Error,
        Info
    }

    /// <summary>
    /// The equipment log. Nothing turns a category off, so every entry is written:
    /// one line with time, category, source and message, to the console's error stream.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Writes the entry; a message given with no arguments is written as it is, braces and all.
        /// </summary>
        public static void WriteIfEnabled(LogCategory category, string source, string format, params object[] args)
        {
            string message = args.Length == 0 ? format : string.Format(format, args);
            Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}: {3}", DateTime.Now, category, source, message);
        }

        public static void WriteExceptionCatch(string source, Exception exception)
        {
            WriteIfEnabled(LogCategory.Error, source, "{0}: {1}", exception.GetType().Name, exception.Message);
        }
    }
}
