/*
 * BES (basic electronic signature) signing with the doctor's e-signature token. The token is opened
 * with its PIN and the data is signed as a CMS SignedData with the data attached, a SHA-256 digest
 * and the signer's certificate included; the result is its Base64 text.
 * The token is the PKCS#12 file named by the appSettings key "EimzaTokenPath" (a path relative to
 * the program's folder, or absolute); stubs/certs.sh makes the one that stands in for the smart card.
 */
using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Syvotix.Common.Contract.Contract;

namespace SyvotixEimzaFactory
{
    public static class BESSign
    {
        private const string Sha256Oid = "2.16.840.1.101.3.4.2.1";

        public static Result<string> Sign(string pin, string data)
        {
            return SignByteArray(pin, Encoding.UTF8.GetBytes(data));
        }

        public static Result<string> SignByteArray(string pin, byte[] data)
        {
            Result<string> result = new Result<string>();
            string tokenPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["EimzaTokenPath"] ?? "");
            if (!File.Exists(tokenPath))
            {
                result.Status = false;
                result.Message = "E-imza tokenı bulunamadı!";
                return result;
            }

            X509Certificate2 certificate;
            try
            {
                certificate = new X509Certificate2(tokenPath, pin);
            }
            catch (CryptographicException)
            {
                result.Status = false;
                result.Message = "Token pin kodu hatalı!";
                return result;
            }

            try
            {
                SignedCms signedCms = new SignedCms(new ContentInfo(data), false);
                CmsSigner signer = new CmsSigner(certificate)
                {
                    DigestAlgorithm = new Oid(Sha256Oid),
                    IncludeOption = X509IncludeOption.EndCertOnly
                };
                signedCms.ComputeSignature(signer);
                result.Items.Add(Convert.ToBase64String(signedCms.Encode()));
            }
            catch (Exception ex)
            {
                result.Status = false;
                result.Message = ex.Message;
            }
            return result;
        }
    }
}
