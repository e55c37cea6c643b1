/*
 * Holds the view models for a land-form editor. The land-form types are grouped into four lists:
 * topography, elevation, problematic soils and climatic region. Each list holds one row per type.
 * A row carries the type's identifier and description and a selection flag. Load records the app,
 * its database info and the current land-form text, then appends one row for every type returned
 * by each LandFormType_Manager query. Unlike the picker box rows, these rows' RowSelected setter
 * only raises a change through SetProperty; it does not call back to the parent to change the
 * Landform text.
 */
using DalbeZo.Views.VariableRate.FieldVRDefaults;
using CropRecordsClientDB;
using CropRecordsWPF;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using WF = System.Windows.Forms;

namespace DalbeZo.Views.VariableRate.LandForms
{
 public class LandFormEditor_Row_ViewModel : ViewModelBase
 {
  public string LandFormIdentifier { get => _LandFormIdentifier; set => SetProperty(ref _LandFormIdentifier, value, () => LandFormIdentifier); }
  private string _LandFormIdentifier = "";

  bool _RowSelected;
  public bool RowSelected
  {
   get
   {
    return _RowSelected;
   }
   set
   {
    SetProperty(ref _RowSelected, value, () => RowSelected);
   }
  }

  LandFormEditor_ViewModel _ParentViewModel;

  public string Description { get => _Description; set => SetProperty(ref _Description, value, () => Description); }
  private string _Description = "";

  /// <summary>
  /// Copies the type's identifier and description once; later changes to the type object are not
  /// reflected in the row.
  /// </summary>
  public LandFormEditor_Row_ViewModel(LandFormEditor_ViewModel parentViewModel, LandFormType landFormType)
  {
   _ParentViewModel = parentViewModel;
   LandFormIdentifier = landFormType.Id;
   Description = landFormType.Description;
  }
 }

 public class LandFormEditor_ViewModel : ViewModelBase
 {
  DBInfo dbinfo;

  string landForm = "";
  public string Landform
  {
   get
   {
    return landForm;
   }
   set
   {
    landForm = value;
    RaisePropertyChanged("Landform");
   }
  }

  /// <summary>
  /// The four lists are created empty in the constructor and filled only by Load, one list per
  /// LandFormType_Manager query.
  /// </summary>
  public BindingList<LandFormEditor_Row_ViewModel> LandFormsTopography { get; set; }
  public BindingList<LandFormEditor_Row_ViewModel> LandFormsElevation { get; set; }
  public BindingList<LandFormEditor_Row_ViewModel> LandFormsProblematicSoils { get; set; }
  public BindingList<LandFormEditor_Row_ViewModel> LandFormsClimaticRegion { get; set; }

  public LandFormEditor_ViewModel()
  {
   LandFormsTopography = new BindingList<LandFormEditor_Row_ViewModel>();
   LandFormsElevation = new BindingList<LandFormEditor_Row_ViewModel>();
   LandFormsProblematicSoils = new BindingList<LandFormEditor_Row_ViewModel>();
   LandFormsClimaticRegion = new BindingList<LandFormEditor_Row_ViewModel>();

   Landform = "";
  }

  /// <summary>
  /// Rows are appended without clearing the lists first, so each call to Load adds another full set
  /// of rows to all four lists.
  /// </summary>
  public void Load(CropRecordsApp app, string landForm)
  {
   App = app;
   dbinfo = app.NavigationState.dbinfo;
   Landform = landForm;

   foreach (var landFormType in LandFormType_Manager.TopographyBasedLandFormTypes())
   {
    var row = new LandFormEditor_Row_ViewModel(this, landFormType);
    LandFormsTopography.Add(row);
   }
   foreach (var landFormType in LandFormType_Manager.ElevationBasedLandFormTypes())
   {
    var row = new LandFormEditor_Row_ViewModel(this, landFormType);
    LandFormsElevation.Add(row);
   }
   foreach (var landFormType in LandFormType_Manager.ProblematicSoilsLandFormTypes())
   {
    var row = new LandFormEditor_Row_ViewModel(this, landFormType);
    LandFormsProblematicSoils.Add(row);
   }
   foreach (var landFormType in LandFormType_Manager.ClimaticRegionLandFormTypes())
   {
    var row = new LandFormEditor_Row_ViewModel(this, landFormType);
    LandFormsClimaticRegion.Add(row);
   }
  }

  /// <summary>
  /// Empties all four row lists before the base disposal runs.
  /// </summary>
  public override void Dispose()
  {
   ViewModelBase_Manager.ClearBindingList(LandFormsTopography);
   ViewModelBase_Manager.ClearBindingList(LandFormsElevation);
   ViewModelBase_Manager.ClearBindingList(LandFormsProblematicSoils);
   ViewModelBase_Manager.ClearBindingList(LandFormsClimaticRegion);

   base.Dispose();
  }
 }
}
