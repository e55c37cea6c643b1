/*
 * Turns one plant stand observation into a list row. It checks the observation's ID against the
 * PrintReport_Field entries of the parent's selected report. A row already on that report is
 * unticked, disabled and labelled "Already Added". Any other row starts ticked and editable. The
 * date shown is the observation's UTC ticks converted to the farm's local time.
 */
using DalbeZo.Views.Reports.PlantStandsWPFMainView;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using System;
using System.Linq;

namespace DalbeZo.Views.Reports.PlantStandAddObservationToReport
{
  /// <summary>
  /// One row in the plant stand observation list: the observation, its display text and whether
  /// it is ticked. A row already on the parent's selected report is shown locked.
  /// </summary>
  public class PlantStandObservationDataViewModel : ViewModelBase
  {
    public PlantStandObservation plantStandObservation;
    bool checkBoxIsEnbable;
    public bool CheckBoxIsEnbable {
      get { return checkBoxIsEnbable; }
      set { checkBoxIsEnbable = value; OnPropertyChanged("CheckBoxIsEnbable"); }
    }
    bool plantStandObsIsSelected;
    public bool PlantStandObsIsSelected {
      get { return plantStandObsIsSelected; }
      set { plantStandObsIsSelected = value; OnPropertyChanged("PlantStandObsIsSelected"); }
    }
    public string ObsField { get; private set; }
    public string ObsCrops { get; private set; }
    public string ObsDate { get; private set; }
    public string AllReadyExistText { get; private set; }

    public void LoadPlantStandObsCheckedList(PlantStandObservation standObservation, Farm_Desktop farm1, PlantStandsWPFMainViewModel parentplantStandsWPFMainViewModel)
    {
      plantStandObservation = standObservation;
      // With no parent or no selected report row, onReport is false. OfType drops detail entries
      // that are not PrintReport_Field, and each remaining entry's ReportField is cast to
      // PlantStandReportObservation before its ID is compared.
      bool onReport = parentplantStandsWPFMainViewModel?.ReportRowsSelectedItem != null && parentplantStandsWPFMainViewModel.ReportRowsSelectedItem.ReportDetailsList
        .OfType<PrintReport_Field>().Any(p => ((PlantStandReportObservation)p.ReportField).PlantStandObservationID == standObservation.PlantStandObservationID);
      // Rows not yet on the report start ticked, so pressing Select adds all of them unless the
      // user unticks some.
      PlantStandObsIsSelected = !onReport;
      CheckBoxIsEnbable = !onReport;
      AllReadyExistText = onReport ? "Already Added" : null;
      ObsField = standObservation.Field.FieldName;
      ObsCrops = standObservation.CropPlanting.CropsAndVarietiesPlantedString();
      // Ticks are stored as UTC and shown in farm time as weekday, short month, two-digit day and
      // four-digit year.
      ObsDate = IFarm_Manager.ToFarmLocalTime(new DateTime(standObservation.ObservationDateTicks, DateTimeKind.Utc), farm1).ToString("dddd MMM dd, yyyy");
    }
  }
}
