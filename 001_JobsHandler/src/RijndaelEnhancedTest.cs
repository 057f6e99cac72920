using System;

public class RijndaelEnhancedTest
{
    [STAThread]
	static void NotForRun()
    {
        string plaintext  = "Hello, World!";
        string encryptext = "";
        string passphrase = "Pas5pr@se";            // can be any string
        string initVector = "@1B2c3D4e5F6g7H8";    // must be 16 bytes

        RijndaelEnhanced rijndael = new RijndaelEnhanced(passphrase, initVector);

        Console.WriteLine(string.Format("Plaintext   : {0}\n", plaintext));

        // encrypt and decrypt 10 times
        for (int i = 0; i < 10; i++) {
            // IV is being updated after each operation
            encryptext = rijndael.Encrypt(plaintext);
            Console.WriteLine(string.Format("Encrypted #{0}: {1}", i, encryptext));

            // decryption will take IV as before
            plaintext = rijndael.Decrypt(encryptext);
        }

        Console.WriteLine(string.Format("\nDecrypted   :{0}", plaintext));
    }
}
