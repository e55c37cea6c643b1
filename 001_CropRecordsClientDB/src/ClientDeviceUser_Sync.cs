/*
 * Runs one sync pass for the injected client device user. It marks incomplete file instances as
 * failed, registers the device if needed, logs in, and refreshes the license and user settings. An
 * uninitialized device then polls the server until initial setup and farm subscriptions finish; an
 * initialized one submits local changes first. In both cases a background task is started to fetch
 * server changes. The class also applies incoming revision strings through per-type handlers with
 * one batched row write, gathers local revisions to send, and records the server's confirmations
 * in the revisions table, all through the shared ClientDeviceUser and its dbinfo.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using Microsoft.Extensions.Logging;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Sync.UserSettings;
using CropRecordsClientDB_Standard.Models;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging.Abstractions;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Every method reads or writes state on the single ClientDeviceUser passed to the constructor,
    /// including its Initialized flag, dbinfo, thread references and settings.
    /// </summary>
    [SRDISingleton]
    public class ClientDeviceUser_Sync
    {
        private ILogger<ClientDeviceUser_Sync> logger;
        private ClientDeviceUser ClientDeviceUser;
        private MELLAREXServerConnection serverConnection;
        private IServiceProvider serviceProvider;
        /// <summary>
        /// Maps an incoming revision's object type to a handler; when it returns null,
        /// TryProcessChanges treats the revision as a sync ack or as an unknown type.
        /// </summary>
        private SyncObjectFactory SyncObjectFactory;


        public ClientDeviceUser_Sync(ILogger<ClientDeviceUser_Sync> logger, ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, 
            IServiceProvider serviceProvider, SyncObjectFactory syncObjectFactory)
        {
            this.logger = logger;
            this.ClientDeviceUser = clientDeviceUser;
            this.serverConnection = serverConnection;
            this.serviceProvider = serviceProvider;
            this.SyncObjectFactory = syncObjectFactory;
        }

        /// <summary>
        /// Returns true when the pass started without error. Registration failure returns false
        /// before any login is attempted.
        /// </summary>
        public async Task<bool> Sync(ConcurrentQueue<string> errorMessages, ConcurrentBag<FileDownloadStatus> fileDownloads, ServerInfo serverInfo, int maxConcurrentDownloads, bool syncFiles, SyncStatus syncStatus, CancellationToken cancellationToken, IPasswordEntry passwordEntry)
        {
            // Runs before the initialized check, so it happens even when registration later fails.
            FileInstanceManager.SetIncompleteToFailed(ClientDeviceUser.dbinfo);

            //make sure they are initialized
            if (!ClientDeviceUser.Initialized)
            {
                if (!await CreateAndRegisterANewClientDevice(errorMessages, syncStatus).ConfigureAwait(false))
                {
                    return false;
                }
            }


            // Negated because StartSynchingClientDeviceUser returns true when an error occurred,
            // not on success.
            return !await StartSynchingClientDeviceUser(errorMessages, syncFiles, syncStatus, passwordEntry, cancellationToken).ConfigureAwait(false);
        }
#pragma warning disable S2190 

        /// <summary>
        /// Returns true only when login failed. Both the success branch and the failure block end
        /// with break, so the loop body runs once per call.
        /// </summary>
        private async Task<bool> StartSynchingClientDeviceUser(ConcurrentQueue<string> errorMessages, bool syncFiles,
            SyncStatus syncStatus, IPasswordEntry passwordEntry, CancellationToken cancellationToken)
        {
            bool errorGettingChanges = false;
            int counter = 0;

            while (counter < 4)
            {
                var loginRequest = await Login2Request.Login2(this.serverConnection).ConfigureAwait(false);
                // A null login result or an empty user name makes the left side compare "" to "",
                // so the stored name is kept and Save is not called.
                if ((loginRequest?.UserName ?? "") != "" && this.ClientDeviceUser.UserName != loginRequest.UserName)
                {
                    this.ClientDeviceUser.UserName = loginRequest.UserName;
                    this.ClientDeviceUser.Save();
                }

                if (loginRequest?.Success == true)
                {
                    // The result is discarded; this only reports the client version with a fixed
                    // platform label.
                    _ = await LastAccessedRequest.LastAccessed(this.serverConnection, this.ClientDeviceUser.GetClientDeviceVersion(), "Windows64").ConfigureAwait(false);

                    counter = 0;
                    var arbitraryLicenseInfo = await GetVRLicenseRequest.GetVRLicense(this.serverConnection, this.ClientDeviceUser.ClientDeviceID.ToString()).ConfigureAwait(false);
                    // Missing license info becomes empty strings, so SetLicense is always called,
                    // even when the server returned nothing.
                    var license = arbitraryLicenseInfo?.License ?? "";
                    var signature = arbitraryLicenseInfo?.Signature ?? "";

                    this.ClientDeviceUser.SetLicense(license, signature);

                    var userSettingsResult = await GetUsersSettings_V1.GetUserSettingsV1(this.serverConnection).ConfigureAwait(false);
                    var userSettingsController = new UserSettingsController(this.ClientDeviceUser, new UserSettings_Desktop_Repository(this.ClientDeviceUser.dbinfo));
                    // A null settings result still calls UpdateSettings, with empty data and
                    // verifier, before the wrapper is reloaded below.
                    if (userSettingsResult != null)
                    {
                        userSettingsController.UpdateSettings(userSettingsResult.UserSettingsData, userSettingsResult.UserSettingsVerifier);
                    }
                    else
                    {
                        userSettingsController.UpdateSettings("", "");
                    }
                    this.ClientDeviceUser.UserSettingsWrapper = userSettingsController.LoadSettingWrapperForUser();

                    // CreateAndRegisterANewClientDevice does not set Initialized, so a newly
                    // registered device also takes this branch.
                    if (!ClientDeviceUser.Initialized)
                    {
                        // Fetching is started before polling, so server changes arrive while the
                        // loops below wait for completion.
                        StartGetChangesThread(errorMessages, syncFiles, syncStatus, cancellationToken);


                        bool completeDone = false;
                        bool isComplete = false;

                        // Polls every 2 seconds until the server reports errors or initialization,
                        // or until cancellation. A null response keeps polling, and Thread.Sleep
                        // blocks the thread between requests.
                        while (!completeDone && !cancellationToken.IsCancellationRequested)
                        {
                            var response = await ClientDeviceInitializedRequest.SyncClientDeviceInitialized(this.serverConnection).ConfigureAwait(false);
                            if (response?.Errors == true)
                            {
                                completeDone = true;
                            }
                            if (response?.Initialized == true)
                            {
                                completeDone = true;
                                isComplete = true;
                            }
                            if (!completeDone)
                            {
                                Thread.Sleep(2000);
                            }
                        }

                        

                        // Initialized is set only on success. Errors or cancellation leave it
                        // false, so the next Sync repeats this whole branch.
                        if (isComplete)
                        {
                            errorMessages.Enqueue("Initialization Is Done");
                            ClientDeviceUser.Initialized = true;
                        }

                        bool completeDone2 = false;
                        bool isComplete2 = false;

                        // Runs even when the first loop ended on errors. It uses the same 2-second
                        // poll, stopping on Errors, Complete or cancellation.
                        while (!completeDone2 && !cancellationToken.IsCancellationRequested)
                        {
                            var response = await FarmSubscriptionsCompleteRequest.SyncFarmSubscriptionsComplete(this.serverConnection).ConfigureAwait(false);
                            if (response != null)
                            {
                                if (response.Errors)
                                {
                                    completeDone2 = true;
                                }
                                if (response.Complete)
                                {
                                    completeDone2 = true;
                                    isComplete2 = true;
                                }
                            }
                            if (!completeDone2)
                            {
                                Thread.Sleep(2000);
                            }
                        }


                        if (isComplete2)
                        {
                            errorMessages.Enqueue("Farm Subscriptions Complete");
                        }
                    }

                    else
                    {
                        // Order matters: a server-requested queue sequence is applied before local
                        // changes are submitted, and fetching starts only after the submit has
                        // finished.
                        await this.CheckIfTheServerIsRequestingTheQueueSeqToBeReset().ConfigureAwait(false);

                        // A submit-changes object is resolved from the container and stored on the
                        // user; SetData must come before SubmitChanges.
                        ClientDeviceUser.SubmitChangesThread = serviceProvider.GetRequiredService<SubmitChangesThread>();
                        ClientDeviceUser.SubmitChangesThread.SetData(errorMessages, syncStatus);
                        await ClientDeviceUser.SubmitChangesThread.SubmitChanges(cancellationToken).ConfigureAwait(false);
                        StartGetChangesThread(errorMessages, syncFiles, syncStatus, cancellationToken);
                    }



                    break;
                }//if login success

                {
                    // Reached when login returned null or Success was not true. The error flag is
                    // set on syncStatus, and the method returns true.
                    errorMessages.Enqueue("Could Not Login to Server, Connection Error!");
                    syncStatus.SyncError = true;
                    syncStatus.SyncErrorMessage = "Could Not Login To Server, Connection Error!";

                    counter = 0;
                    errorGettingChanges = true;
                    break;
                }
            }//while

            return errorGettingChanges;
        }


#pragma warning restore S2190 

        /// <summary>
        /// The stored queue sequence is replaced only when the server returns a non-null result
        /// with a non-empty QueueSeq.
        /// </summary>
        private async Task CheckIfTheServerIsRequestingTheQueueSeqToBeReset()
        {
            var resetResult = await GetQueueSeqResetRequest.GetQueueSeqReset(this.serverConnection).ConfigureAwait(false);
            if (resetResult != null && resetResult.QueueSeq != "")
            {
                this.ClientDeviceUser.SetQueueSeq(resetResult.QueueSeq);
            }
        }

        /// <summary>
        /// Returns true only when the server reports success and a non-empty UserID; both failure
        /// cases queue the same message and set syncStatus.
        /// </summary>
        private async Task<bool> CreateAndRegisterANewClientDevice(ConcurrentQueue<string> errorMessages, SyncStatus syncStatus)
        {
            List<string> farmsToSync = new List<string>();

            // When all farms are synced, an empty list is sent; otherwise each selected farm ID is
            // sent as a string.
            if (ClientDeviceUser.SyncAllFarms == false)
            {
                foreach (var farmID in ClientDeviceUser.FarmsToSync)
                {
                    farmsToSync.Add(farmID.ToString());
                }
            }

            DateTime ClientDateTimeNow = DateTime.Now;
            // Built from machine name, OS version, OS user name and local long date and time,
            // joined with " - " separators.
            string DeviceDescription = System.Environment.MachineName + " - "
                + System.Environment.OSVersion.ToString() + " - "
                + System.Environment.UserName + " - " + ClientDateTimeNow.ToLongDateString() + " " + ClientDateTimeNow.ToLongTimeString();

            {
                var vr = await RegisterClientDeviceRequest.SyncRegisterClientDevice(this.serverConnection, DeviceDescription, farmsToSync).ConfigureAwait(false);
                if (vr != null && vr.Success)
                {
                    // A successful response with an empty UserID is still treated as a failed
                    // registration.
                    if (vr.UserID != Guid.Empty)
                    {
                        ClientDeviceUser.UserID = vr.UserID;
                        ClientDeviceUser.ContactID = vr.ContactID;
                        ClientDeviceUser.Save();
                        return true;
                    }
                    else
                    {
                        
                        errorMessages.Enqueue("Error: Could Not Register Device");
                        syncStatus.SyncError = true;
                        syncStatus.SyncErrorMessage = "Could Not Register Device";

                        return false;
                    }
                }
                else
                {
                    errorMessages.Enqueue("Error: Could Not Register Device");
                    syncStatus.SyncError = true;
                    syncStatus.SyncErrorMessage = "Could Not Register Device";

                    return false;
                }
            }

        }

        /// <summary>
        /// Resolves a fetcher, configures it with 500 and the sync flags, then runs GetChanges on
        /// the thread pool without awaiting. The method returns immediately and always returns
        /// true.
        /// </summary>
        private bool StartGetChangesThread(ConcurrentQueue<string> errorMessages, bool syncFiles, 
            SyncStatus syncStatus, CancellationToken cancellationToken)
        {
            ClientDeviceUser.GetChangesThread = serviceProvider.GetRequiredService<GetChangesThread>();            
            ClientDeviceUser.GetChangesThread.SetData(errorMessages, 500, syncFiles, syncStatus);

            Task t = Task.Run(async () => { 
                await ClientDeviceUser.GetChangesThread.GetChanges(cancellationToken).ConfigureAwait(false);                
            });

            return true;
        }


        /// <summary>
        /// Any exception escaping TryProcessChanges is logged and turned into false; the inner try
        /// keeps a logging failure from escaping.
        /// </summary>
        public bool ProcessChanges(ConcurrentQueue<string> errorMessages, List<string> changes)
        {
            try
            {
                return TryProcessChanges(errorMessages, changes);
            }
            catch (Exception ex)
            {
                // An exception thrown by the logger itself is swallowed here.
                try { this.logger?.LogError(ex.ToString()); }catch { }
                return false;
            }
        }
        
        
        /// <summary>
        /// Parses each revision string, lets its type handler add rows to a shared list, writes all
        /// collected rows in one UpdateFast call, and only then applies the last sync ack seen. A
        /// failing revision is logged and skipped, so the rest still apply.
        /// </summary>
        private bool TryProcessChanges(ConcurrentQueue<string> errorMessages, List<string> changes)
        {
            // Accumulate parse time and handling time in milliseconds across the whole batch.
            double pullFromDBms = 0;
            double processMsgMs = 0;

            List<IBaseRow_FastUpdate> FastUpdateIOBaseRows = new List<IBaseRow_FastUpdate>();

            // Only the last ack in the batch is kept. If the changes hold a SyncAck and then a
            // SyncAck2, only the SyncAck2 is applied.
            Revision_v1 syncAckRevision = null;

            foreach (var revisionStr in changes)
            {
                try
                {

                    DateTime pullStart = DateTime.UtcNow;
                    Revision_v1 change = RevisionFactory.GetRevision(ClientDeviceUser.dbinfo, revisionStr);
                    TimeSpan pullTime = (DateTime.UtcNow - pullStart);
                    pullFromDBms += pullTime.TotalMilliseconds;

                    DateTime processStart = DateTime.UtcNow;

                    var result = new ProcessRevisionResult();

                    var handled = false;

                    var syncObject = SyncObjectFactory.GetObjectFactory(change.ObjectType);
                    if (syncObject != null)
                    {
                        // The list is passed by ref so each handler can add rows for the single
                        // batched write after the loop.
                        syncObject.ProcessRevision(change, this.ClientDeviceUser, ref FastUpdateIOBaseRows);
                        handled = true;
                    }

                    //handle sync acks
                    if (!handled)
                    {
                        switch (change.ObjectType)
                        {
                            case "SyncAck":
                                syncAckRevision = change;
                                break;
                            case "SyncAck2":
                                syncAckRevision = change;
                                break;
                            default:
                                // Unknown types are reported to both the message queue and the
                                // log, then skipped.
                                errorMessages.Enqueue("Unknown Object Type: " + change.ObjectType);
                                this.logger?.LogError("Unknown Object Type: " + change.ObjectType);
                                break;
                        }
                    }
                    


                    TimeSpan processTime = DateTime.UtcNow - processStart;
                    processMsgMs += processTime.TotalMilliseconds;
                }
                catch (Exception ex) {
                    // A parse or handler exception affects only this revision; the loop continues
                    // with the next string.
                    this.logger?.LogError(ex.ToString());
                }

            }


            //save the changes to the database
            if (FastUpdateManager.UpdateFast(ClientDeviceUser.dbinfo, FastUpdateIOBaseRows) == false)
            {
                // A failed batched write returns false before the ack is applied, so the ack never
                // runs for rows that were not saved.
                return false;
            }


            // The ack is handled after the row write, and only for the two ack type names.
            if (syncAckRevision != null)
            {
                var result = new ProcessRevisionResult();
                switch (syncAckRevision.ObjectType)
                {
                    case "SyncAck":
                        SyncAck_V1_Factory.ProcessRevision(syncAckRevision, this.ClientDeviceUser);
                        break;
                    case "SyncAck2":
                        SyncAck2_V1_Factory.ProcessRevision(syncAckRevision, this.ClientDeviceUser);
                        break;
                }
            }

            

            return true;
        }

        /// <summary>
        /// Loads up to maxItems revisions in priority order. Revisions with no sync object are
        /// flagged with a sync error and saved instead of returned. On an exception, Success stays
        /// false and partial lists may remain.
        /// </summary>
        public GetLocalChangesResult GetLocalChanges2(int maxItems, bool includeRowsWithSyncErrors)
        {
            var result = new GetLocalChangesResult();

            try
            {
                var revisions = RevisionsLoader.LoadRevisionsThatNeedSentToServerInOrderOfPriority(this.ClientDeviceUser, this.ClientDeviceUser.dbinfo, maxItems, includeRowsWithSyncErrors);

                foreach (var revision in revisions)
                {
                    var syncObject = RevisionManager.GetSyncObject(revision);
                    if (syncObject == null)
                    {
                        revision.SyncError = true;
                        revision.SyncErrorMessage = "Sync object factory not found for object name: $" + revision.TableName;
                        revision.Save();
                    }
                    else
                    {
                        result.Changes.Add(syncObject.GetRevisionJson(revision));
                        // Changes and RowIDs are added together, so index i in both refers to the
                        // same revision; ProcessChangeConfirmations relies on that position.
                        result.RowIDs.Add(revision.RowID);
                    }
                    
                }

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Errors.Add(ex.ToString());
                this.logger?.LogError(ex.ToString());

            }

            return result;
        }


        /// <summary>
        /// Matches each confirmation to RowIDs by position and returns how many were successful. An
        /// exception stops the loop, and the count reached so far is returned.
        /// </summary>
        public int ProcessChangeConfirmations(List<string> ChangeConfirmations, List<Guid> RowIDs)
        {
            int changeConfsApplied = 0;
            try
            {
                int x = 0;
                foreach (var confirm in ChangeConfirmations)
                {
                    var temp = JsonConvert.DeserializeObject<SubmitChangeResult>(confirm);

                    string sql = "";
                    var ClientDateChanged = (long)0;
                    // A missing or unparsable date leaves ClientDateChanged at 0, so the
                    // confirmation is skipped entirely.
                    long.TryParse(temp.ClientDateChanged, out ClientDateChanged);

                    if (ClientDateChanged > 0)
                    {
                        bool isSuccessful = false;

                        // Only the exact status "Success" counts; any other status marks the
                        // revision with a sync error.
                        if (temp.Status == "Success")
                        {
                            isSuccessful = true;
                        }


                        if (isSuccessful)
                        {
                            changeConfsApplied++;
                            // Matching on both the row ID and the change date clears only the
                            // confirmed version. A row whose stored date has moved on since the
                            // send stays pending.
                            sql = "UPDATE revisions SET syncrequired=0 WHERE rowid=@objectid and datechangeddint=@datechangeddint";
                        }
                        else
                        {
                            sql = "UPDATE revisions SET syncerror=1 , syncerrormessage=@syncerrormessage WHERE rowid=@objectid and datechangeddint=@datechangeddint";
                        }

                        var rowid = temp.ObjectID;
                        // An empty ObjectID falls back to the row ID at the same position. For
                        // example, a third confirmation with an empty ObjectID uses RowIDs[2]; if
                        // RowIDs is shorter, the index exception ends the loop through the catch.
                        if (rowid == Guid.Empty) rowid = RowIDs[x];

                        // A separate connection is opened and closed for each confirmation.
                        using (var conn = new SQLiteConnection(this.ClientDeviceUser.dbinfo.ConnectionString))
                        {
                            using (var cmd = new SQLiteCommand(sql, conn))
                            {
                                conn.Open();
                                cmd.Parameters.AddWithValue("@objectid", rowid);
                                cmd.Parameters.AddWithValue("@datechangeddint", ClientDateChanged);
                                if (!isSuccessful)
                                {
                                    cmd.Parameters.AddWithValue("@syncerrormessage", temp.ErrorMsg);
                                }
                                cmd.ExecuteNonQuery();
                            }
                            conn.Close();
                        }

                    }


                    // Incremented for every confirmation, including skipped ones, so x stays
                    // aligned with RowIDs.
                    x++;
                }
            }
            catch (Exception ex)
            {
                this.logger?.LogError(ex.ToString());
            }

            return changeConfsApplied;
        }


    }

    /// <summary>
    /// With opt-in serialization only FarmIDs is written to JSON. The constructor starts it as an
    /// empty list rather than null.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    class FarmsToSyncData
    {
        [JsonProperty]
        internal List<Guid> FarmIDs { get; set; }

        internal FarmsToSyncData()
        {
            this.FarmIDs = new List<Guid>();
        }
    }

    /// <summary>
    /// Holds what GetLocalChanges2 collects; Changes and RowIDs are parallel lists, and Errors
    /// holds exception text when loading fails.
    /// </summary>
    public class GetLocalChangesResult
    {
        public bool Success;
        public List<string> Errors = new List<string>();
        public List<string> Changes = new List<string>();
        public List<Guid> RowIDs = new List<Guid>();
    }
}
