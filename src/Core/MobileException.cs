using System;

namespace QuateRio.Mobile.Core
{
    /// <summary>
    /// An error that the mobile user interface is able to handle; database errors are wrapped in it.
    /// </summary>
    [Serializable()]
    public class MobileException : Exception
    {
        public MobileException(string message) : base(message) { }

        public MobileException(string message, Exception innerException) : base(message, innerException) { }
    }
}
