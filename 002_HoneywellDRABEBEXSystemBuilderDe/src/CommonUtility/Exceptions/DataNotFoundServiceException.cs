/*
 * This derives straight from Exception, not from DataAccessException, so a catch of
 * DataAccessException never receives it and it needs its own handler.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility
{
    using System;

    [Serializable]
    public class DataNotFoundServiceException : Exception
    {
        public DataNotFoundServiceException()
        {
        }

        public DataNotFoundServiceException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The inner exception keeps the original cause.
        /// </summary>
        public DataNotFoundServiceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
