/*
 * Produces a keyed digest of a payload by encrypting its SHA-384 hash with AES-CBC under a key
 * derived by ECDH from a local private key and a peer public key, then Base64-encoding the result.
 * The overloads take either PEM text or an ECDiffieHellman object, and either a certificate or a
 * public key; each converts its inputs through InitiateECDH and GetPublicKey until the byte-key
 * form runs.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace PELVARA.API.Security.Contract;

/// <summary>
/// This class provides a specific method of calculating the hash of a payload
/// based on a certificate.<br />
/// 
/// A shared secret is generated with ECDH and used as the encryption key for
/// the hash of the payload.
/// </summary>
public class PayloadHashCalculator
{
    /// <summary>
    /// The same IV is used on every call, so a given key and payload always give the same string.
    /// </summary>
    private static readonly byte[] _iv = new byte[16];

    public static string Calculate(string privateKeyPem, X509Certificate2 certificate, byte[] payload)
    {
        return Calculate(InitiateECDH(privateKeyPem), GetPublicKey(certificate), payload);
    }

    public static string Calculate(ECDiffieHellman ecdh, X509Certificate2 certificate, byte[] payload)
    {
        return Calculate(ecdh, GetPublicKey(certificate), payload);
    }

    public static string Calculate(string privateKeyPem, ECDiffieHellmanPublicKey publicKey, byte[] payload)
    {
        return Calculate(InitiateECDH(privateKeyPem), publicKey, payload);
    }

    public static string Calculate(ECDiffieHellman ecdh, ECDiffieHellmanPublicKey publicKey, byte[] payload)
    {
        // SHA-256 over the ECDH secret gives 32 bytes, an AES-256 key, and both key holders derive
        // the same one.
        var sharedSecretEncryptionKey = ecdh.DeriveKeyFromHash(publicKey, HashAlgorithmName.SHA256);
        return Calculate(sharedSecretEncryptionKey, payload);
    }

    public static string Calculate(byte[] key, byte[] payload)
    {
        using var aesManaged = Aes.Create();
        aesManaged.Key = key;

        var hasher = SHA384.Create();

        var bytes = hasher.ComputeHash(payload);

        // With the default PKCS7 padding, the 48-byte hash gains a full 16-byte block, giving 64
        // bytes and an 88-character Base64 string.
        var encrypted = aesManaged.EncryptCbc(bytes, _iv);

        return Convert.ToBase64String(encrypted);
    }

    public static ECDiffieHellman InitiateECDH(string privateKeyPem)
    {
        var ecdh = ECDiffieHellman.Create();
        ecdh.ImportFromPem(privateKeyPem);
        return ecdh;
    }

    public static ECDiffieHellmanPublicKey GetPublicKey(X509Certificate2 certificate)
    {
        var pubkey = certificate
            .PublicKey
            .GetECDiffieHellmanPublicKey();

        if (pubkey != null)
            return pubkey.PublicKey;

        throw new ArgumentException("ECDH public key missing in certificate", nameof(certificate));
    }
}
