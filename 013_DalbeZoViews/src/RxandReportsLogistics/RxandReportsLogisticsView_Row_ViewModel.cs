/*
 * Backs one field row of the Rx and reports logistics view. It shows the field name and the crop
 * for the season's year, and holds one operation view model per entry in a shared operations list.
 * SetField stores the context, subscribes to that list's ListChanged event and builds the entries.
 * From then on, list changes are reconciled by CompanyFarmRxOperationID, adding and removing
 * entries. UpdateOperation forwards an edited operation to matching entries, and Dispose detaches
 * the handler and clears them.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System.ComponentModel;
namespace DalbeZo.Views.RxandReportsLogistics;

[SRDITransient]
public class RxandReportsLogisticsView_Row_ViewModel : ViewModelBase
{
    /// <summary>
    /// Service provider used to create each operation view model.
    /// </summary>
    private readonly IServiceProvider fax;
    private Company _company;
    private Company _grower;
    private Farm_Desktop _farm;
    private Field _field;
    private ClientDeviceUser _clientDeviceUser;

    private string _season = "";
    private int _cropyear = 0;
    private FarmContact _farmContact;
    private readonly Guid cropID = Guid.Empty;
    /// <summary>
    /// Source list shared with the caller. Its items are a different view model type from
    /// OperationVMs, and each one supplies the CompanyFarmRxOperation for one entry.
    /// </summary>
    private BindingList<RxandReportsLogisticsView_Operation_ViewModel> Operations;
    public RxandReportsLogisticsView_Row_ViewModel(IServiceProvider serviceProvider)
    {
        fax = serviceProvider;
        OperationVMs = [];
    }

    public BindingList<RxandReportsLogisticsView_Row_Operation_ViewModel> OperationVMs { get; set; }

    public override Guid ID => cropID;

    public string sampleIDFilter = "";
    public string FieldName
    {
        get => _fieldName;
        set
        {
            _fieldName = value;
            OnPropertyChanged("FieldName");
        }
    }

    public Guid FieldID = Guid.Empty;
    private string _cropName = "";
    public string CropName
    {
        get => _cropName;
        set
        {
            _cropName = value;
            RaisePropertyChanged(nameof(CropName));
        }
    }

    private string _fieldName;
    private bool _isSelected;

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            _isSelected = value;
            OnPropertyChanged("IsSelected");
        }
    }


    public void SetField(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Company company, Company grower, Farm_Desktop farm, Field field, string season, BindingList<RxandReportsLogisticsView_Operation_ViewModel> Operations)
    {
        App = app;
        _company = company;
        _grower = grower;
        _farm = farm;
        _field = field;
        _clientDeviceUser = clientDeviceUser;
        _farmContact = Farm_Manager.GetFarmContact(farm, clientDeviceUser.Contact);
        _season = season;
        _fieldName = field.FieldName;
        FieldID = field.FieldID;
        // With a null season, the row keeps its field name and ID but gets no crop name, no list
        // subscription and no operations.
        if (season != null)
        {
            // The second space-separated word must be an integer crop year. A season with no space
            // throws on the index, and a non-numeric word makes int.Parse throw.
            string[] i = season.Split(' ');
            _cropyear = int.Parse(i[1]);
            CropName = FieldManager.CropDescriptionForYear(field, _cropyear);

            sampleIDFilter = "";
            OnPropertyChanged(nameof(FieldName));
            this.Operations = Operations;
            // Removing the handler before adding it keeps exactly one handler attached when
            // SetField runs again, as it does from Refresh.
            this.Operations.ListChanged -= Operations_ListChanged;
            this.Operations.ListChanged += Operations_ListChanged;
            GetOperations();
        }
    }

    private void Operations_ListChanged(object? sender, ListChangedEventArgs e)
    {
        // Entries to drop are collected first, because removing from OperationVMs inside its own
        // foreach would make the enumerator throw.
        List<RxandReportsLogisticsView_Row_Operation_ViewModel> forRemoval = [];
        foreach (RxandReportsLogisticsView_Row_Operation_ViewModel operationvm in OperationVMs)
        {
            if (Operations.Any(t => t.CompanyFarmRxOperation.CompanyFarmRxOperationID == operationvm.Operation.CompanyFarmRxOperationID) == false)
            {
                forRemoval.Add(operationvm);
            }
        }
        foreach (RxandReportsLogisticsView_Row_Operation_ViewModel operationvm in forRemoval)
        {
            OperationVMs.Remove(operationvm);
        }

        // Existing entries are kept as they are, and only operations with no entry yet get a new
        // view model. A list change therefore never resets a surviving entry's statuses.
        foreach (RxandReportsLogisticsView_Operation_ViewModel op in Operations)
        {
            if (OperationVMs.Any(t => t.Operation.CompanyFarmRxOperationID == op.CompanyFarmRxOperation.CompanyFarmRxOperationID) == false)
            {
                RxandReportsLogisticsView_Row_Operation_ViewModel operationvm = fax.GetRequiredService<RxandReportsLogisticsView_Row_Operation_ViewModel>();
                operationvm.SetFieldandOperation(_company, _grower, _farm, _field, _season, op.CompanyFarmRxOperation);
                OperationVMs.Add(operationvm);
            }
        }

    }

    public override void Refresh()
    {
        _company.Reload();
        _grower?.Reload();
        _farm?.Reload();
        _field?.Reload();
        // Replays SetField, which rebuilds every operation entry from scratch through
        // GetOperations.
        SetField(App, _clientDeviceUser, _company, _grower, _farm, _field, _season, Operations);
    }
    private void GetOperations()
    {
        // Unlike Operations_ListChanged, this clears and recreates every entry, so each one
        // obtains and reads a new adapter.
        ViewModelBase_Manager.ClearBindingList(OperationVMs);
        foreach (RxandReportsLogisticsView_Operation_ViewModel op in Operations)
        {
            RxandReportsLogisticsView_Row_Operation_ViewModel row = fax.GetRequiredService<RxandReportsLogisticsView_Row_Operation_ViewModel>();
            row.SetFieldandOperation(_company, _grower, _farm, _field, _season, op.CompanyFarmRxOperation);
            OperationVMs.Add(row);
        }
    }
    public override void Dispose()
    {
        // Operations is still null if SetField never received a season, and in that case no
        // handler was ever attached.
        if (Operations != null)
        {
            Operations.ListChanged -= Operations_ListChanged;
        }
        ViewModelBase_Manager.ClearBindingList(OperationVMs);
        base.Dispose();
    }

    /// <summary>
    /// Only entries whose operation ID matches are told of the change, and their Updated call
    /// refreshes the name but not the statuses.
    /// </summary>
    internal void UpdateOperation(CompanyFarmRxOperation companyFarmRxOperation)
    {
        foreach (RxandReportsLogisticsView_Row_Operation_ViewModel operationvm in OperationVMs)
        {
            if(operationvm.Operation.CompanyFarmRxOperationID == companyFarmRxOperation.CompanyFarmRxOperationID)
            {
                operationvm.Updated(companyFarmRxOperation);
            }
        }
    }
}
