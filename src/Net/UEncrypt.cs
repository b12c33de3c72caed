using System.Security.Cryptography;
using System.Text;
using UnityEngine;

// Client side of the key exchange: a random DES key, sent RSA-encrypted (PKCS#1 v1.5) under the public key in
// Resources "Net/rsa_public_key" (XML); then DES-CBC with IV = key and PKCS7 padding on frame payloads.
public static class UEncrypt
{
    private const string Chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
    private static byte[] desKey;

    public static string GenerateRandom(int length)
    {
        StringBuilder sb = new StringBuilder(length);
        for (int i = 0; i < length; i++) sb.Append(Chars[RandomNumberGenerator.GetInt32(Chars.Length)]);
        return sb.ToString();
    }

    public static void SetDesKey(string key)
    {
        desKey = Encoding.ASCII.GetBytes(key);
    }

    public static byte[] RSAEncrypt(string text)
    {
        using (RSA rsa = RSA.Create())
        {
            rsa.FromXmlString(Resources.Load<TextAsset>("Net/rsa_public_key").text);
            return rsa.Encrypt(Encoding.ASCII.GetBytes(text), RSAEncryptionPadding.Pkcs1);
        }
    }

    // Takes the key explicitly so the other end, holding one key per connection, can use it as well.
    public static byte[] Des(byte[] key, byte[] data, bool encrypt)
    {
        using (DES des = DES.Create())
        {
            des.Mode = CipherMode.CBC;
            des.Padding = PaddingMode.PKCS7;
            using (ICryptoTransform t = encrypt ? des.CreateEncryptor(key, key) : des.CreateDecryptor(key, key))
                return t.TransformFinalBlock(data, 0, data.Length);
        }
    }

    public static byte[] DesEncrypt(byte[] data) { return Des(desKey, data, true); }

    public static byte[] DesDecrypt(byte[] data) { return Des(desKey, data, false); }
}
