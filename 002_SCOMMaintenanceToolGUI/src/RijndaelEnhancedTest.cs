/*
 * Exercises RijndaelEnhanced by encrypting a fixed string ten times and printing each ciphertext,
 * decrypting after every pass.
 */
using System;
using System.Security.Cryptography;

public class RijndaelEnhancedTest
{
    [STAThread]
    static void NotForRun()
    {
        string plainText = "Hello, World!";
        string cipherText = "";
        string passPhrase = "Pas5pr@se";
        string saltValue  = "@1B2c3D4e5F6g7H8";

        RijndaelEnhanced rijndael = new RijndaelEnhanced(passPhrase, saltValue);

        Console.WriteLine(string.Format("Plaintext   : {0}\n", plainText));
        for(int i = 0; i < 10; i++)
        {
            cipherText = rijndael.Encrypt(plainText);

            Console.WriteLine(string.Format("Encrypted #{0}: {1}", i, cipherText));

            // The decrypted text becomes the next pass's input, so a faulty round trip shows in
            // every later line and in the final output.
            plainText = rijndael.Decrypt(cipherText);
        }

        Console.WriteLine(string.Format("\nDecrypted   :{0}", plainText));
    }
}
