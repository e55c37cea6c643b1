/*
 * Wraps the server call that accepts farm file sync links. AcceptFarmFileSyncLinks copies each
 * request's FileSyncTopicLinkID into a versioned link row inside one request DTO. It sends the
 * batch through SimpleServerRequest and returns the result DTO, or null when the request is not
 * successful.
 */
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class AcceptFarmFileSyncLinksRequest
{
    public static async Task<AcceptFarmFileSyncLinksResultDTO?> AcceptFarmFileSyncLinks(this MELLAREXServerConnection serverConnection, List<AcceptFarmFileSyncLinkRequest> linkRequests)
    {
        var req = new AcceptFarmFileSyncLinksRequestDTO()
        {
            
        };

        // Builds one link row per input request, in input order. An empty list sends a request
        // with no links, and a null list throws on enumeration before anything is sent.
        foreach (var linkRequest in linkRequests)
        {
            var newLink = new ServerSync_AcceptFarmFileSyncLinksRequest_Link_V1()
            {
                FileSyncTopicLinkID = linkRequest.FileSyncTopicLinkID,
            };
            req.Links.Add(newLink);
        }



        var ret = await serverConnection.SimpleServerRequest<AcceptFarmFileSyncLinksRequestDTO, AcceptFarmFileSyncLinksResultDTO>(req).ConfigureAwait(false);

        // Only the wrapper's Success is checked here. The Errors and Success flags inside the
        // returned DTO are left for the caller to read.
        if (!ret.Success)
        {
            return null;
        }

        return ret.Result;
    }
}

public class AcceptFarmFileSyncLinksRequestDTO
{
    public List<ServerSync_AcceptFarmFileSyncLinksRequest_Link_V1> Links { get; set; } = new List<ServerSync_AcceptFarmFileSyncLinksRequest_Link_V1>();
}

public class AcceptFarmFileSyncLinksResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }

    public List<ServerSync_AcceptFarmFileSyncLinksResult_Link_V1> Links { get; set; } = new List<ServerSync_AcceptFarmFileSyncLinksResult_Link_V1>();
}
