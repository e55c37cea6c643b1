/*
 * Downloads sync data from the server into the local database in four stages that GetChanges runs
 * in a fixed order: per-table data requests, the general change queue, files, then soil survey
 * polygons. SetData must be called first, because the message queue, batch size, file flag and
 * SyncStatus are only assigned there. One GetChangesStatus object is shared by all stages. Once an
 * error is flagged, the table, regular-change and file stages return at once, and only soil
 * surveys still run. Both change loops poll until the server answers with a lone acknowledgement
 * whose RequestsProcessing flag is false.
 */
using CropRecordsClientDB.Models;
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsClientDB
{
    [SRDITransient]
    public class GetChangesThread
    {

        private ILogger<GetChangesThread> m_logger;
        private ClientDeviceUser m_clientDeviceUser;
        private MELLAREXServerConnection m_ServerConnection;
        private ClientDeviceUser_Sync m_ClientDeviceUser_Sync;
        private IServiceProvider m_serviceProvider;

        public GetChangesThread(ILogger<GetChangesThread> logger, ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, ClientDeviceUser_Sync clientDeviceUserSync, IServiceProvider serviceProvider)
        {
            m_logger = logger;
            m_clientDeviceUser = clientDeviceUser;
            m_ServerConnection = serverConnection;
            m_ClientDeviceUser_Sync = clientDeviceUserSync;
            m_serviceProvider = serviceProvider;

            // Default batch size, used until SetData replaces it.
            _maxchanges = 500;
        }

        /// <summary>
        /// GetChanges enqueues a message before its try block, so this must run before GetChanges
        /// or that first Enqueue throws to the caller.
        /// </summary>
        public void SetData(ConcurrentQueue<string> errorMessages, int maxchanges, bool syncFiles, SyncStatus syncStatus)
        {
            _errorMessages = errorMessages;
            _maxchanges = maxchanges;
            _SyncFiles = syncFiles;
            _SyncStatus = syncStatus;
        }

        // This method will be called when the thread is started.
        public async Task GetChanges(CancellationToken cancellationToken)
        {

            _errorMessages.Enqueue("Starting To Get Changes...");
            try
            {


                // Created once here, so the start time and total cover every stage, and an error
                // flag set in one stage stops the later ones.
                GetChangesStatus gcs = new GetChangesStatus();


                await DownloadTableDataRequests(gcs, cancellationToken).ConfigureAwait(false); //This Can Run Forever - NoResultsFromServer Bug



                //Sync Changes @ MaxChanges Per -> Download All
                await DownloadRegularChanges(gcs, cancellationToken).ConfigureAwait(false); //This Can Run Forever - NoResultsFromServer Bug


                await DownloadFiles2(gcs, cancellationToken).ConfigureAwait(false);

                await DownloadSoilSurveys(gcs, cancellationToken).ConfigureAwait(false);






                // Also reached when stages returned early because of an error flag or
                // cancellation, since those paths return normally. Only a thrown exception skips
                // it.
                _SyncStatus.SyncComplete = true;
                _SyncStatus.SyncEndTimeStamp = DateTime.UtcNow;



            }
            catch (Exception e)
            {
                // Exceptions are reported to the queue and not rethrown, so the caller's task
                // completes normally.
                _errorMessages.Enqueue($"GetChanges Thread Stopped with Error:{e}");
            }
        }

        public void SetClientDeviceInitialized()
        {
            _clientDeviceInitialized = true;
        }

        /// <summary>
        /// Feeds every pending file reference into the pipeline, signals that input is finished,
        /// and then awaits completion. The elapsed wait is reported in milliseconds.
        /// </summary>
        private async Task DownloadFiles2(GetChangesStatus getChangesStatus, CancellationToken cancellationToken)
        {



            if (cancellationToken.IsCancellationRequested) { return; }
            if (getChangesStatus.Errors) { return; }
            if (_SyncFiles == false) { return; }




            _errorMessages.Enqueue("Done Getting Changes - Getting Files");


            var db = m_serviceProvider.GetRequiredService<DownloadFiles_Pipeline>();

            db.SetData(cancellationToken, 10, m_clientDeviceUser, _SyncStatus, _errorMessages);

            List<FileReference> files = ClientDeviceUserManager.FileReferencesToDownload(m_clientDeviceUser);

            foreach (FileReference file in files)
            {
                await db.AddFileReference(file).ConfigureAwait(false);
            }

            db.DoneAddingFileReferences();

            System.Diagnostics.Stopwatch downloadingwaitwatch = System.Diagnostics.Stopwatch.StartNew();

            // Wait for dbDownloadFiles to complete
            await db.WaitForDownloadsToComplete(cancellationToken);
            downloadingwaitwatch.Stop();

            _errorMessages.Enqueue($"Done Getting Files, Waited {downloadingwaitwatch.ElapsedMilliseconds} for downloads to complete");

        }




        /// <summary>
        /// Processes the pending requests one after another. A failure in one request flags the
        /// shared status but does not stop the later requests here.
        /// </summary>
        private async Task DownloadTableDataRequests(GetChangesStatus getChangesStatus, CancellationToken cancellationToken)
        {

            if (cancellationToken.IsCancellationRequested) { return; }
            if (getChangesStatus.Errors) { return; }

            List<TableDataRequest> requests = ClientDeviceUserManager.TableDataRequests(m_clientDeviceUser);
            if (requests.Count <= 0) { return; }

            foreach (TableDataRequest tabledatarequest in requests)
            {
                await ProcessSingleTableDataRequest(getChangesStatus, tabledatarequest, cancellationToken).ConfigureAwait(false);
            }
        }
        /// <summary>
        /// Repeats server calls for one table until the acknowledgement says processing has
        /// finished. A request is skipped if it is already marked with errors.
        /// </summary>
        private async Task ProcessSingleTableDataRequest(GetChangesStatus getChangesStatus, TableDataRequest tabledatarequest, CancellationToken cancellationToken)
        {

            if (tabledatarequest.Errors) { return; }
            bool tabledatarequestdone = false;

            while (tabledatarequestdone == false)
            {
                if (cancellationToken.IsCancellationRequested) { return; }


                string objectType = tabledatarequest.ObjectType;
                _errorMessages.Enqueue("Getting " + objectType + " Changes From " + tabledatarequest.GetQueueSeq());


                DateTime ts1 = DateTime.UtcNow;
                // Each call carries the batch size, this request's queue position, the device
                // user's queue position and the object type.
                GetSingleTableChanges2ResultDTO getchangesresult = await GetSingleTableChanges2Request.SyncGetSingleTableChanges2(m_ServerConnection, _maxchanges, tabledatarequest.GetQueueSeq(), m_clientDeviceUser.GetQueueSeq(), objectType).ConfigureAwait(false);

                TimeSpan servertime = DateTime.UtcNow - ts1;
                _errorMessages.Enqueue($"Server1.GetChanges for{objectType} Took {servertime.TotalMilliseconds} ms");




                int particalchangecount = 0;

                // A null or error result ends this request without setting the shared error flag.
                // The request is still deleted below unless an earlier error set that flag.
                if (getchangesresult == null)
                {
                    return;
                }

                if (getchangesresult.Errors)
                {
                    return;
                }


                // The last entry is the acknowledgement and is not counted, so a 500-entry batch
                // adds 499 to both totals. A one-entry batch skips processing.
                if (getchangesresult.Changes.Count > 1)
                {

                    if (m_ClientDeviceUser_Sync.ProcessChanges(_errorMessages, getchangesresult.Changes))
                    {
                        particalchangecount = getchangesresult.Changes.Count - 1;
                        getChangesStatus.TotalChanges = getChangesStatus.TotalChanges + particalchangecount;
                        _SyncStatus.ChangesDownloaded = _SyncStatus.ChangesDownloaded + particalchangecount;



                    }
                    else
                    {
                        _errorMessages.Enqueue("Error Processing Changes");
                        m_logger?.LogError("ERROR7790 GetChangesThread-->GetChanges Error Processing Changes");
                        getChangesStatus.Errors = true;
                        // Leaves the loop with the error flag set, so this request is kept rather
                        // than deleted.
                        break;
                    }
                }

                // Unless the lone entry parses as an acknowledgement with RequestsProcessing
                // false, the loop polls again.
                if (getchangesresult.Changes.Count == 1) //Last Change Was Processed, Last Change Is Is A special "Sync Ack1" that says we are currently processing requests
                {
                    SyncAck2_V1 s2v1 = SyncAck2_V1_Manager.FromJSON(getchangesresult.Changes[0]);
                    if (s2v1 != null)
                    {
                        if (s2v1.RequestsProcessing == false)
                        {
                            tabledatarequestdone = true;
                            TimeSpan regulartime = DateTime.Now - getChangesStatus.GetChangesStartTimeStamp;
                            _errorMessages.Enqueue($"Synched {objectType} , Total Changes={getChangesStatus.TotalChanges}, TotalTime={regulartime.TotalSeconds} seconds");

                        }
                    }
                }

                // This blocks the thread for 2 s instead of awaiting. With a 500-change limit,
                // only a batch of more than 500 entries skips the wait.
                if ((tabledatarequestdone == false) && (getchangesresult.Changes.Count <= 500))
                {
                    System.Threading.Thread.Sleep(2000); //Don't Sleep If you are getting max changes
                    _errorMessages.Enqueue("No Changes Found, Waiting For Changes");
                }

            }



            // The check uses the shared flag, so an error from an earlier request also keeps this
            // request from being deleted.
            if (getChangesStatus.Errors == false)
            {
                tabledatarequest.Delete();
            }
        }



        /// <summary>
        /// The same polling scheme as the table requests, read from the device user's queue. Here a
        /// null or failed result sets the shared error flag, which then makes the file stage return
        /// early.
        /// </summary>
        private async Task DownloadRegularChanges(GetChangesStatus getChangesStatus, CancellationToken cancellationToken)
        {

            if (getChangesStatus.Errors) { return; }



            bool processingdone = false;

            while (processingdone == false)
            {
                if (cancellationToken.IsCancellationRequested) { return; }
                _errorMessages.Enqueue("Getting Changes From " + m_clientDeviceUser.GetQueueSeq());
                GetChanges2ResultDTO? getchangesresult = await GetChanges2ResultWithTiming().ConfigureAwait(false);


                DateTime timestamp2 = DateTime.UtcNow;
                int particalchangecount = 0;

                if (getchangesresult == null)
                {
                    processingdone = true;
                    getChangesStatus.Errors = true;
                    _errorMessages.Enqueue("Thread GetChanges Error getChanges2Result == null ");

                }
                else
                  if (getchangesresult.Errors)
                {
                    //Dont Update The StartSeq
                    processingdone = true;
                    getChangesStatus.Errors = true;
                    _errorMessages.Enqueue("Thread GetChanges Error getchangesresult.Errors == true ");

                }
                else
                {
                    if (getchangesresult.Changes.Count > 1)
                    {
                        if (m_ClientDeviceUser_Sync.ProcessChanges(_errorMessages, getchangesresult.Changes))
                        {
                            particalchangecount = getchangesresult.Changes.Count - 1;
                            getChangesStatus.TotalChanges = getChangesStatus.TotalChanges + particalchangecount;
                            _SyncStatus.ChangesDownloaded = _SyncStatus.ChangesDownloaded + particalchangecount;

                        }
                        else
                        {
                            _errorMessages.Enqueue("Error Processing Changes");
                            m_logger?.LogError("ERROR7791 GetChangesThread-->GetChanges Error Processing Changes");
                            processingdone = true;
                            getChangesStatus.Errors = true;
                        }
                    }


                    if (getchangesresult.Changes.Count == 1) //Last Change Was Processed, Last Change Is Is A special "Sync Ack1" that says we are currently processing requests
                    {
                        SyncAck_V1 s1v1 = SyncAck_V1_Manager.FromJSON(getchangesresult.Changes[0]);
                        if (s1v1 != null)
                        {
                            if (s1v1.RequestsProcessing == false)
                            {
                                processingdone = true;
                                TimeSpan regulartime = DateTime.Now - getChangesStatus.GetChangesStartTimeStamp;
                                _errorMessages.Enqueue("Synching Done, Total Changes=" + getChangesStatus.TotalChanges + ", TotalTime=" + regulartime.TotalSeconds + " seconds");
                            }
                        }
                    }


                    TimeSpan ts = DateTime.UtcNow - timestamp2;
                    _errorMessages.Enqueue("Thread GetChanges Done, Processed " + particalchangecount + " Changes. Writing to DB took " + ts.TotalMilliseconds + " ms, TotalChanges = " + getChangesStatus.TotalChanges);
                }

                //This is how do we stop - until the last change was just one , or something went wrong abort.  We can wait for more changes to appear - things may be still be trying to write
                if ((processingdone == false) && (getchangesresult.Changes.Count <= 500))
                {
                    System.Threading.Thread.Sleep(2000); //Don't Sleep If you got max changes
                    _errorMessages.Enqueue("No Changes Found, Waiting For Changes");

                }
            }
        }
            /// <summary>
            /// One server call from the device user's current queue position; its duration is
            /// reported in milliseconds.
            /// </summary>
            private async Task<GetChanges2ResultDTO> GetChanges2ResultWithTiming()
        {
            DateTime ts1 = DateTime.UtcNow;
            GetChanges2ResultDTO getchangesresult = await GetChanges2Request.SyncGetChanges2(m_ServerConnection, _maxchanges, m_clientDeviceUser.GetQueueSeq()).ConfigureAwait(false);
            TimeSpan servertime = DateTime.UtcNow - ts1;
            _errorMessages.Enqueue($"Server1.GetChanges Took {servertime.TotalMilliseconds} ms");

            return getchangesresult;
        }

        /// <summary>
        /// Runs even after earlier errors. Polygon id 0 is skipped, and null results or null
        /// polygon lists are passed over silently. Cancellation is checked only after each polygon,
        /// so one request may already be under way when cancellation is seen.
        /// </summary>
        private async Task DownloadSoilSurveys(GetChangesStatus gcs, CancellationToken cancellationToken)
        {
            var DBInfo = m_clientDeviceUser.UserDB.dbinfo;

            List<int> polygonstodownload = SoilSurvey_Manager.GetPolygonsNotDownloaded(DBInfo);

            //We Need To Download The Polygon



            foreach (int PolygonID in polygonstodownload)
            {
                if (PolygonID != 0)
                {
                    GetSoilSurveyResultDTO Result = await GetSoilSurveyRequest.GetSoilSurvey(m_ServerConnection, 0, 0, PolygonID).ConfigureAwait(false);


                    if (Result != null)
                    {
                        if (Result.Polygons != null)
                        {
                            foreach (SoilSurvey_Polygon_Obj_V1 poly in Result.Polygons)
                            {
                                SoilSurveyPolygonCache_Manager.CachePolygon(DBInfo, poly);
                            }
                        }
                    }
                }
                if (cancellationToken.IsCancellationRequested) { break; }
            }
        }




        /// <summary>
        /// TotalChanges adds up both change stages, so the final "Synching Done" total includes
        /// changes from the table requests. The start time is local time, taken when the object is
        /// created.
        /// </summary>
        private class GetChangesStatus
        {
            public int TotalChanges = 0;
            public bool Errors = false;
            public DateTime GetChangesStartTimeStamp = DateTime.Now;

        }

        private volatile bool _shouldStop = false;
        private volatile bool _clientDeviceInitialized = false;

        /// <summary>
        /// Assigned only by SetData.
        /// </summary>
        private ConcurrentQueue<string> _errorMessages;
        private int _maxchanges;
        private bool _SyncFiles;
        private SyncStatus _SyncStatus;
    }
}
