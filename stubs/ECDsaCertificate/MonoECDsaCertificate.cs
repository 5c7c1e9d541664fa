// Stand-in for the ECDSA public key of a certificate in the framework's class library
// (System.Security.Cryptography.X509Certificates.ECDsaCertificateExtensions.GetECDsaPublicKey and the
// ECDsa it returns), which Mono does not implement: it throws NotImplementedException. The program's
// firmware signature check (UtClass.VerifyFirmwareSignature, namespace WISEStudio) calls
// x509.GetECDsaPublicKey(); this extension method, in that namespace, is found before the framework's.
// It returns the framework's key wherever the framework has one; else a public key that verifies with
// BouncyCastle's ECDSA, on the certificate's own curve, the hash named by the caller, and the
// signature in the framework's form (r then s, each as long as the curve's order).
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.X509;

namespace WISEStudio
{
    public static class MonoECDsaCertificate
    {
        private const string ECPublicKey = "1.2.840.10045.2.1";

        public static ECDsa GetECDsaPublicKey(this X509Certificate2 certificate)
        {
            try
            {
                return ECDsaCertificateExtensions.GetECDsaPublicKey(certificate);
            }
            catch (NotImplementedException)
            {
                // Mono: below
            }
            if (certificate.PublicKey.Oid.Value != ECPublicKey)
                return null;
            return new PublicKey((ECPublicKeyParameters)new X509CertificateParser().ReadCertificate(certificate.RawData).GetPublicKey());
        }

        private sealed class PublicKey : ECDsa
        {
            private readonly ECPublicKeyParameters m_key;

            public PublicKey(ECPublicKeyParameters key)
            {
                m_key = key;
                KeySizeValue = key.Parameters.Curve.FieldSize;
            }

            public override byte[] SignHash(byte[] hash)
            {
                throw new CryptographicException("a certificate's public key cannot sign");
            }

            public override bool VerifyHash(byte[] hash, byte[] signature)
            {
                int size = (m_key.Parameters.N.BitLength + 7) / 8;
                if (signature == null || signature.Length != 2 * size)
                    return false;
                var ecdsa = new ECDsaSigner();
                ecdsa.Init(false, m_key);
                return ecdsa.VerifySignature(hash, new BigInteger(1, signature, 0, size), new BigInteger(1, signature, size, size));
            }

            protected override byte[] HashData(byte[] data, int offset, int count, HashAlgorithmName hashAlgorithm)
            {
                using (HashAlgorithm hash = HashAlgorithm.Create(hashAlgorithm.Name))
                    return hash.ComputeHash(data, offset, count);
            }
        }
    }
}
