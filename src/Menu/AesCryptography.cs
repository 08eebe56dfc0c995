using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Menu
{
	/// <summary>
	/// Decrypts the scenario and setting files that the Utage scene downloads: AES-256-CBC with
	/// PKCS7 and the 16-byte IV in front of the data, as ApiCall's messages are sealed.
	/// </summary>
	public class AesCryptography
	{
		/// <summary>
		/// The game's secret for its scenario files; not in the sources, so a placeholder as
		/// ApiCall's key is.
		/// </summary>
		private const string Password = "SCENARIO_PASSWORD_PLACEHOLDER_00";
		private const int IVLength = 16;

		public byte[] Decrypt(byte[] data)
		{
			using (var input = new MemoryStream(data))
			using (var cipher = Aes.Create())
			{
				cipher.KeySize = 256;
				cipher.Mode = CipherMode.CBC;
				cipher.Padding = PaddingMode.PKCS7;
				cipher.Key = Encoding.UTF8.GetBytes(Password);

				var iv = new byte[IVLength];
				input.Read(iv, 0, IVLength);
				cipher.IV = iv;

				using (var decryptor = cipher.CreateDecryptor(cipher.Key, cipher.IV))
				using (var crypto = new CryptoStream(input, decryptor, CryptoStreamMode.Read))
				using (var output = new MemoryStream())
				{
					crypto.CopyTo(output);
					return output.ToArray();
				}
			}
		}
	}
}
