/*
 * The base type of the data-access exceptions that follow. Catching it also catches each of them,
 * because all of them derive from it.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility
{
    using System;

    [Serializable]
    public class DataAccessException : Exception
    {
        public DataAccessException()
        {
        }

        public DataAccessException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Pass the underlying failure here so that its type and stack trace stay reachable through
        /// InnerException.
        /// </summary>
        public DataAccessException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
