/*
 * View model for a tab that creates an additional charge on an invoice. SetApp must run before the
 * save command: it stores the mediator and the charge request, sets the field-charge and Beldavio
 * flags from them, and selects the first description option if there is one. Choosing an option
 * that is not additional fills the description, amount and cost type from its defaults and clears
 * IsCustomDescription, while choosing null or an additional option sets it again.
 * NewChargeAddedCommand copies the amount, description and cost type onto the request and sends it
 * through one of two repository calls. It notifies other invoice views through the mediator and
 * closes the tab only on success.
 */
using DalbeZo.Views.Invoices.DataRows;
using DalbeZo.Views.Invoices.HelperFunctions;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceAdditionalCharges;
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists;
using InvoicePriceListChargeCostTypes = CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeCostTypes;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.Invoices.ChargePayments
{
	[SRDITransient]
	public class EditChargePaymentViewModel : ViewModelBase
	{
		#region Variables

		/// <summary>
		/// These are the cost type strings offered by InvoiceCostTypeList. The save command maps
		/// SingleChargeValue to InvoiceCostTypes.Single and any other selection to PerAcre.
		/// </summary>
		private const string SingleChargeValue = "Single";
		private readonly ICompanyRepositoryClient _companyRepository;
		private readonly ILogger<EditChargePaymentViewModel> _logger;

		/// <summary>
		/// SetApp sets this and reads IsBeldavio from it straight away, so a null request throws
		/// there. The save command writes its edits onto this same object.
		/// </summary>
		private IAdditionalChargeRequest _chargeRequest;
		private InvoiceCommandMediator _commandMediator;
		private string _chargeTypeName;

		private string _chargeCostTypeName;

		private double _chargeAcresGps;

		private string _chargeDescription;

		private double _chargeCost;

		private double _amount;

		private const string PerAcreChargeValue = "PerAcre";

		private bool _isFieldChargeType;

		private bool _isBeldavioInvoice;

		private List<ChargeDescriptionOption> _chargeDescriptionOptions;

		private ChargeDescriptionOption _selectedChargeDescriptionOption;

		#endregion Variables

		#region Properties

		public List<string> InvoiceCostTypeList { get; } = new List<string> { SingleChargeValue, PerAcreChargeValue };

		/// <summary>
		/// Defaults to Single, so a charge saved without touching the selector is sent as a single
		/// charge.
		/// </summary>
		private string _selectedCostType = SingleChargeValue;

		public string ChargeTypeName
		{
			get
			{
				return _chargeTypeName;
			}

			set
			{
				// Unchanged values return early, so assigning the same text raises no
				// PropertyChanged.
				if (value == _chargeTypeName)
				{
					return;
				}

				_chargeTypeName = value;
				RaisePropertyChanged(nameof(ChargeTypeName));
			}
		}

		public string ChargeCostTypeName
		{
			get
			{
				return _chargeCostTypeName;
			}

			set
			{
				if (value == _chargeCostTypeName)
				{
					return;
				}

				_chargeCostTypeName = value;
				RaisePropertyChanged(nameof(ChargeCostTypeName));
			}
		}

		public double ChargeAcresGPS
		{
			get
			{
				return _chargeAcresGps;
			}

			set
			{
				if (value.Equals(_chargeAcresGps))
				{
					return;
				}

				_chargeAcresGps = value;
				RaisePropertyChanged(nameof(ChargeAcresGPS));
			}
		}

		public string ChargeDescription
		{
			get
			{
				return _chargeDescription;
			}

			set
			{
				if (value == _chargeDescription)
				{
					return;
				}

				_chargeDescription = value;
				RaisePropertyChanged(nameof(ChargeDescription));
			}
		}

		public double ChargeCost
		{
			get
			{
				return _chargeCost;
			}

			set
			{
				if (value.Equals(_chargeCost))
				{
					return;
				}

				_chargeCost = value;
				RaisePropertyChanged(nameof(ChargeCost));
			}
		}


		public double Amount
		{
			get
			{
				return _amount;
			}

			set
			{
				if (value.Equals(_amount))
				{
					return;
				}

				_amount = value;
				RaisePropertyChanged(nameof(Amount));
			}
		}

		public string SelectedCostType
		{
			get => _selectedCostType;
			set => SetProperty(ref _selectedCostType, value);
		}

		public bool IsFieldChargeType
		{
			get => _isFieldChargeType;
			set => SetProperty(ref _isFieldChargeType, value);
		}

		public bool IsBeldavioInvoice
		{
			get => _isBeldavioInvoice;
			set => SetProperty(ref _isBeldavioInvoice, value);
		}

		public List<ChargeDescriptionOption> ChargeDescriptionOptions
		{
			get => _chargeDescriptionOptions;
			set => SetProperty(ref _chargeDescriptionOptions, value);
		}

		public ChargeDescriptionOption SelectedChargeDescriptionOption
		{
			get => _selectedChargeDescriptionOption;
			set
			{
				// OnChargeDescriptionOptionChanged runs only when SetProperty returns true.
				// Reselecting the current option therefore does not overwrite a description or
				// amount the user has edited.
				if (SetProperty(ref _selectedChargeDescriptionOption, value))
				{
					OnChargeDescriptionOptionChanged();
				}
			}
		}

		/// <summary>
		/// Starts true, so the description is custom until an option with defaults is applied.
		/// </summary>
		private bool _isCustomDescription = true;

		public bool IsCustomDescription
		{
			get => _isCustomDescription;
			set => SetProperty(ref _isCustomDescription, value);
		}

		private void OnChargeDescriptionOptionChanged()
		{
			// With no option selected, or an additional one, the current description and amount
			// are kept and the text stays custom.
			if (_selectedChargeDescriptionOption == null
				|| _selectedChargeDescriptionOption.IsAdditional)
			{
				IsCustomDescription = true;
				return;
			}

			IsCustomDescription = false;
			ChargeDescription = _selectedChargeDescriptionOption.Description;
			// A missing DefaultCost resets Amount to 0 instead of keeping the previous value. For
			// example, switching from an option costing 25 to one with no default leaves 0.
			Amount = _selectedChargeDescriptionOption.DefaultCost ?? 0;
			// A null DefaultCostType leaves the current cost type selection as it is.
			if (_selectedChargeDescriptionOption.DefaultCostType != null)
			{
				// The string is used as given. At save time any value other than "Single" is sent
				// as PerAcre.
				SelectedCostType = _selectedChargeDescriptionOption.DefaultCostType;
			}
		}

		#endregion Properties

		public EditChargePaymentViewModel(ICompanyRepositoryClient companyRepository, ILogger<EditChargePaymentViewModel> logger)
		{
			_companyRepository = companyRepository;
			_logger = logger;
		}

		public ICommand NewChargeAddedCommand
		{
			get
			{
				// A new RelayCommand is built on every read of this property.
				return new RelayCommand<Invoice_ChargeRow_ViewModel>(
					async charge =>
					{
						// Loading is cleared after the try block on both paths, because the
						// exception is caught inside.
						Loading = true;

						// These are backing fields, holding the last values bound from the view.
						_chargeRequest.Amount = _amount;
						_chargeRequest.Description = _chargeDescription;
						_chargeRequest.CostType = _selectedCostType == SingleChargeValue
							? InvoicePriceListChargeCostTypes.InvoiceCostTypes.Single : InvoicePriceListChargeCostTypes.InvoiceCostTypes.PerAcre;

						// saved becomes true only when both the repository call and the mediator
						// notification finish without throwing.
						bool saved = false;
						try
						{
							IInvoiceDTO invoiceDto;

							// Which repository call is used depends on the flag carried by the
							// request itself, not on IsBeldavioInvoice.
							if (_chargeRequest.IsBeldavio)
							{
								var updatedInvoice = await _companyRepository.AddBeldavioAdditionalChargeToInvoice(_chargeRequest);
								invoiceDto = updatedInvoice.InvoiceDto;
							}
							else
							{
								var updatedInvoice = await _companyRepository.AddPartnerAdditionalChargeToInvoice(_chargeRequest);
								invoiceDto = updatedInvoice.InvoiceDto;
							}

							// Other invoice views are told through the mediator only after a
							// successful save. On failure the error is logged and shown, and the tab
							// stays open.
							_commandMediator.OnNotify(new CommandMediatorEventArgs(invoiceDto, "NewChargeAddedCommand"));
							saved = true;
						}
						catch (Exception e)
						{
							// MessageBox.Show is modal, so Loading stays true until the message is
							// dismissed.
							MessageBox.Show("The charge could not be saved. Please try again.");
							_logger.LogError(e, "An error occurred while trying " +
							                       $"to save this charge:{_chargeDescription} at {nameof(EditChargePaymentViewModel)}" +
							                       ", It was not possible to get the invoice from the server." +
							                       $" Error: {e.Message}");
						}
						finally
						{
							// The tab closes only after a successful save, so a failed charge can
							// be retried.
							if (saved)
							{
								CloseTab();
							}
						}

						Loading = false;
					});
			}
		}

		/// <summary>
		/// Closes the tab without sending the request.
		/// </summary>
		public ICommand CancelCommand => new DelegateCommand(CloseTab);

		public override Type WPFViewType()
		{
			return typeof(EditChargePaymentView);
		}

		/// <summary>
		/// Must run before NewChargeAddedCommand executes, because the command reads _chargeRequest
		/// and _commandMediator, which are set here.
		/// </summary>
		public void SetApp(InvoiceCommandMediator commandMediator, ChargeRequestType chargeRequestType, 
			IAdditionalChargeRequest chargeRequest = null, List<ChargeDescriptionOption> chargeDescriptionOptions = null)
		{
			// Any request type other than FieldCharge gives false.
			IsFieldChargeType = chargeRequestType == ChargeRequestType.FieldCharge;
			_commandMediator = commandMediator;
			_chargeRequest = chargeRequest;

			HeaderText = "Create Charge";
			// The tab is then left through the save or cancel commands rather than its own close
			// button.
			ShowTabCloseButton = false;
			IsBeldavioInvoice = _chargeRequest.IsBeldavio;
			ChargeDescriptionOptions = chargeDescriptionOptions;

			// The pattern matches only a non-null list with at least one entry. Selecting the
			// first option then applies its defaults through the setter, if the selection changes.
			if (chargeDescriptionOptions is { Count: > 0 })
			{
				SelectedChargeDescriptionOption = chargeDescriptionOptions[0];
			}
			else
			{
				// A null or empty list clears the selection. IsCustomDescription is set directly
				// because the setter runs the change handler only on a real change, for example
				// not when the selection was already null.
				SelectedChargeDescriptionOption = null;
				IsCustomDescription = true;
			}
		}
	}
}
