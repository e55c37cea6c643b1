/*
 * Row types for a print-report screen. PrintReport_ReportRow wraps a ReportBaseRow for binding,
 * and its Description and ReportDate setters write into that Report and call Save on each real
 * change, so an edit made through the view is stored at once. ReportDate is held in UTC on the
 * Report and shown in local time. PrintReport_Field pairs a display name with a report field row.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using CropRecordsClientDB;
using CropRecordsWPF;
using CropRecordsApp = DalbeZo.Views.CropRecordsApp;
using CropRecordsPCL;
using CropRecordsPCL.Enums;
using DalbeZo.WPF;
using CropRecordsPCL.Sync;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.Reports
{
	public class PrintReport_Field : AttributeRow
	{
		public PrintReport_Field(string fieldName, ReportFieldBaseRow reportField)
		{
			FieldName = fieldName;
			ReportField = reportField;
		}

		/// <summary>
		/// ReportField carries no ListColumn attribute, so FieldName is the only property here
		/// marked as a list column.
		/// </summary>
		[ListColumn(1, IsEditable = false, Width = 160, ReportWidth = -1)]
		public string FieldName { get; set; }

		public ReportFieldBaseRow ReportField { get; set; }
	}

	public class PrintReport_FieldsNotOnReportRow
	{
		public Field Field { get; set; }
		public bool RowSelected { get; set; }
		public string Crop { get; set; }

		public override string ToString()
		{
			// Field must be set before this row is turned into text, because its FieldName is read
			// without a null check.
			return Field.FieldName;
		}
	}


	public class PrintReport_ReportRow : ViewModelBase
	{
		public PrintReport_ReportRow(ReportBaseRow report, List<ListColumn> dynamicColumnsAttributes, string creatorName) : base()
		{
			Report = report;

			this.creatorName = creatorName;

			//need a different type then the parent class here
			List<ListColumn> fieldsOnReportListColumns = ListColumn.LoadListColumns(typeof(PrintReport_Field).GetProperties(), dynamicColumnsAttributes);
			// The configuration is assigned through the property setter, so a change notification
			// is raised for it.
			FieldsOnReportListColumnConfiguration = new ListColumnConfiguration()
			{
				ListColumns = fieldsOnReportListColumns,
			};
		}

		public ReportBaseRow Report { get; set; }

		public BindingList<object> ReportDetailsList { get; set; } = new BindingList<object>();

		public BindingList<string> ReportFields { get; set; } = new BindingList<string>();


		private ListColumnConfiguration fieldsOnReportListColumnConfiguration;
		public ListColumnConfiguration FieldsOnReportListColumnConfiguration
		{
			get { return fieldsOnReportListColumnConfiguration; }
			set
			{
				fieldsOnReportListColumnConfiguration = value;
				RaisePropertyChanged("FieldsOnReportListColumnConfiguration");
			}
		}

		public string Description
		{
			get
			{
				return Report.Description;
			}
			set
			{
				// Returning early on an equal value skips both the Save and the notification when
				// a binding writes the same text back.
				if (Report.Description == value)
				{
					return;
				}

				Report.Description = value;
				Report.Save();

				RaisePropertyChanged("Description");
			}
		}



		private string creatorName;

		public string CreatorName
		{
			get
			{
				return creatorName;
			}
		}

		public DateTime ReportDate
		{
			get
			{
				return Report.ReportDate.ToLocalTime();
			}
			set
			{
				// The incoming local time is converted to UTC before the comparison, because the
				// Report holds the UTC value that the getter turns into local time.
				DateTime newValue = value.ToUniversalTime();

				if (Report.ReportDate == newValue)
				{
					return;
				}

				Report.ReportDate = newValue;
				Report.Save();

				RaisePropertyChanged("ReportDate");
			}
		}


		public override void Dispose()
		{
			ViewModelBase_Manager.ClearBindingList(ReportDetailsList);
			base.Dispose();
		}
	}
}
