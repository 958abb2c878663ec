/*
 * A data-access failure subtype with no state of its own. A catch of DataAccessException also
 * receives it, while a catch of this type selects only it.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility
{
    using System;

    [Serializable]
    public class DataAccessInvalidParameterException : DataAccessException
    {
        public DataAccessInvalidParameterException()
        {
        }

        public DataAccessInvalidParameterException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the original cause as InnerException instead of losing it when the exception is
        /// rethrown under this type.
        /// </summary>
        public DataAccessInvalidParameterException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
