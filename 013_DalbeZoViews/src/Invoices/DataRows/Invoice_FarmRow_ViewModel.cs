/*
 * Holds one farm's block of an invoice grid. After construction, SetData builds the field rows and
 * farm-charge rows from DTOs through the two injected creators, sorts the fields naturally by
 * name, and subscribes to every child's IsSelectedObservable. Checking the farm pushes that state
 * down to all children, and any child toggle flows back up to recompute TotalAmount and the farm's
 * tri-state IsSelected, which is published on IsSelectedObservable. The IsSelected setter and
 * AreAllRowsChecked share the _isUpdatingSelected flag so the push down does not re-enter the
 * upward recalculation. SetData must run before IsSelected is set to true or false, or a total or
 * command is used, because Fields, ChargePayments and the mediator are null until then.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;
using DalbeZo.Views.Invoices.HelperFunctions;

// DI
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System.Reactive.Subjects;

namespace DalbeZo.Views.Invoices.DataRows
{
    [SRDITransient]
    public class Invoice_FarmRow_ViewModel : ViewModelBase, IInvoiceRowViewModel, IInvoiceFarmRowViewModel
    {
        #region Private Fields
        private IFieldInvoicesCreator fpu;
        private IFarmChargePaymentsCreator fpv;
        #endregion

        /// <summary>
        /// Starts the farm checked and expanded with an empty service list, writing _isSelected
        /// directly so nothing is pushed to children that do not exist yet.
        /// </summary>
        public Invoice_FarmRow_ViewModel(IFieldInvoicesCreator fieldInvoicesCreator,
                     IFarmChargePaymentsCreator farmChargePaymentsCreator)
        {
            fpu = fieldInvoicesCreator;
            fpv = farmChargePaymentsCreator;
            _observableDisposables = new List<IDisposable>();
            _isSelected = true;
            _isFarmExpanderExpanded = true;
            ActiveFarmServices = new List<AdditionalFarmServiceDto>();

            _isSelectedSubject = new Subject<bool?>();
        }

        public Guid InvoiceFarmID { get; set; }
        public Guid InvoiceID { get; set; }
        public Guid FarmID { get; set; }
        public string FarmName { get; set; }
        public double AcresGPS { get; set; }
        public string AcresUnit { get; set; }
        public double TotalAnnualSwatMapAcres { get; set; }
        public double TotalNewSwatMapAcres { get; set; }

        private ObservableCollection<Invoice_FarmChargeRow_ViewModel> _chargePayments;
        public ObservableCollection<Invoice_FarmChargeRow_ViewModel> ChargePayments
        {
            get => _chargePayments;
            set
            {
                if (Equals(value, _chargePayments)) return;
                _chargePayments = value;
                RaisePropertyChanged(nameof(ChargePayments));
            }
        }

        private ObservableCollection<Invoice_FieldRow_ViewModel> _fields;
        public ObservableCollection<Invoice_FieldRow_ViewModel> Fields
        {
            get => _fields;
            set
            {
                _fields = value;
                RaisePropertyChanged(nameof(Fields));
            }
        }

        private List<IDisposable> _observableDisposables;

        private bool _isUpdatingSelected = false;
        private bool? _isSelected;
        public bool? IsSelected
        {
            get => _isSelected;
            set
            {
                // The flag is raised before the children change, because each child toggle fires
                // its SetData subscription, and AreAllRowsChecked must return early instead of
                // writing IsSelected back while this setter is still running.
                _isUpdatingSelected = true;
                _isSelected = value;
                // Updates the Field and Charge rows
                if (value != null)
                {
                    // A null value means partly checked and is not pushed down, while true or
                    // false is copied to every child whose state differs. Field rows hold bool?
                    // and farm charges hold bool, hence the cast, which is safe only inside this
                    // non-null branch.
                    Fields.Where(x => x.IsSelected != value).ToList()
                        .ForEach(y => y.IsSelected = value);
                    ChargePayments.Where(x => x.IsSelected != (bool)value).ToList().
                        ForEach(y => y.IsSelected = (bool)value);
                }
                RaisePropertyChanged(nameof(IsSelected));
                _isSelectedSubject.OnNext(value);
                _isUpdatingSelected = false;
            }
        }

        private bool _isFarmExpanderExpanded;
        public bool IsFarmExpanderExpanded
        {
            get => _isFarmExpanderExpanded;
            set
            {
                if (_isFarmExpanderExpanded == value)
                    return;
                _isFarmExpanderExpanded = value;
                RaisePropertyChanged(nameof(IsFarmExpanderExpanded));
            }
        }

        private bool _isFarmChargesExpanderExpanded;
        public bool IsFarmChargesExpanderExpanded
        {
            get => _isFarmChargesExpanderExpanded;
            set
            {
                if (_isFarmChargesExpanderExpanded == value)
                    return;
                _isFarmChargesExpanderExpanded = value;
                RaisePropertyChanged(nameof(IsFarmChargesExpanderExpanded));
            }
        }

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

        public List<AdditionalFarmServiceDto> ActiveFarmServices { get; set; }

        public bool FarmHasInactiveFarmServiceCharges
        {
            get
            {
                // A completed invoice never reports inactive service charges; otherwise this is
                // true when any field row reports one. No PropertyChanged is raised for this
                // property.
                return _isCompletedInvoice ? false :
                       Fields.Any(x => x.FieldHasInactiveFarmServiceCharges);
            }
        }

        private readonly Subject<bool?> _isSelectedSubject;
        public IObservable<bool?> IsSelectedObservable => _isSelectedSubject.AsObservable();

        private bool _isBeldavioInvoice;
        public bool IsBeldavioInvoice
        {
            get => _isBeldavioInvoice;
            set => SetProperty(ref _isBeldavioInvoice, value);
        }
        private bool _isCompletedInvoice;

        public void SetData(
    IEnumerable<InvoiceFieldDTO> fields,
    IEnumerable<InvoiceFarmChargePaymentDTO> farmChargePaymentDtos,
    InvoiceCommandMediator commandMediator,
    bool isBeldavioInvoice,
    bool isCompletedInvoice,
    List<AdditionalFarmServiceDto> activeFarmServices)
        {
            _commandMediator = commandMediator;
            IsBeldavioInvoice = isBeldavioInvoice;
            _isCompletedInvoice = isCompletedInvoice;
            ActiveFarmServices = activeFarmServices;
            // fpu builds the field rows and fpv the farm-charge rows, and both get the same
            // mediator and invoice flags.
            var fieldCollection = fpu.MakeViewModels(fields, commandMediator, _isBeldavioInvoice, _isCompletedInvoice, ActiveFarmServices);
            //This produces a more user friendly field sort
            var fieldsSorted = fieldCollection.OrderBy(x => x.FieldName, new StringNaturalComparer());
            // The backing fields are assigned directly, so no PropertyChanged is raised for Fields
            // or ChargePayments here.
            _fields = new ObservableCollection<Invoice_FieldRow_ViewModel>(fieldsSorted);
            _chargePayments = new ObservableCollection<Invoice_FarmChargeRow_ViewModel>(fpv.MakeViewModels(farmChargePaymentDtos, commandMediator, _isBeldavioInvoice));

            //This allows each row in the grid to subscribe to a change on the CheckBox.
            //When each row has been subscribed, we can add all the subscriptions to a list
            //so that we can dispose, if the grid is destroyed/cleared, and create new Items
            _observableDisposables.AddRange(_fields.Select(x => x.IsSelectedObservable.Subscribe(y =>
            {
                // A field toggle recomputes the total and the farm's tri-state, and
                // AreAllRowsChecked publishes the new farm state through the IsSelected setter.
                TotalAmount = UpdateTotalAmount();
                AreAllRowsChecked();
            })));
            _observableDisposables.AddRange(_chargePayments.Select(x => x.IsSelectedObservable.Subscribe(y =>
            {
                TotalAmount = UpdateTotalAmount();
                AreAllRowsChecked();
                // Farm-charge toggles also re-emit the current farm state, so listeners hear of
                // each charge change even when AreAllRowsChecked returned early during a push
                // down.
                _isSelectedSubject.OnNext(_isSelected);
            })));

            // Set on the backing field, so the initial total raises no PropertyChanged.
            _totalAmount = UpdateTotalAmount();
        }

        #region AddNewFarmCharge Command
        private ICommand _addNewFarmChargeCommand;
        private InvoiceCommandMediator _commandMediator;

        public ICommand AddNewFarmChargeCommand
        {
            get
            {
                return _addNewFarmChargeCommand ??
                  (_addNewFarmChargeCommand = new DelegateCommand(() =>
                  {
                      // Created on first read and reused afterwards, this command sends this row
                      // and the command name to the mediator stored by SetData.
                      _commandMediator.OnNotify(new CommandMediatorEventArgs(this, "AddNewFarmChargeCommand"));
                  }));
            }
        }
        #endregion

        #region AddNewField Command
        private ICommand _addNewFieldToInvoiceCommand;
        public ICommand AddNewFieldToInvoiceCommand
        {
            get
            {
                return _addNewFieldToInvoiceCommand ??
                  (_addNewFieldToInvoiceCommand = new DelegateCommand(() =>
                  {
                      _commandMediator.OnNotify(new CommandMediatorEventArgs(this, "AddNewFieldToInvoiceCommand"));
                  }));
            }
        }
        #endregion

        private double UpdateTotalAmount()
        {
            // A field counts unless it is fully unchecked, and a partly checked field adds its own
            // TotalAmount, which covers only its checked charges. For example, fields at 100
            // (checked), 40 (partly checked) and 70 (unchecked) plus a checked farm charge of 25
            // give 165.
            return _fields.Where(x => x.IsSelected != false).Sum(y => y.TotalAmount) +
                   _chargePayments.Where(x => x.IsSelected).Sum(y => y.Amount);
        }

        private void AreAllRowsChecked()
        {
            // Returns while the IsSelected setter is pushing state down, and during this method's
            // own write to IsSelected, whose push reaches children whose subscriptions call back
            // here.
            if (_isUpdatingSelected)
            {
                return;
            }

            _isUpdatingSelected = true;

            // True needs every field and charge fully checked and false needs all of them
            // unchecked. Any mix, including a partly checked field, gives null. With no fields and
            // no charges both All checks pass, and the farm becomes checked.
            if (_fields.All(x => x.IsSelected == true) && _chargePayments.All(x => x.IsSelected == true))
            {
                IsSelected = true;
            }
            else if (_fields.All(x => x.IsSelected == false) && _chargePayments.All(x => x.IsSelected == false))
            {
                IsSelected = false;
            }
            else
            {
                IsSelected = null;
            }

            // Cleared again here because the IsSelected setter has already reset the flag on its
            // way out.
            _isUpdatingSelected = false;
        }

        #region Clean Up And Dispose
        /// <summary>
        /// Disposes the subject, then hands the child subscriptions and field rows to
        /// ViewModelBase_Manager for clearing before base disposal.
        /// </summary>
        public override void Dispose()
        {
            this._isSelectedSubject.Dispose();
            ViewModelBase_Manager.ClearList<IDisposable>(_observableDisposables);
            ViewModelBase_Manager.ClearObservableCollection<Invoice_FieldRow_ViewModel>(_fields);
            base.Dispose();
        }
        #endregion
    }
}
