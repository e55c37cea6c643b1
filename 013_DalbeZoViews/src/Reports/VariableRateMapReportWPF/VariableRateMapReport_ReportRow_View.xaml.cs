/*
 * The view control only loads its XAML. The view model is a list row for one saved variable-rate
 * map report, built either from a summary struct or from an existing report object. Both paths go
 * through SetVRMR, which fills the display date, creator and description, and then clear Selected.
 * A field name is set only when a struct was supplied: "Multiple Fields" when the struct counts
 * more than one prescription, otherwise the first prescription's field in field-name order.
 * Refresh reloads the report and runs SetVRMR again, and CompareTo puts the newest reports first.
 */
#nullable enable
using DalbeZo.Helper;
using CropRecordsClientDB;
using NLog;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CropRecordsPCL;
using CropRecordsWPF;
using ApplicationThemeManager = Wpf.Ui.Appearance.ApplicationThemeManager;


namespace DalbeZo.Views.Reports.VariableRateMapReportWPF
{
/// <summary>
/// Interaction logic for VariableRateMapReport_ReportRow_View.xaml
/// </summary>
public partial class VariableRateMapReport_ReportRow_View : UserControl
	{
		public VariableRateMapReport_ReportRow_View()
		{
			this.InitializeComponent();
		}
	}

	public class VariableRateMapReport_ReportRow_ViewModel : ViewModelBase, IComparable<VariableRateMapReport_ReportRow_ViewModel>
	{
		/// <summary>
		/// Set only by SetVariableRateMapReportStruct; while it is null, SetVRMR leaves FieldName
		/// unchanged.
		/// </summary>
		public VariableRateMapReportStruct? variableRateMapReportStruct;

		public VariableRateMapReport? variableRateMapReport;

		private Guid variableRateMapReportID;

		private long reportDateTicks;
		private string? reportDate;
		private string? createdby;
		private string? fieldName;
		private string? description;
		private bool selected;

		public override Guid ID => variableRateMapReportID;

		public Guid VariableRateMapReportID
		{
			get => variableRateMapReportID;
			set
			{
				variableRateMapReportID = value;
				OnPropertyChanged("VariableRateMapReportID");
			}
		}

		public long ReportDateTicks
		{
			get => reportDateTicks;
			set
			{
				reportDateTicks = value;
				OnPropertyChanged("ReportDateTicks");
			}
		}

		public string? ReportDate
		{
			get => reportDate;
			set
			{
				reportDate = value;
				OnPropertyChanged("ReportDate");
			}
		}

		public string? CreatedBy
		{
			get => createdby;
			set
			{
				createdby = value;
				OnPropertyChanged("CreatedBy");
			}
		}

		public string? FieldName
		{
			get => fieldName;
			set
			{
				fieldName = value;
				OnPropertyChanged("FieldName");
			}
		}

		public string? Description
		{
			get => description;
			set
			{
				description = value;
				OnPropertyChanged("Description");
			}
		}

		public bool Selected
		{
			get => selected;
			set
			{
				selected = value;
				OnPropertyChanged("Selected");
			}
		}

		/// <summary>
		/// The struct is stored before SetVRMR runs, so the field-name branch can see it; the
		/// report itself is opened from the farm's DBInfo by id.
		/// </summary>
		public void SetVariableRateMapReportStruct(Farm_Desktop farm1,
			VariableRateMapReportStruct variableRateMapReportStruct)
		{
			this.variableRateMapReportStruct = variableRateMapReportStruct;
			var variableRateMapReport = new VariableRateMapReport(farm1.DBInfo,
				variableRateMapReportStruct.VariableRateMapReportID);
			SetVRMR(variableRateMapReport);
			Selected = false;
		}

		public void SetVariableRateMapReport(Farm_Desktop farm1, VariableRateMapReport variableRateMapReport)
		{
			SetVRMR(variableRateMapReport);
			Selected = false;
		}

		void SetVRMR(VariableRateMapReport vrmr)
		{
			variableRateMapReport = vrmr;
			ReportDateTicks = vrmr.ReportDate.Ticks;
			// Converted to local time and shown as abbreviated weekday, abbreviated month, day
			// without a leading zero and four-digit year, while ReportDateTicks keeps the raw
			// value for sorting.
			ReportDate = vrmr.ReportDate.ToLocalTime().ToString("ddd, MMM d, yyyy");
			// Assigned through the backing field, so no change notification is raised for
			// VariableRateMapReportID.
			variableRateMapReportID = variableRateMapReport.VariableRateMapReportID;
			Guid _createdbyID = vrmr.FarmContactID;
			CreatedBy = vrmr.FarmContact.Contact.FullName;
			if (variableRateMapReportStruct != null)
			{
				// A count of 0 or 1 falls through to the lookup; if no prescriptions come back,
				// FieldName keeps its previous value.
				if (variableRateMapReportStruct.PrescriptionCount > 1)
					FieldName = "Multiple Fields";
				else
				{
					var prescriptions =
						VariableRateMapReport_Manager.VariableRateMapReportPrescriptionsOrderByFieldName(vrmr);
					if (prescriptions.Count > 0)
					{
						var prescription = prescriptions[0].VariableRatePrescription;
						FieldName = prescription.Field.FieldName;
					}
				}

			}

			Description = vrmr.Description;
		}
		
		public override void Refresh()
		{
			// Needs an earlier Set call; otherwise variableRateMapReport is null here.
			this.variableRateMapReport!.Reload();
			SetVRMR(this.variableRateMapReport);
		}

		public int CompareTo(VariableRateMapReport_ReportRow_ViewModel? other)
		{
			// The comparison is reversed so later reports sort first; for example, ticks 200 comes
			// before ticks 100.
			return other!.reportDateTicks.CompareTo(reportDateTicks);
		}
	}
}
