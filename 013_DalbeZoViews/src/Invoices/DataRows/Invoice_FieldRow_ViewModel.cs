/*
 * Represents one field's row in an invoice grid, holding its charge rows and a tri-state check
 * box. The constructor builds the charge rows through the given creator and subscribes to each
 * one's IsSelectedObservable. Toggling a charge recomputes TotalAmount from the checked charges
 * and derives the field's IsSelected again, which is then published on IsSelectedObservable for a
 * parent to follow. Setting IsSelected to true or false copies that state down to every charge,
 * and AddNewFieldChargeCommand only forwards a named event to the mediator.
 */
using DalbeZo.Views.Invoices.HelperFunctions;
using CropRecordsPCL.Enums;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.Invoices.DataRows
{
    public class Invoice_FieldRow_ViewModel : ViewModelBase, IInvoiceRowViewModel, IInvoice_FieldRow_ViewModel
    {
        #region Public My Props
        public Guid InvoiceFieldID { get; set; }
        public Guid InvoiceFarmID { get; set; }
        public Guid FieldID { get; set; }
        public string FieldName { get; set; }
        /// <summary>
        /// Starts checked, and the constructor does not push this state down to the charge rows.
        /// </summary>
        private bool? _isSelected = true;
        public bool? IsSelected
        {
            get => _isSelected;
            set
            {
                // Unlike the farm row, this setter does not raise _isUpdatingSelected, so each
                // charge changed below re-enters AreAllRowsChecked through its subscription and
                // the field state is worked out again at each step. When three unchecked charges
                // are checked, the state passes through null twice before it ends at true.
                _isSelected = value;
                if (value != null)
                {
                    ChargePayments.Where(x => x.IsSelected != (bool)value).ToList().
                        ForEach(y => y.IsSelected = (bool)value);
                }
                RaisePropertyChanged(nameof(IsSelected));
                _isSelectedSubject?.OnNext(value);
            }
        }
        private bool _isFieldExpanderExpanded = true;
        public bool IsFieldExpanderExpanded
        {
            get => _isFieldExpanderExpanded;
            set
            {
                if (_isFieldExpanderExpanded != value)
                {
                    _isFieldExpanderExpanded = value;
                    OnPropertyChanged(nameof(IsFieldExpanderExpanded));
                }
            }
        }
        /// <summary>
        /// Holds one subscription per charge row; the constructor creates them and Dispose releases
        /// them.
        /// </summary>
        private readonly List<IDisposable> _observableDisposables;
        private bool _isUpdatingSelected = false;
        private readonly InvoiceCommandMediator _commandMediator;
        private double _totalAmount;
        public double TotalAmount
        {
            get => _totalAmount;
            set
            {
                _totalAmount = value;
                RaisePropertyChanged(nameof(TotalAmount));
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
        public bool FieldHasInactiveFarmServiceCharges
        {
            get
            {
                // True when any charge row reports an inactive farm service. The farm row ignores
                // this for completed invoices.
                return ChargePayments.Any(x => x.FarmServiceIsInactive);
            }
        }
        private ObservableCollection<Invoice_ChargeRow_ViewModel> _chargePayments;
        public ObservableCollection<Invoice_ChargeRow_ViewModel> ChargePayments
        {
            get => _chargePayments;
            set
            {
                _chargePayments = value;
                RaisePropertyChanged(nameof(ChargePayments));
            }
        }
        public ObservableCollection<InvoiceFieldOwnerViewModel> FieldOwners { get; set; }
        #endregion
        #region Public  Props
        public IObservable<bool?> IsSelectedObservable => _isSelectedSubject.AsObservable();
        private bool _isBeldavioInvoice;
        public bool IsBeldavioInvoice
        {
            get => _isBeldavioInvoice;
            set => SetProperty(ref _isBeldavioInvoice, value);
        }
        public List<InvoiceFieldSoilTestPackage> SoilTestPackages { get; set; }
        #endregion

        #region Public Commands
        /// <summary>
        /// Initialised with the field, so the subject exists before the constructor body runs.
        /// </summary>
        private readonly Subject<bool?> _isSelectedSubject = new Subject<bool?>();
        #endregion
        private bool _isCompletedInvoice;

        public Invoice_FieldRow_ViewModel(IFieldChargePaymentsCreator fieldChargePaymentsCreator,
                                                 List<InvoiceFieldChargePaymentDTO> chargePayments,
                                                 InvoiceCommandMediator commandMediator,
                                                 double gpsAcres,
                                                 bool isBeldavioInvoice,
                                                 bool isCompletedInvoice, List<AdditionalFarmServiceDto> activeFarmServices)
        {
            _commandMediator = commandMediator;
            IsBeldavioInvoice = isBeldavioInvoice;
            _isCompletedInvoice = isCompletedInvoice;
            // activeFarmServices and the completed flag go to the creator, and the services list
            // is not kept here.
            _chargePayments = new ObservableCollection<Invoice_ChargeRow_ViewModel>(
                fieldChargePaymentsCreator.MakeViewModels(
                    chargePayments, commandMediator, _isBeldavioInvoice, _isCompletedInvoice, activeFarmServices));

            //This allows each row in the grid to subscribe to a change on the CheckBox.
            //When each row has been subscribed, we can add all the subscriptions to a list
            //so that we can dispose, if the grid is destroyed/cleared, and create new Items
            _observableDisposables = _chargePayments.Select(x => x.IsSelectedObservable.Subscribe(y =>
            {
                // Each charge toggle recomputes the total and the field's tri-state.
                TotalAmount = UpdateTotalAmount();
                AreAllRowsChecked(_chargePayments);
            })).ToList();
            // Acres come from the GPS value passed in, and both initial values are set on backing
            // fields, so neither raises PropertyChanged.
            _totalAcres = gpsAcres;
            _totalAmount = UpdateTotalAmount();
        }
        #region Commands
        #region AddNewFieldCharge Command
        private ICommand _addNewFieldChargeCommand;
        public ICommand AddNewFieldChargeCommand
        {
            get
            {
                return _addNewFieldChargeCommand ??
                  (_addNewFieldChargeCommand = new DelegateCommand(() =>
                  {
                      // Created on first read and reused afterwards, this command sends this row
                      // and the command name to the mediator given to the constructor.
                      _commandMediator.OnNotify(new CommandMediatorEventArgs(this, "AddNewFieldChargeCommand"));
                  }));
            }
        }
        #endregion
        #endregion

        #region Helper Functions
        private void AreAllRowsChecked(IReadOnlyCollection<Invoice_ChargeRow_ViewModel> chargeRows)
        {
            if (_isUpdatingSelected)
            {
                return;
            }

            _isUpdatingSelected = true;

            // All checked gives true, all unchecked gives false, and any mix gives null. A field
            // with no charge rows passes the first All check and becomes checked.
            if (chargeRows.All(x => x.IsSelected))
            {
                IsSelected = true;
            }
            else if (chargeRows.All(x => x.IsSelected == false))
            {
                IsSelected = false;
            }
            else
            {
                IsSelected = null;
            }

            _isUpdatingSelected = false;
        }
        #region Update Form Statistics
        private double UpdateTotalAmount()
        {
            // Only checked charges count, so charges of 50 (checked), 30 (unchecked) and 20
            // (checked) give 70.
            return _chargePayments.Where(x => x.IsSelected).Sum(y => y.Amount);
        }
        #endregion
        #endregion
        #region Clean Up And Dispose
        /// <summary>
        /// Disposes the subject, then hands the charge subscriptions and charge rows to
        /// ViewModelBase_Manager for clearing before base disposal.
        /// </summary>
        public override void Dispose()
        {
            this._isSelectedSubject.Dispose();
            ViewModelBase_Manager.ClearList<IDisposable>(_observableDisposables);
            ViewModelBase_Manager.ClearObservableCollection(_chargePayments);
            base.Dispose();
        }
        #endregion
    }
}
