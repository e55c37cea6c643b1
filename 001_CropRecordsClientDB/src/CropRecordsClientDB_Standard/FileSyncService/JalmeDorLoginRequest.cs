/*
 * Represents one pending login request. ClaimRequest hands it to a single claimant,
 * CompleteRequest records the token once, and WaitForCompletion lets another task wait for that
 * token with a timeout. Claim and complete guard their state with the same lock.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsClientDB_Standard.FileSyncService
{
    public class JalmeDorLoginRequest
    {
        public Guid JalmeDorLoginRequestID { get; set; } = Guid.NewGuid();
        public string ServerName { get; set; } = "";
        public string UserName { get; set; } = "";
        public Guid UserID { get; set; } = Guid.Empty;
        public Guid RequestServiceID { get; set; } = Guid.Empty;
        public string Token { get; set; } = "";

        private object _lockObject = new object();
        /// <summary>
        /// RunContinuationsAsynchronously keeps a waiter's continuation from running inline inside
        /// CompleteRequest while the lock is held.
        /// </summary>
        private TaskCompletionSource<bool> _completionSource = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        public bool Completed { get; set; } = false;

        public bool ClaimRequest()
        {
            lock (_lockObject)
            {
                // An empty RequestServiceID means unclaimed; the first claim stamps a new GUID, so
                // every later call returns false.
                if (RequestServiceID != Guid.Empty)
                {
                    return false;
                }

                RequestServiceID = Guid.NewGuid();

                return true;
            }
        }

        public async Task CompleteRequest(string token)
        {
            lock (_lockObject)
            {
                if (Completed)
                {
                    return;
                }

                Token = token;
                Completed = true;
                _completionSource.TrySetResult(true);
            }
        }

        /// <summary>
        /// Returns true once the token has been delivered and false on timeout; it also returns
        /// false when cancellationToken fires, because the cancelled delay wins WhenAny instead of
        /// throwing.
        /// </summary>
        public async Task<bool> WaitForCompletion(TimeSpan timeout, System.Threading.CancellationToken cancellationToken)
        {
            // Create the timeout task that completes after the timeout
            var timeoutTask = Task.Delay(timeout, cancellationToken);

            // Wait for the completion source or the timeout, whichever finishes first
            var completedTask = await Task.WhenAny(_completionSource.Task, timeoutTask);

            // Check if the source completed or timed out
            return completedTask == _completionSource.Task;
        }
    }
}
