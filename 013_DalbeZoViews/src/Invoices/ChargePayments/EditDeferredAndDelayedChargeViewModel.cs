/*
 * Edits one hidden charge payment's billable flag and payment date, and reports the result through
 * a subject shared with the caller. The constructor seeds both editable values from the row,
 * parsing its PaymentDate string with DateTime.Parse, which throws on text it cannot parse. The
 * update command sends the edit to the server and then closes the window. It pushes true into the
 * subject only when the server reports success, the charge is billable and the new date is not
 * after today.
 */
using DalbeZo.Views.Invoices.DataRows;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.Invoices.ChargePayments
{
    public class EditDeferredAndDelayedChargeViewModel : ViewModelBase
    {
        #region Variables

        private HiddenChargePaymentViewModel _chargePayment;
        private readonly MELLAREXServerConnection _srServer;
        private readonly Subject<bool> _chargeUpdatedSubject;
        private DateTime _updatedPaymentDate;

        private bool _isBillable;

        #endregion Variables

        #region Properties

        public HiddenChargePaymentViewModel ChargePayment
        {
            get => _chargePayment;
            set => SetProperty(ref _chargePayment, value);
        }

        /// <summary>
        /// Evaluated on each read, so it gives the local time at the moment of binding.
        /// </summary>
        public DateTime TodayDate => DateTime.Now;

        public DateTime UpdatedPaymentDate
        {
            get => _updatedPaymentDate;
            set => SetProperty(ref _updatedPaymentDate, value);
        }

        public bool IsBillable
        {
            get => _isBillable;
            set => SetProperty(ref _isBillable, value);
        }

        #endregion Properties

        public EditDeferredAndDelayedChargeViewModel(HiddenChargePaymentViewModel chargePayment, MELLAREXServerConnection srServer, Subject<bool> chargeUpdatedSubject)
        {
            _chargePayment = chargePayment;
            _srServer = srServer;
            _chargeUpdatedSubject = chargeUpdatedSubject;

            _updatedPaymentDate = DateTime.Parse(_chargePayment.PaymentDate);
            _isBillable = _chargePayment.Billable;
        }

        #region Commands

        private ICommand _updateChargePaymentCommand;

        private ICommand _cancelCommand;

        public ICommand UpdateChargePaymentCommand => _updateChargePaymentCommand ??= new AsyncCommand(async () =>
        {
            // The request sends IsBillable as edited, and the new date as DateTime ticks.
            var updateControllerRequestDTO =
                new ModifyDeferredAndDelayedChargesRequestDTO(_chargePayment.InvoiceId,
                    _chargePayment.HiddenChargePaymentDto.InvoiceChargePaymentId, _isBillable,
                    _updatedPaymentDate.Ticks, _chargePayment.ChargeAcresUnit, _chargePayment.IsBeldavioInvoice);

            // The response is read only for IsSuccess; nothing from it is stored.
            var updateChargePaymentRequestResponse = await ChargePayment_ServerRequests.UpdateDeferredAndDelayedCharges(_srServer, updateControllerRequestDTO);
            bool isSuccess = updateChargePaymentRequestResponse.IsSuccess;
            if (isSuccess && _isBillable)
            {
                // Both dates go through the same EndOfDay helper before their ticks are compared.
                // A date after today therefore sends nothing to the subject.
                var endOfDayToday = CRDateTimeHelper.EndOfDay(DateTime.Now);
                var endOfDayUpdatedPaymentDate = CRDateTimeHelper.EndOfDay(_updatedPaymentDate);

                if (endOfDayUpdatedPaymentDate.Ticks <= endOfDayToday.Ticks)
                {
                    _chargeUpdatedSubject.OnNext(true);
                }
            }
            // The window closes whether or not the server reported success; a failed update pushes
            // nothing into the subject.
            CloseParentWindow();
        }, errorHandler: null!);

        /// <summary>
        /// Closes the window without any server call.
        /// </summary>
        public ICommand CancelCommand => _cancelCommand ??= new DelegateCommand(CloseParentWindow);

        #endregion Commands
    }
}
