// Stands in for the holder of one bundled root certificate that SSLCustomVerifier fills: file name, subject and bytes.
namespace Org.BouncyCastle.Crypto.Tls
{
	public class RawCertificate
	{
		public string file;
		public string subject;
		public byte[] data;
	}
}
