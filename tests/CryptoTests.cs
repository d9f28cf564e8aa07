/*
 * Checks that GDECrypto gives back what a matching AES encryptor produced. Encrypt derives a
 * 32-byte key from the pass with PBKDF2 (SHA1, 1000 rounds) over the shared salt, and GDECrypto is
 * given that salt and IV, so only the pass decides whether the text comes back.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using GameDataEditor;
using Xunit;

public class CryptoTests
{
	static readonly byte[] Salt = Encoding.UTF8.GetBytes("salt of the data");
	static readonly byte[] IV = new byte[16];

	static byte[] Encrypt(string text, string pass)
	{
		byte[] key = Rfc2898DeriveBytes.Pbkdf2(pass, Salt, 1000, HashAlgorithmName.SHA1, 32);
		using (var aes = Aes.Create())
			return aes.CreateEncryptor(key, IV).TransformFinalBlock(Encoding.UTF8.GetBytes(text), 0, Encoding.UTF8.GetByteCount(text));
	}

	[Fact]
	public void DecryptGivesBackALongTextWholeAndAWrongKeyGivesEmpty()
	{
		var text = new StringBuilder();
		// 5003 UTF-8 bytes leave 11 over a whole number of 16-byte blocks, so the last block is
		// padded.
		for (int i = 0; text.Length < 5003; i++)
			text.Append("record " + i + ";");
		byte[] cipher = Encrypt(text.ToString(0, 5003), "pass");

		Assert.Equal(text.ToString(0, 5003), new GDECrypto { Pass = "pass", Salt = Salt, IV = IV }.Decrypt(cipher));

		// A wrong pass is expected to return "" and print an exception. Console output is captured
		// only for that call and restored in finally even if the assertion throws.
		TextWriter before = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try {
			Assert.Equal("", new GDECrypto { Pass = "wrong", Salt = Salt, IV = IV }.Decrypt(cipher));
		} finally {
			Console.SetOut(before);
		}
		Assert.Contains("Exception", log.ToString());
	}
}
