/*
 * Lists a farm's field scouting reports as rows, each carrying a de-duplicated, sorted list of
 * field names and, once selected, a detail list giving each observation's crop and farm-local
 * date. Selecting a row reloads its details through the SelectedReportChanged handler, which
 * Dispose unsubscribes. Creating a report and adding observations each open a window backed by a
 * child view model that is created once and reloaded before every display. Printing runs on a
 * background task: it resolves the XML loader from the current user's service provider, builds the
 * report with the current SortMode, and hands the XML to the reports launcher. The base class's
 * field-level operations are not supported here and throw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CropRecordsClientDB;
using CropRecordsWPF;
using NLog;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Diagnostics;
using CropRecordsPCL;
using CropRecordsPCL.Reports;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL.Models;
using CropRecordsClientDB.Models;
using RenraTec.Reports;

namespace DalbeZo.Views.Reports.FieldScoutingReportWPF.FieldScoutingReportWPFMainView
{

	[BRAMETORTransient]
	public class FieldScoutingReportsWPFMainViewModel : PrintReport_ViewModelBase
	{
		/// <summary>
		/// Receives the finished report XML and turns it into a printed, launched PDF.
		/// </summary>
		private readonly ReportsLauncher _reportsLauncher;
		/// <summary>
		/// Both child view models live as long as this object and are reloaded each time their
		/// window is shown, so state from an earlier use is replaced rather than recreated.
		/// </summary>
		private FieldScoutingReportWPF.FieldScoutingAddNewReport.FieldScoutingAddNewReportViewModel fieldScoutingAddNewReportViewModel;
		private FieldScoutingReportWPF.FieldScoutingAddObservationToReport.FieldScoutingAddObservationToReportViewModel fieldScoutingAddObservationToReportViewModel;

		/// <summary>
		/// Requires a selected row because it dereferences ReportRowsSelectedItem with no null
		/// check; PrintReport reads it inside its try block.
		/// </summary>
		public FieldScoutingReport fieldscoutingreport => (FieldScoutingReport)ReportRowsSelectedItem.Report;


		/// <summary>
		/// Passed unchanged to the XML loader as the sort mode on every print.
		/// </summary>
		private string sortMode = "Sort by Field"; // default sort mode

		public FieldScoutingReportsWPFMainViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, ReportsLauncher reportsLauncher) : base(app, clientDeviceUser)
		{
			this._reportsLauncher = reportsLauncher;
			this.HeaderText = "Field Scouting Report";
			this.fieldScoutingAddNewReportViewModel = new FieldScoutingReportWPF.FieldScoutingAddNewReport.FieldScoutingAddNewReportViewModel();
			this.fieldScoutingAddObservationToReportViewModel = new FieldScoutingReportWPF.FieldScoutingAddObservationToReport.FieldScoutingAddObservationToReportViewModel();
			// Removed again in Dispose so the base class's event no longer holds this handler.
			this.SelectedReportChanged += FieldScoutingReport_ViewModel_SelectedReportChanged;
		}

		public override Type WPFViewType()
		{
			return typeof(FieldScoutingReport_View);
		}

		public string SortMode
		{
			get => sortMode;
			// Raises change notification on every assignment, even when the value is unchanged.
			set
			{
				sortMode = value;
				this.RaisePropertyChanged(nameof(SortMode));
			}
		}
		/// <summary>
		/// Clears the current selection before loading the farm's criteria and showing the 700 by
		/// 800 picker window.
		/// </summary>
		private void AddVRZoneReportObs()
		{
			ReportRowsSelectedItem = null;
			this.fieldScoutingAddNewReportViewModel.LoadFieldScoutingReportObsCriteria(App, farm, this);
			App.DisplayWPFWindow(null, "Select Field Scouting Observation", System.Windows.ResizeMode.NoResize, new FieldScoutingReportWPF.FieldScoutingAddNewReport.FieldScoutingAddNewReportView(), this.fieldScoutingAddNewReportViewModel, 700, 800);
		}

		private void AddFieldScoutingObs()
		{
			this.fieldScoutingAddObservationToReportViewModel.LoadFieldScoutingObservationForMainWindow(App, this, true, true, farm);
			App.DisplayWPFWindow(null, "Select Field Scouting Observation", System.Windows.ResizeMode.NoResize, new FieldScoutingReportWPF.FieldScoutingAddObservationToReport.FieldScoutingAddObservationToReportView(), this.fieldScoutingAddObservationToReportViewModel, 700, 800);
		}

		/// <summary>
		/// Each read of a print property builds a new DelegateCommand. The four commands differ
		/// only in the notes flag and report type: map without notes, map with notes, no map
		/// without notes, and no map with notes.
		/// </summary>
		public ICommand PrintCommand => new DelegateCommand(() =>
		{
			this.PrintReport(false, FieldScoutingReportType.OriginalWithMap);
		});

		public ICommand PrintWithNotesCommand => new DelegateCommand(() =>
		{
			this.PrintReport(true, FieldScoutingReportType.OriginalWithMap);
		});

		public ICommand PrintCompactCommand => new DelegateCommand(() =>
		{
			this.PrintReport(false, FieldScoutingReportType.WithoutMap);
		});

		public ICommand PrintCompactWithNotesCommand => new DelegateCommand(() =>
		{
			this.PrintReport(true, FieldScoutingReportType.WithoutMap);
		});

		/// <summary>
		/// Backing field for IsPrinting, which is set from the worker task rather than the UI
		/// thread.
		/// </summary>
		private bool isPrinting;
		public override bool IsPrinting
		{
			get { return this.isPrinting; }
			set
			{
				this.isPrinting = value;
				this.RaisePropertyChanged(nameof(this.IsPrinting));
			}
		}

		/// <summary>
		/// Runs on a worker task. Any exception is swallowed (with a break only when a debugger is
		/// attached), so a failed print shows nothing to the user, and IsPrinting is always reset.
		/// </summary>
		public void PrintReport(bool IncludeNotes, FieldScoutingReportType fieldScoutingReportType)
		{
			// The task is created and then started explicitly, so the call returns at once and the
			// print runs on the default scheduler.
			new System.Threading.Tasks.Task(() =>
			{
				try
				{
					this.IsPrinting = true;
					// Nothing is printed when there is no report or it has not yet been saved to
					// the database, but IsPrinting is still reset by the finally block.
					if (this.fieldscoutingreport != null && this.fieldscoutingreport.ExistsInDatabase)
					{
						// The loader is resolved on each print; GetRequiredService throws if it is
						// not registered, and that exception lands in the catch below.
						var loader = _clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<FieldScoutingReportXMLLoader>();
						var reportXML = loader.LoadReport(this.fieldscoutingreport, IncludeNotes, fieldScoutingReportType, SortMode);

						this._reportsLauncher.PrintAndLaunchPDF(reportXML);
					}
				}
				catch (Exception)
				{
					if (Debugger.IsAttached)
						Debugger.Break();
				}
				finally
				{
					this.IsPrinting = false;
				}
			}).Start();
		}

		public override void Dispose()
		{
			this.SelectedReportChanged -= this.FieldScoutingReport_ViewModel_SelectedReportChanged;
			base.Dispose();
		}

		/// <summary>
		/// Only details are reloaded here; the field names were filled when the rows were built.
		/// </summary>
		void FieldScoutingReport_ViewModel_SelectedReportChanged(object sender, EventArgs e)
		{
			//Re-Load fields as they may have been changed. This may call too often
			if (this.ReportRowsSelectedItem != null)
			{
				LoadReportDetailsOnReportRow(this.ReportRowsSelectedItem);
			}
		}

		/// <summary>
		/// Builds one row per report for the farm. The column keys "Crop" and "ObservationDate"
		/// must match the attribute keys added in LoadReportDetailsOnReportRow. The creator name
		/// stays empty when the contact record no longer exists.
		/// </summary>
		protected override List<PrintReport_ReportRow> GetReports()
		{
			var rowList = new List<PrintReport_ReportRow>();

			foreach (var fieldScoutingReport in Farm_Manager.FieldScoutingReports(farm))
			{
				var listColumns = new List<DalbeZo.WPF.ListColumn>();
				listColumns.Add(new DalbeZo.WPF.ListColumn("Crop", string.Empty, "Crop", false, 0, 300, 12, null, null, false, typeof(System.String)));
				listColumns.Add(new DalbeZo.WPF.ListColumn("ObservationDate", string.Empty, "Observation Date", false, 0, 150, 12, null, null, false, typeof(System.String)));

				var modifiedTypeDescriptor = string.Empty;
				var contact = new FarmContact(dbinfo, fieldScoutingReport.CreatedByFarmContactID);
				if (contact.ExistsInDatabase)
				{
					modifiedTypeDescriptor = contact.Contact.FullName;
				}
				var row = new PrintReport_ReportRow(fieldScoutingReport, listColumns, modifiedTypeDescriptor);
				LoadFieldsOnReportRow(row);

				rowList.Add(row);
			}


			return rowList;
		}

		/// <summary>
		/// Rebuilds both the field-name list and the observation details of one row.
		/// </summary>
		protected override void RefreshFieldsOnReportRow(PrintReport_ReportRow row)
		{
			LoadFieldsOnReportRow(row);
			LoadReportDetailsOnReportRow(row);
		}

		/// <summary>
		/// Keys names by field ID, so a field seen twice is listed once with its first name. Two
		/// different IDs that share a name both stay in the list.
		/// </summary>
		protected void LoadFieldsOnReportRow(PrintReport_ReportRow row)
		{
			var fieldHash = new Dictionary<Guid, string>();

			//clears the binding list so even the clear holds
			row.ReportFields.RaiseListChangedEvents = false;
			// With list events off, the clear and every add stay silent until the single
			// ResetBindings at the end.
			CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(row.ReportFields);
			if (row.Report != null)
			{
				foreach (var field in FieldScoutingReport_Manager.GetFieldList((FieldScoutingReport)row.Report))
				{
					if (!fieldHash.ContainsKey(field.Item1))
					{
						fieldHash.Add(field.Item1, field.Item2);
					}
				}
			}

			//sorty the fields by natural sorty
			var comparer = new CropRecordsPCL.Helper.StringNaturalComparer();
			// The names are ordered with StringNaturalComparer before they are added to the bound
			// list.
			foreach (var fieldName in fieldHash.Values.OrderBy(x => x, comparer))
			{
				row.ReportFields.Add(fieldName);
			}

			row.ReportFields.RaiseListChangedEvents = true;
			// Sends the one reset notification that makes the view redraw the rebuilt list.
			row.ReportFields.ResetBindings();
		}

		/// <summary>
		/// Adds one detail per report field, loading that field's weed observation and crop
		/// planting by ID.
		/// </summary>
		protected void LoadReportDetailsOnReportRow(PrintReport_ReportRow row)
		{
			row.ReportDetailsList.RaiseListChangedEvents = false;
			CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(row.ReportDetailsList);
			if (row.Report != null)
			{
				foreach (var fieldScoutingReportField in FieldScoutingReport_Manager.FieldScoutingReportFields((FieldScoutingReport)row.Report))
				{
					var weedObservation = new WeedObservation(this.dbinfo, fieldScoutingReportField.WeedObservationID);

					var field = new PrintReport_Field(fieldScoutingReportField.Field.FieldName, fieldScoutingReportField);
					// Converts the date to the farm's local time before formatting it as full
					// weekday, short month, two-digit day and four-digit year.
					var displayDateTime = IFarm_Manager.ToFarmLocalTime(weedObservation.ObservationDate, farm);
					field.Attributes.Add("Crop", new CropPlanting(this.dbinfo, weedObservation.CropPlantingID).CropsAndVarietiesPlantedString());
					field.Attributes.Add("ObservationDate", displayDateTime.ToString("dddd MMM dd, yyyy"));

					row.ReportDetailsList.Add(field);
				}
			}
			row.ReportDetailsList.RaiseListChangedEvents = true;
			row.ReportDetailsList.ResetBindings();
		}

		protected override void CreateReport()
		{
			AddVRZoneReportObs();
		}

		/// <summary>
		/// The copy belongs to the current contact, not the original creator. The report is saved
		/// first so that its FieldScoutingReportID exists before the copied field rows point to it.
		/// Each copied row refers to the same crop planting, weed observation and field, so
		/// observations are shared rather than duplicated. For example, the description "North"
		/// becomes "North (Copy)", and a blank one becomes "Copy".
		/// </summary>
		protected override void DuplicateReport(ReportBaseRow report)
		{
			var addReport = new FieldScoutingReport(farm.DBInfo);
			addReport.FarmID = farm.FarmID;
			addReport.CreatedByFarmContactID = farmContact.FarmContactID;


			//set a new Description
			var origReport = (FieldScoutingReport)report;
			if (!string.IsNullOrWhiteSpace(origReport.Description))
			{
				addReport.Description = origReport.Description + " (Copy)";
			}
			else
			{
				addReport.Description = "Copy";
			}
			addReport.Save();

			foreach (var fieldScoutingReportField in FieldScoutingReport_Manager.FieldScoutingReportFields(origReport))
			{
				var newfieldScoutingReportField = new FieldScoutingReportField(this.dbinfo)
				{
					FieldScoutingReportID = addReport.FieldScoutingReportID,
					CropPlantingID = fieldScoutingReportField.CropPlantingID,
					WeedObservationID = fieldScoutingReportField.WeedObservationID,
					FieldID = fieldScoutingReportField.FieldID
				};
				newfieldScoutingReportField.Save();
			}
			addReport.Save();
		}

		/// <summary>
		/// Field operations are not supported for this report, so this method and the two below
		/// always throw.
		/// </summary>
		protected override void AddFieldToReport(ReportBaseRow report, Guid fieldID)
		{
			throw new NotSupportedException();
		}

		protected override List<Field> GetFieldsOnReport(ReportBaseRow report)
		{
			throw new NotSupportedException();
		}

		protected override void RefreshData_FieldsPopup(bool viewAllFields)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Opens the observation window, then refreshes the selected row. RefreshFieldsOnReportRow
		/// dereferences that row, so a row must be selected.
		/// </summary>
		public override ICommand AddFieldCommand => new DelegateCommand(() =>
		{
			this.AddFieldScoutingObs();
			this.RefreshFieldsOnReportRow(ReportRowsSelectedItem);
		});
	}
}
