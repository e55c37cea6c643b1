using System.Security.Cryptography;
using System.Text;

namespace CropRecordsClientDB.Helper.Encryption
{
    public static class CRClientLicensingManager
    {
        // This is the public key that is in use for all Client apps.
        // WARNING: It has to be used in conjunction with the individual license file created for every single customer.
        public const string LicensingPublicKey = "<RSAKeyValue><Modulus>njb7bU0SXGBDhcH30XxVBTdFDCBAEwuLtbT4Hjr11nh9CTrc8+chQDeYpHV1lbgmFD/DKzh6FRWcQC5uZOjM1Ke7lLKu8g3OHlKpFm/cPaOzvi3HLf/r6pVIzgVsY2IN0pbK8bW1KxT3vjXmFdGHO19fmlSmTYqbVvgV5WUcIlZ5RXlzZ1yxTDcrFI4ZYnHi7aBW5eSQaWVro0WLwsojrxiLG9XgYb0SADOjmHz02aR9z9oCCUEbvpku7QVs8mMFCoYcBajpQ7dFXSAX7XAhDMwMASXhu7yGr/XnthNZQWQiV4nAQmyheSi1d3VAM0mRCluIOXCV8NbQDeR8zwA/3Q==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        /// <summary>
        /// Checks an RSA signature in Base64 over the SHA1 hash of the data encoded as UTF-16.
        /// </summary>
        public static bool VerifyData(string publicKeyXML, string signature, string data)
        {
            // A signature that is not valid Base64 throws here instead of returning false.
            byte[] signedBytes = Convert.FromBase64String(signature);
            RSACryptoServiceProvider provider = new RSACryptoServiceProvider();
            provider.FromXmlString(publicKeyXML);
            SHA1Managed sha1 = new SHA1Managed();
            UnicodeEncoding encoding = new UnicodeEncoding();
            // UnicodeEncoding is UTF-16 little-endian, so the signer must hash the same bytes.
            byte[] data_bytes = encoding.GetBytes(data);
            byte[] hash_bytes = sha1.ComputeHash(data_bytes);
            return provider.VerifyHash(hash_bytes, System.Security.Cryptography.CryptoConfig.MapNameToOID("SHA1"), signedBytes);
        }

    }

    public class LicenseXML
    {
        public long ExpiryTicks {get;set;}
        public string ComputerID {get;set;}

        public string padding {get;set;}
    }
}
