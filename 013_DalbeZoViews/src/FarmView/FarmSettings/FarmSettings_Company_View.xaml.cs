/*
 * Backs a company-address editor: an empty code-behind control plus a view model that shows one
 * company address and writes each edited field straight back to its database entity.
 * SetCompanyAddress must be called first; it stores the app, user and entity references, then
 * fills the backing fields without saving. Each property setter raises change notification, then
 * reloads the entity and saves only when the value differs. VCard commands copy fields to or from
 * a file. A weak address-event subscription calls Refresh, which reruns SetCompanyAddress with the
 * same references, so edits made elsewhere reach the view.
 */
using System;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using Microsoft.Win32;

namespace DalbeZo.Views.FarmView.FarmSettings
{
    /// <summary>
    /// Interaction logic for FarmSettings_CompanyAddress_View.xaml
    /// </summary>
    public partial class FarmSettings_CompanyAddress_View : UserControl
    {
        public FarmSettings_CompanyAddress_View()
        {
            InitializeComponent();
        }
    }

	public class FarmSettings_CompanyAddress_View_ViewModel : ViewModelBase
	{
		private Guid companyAddressID = Guid.Empty;
		/// <summary>
		/// Stays Guid.Empty until SetCompanyAddress receives a non-null company address.
		/// </summary>
		public override Guid ID
		{
			get { return this.companyAddressID; }
		}

		private string addressType = "";
		public string AddressType
		{
			get
			{
				return this.addressType;
			}
			set
			{
				addressType = value;
				RaisePropertyChanged("AddressType");

				// With no entity set yet, the value is kept only in the view model.
				if (companyAddress != null)
				{
					// Reload is called before the comparison, so Save runs only when the new value
					// differs from the entity's value after that reload.
					this.companyAddress.Reload();
					if (this.companyAddress.Description != addressType)
					{
						this.companyAddress.Description = this.addressType;
						this.companyAddress.Save();
					}
				}
			}
		}

		private string attn = "";
		public string Attn
		{
			get
			{
				return this.attn;
			}
			set
			{
				attn = value;
				RaisePropertyChanged("Attn");

				// Unlike the other address setters, a null Attn is kept in the view model but
				// never written to the entity.
				if (this.attn != null && address != null)
				{
					this.address.Reload();
					if (this.address.Attn != this.attn)
					{
						this.address.Attn = this.attn;
						this.address.Save();
					}
				}
			}
		}

		private string street = "";
		public string Street
		{
			get
			{
				return this.street;
			}
			set
			{
				street = value;
				RaisePropertyChanged("Street");

				if (address != null)
				{
					this.address.Reload();
					if (this.address.Street != this.street)
					{
						this.address.Street = this.street;
						this.address.Save();
					}
				}
			}
		}

		/// <summary>
		/// Shows "Canada" until a stored address replaces it.
		/// </summary>
		private string country = "Canada";
		public string Country
		{
			get
			{
				return this.country;
			}
			set
			{
				country = value;
				RaisePropertyChanged("Country");
				if (address != null)
				{
					this.address.Reload();
					if (this.address.Country != this.country)
					{
						this.address.Country = this.country;
						this.address.Save();
					}
				}
			}
		}

		private string city = "";
		public string City
		{
			get
			{
				return this.city;
			}
			set
			{
				city = value;
				RaisePropertyChanged("City");
				if (address != null)
				{
					this.address.Reload();
					if (this.address.City != this.city)
					{
						this.address.City = this.city;
						this.address.Save();
					}
				}
			}
		}

		private string state = "";
		public string State
		{
			get
			{
				return this.state;
			}
			set
			{
				state = value;
				RaisePropertyChanged("State");

				if (address != null)
				{
					this.address.Reload();
					if (this.address.State != this.state)
					{
						this.address.State = this.state;
						this.address.Save();
					}
				}
			}
		}

		private string postalCode = "";
		public string PostalCode
		{
			get
			{
				return this.postalCode;
			}
			set
			{
				postalCode = value;
				RaisePropertyChanged("PostalCode");
				if (address != null)
				{
					this.address.Reload();
					if (this.address.PostalCode != this.postalCode)
					{
						this.address.PostalCode = this.postalCode;
						this.address.Save();
					}
				}
			}
		}

		private Contact contact;
		private ClientDeviceUser clientDeviceUser;
		private CompanyAddress companyAddress;
		private Address address;

		public FarmSettings_CompanyAddress_View_ViewModel()
		{
		}

