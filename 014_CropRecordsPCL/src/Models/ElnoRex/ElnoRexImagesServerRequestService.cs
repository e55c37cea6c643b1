/*
 * Sends create, list, fetch and delete requests for ElnoRex images to the server. Each method
 * wraps its input in an ElnoRexImagesRequestDTO whose Action chooses the SQL operation. It sends
 * that DTO through the shared ServerRequestService and reads the ElnoRexImagesResultDTO that comes
 * back. The list methods return the whole Data sequence, and the single-image methods return its
 * first element.
 */
using System.Diagnostics.CodeAnalysis;
using CropRecordsPCL.Enums;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsPCL.ServerConnection.ElnoRex.DataTransferObjects;
using CropRecordsPCL.Services;
using RenraTec.Services;

namespace CropRecordsPCL.Models.ElnoRex;

[SRDISingletonAsInterfaces]
public class ElnoRexImagesServerRequestService: IElnoRexImageServerRequest
{
    private readonly ServerRequestService _serverRequestService;

    public ElnoRexImagesServerRequestService(ServerRequestService requestService)
    {
        _serverRequestService = requestService;
    }
    
    public async Task<IEnumerable<ElnoRexImageModel>?> GetElnoRexImages(DateTime startDate, DateTime endDate, Guid farmId, Guid fieldId)
    {
        var dto = new ElnoRexImagesRequestDTO()
        {
            Action = SqlOperation.SelectMany,
            StartDate = startDate,
            EndDate = endDate,
            FarmId = farmId,
            FieldId = fieldId
        };
        
        
        var result = await _serverRequestService.SendRequestToServer<ElnoRexImagesRequestDTO, ElnoRexImagesResultDTO>(dto);

        // Null means the request failed; a successful request returns Data as it is, and Data may
        // be empty.
        return !result.Success ? null : result.Result.Data;
    }
    
    public async Task<IEnumerable<ElnoRexImageModel>?> CreateElnoRexImage(ElnoRexImageModel imageModel)
    {
        var dto = new ElnoRexImagesRequestDTO
        {
            Action = SqlOperation.Create,
            ElnoRexImage = imageModel
        };
        var result = await _serverRequestService.SendRequestToServer<ElnoRexImagesRequestDTO, ElnoRexImagesResultDTO>(dto);

        return !result.Success ? null : result.Result.Data;
    }
    
    public async Task<ElnoRexImageModel?> GetElnoRexImageByString(ElnoRexImageModel imageModel)
    {
        var dto = new ElnoRexImagesRequestDTO()
        {
            Action = SqlOperation.SelectOne,
            ElnoRexImage = imageModel
        };
        // ConfigureAwait(false) lets the continuation run without returning to the caller's
        // synchronization context.
        var result = await _serverRequestService
            .SendRequestToServer<ElnoRexImagesRequestDTO, ElnoRexImagesResultDTO>(dto)
            .ConfigureAwait(false);

        // Null covers both a failed request and a successful one that found no image; when there
        // are several matches, only the first is returned.
        return !result.Success || !result.Result.Data.Any() ? null : result.Result.Data.First();
    }
    
    public async Task<ElnoRexImageModel?> DeleteElnoRexImageByString(ElnoRexImageModel imageModel)
    {
        var dto = new ElnoRexImagesRequestDTO()
        {
            Action = SqlOperation.Delete,
            ElnoRexImage = imageModel
        };
        var result = 
            await _serverRequestService
                .SendRequestToServer<ElnoRexImagesRequestDTO, ElnoRexImagesResultDTO>(dto)
                .ConfigureAwait(false);

        // Returns the first record the server sends back for the delete, or null when the request
        // fails or the reply is empty.
        return !result.Success || !result.Result.Data.Any() ? null : result.Result.Data.First();
    }
}
