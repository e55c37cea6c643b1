/*
 * Exposes the local HTTP endpoints that other processes use to reach the service: a liveness
 * check, and a request endpoint that hands a typed text message to the shared file-sync message
 * processor and returns its text reply.
 */
using CropRecordsClientDB_Standard.FileSyncService;
using Microsoft.AspNetCore.Mvc;

namespace JalmeDorWindowsService.Controllers;

[Route("[controller]")]
[ApiController]
public class SimpleIPCController : ControllerBase
{
    private FileSyncServiceMessageProcessor _fileSyncServiceMessageProcessor;

    public SimpleIPCController(FileSyncServiceMessageProcessor fileSyncServiceMessageProcessor)
    {
        _fileSyncServiceMessageProcessor = fileSyncServiceMessageProcessor;
    }

    [HttpGet("IsAlive")]
    public bool IsAlive()
    {
        return true;
    }
    
    [HttpPost("SimpleIPCRequest")]
    public async Task<string> SimpleIPCRequest(string requestType, [FromBody]string request)
    {
        string serviceResponse = await _fileSyncServiceMessageProcessor.processMessage(requestType, request);

        return serviceResponse;
    }
}
