/*
 * Tracks the progress of a file re-enable request. Its stage and current farm name are set under a
 * one-slot async lock, and GetStruct copies them into a DataContract type for serialization.
 */
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    public class ReEnableFiles_Status
    {
        /// <summary>
        /// A one-permit semaphore, so only one setter writes at a time.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// These are public fields, so they can also be written directly without taking the lock.
        /// </summary>
        public string Stage = "Starting";
        public System.Guid RequestID = System.Guid.Empty;
        public string FarmName = "";

        public ReEnableFiles_Status(System.Guid requestID)
        {
            RequestID = requestID;
        }

        public async Task SetStage(string stage)
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                Stage = stage;
            }

            finally
            {
                _lock.Release();
            }
        }

        public async Task SetFarmName(string farmName)
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                FarmName = farmName;
            }

            finally
            {
                _lock.Release();
            }
        }

        /// <summary>
        /// Reads the fields without taking the lock, returning a snapshot of whatever values are
        /// current.
        /// </summary>
        public ReEnableFiles_Status_Struct GetStruct()
        {
            return new ReEnableFiles_Status_Struct
            {
                Stage = Stage,
                RequestID = RequestID,
                FarmName = FarmName
            };
        }
    }

    /// <summary>
    /// Serializable snapshot; all three members default to empty values.
    /// </summary>
    [DataContract]
    public class ReEnableFiles_Status_Struct
    {
        [DataMember]
        public string Stage { get; set; } = "";
        [DataMember]
        public System.Guid RequestID { get; set; } = System.Guid.Empty;
        [DataMember]
        public string FarmName { get; set; } = "";

    }
}
