/*
 * Lets one caller claim a pending login request by ID and learn its server, user name and user ID.
 * The request is looked up in the shared coordinator. Only the first successful ClaimRequest on
 * that request receives the details. Every other outcome, including an unknown ID, an already
 * claimed request or any exception, replies with Success false.
 */
using System;
using System.Threading.Tasks;
using CropRecordsPCL;
using Newtonsoft.Json;
using NLog;
using NLog.LayoutRenderers.Wrappers;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    [SRDISingleton]
    public class ClaimJalmeDorLoginRequestHandler
    {
        private JalmeDorLoginRequestCoordinator _jalmeDorLoginRequestCoordinator;
        public ClaimJalmeDorLoginRequestHandler(JalmeDorLoginRequestCoordinator jalmeDorLoginRequestCoordinator)
        {
            _jalmeDorLoginRequestCoordinator = jalmeDorLoginRequestCoordinator; ;
        }

        public async Task<string> ProcessMessage_ClaimJalmeDorLoginRequest(string request)
        {
            var resultDTO = new ClaimJalmeDorLoginRequestResultDTO();

            try
            {
                var requestDTO = JsonConvert.DeserializeObject<ClaimJalmeDorLoginRequestRequestDTO>(request);

                // The ID is echoed before the lookup, so a reply for an unknown or already claimed
                // request still names the ID that was asked about.
                resultDTO.JalmeDorLoginRequestID = requestDTO.JalmeDorLoginRequestID;

                JalmeDorLoginRequest loginRequest = null;
                             
                // TryGetValue leaves loginRequest null for an unknown ID, which falls through to
                // the default Success false.
                _jalmeDorLoginRequestCoordinator.Requests.TryGetValue(requestDTO.JalmeDorLoginRequestID, out loginRequest);

                if (loginRequest != null)
                {
                    if (loginRequest.ClaimRequest()) // Fails if someone else already claimed this request
                    {
                        resultDTO.Success = true;
                        resultDTO.ServerName = loginRequest.ServerName;
                        resultDTO.UserName = loginRequest.UserName;
                        resultDTO.UserID = loginRequest.UserID;
                    }
                }
            }
            catch (Exception ex)
            {
                // Success is already false by default; this path also covers a null coordinator or
                // a null parsed request.
                resultDTO.Success = false;
            }

            string response = JsonConvert.SerializeObject(resultDTO);
            return response;
        }

    }

    



    public class ClaimJalmeDorLoginRequestRequestDTO
    {
        public Guid JalmeDorLoginRequestID { get; set; } = Guid.Empty;
    }

    public class ClaimJalmeDorLoginRequestResultDTO
    {
        public bool Success { get; set; } = false;
        public Guid JalmeDorLoginRequestID { get; set; } = Guid.Empty;
        public string ServerName { get; set; } = string.Empty;
        public string UserName { get; set; } = string.Empty;
        public Guid UserID { get; set; } = Guid.Empty;
    }
       
    
}
