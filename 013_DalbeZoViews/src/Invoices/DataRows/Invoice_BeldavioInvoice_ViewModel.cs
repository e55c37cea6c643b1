/*
 * Backs one Beldavio invoice made of farm rows and keeps a header tick box and the selected totals
 * in step with the farms. SetData builds the farm rows and subscribes to each farm's selection
 * stream; every change recomputes Total and TotalAcres and rederives the header state. Setting the
 * header to true or false pushes that value down to the farms that differ, and a re-entry flag
 * stops the resulting farm events from bouncing back into the header. SetData must run before the
 * header is set or the farm-derived members are read, since they use _farms.
 */
using DalbeZo.Views.Invoices.HelperFunctions;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System.Collections.ObjectModel;

namespace DalbeZo.Views.Invoices.DataRows;

[SRDITransient]
public class Invoice_BeldavioInvoice_ViewModel : ViewModelBase, IInvoice_Beldavio_ViewModel
{
    private IFarmInvoicesCreator fpp;
    private List<IDisposable> _observableDisposables;
    private bool _isUpdatingSelected = false;

    public Invoice_BeldavioInvoice_ViewModel(IFarmInvoicesCreator farmInvoicesCreator)
    {
        fpp = farmInvoicesCreator;
        // The header starts ticked before any farm exists; it is only rederived once a farm
        // reports a change.
        _isSelected = true;
    }

    public Guid InvoiceID { get; set; }
    public string CompanyName { get; set; }
    public string CountryText => PartnerCountry;
    public Guid CompanyID { get; set; }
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
                // A null value means mixed and is not pushed down; for true or false only the
                // farms that differ are assigned.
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

    public void SetData(List<InvoiceFarmDTO> farms, InvoiceCommandMediator commandMediator)
    {
        // The true argument builds the farm rows in Beldavio mode; Completed must be set before
        // this call because it is passed on to the rows.
        _farms = new ObservableCollection<Invoice_FarmRow_ViewModel>(fpp.MakeViewModels(farms, commandMediator, true, Completed));

        _observableDisposables = _farms.Select(x => x.IsSelectedObservable.Subscribe(y =>
        {
            Total = UpdateTotalAmount();
            TotalAcres = UpdateTotalAcres();

            AreAllRowsChecked(_farms);
        })).ToList();

        // Initial totals go straight to the fields, so no change notification is raised here.
        _total = UpdateTotalAmount();
        _totalAcres = UpdateTotalAcres();
    }

    private double UpdateTotalAmount()
    {
        // A farm counts unless it is explicitly false, so a null farm selection still adds to the
        // total; e.g. farms of 100 (true), 50 (null) and 30 (false) give 150.
        return _farms.Where(x => x.IsSelected != false).Sum(y => y.TotalAmount);
    }

    private double UpdateTotalAcres()
    {
        return _farms.Where(x => x.IsSelected != false).Sum(y => y.TotalAcres);
    }

    public override void Dispose()
    {
        ViewModelBase_Manager.ClearList(_observableDisposables);
        ViewModelBase_Manager.ClearObservableCollection(_farms);

        base.Dispose();
    }

    #region Helper

    private void AreAllRowsChecked(IEnumerable<Invoice_FarmRow_ViewModel> farmRows)
    {
        // Guard against re-entry: setting IsSelected below can change farms, whose events call
        // back here.
        if (_isUpdatingSelected) return;

        _isUpdatingSelected = true;
        // Null farms count as unticked here via GetValueOrDefault but are not false either, so any
        // null farm yields the mixed (null) header.
        if (farmRows.All(x => x.IsSelected.GetValueOrDefault()))
        {
            IsSelected = true;
        }
        else if (farmRows.All(x => x.IsSelected == false))
        {
            IsSelected = false;
        }
        else
        {
            IsSelected = null;
        }

        _isUpdatingSelected = false;
    }
    #endregion
}
