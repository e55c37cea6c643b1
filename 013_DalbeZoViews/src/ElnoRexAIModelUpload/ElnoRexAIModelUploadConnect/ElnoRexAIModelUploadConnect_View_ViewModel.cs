/*
 * A view model for an administrator screen that lists AI models held on the server and uploads a
 * new model zip. The user picks a file through AddElnoRexsAIModelCommand, which sets ModelPath,
 * and types a Description. The upload command checks the zip locally, registers the model as not
 * active and not uploaded to get a presigned URL, and sends the file over HTTP. It then registers
 * the model again, either as active and uploaded or with a failure description. Every server
 * change ends with GetElnoRexAIModels rebuilding the rows, and the row commands resend a row's own
 * fields through the same AddElnoRexAIModel request.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Sync.CropRecordsServerSync.ElnoRexAIModel.Admin_GetElnoRexAIModels;
using CropRecordsWPF;
using System.ComponentModel;
using System.IO.Compression;
using System.Windows.Input;
using System.IO;

namespace DalbeZo.Views.ElnoRexAIModelUpload.ElnoRexAIModelUploadConnect;
[SRDITransient]
public class ElnoRexAIModelUploadConnect_View_ViewModel : ViewModelBase
{
    public BindingList<ElnoRexAIModel_View_ViewModel> ElnoRexAIModels { get; set; } = [];
    public BindingList<ElnoRexAIModelUpload_Row_ViewModel> ElnoRexAIModelRowViewModels { get; set; } = [];
    private string _modelPath = string.Empty;
    private string _description = string.Empty;
    /// <summary>
    /// A public field copied from the device user in SetApp, so it raises no change notification;
    /// the row commands read _clientDeviceUser directly instead.
    /// </summary>
    public bool IsAdministrator = false;
    private bool _loadingData = false;
    /// <summary>
    /// Nullable, and passed unchanged to every server request in this class.
    /// </summary>
    private readonly CropRecordsPCL.ServerConnection.MELLAREXServerConnection? _serverConnection;
    private readonly CRHttpWrapper _httpWrapper;
    private ClientDeviceUser _clientDeviceUser;
    public string ModelPath
    {
        get => _modelPath;
        set
        {
            _modelPath = value;
            RaisePropertyChanged("ModelPath");
        }
    }
    public string Description
    {
        get => _description;
        set
        {
            _description = value;
            RaisePropertyChanged("Description");
        }
    }
    public bool LoadingData
    {
        get => _loadingData;
        set
        {
            _loadingData = value;
            RaisePropertyChanged("LoadingData");
        }
    }

    public override Type WPFViewType()
    {
        return typeof(ElnoRexAIModelUploadConnect_View);
    }

    public ElnoRexAIModelUploadConnect_View_ViewModel(
        ClientDeviceUser clientDeviceUser,
        MELLAREXServerConnection? serverConnection,
        CRHttpWrapper httpWrapper)
    {
        _clientDeviceUser = clientDeviceUser;
        _serverConnection = serverConnection;
        _httpWrapper = httpWrapper;
    }

    public void SetApp(CropRecordsApp app)
    {
        App = app;
        HeaderText = "SWAT CAM AI Model Upload";
        IsAdministrator = _clientDeviceUser.IsAdministrator;
    }
    /// <summary>
    /// Rows are cleared before the result is checked, so a null or unsuccessful result leaves the
    /// list empty. The rest are added newest-name-first by ModelPath descending, e.g.
    /// "weights/b.zip" before "weights/a.zip".
    /// </summary>
    public async Task GetElnoRexAIModels()
    {
        GetAllElnoRexAIModels_ResultDTO ElnoRexAIModels = await GetElnoRexAIModels1.GetAllElnoRexAIModels(_serverConnection);
        List<ElnoRexAIModel_DTO>? elnoRexAIModel_DtoList = ElnoRexAIModels?.ElnoRexAIModels;
        ViewModelBase_Manager.ClearBindingList<ElnoRexAIModelUpload_Row_ViewModel>(ElnoRexAIModelRowViewModels);
        if (ElnoRexAIModels != null && ElnoRexAIModels.Success)
        {
            foreach (var elnoRexAiModel in elnoRexAIModel_DtoList.OrderByDescending(t => t.ModelPath))
            {
                ElnoRexAIModelRowViewModels.Add(new ElnoRexAIModelUpload_Row_ViewModel(
                    elnoRexAiModel.ModelPath, 
                    elnoRexAiModel.Description,
                    elnoRexAiModel.Active,
                    elnoRexAiModel.Uploaded,
                    elnoRexAiModel.AiModelType));
            }
        }
    }
    public ICommand AddElnoRexsAIModelCommand
    {
        get
        {
            // Each read of the property builds a new command instance.
            return new DelegateCommand(() => {
                // DefaultExt does not limit which file can be picked; the ".zip" requirement is
                // enforced later in IsValidElnoRexModelFile.
                Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog { DefaultExt = ".zip" };
                if (dlg.ShowDialog() == true)
                {
                    ModelPath = dlg.FileName;
                }
            });
        }
    }
    public ICommand UploadElnoRexAIModelWithDescription
    {
        get
        {
            return new DelegateCommand(async () => {
                // Set before the background work starts and reset only in the continuation, so it
                // covers the faulted case too.
                LoadingData = true;
                // Zip inspection and the network calls run on a worker thread, and the message
                // boxes are shown from there.
                await Task.Run(async () =>
                {
                    String databasePathString = "";
                    if (IsValidElnoRexModelFile())
                    {
                        var fileInfo = new FileInfo(ModelPath);
                        var modelType = GetAiModelType(_modelPath);
                        // Only the file name is kept. For example, "C:\m\abc.zip" becomes
                        // "weights/abc.zip", and that same key is used in all three registration
                        // calls.
                        databasePathString = "weights/" + Path.GetFileName(ModelPath);
                        // The first registration sends active and uploaded as false, and its
                        // result supplies the presigned URL the file is sent to.
                        AddElnoRexAIModel_ResultDTO presignedUrlAndCloudfileLocationReturnObj = await CropRecordsPCL.ServerConnection.AddElnoRexAIModelRequest.AddElnoRexAIModel(_serverConnection, databasePathString, Description, false, false, modelType);
                        bool success = _httpWrapper.UploadFile(presignedUrlAndCloudfileLocationReturnObj.PreSignedURL, new FilePathApp(ModelPath), fileInfo.Length);
                        if (success)
                        {
                            // Re-registers the same path, now marked active and uploaded.
                            await CropRecordsPCL.ServerConnection.AddElnoRexAIModelRequest.AddElnoRexAIModel(_serverConnection, databasePathString, Description, true, true, modelType);
                        }
                        else
                        {
                            // On a failed transfer, the entry keeps its not-active, not-uploaded
                            // flags and its description is replaced by the failure text.
                            await CropRecordsPCL.ServerConnection.AddElnoRexAIModelRequest.AddElnoRexAIModel(_serverConnection, databasePathString, "Model Failed to Upload - Please Re-Upload", false, false, modelType);
                            System.Windows.MessageBox.Show("FAILED TO UPLOAD - Please try again or Contact Support");
                        }
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Invalid ElnoRexAI zip file - Please ensure that all files within the folder have the same name as the folder itself.");
                    }
					// Cleared after both the valid and the invalid branch. If an exception skips
					// this, the faulted continuation clears the fields instead.
					ModelPath = string.Empty;
					Description = string.Empty;
				}).ContinueWith(async t =>
				{
                    // An exception from ZipFile.OpenRead, the requests or the upload lands here.
                    if (t.IsFaulted)
                    {
                        ModelPath = string.Empty;
                        Description = string.Empty;
                        System.Windows.MessageBox.Show("FAILED TO UPLOAD - Please try again or Contact Support");
                    }
                    LoadingData = false;
                });
                // Runs whether the upload succeeded, failed, or the file was rejected.
                await GetElnoRexAIModels();
            });
        }
    }
    public ICommand ReloadCommand
    {
        get
        {
            return new DelegateCommand(async () => {
                // Discards any half-entered upload before refetching the list.
                ModelPath = string.Empty;
                Description = string.Empty;
                await GetElnoRexAIModels();
            });
        }
    }

    public RelayCommand<ElnoRexAIModelUpload_Row_ViewModel> SetActiveStatusCommand
    {
        get
        {
            // Sends the Active value already held on the row and changes nothing itself. A row
            // that is not uploaded gets a message instead, and the refresh that follows then
            // replaces that row with the server's copy.
            return new RelayCommand<ElnoRexAIModelUpload_Row_ViewModel>(async viewModel =>
            {
                // Non-administrators return before the refresh, so the row keeps whatever the view
                // changed on it.
                if (!_clientDeviceUser.IsAdministrator) return;
                if (viewModel == null) return;
                if (viewModel.Uploaded)
                {
                    await CropRecordsPCL.ServerConnection.AddElnoRexAIModelRequest.AddElnoRexAIModel(_serverConnection, viewModel.ModelPath, viewModel.Description, viewModel.Active, viewModel.Uploaded, viewModel.AiModelType);
                }
                else
                {
                    System.Windows.MessageBox.Show("Model not uploaded. Cannot set Active Status.");
                }
                await GetElnoRexAIModels();
            });
        }
    }
    public RelayCommand<ElnoRexAIModelUpload_Row_ViewModel> EditDescriptionCommand
    {
        get
        {
            // Only switches the row into edit mode, with no server call. Setting EditButtonVisible
            // to false also turns the row background gray.
            return new RelayCommand<ElnoRexAIModelUpload_Row_ViewModel>(async viewModel =>
            {
                if (!_clientDeviceUser.IsAdministrator || viewModel == null) return;
                viewModel.EditButtonVisible = false;
                viewModel.SaveButtonVisible = true;
                viewModel.EditDescription= true;
            });
        }
    }
    public RelayCommand<ElnoRexAIModelUpload_Row_ViewModel> SetDescriptionCommand
    {
        get
        {
            // Reverses the edit-mode flags, which turns the background white, then saves the
            // edited Description through the same request and reloads the list.
            return new RelayCommand<ElnoRexAIModelUpload_Row_ViewModel>(async viewModel =>
            {
                if (!_clientDeviceUser.IsAdministrator) return;
                if (viewModel != null)
                {
                    viewModel.SaveButtonVisible = false;
                    viewModel.EditButtonVisible = true;
                    viewModel.EditDescription = false;
                    await CropRecordsPCL.ServerConnection.AddElnoRexAIModelRequest.AddElnoRexAIModel(_serverConnection, viewModel.ModelPath, viewModel.Description, viewModel.Active, viewModel.Uploaded, viewModel.AiModelType);
                    await GetElnoRexAIModels();
                }
            });
        }
    }


    /// <summary>
    /// The checks run in order, so "_plantstand_" wins over "narrowleaf_ps". For example,
    /// "x_plantstand_1.zip" gives PlantStand, "m_narrowleaf_ps.zip" gives NarrowLeaf, and anything
    /// else gives CropAndWeeds.
    /// </summary>
    private string GetAiModelType(string modelPath)
    {
        string modelType = "";
        if (modelPath.Contains("_plantstand_"))
        {
            modelType = "PlantStand";
        } else if (_modelPath.Contains("narrowleaf_ps"))
        {
            modelType = "NarrowLeaf";
        } else
        {
            modelType = "CropAndWeeds";
        }
        return modelType;
    }

    /// <summary>
    /// The suffix check is case-sensitive, so "model.ZIP" is rejected. Any entry whose FullName
    /// contains '/' (a folder inside the zip) rejects the file, and otherwise the file passes if
    /// any one of the three type checks does. ZipFile.OpenRead throws on a missing or unreadable
    /// file.
    /// </summary>
    public bool IsValidElnoRexModelFile()
    {
        if (!_modelPath.EndsWith(".zip"))
        {
            return false;
        }
        using (ZipArchive archive = ZipFile.OpenRead(_modelPath))
        {
            if (archive.Entries.Any(entry => entry.FullName.Contains('/')))
            {
                return false;
            }

            return IsValidPlantStandElnoRexModelFile(archive) || IsValidCropAndWeedElnoRexModelFile(archive) || IsValidNarrowLeafElnoRexModelFile(archive);
        }
    }

    /// <summary>
    /// For "m_narrowleaf_ps.zip", this needs exactly four entries such as m_narrowleaf_ps_row.pt,
    /// _count.pkl, _class.pth and _segment.pth, all starting with "m_narrowleaf_ps".
    /// </summary>
    private bool IsValidNarrowLeafElnoRexModelFile(ZipArchive archive)
    {
        if (!_modelPath.Contains("narrowleaf_ps"))
        {
            return false;
        }
        
        Dictionary<string, bool> fileChecks = new Dictionary<string, bool>
        {
            {"_row.pt", false},
            {"_count.pkl", false},
            {"_class.pth", false},
            {"_segment.pth", false},
        };
        
        foreach (var entry in archive.Entries)
        {
            // Each entry marks at most one suffix, the first key it ends with.
            foreach (var suffix in fileChecks.Keys.ToList().Where(suffix => entry.Name.EndsWith(suffix)))
            {
                fileChecks[suffix] = true;
                break;
            }
        }
        var allFilesPresent = fileChecks.Values.All(value => value);
        
        var filenameChecks = archive.Entries.All(t => StartOfFileNamesMatch(_modelPath, t.Name));
        
        return allFilesPresent && archive.Entries.Count == 4 && filenameChecks;
    }

    /// <summary>
    /// Only the entry count of four and the name prefixes are checked, not the file types. Because
    /// this runs before the NarrowLeaf check in IsValidElnoRexModelFile, any four prefix-matching
    /// entries pass here.
    /// </summary>
    private bool IsValidCropAndWeedElnoRexModelFile(ZipArchive archive)
    {
        return archive.Entries.Count == 4 && archive.Entries.All(t => StartOfFileNamesMatch(_modelPath, t.Name));
    }

    /// <summary>
    /// The number of entries is not fixed here, but at least one name must contain "_row" and one
    /// "_count", and every entry must end in ".pt" and share the zip's name prefix.
    /// </summary>
    private bool IsValidPlantStandElnoRexModelFile(ZipArchive archive)
    {
        if (!_modelPath.Contains("_plantstand_"))
        {
            return false;
        }

        var hasRow = archive.Entries.Any(entry => entry.Name.Contains("_row"));
        var hasCount = archive.Entries.Any(entry => entry.Name.Contains("_count"));
        if(!hasRow || !hasCount)
        {
            return false;
        }
        foreach (var entry in archive.Entries)
        {
            if (!entry.FullName.EndsWith(".pt"))
            {
                return false;
            }
            if (!StartOfFileNamesMatch(_modelPath, entry.Name))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The prefix is the zip's name without its folder or extension. For "C:\m\abc.zip", the entry
    /// "abc_row.pt" matches and "abd_row.pt" does not. The comparison is case-sensitive.
    /// </summary>
    private static bool StartOfFileNamesMatch(string filepath, string entryName)
    {
        return entryName.StartsWith(Path.GetFileNameWithoutExtension(filepath));
    }
}
