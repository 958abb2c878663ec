/*
 * This derives directly from Exception, outside the DataAccessException family, so it must be
 * caught by its own type or as Exception.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility
{
    using System;

    [Serializable]
    public class NullDataServiceException : Exception
    {
        public NullDataServiceException()
        {
        }

        public NullDataServiceException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Wrapping keeps the original exception's stack trace.
        /// </summary>
        public NullDataServiceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
