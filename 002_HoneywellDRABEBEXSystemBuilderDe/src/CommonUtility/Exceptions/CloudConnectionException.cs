/*
 * A distinct exception type that a caller can catch apart from other failures; it carries only the
 * message and inner exception that Exception itself provides.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility.Exceptions
{
    using System;

    /// <summary>
    /// Marked serializable like its base; it declares no fields, so nothing beyond the base state
    /// is stored.
    /// </summary>
    [Serializable]
    public class CloudConnectionException : Exception
    {
        public CloudConnectionException()
        {
        }

        public CloudConnectionException(string message)
            : base(message)
        {
        }

        public CloudConnectionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
