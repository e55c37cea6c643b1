/*
 * Holds one row of the list of earlier prescriptions. SetPrescription copies the prescription's
 * date, acres and crop into display strings. The view model that owns the list calls it once per
 * row. The prescription itself is kept in a public field so that the row-selected command can
 * later build a detail view from it.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;

namespace DalbeZo.Views.VariableRate.FieldVRDefaults
{
  public class FieldVRDefaults_PickExisting_Row_View_ViewModel : ViewModelBase
  {
    DBInfo dbinfo;

    string reportDate = "";
    public string ReportDate
    {
      get { return reportDate; }
      set { reportDate = value; OnPropertyChanged("ReportDate"); }
    }

    string acres = "";
    public string Acres
    {
      get { return acres; }
      set { acres = value; OnPropertyChanged("Acres"); }
    }

    string crop = "";
    public string Crop
    {
      get { return crop; }
      set { crop = value; OnPropertyChanged("Crop"); }
    }

    public FieldVRDefaults_PickExisting_Row_View_ViewModel()
    { }

    public VariableRatePrescription variableRatePrescription;

    /// <summary>
    /// Assumes the prescription has a crop planting. Acres use "0.##", so 40.456 shows as "40.46"
    /// and 40 shows as "40". The date follows the current culture's long date pattern.
    /// </summary>
    public void SetPrescription(CropRecordsApp app, VariableRatePrescription prescription)
    {
      this.App = app;
      dbinfo = app.NavigationState.dbinfo;

      var cropPlanting = prescription.CropPlanting;
      this.ReportDate = prescription.PrescriptionDate.ToLongDateString();
      this.Acres = cropPlanting.Acres.ToString("0.##");
      this.Crop = cropPlanting.CropsAndVarietiesPlantedString();
      this.variableRatePrescription = prescription;
    }

    public override void Dispose()
    {
      base.Dispose();
    }
  }
}
