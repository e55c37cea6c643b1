/*
 * Drives the editor for the list of detection types. It loads every type from the server into
 * child row view models and keeps one ElnoRexDetectionType object as the edit form. SetApp must
 * run first, because it resolves the repository, creates the form and starts the first load. Rows
 * report back through events: an edit fills the form through SetFormData, and any row action
 * triggers GetAll, which rebuilds the row list. Saving sends the form to the create call, then
 * clears the form and reloads, while IsBusy keeps save and reset from overlapping.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.EditDropDowns.ElnoRex.DetectionTypes;

public class ElnoRexDetectionTypesDropdownViewModel : ViewModelBase
{
    private ClientDeviceUser _clientDeviceUser;
    private IElnoRexServerRequestRepository _elnoRexServerRequestRepository;
    private bool _disposed;
    
    private ElnoRexDetectionType _elnoRexDetectionTypeForm;

    /// <summary>
    /// Nothing awaits this async void handler, so exceptions are caught here and their stack trace
    /// is shown in a message box.
    /// </summary>
    private async void OnRequestUpdate(object sender, EventArgs e)
    {
        try
        {
            await GetAll();
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.StackTrace);
        }
    }

    private async void OnFormDataFetched(object sender, ElnoRexDetectionType data)
    {
        try
        {
            await SetFormData(data);
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.StackTrace);
        }
    }

    /// <summary>
    /// Shared by SaveCommand and ResetCommand, so one of them is ignored while the other is still
    /// running.
    /// </summary>
    private bool IsBusy { get; set; }

    public ElnoRexDetectionType ElnoRexDetectionTypeForm
    {
        get { return _elnoRexDetectionTypeForm; }
        set
        {
            _elnoRexDetectionTypeForm = value;
            OnPropertyChanged(nameof(ElnoRexDetectionTypeForm));
        }
    }

    public override Type WPFViewType()
    {
        return typeof(ElnoRexDetectionTypesDropdownView);
    }

    /// <summary>
    /// Clears every form field and resets the id to Guid.Empty. The returned task is already
    /// complete and does not wait for the callback given to RunOnUIThread.
    /// </summary>
    private Task ResetData()
    {
        RunOnUIThread(() =>
        {
            ElnoRexDetectionTypeForm.DetectionTypeName = "";
            ElnoRexDetectionTypeForm.ShapeKey = "";
            ElnoRexDetectionTypeForm.DisplayName = "";
            ElnoRexDetectionTypeForm.Description = "";
            ElnoRexDetectionTypeForm.ElnoRexDetectionTypeId = Guid.Empty;
            ElnoRexDetectionTypeForm.IsCrop = false;
            OnPropertyChanged(nameof(ElnoRexDetectionTypeForm));
        });
        return Task.CompletedTask;
    }

    /// <summary>
    /// Copies the fetched values field by field into the existing form object instead of replacing
    /// it, then raises change notification for the form property.
    /// </summary>
    private Task SetFormData(ElnoRexDetectionType detectionType)
    {
        RunOnUIThread(() =>
        {
            ElnoRexDetectionTypeForm.DetectionTypeName = detectionType.DetectionTypeName;
            ElnoRexDetectionTypeForm.ShapeKey = detectionType.ShapeKey;
            ElnoRexDetectionTypeForm.DisplayName = detectionType.DisplayName;
            ElnoRexDetectionTypeForm.Description = detectionType.Description;
            ElnoRexDetectionTypeForm.ElnoRexDetectionTypeId = detectionType.ElnoRexDetectionTypeId;
            ElnoRexDetectionTypeForm.IsCrop = detectionType.IsCrop;
            OnPropertyChanged(nameof(ElnoRexDetectionTypeForm));
        });
        return Task.CompletedTask;
    }

    public ICommand SaveCommand
    {
        get
        {
            return new DelegateCommand(async () =>
            {
                // The check and the flag set both happen before the first await, so a second click
                // while a save waits on the server returns at once.
                if (IsBusy) return;
                try
                {
                    IsBusy = true;
                    await SaveData();
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }
    }

    public ICommand ResetCommand
    {
        get
        {
            return new DelegateCommand(async () =>
            {
                if (IsBusy) return;
                try
                {
                    IsBusy = true;
                    await ResetData();
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }
    }

    /// <summary>
    /// A blank DetectionTypeName stops here with a message and leaves the form unchanged. Otherwise
    /// the form, including its id, is copied into a new request. That id is Guid.Empty after a
    /// reset, or the row's id after an edit fetch. A failed create only shows the stack trace, and
    /// the finally block clears the form and reloads the list in both cases.
    /// </summary>
    private async Task SaveData()
    {
        if (string.IsNullOrWhiteSpace(ElnoRexDetectionTypeForm.DetectionTypeName))
        {
            MessageBox.Show("empty form field");
            return;
        }

        try
        {
            try
            {
                var request = new ElnoRexDetectionType()
                {
                    DetectionTypeName = ElnoRexDetectionTypeForm.DetectionTypeName,
                    ShapeKey = ElnoRexDetectionTypeForm.ShapeKey,
                    DisplayName = ElnoRexDetectionTypeForm.DisplayName,
                    Description = ElnoRexDetectionTypeForm.Description,
                    ElnoRexDetectionTypeId = ElnoRexDetectionTypeForm.ElnoRexDetectionTypeId,
                    IsCrop = ElnoRexDetectionTypeForm.IsCrop
                };

                await _elnoRexServerRequestRepository.CreateElnoRexDetectionType(request);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.StackTrace);
            }
        }
        finally
        {
            await ResetData();
            await GetAll();
        }
    }

    public ObservableCollection<ElnoRexDetectionTypeViewModel> ElnoRexDetectionTypes { get; set; } =
        new ObservableCollection<ElnoRexDetectionTypeViewModel>();

    public ElnoRexDetectionTypesDropdownViewModel()
    {
    }

    public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser)
    {
        App = app;
        _clientDeviceUser = clientDeviceUser;

        // GetAll and SaveData use this repository, so they depend on SetApp having run.
        _elnoRexServerRequestRepository = _clientDeviceUser.CurrentUser.ServiceProvider.GetService<IElnoRexServerRequestRepository>();

        ElnoRexDetectionTypeForm = new ElnoRexDetectionType();
        HeaderText = "ElnoRex Detection Types";

        // The first load is started and its task discarded, so SetApp returns before the rows
        // arrive, and an error in that load is not observed here.
        RunOnUIThread(() =>
        {
           _ = GetAll();
        });
    }

    /// <summary>
    /// Old rows are detached and disposed before the await, so the list stays empty while the
    /// server call runs. Each fetched record becomes a new row wired to both handlers; for example,
    /// three records give three rows, each subscribed once.
    /// </summary>
    private async Task GetAll()
    {
        DisposeChildren();

        var record = await _elnoRexServerRequestRepository.GetElnoRexDetectionTypes();

        foreach (var detectionType in record)
        {
            ElnoRexDetectionTypeViewModel vm = new ElnoRexDetectionTypeViewModel(_elnoRexServerRequestRepository)
            {
                ElnoRexDetectionTypeId = detectionType.ElnoRexDetectionTypeId,
                DetectionTypeName = detectionType.DetectionTypeName,
                Deleted = detectionType.Deleted,
                ShapeKey = detectionType.ShapeKey,
                DisplayName = detectionType.DisplayName,
                Description = detectionType.Description,
                IsCrop = detectionType.IsCrop
            };

            vm.RequestUpdate += OnRequestUpdate;
            vm.FormDataFetched += OnFormDataFetched;

            ElnoRexDetectionTypes.Add(vm);
        }
    }

    /// <summary>
    /// base.Dispose runs on every call, while the private part runs only once.
    /// </summary>
    public override void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        base.Dispose();
    }

    private void Dispose(bool disposing)
    {
        if (_disposed) return;

        if (disposing)
        {
            DisposeChildren();
        }

        _disposed = true;
    }

    /// <summary>
    /// Unsubscribes before disposing each row, so a removed row cannot call back into this view
    /// model, then empties the collection.
    /// </summary>
    private void DisposeChildren()
    {
        foreach (var vm in ElnoRexDetectionTypes)
        {
            vm.RequestUpdate -= OnRequestUpdate;
            vm.FormDataFetched -= OnFormDataFetched;
            vm.Dispose();
        }

        ElnoRexDetectionTypes.Clear();
    }
}
