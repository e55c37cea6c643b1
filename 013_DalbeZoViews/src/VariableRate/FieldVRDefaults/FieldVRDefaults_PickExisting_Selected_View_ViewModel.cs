/*
 * Shows the details of a single chosen prescription: its date, the acreage of each of ten zones,
 * the rounded total acreage and the local path of its map file. The owner calls SetPrescription
 * once, right after creating the instance. That call stores the prescription and then fills every
 * display property from it through SetFieldVRDefault. Zone and total values are read only when
 * ToData returns the version 1 data shape. For any other shape those properties keep their current
 * values, which are empty strings on a new instance. The stored prescription is public so the "use
 * map" command can hand it back to the picking view model.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System.Windows;

namespace DalbeZo.Views.VariableRate.FieldVRDefaults
{
  public class FieldVRDefaults_PickExisting_Selected_View_ViewModel : ViewModelBase
  {
    DBInfo dbinfo;

    string _ReportDate = "";
    public string ReportDate
    {
      get { return _ReportDate; }
      set { _ReportDate = value; OnPropertyChanged("ReportDate"); }
    }

    string _MapPath = "";
    public string MapPath
    {
      get { return _MapPath; }
      set { _MapPath = value; OnPropertyChanged("MapPath"); }
    }

    string acresZone1 = "";
    public string AcresZone1
    {
      get { return acresZone1; }
      set { acresZone1 = value; OnPropertyChanged("AcresZone1"); }
    }

    string acresZone2 = "";
    public string AcresZone2
    {
      get { return acresZone2; }
      set { acresZone2 = value; OnPropertyChanged("AcresZone2"); }
    }

    string acresZone3 = "";
    public string AcresZone3
    {
      get { return acresZone3; }
      set { acresZone3 = value; OnPropertyChanged("AcresZone3"); }
    }

    string acresZone4 = "";
    public string AcresZone4
    {
      get { return acresZone4; }
      set { acresZone4 = value; OnPropertyChanged("AcresZone4"); }
    }

    string acresZone5 = "";
    public string AcresZone5
    {
      get { return acresZone5; }
      set { acresZone5 = value; OnPropertyChanged("AcresZone5"); }
    }

    string acresZone6 = "";
    public string AcresZone6
    {
      get { return acresZone6; }
      set { acresZone6 = value; OnPropertyChanged("AcresZone6"); }
    }

    string acresZone7 = "";
    public string AcresZone7
    {
      get { return acresZone7; }
      set { acresZone7 = value; OnPropertyChanged("AcresZone7"); }
    }

    string acresZone8 = "";
    public string AcresZone8
    {
      get { return acresZone8; }
      set { acresZone8 = value; OnPropertyChanged("AcresZone8"); }
    }

    string acresZone9 = "";
    public string AcresZone9
    {
      get { return acresZone9; }
      set { acresZone9 = value; OnPropertyChanged("AcresZone9"); }
    }

    string acresZone10 = "";
    public string AcresZone10
    {
      get { return acresZone10; }
      set { acresZone10 = value; OnPropertyChanged("AcresZone10"); }
    }


    /// <summary>
    /// Whole-number total of the prescription's acres. Unlike the zone values, it is rounded for
    /// display.
    /// </summary>
    string totalAcres = "";
    public string TotalAcres
    {
      get { return totalAcres; }
      set { totalAcres = value; RaisePropertyChanged("TotalAcres"); }
    }

    /// <summary>
    /// Rebuilds TotalAcres from the stored prescription, so variableRatePrescription must already
    /// be set. If the data is not version 1, the old text stays.
    /// </summary>
    private void RefreshTotalAcres()
    {
      var prescription = variableRatePrescription.ToData();

      if (prescription is VariableRatePrescription_Data_V1 x)
      {
        // The "0." format drops the fractional part after rounding: 12.6 shows as "13" and 12.4 as
        // "12".
        this.TotalAcres = $"{x.TotalAcres:0.}";
      }
    }

    public FieldVRDefaults_PickExisting_Selected_View_ViewModel()
    { }

    public VariableRatePrescription variableRatePrescription;

    /// <summary>
    /// Stores the prescription before filling the properties, because SetFieldVRDefault reads it
    /// from the field.
    /// </summary>
    public void SetPrescription(CropRecordsApp app, VariableRatePrescription variableRatePrescription)
    {
      this.App = app;
      this.dbinfo = app.NavigationState.dbinfo;
      this.variableRatePrescription = variableRatePrescription;
      SetFieldVRDefault();
    }

    private void SetFieldVRDefault()
    {
      ReportDate = this.variableRatePrescription.PrescriptionDate.ToLongDateString();
      var pr = this.variableRatePrescription.ToData();

      // Only version 1 data carries ZoneAcres and TotalAcres in this form; other versions leave
      // the zone and total text unchanged.
      if (pr is VariableRatePrescription_Data_V1 x)
      {
        // Indexes 0 to 9 are read directly, so ZoneAcres must hold at least ten entries or an
        // index exception is thrown. Zone values use default number formatting and are not
        // rounded, unlike the total.
        AcresZone1 = x.ZoneAcres[0].ToString();
        AcresZone2 = x.ZoneAcres[1].ToString();
        AcresZone3 = x.ZoneAcres[2].ToString();
        AcresZone4 = x.ZoneAcres[3].ToString();
        AcresZone5 = x.ZoneAcres[4].ToString();
        AcresZone6 = x.ZoneAcres[5].ToString();
        AcresZone7 = x.ZoneAcres[6].ToString();
        AcresZone8 = x.ZoneAcres[7].ToString();
        AcresZone9 = x.ZoneAcres[8].ToString();
        AcresZone10 = x.ZoneAcres[9].ToString();
        this.TotalAcres = $"{x.TotalAcres:0.}";
      }

      // MapPath is set only when the map reference exists in the database. Otherwise it keeps its
      // previous value, which is empty on a new instance.
      var map = this.variableRatePrescription.MapFileReference1;
      if (map.ExistsInDatabase)
      {
        string map_file_path = FileReference_Manager.GetLocalFilePath(map);
        this.MapPath = map_file_path;
      }
    }

    public override void Dispose()
    {
      base.Dispose();
    }
  }
}
