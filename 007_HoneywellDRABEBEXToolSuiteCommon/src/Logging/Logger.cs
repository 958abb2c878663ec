/*
 * Adapts the tool suite's ILogger to Microsoft.Extensions.Logging. Every overload funnels into
 * Write, which maps Info to Information and Fatal to Critical. Write then logs one structured
 * entry with Member, Line and Message placeholders under a single category.
 */
namespace Honeywell.DRABEBEX.ToolSuite.Logging
{
    using Microsoft.Extensions.Logging;

    /// <summary>
    /// Tool-suite logger writing through Microsoft.Extensions.Logging.
    /// </summary>
    public class Logger : ILogger
    {
        /// <summary>
        /// Created once in the constructor under the category "ToolSuite", so every entry carries
        /// that category whichever class logs it.
        /// </summary>
        private readonly Microsoft.Extensions.Logging.ILogger logger;

        public Logger(ILoggerFactory loggerFactory)
        {
            this.logger = loggerFactory.CreateLogger("ToolSuite");
        }

        public void Debug(string message, int lineNumber = 0, string member = null) => this.Write(LogLevel.Debug, message, lineNumber, member);

        public void Debug(string message, string member) => this.Write(LogLevel.Debug, message, 0, member);

        /// <summary>
        /// A null response logs a null message instead of throwing. HttpResponseMessage.ToString
        /// gives the status line and headers, not the body content.
        /// </summary>
        public void Debug(System.Net.Http.HttpResponseMessage response) => this.Write(LogLevel.Debug, response?.ToString(), 0, null);

        public void Info(string message, int lineNumber = 0, string member = null) => this.Write(LogLevel.Information, message, lineNumber, member);

        public void Info(string message, string member) => this.Write(LogLevel.Information, message, 0, member);

        public void Warn(string message, int lineNumber = 0, string member = null) => this.Write(LogLevel.Warning, message, lineNumber, member);

        public void Warn(string message, string member) => this.Write(LogLevel.Warning, message, 0, member);

        public void Error(string message, int lineNumber = 0, string member = null) => this.Write(LogLevel.Error, message, lineNumber, member);

        public void Error(string message, string member) => this.Write(LogLevel.Error, message, 0, member);

        public void Fatal(string message, int lineNumber = 0, string member = null) => this.Write(LogLevel.Critical, message, lineNumber, member);

        public void Fatal(string message, string member) => this.Write(LogLevel.Critical, message, 0, member);

        private void Write(LogLevel level, string message, int lineNumber, string member)
        {
            // Placeholders are filled by position, so the argument order must stay member,
            // lineNumber, message. For example, Warn("disk low") with no member renders as
            // "(null):0 disk low".
            this.logger.Log(level, "{Member}:{Line} {Message}", member, lineNumber, message);
        }
    }
}
