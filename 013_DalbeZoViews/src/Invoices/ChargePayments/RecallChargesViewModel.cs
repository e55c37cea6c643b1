/*
 * Lists the non-billable and deferred charges for a company and partner farm in a tab, and drops
 * rows as they are updated. LoadDataAsync must run first: it stores the ids and the invoice
 * refresh delegate that RefreshCommand and the row subscriptions reuse. Each fetch rebuilds the
 * collection on the UI thread, wraps each charge in a row view model and subscribes to its
 * ChargeUpdatedObservable. A true value removes that row and starts the refresh delegate without
 * awaiting it. Dispose clears the rows and disposes every subscription.
 */
using DalbeZo.Views.Invoices.DataRows;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using JalmeDor.Core.Blazor.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using System.Reactive.Linq;
using System.Windows.Input;

namespace DalbeZo.Views.Invoices.ChargePayments
{
    [SRDITransient]
    public class RecallChargesViewModel : ViewModelBase
    {
        private readonly MELLAREXServerConnection _srServer;
        private readonly CropRecordsApp _app;
        private Guid _companyId;
        private Guid _partnerFarmId;
        private Guid _invoiceId;

        public ObservableCollection<HiddenChargePaymentViewModel> HiddenChargePayments { get; set; }

        public RecallChargesViewModel(MELLAREXServerConnection srServer, CropRecordsApp app)
        {
            _srServer = srServer;
            _app = app;
            // Collects every row subscription made in GetHiddenChargesAsync; they are disposed
            // only in Dispose.
            _disposables = new CompositeDisposable();
            HiddenChargePayments = new ObservableCollection<HiddenChargePaymentViewModel>();
        }

        private readonly CompositeDisposable _disposables;
        private Func<Task> _refreshInvoiceDelegate;

        public bool IsBeldavioInvoice
        {
            get => _isBeldavioInvoice;
            set => SetProperty(ref _isBeldavioInvoice, value);
        }

        private bool _isBeldavioInvoice;

        #region Commands

        private ICommand _refreshCommand;
        /// <summary>
        /// Refetches with the stored ids. Before LoadDataAsync runs, both ids are Guid.Empty.
        /// </summary>
        public ICommand RefreshCommand => _refreshCommand ??= new AsyncCommand(async () => { await GetHiddenChargesAsync(_companyId, _partnerFarmId); }, errorHandler: null!);
        #endregion Commands

        public async Task LoadDataAsync(Guid companyId, Guid partnerFarmId, Guid invoiceId, Func<Task> refreshInvoiceDelegate)
        {
            // GetHiddenChargesAsync also sets and clears LoadingData. These outer assignments
            // bracket the whole load, including storing the ids.
            LoadingData = true;

            _companyId = companyId;
            _partnerFarmId = partnerFarmId;
            _invoiceId = invoiceId;
            _refreshInvoiceDelegate = refreshInvoiceDelegate;

            RunOnUIThread(() =>
            {
                // An empty partner farm id marks a Beldavio invoice. This runs on the UI thread,
                // and the rows built later read _isBeldavioInvoice.
                IsBeldavioInvoice = partnerFarmId == Guid.Empty;
            });

            await GetHiddenChargesAsync(companyId, partnerFarmId);
            LoadingData = false;
        }

        private async Task GetHiddenChargesAsync(Guid companyId, Guid partnerFarmId)
        {
            LoadingData = true;

            // ConfigureAwait(false) lets the rest of the method continue off the UI thread. This
            // is why the collection changes below go through RunOnUIThread.
            var requestHiddenChargesResult = await ChargePayment_ServerRequests.GetNonBillableAndDeferredCharges(_srServer, companyId, partnerFarmId)
                .ConfigureAwait(false);

            var hiddenChargePayments = requestHiddenChargesResult;
            // A null result leaves the current rows unchanged.
            if (hiddenChargePayments != null)
            {
                RunOnUIThread(() =>
                {

                    if (HiddenChargePayments.Any())
                    {
                        ViewModelBase_Manager.ClearObservableCollection(HiddenChargePayments);
                    }

                    foreach (var hiddenChargePayment in hiddenChargePayments.ChargePayments)
                    {
                        // Each row gets the Beldavio flag as it is at this moment, plus the server
                        // connection and invoice id it uses for its own update.
                        var newVM = new HiddenChargePaymentViewModel(hiddenChargePayment, _isBeldavioInvoice, _srServer, _invoiceId);
                        newVM.TabbedView = TabbedView;
                        newVM.App = _app;
                        // The lambda captures newVM, so a true value removes exactly that row;
                        // false values are ignored.
                        _disposables.Add(newVM.ChargeUpdatedObservable.Subscribe(isChargeUpdated =>
                        {
                            if (isChargeUpdated)
                            {
                                HiddenChargePayments.Remove(newVM);
                                // The invoice refresh is started without being awaited, so the row
                                // disappears before the refresh finishes.
                                TaskUtilities.FireAndForgetSafeAsync(_refreshInvoiceDelegate());
                            }
                        }));
                        HiddenChargePayments.Add(newVM);
                    }
                });
            }

            LoadingData = false;
        }

        public override Type WPFViewType()
        {
            return typeof(RecallChargesView);
        }

        /// <summary>
        /// Rows are cleared first, then the row subscriptions are disposed, then the base cleanup
        /// runs.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearObservableCollection(HiddenChargePayments);
            _disposables.Dispose();
            base.Dispose();
        }
    }
}
