/*
 * Exception type offering the standard constructor set; the protected SerializationInfo
 * constructor restores instances under runtime serialization, and as a direct Exception subclass
 * it is not caught by DataAccessException handlers.
 */
using System;
using System.Runtime.Serialization;

namespace Honeywell.DRABEBEX.ToolSuite.DAL.Exceptions
{
    [Serializable]
    public class DataAccessNotFoundException : Exception
    {
        public DataAccessNotFoundException()
        {

        }

        public DataAccessNotFoundException(string message)
            : base(message)
        {

        }

        public DataAccessNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        protected DataAccessNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
    }
}
