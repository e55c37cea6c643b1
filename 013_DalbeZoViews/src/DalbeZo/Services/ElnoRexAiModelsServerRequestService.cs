/*
 * Sends select, create, lookup and delete requests for ElnoRex AI models. Each method wraps its
 * request in an ElnoRexAiModelsRequestDTO whose Action picks the SQL operation, sends it through
 * the injected ServerRequestService and unwraps Result.Data. A failed request returns null rather
 * than throwing, so callers must null-check. The list methods return the whole Data collection,
 * while lookup and delete return the first item, or null when the server sends none.
 */
using CropRecordsPCL.Enums;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsPCL.ServerConnection.ElnoRex.DataTransferObjects;
using CropRecordsPCL.Services;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenraTec.Services;

namespace DalbeZo.Services
{
  /// <summary>
  /// This class sends CRUD requests for ElnoRex AI models to the server, using the ServerRequestService
  /// </summary>
  [CropRecordsPCL.SRDISingletonAsInterfaces]
  public class ElnoRexAiModelsServerRequestService : IElnoRexAiModelsServerRequest
  {
    /// <summary>
    /// Set once by the constructor and shared by every request this instance sends.
    /// </summary>
    private ServerRequestService _requestService;

    public ElnoRexAiModelsServerRequestService(ServerRequestService requestService)
    {
      _requestService = requestService;
    }

    public async Task<IEnumerable<ElnoRexAiModel>> GetElnoRexAiModels()
    {
      ElnoRexAiModelsRequestDTO dto = new ElnoRexAiModelsRequestDTO()
      {
        Action = SqlOperation.Select,
      };

      // Awaits on the captured context, unlike the lookup and delete methods, which use
      // ConfigureAwait(false).
      var serverResult = await _requestService.SendRequestToServer<ElnoRexAiModelsRequestDTO, ElnoRexAiModelsResultDTO>(dto);

      if (serverResult.Success == false)
      {
        return null;
      }

      // return the data
      return serverResult.Result.Data;
    }

    /// <summary>
    /// After a create this returns the server's full Data collection, not only the model that was
    /// sent.
    /// </summary>
    public async Task<IEnumerable<ElnoRexAiModel>> CreateElnoRexAiModel(ElnoRexAiModel aiModel)
    {
      ElnoRexAiModelsRequestDTO dto = new ElnoRexAiModelsRequestDTO()
      {
        Action = SqlOperation.Create,
        AiModel = aiModel,
      };

      var serverResult = await _requestService.SendRequestToServer<ElnoRexAiModelsRequestDTO, ElnoRexAiModelsResultDTO>(dto);

      if (serverResult.Success == false)
      {
        return null;
      }

      // return the data
      return serverResult.Result.Data;
    }

    /// <summary>
    /// The model passed in is sent as the SelectOne criteria, and only the first matching result is
    /// kept.
    /// </summary>
    public async Task<ElnoRexAiModel> GetElnoRexAiModelByString(ElnoRexAiModel aiModel)
    {
      ElnoRexAiModelsRequestDTO dto = new ElnoRexAiModelsRequestDTO()
      {
        Action = SqlOperation.SelectOne,
        AiModel = aiModel,
      };

      var serverResult = await _requestService.SendRequestToServer<ElnoRexAiModelsRequestDTO, ElnoRexAiModelsResultDTO>(dto).ConfigureAwait(false);

      // The Any check stops First from throwing when the server succeeds but returns an empty
      // list.
      if (serverResult.Success == false || serverResult.Result.Data.Any() == false)
      {
        return null;
      }

      // return the data
      return serverResult.Result.Data.First();
    }

    /// <summary>
    /// Returns the first model the server sends back for the delete, or null when the request fails
    /// or the data is empty.
    /// </summary>
    public async Task<ElnoRexAiModel> DeleteElnoRexAiModelByString(ElnoRexAiModel detectionType)
    {
      ElnoRexAiModelsRequestDTO dto = new ElnoRexAiModelsRequestDTO()
      {
        Action = SqlOperation.Delete,
        AiModel = detectionType,
      };

      var serverResult = await _requestService.SendRequestToServer<ElnoRexAiModelsRequestDTO, ElnoRexAiModelsResultDTO>(dto).ConfigureAwait(false);

      if (serverResult.Success == false || serverResult.Result.Data.Any() == false)
      {
        return null;
      }

      // return the data
      return serverResult.Result.Data.First();
    }
  }
}
