using System;
using System.Runtime.Serialization;

namespace Honeywell.DRABEBEX.ToolSuite.DAL.Exceptions
{
    /// <summary>
    /// ProjectConverter turns every conversion error into this type, including a null argument, and
    /// keeps the cause as the inner exception.
    /// </summary>
    [Serializable]
    public class DataAccessParseException : Exception
    {
        public DataAccessParseException()
        {

        }

        public DataAccessParseException(string message)
            : base(message)
        {

        }

        public DataAccessParseException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        protected DataAccessParseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
    }
}
