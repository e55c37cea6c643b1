/*
 * View model for a window that edits a charge's area through delegates supplied by its creator.
 * The edit command disables the window, awaits the edit delegate with OverrideArea, then awaits
 * the reload delegate and closes the parent window. Cancel only closes the window.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsWPF;

namespace DalbeZo.Views.Invoices.ChargePayments
{
    public class EditCharge_ViewModel : ViewModelBase
    {
        private readonly Func<double, Task> _editCharge;
        private readonly Func<Task> _reloadInvoice;

        #region Variables
        
        private bool _enableWindow = true;

        /// <summary>
        /// Holds 0 until the view binds a value, and is passed as is to the edit delegate.
        /// </summary>
        private double _overrideArea;

        private ICommand _editChargeCommand;

        private ICommand _cancelCommand;

        #endregion Variables

        #region Properties

        public bool EnableWindow
        {
            get => _enableWindow;
            set => SetProperty(ref _enableWindow, value);
        }

        public double OverrideArea
        {
            get => _overrideArea;
            set => SetProperty(ref _overrideArea, value);
        }

        #endregion Properties


        public EditCharge_ViewModel(TabbedView_ViewModel tabbedView, Func<double, Task> editCharge, Func<Task> reloadInvoice)
        {
            TabbedView = tabbedView;
            _editCharge = editCharge;
            _reloadInvoice = reloadInvoice;
        }

        /// <summary>
        /// The command is built once and cached. The reload is awaited only after the edit
        /// completes, so the invoice is read back after the change is made.
        /// </summary>
        public ICommand EditChargeCommand => _editChargeCommand ??= new DelegateCommand(async () =>
        {
            EnableWindow = false;
            await _editCharge(OverrideArea);
            await _reloadInvoice();
            CloseParentWindow();
        });

        public ICommand CancelCommand => _cancelCommand ??= new DelegateCommand(CloseParentWindow);
    }
}
