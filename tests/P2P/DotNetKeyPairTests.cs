/*
 * Treats DotNetKeyPair as a key pair for Couchbase Lite P2P, backed by a 2048-bit .NET RSA key.
 * Each test takes the C4KeyPair pointer, casts one of its callback fields to an unmanaged Cdecl
 * function pointer and calls it with externalKey as the first argument. An int return of nonzero
 * means success. The tests check the exported public key and the cases where buffers are too
 * small, PKCS#1 signing with SHA-256 and with no digest, PKCS#1 decryption, and that the handle
 * can be released only once, either through free or through Invalidate.
 */
namespace DRABEBEX.Tests.P2P
{
    using System.Numerics;
    using System.Security.Cryptography;
    using Couchbase.Lite.P2P;
    using LiteCore.Interop;
    using Xunit;

    // The callbacks are called the way the engine calls them: through the pointers the stand-in
    // keeps in the C4KeyPair, with the external key it was given.
    public unsafe class DotNetKeyPairTests
    {
        /// <summary>
        /// A 2048-bit key, which is why every signature and decryption buffer below is 256 bytes.
        /// </summary>
        private readonly RSA rsa = RSA.Create(2048);

        /// <summary>
        /// Pins the output array for the call, passes its capacity, and reads back how many bytes
        /// the callback wrote.
        /// </summary>
        private static bool PublicKeyData(C4KeyPair* kp, byte[] output, out nint length)
        {
            nint len = 0;
            fixed (byte* o = output) {
                var ok = ((delegate* unmanaged[Cdecl]<void*, void*, nint, nint*, int>)kp->callbacks.publicKeyData)(kp->externalKey, o, output.Length, &len);
                length = len;
                return ok != 0;
            }
        }

        /// <summary>
        /// The input goes in as an FLSlice of pointer and length. The output must already hold a
        /// full 256-byte signature.
        /// </summary>
        private static bool Sign(C4KeyPair* kp, C4SignatureDigestAlgorithm algorithm, byte[] input, byte[] output)
        {
            fixed (byte* i = input, o = output) {
                var slice = new FLSlice { buf = i, size = (nuint)input.Length };
                return ((delegate* unmanaged[Cdecl]<void*, C4SignatureDigestAlgorithm, FLSlice, void*, int>)kp->callbacks.sign)(kp->externalKey, algorithm, slice, o) != 0;
            }
        }

        [Fact]
        public void PublicKeyDataIsThePkcs1PublicKey()
        {
            var kp = new DotNetKeyPair(this.rsa).KeyPair;
            var output = new byte[1024];
            Assert.True(PublicKeyData(kp, output, out var length));
            // The bytes written are exactly the PKCS#1 RSAPublicKey encoding that .NET exports,
            // trimmed to the reported length.
            Assert.Equal(this.rsa.ExportRSAPublicKey(), output[..(int)length]);
        }

        [Fact]
        public void PublicKeyDataFailsOnTooSmallBuffer()
        {
            var kp = new DotNetKeyPair(this.rsa).KeyPair;
            // 100 bytes is shorter than the encoded 2048-bit public key, so the callback reports
            // failure instead of truncating.
            Assert.False(PublicKeyData(kp, new byte[100], out _));
        }

        [Fact]
        public void Sha256SignatureVerifies()
        {
            var kp = new DotNetKeyPair(this.rsa).KeyPair;
            // The callback takes an already-hashed digest, so the message is hashed here first.
            var digest = SHA256.HashData("message"u8);
            var signature = new byte[256];
            Assert.True(Sign(kp, C4SignatureDigestAlgorithm.SignatureDigestSHA256, digest, signature));
            Assert.True(this.rsa.VerifyHash(digest, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
            // An algorithm value the callback does not know makes it return 0.
            Assert.False(Sign(kp, (C4SignatureDigestAlgorithm)99, digest, signature));
        }

        [Fact]
        public void RawSignatureReversesWithPublicExponent()
        {
            var kp = new DotNetKeyPair(this.rsa).KeyPair;
            var input = SHA256.HashData("raw"u8);
            var signature = new byte[256];
            // With no digest algorithm, the input bytes are signed exactly as given, with no
            // DigestInfo prefix.
            Assert.True(Sign(kp, C4SignatureDigestAlgorithm.SignatureDigestNone, input, signature));

            var p = this.rsa.ExportParameters(false);
            // Raising the signature to the public exponent modulo the modulus undoes the
            // private-key operation and yields the padded block. The bytes are read as unsigned
            // and big-endian.
            var block = BigInteger.ModPow(new BigInteger(signature, true, true), new BigInteger(p.Exponent, true, true),
                new BigInteger(p.Modulus, true, true)).ToByteArray(true, true);
            // The 256-byte block starts with 0x00, which ToByteArray drops, leaving 255 bytes.
            // Those are 0x01, 0xFF filler, a 0x00 at index 222, and the 32 input bytes at 223–254,
            // as PKCS#1 v1.5 type-1 padding lays them out.
            var expected = Enumerable.Repeat((byte)0xff, 255).ToArray();
            expected[0] = 1;
            expected[255 - 33] = 0;
            input.CopyTo(expected, 255 - 32);
            Assert.Equal(expected, block);
        }

        [Fact]
        public void DecryptUndoesPkcs1Encryption()
        {
            var kp = new DotNetKeyPair(this.rsa).KeyPair;
            var encrypted = this.rsa.Encrypt("secret"u8.ToArray(), RSAEncryptionPadding.Pkcs1);
            var output = new byte[256];
            nint length = 0;
            fixed (byte* i = encrypted, o = output) {
                var slice = new FLSlice { buf = i, size = (nuint)encrypted.Length };
                var decrypt = (delegate* unmanaged[Cdecl]<void*, FLSlice, void*, nint, nint*, int>)kp->callbacks.decrypt;
                // Decryption writes the 6 plaintext bytes and reports their length.
                Assert.Equal(1, decrypt(kp->externalKey, slice, o, output.Length, &length));
                Assert.Equal("secret"u8.ToArray(), output[..(int)length]);
                // Stating a capacity of 3 bytes, too few for the plaintext, makes the same call
                // return 0.
                Assert.Equal(0, decrypt(kp->externalKey, slice, o, 3, &length));
            }
        }

        [Fact]
        public void FreeAndInvalidateReleaseTheHandle()
        {
            var freed = new DotNetKeyPair(this.rsa);
            ((delegate* unmanaged[Cdecl]<void*, void>)freed.KeyPair->callbacks.free)(freed.KeyPair->externalKey);
            // Once free has released the handle, Invalidate finds nothing to release and throws.
            Assert.Throws<InvalidOperationException>(freed.Invalidate);

            var invalidated = new DotNetKeyPair(this.rsa);
            invalidated.Invalidate();
            // Invalidate likewise works once only; a second call throws.
            Assert.Throws<InvalidOperationException>(invalidated.Invalidate);
        }
    }
}
