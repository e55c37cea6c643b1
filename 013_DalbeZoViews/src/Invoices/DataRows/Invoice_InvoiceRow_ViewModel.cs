/*
 * Backs one non-Beldavio invoice row made of farm rows, with a header tick box, a selected total
 * and a command that switches the row to its full view. SetData builds the farm rows and
 * subscribes to each farm's selection stream. Each change recomputes Total and rederives the
 * header state by writing the field directly, so no value is pushed back to the farms. Setting the
 * header to true or false from outside pushes it to every farm that differs. SetData must run
 * before the header is set to a value or HasInactiveAdditionalFarmServiceCharges is read, as both
 * use _farms.
 */
using System.Collections.ObjectModel;
using DalbeZo.Views.Invoices.HelperFunctions;
using DalbeZo.Views.Invoices.DataRowViews;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System.Reactive.Subjects;
using System.Windows.Input;

namespace DalbeZo.Views.Invoices.DataRows;

[SRDITransient]
public sealed class Invoice_InvoiceRow_ViewModel : ViewModelBase, IInvoice_Invoice_ViewModel
{
    private IFarmInvoicesCreator fpp;
    private Guid _companyID;
    private Guid _invoiceID;
    private List<IDisposable> _observableDisposables;

    public Invoice_InvoiceRow_ViewModel(IFarmInvoicesCreator farmInvoicesCreator)
    {
        fpp = farmInvoicesCreator;
        // The header starts ticked regardless of farm states until a farm reports a change.
        _isSelected = true;

        // Created once here; the command only sets IsUsercontrol.
        ViewInvoiceCommand = new DelegateCommand(ViewInvoice);
    }

    public Guid CompanyID
    {
        get => _companyID;
        set
        {
            _companyID = value;
            RaisePropertyChanged(nameof(CompanyID));
        }
    }

    public Guid InvoiceID
    {
        get => _invoiceID;
        set
        {
            _invoiceID = value;
            RaisePropertyChanged(nameof(InvoiceID));
        }
    }

    public string CompanyName { get; set; }
    public string CountryText => PartnerCountry;
    public string PartnerCountry { get; set; }

    private ObservableCollection<Invoice_FarmRow_ViewModel> _farms;
    public ObservableCollection<Invoice_FarmRow_ViewModel> Farms
    {
        get => _farms;
        set
        {
            _farms = value;

            RaisePropertyChanged(nameof(Farms));
        }
    }

    public DateTime Date { get; set; }

    private double _total;
    public double Total
    {
        get => _total;
        set
        {
            _total = value;
            RaisePropertyChanged(nameof(Total));
        }
    }

    private double _totalAcres;
    public double TotalAcres
    {
        get => _totalAcres;
        set
        {
            _totalAcres = value;
            RaisePropertyChanged(nameof(TotalAcres));
        }
    }

    public double AnnualAcres { get; set; }
    public double AdditionalFees { get; set; }
    public bool Completed { get; set; }

    public bool HasInactiveAdditionalFarmServiceCharges => Farms.Any(x => x.FarmHasInactiveFarmServiceCharges);

    private bool? _isSelected;
    public bool? IsSelected
    {
        get => _isSelected;
        set
        {
            if (value != null)
            {
                // Null means mixed and is not pushed down; only farms whose value differs are
                // assigned.
                _farms.Where(x => x.IsSelected != value).ToList().ForEach(y => y.IsSelected = value.GetValueOrDefault());
            }

            _isSelected = value;
            RaisePropertyChanged(nameof(IsSelected));
        }
    }

    private bool _isPrinting;
    public bool IsPrinting
    {
        get => _isPrinting;
        set
        {
            if (value == _isPrinting) return;
            _isPrinting = value;
            RaisePropertyChanged(nameof(IsPrinting));
        }
    }

    /// <summary>
    /// Set when the invoice is viewed: the row then shows as its full user control.
    /// </summary>
    private bool _isUsercontrol;
    public bool IsUsercontrol
    {
        get => _isUsercontrol;
        set
        {
            _isUsercontrol = value;
            RaisePropertyChanged(nameof(IsUsercontrol));
        }
    }

    private ICommand _viewInvoiceCommand;
    public ICommand ViewInvoiceCommand
    {
        get => _viewInvoiceCommand;
        set => SetProperty(ref _viewInvoiceCommand, value);
    }

    public void SetData(List<InvoiceFarmDTO> farms, InvoiceCommandMediator commandMediator)
    {
        // The false argument builds the farm rows in non-Beldavio mode; Completed must be set
        // before this call.
        _farms = new ObservableCollection<Invoice_FarmRow_ViewModel>(fpp.MakeViewModels(farms, commandMediator, false, Completed));

        // Each tick change recomputes the total and the header select state.
        _observableDisposables = _farms.Select(x => x.IsSelectedObservable.Subscribe(y =>
        {
            Total = _farms.Where(f => f.IsSelected != false).Sum(g => g.TotalAmount);
            // Three-way state: all true gives true, all false gives false, and anything else,
            // including a null farm, gives null; e.g. true, false, true gives null.
            _isSelected = _farms.All(f => f.IsSelected == true) ? true : _farms.All(f => f.IsSelected == false) ? false : null;
            // Raising the event by hand after writing the field skips the setter, so this update
            // never loops back into the farms.
            RaisePropertyChanged(nameof(IsSelected));
        })).ToList();

        // Null counts as selected, the same rule the Beldavio invoice uses for its totals.
        _total = _farms.Where(x => x.IsSelected != false).Sum(y => y.TotalAmount);
    }

    public override void Dispose()
    {
        // Subscriptions are released before the farm rows they listen to.
        ViewModelBase_Manager.ClearList(_observableDisposables);
        ViewModelBase_Manager.ClearObservableCollection(_farms);

        base.Dispose();
    }

    public override Type WPFViewType()
    {
        return typeof(InvoiceRowView);
    }

    private void ViewInvoice()
    {
        IsUsercontrol = true;
    }
}
