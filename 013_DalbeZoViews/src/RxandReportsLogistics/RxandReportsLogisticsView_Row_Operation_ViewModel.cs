/*
 * Backs one operation entry inside a field row of the Rx and reports logistics view. It shows
 * whether a report is required, made, sent and approved, whether files are made and sent, and who
 * did each. SetFieldandOperation must run first: it stores the field context and calls
 * GetFieldWorkOrders, which obtains an adapter from the service provider and copies the adapter's
 * state into the properties. After that, each status setter writes through to the adapter and
 * reads back the matching name. The clear commands reuse those same setters.
 */
using CropRecordsClientDB;
using CropRecordsCore.FieldWorkOrder.Adapter;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Input;

namespace DalbeZo.Views.RxandReportsLogistics;

[SRDITransient]
public class RxandReportsLogisticsView_Row_Operation_ViewModel : ViewModelBase
{
    private Company _company;
    private Company _grower;
    private Farm_Desktop _farm;
    private Field _field;
    private string _season = "";
    private Guid _cropId = Guid.Empty;
    private ClientDeviceUser _clientDeviceUser;
    private readonly IServiceProvider _serviceProvider;
    private FarmContact _farmContact;
    /// <summary>
    /// The parent row reads this to match the entry to an operation by CompanyFarmRxOperationID. It
    /// is replaced by SetFieldandOperation and by Updated.
    /// </summary>
    public CompanyFarmRxOperation Operation;
    public Guid FieldID = Guid.Empty;

    /// <summary>
    /// Assigned only in GetFieldWorkOrders. Every status setter dereferences it, so setting a
    /// status before SetFieldandOperation throws a NullReferenceException.
    /// </summary>
    private FieldWorkOrder_RxandReportsAdapter _adapter;
    private string _operationName;
    private bool reportRequired;
    private bool _reportNotRequired;
    private bool _reportMade = false;
    private bool _reportSent = false;
    private bool _reportApproved = false;
    private bool _filesMade = false;
    private bool _filesSent = false;
    private string _reportMadeBy = "";
    private string _reportSentBy = "";
    private string _reportApprovedBy = "";
    private string _filesMadeBy = "";
    private string _filesSentBy = "";
    private ICommand setToReportNotMadeCommand;
    private ICommand setToReportNotSentCommand;
    private ICommand setToReportNotApprovedCommand;
    private ICommand setToFilesNotMadeCommand;
    private ICommand setToFilesNotSentCommand;

    public RxandReportsLogisticsView_Row_Operation_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
    {
        App = app;
        _clientDeviceUser = clientDeviceUser;
        _serviceProvider = serviceProvider;
    }

    public override Guid ID => _cropId;

    public string OperationName
    {
        get => _operationName;
        set
        {
            _operationName = value;
            RaisePropertyChanged(nameof(OperationName));
        }
    }
    
    /// <summary>
    /// Unlike the made, sent and approved flags, the two requirement flags have no matching name
    /// property, so this setter only writes through to the adapter.
    /// </summary>
    public bool ReportRequired
    {
        get => reportRequired;
        set
        {
            reportRequired = value;
            RaisePropertyChanged(nameof(ReportRequired));
            _adapter.ReportRequired = reportRequired;
        }
    }

    public bool ReportNotRequired
    {
        get => _reportNotRequired;
        set
        {
            _reportNotRequired = value;
            RaisePropertyChanged(nameof(ReportNotRequired));
            _adapter.ReportNotRequired = _reportNotRequired;
        }
    }

    public bool ReportMade
    {
        get => _reportMade;
        set
        {
            _reportMade = value;
            RaisePropertyChanged(nameof(ReportMade));
            _adapter.ReportMade = _reportMade;
            // The name is read back after the flag is written, so the adapter decides which name
            // is shown. The other four status setters follow the same write-then-read order.
            ReportMadeBy = _adapter.ReportMadeBy;
        }
    }

    public string ReportMadeBy
    {
        get => _reportMadeBy;
        set
        {
            _reportMadeBy = value;
            RaisePropertyChanged(nameof(ReportMadeBy));
        }
    }

    public bool ReportSent
    {
        get => _reportSent;
        set
        {
            _reportSent = value;
            OnPropertyChanged(nameof(ReportSent));
            _adapter.ReportSent = _reportSent;
            ReportSentBy = _adapter.ReportSentBy;
        }
    }

    public string ReportSentBy
    {
        get => _reportSentBy;
        set
        {
            _reportSentBy = value;
            RaisePropertyChanged(nameof(ReportSentBy));
        }
    }

    public bool ReportApproved
    {
        get => _reportApproved;
        set
        {
            _reportApproved = value;
            OnPropertyChanged(nameof(ReportApproved));
            _adapter.ReportApproved = _reportApproved;
            ReportApprovedBy = _adapter.ReportApprovedBy;
        }
    }

    public string ReportApprovedBy
    {
        get => _reportApprovedBy;
        set 
        {
            _reportApprovedBy = value;
            OnPropertyChanged(nameof(ReportApprovedBy));
        }
    }

    public bool FilesMade
    {
        get => _filesMade;
        set
        {
            _filesMade = value;
            OnPropertyChanged(nameof(FilesMade));
            _adapter.FilesMade = _filesMade;
            FilesMadeBy = _adapter.FilesMadeBy;
        }
    }

