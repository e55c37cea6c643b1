/*
 * Represents one detection type row in the list, holding the row's fields as change-notifying
 * properties and offering edit and delete commands that call the server repository. The parent
 * list subscribes to both events. An edit fetches the record by id and passes it up through
 * FormDataFetched. Both commands then raise RequestUpdate so the parent reloads. Disposal drops
 * every event subscriber.
 */
using System.Windows;
using System.Windows.Input;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.ElnoRex.DetectionTypes;

public class ElnoRexDetectionTypeViewModel : ViewModelBase
{
    /// <summary>
    /// The parent list passes its own repository to every row it creates.
    /// </summary>
    private IElnoRexServerRequestRepository _elnoRexServerRequestRepository;
    /// <summary>
    /// Raised in the finally block of both commands, so the parent reloads whether the server call
    /// succeeded or threw.
    /// </summary>
    public event EventHandler<EventArgs>? RequestUpdate;
    /// <summary>
    /// Carries the record fetched by EditCommand; the parent copies it into its edit form.
    /// </summary>
    public event EventHandler<ElnoRexDetectionType>? FormDataFetched;

    private Guid _elnoRexDetectionTypeId;
    private string _detectionTypeName;
    private bool _deleted;
    private bool _isCrop;
    private string _shapeKey;
    private string _displayName;
    private string _description;
    private bool _disposed;

    public ElnoRexDetectionTypeViewModel(IElnoRexServerRequestRepository elnoRexServerRequestRepository)
    {
        _elnoRexServerRequestRepository = elnoRexServerRequestRepository;
    }

    public Guid ElnoRexDetectionTypeId
    {
        get { return _elnoRexDetectionTypeId; }
        set
        {
            _elnoRexDetectionTypeId = value;
            OnPropertyChanged(nameof(ElnoRexDetectionTypeId));
        }
    }

    public string DetectionTypeName
    {
        get { return _detectionTypeName; }
        set
        {
            _detectionTypeName = value;
            OnPropertyChanged(nameof(DetectionTypeName));
        }
    }

    public bool Deleted
    {
        get { return _deleted; }
        set
        {
            _deleted = value;
            OnPropertyChanged(nameof(Deleted));
        }
    }

    public bool IsCrop
    {
        get { return _isCrop; }
        set
        {
            _isCrop = value;
            OnPropertyChanged(nameof(IsCrop));
        }
    }

    public string ShapeKey
    {
        get { return _shapeKey; }
        set
        {
            _shapeKey = value;
            OnPropertyChanged(nameof(ShapeKey));
        }
    }

    public string DisplayName
    {
        get { return _displayName; }
        set
        {
            _displayName = value;
            OnPropertyChanged(nameof(DisplayName));
        }
    }

    public string Description
    {
        get { return _description; }
        set
        {
            _description = value;
            OnPropertyChanged(nameof(Description));
        }
    }

    /// <summary>
    /// Each read of this property builds a new command. The request carries only this row's id. If
    /// the fetch throws, the error is only written to the console and FormDataFetched is skipped,
    /// but RequestUpdate still fires.
    /// </summary>
    public ICommand EditCommand
    {
        get
        {
            return new DelegateCommand(async () =>
            {
                try
                {
                    var record = new ElnoRexDetectionType()
                    {
                        ElnoRexDetectionTypeId = this.ElnoRexDetectionTypeId,
                    };

                    var query = await _elnoRexServerRequestRepository.GetElnoRexDetectionTypeById(record);

                    FormDataFetched?.Invoke(this, query);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.StackTrace);
                }
                finally
                {
                    this.RequestUpdate?.Invoke(this, EventArgs.Empty);
                }
            });
        }
    }

    /// <summary>
    /// Sends a record holding only this row's id to the delete call. Errors go to the console, and
    /// a reload is requested either way.
    /// </summary>
    public ICommand DeleteCommand
    {
        get
        {
            return new DelegateCommand(async () =>
            {
                try
                {
                    var record = new ElnoRexDetectionType()
                    {
                        ElnoRexDetectionTypeId = this.ElnoRexDetectionTypeId
                    };

                    await _elnoRexServerRequestRepository.DeleteElnoRexDetectionTypeById(record);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.StackTrace);
                }
                finally
                {
                    this.RequestUpdate?.Invoke(this, EventArgs.Empty);
                }
            });
        }
    }
    
    public override void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        base.Dispose();
    }

    /// <summary>
    /// The flag makes repeated calls do nothing. Setting both events to null removes every
    /// subscriber, so the row no longer references the parent's handlers.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (_disposed) return;

        if (disposing)
        {
            RequestUpdate = null;
            FormDataFetched = null;
        }

        _disposed = true;
    }
}
