/*
 * Drives the setup screen that links remote organizations, farms and fields to the app's own
 * farms, fields and companies. SetApp must run first: it resolves the connection from the service
 * provider, gives it the company ID and user, and starts a load. GetConfiguration clears the bound
 * lists, fetches the configuration on a background task, then rebuilds a tree of organization,
 * farm and field view models on the captured synchronization context. Each level also gets a
 * sorted pick list headed by an "(Unlinked)" entry. The same load can be rerun through
 * GetConfigurationCommand.
 */
using Microsoft.Extensions.DependencyInjection;
using Sentry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsPCL;

namespace DalbeZo.Views.CFV.ClimateFieldViewSetup
{
	[SRDITransient]
	public class ClimateFieldView_Setup_ViewModel : ViewModelBase
	{
		public CropRecordsPCL.ClimateFieldView.ClimateFieldViewConnection ClimateFieldViewConnection { get; set; }

		public override Type WPFViewType()
		{ return typeof(ClimateFieldView_Setup_View); }

		private readonly IServiceProvider _serviceProvider;
		private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;

		private string _companyName = "";
		private CropRecordsClientDB.Company _company;
		public string CompanyName => _companyName;

		private string noOrganizationsText = "Loading Configuration.... ";
		public string NoOrganizationsText { get => noOrganizationsText; set { noOrganizationsText = value; RaisePropertyChanged("NoOrganizationsText"); } }
		public System.ComponentModel.BindingList<CropRecordsWPF.UnLinkedComboBoxTextAndIDViewModel> CropRecordsCompanies { get; set; } = new System.ComponentModel.BindingList<CropRecordsWPF.UnLinkedComboBoxTextAndIDViewModel>();
		public System.ComponentModel.BindingList<ClimateFieldView_Setup_Organization_ViewModel> Organizations { get; set; } = new System.ComponentModel.BindingList<ClimateFieldView_Setup_Organization_ViewModel>();
		public ClimateFieldView_Setup_ViewModel(CropRecordsClientDB.ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
		{
			_serviceProvider = serviceProvider;
			_clientDeviceUser = clientDeviceUser;
		}
		/// <summary>
		/// company must not be null, because its name and ID are read straight away.
		/// </summary>
		public void SetApp(CropRecordsApp app, CropRecordsClientDB.Company company)
		{
			App = app;
			_company = company;
			_companyName = company.CompanyName;
			RaisePropertyChanged("CompanyName");
			HeaderText = "Climate FieldView Setup - " + company.CompanyName;

			ClimateFieldViewConnection = _serviceProvider.GetRequiredService<CropRecordsPCL.ClimateFieldView.ClimateFieldViewConnection>();
			ClimateFieldViewConnection.SetConnectionInfo(new CropRecordsPCL.ClimateFieldView.ClimateFieldViewConnectionInfo(company.CompanyID, _clientDeviceUser));
			GetConfiguration();
		}
		/// <summary>
		/// Each read builds a new command, and running it repeats the whole clear-and-reload cycle.
		/// </summary>
		public System.Windows.Input.ICommand GetConfigurationCommand { get { return new CropRecordsWPF.DelegateCommand(() => { GetConfiguration(); }); } }
		private void GetConfiguration()
		{
			bool refreshedSuccessfully = false;
			// The lists are cleared at once on the calling thread, so old entries vanish while the
			// fetch is still running.
			CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(Organizations);
			CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(CropRecordsCompanies);
			// The continuation is scheduled on the synchronization context current when
			// GetConfiguration is called, so the BindingList updates happen there. If the fetch
			// throws, refreshedSuccessfully stays false and the continuation returns early.
			System.Threading.Tasks.Task.Run(async () =>
			{
				refreshedSuccessfully = await ClimateFieldViewConnection.GetConfiguration().ConfigureAwait(true);
			}).ContinueWith(t =>
			{
				// On failure the lists stay empty and NoOrganizationsText is left as it was.
				if (!refreshedSuccessfully) return;
				foreach (CropRecordsPCL.ClimateFieldView.ClimateFieldView_Configuration_Org c in this.ClimateFieldViewConnection.Configuration.Organizations)
				{
					if (c.CFVOrgName == "Beldavio Technology Inc") continue;  //Don't show the provider's own org as it won't have fields
					var org = new ClimateFieldView_Setup_Organization_ViewModel();
					// Each child view model gets its parent (org for farms, farm for fields) along
					// with the shared connection and user.
					org.SetApp(App, ClimateFieldViewConnection, _clientDeviceUser, c);
					Organizations.Add(org);
					foreach (CropRecordsPCL.ClimateFieldView.ClimateFieldView_Configuration_Org_Farm i in c.Farms)
					{
						var vm = new ClimateFieldView_Setup_Organization_Farm_ViewModel();
						vm.SetApp(App, ClimateFieldViewConnection, _clientDeviceUser, i, org);
						org.Farms.Add(vm);

						CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(vm.Fields);
						foreach (CropRecordsPCL.ClimateFieldView.ClimateFieldView_Configuration_Org_Farm_Field o in i.Fields)
						{
							var f = new ClimateFieldView_Setup_Organization_Farm_Field_ViewModel();
							f.SetApp(App, ClimateFieldViewConnection, _clientDeviceUser, o, vm);
							vm.Fields.Add(f);
						}

						//Add Crop Records Fields
						CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(vm.AllCropRecordsFields);
						// The Guid.Empty entry stands for no link and is added before the sorted
						// names, so it always stays first.
						var defaultField = new CropRecordsWPF.UnLinkedComboBoxTextAndIDViewModel("(Unlinked)", Guid.Empty);
						vm.AllCropRecordsFields.Add(defaultField);

						var newItems = new List<CropRecordsWPF.UnLinkedComboBoxTextAndIDViewModel>();
						foreach (CropRecordsPCL.ClimateFieldView.ClimateFieldView_Configuration_CropRecordsField fi in i.CRFields)
						{ if (!string.IsNullOrWhiteSpace(fi.FieldName)) newItems.Add(new CropRecordsWPF.UnLinkedComboBoxTextAndIDViewModel(fi.FieldName, fi.FieldID)); }
						newItems = CropRecordsPCL.Helper.ListHelper.OrderByAlphaNumeric(newItems, x => x.Text).ToList();
						foreach (CropRecordsWPF.UnLinkedComboBoxTextAndIDViewModel newI in newItems) vm.AllCropRecordsFields.Add(newI);
						// The refresh runs only after the pick list is fully built.
						vm.RefreshCropRecordsFields();
					}
					CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(org.AllCropRecordsFarms);
					var defaultFarm = new CropRecordsWPF.UnLinkedComboBoxTextAndIDViewModel("(Unlinked)", Guid.Empty);
					org.AllCropRecordsFarms.Add(defaultFarm);

					var newFarms = new List<CropRecordsWPF.UnLinkedComboBoxTextAndIDViewModel>();
					foreach (CropRecordsPCL.ClimateFieldView.ClimateFieldView_Configuration_CropRecordsFarm newFarm in c.CropRecordsFarms)
					{
						CropRecordsWPF.UnLinkedComboBoxTextAndIDViewModel x = new CropRecordsWPF.UnLinkedComboBoxTextAndIDViewModel(newFarm.FarmName, newFarm.FarmID);
						newFarms.Add(x);
					}
					newFarms = CropRecordsPCL.Helper.ListHelper.OrderByAlphaNumeric(newFarms, x => x.Text).ToList();
					foreach (CropRecordsWPF.UnLinkedComboBoxTextAndIDViewModel newFarm in newFarms) org.AllCropRecordsFarms.Add(newFarm);
					org.RefreshCropRecordsFarms();
				}

				//Populate CropRecords Companies
				var defaultCompany = new CropRecordsWPF.UnLinkedComboBoxTextAndIDViewModel("(Unlinked)", Guid.Empty);
				CropRecordsCompanies.Add(defaultCompany);
				foreach (RenraTec.ClimateFieldView.ClimateFieldView_Configuration_WelteToCompany comp in ClimateFieldViewConnection.Configuration.CropRecordsCompanies)
				{
					CropRecordsWPF.UnLinkedComboBoxTextAndIDViewModel i = new CropRecordsWPF.UnLinkedComboBoxTextAndIDViewModel(comp.CompanyName, comp.CompanyID);
					CropRecordsCompanies.Add(i);
				}

			}, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
		}
		public override void RefreshChildTabbedViews()
		{
			// Only top-level organizations get the tabbed view here.
			foreach (ClimateFieldView_Setup_Organization_ViewModel org in Organizations)
			{ org.TabbedView = this.TabbedView; }
		}
		public override void Dispose()
		{
			// The lists are emptied before the base class disposes.
			CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(Organizations);
			CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(CropRecordsCompanies);
			base.Dispose();
		}
	}
}