    public string FilesMadeBy
    {
        get => _filesMadeBy;
        set
        {
            _filesMadeBy = value;
            RaisePropertyChanged(nameof(FilesMadeBy));
        }
    }

    public bool FilesSent
    {
        get => _filesSent;
        set
        {
            _filesSent = value;
            RaisePropertyChanged(nameof(FilesSent));
            _adapter.FilesSent = _filesSent;
            FilesSentBy = _adapter.FilesSentBy;
        }
    }

    public string FilesSentBy
    {
        get => _filesSentBy;
        set 
        {
            _filesSentBy = value;
            RaisePropertyChanged(nameof(FilesSentBy));
        }
    }

    /// <summary>
    /// The farm contact for the injected device user's contact is resolved before
    /// GetFieldWorkOrders, because the adapter is handed that contact.
    /// </summary>
    public void SetFieldandOperation(Company company, Company grower, Farm_Desktop farm, Field field, string season, CompanyFarmRxOperation operation)
    {
        _company = company;
        _grower = grower;
        _farm = farm;
        _field = field;
        _farmContact = Farm_Manager.GetFarmContact(farm, _clientDeviceUser.Contact);
        _season = season;
        FieldID = field.FieldID;
        Operation = operation;
        OperationName = Operation.Operation;
        OnPropertyChanged(nameof(OperationName));
        GetFieldWorkOrders();
    }

    /// <summary>
    /// Reloads the stored entities, then replays SetFieldandOperation with them, which obtains an
    /// adapter again and re-reads every status. _company is dereferenced without a null check, so
    /// SetFieldandOperation must have run first.
    /// </summary>
    public override void Refresh()
    {
        _company.Reload();
        _grower?.Reload();
        _farm?.Reload();
        _field?.Reload();
        SetFieldandOperation(_company, _grower, _farm, _field, _season, Operation);
    }

    private void GetFieldWorkOrders()
    {
        // A fresh adapter is requested on every call, and GetRequiredService throws if the adapter
        // type is not registered.
        _adapter = _serviceProvider.GetRequiredService<FieldWorkOrder_RxandReportsAdapter>();
        _adapter.SetField(_company, _farm, _field, _farmContact, _season, SourceScreen, Operation.CompanyFarmRxOperationID);

        // Backing fields are assigned directly rather than through the setters so that loading
        // does not write the same values back into the adapter. The change notifications are
        // raised by hand instead.
        reportRequired = _adapter.ReportRequired;
        RaisePropertyChanged(nameof(ReportRequired));

        _reportNotRequired = _adapter.ReportNotRequired;
        RaisePropertyChanged(nameof(ReportNotRequired));

        _reportMade = _adapter.ReportMade;
        RaisePropertyChanged(nameof(ReportMade));
        // The name properties never touch the adapter, so their setters are used directly here.
        ReportMadeBy = _adapter.ReportMadeBy;
        
        _reportSent = _adapter.ReportSent;
        RaisePropertyChanged(nameof(ReportSent));
        ReportSentBy = _adapter.ReportSentBy;
        
        _reportApproved = _adapter.ReportApproved;
        RaisePropertyChanged(nameof(ReportApproved));
        ReportApprovedBy = _adapter.ReportApprovedBy;
        
        _filesMade = _adapter.FilesMade;
        RaisePropertyChanged(nameof(FilesMade));
        FilesMadeBy = _adapter.FilesMadeBy;
        
        _filesSent = _adapter.FilesSent;
        RaisePropertyChanged(nameof(FilesSent));
        FilesSentBy = _adapter.FilesSentBy;
    }

    /// <summary>
    /// Each command is created on first access and then cached. It clears one flag through its
    /// property, which also updates the adapter and the shown name.
    /// </summary>
    public ICommand SetToReportNotMadeCommand => setToReportNotMadeCommand ??= new DelegateCommand(SetToReportNotMadeAction);

    private void SetToReportNotMadeAction()
    {
        ReportMade = false;
    }

    public ICommand SetToReportNotSentCommand => setToReportNotSentCommand ??= new DelegateCommand(SetToReportNotSentAction);

    private void SetToReportNotSentAction()
    {
        ReportSent = false;
    }

    public ICommand SetToReportNotApprovedCommand => setToReportNotApprovedCommand ??= new DelegateCommand(SetToReportNotApprovedAction);

    private void SetToReportNotApprovedAction()
    {
        ReportApproved = false;
    }

    public ICommand SetToFilesNotMadeCommand => setToFilesNotMadeCommand ??= new DelegateCommand(SetToFilesNotMadeAction);

    private void SetToFilesNotMadeAction()
    {
        FilesMade = false;
    }

    public ICommand SetToFilesNotSentCommand => setToFilesNotSentCommand ??= new DelegateCommand(SetToFilesNotSentAction);

    private void SetToFilesNotSentAction()
    {
        FilesSent = false;
    }
    /// <summary>
    /// Replaces only the operation and its name. The adapter keeps the operation ID it was given,
    /// and no statuses are reloaded.
    /// </summary>
    internal void Updated(CompanyFarmRxOperation companyFarmRxOperation)
    {
        Operation = companyFarmRxOperation;
        OperationName = Operation.Operation;
        OnPropertyChanged(nameof(OperationName));
    }
}
