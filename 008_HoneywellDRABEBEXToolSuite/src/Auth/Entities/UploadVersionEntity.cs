/*
 * Result of a version upload: a success flag and a message.
 */
namespace Honeywell.DRABEBEX.ToolSuite.Auth.Entities
{
    public class UploadVersionEntity
    {
        public bool isSuccess { get; set; }
        public string Message { get; set; }
    }
}
