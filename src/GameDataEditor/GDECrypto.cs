/*
 * Turns encrypted bytes back into a UTF-8 string using Rijndael in CBC mode. The key is derived
 * from Pass and Salt, and the stored IV is used. Any failure is logged and yields an empty string.
 */
using UnityEngine;
using System.IO;
using System.Security.Cryptography;

namespace GameDataEditor
{
	[System.Serializable]
	public class GDECrypto
	{
		public byte[] Salt;
		public byte[] IV;
		public string Pass;
		public const int KEY_LENGTH = 256;

		public GDECrypto()
		{

		}

		public string Decrypt(byte[] cipherTextBytes)
		{
			var text = string.Empty;
			
			try
			{
				var derivedBytes = new Rfc2898DeriveBytes(Pass, Salt);
				// KEY_LENGTH is in bits, so 256 / 8 asks the PBKDF2 derivation for a 32-byte key.
				var keyBytes = derivedBytes.GetBytes(KEY_LENGTH / 8);
				var plainTextBytes = new byte[cipherTextBytes.Length];
				using (var rijndaelManaged = new RijndaelManaged() { Mode = CipherMode.CBC })
				using (var decryptor = rijndaelManaged.CreateDecryptor(keyBytes, IV))
				using (var memoryStream = new MemoryStream(cipherTextBytes))
				using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
				{
					// Padded CBC plaintext is never longer than its ciphertext, so a buffer of the
					// ciphertext's size is enough. With throwOnEndOfStream false, a shorter stream
					// returns its real count without throwing, and that count cuts the padding
					// off.
					var decryptedByteCount = cryptoStream.ReadAtLeast(plainTextBytes, plainTextBytes.Length, false);
					text = System.Text.Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
				}
			}
			catch (System.Exception e)
			{
				// Wrong key, bad padding or null input lands here; text stays empty.
				Debug.LogException(e);
			}

			return text;
		}	
	}
}
