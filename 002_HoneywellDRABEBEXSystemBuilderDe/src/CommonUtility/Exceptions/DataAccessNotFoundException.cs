/*
 * A DataAccessException subtype with the three usual constructors, so callers can catch it alone
 * or through its base type.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility
{
    using System;

    [Serializable]
    public class DataAccessNotFoundException : DataAccessException
    {
        public DataAccessNotFoundException()
        {
        }

        public DataAccessNotFoundException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The inner exception keeps the underlying cause for logging.
        /// </summary>
        public DataAccessNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
