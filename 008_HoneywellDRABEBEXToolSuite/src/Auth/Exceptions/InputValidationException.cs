using System;

namespace Honeywell.DRABEBEX.ToolSuite.Auth.Exceptions
{
    /// <summary>
    /// Thrown when a token fails the length or character check.
    /// </summary>
    public class InputValidationException : Exception
    {
        public InputValidationException(string message) : base(message)
        {
        }
    }
}
