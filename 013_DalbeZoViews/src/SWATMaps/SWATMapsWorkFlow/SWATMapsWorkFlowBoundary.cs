/*
 * Drives the boundary step of the SWAT maps workflow. It holds the shapefile and EC grid output
 * selections, and ticks the boundary save box when a chosen shapefile already exists in the field
 * folder. It also runs a stepped job on a worker thread with progress and cancel. RunCommand sets
 * IsCancelable, runs ProcessRunCommand through Task.Run, and clears both run flags in a finally
 * block. CancelCommand raises the volatile _isCancelling flag and waits until the worker clears
 * it, then resets the button text and status. Event handlers attached in the constructor are
 * detached in Dispose.
 */
using DalbeZo.Helper;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Models;
using CropRecordsSwatMapsVectorized;
using CropRecordsWPF;
using GongSolutions.Wpf.DragDrop;
using NLog;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;


using System.Windows.Documents;



namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class SWATMapsWorkFlowBoundary : SWATMapsWorkFlowBase
    {
        readonly SWATMapsWorkFlowState _state;

        public SWATMapsWorkFlowBoundary(SWATMapsWorkFlowState state)
        {
            _state = state;
            // Starting as not cancelable lets CanExecuteRunCommand allow the first run.
            IsCancelable = false;

            RunCommand = new AsyncCommand(ExecuteRunCommandAsync, CanExecuteRunCommand);

            ShapeFile = new SWATMapsWorkFlowFileSelection("ShapeFile", "shp",
                string.Empty, state, false, false);
            ShapeFile.IsViewCommandVisible = false; TrackForDisposal(ShapeFile);

            SaveBoundaryShapeFile = new SWATMapsWorkFlowCheckBoxViewButtonPath("SaveBoundaryShapeFile", false,
                @"MapsData\Boundary.shp", state);
            SaveBoundaryShapeFile.IsViewCommandVisible = false; TrackForDisposal(SaveBoundaryShapeFile);

            BoundaryShapeFile = new SWATMapsWorkFlowFileSelection("BoundaryShapeFile", "shp",
              string.Empty, state, false, false);
            BoundaryShapeFile.IsViewCommandVisible = false; TrackForDisposal(BoundaryShapeFile);

            // Both EC grid outputs start ticked, each with a suggested path relative to the field
            // folder.
            SaveECShallowGrid = new SWATMapsWorkFlowCheckBoxViewButtonPath("SaveECShallowGrid", true,
                @"MapsData\EC Shallow.grd", state); TrackForDisposal(SaveECShallowGrid);

            SaveECDeepGrid = new SWATMapsWorkFlowCheckBoxViewButtonPath("SaveECDeepGrid", true,
                @"MapsData\EC Deep.grd", state); TrackForDisposal(SaveECDeepGrid);


            // These three subscriptions only ever tick SaveBoundaryShapeFile; Dispose removes
            // them.
            state.FieldSelectorViewModel.SelectedFieldChanged += FieldSelection_SelectedFieldChanged_SeeIfBoundaryCanBeLoaded;
            ShapeFile.PathChanged += ShapeFile_PathChanged;
            BoundaryShapeFile.PathChanged += BoundaryShapeFile_PathChanged;

        }

        public SWATMapsWorkFlowFileSelection ShapeFile { get; set; }
        public SWATMapsWorkFlowFileSelection BoundaryShapeFile { get; set; }
        public SWATMapsWorkFlowCheckBoxViewButtonPath SaveBoundaryShapeFile { get; set; }


        public SWATMapsWorkFlowCheckBoxViewButtonPath SaveECShallowGrid { get; set; }
        public SWATMapsWorkFlowCheckBoxViewButtonPath SaveECDeepGrid { get; set; }

        /// <summary>
        /// Builds the full path as field folder plus backslash plus the relative path, for example
        /// C:\F and Boundary.shp give C:\F\Boundary.shp. An empty path gives the folder itself,
        /// which File.Exists rejects. The box is only ever ticked, never cleared. On an exception,
        /// an error box is shown on the UI thread and ShapeFile.Path is emptied.
        /// </summary>
        void FieldSelection_SelectedFieldChanged_SeeIfBoundaryCanBeLoaded(object? sender, EventArgs e)
        {
            try
            {

                if (File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + BoundaryShapeFile.Path))
                {
                    SaveBoundaryShapeFile.IsChecked = true;

                }
            }

            catch (Exception ex)
            {
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow, "Error-Qd86vxdy2Q53sj52hpBf " + ex.Message, "Error",
                        MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                });
                ShapeFile.Path = string.Empty;
            }
        }


        /// <summary>
        /// Same existence check for the ShapeFile path. Any error shows a message on the UI thread
        /// and empties that path.
        /// </summary>
        void ShapeFile_PathChanged(object? sender, EventArgs e)
        {
            try
            {
                if (File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + ShapeFile.Path))
                {
                    SaveBoundaryShapeFile.IsChecked = true;

                }
            }

            catch (Exception ex)
            {
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow, "Error-kwI4x3dN853YUF3vH6V2 " + ex.Message, "Error",
                        MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                });
                ShapeFile.Path = string.Empty;
            }

        }

        /// <summary>
        /// Same check for BoundaryShapeFile. On error, it empties its own path, which fires
        /// PathChanged again with an empty path that cannot match a file.
        /// </summary>
        void BoundaryShapeFile_PathChanged(object? sender, EventArgs e)
        {
            try
            {
                if (File.Exists(_state.FieldSelectorViewModel.GKFieldFolderPath + "\\" + BoundaryShapeFile.Path))
                {
                    SaveBoundaryShapeFile.IsChecked = true;

                }
            }

            catch (Exception ex)
            {
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow, "Error-7RC82425f426LmOJGKvz " + ex.Message, "Error",
                        MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                });
                BoundaryShapeFile.Path = string.Empty;
            }

        }

        /// <summary>
        /// Handlers are detached before base disposal so the field selector and file selections
        /// stop calling into this object.
        /// </summary>
        public override void Dispose()
        {
            _state.FieldSelectorViewModel.SelectedFieldChanged -= FieldSelection_SelectedFieldChanged_SeeIfBoundaryCanBeLoaded;
            ShapeFile.PathChanged -= ShapeFile_PathChanged;
            BoundaryShapeFile.PathChanged -= BoundaryShapeFile_PathChanged;

            base.Dispose();
        }

        #region generation

        #region property progress bar

        int _progressBarProgress;
        public int ProgressBarProgress
        {
            get => _progressBarProgress;
            set
            {
                _progressBarProgress = value;
                RaisePropertyChanged(nameof(ProgressBarProgress));
            }
        }


        /// <summary>
        /// Five matches the five UpdateProgress(1) steps in ProcessRunCommand, so a full run
        /// reaches exactly the maximum.
        /// </summary>
        int _progressBarMaximum = 5;
        public int ProgressBarMaximum
        {
            get => _progressBarMaximum;
            set
            {
                _progressBarMaximum = value;
                RaisePropertyChanged(nameof(ProgressBarMaximum));
            }
        }

        /// <summary>
        /// True only while a run is in progress. It blocks RunCommand and tells CancelRun whether
        /// it must wait for the worker.
        /// </summary>
        bool _isCancelable;
        public bool IsCancelable
        {
            get => _isCancelable;
            set
            {
                _isCancelable = value;
                RaisePropertyChanged(nameof(IsCancelable));
            }
        }

        #endregion

        #region properties

        string _runText = "RUN";
        public string RunText
        {
            get => _runText;
            set
            {
                _runText = value;
                RaisePropertyChanged(nameof(RunText));
            }
        }

        #endregion

        #region warn me

        bool _warnMe = true;
        public bool WarnMe
        {
            get => _warnMe;
            set
            {
                _warnMe = value;
                RaisePropertyChanged(nameof(WarnMe));
            }
        }



        #endregion

        #region cancel run command

        /// <summary>
        /// Each read returns a new command. With no run active, it clears the grids and progress,
        /// and CancelRun then completes at once.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (!IsCancelable)
                    {
                        // if the thread ain't running, clear the grids
                        ClearGrids();
                        ProgressBarProgress = 0;
                    }
                    CancelRun("EC Maps Cancelled");
                });
            }
        }

        /// <summary>
        /// Being async void, callers cannot await it, and exceptions from it are not returned to
        /// the caller.
        /// </summary>
        async void CancelRun(string statusMessage)
        {
            // Waits asynchronously in 100 ms steps until the worker sees the flag and resets
            // it, at a step check or in the finally of ExecuteRunCommandAsync.
            if (IsCancelable)
            {
                _isCancelling = true;
                while (_isCancelling)
                {
                    await Task.Delay(100);
                }
            }

            CompleteRun(statusMessage);
        }


        /// <summary>
        /// Called from the worker thread when a run finishes or fails, and from CancelRun after a
        /// cancel.
        /// </summary>
        void CompleteRun(string statusMessage)
        {
            RunText = "RUN";
            IsCancelable = false;
            UpdateStatusMessage(statusMessage);
        }

        #endregion

        #region run command

        public IAsyncCommand RunCommand { get; private set; }

        /// <summary>
        /// Only one run at a time: the command is disabled while IsCancelable is true.
        /// </summary>
        bool CanExecuteRunCommand()
        {
            return !IsCancelable;
        }

        /// <summary>
        /// The finally block clears both flags even after an exception or an early cancel return.
        /// That releases any CancelRun loop still polling.
        /// </summary>
        async Task ExecuteRunCommandAsync()
        {
            try
            {
                IsCancelable = true;
                await ProcessRunCommandAsync();
            }
            finally
            {
                _isCancelling = false;
                IsCancelable = false;
            }
        }
        #endregion

        #region async

        /// <summary>
        /// Volatile because the UI thread sets it while the worker thread reads and clears it
        /// between steps.
        /// </summary>
        volatile bool _isCancelling = false;


        public Task ProcessRunCommandAsync()
        {
            return Task.Run(() =>
            {
                ProcessRunCommand();
            });
        }

        /// <summary>
        /// Adds one per step but stops at ProgressBarMaximum. For example, at 4 of 5 with numSteps
        /// 3, progress ends at 5.
        /// </summary>
        public void UpdateProgress(int numSteps)
        {
            for (int i = 0; i < numSteps; i++)
            {
                if (ProgressBarProgress < ProgressBarMaximum)
                {
                    ProgressBarProgress += 1;
                }
            }
        }

        void UpdateStatusMessage(string statusMessage)
        {
            _state.Status.StatusMessage = statusMessage;
        }

        /// <summary>
        /// Runs at the start of every run so progress and status from an earlier run do not carry
        /// over.
        /// </summary>
        void ResetPage()
        {
            ClearGrids();
            ProgressBarProgress = 0;
            UpdateStatusMessage(string.Empty);
        }
        #endregion
        protected override void ClearGrids()
        {

        }

        #endregion
        /// <summary>
        /// Runs five reporting steps and checks for a cancel after each of the first four. On
        /// cancel, it clears the flag and returns without CompleteRun, leaving CancelRun to finish
        /// the page. An exception shows an error box on the UI thread and completes the run with an
        /// error status.
        /// </summary>
        void ProcessRunCommand()
        {
            try
            {
                ResetPage();
                var ctx = _state.SwatMapsGenerator;

                UpdateStatusMessage("Running Boundary...");
                RunText = "Working";

                UpdateStatusMessage("doing stuff");
                UpdateProgress(1);

                if (_isCancelling)
                {
                    _isCancelling = false;
                    return;
                }
                UpdateStatusMessage("doing stuff");
                UpdateProgress(1);
                if (_isCancelling)
                {
                    _isCancelling = false;
                    return;
                }
                UpdateStatusMessage("doing stuff");
                UpdateProgress(1);
                if (_isCancelling)
                {
                    _isCancelling = false;
                    return;
                }
                UpdateStatusMessage("doing stuff");
                UpdateProgress(1);
                if (_isCancelling)
                {
                    _isCancelling = false;
                    return;
                }
                UpdateStatusMessage("doing stuff");
                UpdateProgress(1);
                // Clearing the flag here also releases a cancel requested during the last step,
                // since CancelRun waits only for this flag.
                _isCancelling = false;
                // Forced to the maximum so the bar reads full even if ProgressBarMaximum was
                // raised above the number of steps.
                ProgressBarProgress = ProgressBarMaximum;
                CompleteRun("Finished EC Maps Processing");

            }
            catch (System.Exception ex)
            {
                RunOnUIThread(() =>
                {
                    Dialog.showMessageBox(ParentWindow, "Error-PR476S7kbajEs9im59U3 " + ex.Message, "Error",
                        MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                });
                CompleteRun("An error cancelled run");
            }
        }
    }
}
