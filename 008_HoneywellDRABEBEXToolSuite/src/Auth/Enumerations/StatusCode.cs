namespace Honeywell.DRABEBEX.ToolSuite.Auth.Enumerations
{
    /// <summary>
    /// Outcome of a sign-in or token call.
    /// </summary>
    public enum StatusCode
    {
        OK,
        Created,
        BadRequest,
        NotFound
    }
}
