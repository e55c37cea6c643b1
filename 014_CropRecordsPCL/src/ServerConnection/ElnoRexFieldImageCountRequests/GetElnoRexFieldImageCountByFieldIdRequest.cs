/*
 * Fetches image counts for several fields in one batched server request. The extension method
 * wraps the given field ids in the request class, sends it through SimpleServerRequest, and
 * returns the result object, or null when the request reports failure.
 */
namespace CropRecordsPCL.ServerConnection.ElnoRexFieldImageCountRequests
{
	public static class ElnoRexFieldImageCount
	{
		public static async Task<ElnoRexFieldImageCountRequests_ServerResult?> GetElnoRexFieldImageCounts(this MELLAREXServerConnection serverConnection, List<Guid> fieldIds)
		{
			ElnoRexFieldImageCountRequests_ServerRequest requestDto = new ElnoRexFieldImageCountRequests_ServerRequest()
			{
				FieldIds = fieldIds
			};

			var serverRequestResult = await serverConnection.SimpleServerRequest<ElnoRexFieldImageCountRequests_ServerRequest, ElnoRexFieldImageCountRequests_ServerResult>(requestDto).ConfigureAwait(false);

			return serverRequestResult is { Success: false }
				? null
				: serverRequestResult.Result;

		}
	}

	public class ElnoRexFieldImageCountRequests_ServerRequest
	{
		public List<Guid> FieldIds { get; set; } = new List<Guid>();
	}

	public class ElnoRexFieldImageCountRequests_ServerResult
	{
		/// <summary>
		/// Maps each field id to its image count and starts empty; this result's own Success field
		/// is not checked by the method above.
		/// </summary>
		public Dictionary<Guid, long> FieldsImageCountDictionary = new Dictionary<Guid, long>();

		public bool Success;
	}
}
