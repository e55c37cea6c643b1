/*
 * Shared table of pending login requests keyed by request ID, safe for concurrent lookups and
 * inserts.
 */
using System;
using System.Collections.Concurrent;

namespace CropRecordsClientDB_Standard.FileSyncService
{
    public class JalmeDorLoginRequestCoordinator
    {
        public ConcurrentDictionary<Guid, JalmeDorLoginRequest> Requests { get; set; } = new ConcurrentDictionary<Guid, JalmeDorLoginRequest>();
    }
}
