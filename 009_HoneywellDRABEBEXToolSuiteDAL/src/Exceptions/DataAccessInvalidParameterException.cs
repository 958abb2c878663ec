/*
 * Exception that IdView.ReadQuery throws when the id is null, empty or whitespace; as a direct
 * Exception subclass it escapes handlers for DataAccessException, and the protected constructor
 * supports serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Honeywell.DRABEBEX.ToolSuite.DAL.Exceptions
{
    [Serializable]
    public class DataAccessInvalidParameterException : Exception
    {
        public DataAccessInvalidParameterException()
        {

        }

        public DataAccessInvalidParameterException(string message)
            : base(message)
        {

        }

        public DataAccessInvalidParameterException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        protected DataAccessInvalidParameterException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
    }
}
