/*
 * Verifies a server's TLS certificate chain against a fixed set of root certificates shipped in
 * streaming assets, as a BouncyCastle ICertificateVerifyer. The constructor fills the static
 * certificate table with each root's subject and DER bytes, so all instances share it. IsValid
 * walks the chain from its last certificate back to the leaf, anchored on the stored root whose
 * subject equals the last certificate's issuer. It then checks the host name against the leaf.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Tls;
using Org.BouncyCastle.X509;
using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace Nordatro
{
	/// <summary>
	/// SSLカスタムベリファイア
	/// </summary>
	/// <remarks>
	/// 将来の証明書更新(新規証明書の追加)のときに使えないので、ルート証明書の確認も独自で行い、更改にも対応
	/// </remarks>
	class SSLCustomVerifier : ICertificateVerifyer
	{
		/// <summary>
		/// 信頼する証明書
		/// </summary>
		static RawCertificate[] certificates = new[] {
			new RawCertificate() { file = "Starfield Class 2 Certification Authority.cer" },
			new RawCertificate() { file = "DST Root CA X3.cer" },
		};
		public SSLCustomVerifier()
		{
			for( int i = 0; i < certificates.Length; i++ )
			{
				// Entries already loaded are skipped; a root that failed to load or parse keeps
				// null data and is read again by the next instance.
				if( certificates[i].data != null ){ continue; }
				byte[] data = null;
				X509CertificateStructure structure = null;
				if( ReadCertificateStructure( certificates[i].file, ref data, ref structure ) )
				{
					certificates[i].subject = structure.Subject.ToString();
					certificates[i].data = data;
				}
			}
		}

		/// <summary>
		/// 証明書読み込み
		/// </summary>
		private bool ReadCertificateStructure( string name, ref byte[] bytes, ref X509CertificateStructure structure )
		{
			string path = Path.Combine( Application.streamingAssetsPath, name );
			try
			{
				if( Application.platform == RuntimePlatform.Android )
				{
					// AndroidはWWWで読む必要あり
					WWW request = new WWW( path );
					while( !request.isDone ){}
					bytes = request.bytes;
				}
				else
				{
					bytes = File.ReadAllBytes( path );
				}
				var asn1 = TlsUtilities.ReadDerObject( bytes );
				structure = X509CertificateStructure.GetInstance( asn1 );
				return true;
			}
			catch( Exception ex )
			{
				bytes = null;
				structure = null;
				MakenUtil.LogException( ex );
			}
			return false;
		}

		/// <summary>
		/// 検証
		/// </summary>
		/// <param name="serverUri">接続先URL</param>
		/// <param name="certs">サーバーから取得した証明書</param>
		public bool IsValid( Uri serverUri, X509CertificateStructure[] certs )
		{
			// サーバーから受け取った証明書が無いとき
			if( certs.IsNullOrEmpty() ){ return false; }
			try
			{
				// certs[0] is taken as the leaf; any exception from parsing, signature or date
				// checks ends as false here.
				return VerifyByCertStructure( certs ) && VerifyHostName( serverUri.Host, new X509Certificate( certs[0] ) );
			}
			catch( Exception ex )
			{
				MakenUtil.LogException( ex );
				return false;
			}
		}

		/// <summary>
		/// Structureで検証
		/// </summary>
		private bool VerifyByCertStructure( X509CertificateStructure[] cert )
		{
			X509Certificate root_cert = null;
			// Each certificate is verified with the public key of the one after it, and the last
			// one uses the stored root. If no root subject matches, the null root makes Verify
			// throw, which IsValid turns into false.
			for( int i = cert.Length-1; 0 <= i; i-- )
			{
				X509Certificate key = new X509Certificate( cert[i] );
				if( root_cert == null )
				{ root_cert = FindRootCertificate( key.IssuerDN.ToString() ); }
				key.Verify( root_cert.GetPublicKey() );
				key.CheckValidity();
				// 末端以外は認証局証明書であること
				if( 0 < i && key.GetBasicConstraints() < 0 ){ return false; }
				root_cert = key;
			}
			return true;
		}

		/// <summary>
		/// ホスト名検証
		/// </summary>
		private static bool VerifyHostName( string host, X509Certificate leaf )
		{
			bool hasDnsName = false;
			ICollection names = leaf.GetSubjectAlternativeNames();
			if( names != null )
			{
				foreach( IList entry in names )
				{
					// Each entry pairs a GeneralName tag with its value; only DNS names are
					// compared.
					if( entry == null || entry.Count < 2 || (int)entry[0] != GeneralName.DnsName ){ continue; }
					hasDnsName = true;
					if( MatchHostName( host, entry[1] as string ) ){ return true; }
				}
			}
			// Once any DNS name is present, the subject CN is not consulted.
			if( hasDnsName ){ return false; }
			IList cns = leaf.SubjectDN.GetValueList( X509Name.CN );
			foreach( object cn in cns )
			{
				if( MatchHostName( host, cn as string ) ){ return true; }
			}
			return false;
		}

		/// <summary>
		/// ホスト名照合
		/// </summary>
		private static bool MatchHostName( string host, string pattern )
		{
			if( string.IsNullOrEmpty( host ) || string.IsNullOrEmpty( pattern ) ){ return false; }
			host = host.ToLowerInvariant();
			pattern = pattern.ToLowerInvariant();
			if( pattern.StartsWith( "*." ) )
			{
				string suffix = pattern.Substring( 1 );
				// The wildcard covers exactly one label: for *.a.b the suffix is .a.b, so w.a.b
				// matches (first dot at 1 = 5 - 4), v.w.a.b fails (1 is not 7 - 4), and .a.b fails
				// the positive-index check.
				return host.EndsWith( suffix ) && host.IndexOf( '.' ) == host.Length - suffix.Length && 0 < host.IndexOf( '.' );
			}
			return host == pattern;
		}

		/// <summary>
		/// ルート証明書取得
		/// </summary>
		private X509Certificate FindRootCertificate( string subject )
		{
			X509Certificate root_cert = null;
			for( int i = 0; i < certificates.Length; i++ )
			{
				// When several roots share a subject, the last one that parses wins.
				if( certificates[i].subject != subject ){ continue; }
				try
				{
					var root_asn1 = TlsUtilities.ReadDerObject( certificates[i].data );
					X509CertificateStructure root_struct = X509CertificateStructure.GetInstance( root_asn1 );
					root_cert = new X509Certificate( root_struct );
				}
				catch( Exception ex )
				{
					root_cert = null;
					// Clearing the entry stops later lookups from matching it until a new instance
					// reloads it from streaming assets.
					certificates[i].data = null;
					certificates[i].subject = null;
					MakenUtil.LogException( ex );
				}
			}
			return root_cert;
		}
	}
}
