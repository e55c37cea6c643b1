/*
 * Routes an incoming message, identified by a type string, to the handler for that message and
 * returns the handler's reply string. The constructor builds every handler once and keeps it for
 * the life of the processor, so each message type always reaches the same handler instance. Most
 * handlers share the one FileSyncGlobal from the args. The two login handlers share the one
 * JalmeDorLoginRequestCoordinator, which is how a request claimed by one message can be completed
 * by a later one. The mode flags are read from the args on each call, not copied at construction.
 */
using Scrutor;
using System;
using System.Threading.Tasks;
using CropRecordsPCL;
using CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages;
using CropRecordsPCL.Models;
using CropRecordsClientDB;
using System.Collections.Concurrent;

namespace CropRecordsClientDB_Standard.FileSyncService
{
    public class FileSyncServiceMessageProcessor
    {
        /// <summary>
        /// Kept by reference, so changes made to InAppOnly or StartedFromWindowsService on this
        /// object after construction are seen by later messages.
        /// </summary>
        FileSyncServiceMessageProcessorArgs _fileSyncServiceMessageProcessorArgs;

        /// <summary>
        /// One field per message type; each is assigned exactly once, in the constructor.
        /// </summary>
        FileSyncServiceMessages.CheckIfFileSyncDirectoryUsedHandler _checkIfFileSyncDirectoryUsedHandler;
        FileSyncServiceMessages.StartSynchingHandler _startSynchingHandler;
        FileSyncServiceMessages.StopSynchingHandler _stopSynchingHandler;
        FileSyncServiceMessages.GetStatusHandler _getStatusHandler;
        FileSyncServiceMessages.EnableAutoFileSyncHandler _enableAutoFileSyncHandler;
        FileSyncServiceMessages.StopFileSyncAndDisableAutoFileSyncHandler _stopFileSyncAndDisableAutoFileSyncHandler;

        FileSyncServiceMessages.SaveFileSyncStatusTracerHandler _saveFileSyncStatusTracerHandler;

        FileSyncServiceMessages.WriteOutGetLocalChangesPipelineDiagnosticsHandler _writeOutGetLocalChangesPipelineDiagnosticsHandler;

        FileSyncServiceMessages.GetReEnableFarmFileSyncFilesStatusHandler _getReEnableFarmFileSyncFilesStatusHandler;
        FileSyncServiceMessages.ReEnableFarmFileSyncFilesHandler _reEnableFarmFileSyncFilesHandler;
        FileSyncServiceMessages.GetRemoveFarmFileSyncFilesStatusHandler _getRemoveFarmFileSyncFilesStatusHandler;
        FileSyncServiceMessages.RemoveFarmFileSyncFilesHandler _removeFarmFileSyncFilesHandler;
        FileSyncServiceMessages.FileSyncDirectoryOrFileHandler _fileSyncDirectoryOrFileHandler;

        FileSyncServiceMessages.RegisterIPCClientHandler _registerIpcClientHandler;
        FileSyncServiceMessages.RestartServiceHandler _restartServiceHandler;

        FileSyncServiceMessages.DeleteFileSyncFoldersForDeletedFieldsHandler _deleteFileSyncFoldersForDeletedFieldsHandler;

