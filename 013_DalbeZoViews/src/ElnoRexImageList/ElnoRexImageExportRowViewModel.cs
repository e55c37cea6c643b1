/*
 * Holds the data for one image row in an export list: identifiers, GPS position, file name and
 * size, timestamps, farm, field and crop context, storage bucket, and image sizing. Checking is
 * the interactive part: changing IsChecked raises a change notification and then calls the
 * OnRowChecked callback that the owner supplies. Most other properties are plain stores that raise
 * nothing when set. Of the rest, only LocalTime and ImageDate go through the base class's
 * SetProperty.
 */
using CropRecordsClientDB;
using SkiaSharp;
using System;
using System.IO;
using ViewModelBase = DalbeZo.Views.ViewModelBase;

namespace DalbeZo.Views.ElnoRexImageList;

public class ElnoRexImageExportRowViewModel : ViewModelBase
{
    /// <summary>
    /// Callback run by IsChecked after every actual change of value, so it has to be assigned
    /// before IsChecked first changes.
    /// </summary>
    public Action OnRowChecked { get; set; }

    public Guid ElnoRexImageID
    {
        get => _elnoRexImageId;
        set => _elnoRexImageId = value;
    }

    public bool IsChecked
    {
        get => _isChecked;
        set
        {
            // Setting the value it already has does nothing, so neither the notification nor the
            // callback fires.
            if (_isChecked != value)
            {
                _isChecked = value;
                RaisePropertyChanged(nameof(IsChecked));
                // The callback runs after the notification, so the owner sees the new value when
                // it reads IsChecked.
                OnRowChecked();
            }
        }
    }

    public bool IsCheckable
    {
        get => _isCheckable;
        set => _isCheckable = value;
    }

    public double Latitude
    {
        get => _latitude;
        set => _latitude = value;
    }

    public double Longitude
    {
        get => _longitude;
        set => _longitude = value;
    }

    public double GpsAccuracy
    {
        get => _gpsAccuracy;
        set => _gpsAccuracy = value;
    }

    public string ImagePath
    {
        get => _imagePath;
        // Also derives ImageName from the path, e.g. a path ending in "\imgs\a.jpg" gives "a.jpg".
        // Setting ImageName afterwards replaces that name.
        set { _imagePath = value; _imageName = Path.GetFileName(ImagePath); }
    }

    public string ImageName
    {
        get => _imageName;
        set => _imageName = value;
    }

    /// <summary>
    /// A preformatted text value that starts empty rather than null.
    /// </summary>
    public string FileSize { get; set; } = "";

    public string ElnoRexName
    {
        get => _elnoRexName;
        set => _elnoRexName = value;
    }

    public string SystemTimeRaw
    {
        get => _systemTimeRaw;
        set => _systemTimeRaw = value;
    }

    public string FarmTime
    {
        get => _farmTime;
        set => _farmTime = value;
    }

    public string LocalTime
    {
        get => _localTime;
        // Unlike most properties here, this one and ImageDate go through SetProperty instead of a
        // plain assignment.
        set => SetProperty(ref _localTime, value);
    }

    public DateTime ImageDate
    {
        get => _imageDate;
        set => SetProperty(ref _imageDate, value);
    }

    public string FarmName
    {
        get => _farmName;
        set => _farmName = value;
    }

    public Guid FarmID
    {
        get => _farmId;
        set => _farmId = value;
    }

    public Guid FieldID
    {
        get => _fieldId;
        set => _fieldId = value;
    }

    public string FieldName
    {
        get => _fieldName;
        set => _fieldName = value;
    }

    public Guid CropPlantingID
    {
        get => _cropPlantingId;
        set => _cropPlantingId = value;
    }

    public string SwatZone
    {
        get => _swatZone;
        set => _swatZone = value;
    }

    public string Crop
    {
        get => _crop;
        set => _crop = value;
    }

    public string CropGroup
    {
        get => _cropGroup;
        set => _cropGroup = value;
    }

    public string BucketName
    {
        get => _bucketName;
        set => _bucketName = value;
    }

    public string ExtraJson
    {
        get => _extraJson;
        set => _extraJson = value;
    }

    public bool HighResolution
    {
        get => _highResolution;
        set => _highResolution = value;
    }

    public int ImageSpacing { get; set; }
    public int ImageWidth { get; set; }
    public int ImageHeight { get; set; }
    public ClientDeviceUser ClientDeviceUser { get; set; }

    /// <summary>
    /// Adds nothing to the base disposal.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
    }

    private Guid _elnoRexImageId = Guid.Empty;
    private string _imagePath = "";
    private string _elnoRexName = "";
    private string _systemTimeRaw = "";
    private string _farmTime = string.Empty;
    private Guid _farmId = Guid.Empty;
    private string _farmName = string.Empty;
    private Guid _fieldId;
    private string _fieldName = string.Empty;
    private Guid _cropPlantingId = Guid.Empty;
    private string _swatZone = "";
    private string _crop = "";
    private string _cropGroup = "";
    private string _bucketName = "";
    private string _extraJson = "";
    /// <summary>
    /// Stays null until ImagePath or ImageName is set.
    /// </summary>
    private string _imageName;
    /// <summary>
    /// Null until assigned, unlike the string fields above that start empty.
    /// </summary>
    private string _localTime;
    private bool _highResolution;
    private double _latitude;
    private double _longitude;
    private double _gpsAccuracy;
    private DateTime _imageDate;
    private bool _isChecked;
    private bool _isCheckable;
}
