/*
 * One row in the tasks list, standing for a single field work order. SetFieldWorkOrder must run
 * before the row is shown: it loads the field, crop planting and farm from the order, builds the
 * crop text, picks a job-type label from the order's flags and sets the priority. The view command
 * passes the stored order and this row's TabbedView to the injected tab navigator. Refresh reloads
 * whichever cached entities were loaded.
 */
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System.ComponentModel;
using System.Net.Http;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using DalbeZo.Views.MainWPF;
using CropRecordsPCL.Helper;
using CropRecordsPCL;
using DalbeZo.Views.Reports;
using CropRecordsPCL.Reports;
using NLog;
using DalbeZo.Views.MainWPF.TabbedView;


namespace DalbeZo.Views.Logistics
{
	[SRDITransient]
	public class LogisticsTasks_View_Row_ViewModel : ViewModelBase
	{
		private FieldWorkOrderView_TabNavigator flt;
		#region Designer Attributes
		private CropRecordsClientDB.Company _company;
		private CropRecordsClientDB.Company _grower;
		private CropRecordsClientDB.Farm_Desktop _farm;
		private CropRecordsClientDB.CropPlanting _cropPlanting;
		private CropRecordsClientDB.Field _field;

		private ClientDeviceUser _clientDeviceUser;
		/// <summary>
		/// This is set from the loaded Field in SetFieldWorkOrder and stays Guid.Empty until then.
		/// </summary>
		public Guid FieldID = Guid.Empty;

		private Guid _cropId = Guid.Empty;

		private FieldWorkOrder _fieldWorkOrder;

		private string _farmName = "";
		private string _fieldName = "";
		private string _cropName = "";
		private string _fieldWorkOrderType = "";
		private string _priority = "";

		public LogisticsTasks_View_Row_ViewModel(FieldWorkOrderView_TabNavigator fieldWorkOrderViewTabNavigator)
        {
			this.flt = fieldWorkOrderViewTabNavigator;
		}
		#endregion Designer Attributes
		public override Guid ID
		{
			get { return _cropId; }
		}
		public string FarmName
		{
			get { return _farmName; }
			set
			{
				_farmName = value;
				RaisePropertyChanged("FarmName");
			}
		}
		public string FieldName
		{
			get { return _fieldName; }
			set
			{
				_fieldName = value;
				RaisePropertyChanged("FieldName");
			}
		}
		public string CropName
		{
			get { return _cropName; }
			set
			{
				_cropName = value;
				RaisePropertyChanged("CropName");
			}
		}
		public string FieldWorkOrderType
		{
			get { return _fieldWorkOrderType; }
			set
			{
				_fieldWorkOrderType = value;
				RaisePropertyChanged("FieldWorkOrderType");
			}
		}
		public string Priority
		{
			get { return _priority; }
			set
			{
				_priority = value;
				RaisePropertyChanged("Priority");
			}
		}

		public void SetFieldWorkOrder(CropRecordsApp app, ClientDeviceUser clientDeviceUser, FieldWorkOrder fieldWorkOrder)
		{
			this.App = app;
			// A Field object is built from the order's DBInfo and FieldID, while the planting and
			// farm are taken from the order's own properties.
			_field = new Field(fieldWorkOrder.DBInfo, fieldWorkOrder.FieldID);
			_cropPlanting = fieldWorkOrder.CropPlanting;
			CropName = _cropPlanting.CropsAndVarietiesPlantedString();
			_farm = _cropPlanting.Farm;

			_clientDeviceUser = clientDeviceUser;
			// This bypasses the FieldName setter, so no change notification is raised for
			// FieldName here, unlike FarmName and CropName.
			_fieldName = _field.FieldName;
			this.FieldID = _field.FieldID;
			FarmName = _farm.FarmName;
			_fieldWorkOrder = fieldWorkOrder;

			#region FieldWorkOrderType
			// The flags are checked in this order and the first true one wins, so an order marked
			// both seed and spray is labelled "Seeding Job". If no flag is set, the label stays as
			// it was, which is "" for a new row.
			if (fieldWorkOrder.IsSeedWorkOrder)
			{
				_fieldWorkOrderType = "Seeding Job";
			}
			else if (fieldWorkOrder.IsFertilizerWorkOrder)
			{
				_fieldWorkOrderType = "Fertilizing Job";
			}
			else if (fieldWorkOrder.IsFieldWorkWorkOrder)
			{
				_fieldWorkOrderType = "Field Work Job";
			}
			else if (fieldWorkOrder.IsVariableRateWorkOrder)
			{
				_fieldWorkOrderType = "Variable Rate Job";
			}
			else if (fieldWorkOrder.IsSprayWorkOrder)
			{
				_fieldWorkOrderType = "Spray Job";
			}
			else if (fieldWorkOrder.IsHarvestWorkOrder)
			{
				_fieldWorkOrderType = "Harvest Job";
			}
			else if (fieldWorkOrder.IsSoilTestWorkOrder)
			{
				_fieldWorkOrderType = "Soil Test Job";
			}
			else if (fieldWorkOrder.IsWeedObservationWorkOrder)
			{
				_fieldWorkOrderType = "Field Scouting Job";
			}
			else if (fieldWorkOrder.IsMappingWorkOrder)
			{
				_fieldWorkOrderType = "Mapping Job";
			}
			else if (fieldWorkOrder.IsReportingWorkOrder)
			{
				_fieldWorkOrderType = "Reporting Job";

			}

			#endregion FieldWorkOrderType
			// The label above was written to the field directly, so a single notification is
			// raised here after the chain.
			RaisePropertyChanged("FieldWorkOrderType");

			this.Priority = fieldWorkOrder.PriorityString;
		}

		/// <summary>
		/// The null-conditional calls skip any entity that has not been loaded. The planting and
		/// the work order are not reloaded, and the display strings are not recomputed from the
		/// reloaded data.
		/// </summary>
		public override void Refresh()
		{
			this._company?.Reload();
			_grower?.Reload();
			_farm?.Reload();
			_field?.Reload();
		}

		#region Commands
		private ICommand viewFieldWorkOrderCommand;

		public ICommand ViewFieldWorkOrderCommand
		{
			get
			{
				// The command is created once and reused.
				if (viewFieldWorkOrderCommand == null)
				{
					viewFieldWorkOrderCommand = new DelegateCommand(ViewFieldWorkOrderAction);
				}
				return viewFieldWorkOrderCommand;
			}
		}

		private void ViewFieldWorkOrderAction()
		{
			// TabbedView has to be set first; the parent list assigns it in
			// RefreshChildTabbedViews.
			flt.DisplayFieldWorkOrderView(this.TabbedView, this._fieldWorkOrder);
		}

		#endregion Commands
		#region Selection
		bool _isSelected;
		public bool IsSelected
		{
			get
			{
				return _isSelected;
			}
			set
			{
				_isSelected = value;
				OnPropertyChanged("IsSelected");
			}
		}
		#endregion Selection
	}
}
