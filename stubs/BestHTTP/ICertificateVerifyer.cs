// Stands in for BestHTTP's ICertificateVerifyer (in its copy of BouncyCastle's TLS namespace): a custom check of the server's certificates.
using System;
using Org.BouncyCastle.Asn1.X509;

namespace Org.BouncyCastle.Crypto.Tls
{
	public interface ICertificateVerifyer
	{
		bool IsValid(Uri serverUri, X509CertificateStructure[] certs);
	}
}
