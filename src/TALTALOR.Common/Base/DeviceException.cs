namespace TALTALOR.Common.Base
{
    using System;

    /// <summary>
    /// A device failure, carrying the error code it gives.
    /// </summary>
    public class DeviceException : Exception
    {
        public DeviceException(string message, int errorCode)
            : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }
    }
}
