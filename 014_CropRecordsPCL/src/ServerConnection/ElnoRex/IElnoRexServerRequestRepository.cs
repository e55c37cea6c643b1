/*
 * Every call is asynchronous and returns a result DTO, a model list or a Guid, so callers await
 * one server request per lookup. Most calls key on a field Guid, some also take a farm Guid, and
 * date windows are passed as start and end DateTime pairs. Some calls chain by type:
 * GetCropIdFromCropPlanting yields the crop Guid that GetElnoRexCropAiModelByCropId takes.
 */
using CropRecordsPCL.ServerConnection.FileSync.FileSync_GetCheckSumFromFieldAndFilename;
using CropRecordsPCL.ServerConnection.ElnoRex.DataTransferObjects;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.Sync.CropRecordsServerSync.ElnoRexAIModel.Admin_GetElnoRexAIModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection.ElnoRex
{
	/// <summary>
	/// Server calls for ElnoRex requests, images, maps, models and farm lookups.
	/// </summary>
	public interface IElnoRexServerRequestRepository
	{
		Task<GetRequestsForSelectedYearAndFieldResult> GetRequestsForSelectedYearAndField(Guid fieldId,
			DateTime startDate, DateTime endDate);

		/// <summary>
		/// Takes a bucket name and a path and returns a GetFileDownloadUrlResultDTO rather than the
		/// file itself.
		/// </summary>
		Task<GetFileDownloadUrlResultDTO> SyncGetFileDownloadUrl(string bucketName, string path);

		Task<GetAllElnoRexAIModels_ResultDTO> GetAllElnoRexAiModels();

		Task<List<ElnoRexCropAIModel_DO>> GetElnoRexCropAiModelByCropId(Guid cropId);

		Task<Guid> GetCropIdFromCropPlanting(Guid cropPlantingId);

		// Gets the ElnoRex images for a list of dates, so the client will know what is available.

		Task<GetElnoRexImagesByDatesResultDTO> GetElnoRexImagesForDates(List<DateTime> dates, Guid fieldId, Guid farmId,
			bool includeJunk);

		Task<GetElnoRexImagesResultDTO> GetElnoRexImages(DateTime startDate, DateTime endDate, Guid fieldId, Guid farmId);

		Task<GetElnoRexMapsResultDTO> GetElnoRexMaps(DateTime startDate, DateTime endDate, Guid fieldId);

		/// <summary>
		/// Takes a list of field Guids instead of one; withCrop has no default, so every caller
		/// must choose it.
		/// </summary>
		Task<GetElnoRexMapsForMultipleFieldsResultDTO> GetElnoRexMapsForMultipleFields(DateTime startDate,
			DateTime endDate, List<Guid> fieldIds, bool withCrop);

		Task<GetCheckSumFromFieldAndFilenameResultDTO> GetFileSyncShaFromFieldAndFilename(Guid fieldId, String fileName);

		Task<GetElnoRexUnprocessedRequestsResultDTO> GetUnprocessedRequestsCountForFieldIdAsync(Guid fieldId);

		Task<GetUnprocessedMapCountResultDTO> GetUnprocessedMapCountForFieldIdAsync(Guid fieldId);

		/// <summary>
		/// The list form and the single-name form below return different DTO types.
		/// </summary>
		Task<GetFarmsByElnoRexNameResultDTO> GetFarmsByElnoRexNameAsync(List<string> elnorexNames);

		Task<GetFarmsBySingleElnoRexNameResultDTO> GetFarmsBySingleElnoRexNameAsync(string elnorexName);

		/// <summary>
		/// resultIncludesCropNames defaults to false, so callers that leave it out pass false.
		/// </summary>
		Task<GetElnoRexFarmFieldsByFarmResultDTO> GetElnoRexFarmFieldsBySingleFarm(string elnoRexName, Guid farmId,
			bool resultIncludesCropNames = false);

		Task<IEnumerable<ElnoRexDetectionType>> GetElnoRexDetectionTypes();

		Task<IEnumerable<ElnoRexDetectionType>> CreateElnoRexDetectionType(ElnoRexDetectionType detectionType);

		/// <summary>
		/// Despite the ById name, the lookup takes a whole ElnoRexDetectionType object.
		/// </summary>
		Task<ElnoRexDetectionType> GetElnoRexDetectionTypeById(ElnoRexDetectionType detectionType);

		Task<ElnoRexDetectionType> DeleteElnoRexDetectionTypeById(ElnoRexDetectionType detectionType);

		/// <summary>
		/// The year is passed as a string, unlike the DateTime values elsewhere in this interface.
		/// </summary>
		Task<ReallocateElnoRexImagesResultDTO> ReallocateElnoRexImagesAsync(Guid farmID, Guid fieldID, string year);

		Task<GetElnoRexMapDatesResultDTO> GetElnoRexMapDates(Guid fieldId);

		/// <summary>
		/// Takes the same start, end and field arguments as GetElnoRexMaps but returns an
		/// ElnoRexMapsResultDTO.
		/// </summary>
		Task<ElnoRexMapsResultDTO> MergeElnoRexMap(DateTime startDate, DateTime endDate, Guid fieldId);
	}
}
