/*
 * Lists the growers served by a company and shows whether each one holds a SWAT certification.
 * SetApp records the company and starts LoadFarms. LoadFarms collects the distinct grower company
 * IDs from the user's farm list, asks the server for their certifications on a background task,
 * and then adds one row view model per grower, in natural name order, on the captured
 * synchronization context.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.DependencyInjection;
using Sentry;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using CropRecordsPCL;
using TextBox = System.Windows.Controls.TextBox;

namespace DalbeZo.Views.CompanyCertifications
{
	public partial class CompanyCertificationsView
	{
		public CompanyCertificationsView()
		{
			InitializeComponent();
		}
	}
	[SRDITransient]
	public class CompanyCertificationsView_ViewModel : ViewModelBase
	{
		private ClientDeviceUser _clientDeviceUser;
		private MELLAREXServerConnection _serverConnection;
		private IServiceProvider _serviceProvider;

		private Company _company;

		private string _companyName;
		public string CompanyName => _companyName;

		public BindingList<Grower_Farm_Certification_ViewModel> Growers { get; set; }

		public CompanyCertificationsView_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, IServiceProvider serviceProvider)
		{
			_clientDeviceUser = clientDeviceUser;
			_serverConnection = serverConnection;
			_serviceProvider = serviceProvider;

			Growers = new BindingList<Grower_Farm_Certification_ViewModel>();
			_companyName = "";
		}
		public override Type WPFViewType()
		{ return typeof(CompanyCertificationsView); }

		public void SetApp(CropRecordsApp app, Company company)
		{
			App = app;
			_company = company;
			_companyName = company.CompanyName;
			RaisePropertyChanged(nameof(CompanyName));
			HeaderText = "Certifications - " + CompanyName;

			LoadFarms();

		}

		private void LoadFarms()
		{
			//get growers by farm list
			HashSet<Guid> distinctGrowers = new HashSet<Guid>();
			// Deleted farms are skipped, as are farms whose primary service provider is another
			// company and farms whose owner ID is Guid.Empty. The HashSet keeps a grower served by
			// several farms to a single ID.
			foreach (FarmListItem i in ClientDeviceUserManager.FarmListItems(_clientDeviceUser, false, false))
			{
				if (i.Farm.Deleted) continue;
				if (i.Farm.PrimaryServiceProviderID != _company.CompanyID) continue;
				Company grower = i.Farm.OwnedByCompany;
				if (grower.CompanyID == Guid.Empty) continue;
				if (!distinctGrowers.Contains(grower.CompanyID))
				{ distinctGrowers.Add(grower.CompanyID); }
			}

			GetCompaniesAndCertificationsResultDTO result = null;
			// result stays null if the request throws, so the continuation then adds nothing. A
			// result flagged with Errors is dropped the same way.
			Task.Run(async () =>
			{
				// Growers is never cleared here, so each call appends rows to what is already in
				// the list.
				result = await CropRecordsPCL.ServerConnection.GetCompaniesAndCertificationsRequest.GetCompaniesAndCertifications(_serverConnection, distinctGrowers).ConfigureAwait(true);
			}).ContinueWith(t =>
			{
				if (result == null) { return; }
				if (result.Errors) { return; }

				var sortComparer = new StringNaturalComparer();
				// StringNaturalComparer orders the growers by company name.
				foreach (ServerSync_GetCompanyCertificationsResult_V1 grower in result.CompaniesAndCertifications.OrderBy(x => x.CompanyName, sortComparer))
				{
					//Check SWAT certification
					bool isCertified = false;
					foreach (ServerSync_Certification_V1 c in grower.CompanyCertifications)
					{ if (c.CertificationType == "SWAT") { isCertified = c.CertificationCategory != "Uncertified"; break; } }

					var item = _serviceProvider.GetRequiredService<Grower_Farm_Certification_ViewModel>();
					// TabbedView is set before SetGrower, so the row has it from the start.
					item.TabbedView = TabbedView;
					item.SetGrower(App, grower.CompanyID, grower.CompanyName, isCertified);
					Growers.Add(item);
				}
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}
	}
}
