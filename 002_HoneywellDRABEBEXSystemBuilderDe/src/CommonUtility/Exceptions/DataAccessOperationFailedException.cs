/*
 * A DataAccessException subtype that adds no fields. Handlers that catch the base type receive it
 * as well, unless a catch for this type comes first.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility
{
    using System;

    [Serializable]
    public class DataAccessOperationFailedException : DataAccessException
    {
        public DataAccessOperationFailedException()
        {
        }

        public DataAccessOperationFailedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Pass the failing call's exception so that its cause is not lost.
        /// </summary>
        public DataAccessOperationFailedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
