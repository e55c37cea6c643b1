/*
 * Top-level view model for one local company's setup screen. The constructor receives the device
 * user and server connection. SetApp builds a new JDConnection from those and the company ID, then
 * starts GetConfiguration. GetConfiguration fetches the remote configuration on a worker thread. A
 * continuation then runs on the captured synchronization context and builds the organization, farm
 * and field view models and the company picker. A single organization, matched by exact name, is
 * left out.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;

using CropRecordsClientDB;

using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.JohnDeere;
using CropRecordsPCL.ServerConnection;

using CropRecordsWPF;

using Task = System.Threading.Tasks.Task;

namespace DalbeZo.Views.JD.MyJohnDeereSetup
{
	[SRDITransient]
	public class MyJohnDeere_Setup_ViewModel : ViewModelBase
	{
		private string _companyName = "";
		/// <summary>
		/// Shown while loading; nothing in this class replaces it after the load finishes.
		/// </summary>
		private string noOrganizationsText = "Loading Configuration.... ";
		private readonly ClientDeviceUser _clientDeviceUser;
		private readonly MELLAREXServerConnection _serverConnection;
		private Company _company;
		public BindingList<MyJohnDeere_Setup_Organization_ViewModel> Organizations { get; set; } = [];
		public BindingList<UnLinkedComboBoxTextAndIDViewModel> CropRecordsCompanies { get; set; } = [];
		public JDConnection JDConnection { get; set; }
		public override System.Type WPFViewType() => typeof(MyJohnDeere_Setup_View);
		public string CompanyName
		{
			get { return _companyName; }
		}
		public string NoOrganizationsText
		{
			get { return noOrganizationsText; }
			set
			{
				this.noOrganizationsText = value;
				RaisePropertyChanged("NoOrganizationsText");
			}
		}
		/// <summary>
		/// Stores the dependencies that SetApp later uses to build the connection.
		/// </summary>
		public MyJohnDeere_Setup_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection) => (_clientDeviceUser, _serverConnection) = (clientDeviceUser, serverConnection);
		/// <summary>
		/// Each call replaces JDConnection and reloads the configuration, so it must run before
		/// GetConfigurationCommand is used.
		/// </summary>
		public void SetApp(CropRecordsApp app, CropRecordsClientDB.Company company)
		{
			this.App = app;
			this._company = company;
			_companyName = company.CompanyName;
			RaisePropertyChanged("CompanyName");
			HeaderText = "MyJohnDeere Setup - " + company.CompanyName;
			JDConnection = new JDConnection(new JDConnectionInfo(company.CompanyID, _clientDeviceUser, _serverConnection));
			GetConfiguration();
		}
		/// <summary>
		/// Each read of this property creates a new DelegateCommand.
		/// </summary>
		public ICommand GetConfigurationCommand { get => new DelegateCommand(() => { GetConfiguration(); }); }
		private void GetConfiguration()
		{
			// Captured by both lambdas. It is written on the worker thread and read in the
			// continuation, which starts only after the first task has finished. If the fetch
			// throws, the flag stays false and the continuation adds nothing.
			bool refreshedSuccessfully = false;
			// Cleared synchronously on the calling thread, so the old entries disappear before the
			// fetch starts.
			ViewModelBase_Manager.ClearBindingList(Organizations);
			ViewModelBase_Manager.ClearBindingList(CropRecordsCompanies);
			// The continuation runs on the synchronization context captured at this call, so the
			// BindingList changes happen on that context. This requires the call to come from a
			// thread that has a synchronization context.
			Task.Run(async () =>
			{
				bool result = await JDConnection.GetConfiguration().ConfigureAwait(true);
				refreshedSuccessfully = result;
			}).ContinueWith((t) =>
			{
				if (refreshedSuccessfully)
				{
					foreach (CropRecordsPCL.JohnDeere.MJD_Configuration_Org org in JDConnection.Configuration.Organizations)
					{
						// Exact, case-sensitive name match; every other organization gets a view
						// model.
						if (org.JDOrgName != "Beldavio Technology Inc")
						{
							MyJohnDeere_Setup_Organization_ViewModel orgVm = new();
							// SetApp runs before farms are added, so App, JDConnection and the
							// user are in place when children are built.
							orgVm.SetApp(App, JDConnection, _clientDeviceUser, org);
							Organizations.Add(orgVm);
							foreach (CropRecordsPCL.JohnDeere.MJD_Configuration_Org_Farm farm in org.Farms)
							{
								MyJohnDeere_Setup_Organization_Farm_ViewModel farmVm = new();
								farmVm.SetApp(App, JDConnection, _clientDeviceUser, farm, orgVm);
								orgVm.Farms.Add(farmVm);
								ViewModelBase_Manager.ClearBindingList(farmVm.Fields);
								foreach (CropRecordsPCL.JohnDeere.MJD_Configuration_Org_Farm_Field field in farm.Fields)
								{
									MyJohnDeere_Setup_Organization_Farm_Field_ViewModel fieldVm = new();
									fieldVm.SetApp(App, JDConnection, _clientDeviceUser, field, farmVm);
									farmVm.Fields.Add(fieldVm);
								}
								ViewModelBase_Manager.ClearBindingList(farmVm.AllCropRecordsFields);
								UnLinkedComboBoxTextAndIDViewModel blank = new("(Unlinked)", System.Guid.Empty);
								farmVm.AllCropRecordsFields.Add(blank);
								List<UnLinkedComboBoxTextAndIDViewModel> fields = [];
								foreach (CropRecordsPCL.JohnDeere.MJD_Configuration_CropRecordsField field in farm.CRFields)
								{
									// Fields whose name is empty or whitespace are left out of the
									// choice list.
									if (!string.IsNullOrWhiteSpace(field.FieldName))
									{
										fields.Add(new UnLinkedComboBoxTextAndIDViewModel(field.FieldName, field.FieldID));
									}
								}
								// Sorted alphanumerically by text; for example, "Field 2" comes
								// before "Field 10" if OrderByAlphaNumeric compares numbers by
								// value.
								fields = [.. ListHelper.OrderByAlphaNumeric(fields, x => x.Text)];
								foreach (UnLinkedComboBoxTextAndIDViewModel item in fields)
								{
									farmVm.AllCropRecordsFields.Add(item);
								}
								farmVm.RefreshCropRecordsFields();
							}
							// Built once per organization after its farms. Farm entries are added
							// in configuration order, after the blank entry, without sorting.
							ViewModelBase_Manager.ClearBindingList(orgVm.AllCropRecordsFarms);
							UnLinkedComboBoxTextAndIDViewModel blank2 = new("(Unlinked)", System.Guid.Empty);
							orgVm.AllCropRecordsFarms.Add(blank2);
							foreach (CropRecordsPCL.JohnDeere.MJD_Configuration_CropRecordsFarm farm in org.CropRecordsFarms)
							{
								UnLinkedComboBoxTextAndIDViewModel farmVm = new(farm.FarmName, farm.FarmID);
								orgVm.AllCropRecordsFarms.Add(farmVm);
							}
							orgVm.RefreshCropRecordsFarms();
						}
					}
					// The company picker is built once after all organizations: the blank entry
					// first, then companies in configuration order.
					UnLinkedComboBoxTextAndIDViewModel blankCompany = new("(Unlinked)", System.Guid.Empty);
					CropRecordsCompanies.Add(blankCompany);
					foreach (CropRecordsPCL.JohnDeere.MJD_Configuration_CropRecordsCompany comp in JDConnection.Configuration.CropRecordsCompanies)
					{
						UnLinkedComboBoxTextAndIDViewModel newComp = new(comp.CompanyName, comp.CompanyID);
						CropRecordsCompanies.Add(newComp);
					}
				}
			}, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
		}
		/// <summary>
		/// Gives each organization view model this view model's current TabbedView.
		/// </summary>
		public override void RefreshChildTabbedViews()
		{
			foreach (MyJohnDeere_Setup_Organization_ViewModel vm in Organizations)
			{
				vm.TabbedView = base.TabbedView;
			}
		}
		public override void Dispose()
		{
			// Both lists are cleared before the base class disposes.
			ViewModelBase_Manager.ClearBindingList(Organizations);
			ViewModelBase_Manager.ClearBindingList(CropRecordsCompanies);
			base.Dispose();
		}
	}
}
