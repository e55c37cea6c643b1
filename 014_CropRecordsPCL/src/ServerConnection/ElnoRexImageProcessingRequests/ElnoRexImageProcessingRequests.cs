/*
 * Retrieves the processing requests recorded against one image. GetElnoRexImageProcessingRequests
 * puts the image id into a request object, sends it through SimpleServerRequest, and returns a
 * result holding a list of ElnoRexImageProcessingRequestsDto, or null when the call reports
 * failure. Each DTO stores a request's JSON input and output with its completion, error and
 * insufficient-input flags.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.ServerConnection;
using NodaTime;

namespace CropRecordsPCL.ServerConnection.ElnoRexImageProcessingRequests
{
	public static class ElnoRexImageProcessing
	{
		public static async Task<ElnoRexImageProcessingRequests_ServerResult?> GetElnoRexImageProcessingRequests(this MELLAREXServerConnection serverConnection, Guid elnoRexImageId)
		{
			ElnoRexImageProcessingRequests_ServerRequest requestDto = new ElnoRexImageProcessingRequests_ServerRequest()
			{
				ElnoRexImageId = elnoRexImageId
			};

		var serverRequestResult = await serverConnection.SimpleServerRequest<ElnoRexImageProcessingRequests_ServerRequest , ElnoRexImageProcessingRequests_ServerResult>(requestDto).ConfigureAwait(false);

			// Only an explicit Success of false yields null; in every other case the wrapped
			// Result is returned as is.
			return serverRequestResult is { Success: false }
				? null
				: serverRequestResult.Result;

		}
	}

	public class ElnoRexImageProcessingRequestsDto
	{
		public Guid ElnoRexImageProcessingRequestId { get; set; } = Guid.Empty;

		public Guid ElnoRexImageId { get; set; } = Guid.Empty;

		/// <summary>
		/// Defaults to the moment the object is constructed, converting the UTC DateTime into a
		/// NodaTime Instant.
		/// </summary>
		public Instant TimeStamp { get; set; } = Instant.FromDateTimeUtc(DateTime.UtcNow);

		public string RequestJson { get; set; } = string.Empty;

		public string ResultJson { get; set; } = string.Empty;

		public bool Completed { get; set; }

		public bool Errors { get; set; }

		public bool InsufficientInput { get; set; }

		public string Tag { get; set; } = string.Empty;

		public string AiModelType { get; set; } = string.Empty;

		public string PlantStandData { get; set; } = string.Empty;
	}

	public class ElnoRexImageProcessingRequests_ServerRequest
	{
		public Guid ElnoRexImageId { get; set; } = Guid.Empty;
	}

	public class ElnoRexImageProcessingRequests_ServerResult
	{
		public List<ElnoRexImageProcessingRequestsDto> ProcessingRequests { get; set; } = new List<ElnoRexImageProcessingRequestsDto>();

		public bool Success;
	}
}
