/*
 * Keeps an in-memory record of file sync upload and download requests and can dump it as JSON.
 * Each direction has an active set and a completed set. Callers add a request when it starts and
 * finish it when it ends. Finishing removes the request from the active dictionary, stores it in
 * the completed one and appends its ID to a FIFO queue. That queue drives eviction, so each
 * completed set holds at most MaxCompletedRequests entries and the oldest leave first. Every
 * public method awaits the same one-slot semaphore before touching the dictionaries, so calls
 * through them run one at a time.
 */
using Newtonsoft.Json;
using OneOf.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.FileSync.FileSyncStatusTracer
{
	/// <summary>
	/// With OptIn, Json.NET writes only the [JsonProperty] members, which are the four
	/// dictionaries; the queues, the cap and the semaphore are not serialized.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class FileSyncStatusTracer
	{
		/// <summary>
		/// Cap on each completed dictionary, enforced through the ID queues rather than the
		/// dictionary counts.
		/// </summary>
		private int MaxCompletedRequests = 5000;

		[JsonProperty]
		public Dictionary<Guid, CRFileSyncUploadRequest> ActiveUploadRequests = new Dictionary<Guid, CRFileSyncUploadRequest>();

		[JsonProperty]
		public Dictionary<Guid, CRFileSyncUploadRequest> CompletedUploadRequests = new Dictionary<Guid, CRFileSyncUploadRequest>();

		/// <summary>
		/// Completed upload IDs in the order they finished; its Count decides when the oldest
		/// completed upload is evicted.
		/// </summary>
		Queue<Guid> UploadRequestIDs = new Queue<Guid>();

		[JsonProperty]
		public Dictionary<Guid, CRFileSyncDownloadRequest> ActiveDownloadRequests = new Dictionary<Guid, CRFileSyncDownloadRequest>();

		[JsonProperty]
		public Dictionary<Guid, CRFileSyncDownloadRequest> CompletedDownloadRequests = new Dictionary<Guid, CRFileSyncDownloadRequest>();

		Queue<Guid> DownloadRequestIDs = new Queue<Guid>();

		/// <summary>
		/// A count of 1 and a maximum of 1 make this an async mutex; every holder releases it in a
		/// finally block, so an exception cannot leave it taken.
		/// </summary>
		private SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1, 1);

		public async Task<string> TakeSnapShot()
		{
			await semaphoreSlim.WaitAsync().ConfigureAwait(false);
			try
			{

				// The values are copied into new lists and serialized while the lock is held, so
				// the JSON reflects one consistent moment; the dictionary keys are dropped because
				// each request object carries its own ID.
				FileSyncStatusTracerToSerialize fsst = new FileSyncStatusTracerToSerialize()
				{
					ActiveDownloadRequests = ActiveDownloadRequests.Select(d => d.Value).ToList(),
					CompletedDownloadRequests = CompletedDownloadRequests.Select(d => d.Value).ToList(),
					ActiveUploadRequests = ActiveUploadRequests.Select(d => d.Value).ToList(),
					CompletedUploadRequests = CompletedUploadRequests.Select(d => d.Value).ToList(),
				};

				return JsonConvert.SerializeObject(fsst);
			}
			finally
			{
				semaphoreSlim.Release();
			}
		}

		public async Task CRFileSyncDownloadRequest_Add(CRFileSyncDownloadRequest downloadRequest)
		{
			await semaphoreSlim.WaitAsync().ConfigureAwait(false);
			try
			{

				// A second Add with an ID that is already active is ignored, and the first stored
				// instance stays.
				if (!ActiveDownloadRequests.Any(t => t.Key == downloadRequest.CRFileSyncDownloadRequestID))
				{
					ActiveDownloadRequests.Add(downloadRequest.CRFileSyncDownloadRequestID, downloadRequest);
				}
			}
			finally
			{
				semaphoreSlim.Release();
			}
		}

		public async Task CRFileSyncDownloadRequest_Finish(CRFileSyncDownloadRequest downloadRequest)
		{
			await semaphoreSlim.WaitAsync().ConfigureAwait(false);
			try
			{
				// Finish also works for a request that was never added; in that case the removal
				// step simply does nothing.
				if (ActiveDownloadRequests.Any(t => t.Key == downloadRequest.CRFileSyncDownloadRequestID))
					ActiveDownloadRequests.Remove(downloadRequest.CRFileSyncDownloadRequestID);

				// An ID that is already completed changes nothing here, so the queue never gets
				// the same ID twice; eviction runs before the Add so the count stays within the
				// cap.
				if (!CompletedDownloadRequests.Any(t => t.Key == downloadRequest.CRFileSyncDownloadRequestID))
				{
					DeleteDownloadRequestsIfTooMany();
					CompletedDownloadRequests.Add(downloadRequest.CRFileSyncDownloadRequestID, downloadRequest);
					DownloadRequestIDs.Enqueue(downloadRequest.CRFileSyncDownloadRequestID);
				}
			}
			finally
			{
				semaphoreSlim.Release();
			}
		}

		void DeleteDownloadRequestsIfTooMany()
		{
			// Example: with 5000 queued IDs, finishing a 5001st request dequeues the oldest ID and
			// removes its entry, then the new one is added, leaving 5000. Only one entry is
			// evicted per call.
			if (DownloadRequestIDs.Count >= MaxCompletedRequests)
			{
				Guid requestGuid = DownloadRequestIDs.Dequeue();
				if (CompletedDownloadRequests.ContainsKey(requestGuid))
					CompletedDownloadRequests.Remove(requestGuid);
			}
		}

		public async Task CRFileSyncUploadRequest_Add(CRFileSyncUploadRequest uploadRequest)
		{
			await semaphoreSlim.WaitAsync().ConfigureAwait(false);
			try
			{
				if (!ActiveUploadRequests.Any(t => t.Key == uploadRequest.CRFileSyncUploadRequestID))
				{
					ActiveUploadRequests.Add(uploadRequest.CRFileSyncUploadRequestID, uploadRequest);
				}
			}
			finally
			{
				semaphoreSlim.Release();
			}
		}

		public async Task CRFileSyncUploadRequest_Finish(CRFileSyncUploadRequest uploadRequest)
		{
			await semaphoreSlim.WaitAsync().ConfigureAwait(false);
			try
			{
				if (ActiveUploadRequests.Any(t => t.Key == uploadRequest.CRFileSyncUploadRequestID))
					ActiveUploadRequests.Remove(uploadRequest.CRFileSyncUploadRequestID);

				// Mirrors the download path: upload completion dedupes by ID and evicts the oldest
				// entry before adding.
				if (!CompletedUploadRequests.Any(t => t.Key == uploadRequest.CRFileSyncUploadRequestID))
				{
					DeleteUploadRequestsIfTooMany();
					CompletedUploadRequests.Add(uploadRequest.CRFileSyncUploadRequestID, uploadRequest);
					UploadRequestIDs.Enqueue(uploadRequest.CRFileSyncUploadRequestID);
				}
			}
			finally
			{
				semaphoreSlim.Release();
			}
		}

		void DeleteUploadRequestsIfTooMany()
		{
			if (UploadRequestIDs.Count >= MaxCompletedRequests)
			{
				Guid requestGuid = UploadRequestIDs.Dequeue();
				if (CompletedUploadRequests.ContainsKey(requestGuid))
					CompletedUploadRequests.Remove(requestGuid);
			}
		}
	}

	/// <summary>
	/// Plain list-shaped container used only for the snapshot JSON; without attributes, all four
	/// public properties are serialized.
	/// </summary>
	public class FileSyncStatusTracerToSerialize
	{
		public List<CRFileSyncDownloadRequest> ActiveDownloadRequests { get; set; }
		public List<CRFileSyncDownloadRequest> CompletedDownloadRequests { get; set; }

		public List<CRFileSyncUploadRequest> ActiveUploadRequests { get; set; }

		public List<CRFileSyncUploadRequest> CompletedUploadRequests { get; set; }
	}
}
