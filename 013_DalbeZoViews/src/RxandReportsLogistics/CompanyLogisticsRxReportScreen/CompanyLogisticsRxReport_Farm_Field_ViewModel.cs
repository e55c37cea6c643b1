/*
 * View model for one field row in a farm's logistics Rx report. SetApp must run first. It takes
 * the field's ID and name from the server record that created the row, and it builds one child
 * operation view model for each non-empty name in the farm's operation list, so rows share the
 * same operation slots. AddFieldOperation then hands each later server record to the child whose
 * name equals that record's Operation.
 */
using CropRecordsApp = DalbeZo.Views.CropRecordsApp;
using CropRecordsWPF;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using System.Collections.Generic;
using System.ComponentModel;
using CropRecordsClientDB;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using System;
using System.Linq;
using System.Windows.Controls;
using NLog;
using Microsoft.Extensions.DependencyInjection;


namespace DalbeZo.Views.RxandReportsLogistics.CompanyLogisticsRxReportScreen
{
	public class CompanyLogisticsRxReport_Farm_Field_ViewModel : ViewModelBase, IComparable<CompanyLogisticsRxReport_Farm_Field_ViewModel>
	{
		public override Type WPFViewType()
		{
			return typeof(CompanyLogisticsRxReport_Farm_Field_View);
		}

		private Company company;

		/// <summary>
		/// Stays Guid.Empty until SetApp runs. The farm view model finds the existing row for a
		/// server record by matching this ID.
		/// </summary>
		private Guid fieldID = Guid.Empty;
		public Guid FieldID
		{
			get { return fieldID; }
		}

		private string fieldName = "";
		public string FieldName
		{
			get { return fieldName; }
		}

		private string operation = "";
		public string Operation
		{
			get { return operation; }
		}

		public BindingList<CompanyLogisticsRxReport_Farm_Field_FieldOperation_ViewModel> Field_FieldOperations { get; set; } = new BindingList<CompanyLogisticsRxReport_Farm_Field_FieldOperation_ViewModel>();


		private ServerSync_GetCompanyLogisticsRxReport_Farm_FieldOperation_V1 fieldOperation;

		public CompanyLogisticsRxReport_Farm_Field_ViewModel() : base()
		{
		}

		public void SetApp(CropRecordsApp app, Company company, ClientDeviceUser clientDeviceUser, string farmName, List<string> fieldOperationNames, ServerSync_GetCompanyLogisticsRxReport_Farm_FieldOperation_V1 fieldOperation)
		{
			App = app;
			this.company = company;
			this.fieldOperation = fieldOperation;

			fieldID = fieldOperation.FieldID;

			// Children follow the order of the given name list. If a name were repeated it would
			// get two children, and AddFieldOperation would only ever update the first one.
			foreach (string fieldOperationName in fieldOperationNames)
			{
				if (fieldOperationName != "")
				{
					var f_fo_vm = new CompanyLogisticsRxReport_Farm_Field_FieldOperation_ViewModel();
					f_fo_vm.SetApp(App, company, clientDeviceUser, fieldOperationName);
					Field_FieldOperations.Add(f_fo_vm);
				}
			}
	
			fieldName = fieldOperation.FieldName;
			RaisePropertyChanged("FieldName");
		}

		//when we need to add a field operation we do it here
		public CompanyLogisticsRxReport_Farm_Field_FieldOperation_ViewModel AddFieldOperation(ServerSync_GetCompanyLogisticsRxReport_Farm_FieldOperation_V1 fieldOperation)
		{
			// Returns null when no child has that name. For example, a record whose Operation is
			// "" gets null, because SetApp skips empty names, so the caller must check for null.
			var fieldOperationVM = Field_FieldOperations.FirstOrDefault(t => t.FieldOperationName == fieldOperation.Operation);
			if (fieldOperationVM != null)
			{
				fieldOperationVM.SetFieldOperation(fieldOperation);
			}
			return fieldOperationVM;
		}


		public override void Dispose()
		{
			base.Dispose();
		}
		
		public int CompareTo(CompanyLogisticsRxReport_Farm_Field_ViewModel other)
		{
			return StringLogicalComparer.Compare(FieldName, other.FieldName);
        }
	}
}
