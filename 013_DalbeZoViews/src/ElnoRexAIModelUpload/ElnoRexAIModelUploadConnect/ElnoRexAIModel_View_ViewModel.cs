/*
 * A view model holding one model's path, description and Active and Uploaded flags, with each
 * setter raising a change notification through nameof. It has no AiModelType, unlike the upload
 * row view model.
 */
namespace DalbeZo.Views.ElnoRexAIModelUpload.ElnoRexAIModelUploadConnect;

public class ElnoRexAIModel_View_ViewModel : ViewModelBase
{
    private String _modelPath;
    private String _description;
    private bool _active;
    private bool _uploaded;


    /// <summary>
    /// Writes the backing fields directly, so construction raises no change notifications.
    /// </summary>
    public ElnoRexAIModel_View_ViewModel(String modelPath, string description, bool active, bool uploaded)
    {
        _modelPath = modelPath;
        _description = description;
        _active = active;
        _uploaded = uploaded;
    }

    public String ModelPath
    {
        get => _modelPath;
        set
        {
            _modelPath = value;
            RaisePropertyChanged(nameof(ModelPath));
        }
    }

    public String Description
    {
        get => _description;
        set
        {
            _description = value;
            RaisePropertyChanged(nameof(Description));
        }
    }
    public bool Active
    {
        get => _active;
        set
        {
            _active = value;
            RaisePropertyChanged(nameof(Active));
        }
    }
    public bool Uploaded
    {
        get => _uploaded;
        set
        {
            _uploaded = value;
            RaisePropertyChanged(nameof(Uploaded));
        }
    }
}
