/*
 * Creates farm file sync links in one batch. CreateFarmFileSyncLinks maps every field of each
 * caller request (farm, field, other company, topic type, share type and share direction) into a
 * versioned link row. It sends all rows through SimpleServerRequest in one call and returns the
 * result DTO, or null when the request is not successful.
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

public static class CreateFarmFileSyncLinksRequest
{
    public static async Task<CreateFarmFileSyncLinksResultDTO?> CreateFarmFileSyncLinks(this MELLAREXServerConnection serverConnection, List<CreateFarmFileSyncLinkRequest> linkRequests)
    {
        var req = new CreateFarmFileSyncLinksRequestDTO()
        {

        };

        // Rows keep the input order. An empty list still sends a request with no links, and a null
        // list throws before any request is made.
        foreach (var linkRequest in linkRequests)
        {
            var newLink = new ServerSync_CreateFarmFileSyncLinksRequest_Link_V1()
            {
                FarmID = linkRequest.FarmID,
                FieldID = linkRequest.FieldID,
                OtherCompanyID = linkRequest.OtherCompanyID,
                TopicType = linkRequest.TopicType,
                ShareType = linkRequest.ShareType,
                ShareDirection = linkRequest.ShareDirection,
            };
            req.Links.Add(newLink);
        }

        var ret = await serverConnection.SimpleServerRequest<CreateFarmFileSyncLinksRequestDTO, CreateFarmFileSyncLinksResultDTO>(req).ConfigureAwait(false);

        // A null return means only that the request failed. A non-null result can still have
        // Errors set, and this method does not inspect it.
        if (!ret.Success)
        {
            return null;
        }

        return ret.Result;
    }
}

public class CreateFarmFileSyncLinksRequestDTO
{
    public List<ServerSync_CreateFarmFileSyncLinksRequest_Link_V1> Links { get; set; } = new List<ServerSync_CreateFarmFileSyncLinksRequest_Link_V1>();
}

public class CreateFarmFileSyncLinksResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }

    public List<ServerSync_CreateFarmFileSyncLinksResult_Link_V1> Links { get; set; } = new List<ServerSync_CreateFarmFileSyncLinksResult_Link_V1>();
}
