/*
 * A DataAccessException subtype that holds no extra data, so a handler can tell this case apart
 * only by its type and its message.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility
{
    using System;

    [Serializable]
    public class DataAccessMultipleIdException : DataAccessException
    {
        public DataAccessMultipleIdException()
        {
        }

        public DataAccessMultipleIdException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Wrapping the original exception keeps its stack trace reachable through InnerException.
        /// </summary>
        public DataAccessMultipleIdException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
