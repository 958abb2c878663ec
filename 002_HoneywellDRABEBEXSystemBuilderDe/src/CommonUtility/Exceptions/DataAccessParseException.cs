/*
 * A DataAccessException subtype with only message and inner-exception state, so a catch of
 * DataAccessException also receives it.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility
{
    using System;

    [Serializable]
    public class DataAccessParseException : DataAccessException
    {
        public DataAccessParseException()
        {
        }

        public DataAccessParseException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Wrap the exception that was raised while reading, so its details stay in InnerException.
        /// </summary>
        public DataAccessParseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
