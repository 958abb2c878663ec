using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Honeywell.FTS.Auth.Services.Interfaces;
using Honeywell.FTS.Auth.Services;
using System.Runtime.Versioning;
using Microsoft.Win32;

namespace Honeywell.FTS.Auth.Services
{

    /// <summary>
    /// Handles all authentication token functionalities here.
    /// </summary>
    public class TokenHandlingService : ITokenHandlingService
    {
        /// <summary>
        /// Registry path under HKLM that holds the machine identifier used as extra entropy for
        /// token encryption.
        /// </summary>
        private const string location = @"SOFTWARE\Microsoft\Cryptography";
        private const string name = @"MachineGuid";
        /// <summary>
        /// One lock shared by every instance, so that all token file reads and writes in this
        /// process happen one at a time.
        /// </summary>
        private static readonly object AccessLockObject = new object();

        /// <summary>
        /// Stores the generated tokens into local system isolated storage.
        /// </summary>
        /// <param name="Token">Generated token for storage</param>
        /// <param name="filename">Filename set to store the token</param>
        public void StoreIsolated(string Token, string filename)
        {
            // FileMode.Create truncates an existing file, so each store replaces the previous
            // token with that name.
            AccessStorage(filename, FileMode.Create, (isoStream) =>
            {
                using (StreamWriter writer = new StreamWriter(isoStream))
                {
                    writer.Write(Token);
                }
            });
        }

        /// <summary>
        /// Reads the stored tokens from local system isolated storage.
        /// </summary>
        /// <param name="filename">Filename set to read the token</param>
        public string ReadIsolated(string filename)
        {
            string Token = "";
            // FileMode.Open throws if the file does not exist. The empty default is returned only
            // if the action never assigns.
            AccessStorage(filename, FileMode.Open, (isoStream) =>
            {
                using (StreamReader reader = new StreamReader(isoStream))
                {
                    Token = reader.ReadToEnd();
                }
            });
            return Token;
        }

        /// <summary>
        /// Function to retrieve the system's Machine Guid.
        /// </summary>
        [SupportedOSPlatform("windows")]
        public string GetMachineGuid()
        {
            // Opens the 64-bit registry view explicitly, so a 32-bit process reads the same value
            // as a 64-bit one.
            using (RegistryKey view = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (RegistryKey key = view.OpenSubKey(location))
            {
                // A missing key or value throws rather than returning a default. Encryption and
                // decryption must never run with a different or empty entropy.
                if (key == null)
                    throw new KeyNotFoundException(string.Format("Key Not Found: {0}", location));
                object value = key.GetValue(name);
                if (value == null)
                    throw new KeyNotFoundException(string.Format("Index Not Found: {0}", name));
                return value.ToString();
            }
        }

        /// <inheritdoc/>
        public void AccessStorage(string filename, FileMode fileMode, Action<IsolatedStorageFileStream> action)
        {
            bool isLockHeld = false;

            try
            {
                // Monitor.Enter with the ref flag sets isLockHeld only once the lock is actually
                // taken, so the finally block releases it only in that case.
                Monitor.Enter(AccessLockObject, ref isLockHeld);

                // The store is scoped to user, domain and assembly, so another user or another
                // assembly sees a different set of files.
                using (IsolatedStorageFile store = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Domain | IsolatedStorageScope.Assembly, null, null))
                using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(filename + ".tkn", fileMode, store))
                {
                    // The action runs while the lock is held and the stream is open. It must not
                    // call back into AccessStorage, or the stream is disposed before it returns.
                    action(isoStream);
                }
            }
            finally
            {
                if (isLockHeld)
                {
                    Monitor.Exit(AccessLockObject);
                }
            }
        }

        /// <summary>
        /// This Function is to encrypt the offline token(OAuthToken) using machineGuid to obtain a basic encryption for the token
        /// </summary>
        /// <param name="offlineToken">OAuthenticated Token</param>
        /// <returns>String:- encrypted token</returns>
        [SupportedOSPlatform("windows")]
        public string EncryptToken(string offlineToken)
        {
            string machineGuid = GetMachineGuid();
            // DPAPI with CurrentUser scope, plus the machine GUID as entropy, means only the same
            // Windows user on the same machine can decrypt. The result is Base64 so it can be
            // stored as text.
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(offlineToken), Encoding.UTF8.GetBytes(machineGuid), DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// This Function is to decrypt the token that is encrypted using machineGuid
        /// </summary>
        /// <param name="cryptedSessionKey">Encrypted token for decryption</param>
        [SupportedOSPlatform("windows")]
        public string DecryptToken(string cryptedSessionKey)
        {
            string machineGuid = GetMachineGuid();
            // Throws CryptographicException if the data came from another user or machine, or if
            // the machine GUID changed. Throws FormatException if the stored text is not Base64,
            // which includes an empty file.
            byte[] decryptedSessionKey = ProtectedData.Unprotect(Convert.FromBase64String(cryptedSessionKey), Encoding.UTF8.GetBytes(machineGuid), DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(decryptedSessionKey);
        }
    }
}
