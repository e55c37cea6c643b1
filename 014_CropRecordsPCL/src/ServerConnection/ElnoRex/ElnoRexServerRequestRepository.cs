/*
 * Maps each ElnoRex server operation onto one async method. Each public method fills a request DTO
 * from its arguments and passes it to the private SendRequestToServer helper, which forwards it to
 * the shared MELLAREXServerConnection's SimpleServerRequest. Each method then unwraps the
 * SRServerRequestResult it gets back. A reply whose Success flag is false becomes null, or
 * Guid.Empty for the crop id lookup, so callers must check the return value rather than assume
 * data. Several methods return an inner member of the result, such as Data or a model list,
 * instead of the whole DTO. The class holds no state besides the connection.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using CropRecordsPCL.Enums;
using CropRecordsPCL.GIS.ElnoRex;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.ServerConnection.FileSync;
using CropRecordsPCL.ServerConnection.FileSync.FileSync_GetCheckSumFromFieldAndFilename;
using CropRecordsPCL.ServerConnection.ElnoRex.DataTransferObjects;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Sync.CropRecordsServerSync.ElnoRexAIModel.Admin_GetElnoRexAIModels;

namespace CropRecordsPCL.ServerConnection.ElnoRex
{
    [SRDISingletonAsInterfaces]
    public class ElnoRexServerRequestRepository : IElnoRexServerRequestRepository
    {
        /// <summary>
        /// The one connection every request goes through; it is set in the constructor and, being
        /// readonly, never replaced.
        /// </summary>
        private readonly MELLAREXServerConnection _serverConnection;

        public ElnoRexServerRequestRepository(MELLAREXServerConnection serverConnection)
        {
            _serverConnection = serverConnection;
        }


        /// <summary>
        /// Every request is sent with CancellationToken.None, so callers of this repository cannot
        /// cancel one. The two type arguments choose the request shape that is sent and the result
        /// type expected back.
        /// </summary>
        private async Task<SRServerRequestResult<ResultType>> SendRequestToServer<RequestType, ResultType>(RequestType request)
        {
            return await _serverConnection.SimpleServerRequest<RequestType, ResultType>(request, System.Threading.CancellationToken.None).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends the field and date range exactly as given, with no day-boundary adjustment, and
        /// returns the whole result, or null on failure.
        /// </summary>
        public async Task<GetRequestsForSelectedYearAndFieldResult> GetRequestsForSelectedYearAndField(Guid fieldId, DateTime startDate, DateTime endDate)
        {
            GetRequestsForSelectedYearAndFieldRequest getRequestsForSelectedYearAndFieldRequest = new GetRequestsForSelectedYearAndFieldRequest
            {
                FieldId = fieldId,
                StartDate = startDate,
                EndDate = endDate
            };

            SRServerRequestResult<GetRequestsForSelectedYearAndFieldResult> getRequestsForSelectedYearAndFieldResult =
                await SendRequestToServer<GetRequestsForSelectedYearAndFieldRequest, GetRequestsForSelectedYearAndFieldResult>(
                    getRequestsForSelectedYearAndFieldRequest).ConfigureAwait(false);

            return !getRequestsForSelectedYearAndFieldResult.Success ? null : getRequestsForSelectedYearAndFieldResult.Result;
        }

        /// <summary>
        /// The bucket name and path go into the request unchanged. The download-URL result comes
        /// back whole, or null when Success is false.
        /// </summary>
        public async Task<GetFileDownloadUrlResultDTO> SyncGetFileDownloadUrl(string bucketName, string path)
        {
            GetFileDownloadUrlRequestDTO getFileDownloadUrlRequest = new GetFileDownloadUrlRequestDTO
            {
                BucketName = bucketName,
                Path = path
            };

            SRServerRequestResult<GetFileDownloadUrlResultDTO> getFileDownloadUrlResult =
                await SendRequestToServer<GetFileDownloadUrlRequestDTO, GetFileDownloadUrlResultDTO>(getFileDownloadUrlRequest);

            return !getFileDownloadUrlResult.Success ? null : getFileDownloadUrlResult.Result;
        }

        /// <summary>
        /// The field id is stored in the DTO's member spelled Fieldid. The checksum result is
        /// returned whole, or null on failure.
        /// </summary>
        public async Task<GetCheckSumFromFieldAndFilenameResultDTO> GetFileSyncShaFromFieldAndFilename(Guid fieldId, string fileName)
        {
            GetCheckSumFromFieldAndFilenameRequestDTO getCheckSumFromFieldAndFilenameRequestDTO = new GetCheckSumFromFieldAndFilenameRequestDTO
            {
                Fieldid = fieldId,
                FileName = fileName
            };

            SRServerRequestResult<GetCheckSumFromFieldAndFilenameResultDTO> getCheckSumFromFieldAndFilenameResultDTO =
                await SendRequestToServer<GetCheckSumFromFieldAndFilenameRequestDTO, GetCheckSumFromFieldAndFilenameResultDTO>(
                    getCheckSumFromFieldAndFilenameRequestDTO);

            return !getCheckSumFromFieldAndFilenameResultDTO.Success ? null : getCheckSumFromFieldAndFilenameResultDTO.Result;
        }

        /// <summary>
        /// The request carries no arguments at all. The method adds nothing beyond the
        /// null-on-failure rule.
        /// </summary>
        public async Task<GetAllElnoRexAIModels_ResultDTO> GetAllElnoRexAiModels()
        {
            GetAllElnoRexAIModels_RequestDTO requestDto = new GetAllElnoRexAIModels_RequestDTO();

            SRServerRequestResult<GetAllElnoRexAIModels_ResultDTO> result =
                await SendRequestToServer<GetAllElnoRexAIModels_RequestDTO, GetAllElnoRexAIModels_ResultDTO>(requestDto).ConfigureAwait(false);


            return !result.Success ? null : result.Result;
        }

        /// <summary>
        /// Returns the ElnoRexCropAIModels list from inside the result rather than the result DTO.
        /// </summary>
        public async Task<List<ElnoRexCropAIModel_DO>> GetElnoRexCropAiModelByCropId(Guid cropId)
        {
            ElnoRexCropAIModel_GetByCropID_RequestDTO requestDto = new ElnoRexCropAIModel_GetByCropID_RequestDTO
            {
                CropID = cropId
            };

            SRServerRequestResult<ElnoRexCropAIModel_List_ResultDTO> result =
                await SendRequestToServer<ElnoRexCropAIModel_GetByCropID_RequestDTO, ElnoRexCropAIModel_List_ResultDTO>(requestDto).ConfigureAwait(false);

            // A null return therefore means either that the call failed or that the list itself
            // was null in a successful reply.
            return !result.Success ? null : result.Result.ElnoRexCropAIModels;
        }


        /// <summary>
        /// The request pairs the crop planting id with the SelectOne action before it is sent.
        /// </summary>
        public async Task<Guid> GetCropIdFromCropPlanting(Guid cropPlantingId)
        {
            GetCropIdFromCropPlantingRequestDTO req = new GetCropIdFromCropPlantingRequestDTO
            {
                CropPlantingId = cropPlantingId,
                Action = SqlOperation.SelectOne
            };

            SRServerRequestResult<GetCropIdFromCropPlantingResultDTO> requestCropIdFromCropPlanting =
                await SendRequestToServer<GetCropIdFromCropPlantingRequestDTO, GetCropIdFromCropPlantingResultDTO>(req).ConfigureAwait(false);

            // Guid is a value type, so failure is reported as Guid.Empty instead of null. A caller
            // cannot tell a failed call from a successful reply whose Data is Guid.Empty.
            return !requestCropIdFromCropPlanting.Success ? Guid.Empty : requestCropIdFromCropPlanting.Result.Data;
        }

        /// <summary>
        /// Builds a V1 image filter for one farm and one field, then wraps it in a
        /// GetElnoRexImagesRequestDTO. The FieldIDs list is created with capacity one and holds
        /// only fieldId. The name list is empty and junk images are always excluded.
        /// </summary>
        public async Task<GetElnoRexImagesResultDTO> GetElnoRexImages(DateTime startDate, DateTime endDate, Guid fieldId, Guid farmId)
        {
            // Both bounds pass through StartOfDay and EndOfDay before sending, while
            // GetElnoRexMaps and GetRequestsForSelectedYearAndField send their dates unchanged.
            ServerSync_ElnoRex_GetImages_RequestFilter_V1 getImagesRequestDTO = new ServerSync_ElnoRex_GetImages_RequestFilter_V1
            {
                FarmID = farmId,
                FieldIDs = new List<Guid>(1) { fieldId },
                StartDate = startDate.StartOfDay(),
                EndDate = endDate.EndOfDay(),
                ElnoRexNames = new List<string>(),
                IncludeJunkImages = false
            };

            GetElnoRexImagesRequestDTO request = new GetElnoRexImagesRequestDTO
            {
                Filter = getImagesRequestDTO
            };

            SRServerRequestResult<GetElnoRexImagesResultDTO> result =
                await SendRequestToServer<GetElnoRexImagesRequestDTO, GetElnoRexImagesResultDTO>(request).ConfigureAwait(false);

            return !result.Success ? null : result.Result;
        }

        /// <summary>
        /// Uses the same filter type as GetElnoRexImages, but it passes the caller's includeJunk
        /// flag through instead of fixing it to false. It also returns the separate
        /// GetElnoRexImagesByDatesResultDTO type.
        /// </summary>
        public async Task<GetElnoRexImagesByDatesResultDTO> GetElnoRexImagesForDates(List<DateTime> dates, Guid fieldId, Guid farmId, bool includeJunk)
        {
            // Unlike GetElnoRexImages, this filter selects by discrete operation dates instead of
            // a start and end range.
            ServerSync_ElnoRex_GetImages_RequestFilter_V1 getImagesRequestDTO = new ServerSync_ElnoRex_GetImages_RequestFilter_V1
            {
                FarmID = farmId,
                FieldIDs = new List<Guid>(1) { fieldId },               
                OperationDates = dates,
                ElnoRexNames = new List<string>(),
                IncludeJunkImages = includeJunk
            };

            // The filter travels inside a by-dates request wrapper, so the server receives it as a
            // different request type from GetElnoRexImages.
            GetElnoRexImagesByDatesRequestDTO request = new GetElnoRexImagesByDatesRequestDTO
            {
                Filter = getImagesRequestDTO
            };

            SRServerRequestResult<GetElnoRexImagesByDatesResultDTO> result =
                await SendRequestToServer<GetElnoRexImagesByDatesRequestDTO, GetElnoRexImagesByDatesResultDTO>(request).ConfigureAwait(false);

            return !result.Success ? null : result.Result;
        }

        /// <summary>
        /// Sends one FieldID with the raw start and end dates. GetElnoRexMapsForMultipleFields is
        /// the variant that takes a list of fields.
        /// </summary>
        public async Task<GetElnoRexMapsResultDTO> GetElnoRexMaps(DateTime startDate, DateTime endDate, Guid fieldId)
        {
            ServerSync_ElnoRex_GetMaps_RequestFilter_V1 getMapsRequestDTO = new ServerSync_ElnoRex_GetMaps_RequestFilter_V1
            {
                StartDate = startDate,
                EndDate = endDate,
                FieldID = fieldId
            };

            GetElnoRexMapsRequestDTO request = new GetElnoRexMapsRequestDTO
            {
                Filter = getMapsRequestDTO
            };

            SRServerRequestResult<GetElnoRexMapsResultDTO> result =
                await SendRequestToServer<GetElnoRexMapsRequestDTO, GetElnoRexMapsResultDTO>(request).ConfigureAwait(false);

            return !result.Success ? null : result.Result;
        }

        /// <summary>
        /// withCrop defaults to false and is sent as FetchCrop. The fieldIds list is passed as
        /// given, so an empty list reaches the server as an empty list.
        /// </summary>
        public async Task<GetElnoRexMapsForMultipleFieldsResultDTO> GetElnoRexMapsForMultipleFields(DateTime startDate, DateTime endDate, List<Guid> fieldIds, bool withCrop = false)
        {
            ServerSync_ElnoRex_GetMapsForMultipleFields_RequestFilter_V1 getMapsRequestDTO = new ServerSync_ElnoRex_GetMapsForMultipleFields_RequestFilter_V1
            {
                StartDate = startDate,
                EndDate = endDate,
                FieldIds = fieldIds,
                FetchCrop = withCrop
            };

            GetElnoRexMapsForMultipleFieldsRequestDTO request = new GetElnoRexMapsForMultipleFieldsRequestDTO
            {
                Filter = getMapsRequestDTO
            };

            SRServerRequestResult<GetElnoRexMapsForMultipleFieldsResultDTO> result =
                await SendRequestToServer<GetElnoRexMapsForMultipleFieldsRequestDTO, GetElnoRexMapsForMultipleFieldsResultDTO>(request).ConfigureAwait(false);

            return !result.Success ? null : result.Result;
        }


        /// <summary>
        /// Takes only a field id. The count named in the method name stays inside the returned DTO,
        /// which comes back whole, or null on failure.
        /// </summary>
        public async Task<GetElnoRexUnprocessedRequestsResultDTO> GetUnprocessedRequestsCountForFieldIdAsync(Guid fieldId)
        {
            GetElnoRexUnprocessedRequestsRequestDTO getMapsRequestDTO = new GetElnoRexUnprocessedRequestsRequestDTO
            {
                FieldId = fieldId
            };

            SRServerRequestResult<GetElnoRexUnprocessedRequestsResultDTO> result =
                await SendRequestToServer<GetElnoRexUnprocessedRequestsRequestDTO, GetElnoRexUnprocessedRequestsResultDTO>(getMapsRequestDTO).ConfigureAwait(false);

            return !result.Success ? null : result.Result;
        }

        /// <summary>
        /// Follows the same pattern as GetUnprocessedRequestsCountForFieldIdAsync, but uses the
        /// map-count request and result types.
        /// </summary>
        public async Task<GetUnprocessedMapCountResultDTO> GetUnprocessedMapCountForFieldIdAsync(Guid fieldId)
        {
            GetUnprocessedMapCountRequestDTO getMapsRequestDTO = new GetUnprocessedMapCountRequestDTO
            {
                FieldId = fieldId
            };

            SRServerRequestResult<GetUnprocessedMapCountResultDTO> result =
                await SendRequestToServer<GetUnprocessedMapCountRequestDTO, GetUnprocessedMapCountResultDTO>(getMapsRequestDTO).ConfigureAwait(false);

            return !result.Success ? null : result.Result;
        }

        /// <summary>
        /// Sends every name in one request. GetFarmsBySingleElnoRexNameAsync is the one-name
        /// variant, and its result Data is a sequence of (FarmId, FarmName) pairs.
        /// </summary>
        public async Task<GetFarmsByElnoRexNameResultDTO> GetFarmsByElnoRexNameAsync(List<string> elnorexNames)
        {
            GetFarmsByElnoRexNameRequestDTO requestDto = new GetFarmsByElnoRexNameRequestDTO
            {
                ElnoRexNames = elnorexNames
            };

            SRServerRequestResult<GetFarmsByElnoRexNameResultDTO> result =
                await SendRequestToServer<GetFarmsByElnoRexNameRequestDTO, GetFarmsByElnoRexNameResultDTO>(requestDto).ConfigureAwait(false);

            return !result.Success ? null : result.Result;
        }

        /// <summary>
        /// Wraps the single name in its own request type and returns that result whole, or null on
        /// failure.
        /// </summary>
        public async Task<GetFarmsBySingleElnoRexNameResultDTO> GetFarmsBySingleElnoRexNameAsync(string elnorexName)
        {
            GetFarmsBySingleElnoRexNameRequestDTO requestDto = new GetFarmsBySingleElnoRexNameRequestDTO
            {
                ElnoRexName = elnorexName
            };

            SRServerRequestResult<GetFarmsBySingleElnoRexNameResultDTO> result =
                await SendRequestToServer<GetFarmsBySingleElnoRexNameRequestDTO, GetFarmsBySingleElnoRexNameResultDTO>(requestDto).ConfigureAwait(false);

            return !result.Success ? null : result.Result;
            
        }
        
        /// <summary>
        /// resultIncludesCropNames defaults to false. The request type is the single-farm DTO,
        /// while the result type is GetElnoRexFarmFieldsByFarmResultDTO.
        /// </summary>
        public async Task<GetElnoRexFarmFieldsByFarmResultDTO> GetElnoRexFarmFieldsBySingleFarm(string elnoRexName, Guid farmId, bool resultIncludesCropNames = false)
        { 
            GetElnoRexFarmFieldsBySingleFarmRequestDTO requestDto = new GetElnoRexFarmFieldsBySingleFarmRequestDTO
            {
                ElnoRexName = elnoRexName,
                FarmId = farmId,
                ResultIncludesCropNames = resultIncludesCropNames
            };

            SRServerRequestResult<GetElnoRexFarmFieldsByFarmResultDTO> result = await SendRequestToServer<GetElnoRexFarmFieldsBySingleFarmRequestDTO, GetElnoRexFarmFieldsByFarmResultDTO>(requestDto).ConfigureAwait(false);

            // This if block keeps the same null-on-failure rule that the other methods write as a
            // ternary.
            if(!result.Success)
            {
                return null;
            }
            
            return result.Result;
        }

        /// <summary>
        /// The four detection-type methods share one request DTO and one result DTO. They differ
        /// only in the SqlOperation Action and in whether a DetectionType is attached. This one
        /// sends SelectMany with no DetectionType and returns the Data sequence.
        /// </summary>
        public async Task<IEnumerable<ElnoRexDetectionType>> GetElnoRexDetectionTypes()
        {
            ElnoRexDetectionTypesRequestDTO requestDTO = new ElnoRexDetectionTypesRequestDTO
            {
                Action = SqlOperation.SelectMany
            };

            SRServerRequestResult<ElnoRexDetectionTypesResultDTO> result = await SendRequestToServer<ElnoRexDetectionTypesRequestDTO, ElnoRexDetectionTypesResultDTO>(requestDTO);

            return !result.Success ? null : result.Result.Data;
        }

        /// <summary>
        /// Sends the new detection type with the Create action and returns the whole Data sequence
        /// from the reply, not a single item.
        /// </summary>
        public async Task<IEnumerable<ElnoRexDetectionType>> CreateElnoRexDetectionType(ElnoRexDetectionType detectionType)
        {
            ElnoRexDetectionTypesRequestDTO requestDTO = new ElnoRexDetectionTypesRequestDTO
            {
                Action = SqlOperation.Create,
                DetectionType = detectionType
            };

            SRServerRequestResult<ElnoRexDetectionTypesResultDTO> result = await SendRequestToServer<ElnoRexDetectionTypesRequestDTO, ElnoRexDetectionTypesResultDTO>(requestDTO);

            return !result.Success ? null : result.Result.Data;
        }

        /// <summary>
        /// Selects by passing the whole detectionType object, not a bare id, under the SelectOne
        /// action.
        /// </summary>
        public async Task<ElnoRexDetectionType> GetElnoRexDetectionTypeById(ElnoRexDetectionType detectionType)
        {
            ElnoRexDetectionTypesRequestDTO requestDTO = new ElnoRexDetectionTypesRequestDTO
            {
                Action = SqlOperation.SelectOne,
                DetectionType = detectionType
            };

            SRServerRequestResult<ElnoRexDetectionTypesResultDTO> result = await SendRequestToServer<ElnoRexDetectionTypesRequestDTO, ElnoRexDetectionTypesResultDTO>(requestDTO).ConfigureAwait(false);

            // The || short-circuits, so Data is only read when Success is true. An empty Data
            // gives null, and a Data holding two items gives the first one.
            return !result.Success || !result.Result.Data.Any() ? null : result.Result.Data.First();
        }

        /// <summary>
        /// Sends the detection type with the Delete action.
        /// </summary>
        public async Task<ElnoRexDetectionType> DeleteElnoRexDetectionTypeById(ElnoRexDetectionType detectionType)
        {
            ElnoRexDetectionTypesRequestDTO requestDTO = new ElnoRexDetectionTypesRequestDTO
            {
                Action = SqlOperation.Delete,
                DetectionType = detectionType
            };

            SRServerRequestResult<ElnoRexDetectionTypesResultDTO> result = await SendRequestToServer<ElnoRexDetectionTypesRequestDTO, ElnoRexDetectionTypesResultDTO>(requestDTO).ConfigureAwait(false);

            // Uses the same first-or-null rule as the select-one lookup: the first item the reply
            // lists, or null on failure or an empty Data.
            return !result.Success || !result.Result.Data.Any() ? null : result.Result.Data.First();
        }

        /// <summary>
        /// year arrives as a string here, while the date-cluster-by-year request uses an int. The
        /// farm and field ids come straight from the caller.
        /// </summary>
        public async Task<ReallocateElnoRexImagesResultDTO> ReallocateElnoRexImagesAsync(Guid farmID, Guid fieldID, string year)
        {
            ReallocateElnoRexImagesRequestDTO requestDTO = new ReallocateElnoRexImagesRequestDTO
            {
                CompanyID = Guid.Empty,
                FarmID = farmID,
                FieldID = fieldID,
                Year = year
            };

            SRServerRequestResult<ReallocateElnoRexImagesResultDTO> result = await SendRequestToServer<ReallocateElnoRexImagesRequestDTO, ReallocateElnoRexImagesResultDTO>(requestDTO).ConfigureAwait(false);

            return !result.Success ? null : result.Result;
        }

        /// <summary>
        /// Takes only a field id and returns the map-dates DTO whole, or null on failure.
        /// </summary>
        public async Task<GetElnoRexMapDatesResultDTO> GetElnoRexMapDates(Guid fieldId)
        {
            GetElnoRexMapDatesRequestDTO requestDTO = new GetElnoRexMapDatesRequestDTO
            {
                FieldId = fieldId
            };

            SRServerRequestResult<GetElnoRexMapDatesResultDTO> result = 
                await SendRequestToServer<GetElnoRexMapDatesRequestDTO, GetElnoRexMapDatesResultDTO>(requestDTO).ConfigureAwait(false);

            return !result.Success ? null : result.Result;
        }
        
        /// <summary>
        /// The merge is sent as a Create action on ElnoRexMapsRequestDTO carrying the field and the
        /// date range. The dates are not adjusted to day boundaries.
        /// </summary>
        public async Task<ElnoRexMapsResultDTO> MergeElnoRexMap(DateTime startDate, DateTime endDate, Guid fieldId)
        {
            ElnoRexMapsRequestDTO requestDTO = new ElnoRexMapsRequestDTO
            {
                Action = SqlOperation.Create,
                FieldId = fieldId,
                StartDate = startDate,
                EndDate = endDate
            };

            SRServerRequestResult<ElnoRexMapsResultDTO> result = 
                await SendRequestToServer<ElnoRexMapsRequestDTO, ElnoRexMapsResultDTO>(requestDTO).ConfigureAwait(false);

            return !result.Success ? null : result.Result;
        }
    }
}
