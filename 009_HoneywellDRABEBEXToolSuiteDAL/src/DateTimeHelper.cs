/*
 * Returns the current UTC time as a DateTimeOffset behind the IDateTimeHelper interface.
 */
using System;

namespace Honeywell.DRABEBEX.ToolSuite.DAL;

public class DateTimeHelper : IDateTimeHelper
{
    public DateTimeOffset UtcNow()
    {
        return DateTimeOffset.UtcNow;
    }
}
