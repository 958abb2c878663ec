namespace Honeywell.DRABEBEX.ToolSuite.Auth.Services.Interfaces
{
    /// <summary>
    /// Checks an offline token against the published signing key.
    /// </summary>
    public interface IOfflineTokenValidator
    {
        bool ValidateOfflineTokenAsync(string offlineToken);

        bool IsValidOfflineToken(string offlineToken, string publicKey);
    }
}
