/*
 * Exception type with the usual message and inner-exception constructors plus the protected
 * constructor that serialization calls; it extends Exception directly rather than
 * DataAccessException, so handlers for that type miss it.
 */
using System;
using System.Runtime.Serialization;

namespace Honeywell.DRABEBEX.ToolSuite.DAL.Exceptions
{
    [Serializable]
    public class DataAccessMultipleIdException : Exception
    {
        public DataAccessMultipleIdException()
        {

        }

        public DataAccessMultipleIdException(string message)
            : base(message)
        {

        }

        public DataAccessMultipleIdException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        protected DataAccessMultipleIdException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
    }
}