        /// <summary>
        /// These two are built from the same coordinator, so they look up requests in one shared
        /// dictionary.
        /// </summary>
        FileSyncServiceMessages.ClaimJalmeDorLoginRequestHandler _claimJalmeDorLoginRequestHandler;
        FileSyncServiceMessages.CompleteJalmeDorLoginRequestHandler _completeJalmeDorLoginRequestHandler;
        /// <summary>
        /// clientDeviceUserLoginSettings goes only to the handlers that take it;
        /// jalmeDorLoginRequestCoordinator goes only to the claim and complete handlers.
        /// </summary>
        public FileSyncServiceMessageProcessor(FileSyncServiceMessageProcessorArgs args, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings, JalmeDorLoginRequestCoordinator jalmeDorLoginRequestCoordinator)
        {
            _fileSyncServiceMessageProcessorArgs = args;

            // All handlers are created eagerly here, so an exception from any handler's
            // constructor prevents the processor from being created.
            _checkIfFileSyncDirectoryUsedHandler = new FileSyncServiceMessages.CheckIfFileSyncDirectoryUsedHandler(_fileSyncServiceMessageProcessorArgs.FileSyncGlobal);
            _startSynchingHandler = new FileSyncServiceMessages.StartSynchingHandler(_fileSyncServiceMessageProcessorArgs.FileSyncGlobal, clientDeviceUserLoginSettings);
            _stopSynchingHandler = new FileSyncServiceMessages.StopSynchingHandler(_fileSyncServiceMessageProcessorArgs.FileSyncGlobal, clientDeviceUserLoginSettings);
            _getStatusHandler = new FileSyncServiceMessages.GetStatusHandler(_fileSyncServiceMessageProcessorArgs.FileSyncGlobal);
            _enableAutoFileSyncHandler = new FileSyncServiceMessages.EnableAutoFileSyncHandler(_fileSyncServiceMessageProcessorArgs.FileSyncGlobal, clientDeviceUserLoginSettings);
            _stopFileSyncAndDisableAutoFileSyncHandler = new FileSyncServiceMessages.StopFileSyncAndDisableAutoFileSyncHandler(_fileSyncServiceMessageProcessorArgs.FileSyncGlobal, clientDeviceUserLoginSettings);
            // The status tracer and diagnostics handlers get the same login settings as the start
            // and stop handlers.
            _saveFileSyncStatusTracerHandler = new FileSyncServiceMessages.SaveFileSyncStatusTracerHandler(_fileSyncServiceMessageProcessorArgs.FileSyncGlobal, clientDeviceUserLoginSettings);
            _writeOutGetLocalChangesPipelineDiagnosticsHandler = new FileSyncServiceMessages.WriteOutGetLocalChangesPipelineDiagnosticsHandler(_fileSyncServiceMessageProcessorArgs.FileSyncGlobal, clientDeviceUserLoginSettings);
            _getReEnableFarmFileSyncFilesStatusHandler = new FileSyncServiceMessages.GetReEnableFarmFileSyncFilesStatusHandler(_fileSyncServiceMessageProcessorArgs.FileSyncGlobal, clientDeviceUserLoginSettings);
            _reEnableFarmFileSyncFilesHandler = new FileSyncServiceMessages.ReEnableFarmFileSyncFilesHandler(_fileSyncServiceMessageProcessorArgs.FileSyncGlobal, clientDeviceUserLoginSettings);
            _getRemoveFarmFileSyncFilesStatusHandler = new FileSyncServiceMessages.GetRemoveFarmFileSyncFilesStatusHandler(_fileSyncServiceMessageProcessorArgs.FileSyncGlobal, clientDeviceUserLoginSettings);
            _removeFarmFileSyncFilesHandler = new FileSyncServiceMessages.RemoveFarmFileSyncFilesHandler(_fileSyncServiceMessageProcessorArgs.FileSyncGlobal, clientDeviceUserLoginSettings);
            // The directory-or-file and register-client handlers take only FileSyncGlobal, like
            // the status and directory-check handlers.
            _fileSyncDirectoryOrFileHandler = new FileSyncServiceMessages.FileSyncDirectoryOrFileHandler(_fileSyncServiceMessageProcessorArgs.FileSyncGlobal);
            _registerIpcClientHandler = new FileSyncServiceMessages.RegisterIPCClientHandler(_fileSyncServiceMessageProcessorArgs.FileSyncGlobal);
            // The restart handler is the only one built with no arguments.
            _restartServiceHandler = new FileSyncServiceMessages.RestartServiceHandler();
            _deleteFileSyncFoldersForDeletedFieldsHandler = new FileSyncServiceMessages.DeleteFileSyncFoldersForDeletedFieldsHandler(_fileSyncServiceMessageProcessorArgs.FileSyncGlobal, clientDeviceUserLoginSettings);
            _claimJalmeDorLoginRequestHandler = new FileSyncServiceMessages.ClaimJalmeDorLoginRequestHandler(jalmeDorLoginRequestCoordinator);
            _completeJalmeDorLoginRequestHandler = new FileSyncServiceMessages.CompleteJalmeDorLoginRequestHandler(jalmeDorLoginRequestCoordinator);
        }

