/*
 * Exposes a .NET RSA key to native code as an external key pair. The constructor pins the instance
 * with a GCHandle and passes the handle's pointer as the opaque key, together with a static table
 * of callbacks, to c4keypair_fromExternal. Native code later calls back for decrypt, sign, public
 * key data and free. Each static callback turns the pointer back into the handle, checks that it
 * is still allocated, and forwards the call to the instance, logging exceptions and returning
 * false instead of throwing. Signing without a digest builds the PKCS#1 v1.5 block by hand and
 * applies the private exponent with BigInteger.ModPow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

using Couchbase.Lite.Internal.Logging;

using LiteCore;
using LiteCore.Interop;

using Newtonsoft.Json;

namespace Couchbase.Lite.P2P
{
    internal sealed partial class DotNetKeyPair
    {
        #region Constants

        private const string Tag = nameof(DotNetKeyPair);

        #endregion

        #region Variables

        /// <summary>
        /// The delegates live in static readonly fields so that the delegates behind the function
        /// pointers in Callbacks stay reachable. If one were collected, native code would call
        /// through a dangling pointer.
        /// </summary>
        private static readonly PublicKeyDataDelegate PublicKeyData;
        private static readonly DecryptDelegate Decrypt;
        private static readonly SignDelegate Sign;
        private static readonly FreeDelegate Free;
        private static readonly C4ExternalKeyCallbacks Callbacks;
        /// <summary>
        /// Used only when a digest algorithm is named; SignatureDigestNone has no entry and is
        /// handled separately in SignCallback.
        /// </summary>
        private static readonly Dictionary<C4SignatureDigestAlgorithm, HashAlgorithmName> AlgoMap;

        private RSA _rsa;
        /// <summary>
        /// A Normal handle to this instance. Its IntPtr is the externalKey value that native code
        /// hands back to each callback, and it keeps the instance alive while allocated.
        /// </summary>
        private GCHandle _self;

        #endregion

        #region Properties

        public unsafe C4KeyPair* KeyPair { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// The delegates are assigned before their function pointers are taken, so Callbacks points
        /// at the same delegate instances the static fields keep alive.
        /// </summary>
        static unsafe DotNetKeyPair()
        {
            PublicKeyData = PublicKeyDataCallback;
            Decrypt = DecryptCallback;
            Sign = SignCallback;
            Free = FreeCallback;
            AlgoMap = new Dictionary<C4SignatureDigestAlgorithm, HashAlgorithmName> {
                [C4SignatureDigestAlgorithm.SignatureDigestSHA1] = HashAlgorithmName.SHA1,
                [C4SignatureDigestAlgorithm.SignatureDigestSHA256] = HashAlgorithmName.SHA256,
                [C4SignatureDigestAlgorithm.SignatureDigestSHA384] = HashAlgorithmName.SHA384,
                [C4SignatureDigestAlgorithm.SignatureDigestSHA512] = HashAlgorithmName.SHA512
            };

            Callbacks = new C4ExternalKeyCallbacks {
                decrypt = Marshal.GetFunctionPointerForDelegate(Decrypt),
                free = Marshal.GetFunctionPointerForDelegate(Free),
                publicKeyData = Marshal.GetFunctionPointerForDelegate(PublicKeyData),
                sign = Marshal.GetFunctionPointerForDelegate(Sign)
            };
        }

        /// <summary>
        /// The handle must exist before the native call because its pointer is the external key.
        /// KeySize is in bits, e.g. 2048, and is passed as a ulong.
        /// </summary>
        public unsafe DotNetKeyPair(RSA key)
        {
            _rsa = key;
            _self = GCHandle.Alloc(this, GCHandleType.Normal);
            KeyPair = (C4KeyPair*) LiteCoreBridge.Check(err => Native.c4keypair_fromExternal(C4KeyPairAlgorithm.RSA, (ulong)key.KeySize, GCHandle.ToIntPtr(_self).ToPointer(), Callbacks, err));
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Releases the self handle through the same path the native free callback uses, so the
        /// instance and its RSA key become collectable.
        /// </summary>
        public void Invalidate()
        {
            FreeCallback();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The delegate signatures mirror the native callback table with the cdecl convention. The
        /// nint lengths are pointer-sized, matching the native length type.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate bool DecryptDelegate(void* externalKey, FLSlice input, void* output, nint outputMaxLen, nint* outputLen);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate void FreeDelegate(void* externalKey);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate bool PublicKeyDataDelegate(void* externalKey, void* output, nint outputMaxLen,
            nint* outputLen);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private unsafe delegate bool SignDelegate(void* externalKey, C4SignatureDigestAlgorithm digestAlgorithm,
            FLSlice inputData, void* outSignature);

        private static unsafe bool DecryptCallback(
            void* externalKey, 
            FLSlice input, 
            void* output,
            nint outputMaxLen, 
            nint* outputLen)
        {
            // externalKey is the IntPtr of _self, so FromIntPtr recovers the handle, and a handle
            // that is no longer allocated is reported as a failure.
            var target = GCHandle.FromIntPtr(new IntPtr(externalKey));
            if (!target.IsAllocated) {
                WriteLog.To.Sync.E(Tag, "DecryptCallback called on already freed key!");
                return false;
            }

            // Exceptions must not cross into native code, so any failure is logged and turned into
            // a false return.
            try {
                return ((DotNetKeyPair) target.Target).DecryptCallback(input, output, outputMaxLen, outputLen);
            } catch (Exception e) {
                WriteLog.To.Sync.E(Tag, "Exception during DecryptCallback", e);
                return false;
            }
        }

        private unsafe bool DecryptCallback(FLSlice input, void* output, nint outputMaxLen, nint* outputLen)
        {
            // The ciphertext is copied into a managed array and decrypted with PKCS#1 v1.5
            // padding.
            var encryptedArray = input.ToArrayFast();
            var decrypted = _rsa.Decrypt(encryptedArray, RSAEncryptionPadding.Pkcs1);
            // Nothing is written when the plaintext does not fit. For example, 256 decrypted bytes
            // against an outputMaxLen of 128 logs the error and returns false.
            if (decrypted.Length > outputMaxLen.ToInt64()) {
                WriteLog.To.Sync.E(Tag,
                    "Buffer was not long enough to receive decrypted data ({0} < {1})",
                    outputMaxLen.ToInt64(), decrypted.Length);
                return false;
            }

            *outputLen = new IntPtr(decrypted.Length);
            // The length is reported through outputLen before the bytes are copied into the native
            // buffer.
            Marshal.Copy(decrypted, 0, new IntPtr(output), decrypted.Length);
            return true;
        }

        /// <summary>
        /// Writes a DER INTEGER: tag 0x02, a length, then the value with leading zero bytes
        /// stripped. For example, {00,00,85,01} has prefixZeros 2, and since 0x85 &gt; 0x7f a zero
        /// is restored, giving 02 03 00 85 01. An all-zero or empty value becomes 02 01 00.
        /// </summary>
        private static void EncodeIntegerBigEndian(System.IO.BinaryWriter stream, byte[] value, bool forceUnsigned = true)
        {
            stream.Write((byte)0x02); // INTEGER
            int prefixZeros = 0;
            for (int i = 0; i < value.Length; i++)
            {
                if(value[i] != 0) break;
                prefixZeros++;
            }

            if (value.Length - prefixZeros == 0)
            {
                EncodeLength(stream, 1); // length
                stream.Write((byte)0);
                return;
            }

            if (forceUnsigned && value[prefixZeros] > 0x7f)
            {
                // Add a prefix zero to force unsigned if the MSB is 1
                EncodeLength(stream, value.Length - prefixZeros + 1); // length
                stream.Write((byte)0);
            }
            else
            {
                EncodeLength(stream, value.Length - prefixZeros); // length
            }

            for (int i = prefixZeros; i < value.Length; i++)
            {
                stream.Write(value[i]);
            }
        }

        /// <summary>
        /// Writes a DER length. Values below 0x80 take one byte. Larger values use the long form:
        /// 300 (0x012C) needs two bytes, so it is written as 82 01 2C, with the count byte ORed
        /// with 0x80 and then the big-endian bytes.
        /// </summary>
        private static void EncodeLength(System.IO.BinaryWriter stream, int length)
        {
            if (length < 0) throw new ArgumentOutOfRangeException(nameof(length), "Length must be non-negative");
            if (length < 0x80)
            {
                // Short form
                stream.Write((byte)length);
            }
            else
            {
                // Long form
                int temp = length;
                int bytesRequired = 0;
                while (temp > 0)
                {
                    temp >>= 8;
                    bytesRequired++;
                }

                stream.Write((byte)(bytesRequired | 0x80));
                for (int i = bytesRequired - 1; i >= 0; i--)
                {
                    stream.Write((byte)((length >> (8 * i)) & 0xff));
                }
            }
        }

        /// <summary>
        /// Called by native code when it releases the key. Freeing the handle lets the garbage
        /// collector reclaim the instance.
        /// </summary>
        private static unsafe void FreeCallback(void* externalKey)
        {
            var target = GCHandle.FromIntPtr(new IntPtr(externalKey));
            if (!target.IsAllocated) {
                WriteLog.To.Sync.E(Tag, "Free called on already freed key!");
                return;
            }

            ((DotNetKeyPair)target.Target).FreeCallback();
        }

        private void FreeCallback()
        {
            _self.Free();
        }

        /// <summary>
        /// Follows the same recover, check and forward pattern as the decrypt callback, routing to
        /// PublicDataKeyCallback.
        /// </summary>
        private static unsafe bool PublicKeyDataCallback(
            void* externalKey, 
            void* output,
            nint outputMaxLen, 
            nint* outputLen)
        {
            var target = GCHandle.FromIntPtr(new IntPtr(externalKey));
            if (!target.IsAllocated) {
                WriteLog.To.Sync.E(Tag, "PublicKeyDataCallback called on already freed key!");
                return false;
            }

            try {
                return ((DotNetKeyPair) target.Target).PublicDataKeyCallback(output, outputMaxLen, outputLen);
            } catch (Exception e) {
                WriteLog.To.Sync.E(Tag, "Exception during PublicDataKeyCallback", e);
                return false;
            }
        }

        /// <summary>
        /// With a named algorithm, inputData is given to SignHash as an already computed hash, so
        /// no hashing happens here. With SignatureDigestNone, it is padded and signed raw.
        /// </summary>
        private unsafe bool SignCallback(C4SignatureDigestAlgorithm digestAlgorithm, FLSlice inputData, void* outSignature)
        {
            var digest = inputData.ToArrayFast();
            byte[] signature;

            if (digestAlgorithm == C4SignatureDigestAlgorithm.SignatureDigestNone) {
                // An RSACng key goes through its RawSignature extension; any other RSA
                // implementation uses the managed ModPow path below.
                if (_rsa is RSACng cng) {
                    signature = cng.RawSignature(digest);
                } else {
                    signature = RawSignature(digest);
                }
            } else {
                if (!AlgoMap.TryGetValue(digestAlgorithm, out var algo)) {
                    WriteLog.To.Sync.E(Tag, "Unsupported hash algorithm: {0}", digestAlgorithm);
                    return false;
                }

                signature = _rsa.SignHash(digest, algo, RSASignaturePadding.Pkcs1);
            }

            // No buffer length is passed in, so outSignature must hold signature.Length bytes,
            // e.g. 256 for a 2048-bit key.
            Marshal.Copy(signature, 0, new IntPtr(outSignature), signature.Length);
            return true;
        }

        /// <summary>
        /// BigInteger reads little-endian two's complement, so the bytes are reversed, and a zero
        /// byte is appended when the top bit is set. For example, {0x80} becomes {0x80,0x00}, which
        /// reads as 128 rather than -128.
        /// </summary>
        public static BigInteger FromBigEndian(byte[] p)
        {
            p = p.Reverse().ToArray(); // Adjust to little endian
            if (p[p.Length-1] > 0x7f) {
                Array.Resize(ref p, p.Length + 1); // Ensure an unsigned value
                p[p.Length - 1] = 0;
            } 

            return new BigInteger(p);
        }

        private byte[] RawSignature(byte[] input)
        {
            // Builds the type-1 block 00 01 FF..FF 00 followed by the input, sized to the key. For
            // a 2048-bit key and a 35-byte input, the block is 256 bytes, the separator zero sits
            // at index 220 and the input fills 221..255.
            var keyLength = _rsa.KeySize / 8;
            var paddedHash = Enumerable.Repeat((byte)0xff, keyLength).ToArray();
            paddedHash[0] = 0;
            paddedHash[1] = 1;
            paddedHash[paddedHash.Length - input.Length -1] = 0;
            Array.Copy(input, 0, paddedHash, paddedHash.Length - input.Length, input.Length);
            // Exporting the private parameters gives D and Modulus as big-endian byte arrays.
            var parameters = _rsa.ExportParameters(true);
            // Reversing makes the block little-endian for BigInteger. Its leading 0x00 becomes the
            // last byte, so the value reads as positive.
            Array.Reverse(paddedHash);
            var inputInt = new BigInteger(paddedHash);
            var dInt = FromBigEndian(parameters.D);
            var nInt = FromBigEndian(parameters.Modulus);
            // Raises the padded block to the private exponent modulo n, which is the raw RSA
            // private-key operation producing the signature value.
            var result = BigInteger.ModPow(inputInt, dInt, nInt);
            var bytes = result.ToByteArray();
            // ToByteArray is little-endian and may add a trailing 0x00 sign byte when the top bit
            // is set. At keyLength + 1 bytes that byte is dropped before reversing back to
            // big-endian. A shorter result gets leading zeros up to keyLength.
            if(bytes.Length == paddedHash.Length + 1) {
                bytes = bytes.Take(paddedHash.Length).Reverse().ToArray();
            } else {
                Array.Resize(ref bytes, paddedHash.Length);
                Array.Reverse(bytes);
            }

            return bytes;
        }

        /// <summary>
        /// Same recover, check and forward pattern as the other static callbacks, routing to the
        /// instance SignCallback.
        /// </summary>
        private static unsafe bool SignCallback(void* externalKey, C4SignatureDigestAlgorithm digestAlgorithm,
            FLSlice inputData, void* outSignature)
        {
            var target = GCHandle.FromIntPtr(new IntPtr(externalKey));
            if (!target.IsAllocated) {
                WriteLog.To.Sync.E(Tag, "SignCallback called on already freed key!");
                return false;
            }

            try {
                return ((DotNetKeyPair) target.Target).SignCallback(digestAlgorithm, inputData, outSignature);
            } catch (Exception e) {
                WriteLog.To.Sync.E(Tag, "Exception during SignCallback", e);
                return false;
            }
        }

        #endregion
    }
}
