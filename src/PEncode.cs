/*
 * Provides static string helpers that UTF-8 encode the input and then produce either an MD5 digest
 * in hex or a Base64 string.
 */
using System;
using System.Text;
using System.Security.Cryptography;


class PEncode
{
    public static string MD5(string input)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(input);
        byte[] hash = new MD5CryptoServiceProvider().ComputeHash(bytes);

        StringBuilder s = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            // Formats each byte as two lowercase hex digits, so the 16-byte digest becomes a
            // 32-character string.
            s.Append(hash[i].ToString("x2"));
        }
        return s.ToString();
    }

    public static string Base64(string data)
    {
        return System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(data));
    }
}