        /// <summary>
        /// Matches messageType by exact, case-sensitive string comparison; request is passed
        /// through untouched as the handler's input, and the handler's string becomes the reply.
        /// </summary>
        public async Task<string> processMessage(string messageType, string request)
        {
            // Each case returns immediately, so at most one handler runs per call.
            switch (messageType)
            {
                case "StartSynching":
                    // Called synchronously: the start handler returns a string directly, so it
                    // runs to completion on the calling thread before this method returns its
                    // task.
                    return _startSynchingHandler.StartSynching(request, _fileSyncServiceMessageProcessorArgs.InAppOnly, _fileSyncServiceMessageProcessorArgs.StartedFromWindowsService);

                case "StopSynching":
                    // Awaited with ConfigureAwait(false), as are most async cases, so the rest of
                    // the method does not need to resume on the caller's context.
                    return await _stopSynchingHandler.processMessage_StopSynching(request, _fileSyncServiceMessageProcessorArgs.InAppOnly, _fileSyncServiceMessageProcessorArgs.StartedFromWindowsService).ConfigureAwait(false);

                case "GetStatus":
                    // Unlike the cases around it, status receives only the request, not the mode
                    // flags.
                    return await _getStatusHandler.ProcessMessage_GetStatus(request).ConfigureAwait(false);

                case "EnableAutoFileSync":
                    // This case and the other file sync cases below forward InAppOnly and
                    // StartedFromWindowsService exactly as the args hold them at the time of the
                    // call.
                    return await _enableAutoFileSyncHandler.ProcessMessage_EnableAutoFileSync(request, _fileSyncServiceMessageProcessorArgs.InAppOnly, _fileSyncServiceMessageProcessorArgs.StartedFromWindowsService).ConfigureAwait(false);

                case "StopFileSyncAndDisableAutoFileSync":
                    return await _stopFileSyncAndDisableAutoFileSyncHandler.ProcessMessage_StopFileSyncAndDisableAutoFileSync(request, _fileSyncServiceMessageProcessorArgs.InAppOnly, _fileSyncServiceMessageProcessorArgs.StartedFromWindowsService).ConfigureAwait(false);

                case "SaveFileSyncStatusTracer":
                    return await _saveFileSyncStatusTracerHandler.ProcessMessage_SaveFileSyncStatusTracerHandler(request, _fileSyncServiceMessageProcessorArgs.InAppOnly, _fileSyncServiceMessageProcessorArgs.StartedFromWindowsService).ConfigureAwait(false);

                case "WriteOutGetLocalChangesPipelineDiagnostics":
                    return await _writeOutGetLocalChangesPipelineDiagnosticsHandler.ProcessMessage_WriteOutGetLocalChangesPipelineDiagnostics(request, _fileSyncServiceMessageProcessorArgs.InAppOnly, _fileSyncServiceMessageProcessorArgs.StartedFromWindowsService).ConfigureAwait(false);

                case "GetReEnableFarmFileSyncFilesStatus":
                    return await _getReEnableFarmFileSyncFilesStatusHandler.ProcessMessage_GetReEnableFarmFileSyncFilesStatus(request, _fileSyncServiceMessageProcessorArgs.InAppOnly, _fileSyncServiceMessageProcessorArgs.StartedFromWindowsService).ConfigureAwait(false);

                case "ReEnableFarmFileSyncFiles":
                    return await _reEnableFarmFileSyncFilesHandler.ProcessMessage_ReEnableFarmFileSyncFiles(request, _fileSyncServiceMessageProcessorArgs.InAppOnly, _fileSyncServiceMessageProcessorArgs.StartedFromWindowsService).ConfigureAwait(false);

                case "GetRemoveFarmFileSyncFilesStatus":
                    return await _getRemoveFarmFileSyncFilesStatusHandler.ProcessMessage_GetRemoveFarmFileSyncFiles(request, _fileSyncServiceMessageProcessorArgs.InAppOnly, _fileSyncServiceMessageProcessorArgs.StartedFromWindowsService).ConfigureAwait(false);

                case "RemoveFarmFileSyncFiles":
                    return await _removeFarmFileSyncFilesHandler.ProcessMessage_RemoveFarmFileSyncFiles(request, _fileSyncServiceMessageProcessorArgs.InAppOnly, _fileSyncServiceMessageProcessorArgs.StartedFromWindowsService).ConfigureAwait(false);

                case "CheckIfFileSyncDirectoryUsed":
                    // Synchronous handler; its JSON reply is produced before this method yields.
                    return _checkIfFileSyncDirectoryUsedHandler.ProcessMessage_CheckIfFileSyncDirectoryUsed(request, _fileSyncServiceMessageProcessorArgs.InAppOnly, _fileSyncServiceMessageProcessorArgs.StartedFromWindowsService);

                case "FileSyncDirectoryOrFile":
                    // The switch never parses the request; each handler receives it in whatever
                    // JSON shape it expects.
                    return await _fileSyncDirectoryOrFileHandler.ProcessMessage_FileSyncDirectoryOrFile(request, _fileSyncServiceMessageProcessorArgs.InAppOnly, _fileSyncServiceMessageProcessorArgs.StartedFromWindowsService).ConfigureAwait(false);

                case "RegisterIPCClient":
                    return await _registerIpcClientHandler.ProcessMessage_RegisterIPCClient(request, _fileSyncServiceMessageProcessorArgs.InAppOnly, _fileSyncServiceMessageProcessorArgs.StartedFromWindowsService).ConfigureAwait(false);

                case "RestartService":
                    // Restart and the deleted-fields cleanup below are also synchronous calls, so
                    // they finish on the calling thread.
                    return _restartServiceHandler.ProcessMessage_RestartService(request, _fileSyncServiceMessageProcessorArgs.InAppOnly, _fileSyncServiceMessageProcessorArgs.StartedFromWindowsService);

                case "DeleteFileSyncFoldersForDeletedFields":
                    // No case here catches exceptions; anything a handler throws, synchronous or
                    // not, faults the task returned by this method.
                    return _deleteFileSyncFoldersForDeletedFieldsHandler.ProcessMessage_DeleteFileSyncFoldersForDeletedFields(request, _fileSyncServiceMessageProcessorArgs.InAppOnly, _fileSyncServiceMessageProcessorArgs.StartedFromWindowsService);

                case "ClaimJalmeDorLoginRequest":
                    // Login messages carry only the request; the claim reply holds the server,
                    // user name and user ID when the claim succeeds.
                    return await _claimJalmeDorLoginRequestHandler.ProcessMessage_ClaimJalmeDorLoginRequest(request);

                case "CompleteJalmeDorLoginRequest":
                    // Completing stores the token on the claimed request and releases anything
                    // waiting on it.
                    return await _completeJalmeDorLoginRequestHandler.ProcessMessage_CompleteJalmeDorLoginRequest(request);

                default:
                    // Unknown or misspelled types get an empty string, not a JSON object, so
                    // callers must handle a non-JSON reply.
                    return "";
            }
        }
    }
}
