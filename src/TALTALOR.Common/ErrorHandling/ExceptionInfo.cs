namespace TALTALOR.Common.ErrorHandling
{
    using TALTALOR.Common.Logging;

    public static class ExceptionInfo
    {
        /// <summary>
        /// The fab host that takes the alarms is not here: the alarm, with its code, is written to the log.
        /// </summary>
        public static void SendAlarmToHost(int alarmCode)
        {
            Log.WriteIfEnabled(LogCategory.Error, "ExceptionInfo", "Alarm sent to host, code:{0}", alarmCode);
        }
    }
}
