using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

using Couchbase.Lite.Internal.Logging;

using Microsoft.Win32.SafeHandles;

namespace Couchbase.Lite.P2P
{
    internal sealed partial class DotNetKeyPair
    {
        #region Private Methods

        /// <summary>
        /// Writes the public key as DER (SEQUENCE of modulus and exponent); false when the
        /// buffer is too small.
        /// </summary>
        private unsafe bool PublicDataKeyCallback(void* output, nint outputMaxLen, nint* outputLen)
        {
            var parameters = _rsa.ExportParameters(false);
            var integers = new MemoryStream();
            var integerWriter = new BinaryWriter(integers);
            EncodeIntegerBigEndian(integerWriter, parameters.Modulus);
            EncodeIntegerBigEndian(integerWriter, parameters.Exponent);

            var sequence = new MemoryStream();
            var writer = new BinaryWriter(sequence);
            writer.Write((byte)0x30); // SEQUENCE
            EncodeLength(writer, (int)integers.Length);
            writer.Write(integers.ToArray());
            var data = sequence.ToArray();
            if (data.Length > outputMaxLen.ToInt64()) {
                WriteLog.To.Sync.E(Tag,
                    "Buffer was not long enough to receive public key data ({0} < {1})",
                    outputMaxLen.ToInt64(), data.Length);
                return false;
            }

            *outputLen = new IntPtr(data.Length);
            Marshal.Copy(data, 0, new IntPtr(output), data.Length);
            return true;
        }

        #endregion
    }

    internal static class RSACngExtensions
    {
        private const int BCRYPT_PAD_PKCS1 = 2;

        [DllImport("ncrypt.dll")]
        private static extern unsafe int NCryptSignHash(SafeNCryptKeyHandle hKey, void* pPaddingInfo, byte[] pbHashValue,
            int cbHashValue, byte[] pbSignature, int cbSignature, out int pcbResult, int dwFlags);

        /// <summary>
        /// PKCS#1 v1.5 signature of the input as it is (no hash identifier), made inside CNG
        /// (Windows only), so the private key need not be exportable.
        /// </summary>
        public static unsafe byte[] RawSignature(this RSACng rsa, byte[] input)
        {
            var paddingInfo = IntPtr.Zero; // BCRYPT_PKCS1_PADDING_INFO with no algorithm id
            var signature = new byte[rsa.KeySize / 8];
            using var handle = rsa.Key.Handle;
            var status = NCryptSignHash(handle, &paddingInfo, input, input.Length, signature, signature.Length,
                out var written, BCRYPT_PAD_PKCS1);
            if (status != 0) {
                throw new CryptographicException(status);
            }

            return signature;
        }
    }
}
