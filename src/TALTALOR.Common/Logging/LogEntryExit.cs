namespace TALTALOR.Common.Logging
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Used as <c>using (new LogEntryExit())</c>: logs the entry to and the exit from the method that creates it.
    /// </summary>
    public sealed class LogEntryExit : IDisposable
    {
        private readonly string mMethod;

        public LogEntryExit([CallerMemberName] string method = "")
        {
            mMethod = method;
            Log.WriteIfEnabled(LogCategory.Detailed, mMethod, "Entry");
        }

        public void Dispose()
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mMethod, "Exit");
        }
    }
}