		/// <summary>
		/// Writes backing fields rather than properties, so loading raises notifications without
		/// triggering any reload or save. Reading clientDeviceUser.Contact means a null user throws
		/// here. Address fields are filled only when the address already exists in the database;
		/// otherwise they keep their current values.
		/// </summary>
		public void SetCompanyAddress(CropRecordsApp app, ClientDeviceUser clientDeviceUser, CompanyAddress companyAddress)
		{
			this.App = app;
			this.contact = clientDeviceUser.Contact;
			this.clientDeviceUser = clientDeviceUser;
			this.companyAddress = companyAddress;

			if (companyAddress != null)
			{
				this.companyAddressID = companyAddress.CompanyAddressID;
				this.addressType = companyAddress.Description;
				RaisePropertyChanged("AddressType");

				this.address = companyAddress.Address;
				if (this.address.ExistsInDatabase == true)
				{
					this.street = this.address.Street;
					this.country = this.address.Country;
					this.city = this.address.City;
					this.state = this.address.State;
					this.postalCode = this.address.PostalCode;
					this.attn = this.address.Attn;

					RaisePropertyChanged("Street");
					RaisePropertyChanged("Country");
					RaisePropertyChanged("City");
					RaisePropertyChanged("State");
					RaisePropertyChanged("PostalCode");
					RaisePropertyChanged("Attn");
				}
			}
		}

		private System.Windows.Input.ICommand deleteCommand;
		public System.Windows.Input.ICommand DeleteCommand
		{
			get
			{
				// Built on first read and then reused, so bindings always get the same command
				// instance.
				return this.deleteCommand ?? (this.deleteCommand = new CropRecordsWPF.DelegateCommand(DeleteAction));
			}
		}

		private void DeleteAction()
		{
			if (MessageBox.Show("Are you sure you want to delete this address?", "Confirm Delete", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
			{
				// Only the company-address entity is deleted here; the view model keeps its fields
				// and references.
				this.companyAddress.Delete();
			}
		}

		private System.Windows.Input.ICommand exportVCFCommand;
		public System.Windows.Input.ICommand ExportVCFCommand
		{
			get
			{
				return this.exportVCFCommand ?? (this.exportVCFCommand = new CropRecordsWPF.DelegateCommand(ExportVCFAction));
			}
		}

		private void ExportVCFAction()
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = "VCard (.vcf)|*.vcf;";
			if (saveFileDialog.ShowDialog() == true)
			{
				try
				{
					// Built from the backing fields, so it exports what the view currently shows;
					// attn becomes the card's full name and state its province.
					CropRecordsPCL.Helper.CRVCF crvcf = new CropRecordsPCL.Helper.CRVCF()
					{
						Street = this.street,
						FullName = this.attn,
						Country = this.country,
						City = this.city,
						PostalCode = this.postalCode,
						Province = this.state,
					};

					crvcf.Export(saveFileDialog.FileName);
				}
				catch (Exception)
				{
				}
			}
		}

		private System.Windows.Input.ICommand importVCFCommand;
		public System.Windows.Input.ICommand ImportVCFCommand
		{
			get
			{
				return this.importVCFCommand ?? (this.importVCFCommand = new CropRecordsWPF.DelegateCommand(ImportVCFAction));
			}
		}

		private void ImportVCFAction()
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = "VCard (.vcf)|*.vcf;";
			if (openFileDialog.ShowDialog() == true)
			{
				try
				{
					CropRecordsPCL.Helper.CRVCF crvcf = new CropRecordsPCL.Helper.CRVCF();
					crvcf.LoadFromFile(openFileDialog.FileName);
					// Each assignment goes through a property setter, which saves that field at
					// once. If a later step throws, the fields assigned before it remain saved.
					this.Street = crvcf.Street;
					this.Attn = crvcf.FullName;
					this.Country = crvcf.Country;
					this.City = crvcf.City;
					this.PostalCode = crvcf.PostalCode;
					this.State = crvcf.Province;
				}
				catch (Exception e)
				{
					MessageBox.Show("The address could not be fully imported; some fields may already have been saved. " + e.Message, "Import VCard");
				}
			}
		}

		public override void SubscribeEvents()
		{
			// The flag guard keeps the handler from being added twice; the weak manager lets the
			// view model be collected while still subscribed.
			if (SubscribedToEvents == false)
			{
				WeakEventManager<CREventSource, Address_EventArgs>.AddHandler(this.App.crNotificationSource, "Address_Event", On_Address_Event);
			}
			base.SubscribeEvents();
		}

		public override void UnsubscribeEvents()
		{
			if (SubscribedToEvents == true)
			{
				WeakEventManager<CREventSource, Address_EventArgs>.RemoveHandler(this.App.crNotificationSource, "Address_Event", On_Address_Event);
			}
			base.UnsubscribeEvents();
		}

		public void On_Address_Event(Object Source, Address_EventArgs args)
		{
			// Events for other addresses, and any verb other than Update, are ignored.
			if (this.companyAddress != null && this.companyAddress.AddressID == args.AddressID)
			{
				if (args.EventTypeVerb == CREventTypeVerb.Update)
				{
					Refresh();
				}
			}
		}

		public override void Refresh()
		{
			// Reuses the stored app, user and entity, so a Refresh before SetCompanyAddress passes
			// nulls and throws when reading Contact.
			this.SetCompanyAddress(this.App, clientDeviceUser, this.companyAddress);
		}

		public override void Dispose()
		{
			base.Dispose();
		}
	}
}
