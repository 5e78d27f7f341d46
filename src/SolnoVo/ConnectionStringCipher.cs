using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SolnoVo
{
	/// <summary>
	/// Encrypts the connection string that a project file stores, so that it holds no readable password.
	/// </summary>
	public static class ConnectionStringCipher
	{
		/// <summary>
		/// The direction of the cipher.
		/// </summary>
		public enum Direction
		{
			/// <summary>Encrypts.</summary>
			Encrypt,
			/// <summary>Decrypts.</summary>
			Decrypt
		}

		static readonly byte[] salt = Encoding.ASCII.GetBytes("SolnoVo.trproj");

		/// <summary>
		/// Encrypts plain text to Base64 text, or decrypts what it encrypted.
		/// </summary>
		public static string Transform(string text, Direction direction)
		{
			// Null and empty give empty in both directions.
			if (string.IsNullOrEmpty(text))
				return string.Empty;
			using (Aes aes = Aes.Create())
			using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes("SolnoVo connection string", salt, 1000))
			{
				// Key and IV come from a fixed passphrase and salt, so every run derives the same
				// pair and can read what another run wrote. Swapping these two calls changes both
				// values.
				aes.Key = key.GetBytes(32);
				aes.IV = key.GetBytes(16);
				ICryptoTransform transform = direction == Direction.Encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor();
				byte[] input = direction == Direction.Encrypt ? Encoding.UTF8.GetBytes(text) : Convert.FromBase64String(text);
				byte[] output = transform.TransformFinalBlock(input, 0, input.Length);
				return direction == Direction.Encrypt ? Convert.ToBase64String(output) : Encoding.UTF8.GetString(output);
			}
		}
	}
}
