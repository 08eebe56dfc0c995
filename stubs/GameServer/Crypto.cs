// Part of the game server's stand-in: the AES-256-CBC body encryption that ApiCall uses
// (PKCS7 padding, a 16-byte IV written in front of the cipher text).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
	public static class Crypto
	{
		const int IVLength = 16;

		/// <summary>The key for register and login: the UTF-8 bytes of the client's cipher password.</summary>
		public static byte[] PasswordKey(string password)
		{
			return Encoding.UTF8.GetBytes(password);
		}

		/// <summary>A fresh per-session key, 32 random bytes.</summary>
		public static byte[] NewSessionKey()
		{
			return RandomNumberGenerator.GetBytes(32);
		}

		public static byte[] Encrypt(byte[] key, byte[] plain)
		{
			using (var aes = Aes.Create())
			{
				aes.Mode = CipherMode.CBC;
				aes.Padding = PaddingMode.PKCS7;
				aes.Key = key;
				var iv = RandomNumberGenerator.GetBytes(IVLength);
				using (var output = new MemoryStream())
				{
					output.Write(iv, 0, iv.Length);
					var body = aes.EncryptCbc(plain, iv, PaddingMode.PKCS7);
					output.Write(body, 0, body.Length);
					return output.ToArray();
				}
			}
		}

		public static byte[] Decrypt(byte[] key, byte[] data)
		{
			if (data == null || data.Length < IVLength) throw new CryptographicException("body shorter than the IV");
			using (var aes = Aes.Create())
			{
				aes.Mode = CipherMode.CBC;
				aes.Padding = PaddingMode.PKCS7;
				aes.Key = key;
				var iv = new byte[IVLength];
				Array.Copy(data, iv, IVLength);
				return aes.DecryptCbc(new ReadOnlySpan<byte>(data, IVLength, data.Length - IVLength), iv, PaddingMode.PKCS7);
			}
		}
	}
}
