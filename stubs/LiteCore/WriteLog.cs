// Stand-in for the embedded database's log (not served here): the Sync domain's error level,
// written to standard error.
namespace Couchbase.Lite.Internal.Logging
{
    public static class WriteLog
    {
        public static readonly LogTo To = new LogTo();
    }

    public sealed class LogTo
    {
        public readonly DomainLogger Sync = new DomainLogger("Sync");
    }

    public sealed class DomainLogger
    {
        private readonly string _domain;

        public DomainLogger(string domain)
        {
            _domain = domain;
        }

        public void E(string tag, string format, params object[] args)
        {
            Console.Error.WriteLine($"ERROR) {_domain} {tag}: {string.Format(format, args)}");
        }

        public void E(string tag, string message, Exception e)
        {
            Console.Error.WriteLine($"ERROR) {_domain} {tag}: {message} ({e})");
        }
    }
}
