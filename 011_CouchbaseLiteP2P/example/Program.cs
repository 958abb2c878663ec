// Example for 011: calls a DotNetKeyPair's four callbacks the way the engine does, through the
// pointers the engine keeps in the C4KeyPair, with the external key it was given.
using System.Security.Cryptography;
using System.Text;

using Couchbase.Lite.P2P;

using LiteCore.Interop;

unsafe {
    // A 2048-bit key gives KeySize / 8 = 256 bytes, which is exactly one signature or one
    // decrypted block for the buffers below.
    using var rsa = RSA.Create(2048);
    C4KeyPair* keyPair = new DotNetKeyPair(rsa).KeyPair;
    var callbacks = keyPair->callbacks;

    // A 2048-bit PKCS#1 public key with the usual exponent is 270 bytes, so 1024 bytes leaves
    // ample room.
    var publicKey = new byte[1024];
    nint publicKeyLength = 0;
    // fixed pins the array so the callback can write through a raw pointer. The function-pointer
    // cast is unchecked, so its parameter types must match the callback exactly.
    fixed (byte* output = publicKey) {
        ((delegate* unmanaged[Cdecl]<void*, void*, nint, nint*, int>)callbacks.publicKeyData)(keyPair->externalKey, output, publicKey.Length, &publicKeyLength);
    }
    // Only publicKeyLength bytes are compared, since the callback reports how many of the 1024 it
    // wrote.
    Console.WriteLine($"public key data: {publicKeyLength} bytes, equals the PKCS#1 public key: {publicKey[..(int)publicKeyLength].AsSpan().SequenceEqual(rsa.ExportRSAPublicKey())}");

    // The sign callback receives an already computed SHA-256 digest, not the text. VerifyHash then
    // checks it with PKCS#1 v1.5 padding, so it prints True only if the callback signed with that
    // padding.
    var digest = SHA256.HashData(Encoding.UTF8.GetBytes("Hello from the key pair"));
    var signature = new byte[rsa.KeySize / 8];
    fixed (byte* input = digest, output = signature) {
        var slice = new FLSlice { buf = input, size = (nuint)digest.Length };
        ((delegate* unmanaged[Cdecl]<void*, C4SignatureDigestAlgorithm, FLSlice, void*, int>)callbacks.sign)(keyPair->externalKey, C4SignatureDigestAlgorithm.SignatureDigestSHA256, slice, output);
    }
    Console.WriteLine($"SHA-256 signature verifies: {rsa.VerifyHash(digest, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)}");

    // Encrypted by managed RSA with PKCS#1 v1.5 padding, which the decrypt callback has to remove.
    // Only 11 of the 256 output bytes are plaintext, and decryptedLength says how many.
    var encrypted = rsa.Encrypt(Encoding.UTF8.GetBytes("secret text"), RSAEncryptionPadding.Pkcs1);
    var decrypted = new byte[rsa.KeySize / 8];
    nint decryptedLength = 0;
    fixed (byte* input = encrypted, output = decrypted) {
        var slice = new FLSlice { buf = input, size = (nuint)encrypted.Length };
        ((delegate* unmanaged[Cdecl]<void*, FLSlice, void*, nint, nint*, int>)callbacks.decrypt)(keyPair->externalKey, slice, output, decrypted.Length, &decryptedLength);
    }
    Console.WriteLine($"decrypted: {Encoding.UTF8.GetString(decrypted, 0, (int)decryptedLength)}");

    ((delegate* unmanaged[Cdecl]<void*, void>)callbacks.free)(keyPair->externalKey);
    // The free callback runs once and last, with no callback after it; rsa itself is disposed only
    // when the block ends.
    Console.WriteLine("key freed");
}
