/*
 * Holds one remote organization's link to a local company, plus the farm tree shown under it.
 * SetApp must run first, because it supplies the app, connection, user and configuration object
 * that every later step reads. Choosing a company calls org.SetNewCompanyID. When that succeeds,
 * the code rebuilds Farms, each farm's field view models and sorted field choices, and this
 * organization's farm picker list. RefreshChildTabbedViews passes the parent's TabbedView down to
 * the farm view models.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Windows.Controls;

using CropRecordsClientDB;

using CropRecordsPCL.Helper;
using CropRecordsPCL.JohnDeere;

using CropRecordsWPF;

namespace DalbeZo.Views.JD.MyJohnDeereSetup
{
	public class MyJohnDeere_Setup_Organization_ViewModel : ViewModelBase
	{
		private string _companyName = "";
		/// <summary>
		/// Written only by SetApp; the JDOrgName property has no setter.
		/// </summary>
		private string _jdOrgName = "";
		private ClientDeviceUser _clientDeviceUser;
		/// <summary>
		/// Filled either by the parent view model or by ChooseCompanyAction after a relink.
		/// </summary>
		public BindingList<MyJohnDeere_Setup_Organization_Farm_ViewModel> Farms { get; set; } = [];
		public JDConnection JDConnection { get; set; }
		/// <summary>
		/// Master list of farm choices; CropRecordsFarms is the copy bound for display and is
		/// rebuilt from this one.
		/// </summary>
		public BindingList<UnLinkedComboBoxTextAndIDViewModel> AllCropRecordsFarms { get; set; } = [];
		public BindingList<UnLinkedComboBoxTextAndIDViewModel> CropRecordsFarms { get; set; } = [];
		/// <summary>
		/// Set in SetApp and dereferenced without a null check in ChooseCompanyAction, so SetApp
		/// has to run before the command is used.
		/// </summary>
		CropRecordsPCL.JohnDeere.MJD_Configuration_Org org;
		public override System.Type WPFViewType() => typeof(MyJohnDeere_Setup_Organization_View);
		public string CompanyName
		{
			get { return _companyName; }
			set
			{
				this._companyName = value;
				RaisePropertyChanged("CompanyName");
			}
		}
		public string JDOrgName
		{
			get { return _jdOrgName; }
		}
		private bool _linked = false;
		public bool Linked
		{
			get { return _linked; }
			set
			{
				this._linked = value;
				RaisePropertyChanged("Linked");
			}
		}
		/// <summary>
		/// Clears the bound list and copies every master entry in the same order, so afterwards
		/// both lists hold the same items.
		/// </summary>
		public void RefreshCropRecordsFarms()
		{
			ViewModelBase_Manager.ClearBindingList(this.CropRecordsFarms);
			foreach (UnLinkedComboBoxTextAndIDViewModel f in this.AllCropRecordsFarms)
			{
				this.CropRecordsFarms.Add(f);
			}
		}
		/// <summary>
		/// Writes the backing fields directly, then raises JDOrgName and CompanyName once each; the
		/// Linked setter raises its own change notification.
		/// </summary>
		public void SetApp(CropRecordsApp app, CropRecordsPCL.JohnDeere.JDConnection jdConnection, CropRecordsClientDB.ClientDeviceUser clientDeviceUser, CropRecordsPCL.JohnDeere.MJD_Configuration_Org org)
		{
			this.App = app;
			_clientDeviceUser = clientDeviceUser;
			this.org = org;
			_jdOrgName = org.JDOrgName;
			// An empty company name is shown as "(Unlinked)"; for example, org.CompanyName ""
			// shows "(Unlinked)".
			_companyName = org.CompanyName == "" ? "(Unlinked)" : org.CompanyName;
			Linked = org.CompanyID != System.Guid.Empty ? true : false;
			RaisePropertyChanged("JDOrgName");
			RaisePropertyChanged("CompanyName");
			this.JDConnection = jdConnection;
		}
		private RelayCommand<ViewModelBaseWPF> chooseCompanyCommand;
		/// <summary>
		/// Created on first read and cached, so every later read returns the same command.
		/// </summary>
		public RelayCommand<ViewModelBaseWPF> ChooseCompanyCommand { get => chooseCompanyCommand ?? (chooseCompanyCommand = new RelayCommand<ViewModelBaseWPF>(ChooseCompanyAction)); }
		private async System.Threading.Tasks.Task ChooseCompanyAction(ViewModelBaseWPF companyvm)
		{
			// A null argument, or one that is not an UnLinkedComboBoxTextAndIDViewModel, is
			// ignored.
			if (companyvm is null)
			{
				return;
			}
			if(companyvm is not UnLinkedComboBoxTextAndIDViewModel)
			{
				return;
			}
			UnLinkedComboBoxTextAndIDViewModel chosenCompany = (UnLinkedComboBoxTextAndIDViewModel)companyvm;
			string newCompanyName = chosenCompany.Text;
			// Picking the company that is already linked returns before any call to
			// SetNewCompanyID.
			if (org.CompanyID == chosenCompany.ID)
			{
				return;
			}
			// If SetNewCompanyID returns false, none of the displayed state changes.
			if (!await org.SetNewCompanyID(chosenCompany.ID))
			{
				return;
			}
			// The unlink choice is recognized by its text, not by Guid.Empty. The farm list is
			// emptied and nothing is rebuilt.
			if (newCompanyName == "(Unlinked)")
			{
				CompanyName = "(Unlinked)";
				Linked = false;
				ViewModelBase_Manager.ClearBindingList(Farms);
				return;
			}
			else
			{
				// The name is read back from org after the change, not from the chosen item's
				// text.
				CompanyName = org.CompanyName;
				Linked = org.CompanyID != System.Guid.Empty ? true : false;
				RaisePropertyChanged("Linked");
			}
			// Farms is cleared first, so moving from one linked company to another shows only the
			// new company's farms.
			ViewModelBase_Manager.ClearBindingList(Farms);
			// For each farm: create its view model, then its field view models, then its field
			// choice list.
			foreach (CropRecordsPCL.JohnDeere.MJD_Configuration_Org_Farm farm in org.Farms)
			{
				MyJohnDeere_Setup_Organization_Farm_ViewModel farmVm = new();
				farmVm.SetApp(App, JDConnection, _clientDeviceUser, farm, this);
				Farms.Add(farmVm);
				ViewModelBase_Manager.ClearBindingList(farmVm.Fields);
				foreach (CropRecordsPCL.JohnDeere.MJD_Configuration_Org_Farm_Field field in farm.Fields)
				{
					MyJohnDeere_Setup_Organization_Farm_Field_ViewModel fieldVm = new();
					fieldVm.SetApp(App, JDConnection, _clientDeviceUser, field, farmVm);
					farmVm.Fields.Add(fieldVm);
				}
				ViewModelBase_Manager.ClearBindingList(farmVm.AllCropRecordsFields);
				// The blank entry is added before the sorted names, so it stays first in the list.
				UnLinkedComboBoxTextAndIDViewModel blank = new("(Unlinked)", System.Guid.Empty);
				farmVm.AllCropRecordsFields.Add(blank);
				List<UnLinkedComboBoxTextAndIDViewModel> fields = [];
				foreach (CropRecordsPCL.JohnDeere.MJD_Configuration_CropRecordsField field in farm.CRFields)
				{
					fields.Add(new UnLinkedComboBoxTextAndIDViewModel(field.FieldName, field.FieldID));
				}
				fields = [.. ListHelper.OrderByAlphaNumeric(fields, g => g.Text)];
				foreach (UnLinkedComboBoxTextAndIDViewModel item in fields)
				{
					farmVm.AllCropRecordsFields.Add(item);
				}
				farmVm.RefreshCropRecordsFields();

				// This block sits inside the farm loop, so each farm pass clears and refills the
				// list from org.CropRecordsFarms. When org.Farms is empty, it does not run and the
				// list keeps its earlier contents.
				ViewModelBase_Manager.ClearBindingList(this.AllCropRecordsFarms);
				UnLinkedComboBoxTextAndIDViewModel allCRFarmVm = new("(Unlinked)", System.Guid.Empty);
				this.AllCropRecordsFarms.Add(allCRFarmVm);
				List<UnLinkedComboBoxTextAndIDViewModel> allCRFarms = [];
				foreach (CropRecordsPCL.JohnDeere.MJD_Configuration_CropRecordsFarm crFarm in org.CropRecordsFarms)
				{
					UnLinkedComboBoxTextAndIDViewModel farmVmChild = new(crFarm.FarmName, crFarm.FarmID);
					allCRFarms.Add(farmVmChild);
				}
				// Sorted alphanumerically by display text; the blank entry added above is not part
				// of the sort.
				allCRFarms = [.. ListHelper.OrderByAlphaNumeric(allCRFarms, t => t.Text)];
				foreach (UnLinkedComboBoxTextAndIDViewModel item in allCRFarms)
				{
					AllCropRecordsFarms.Add(item);
				}
				RefreshCropRecordsFarms();
			}
		}
		/// <summary>
		/// Gives each farm view model this view model's current TabbedView.
		/// </summary>
		public override void RefreshChildTabbedViews()
		{
			foreach (MyJohnDeere_Setup_Organization_Farm_ViewModel childvm in Farms)
			{
				childvm.TabbedView = base.TabbedView;
			}
		}
		public override void Dispose()
		{
			// Farms is cleared before the base class disposes.
			ViewModelBase_Manager.ClearBindingList(Farms);
			base.Dispose();
		}
	}
}
