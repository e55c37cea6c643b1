using DalbeZo;
using CropRecordsPCL;
using System.Windows.Media;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;

/// <summary>
/// A status model that captures the current status of the SWATMaps workflow
/// It is updated through the SWATMapsWorkFlowStatusUpdater, which can be injected into any
/// view model, and the appropriate methods called after the Set has been called
/// </summary>
[SRDITransient]
public class SWATMapsWorkFlowStatus : ViewModelBase
{
    
    private ImageSource _previewImage;
    private string _statusMessage;
    private string _workingFolder;
    private string _soilSamplingPrefix;
    private string _processors;
    private bool _isLowMemory;


    /// <summary>
    /// Every setter raises PropertyChanged, even when the value is unchanged.
    /// </summary>
    public ImageSource PreviewImage
    {
        get => _previewImage;
        set
        {
            _previewImage = value;
            RaisePropertyChanged();
        }
    }

    public string StatusMessage
    {
        get => _statusMessage;
        set
        {
            _statusMessage = value;
            RaisePropertyChanged();
        }
    }

    public string WorkingFolder
    {
        get => _workingFolder;
        set
        {
            _workingFolder = value;
            RaisePropertyChanged();
        }
    }

    public string SoilSamplingPrefix
    {
        get => _soilSamplingPrefix;
        set
        {
            _soilSamplingPrefix = value;
            RaisePropertyChanged();
        }
    }

    public string Processors
    {
        get => _processors;
        set
        {
            _processors = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// This is written by SWATMapsWorkFlowState.ApplyPending once the background hardware lookup
    /// finishes. Until then it keeps its default of false.
    /// </summary>
    public bool IsLowMemory
    {
        get => _isLowMemory;
        set
        {
            _isLowMemory = value;
            RaisePropertyChanged();
        }
    }





}
