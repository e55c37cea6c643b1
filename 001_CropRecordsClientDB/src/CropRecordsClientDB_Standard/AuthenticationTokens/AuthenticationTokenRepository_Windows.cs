/*
 * Stores the user's authentication token on the client device user record and reads it back. The
 * token is encrypted with the Windows Data Protection API under machine scope and kept as Base64
 * text. Both the getter and the setter reload the record first. A read therefore sees the latest
 * saved value, and a write sets only the token on fresh data before saving.
 */
using CropRecordsPCL;
using CropRecordsPCL.AuthenticationTokens;
using CropRecordsPCL.Models;
using System;
using System.Security.Cryptography;
using System.Text;

namespace CropRecordsClientDB_Standard.AuthenticationTokens
{
    [SRDISingletonAsInterfaces]
    public class AuthenticationTokenRepository_Windows : IAuthenticationTokenRepository
    {
        private readonly IClientDeviceUser _clientDeviceUser;

        public AuthenticationTokenRepository_Windows(IClientDeviceUser clientDeviceUser)
        {
            _clientDeviceUser = clientDeviceUser;
        }

        public string GetAuthenticationToken()
        {
            _clientDeviceUser.Reload();
            var encryptedToken = _clientDeviceUser.AccessToken;

            // Decrypt the token using the Data Protection API
            return Decrypt(encryptedToken);
        }

        public void SaveAuthenticationToken(string authenticationToken)
        {
            // Encrypt the authentication token using the Data Protection API
            var encryptedToken = Encrypt(authenticationToken);

            _clientDeviceUser.Reload();
            _clientDeviceUser.AccessToken = encryptedToken;
            _clientDeviceUser.Save();
        }

        private string Encrypt(string authenticationToken)
        {
            // No extra entropy is passed. Decrypt must also pass null, or Unprotect fails.
            var data = ProtectedData.Protect(Encoding.Unicode.GetBytes(authenticationToken), null, DataProtectionScope.LocalMachine);
            // Base64 turns the encrypted bytes into text so they fit the record's string field.
            return Convert.ToBase64String(data);
        }

        private string Decrypt(string encryptedData)
        {
            // Throws if the stored text is not Base64 or was not protected under this machine's
            // scope.
            var data = ProtectedData.Unprotect(Convert.FromBase64String(encryptedData), null, DataProtectionScope.LocalMachine);
            // UTF-16 here must match the encoding Encrypt uses.
            return Encoding.Unicode.GetString(data);
        }
    }
}
