/*
 * Generates map files for the checked SWAT statistics layers of one field and operation date. The
 * caller sets the elevation grid file, the farm UTM zone and hemisphere, FieldPath, OperationDate
 * and ElnoRexMapPoints, and passes the statistics through SetZoneStatistics. CreateGenerationRows
 * then makes one checkable row per statistics key. RunCommand queues ProcessRunCommand on the UI
 * dispatcher, and for each checked row CreateMapFromPoints builds a grid from that layer's points,
 * smooths it, saves it as .grd and writes a .kmz into OutputFolder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using DalbeZo.Services;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.ElnoRex.UserElnoRexs;

[SRDITransient]
public class UserElnoRexs_MapGeneration_View_ViewModel : ViewModelBase {
    private bool _disposed;

    private string _errorMessage = "";
    private string _fieldPath = null!;
    private bool _isRunnable = true;
    private DateTime _operationDate;

    public UserElnoRexs_MapGeneration_View_ViewModel() {
    }


    private string runText { get; set; } = "Run";


    /// <summary>
    /// One row per statistics key, rebuilt by CreateGenerationRows and disposed with this view
    /// model.
    /// </summary>
    public BindingList<GenerationRow> GenerationRows { get; set; } = new();


    public event EventHandler? RequestClose;

    /// <summary>
    /// Public field read only by ProcessRunCommand; if it is null, the lookup there throws and the
    /// run ends in its catch.
    /// </summary>
    public Dictionary<string, List<CropRecordsPCL.Models.ElnoRex.ElnoRexMapPoint>>? ElnoRexMapPoints;

    /// <summary>
    /// Raised by CloseCommand; unlike RequestClose, it is not cleared on dispose.
    /// </summary>
    public event EventHandler<EventArgs>? CloseRequest;


    public string? ElevationGridFile { get; internal set; }

    public int ElevationGridUtmZoneNumber { get; internal set; }

    /// <summary>
    /// The farm zone and hemisphere feed both grid creation and the KMZ point fabric.
    /// </summary>
    public bool FarmIsNortherHemisphere { get; internal set; }

    public int FarmUtmZoneNumber { get; internal set; }

    public bool ElevationGridIsNorthernHemisphere { get; internal set; }

    private string? outputFolder { get; set; }

    /// <summary>
    /// Null until SetZoneStatistics runs; CreateGenerationRows and ProcessRunCommand both read it.
    /// </summary>
    public Dictionary<string, List<CropRecordsPCL.ElnoRex.ZoneStatistics>> SWATStatistics { get; set; } = null!;

    public void SetZoneStatistics(Dictionary<string, List<CropRecordsPCL.ElnoRex.ZoneStatistics>> swatStatistics) {
        SWATStatistics = swatStatistics;
    }

    /// <summary>
    /// The setters here raise change notification on every assignment, even when the value is
    /// unchanged.
    /// </summary>
    public bool IsRunnable {
        get => _isRunnable;

        set {
            _isRunnable = value;
            RaisePropertyChanged("IsRunnable");
        }
    }

    public string RunText {
        get => runText;
        set {
            runText = value;
            RaisePropertyChanged("RunText");
        }
    }

    public string? ErrorMessage {
        get => _errorMessage;
        set {
            _errorMessage = value!;
            RaisePropertyChanged("ErrorMessage");
        }
    }

    public string? OutputFolder {
        get => outputFolder;
        set {
            outputFolder = value;
            RaisePropertyChanged("OutputFolder");
        }
    }


    /// <summary>
    /// Each read builds a new command.
    /// </summary>
    public ICommand RunCommand {
        get {
            return new DelegateCommand(() => {
                // FromThread gives null when the calling thread has no dispatcher; then nothing
                // runs and only a message box appears.
                Dispatcher? d = System.Windows.Threading.Dispatcher.FromThread(Thread.CurrentThread);
                if (d is not null) {
                    // The Send-priority item runs first, showing "Running..." and disabling the
                    // button. The ApplicationIdle item then runs the work on the same thread after
                    // rendering, so the changed button shows while the synchronous run blocks the
                    // UI. ProcessRunCommand catches its own exceptions, so "Run" and IsRunnable
                    // are restored after a failure too.
                    _ = d.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send,
                        (Action)(() => {
                            RunText = "Running...";
                            IsRunnable = false;
                        }));
                    _ = d.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                        (Action)(() => {
                            ProcessRunCommand();
                            RunText = "Run";
                            IsRunnable = true;
                        }));
                } else {
                    _ = MessageBox.Show("Cannot get dispatcher thread to complete action");
                }
            });
        }
    }

    public ICommand CloseCommand {
        get {
            return new DelegateCommand(() => {
                CloseRequest?.Invoke(this, EventArgs.Empty);
            });
        }
    }


    /// <summary>
    /// Both setters rebuild OutputFolder from the current path and date, so once both are set it
    /// matches both whatever the order. The first call sees the other value still unset.
    /// </summary>
    public string? FieldPath {
        get => _fieldPath;
        internal set {
            _fieldPath = value!;
            OutputFolder =
                CropRecordsPCL.GIS.ElnoRex.ElnoRexMapGeneration.GetOutputDirectory(FieldPath!, OperationDate, ".kmz");
        }
    }

    public DateTime OperationDate {
        get => _operationDate;
        internal set {
            _operationDate = value;
            OutputFolder = CropRecordsPCL.GIS.ElnoRex.ElnoRexMapGeneration.GetOutputDirectory(FieldPath!,
                OperationDate, ".kmz");
        }
    }


    public override Type WPFViewType() {
        return typeof(UserElnoRexs_MapGeneration_View);
    }


    /// <summary>
    /// The header names the field when one is given, e.g. "SWAT CAM Maps - North" for "North".
    /// </summary>
    public void SetApp(CropRecordsApp app, string? fieldName = null) {
        App = app;
        if (fieldName == null) {
            HeaderText = "SWAT CAM Maps";
        } else {
            HeaderText = $"SWAT CAM Maps - {fieldName}";
        }
    }


    /// <summary>
    /// Needs SetZoneStatistics first, since a null SWATStatistics throws here. Name and Type both
    /// hold the raw key, and every row starts unchecked.
    /// </summary>
    public void CreateGenerationRows() {
        GenerationRows.Clear();

        foreach (KeyValuePair<string, List<CropRecordsPCL.ElnoRex.ZoneStatistics>> kvp in SWATStatistics) {
            string kmzKey = kvp.Key;
            // A key missing from KmzConsts.KmzTitles gets a placeholder title instead of failing.
            string kmzTitle = KmzConsts.KmzTitles.TryGetValue(kmzKey, out string value) ? value : $"parse error for {kmzKey}";
            GenerationRow row = new() {
                Name = kvp.Key,
                KmzTitle = kmzTitle,
                Type = kvp.Key,
                IsChecked = false
            };
            GenerationRows.Add(row);
        }
    }

    private bool
        CreateMapFromPoints(List<CropRecordsPCL.Models.ElnoRex.ElnoRexMapPoint> elnoRexMapPoints,
            CropRecordsPCL.GIS.MultiKMZExport.GrdFile elevationGrid, string detectionType,
            List<CropRecordsPCL.ElnoRex.ZoneStatistics> zoneStatistics) {
        // The first point's spacing is used for the whole grid. An empty list throws here, which
        // ProcessRunCommand catches, ending the run.
        int imageSpacing = elnoRexMapPoints.First().ImageSpacing;

        int farmUtmZoneNumber = FarmUtmZoneNumber;
        bool farmIsNortherHemisphere = FarmIsNortherHemisphere;

        CropRecordsPCL.GIS.NorthingEastingPoints northingEastingPoints =
            CropRecordsPCL.GIS.ElnoRex.ElnoRexMapGeneration.GenerateNorthingEastingElnoRex(
                elnoRexMapPoints, detectionType);

        DateTime opDate = OperationDate;
        CropRecordsPCL.GIS.SurferGrid.Grid grid =
            CropRecordsPCL.GIS.ElnoRex.ElnoRexMapGeneration.CreateGridForDetectionType(northingEastingPoints,
                elevationGrid, farmUtmZoneNumber, farmIsNortherHemisphere, imageSpacing);
        CropRecordsPCL.GIS.SurferGrid.GridUpdateXYZLoAndHi.UpdateValueLowAndValueHighParallel(grid);
        // The smoothed clone replaces the grid, with both arguments 1.5 times the axis resolution,
        // e.g. 3.0 for a resolution of 2.0.
        grid = CropRecordsPCL.GIS.SurferGrid.GridSmoother.CloneAndSmoothXByX(grid, true, 1.5 * grid.XResolution,
            1.5 * grid.YResolution);
        if (System.IO.Path.Exists(OutputFolder) == false) {
            _ = System.IO.Directory.CreateDirectory(OutputFolder!);
        }

        // The .grd and .kmz names come from the same date and detection type, differing only in
        // extension and folder.
        string filepathToWriteGridTo = System.IO.Path.Combine(
            CropRecordsPCL.GIS.ElnoRex.ElnoRexMapGeneration.GetOutputDirectory(
                FieldPath!, OperationDate, ".grd"),
            CropRecordsPCL.GIS.ElnoRex.ElnoRexMapGeneration.GetFileName(opDate, detectionType, ".grd")
        );
        string filepathToWriteKMZTo = System.IO.Path.Combine(OutputFolder!,
            CropRecordsPCL.GIS.ElnoRex.ElnoRexMapGeneration.GetFileName(opDate, detectionType, ".kmz"));
        // The grid is written before the KMZ step, so the .grd file remains even when no KMZ is
        // made.
        CropRecordsPCL.GIS.SurferGrid.GridSaver.SaveGrid(grid, filepathToWriteGridTo);

        string kmzTitle = KmzConsts.KmzTitles.TryGetValue(detectionType, out string value) ? value : $"parse error for {detectionType}";
        string path = System.IO.Path.GetDirectoryName(filepathToWriteGridTo)!;
        string file = System.IO.Path.GetFileName(filepathToWriteGridTo);
        string kmzSetFileName = System.IO.Path.GetFileName(filepathToWriteKMZTo);
        string mapName = System.IO.Path.GetFileNameWithoutExtension(filepathToWriteGridTo);
        // Wraps the saved .grd, by directory and file name, with the KMZ file name for the export.
        var g = new CropRecordsPCL.GIS.MultiKMZExport.GrdFile(path, file, kmzSetFileName);
        if (g.CreatePointFabric()) {
            g.pointfabric.LoadUTM(farmUtmZoneNumber, farmIsNortherHemisphere);
            g.units = "";
            CropRecordsPCL.GIS.MultiKMZExport.KMZCreator.CreateKmz(g, OutputFolder!, true, mapName,
                new CropRecordsPCL.GIS.SurferGrid.GridLegendSettings {
                    ColorMap = CropRecordsPCL.GIS.GridColorMapTypes
                        .CustomElnoRexBrownToGreen
                }, "", "ElnoRex10EqualIntervals", kmzTitle, true, farmUtmZoneNumber,
                zoneStatistics);
            return true;
        }

        // False leaves only the .grd; ProcessRunCommand ignores the result, so no error is shown.
        return false;
    }

    /// <summary>
    /// Elevation is loaded once and shared by every checked layer. Row names are lowercased to
    /// match the point and statistics keys, and a missing key throws KeyNotFoundException, which
    /// ends the whole run and is reported through ErrorMessage.
    /// </summary>
    private void ProcessRunCommand() {
        try {
            ErrorMessage = "";
            var grdFile =
                new CropRecordsPCL.GIS.MultiKMZExport.GrdFile(ElevationGridFile!, true, "COL_TAB");
            grdFile.PrepareGrdFileFor3DUsage(int.MaxValue);
            foreach (var gr in GenerationRows) {
                if (gr.IsChecked) {
                    string swatKey = gr.Name!.ToLowerInvariant();
                    var points = ElnoRexMapPoints![swatKey];
                    _ = CreateMapFromPoints(points, grdFile,
                        swatKey, SWATStatistics[swatKey]);
                }
            }
        } catch (Exception e) {
            // Layers finished before the failure keep their files, and the rest are skipped.
            Console.WriteLine(e);
            ErrorMessage = e.Message;
        }
    }


    /// <summary>
    /// Row disposal runs once because of _disposed, but base.Dispose is called on every Dispose
    /// call.
    /// </summary>
    public override void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
        base.Dispose();
    }

    protected virtual void Dispose(bool disposing) {
        if (_disposed) {
            return;
        }

        if (disposing) {
            // Drops RequestClose subscribers so they are no longer referenced through this event.
            RequestClose = null;

            foreach (GenerationRow wDis in GenerationRows) {
                wDis.Dispose();
            }
        }

        _disposed = true;
    }


    /// <summary>
    /// One checkable layer in the generation list; Name is the statistics key that
    /// ProcessRunCommand looks up.
    /// </summary>
    public class GenerationRow : ViewModelBase
    {
        private bool _isChecked;
        private string _kmzTitle = null!;
        private string _name = null!;
        private string _type = null!;

        public string? Name {
            get => _name!;
            set {
                _name = value!;
                RaisePropertyChanged("Name");
            }
        }


        public string? KmzTitle {
            get => _kmzTitle;
            set {
                _kmzTitle = value!;
                RaisePropertyChanged("KmzTitle");
            }
        }

        public string? Type {
            get => _type!;
            set {
                _type = value!;
                RaisePropertyChanged("Type");
            }
        }

        public bool IsChecked {
            get => _isChecked;
            set {
                _isChecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }
    }
}
