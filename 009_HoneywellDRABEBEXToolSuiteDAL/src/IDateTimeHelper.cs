using System;

namespace Honeywell.DRABEBEX.ToolSuite.DAL
{
    /// <summary>
    /// Injectable clock. Converters take UTC time from it instead of reading the system clock.
    /// </summary>
    public interface IDateTimeHelper
    {
        /// <summary>
        /// Gets the current UTC date time.
        /// </summary>
        /// <returns>UTC Date Time</returns>
        DateTimeOffset UtcNow();
    }
}
