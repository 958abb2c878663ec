/*
 * Exception type with parameterless, message and message-plus-inner constructors and a protected
 * serialization constructor; it derives straight from Exception, so code catching
 * DataAccessException will not intercept it.
 */
using System;
using System.Runtime.Serialization;

namespace Honeywell.DRABEBEX.ToolSuite.DAL.Exceptions
{
    [Serializable]
    public class DataAccessOperationFailedException : Exception
    {
        public DataAccessOperationFailedException()
        {

        }

        public DataAccessOperationFailedException(string message)
            : base(message)
        {

        }

        public DataAccessOperationFailedException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        protected DataAccessOperationFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
    }
}
