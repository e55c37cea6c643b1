/*
 * Lets the user pick one of a field's earlier variable-rate prescriptions and reuse its map.
 * SetField must come first: it records the app, the field and the parent view model, then fills
 * PreviousReports with one row view model per prescription. Selecting a row builds a fresh detail
 * view model and exposes it as SelectedViewModel. The "use map" command records that detail's
 * prescription and asks the parent view model to copy its image. It then calls CloseParentWindow.
 * That command depends on parentViewModel having been supplied by SetField.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System.ComponentModel;
using System.Threading.Tasks;

namespace DalbeZo.Views.VariableRate.FieldVRDefaults
{
  public class FieldVRDefaults_PickExisting_View_ViewModel : ViewModelBase
  {
    Field @field;
    DBInfo dbinfo;
    FieldVRDefault fieldVRDefault;
    FieldVRDefaultsView_ViewModel parentViewModel;
    FieldVRDefaults_PickExisting_Selected_View_ViewModel selectedViewModel;

    string fieldName = "";
    public string FieldName
    {
      get
      {
        return fieldName;
      }
      set
      {
        fieldName = value;
        RaisePropertyChanged("FieldName");
      }
    }

    /// <summary>
    /// One row per prescription returned for the field, in the order the manager returns them;
    /// rebuilt by GetExistingMaps.
    /// </summary>
    public BindingList<FieldVRDefaults_PickExisting_Row_View_ViewModel> PreviousReports { get; set; }

    public FieldVRDefaults_PickExisting_Selected_View_ViewModel SelectedViewModel
    {
      get
      {
        return selectedViewModel;
      }
      set
      {
        selectedViewModel = value;
        OnPropertyChanged("SelectedViewModel");
      }
    }

    public FieldVRDefaults_PickExisting_View_ViewModel()
    {
      PreviousReports = new BindingList<FieldVRDefaults_PickExisting_Row_View_ViewModel>();
    }

    public void SetField(CropRecordsApp app, Field field, FieldVRDefaultsView_ViewModel parentViewModel)
    {
      App = app;
      this.@field = field;
      dbinfo = app.NavigationState.dbinfo;
      FieldName = field.FieldName;
      this.parentViewModel = parentViewModel;
      this.HeaderText = $"Pick Map";
      fieldVRDefault = FieldManager.FieldVRDefault(field);
      GetExistingMaps();
    }

    /// <summary>
    /// Clears the list before refilling it, so calling this again does not leave duplicate rows.
    /// Each row gets the same App so it can read the database info.
    /// </summary>
    private void GetExistingMaps()
    {
      ViewModelBase_Manager.ClearBindingList(PreviousReports);
      var previousReports = FieldManager.VariableRatePrescriptions(@field);
      foreach (var row in previousReports)
      {
        FieldVRDefaults_PickExisting_Row_View_ViewModel vm = new FieldVRDefaults_PickExisting_Row_View_ViewModel();
        vm.SetPrescription(App, row);
        PreviousReports.Add(vm);
      }
    }

    CropRecordsWPF.RelayCommand<FieldVRDefaults_PickExisting_Row_View_ViewModel> rowSelectedCommand;
    public CropRecordsWPF.RelayCommand<FieldVRDefaults_PickExisting_Row_View_ViewModel> RowSelectedCommand
    {
      get
      {
        return rowSelectedCommand ??
          (rowSelectedCommand = new CropRecordsWPF.RelayCommand<FieldVRDefaults_PickExisting_Row_View_ViewModel>(RowSelectedAction));
      }
    }

    /// <summary>
    /// The old detail is first replaced with null, which raises a change so bound views drop it.
    /// The new instance is written to the backing field and filled before the second change
    /// notification. As a result, bindings only ever see a fully populated detail view model.
    /// </summary>
    private async Task RowSelectedAction(FieldVRDefaults_PickExisting_Row_View_ViewModel rowViewModel)
    {
      this.SelectedViewModel = null;
      this.selectedViewModel = new FieldVRDefaults_PickExisting_Selected_View_ViewModel();
      selectedViewModel.SetPrescription(App, rowViewModel.variableRatePrescription);
      RaisePropertyChanged("SelectedViewModel");
    }

    CropRecordsWPF.RelayCommand<FieldVRDefaults_PickExisting_Selected_View_ViewModel> useMapCommand;
    public CropRecordsWPF.RelayCommand<FieldVRDefaults_PickExisting_Selected_View_ViewModel> UseMapCommand
    {
      get
      {
        return useMapCommand ??
          (useMapCommand = new CropRecordsWPF.RelayCommand<FieldVRDefaults_PickExisting_Selected_View_ViewModel>(UseMapAction));
      }
    }

    /// <summary>
    /// Set by UseMapAction just before the parent copies the image; it stays null until a map has
    /// been used.
    /// </summary>
    public CropRecordsClientDB.VariableRatePrescription SelectedVariableRatePrescription;

    /// <summary>
    /// The order matters: the selection is recorded and the parent is updated before
    /// CloseParentWindow is called.
    /// </summary>
    private async Task UseMapAction(FieldVRDefaults_PickExisting_Selected_View_ViewModel vm)
    {
      this.SelectedVariableRatePrescription = vm.variableRatePrescription;
      this.parentViewModel.CopyImageFromPrescription(this.SelectedVariableRatePrescription);
      CloseParentWindow();
    }



    /// <summary>
    /// Empties the row list before the base disposal runs.
    /// </summary>
    public override void Dispose()
    {
      ViewModelBase_Manager.ClearBindingList(PreviousReports);

      base.Dispose();
    }
  }
}
