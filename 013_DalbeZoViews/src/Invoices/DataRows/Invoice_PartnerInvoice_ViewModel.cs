/*
 * Holds one partner invoice as a group of farm rows whose selection drives the invoice totals and
 * a three-state IsSelected value. The constructor builds the rows and subscribes to each row's
 * selection stream. Each emission recomputes Total and TotalAcres and reconciles IsSelected
 * through AreAllRowsChecked. Setting IsSelected to true or false pushes that value down to the
 * rows, while null only mirrors a mixed state. SetReadyToInvoiceCommand toggles the ready flag on
 * the server.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Windows;
using CropRecordsWPF;
using DalbeZo.Views.Invoices.HelperFunctions;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using Brush = System.Windows.Media.Brush;
using Color = System.Windows.Media.Color;

namespace DalbeZo.Views.Invoices.DataRows;

public class Invoice_PartnerInvoice_ViewModel : ViewModelBase, IInvoicePartnerViewModel
{
  private readonly List<IDisposable> _observableDisposables;
  private readonly MELLAREXServerConnection _serverConnection;
  /// <summary>
  /// Guards AreAllRowsChecked against re-entry, because the IsSelected assignments inside it can
  /// change rows and fire the row subscriptions again.
  /// </summary>
  private bool _isUpdatingSelected;
  public string CountryText { get; } = "";
  public string Consultant1 { get; set; } = "";

  private ObservableCollection<Invoice_FarmRow_ViewModel> _farms;

  private double _total;
  private double _totalAcres;
  private bool _isReadyToInvoice;
  /// <summary>
  /// Starts true and is only reconciled with the rows when a row's selection stream emits.
  /// </summary>
  private bool? _isSelected = true;
  private bool _isPrinting;
  private IAsyncCommand _setReadyToInvoiceCommand;

  public Invoice_PartnerInvoice_ViewModel(IFarmInvoicesCreator farmInvoicesCreator,
    List<InvoiceFarmDTO> farms,
    InvoiceCommandMediator commandMediator,
    MELLAREXServerConnection serverConnection, bool isCompletedInvoice)
  {
    _farms = new ObservableCollection<Invoice_FarmRow_ViewModel>(farmInvoicesCreator.MakeViewModels(farms, commandMediator, false, isCompletedInvoice));

    _observableDisposables = _farms
      .Select(x => x.IsSelectedObservable.Subscribe(y =>
      {
        Total = UpdateTotalAmount();
        TotalAcres = UpdateTotalAcres();

        AreAllRowsChecked(_farms);

      }))
      .ToList();

    // The initial totals are written straight to the fields, so construction raises no change
    // notification.
    _total = UpdateTotalAmount();
    _totalAcres = UpdateTotalAcres();

    _serverConnection = serverConnection;

    Completed = isCompletedInvoice;
  }

  public Guid InvoiceID { get; set; }
  public string CompanyName { get; set; }
  public Guid CompanyID { get; set; }
  public string Country { get; set; }
  public string PayableCompanyName { get; set; }
  public Guid PayableToCompanyId { get; set; }

  public ObservableCollection<Invoice_FarmRow_ViewModel> Farms
  {
    get => _farms;
    set
    {
      _farms = value;
      RaisePropertyChanged();
    }
  }

  public DateTime Date { get; set; }

  public double Total
  {
    get => _total;
    set
    {
      if (Equals(value, _total)) return;
      _total = value;
      RaisePropertyChanged();
    }
  }

  public double TotalAcres
  {
    get => _totalAcres;
    set
    {
      if (Equals(value, _totalAcres)) return;
      _totalAcres = value;
      RaisePropertyChanged();
    }
  }

  public bool IsReadyToInvoice
  {
    get => _isReadyToInvoice;
    set => SetProperty(ref _isReadyToInvoice, value);
  }

  public bool? IsSelected
  {
    get => _isSelected;
    set
    {
      // Null is the mixed state and is never pushed to the rows; only rows whose value differs are
      // assigned.
      if (value != null)
      {
        _farms
          .Where(x => x.IsSelected != value)
          .ToList()
          .ForEach(y => y.IsSelected = value);
      }

      _isSelected = value;
      RaisePropertyChanged();
    }
  }

  public bool IsPrinting
  {
    get => _isPrinting;
    set
    {
      if (value == _isPrinting)
      {
        return;
      }

      _isPrinting = value;
      RaisePropertyChanged();
    }
  }

  public bool Completed { get; set; }

  /// <summary>
  /// Recomputed on every read, and it raises no change notification of its own.
  /// </summary>
  public bool HasInactiveAdditionalFarmServiceCharges => Farms.Any(x => x.FarmHasInactiveFarmServiceCharges);

  public IAsyncCommand SetReadyToInvoiceCommand => _setReadyToInvoiceCommand ?? (_setReadyToInvoiceCommand = new AsyncCommand(
    async () =>
    {
      // An invoice without an ID is never sent, so the command does nothing.
      if (InvoiceID == Guid.Empty)
      {
        return;
      }

      try
      {
        // Sends the inverse of the current flag, then takes the value from the server's response
        // instead of flipping it locally. On a failed response or an exception, the flag stays
        // unchanged and a message box shows the error.
        var response = await Invoice_ServerRequests.UpdatePartnerInvoice(_serverConnection, InvoiceID, !_isReadyToInvoice);
        if (response.Succeeded)
        {
          IsReadyToInvoice = response.Data.IsReadyToInvoice;
        }
        else
        {
          MessageBox.Show("An error occurred while updating your Invoice: " + response.ErrorMessage);
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show("An error occurred while updating your Invoice " + ex.Message);
      }
    }));

  private double UpdateTotalAmount()
  {
    // Any row not explicitly unselected counts, null included; for example, amounts of 100, 50 and
    // 25 with the last one unselected give 150.
    return _farms.Where(x => x.IsSelected != false)
      .Sum(y => y.TotalAmount);
  }

  private double UpdateTotalAcres()
  {
    return _farms.Where(x => x.IsSelected != false)
      .Sum(y => y.TotalAcres);
  }

  private void AreAllRowsChecked(IReadOnlyCollection<Invoice_FarmRow_ViewModel> farmRows)
  {
    if (_isUpdatingSelected)
    {
      return;
    }

    _isUpdatingSelected = true;

    // Null rows count as unchecked here. For example, three rows with two selected match neither
    // of the first two branches, so IsSelected becomes null unless it already is.
    if (farmRows.All(x => x.IsSelected ?? false))
    {
      IsSelected = true;
    }
    else if (farmRows.All(x => x.IsSelected == false))
    {
      IsSelected = false;
    }
    else if (IsSelected.HasValue)
    {
      IsSelected = null;
    }

    _isUpdatingSelected = false;
  }

  public override void Dispose()
  {
    // Hands the subscriptions, then the farm rows, to ViewModelBase_Manager for clearing before
    // the base disposal runs.
    ViewModelBase_Manager.ClearList(_observableDisposables);
    ViewModelBase_Manager.ClearObservableCollection(_farms);
    base.Dispose();
  }
}
