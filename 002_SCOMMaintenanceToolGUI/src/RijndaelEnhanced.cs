using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts and decrypts short texts (the JHdetails.xml password) with Rijndael. The key is
/// derived from the pass phrase and a random salt that travels at the head of the cipher text,
/// so the same text encrypts differently each time and only the same pass phrase and init vector
/// decrypt it.
/// </summary>
public class RijndaelEnhanced
{
    private const int m_SaltSize = 16;
    private const int m_KeySize = 32;
    private const int m_Iterations = 1000;
    private string m_PassPhrase;
    private byte[] m_InitVector;

    /// <summary>
    /// initVector must be 16 bytes.
    /// </summary>
    public RijndaelEnhanced(string passPhrase, string initVector)
    {
        m_PassPhrase = passPhrase;
        m_InitVector = Encoding.ASCII.GetBytes(initVector);
    }

    /// <summary>
    /// Returns base64 of the salt followed by the encrypted UTF-8 bytes of plainText.
    /// </summary>
    public string Encrypt(string plainText)
    {
        byte[] salt = new byte[m_SaltSize];
        using (RandomNumberGenerator random = RandomNumberGenerator.Create())
        {
            random.GetBytes(salt);
        }
        byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
        using (ICryptoTransform encryptor = CreateCipher(salt).CreateEncryptor())
        using (MemoryStream output = new MemoryStream())
        {
            output.Write(salt, 0, salt.Length);
            using (CryptoStream crypto = new CryptoStream(output, encryptor, CryptoStreamMode.Write))
            {
                crypto.Write(plainBytes, 0, plainBytes.Length);
            }
            return Convert.ToBase64String(output.ToArray());
        }
    }

    /// <summary>
    /// Reverses Encrypt; a wrong pass phrase or init vector throws CryptographicException.
    /// </summary>
    public string Decrypt(string cipherText)
    {
        byte[] cipherBytes = Convert.FromBase64String(cipherText);
        byte[] salt = new byte[m_SaltSize];
        Array.Copy(cipherBytes, salt, m_SaltSize);
        using (ICryptoTransform decryptor = CreateCipher(salt).CreateDecryptor())
        using (MemoryStream output = new MemoryStream())
        {
            using (CryptoStream crypto = new CryptoStream(output, decryptor, CryptoStreamMode.Write))
            {
                crypto.Write(cipherBytes, m_SaltSize, cipherBytes.Length - m_SaltSize);
            }
            return Encoding.UTF8.GetString(output.ToArray());
        }
    }

    /// <summary>
    /// Rijndael in CBC mode keyed from the pass phrase and salt.
    /// </summary>
    private RijndaelManaged CreateCipher(byte[] salt)
    {
        RijndaelManaged cipher = new RijndaelManaged();
        cipher.Mode = CipherMode.CBC;
        cipher.Padding = PaddingMode.PKCS7;
        using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(m_PassPhrase, salt, m_Iterations))
        {
            cipher.Key = key.GetBytes(m_KeySize);
        }
        cipher.IV = m_InitVector;
        return cipher;
    }
}
