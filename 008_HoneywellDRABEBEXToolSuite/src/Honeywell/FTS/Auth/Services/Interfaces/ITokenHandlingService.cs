using System;
using System.IO;
using System.IO.IsolatedStorage;

namespace Honeywell.FTS.Auth.Services.Interfaces
{
    /// <summary>
    /// Stores, reads, encrypts and decrypts the sign-in tokens.
    /// </summary>
    public interface ITokenHandlingService
    {
        void StoreIsolated(string Token, string filename);

        string ReadIsolated(string filename);

        string GetMachineGuid();

        /// <summary>
        /// Opens the token file in isolated storage under a process-wide lock and runs the action on it.
        /// </summary>
        void AccessStorage(string filename, FileMode fileMode, Action<IsolatedStorageFileStream> action);

        string EncryptToken(string offlineToken);

        string DecryptToken(string cryptedSessionKey);
    }
}
