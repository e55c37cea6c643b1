/*
 * Delivers the token for a login request by ID: the request is found in the shared coordinator and
 * completed, which wakes any code waiting on it. The reply reports the ID and Success; an unknown
 * ID, a null coordinator or any exception leaves Success false.
 */
using CropRecordsPCL;
using Newtonsoft.Json;
using NLog;
using System;
using System.Threading.Tasks;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    [SRDISingleton]
    public class CompleteJalmeDorLoginRequestHandler
    {
        private JalmeDorLoginRequestCoordinator _jalmeDorLoginRequestCoordinator;
        public CompleteJalmeDorLoginRequestHandler(JalmeDorLoginRequestCoordinator JalmeDorLoginRequestCoordinator)
        {
            _jalmeDorLoginRequestCoordinator = JalmeDorLoginRequestCoordinator; ;
        }

        public async Task<string> ProcessMessage_CompleteJalmeDorLoginRequest(string request)
        {
            var resultDTO = new CompleteJalmeDorLoginRequestResultDTO();

            try
            {
                var requestDTO = JsonConvert.DeserializeObject<CompleteJalmeDorLoginRequestRequestDTO>(request);

                resultDTO.JalmeDorLoginRequestID = requestDTO.JalmeDorLoginRequestID;

                JalmeDorLoginRequest loginRequest = null;

                // This handler tolerates a missing coordinator by replying with Success false
                // instead of throwing.
                if(_jalmeDorLoginRequestCoordinator != null)
                {
                    _jalmeDorLoginRequestCoordinator.Requests.TryGetValue(requestDTO.JalmeDorLoginRequestID, out loginRequest);

                    if(loginRequest != null)
                    {
                        // A request that was already completed ignores the new token but still
                        // returns normally, so Success is true for repeated completions as well.
                        await loginRequest.CompleteRequest(requestDTO.Token);

                        resultDTO.Success = true;
                    }
                }
            }
            catch (Exception ex)
            {
                resultDTO.Success = false;
            }

            string response = JsonConvert.SerializeObject(resultDTO);
            return response;
        }

    }

    



    public class CompleteJalmeDorLoginRequestRequestDTO
    {
        public Guid JalmeDorLoginRequestID { get; set; } = Guid.Empty;
        public string Token { get; set; } = "";
    }

    
       
    
}
