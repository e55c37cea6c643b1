/*
 * Sends a computer ID and gets back a license string with its signature, returning null when the
 * request does not succeed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public class GetVRLicenseRequestDTO
    {
        public string ComputerID { get; set; } = "";
    }

    public class GetVRLicenseResultDTO
    {
        public bool Errors { get; set; }

        /// <summary>
        /// License and Signature come back as separate strings, and nothing here checks the
        /// signature against the license.
        /// </summary>
        public string License { get; set; } = "";

        public string Signature { get; set; } = "";
    }

    public static class GetVRLicenseRequest
    {
        public static async Task<GetVRLicenseResultDTO?> GetVRLicense(this MELLAREXServerConnection serverConnection, string computerID)
        {
            var rqDTO = new GetVRLicenseRequestDTO();

            rqDTO.ComputerID = computerID;

            // Passes CancellationToken.None, so the caller cannot cancel this call.
            var rqResult = await serverConnection.SimpleServerRequest<GetVRLicenseRequestDTO, GetVRLicenseResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }
    }
}
