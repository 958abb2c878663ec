/*
 * Declares the tool suite's logging contract with five severity levels. Each level takes a message
 * plus an optional source line and member, and has a second overload that takes the member alone.
 * Debug also has an overload that takes an HTTP response.
 */
namespace Honeywell.DRABEBEX.ToolSuite.Logging
{
    /// <summary>
    /// Logger of the tool suite. lineNumber and member label where a message comes from.
    /// </summary>
    public interface ILogger
    {
        void Debug(string message, int lineNumber = 0, string member = null);

        void Debug(string message, string member);

        void Debug(System.Net.Http.HttpResponseMessage response);

        void Info(string message, int lineNumber = 0, string member = null);

        void Info(string message, string member);

        void Warn(string message, int lineNumber = 0, string member = null);

        void Warn(string message, string member);

        void Error(string message, int lineNumber = 0, string member = null);

        void Error(string message, string member);

        void Fatal(string message, int lineNumber = 0, string member = null);

        void Fatal(string message, string member);
    }
}
