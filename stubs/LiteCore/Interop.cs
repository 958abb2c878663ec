// Stand-in for the embedded database's native engine (not served here): the external key pair
// types and the one engine call 011 uses. The engine keeps what it is given so its callbacks can be called.
using System.Runtime.InteropServices;

namespace LiteCore.Interop
{
    public enum C4KeyPairAlgorithm : byte
    {
        RSA
    }

    public enum C4SignatureDigestAlgorithm : int
    {
        SignatureDigestNone = 0,
        SignatureDigestSHA1 = 4,
        SignatureDigestSHA256 = 6,
        SignatureDigestSHA384 = 7,
        SignatureDigestSHA512 = 8
    }

    public struct C4Error
    {
        public int domain;
        public int code;
    }

    /// <summary>A pointer and a length, as the engine hands data to the callbacks.</summary>
    public unsafe struct FLSlice
    {
        public void* buf;
        public nuint size;

        public byte[] ToArrayFast()
        {
            return new ReadOnlySpan<byte>(this.buf, (int)this.size).ToArray();
        }
    }

    public struct C4ExternalKeyCallbacks
    {
        public IntPtr publicKeyData;
        public IntPtr decrypt;
        public IntPtr sign;
        public IntPtr free;
    }

    public unsafe struct C4KeyPair
    {
        public C4KeyPairAlgorithm algorithm;
        public ulong keySizeInBits;
        public void* externalKey;
        public C4ExternalKeyCallbacks callbacks;
    }

    public static unsafe class Native
    {
        public static C4KeyPair* c4keypair_fromExternal(C4KeyPairAlgorithm algorithm, ulong keySizeInBits,
            void* externalKey, C4ExternalKeyCallbacks callbacks, C4Error* outError)
        {
            var keyPair = (C4KeyPair*)NativeMemory.Alloc((nuint)sizeof(C4KeyPair));
            *keyPair = new C4KeyPair {
                algorithm = algorithm,
                keySizeInBits = keySizeInBits,
                externalKey = externalKey,
                callbacks = callbacks
            };
            return keyPair;
        }
    }
}
