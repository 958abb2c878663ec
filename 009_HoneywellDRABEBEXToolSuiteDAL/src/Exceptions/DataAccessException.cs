/*
 * Exception for data-access failures with the four standard constructors, including the protected
 * one that serialization uses. The other DataAccess exceptions derive from Exception directly, so
 * catching this type does not catch them.
 */
using System;
using System.Runtime.Serialization;

namespace Honeywell.DRABEBEX.ToolSuite.DAL.Exceptions
{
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

        public DataAccessException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        protected DataAccessException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
    }
}
