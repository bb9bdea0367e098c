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
        public static void WriteIfEnabled(LogCategory category, string source, string format, params object[] args)
        {
            Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}: {3}", DateTime.Now, category, source, string.Format(format, args));
        }

        public static void WriteExceptionCatch(string source, Exception exception)
        {
            WriteIfEnabled(LogCategory.Error, source, "{0}: {1}", exception.GetType().Name, exception.Message);
        }
    }
}
