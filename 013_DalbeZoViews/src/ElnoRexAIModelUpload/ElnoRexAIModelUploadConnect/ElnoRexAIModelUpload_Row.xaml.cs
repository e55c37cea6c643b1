/*
 * The code-behind for the model row control, together with the view model behind each row. The
 * view model holds one model's server fields, Active, Uploaded, ModelPath, Description and
 * AiModelType, plus edit-mode flags that the parent view model's Edit and Set description commands
 * toggle. Setting EditButtonVisible also replaces the background brush: white while the edit
 * button shows and gray during editing. Every setter raises a change notification under the
 * property's name, so bindings follow changes made by the commands.
 */
using CropRecordsWPF;
using System.Windows.Controls;
using System.Windows.Media;

namespace DalbeZo.Views.ElnoRexAIModelUpload.ElnoRexAIModelUploadConnect;

public partial class ElnoRexAIModelUpload_Row : UserControl
{
    public ElnoRexAIModelUpload_Row()
    {
        InitializeComponent();
    }
}

public class ElnoRexAIModelUpload_Row_ViewModel : ViewModelBase
{
    /// <summary>
    /// The backing members are private auto-properties. Rows start out not editing with the edit
    /// button shown.
    /// </summary>
    private bool _editButtonVisible { get; set; } = true;
    private bool _active { get; set; } = false;
    private bool _uploaded { get; set; } = false;
    private bool _editDescription { get; set; } = false;
    private bool _saveButtonVisible { get; set; } = false;
    private string _modelPath { get; set; } = string.Empty;
    private string _description { get; set; } = string.Empty;
    private string _aiModelType { get; set; } = string.Empty;

    /// <summary>
    /// Stays Azure until EditButtonVisible is first assigned, since no constructor sets it.
    /// </summary>
    private SolidColorBrush _editBackGroundColour { get; set; } = new(Colors.Azure);

    public bool Active
    {
        get
        {
            return _active;
        }
        set
        {
            _active = value;
            RaisePropertyChanged("Active");
        }
    }
    public bool Uploaded
    {
        get
        {
            return _uploaded;
        }
        set
        {
            _uploaded  = value;
            RaisePropertyChanged("Uploaded");
        }
    }
    public string ModelPath
    {
        get
        {
            return _modelPath;
        }
        set
        {
            _modelPath = value;
            RaisePropertyChanged("ModelPath");
        }
    }
    
    public string AiModelType
    {
        get
        {
            return _aiModelType;
        }
        set
        {
            _aiModelType = value;
            RaisePropertyChanged("AiModelType");
        }
    }

    public string Description
    {
        get
        {
            return _description;
        }
        set
        {
            _description = value;
            RaisePropertyChanged("Description");
        }
    }

    public bool EditDescription
    {
        get
        {
            return _editDescription;
        }
        set
        {
            _editDescription = value;
            RaisePropertyChanged("EditDescription");
        }
    }

    /// <summary>
    /// The background is replaced before this property's own change is raised.
    /// </summary>
    public bool EditButtonVisible
    {
        get
        {
            return _editButtonVisible;
        }
        set
        {
            _editButtonVisible = value;
            setBackGroundColor(_editButtonVisible);
            RaisePropertyChanged("EditButtonVisible");
        }
    }


    public bool SaveButtonVisible
    {
        get
        {
            return _saveButtonVisible;
        }
        set
        {
            _saveButtonVisible = value;
            RaisePropertyChanged("SaveButtonVisible");
        }
    }

    public SolidColorBrush EditBackGroundColour
    {
        get
        {
            return _editBackGroundColour;
        }
        set
        {
            _editBackGroundColour = value;
            RaisePropertyChanged("EditBackGroundColour");
        }
    }

    /// <summary>
    /// A new brush is created on each call: true gives White and false gives Gray.
    /// </summary>
    public void setBackGroundColor(bool isInEditMode)
    {
        EditBackGroundColour = isInEditMode ? new SolidColorBrush(Colors.White) : new SolidColorBrush(Colors.Gray);
    }
    
    public ElnoRexAIModelUpload_Row_ViewModel()
    {
           
    }


    /// <summary>
    /// Goes through the public setters, so each assignment raises its notification.
    /// EditButtonVisible is left alone, so the background stays Azure.
    /// </summary>
    public ElnoRexAIModelUpload_Row_ViewModel(String modelPath, String description, bool active, bool uploaded, String aiModelType)
    {
        Active = active;
        Uploaded = uploaded;
        ModelPath = modelPath;
        Description = description;
        AiModelType = aiModelType;
    }

    /// <summary>
    /// The clientDeviceUser argument is not used, and the notification name "SetApp" matches no
    /// property of this class.
    /// </summary>
    public void SetApp(CropRecordsApp app, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
    {
        App = app;
        RaisePropertyChanged("SetApp");
    }
}
