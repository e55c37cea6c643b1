/*
 * Holds one display row of the observation picker: the weed observation it wraps, a check box
 * state, and formatted field, crop and date text. LoadFieldScoutingObsCheckedList fills it; the
 * picker reads FieldScoutingObsIsSelected and the public weedObservation when saving.
 */
using DalbeZo.Views.Reports.FieldScoutingReportWPF.FieldScoutingReportWPFMainView;
using CropRecordsClientDB;
using System.Linq;

namespace DalbeZo.Views.Reports.FieldScoutingReportWPF.FieldScoutingAddObservationToReport {
  public class FieldScoutingObservationDataViewModel : ViewModelBase {
    /// <summary>
    /// Public so the picker can read its IDs when writing report rows.
    /// </summary>
    public WeedObservation weedObservation;
    bool checkBoxIsEnbable;
    public bool CheckBoxIsEnbable {
      get { return checkBoxIsEnbable; }
      set {
        checkBoxIsEnbable = value;
        OnPropertyChanged("CheckBoxIsEnbable");
      }
    }
    bool fieldScoutingObsIsSelected;
    public bool FieldScoutingObsIsSelected {
      get { return fieldScoutingObsIsSelected; }
      set {
        fieldScoutingObsIsSelected = value;
        OnPropertyChanged("FieldScoutingObsIsSelected");
      }
    }
    string obsField;
    public string ObsField {
      get { return obsField; }
      set {
        obsField = value;
        OnPropertyChanged("ObsField");
      }
    }
    string obsCrops;
    public string ObsCrops {
      get { return obsCrops; }
      set {
        obsCrops = value;
        OnPropertyChanged("ObsCrops");
      }
    }
    string obsDate;
    public string ObsDate {
      get { return obsDate; }
      set {
        obsDate = value;
        OnPropertyChanged("ObsDate");
      }
    }

    string allReadyExistText;
    public string AllReadyExistText {
      get { return allReadyExistText; }
      set {
        allReadyExistText = value;
        OnPropertyChanged("AllReadyExistText");
      }
    }

    public FieldScoutingObservationDataViewModel() {
    }
    public void LoadFieldScoutingObsCheckedList(WeedObservation mostRecentWeedObservation, Farm_Desktop farm1, FieldScoutingReportsWPFMainViewModel parentFieldScoutingReportsWPFMainViewModel) {
      weedObservation = mostRecentWeedObservation;
      // A row counts as already added when the parent's selected report holds a PrintReport_Field
      // whose report field, cast to FieldScoutingReportField, has this observation's ID. Such rows
      // are unchecked, locked and labelled; every other row, including all rows when there is no
      // parent or no selected report, starts checked and enabled.
      if (parentFieldScoutingReportsWPFMainViewModel != null && parentFieldScoutingReportsWPFMainViewModel.ReportRowsSelectedItem != null && parentFieldScoutingReportsWPFMainViewModel.ReportRowsSelectedItem.ReportDetailsList.OfType<PrintReport_Field>().Any(p => ((FieldScoutingReportField)p.ReportField).WeedObservationID == mostRecentWeedObservation.WeedObservationID)) {
        FieldScoutingObsIsSelected = false;
        CheckBoxIsEnbable = false;
        AllReadyExistText = "Already Added";
        LoadFieldScoutingObsData(mostRecentWeedObservation, farm1);
      }
      else {
        FieldScoutingObsIsSelected = true;
        CheckBoxIsEnbable = true;
        LoadFieldScoutingObsData(mostRecentWeedObservation, farm1);
      }
    }
    /// <summary>
    /// Field name and crop text come from records loaded by the observation's IDs; the date is read
    /// from a freshly loaded copy of the observation and formatted as full weekday, short month,
    /// two-digit day and four-digit year.
    /// </summary>
    void LoadFieldScoutingObsData(WeedObservation mostRecentWeedObservation, Farm_Desktop farm1) {
      ObsField = new Field(farm1.DBInfo, mostRecentWeedObservation.FieldID).FieldName;
      ObsCrops = new CropPlanting(farm1.DBInfo, mostRecentWeedObservation.CropPlantingID).CropsAndVarietiesPlantedString();
      WeedObservation observation = new WeedObservation(farm1.DBInfo, mostRecentWeedObservation.WeedObservationID);
      var fieldScoutedDate = observation.ObservationDate;
      ObsDate = fieldScoutedDate.ToString("dddd MMM dd, yyyy");
    }
  }
}
