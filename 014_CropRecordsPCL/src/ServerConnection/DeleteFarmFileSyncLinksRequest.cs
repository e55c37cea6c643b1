/*
 * Deletes farm file sync links in one batch. DeleteFarmFileSyncLinks copies each
 * FileSyncTopicLinkID into a versioned link row, sends the batch through SimpleServerRequest, and
 * returns the result DTO, or null when the request is unsuccessful.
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

public static class DeleteFarmFileSyncLinksRequest
{
    public static async Task<DeleteFarmFileSyncLinksResultDTO?> DeleteFarmFileSyncLinks(this MELLAREXServerConnection serverConnection, List<DeleteFarmFileSyncLinkRequest> linkRequests)
    {
        var req = new DeleteFarmFileSyncLinksRequestDTO()
        {

        };

        // Builds one row per input request, in order. Duplicate IDs are not removed, an empty list
        // sends an empty Links list, and a null list throws.
        foreach (var linkRequest in linkRequests)
        {
            var newLink = new ServerSync_DeleteFarmFileSyncLinksRequest_Link_V1()
            {
                FileSyncTopicLinkID = linkRequest.FileSyncTopicLinkID,
            };
            req.Links.Add(newLink);
        }



        var ret = await serverConnection.SimpleServerRequest<DeleteFarmFileSyncLinksRequestDTO, DeleteFarmFileSyncLinksResultDTO>(req).ConfigureAwait(false);

        // The result DTO's own Errors and Success flags are not checked here; callers must read
        // them.
        if (!ret.Success)
        {
            return null;
        }

        return ret.Result;
    }
}

public class DeleteFarmFileSyncLinksRequestDTO
{
    public List<ServerSync_DeleteFarmFileSyncLinksRequest_Link_V1> Links { get; set; } = new List<ServerSync_DeleteFarmFileSyncLinksRequest_Link_V1>();
}

public class DeleteFarmFileSyncLinksResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }

    public List<ServerSync_DeleteFarmFileSyncLinksResult_Link_V1> Links { get; set; } = new List<ServerSync_DeleteFarmFileSyncLinksResult_Link_V1>();
}
