/*
 * Backs a tab that lists data sets from the server and lets the user save one as a point
 * shapefile. SetSwatMapsWorkFlowState stores the shared workflow state and starts the fetch, which
 * fills GeoprospectorsDataRows with one row per DTO. The state must be set before
 * DownloadEcDataCommand runs, because the command reads the field folder from it. A download asks
 * the server for a URL and saves the file to a temporary path. It then parses the JSON and writes
 * one point per reading, carrying its four ECa values and the field name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Geoprospectors.Api;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.Geoprospectors;
using CropRecordsWPF;
using GongSolutions.Wpf.DragDrop;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;
using Newtonsoft.Json;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.Geoprospectors;

[SRDITransient]
public class GeoprospectorsTab_ViewModel : SWATMapsWorkFlowBase, GongSolutions.Wpf.DragDrop.IDropTarget
{
    private GeoprospectorsTab_View _geoprospectorsTabView;
    private ClientDeviceUser _clientDeviceUser;
    private readonly MELLAREXServerConnection _serverConnection;
    private readonly CRHttpWrapper _httpWrapper;
    private SWATMapsWorkFlowState _state;

    public GeoprospectorsTab_View GeoprospectorsTabView
    {
        get { return _geoprospectorsTabView; }
        set { _geoprospectorsTabView = value; RaisePropertyChanged("GeoprospectorsTabView"); }
    }

    /// <summary>
    /// Bound to the view, so it raises list-change events as rows are added. That is why additions
    /// happen on the UI thread.
    /// </summary>
    public BindingList<GeoprospectorsDataRow_ViewModel> GeoprospectorsDataRows { get; } = new();
    /// <summary>
    /// Holds the latest list returned by the server. Each fetch replaces it as a whole.
    /// </summary>
    private List<GeoprospectorsDataDto> _geoprospectorsData = new();

    public GeoprospectorsTab_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, CRHttpWrapper httpWrapper)
    {
        _clientDeviceUser = clientDeviceUser;
        _serverConnection = serverConnection;
        _httpWrapper = httpWrapper;
    }

    /// <summary>
    /// Keeps the state for the download command, then starts loading the list. The task is not
    /// awaited, so this returns before any rows appear.
    /// </summary>
    public void SetSwatMapsWorkFlowState(SWATMapsWorkFlowState state)
    {
        _state = state;
        GetGeoprospectorsData();
    }

    public async Task GetGeoprospectorsData()
    {
        _geoprospectorsData = (await GeoprospectorsDataRequests.GetGeoprospectorsData(_serverConnection)).GeoprospectorsData;

        // Rows are appended to any already in the list; nothing is cleared here. The binding
        // requires the additions to run on the UI thread.
        RunOnUIThread(() =>
        {
            foreach (var data in _geoprospectorsData)
            {
                GeoprospectorsDataRows.Add
                (
                    new GeoprospectorsDataRow_ViewModel(data)
                );
            }
        });
    }

    /// <summary>
    /// Gets a download URL for the data id from the server. Path.GetTempFileName creates a new
    /// empty temp file, the data is downloaded into it, and that path is returned for
    /// ExportShpFiles to read.
    /// </summary>
    public async Task<string> DownloadFromS3(Guid dataId)
    {
        var downloadResults = await GetGeoprospectorsDownloads.GetGeoprospectorsDownloadUrl(_serverConnection, dataId);
        var downloadPath = Path.GetTempFileName();
        var downloadFile = new FilePathApp(downloadPath);
        _httpWrapper.DownloadFile
        (
            downloadResults.DownloadUrl,
            downloadFile
        );
        return downloadPath;
    }

    /// <summary>
    /// Expects the JSON to be an array of GeoprospectorsEcData. Only the features of the first
    /// element are written; any further elements are ignored.
    /// </summary>
    private void ExportShpFiles(string dataFilePath, string shpFilePath, string fieldName)
    {
        var jsonEcData = File.ReadAllText(dataFilePath);

        var factory = new GeometryFactory();

        var features = new List<IFeature>();
        var geoData = JsonConvert.DeserializeObject<List<GeoprospectorsEcData>>(jsonEcData);

        List<EcFeature> featureList = geoData[0].Features;

        foreach (var feature in featureList)
        {
            // Coordinates come in longitude, latitude order. Index 0 becomes X and Longitude, and
            // index 1 becomes Y and Latitude. For example, [-96.5, 41.2] gives a point at X -96.5,
            // Y 41.2.
            var coords = feature.Geometry.Coordinates;

            var coord = new Coordinate(coords[0], coords[1]);

            var p = factory.CreatePoint(new Coordinate(coord));

            var values = new AttributesTable();
            values.Add("Latitude", feature.Geometry.Coordinates[1]);
            values.Add("Longitude", feature.Geometry.Coordinates[0]);
            values.Add("ECaR1", feature.EcProperties.ECaR1);
            values.Add("ECaR2", feature.EcProperties.ECaR2);
            values.Add("ECaR3", feature.EcProperties.ECaR3);
            values.Add("ECaR4", feature.EcProperties.ECaR4);
            values.Add("Field", fieldName);
            var attributesTable = values;

            var feat = new NetTopologySuite.Features.Feature(p, attributesTable);

            features.Add(feat);
        }
        // Writes the .shp file and its companion index and attribute files, taking the attribute
        // columns from each feature's table.
        Shapefile.WriteAllFeatures(features, shpFilePath);
    }

    /// <summary>
    /// This parameterless overload does nothing; the state is set through the overload that takes a
    /// state.
    /// </summary>
    public void SetSwatMapsWorkFlowState()
    {
    }

    protected override void ClearGrids()
    {
    }

    /// <summary>
    /// The drag-and-drop handlers are empty, so a drop onto this tab has no effect.
    /// </summary>
    public void DragOver(IDropInfo dropInfo)
    {
    }

    public void Drop(IDropInfo dropInfo)
    {
    }

    /// <summary>
    /// Builds a new command on every get, taking the row from the command parameter. The save
    /// dialog starts in the field folder's PointData subfolder with the row's field name filled in.
    /// </summary>
    public RelayCommand<GeoprospectorsDataRow_ViewModel> DownloadEcDataCommand
    {
        get
        {
            return new RelayCommand<GeoprospectorsDataRow_ViewModel>(async row =>
            {
                var saveDialog = new SaveFileDialog();
                var pointDataPath = @"PointData\";
                var initialDirectory = Path.Combine(_state.FieldSelectorViewModel.GKFieldFolderPath, pointDataPath);
                saveDialog.InitialDirectory = initialDirectory;
                saveDialog.FileName = row.FieldName;
                saveDialog.AddExtension = false;
                
                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    var selectedPath = saveDialog.FileName;
                    // The download is awaited as an argument, so the temp file path exists before
                    // the export reads it. Nothing runs if the dialog is cancelled.
                    ExportShpFiles
                    (
                        await DownloadFromS3(row.DataDto.DataId),
                        selectedPath,
                        row.FieldName
                    );
                }
            });
        }
    }
}
