/*
 * Provides a drop-down control for picking land-form identifiers, stored as comma-separated text
 * in the Text dependency property. On the first opening of the drop-down, the control builds four
 * sections of checkbox rows, one per land-form category. Each row holds a back-reference to the
 * control through ILandFormModifier. Whenever the drop-down opens, the checkboxes are re-synced
 * from Text. When the user ticks or unticks a row, the row calls AddLandForm or RemoveLandForm.
 * Those methods rewrite Text through LandForm_Helper, and the two-way binding carries the new
 * value back to the bound source. ResetRowSelected lets the code set a checkbox without triggering
 * that write-back.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsClientDB.Models.VariableRate.LandForm;
using CropRecordsWPF;

namespace DalbeZo.Views.VariableRate.LandForms
{
 public class LandFormPickerBox_Row_ViewModel : ViewModelBase
 {
  ILandFormModifier parentVM;

  public string LandFormIdentifier { get => _LandFormIdentifier; set => SetProperty(ref _LandFormIdentifier, value, () => LandFormIdentifier); }
  private string _LandFormIdentifier = "";

  bool _RowSelected;
  public bool RowSelected
  {
   get
   {
    return _RowSelected;
   }
   // A user change updates the parent's Text right away: ticking adds this identifier, unticking
   // removes it. Code that only needs to show a state must use ResetRowSelected instead, or it
   // would rewrite Text.
   set
   {
    _RowSelected = value;
    RaisePropertyChanged("RowSelected");

    if (_RowSelected)
     parentVM.AddLandForm(_LandFormIdentifier);
    else
     parentVM.RemoveLandForm(_LandFormIdentifier);
   }
  }

  public string Description { get => _Description; set => SetProperty(ref _Description, value, () => Description); }
  private string _Description = "";

  public LandFormPickerBox_Row_ViewModel(ILandFormModifier parentVM, LandFormType landFormType)
  {
   this.parentVM = parentVM;
   LandFormIdentifier = landFormType.Id;
   Description = landFormType.Description;
  }

  /// <summary>
  /// Sets the flag and notifies the view without calling the parent, so syncing checkboxes from
  /// Text never changes Text itself.
  /// </summary>
  public void ResetRowSelected(bool selected)
  {
   _RowSelected = selected;
   RaisePropertyChanged("RowSelected");
  }
 }

 public class LandFormPickerBox_Section_ViewModel : ViewModelBase
 {
  public BindingList<LandFormPickerBox_Row_ViewModel> LandFormRows { get; set; }

  public string Description { get => _Description; set => SetProperty(ref _Description, value, () => Description); }
  private string _Description = "";

  public void AddRow(LandFormPickerBox_Row_ViewModel row)
  {
   LandFormRows.Add(row);
  }

  public LandFormPickerBox_Section_ViewModel(string landFormSection)
  {
   Description = landFormSection;
   LandFormRows = new BindingList<LandFormPickerBox_Row_ViewModel>();
  }
 }

 public partial class LandFormsPickerBox : UserControl, INotifyPropertyChanged, ILandFormModifier
 {
  /// <summary>
  /// Raised so the XAML bound to this control picks up the LandFormSections collection after
  /// CreateLandForms fills it.
  /// </summary>
  public event PropertyChangedEventHandler? PropertyChanged;

  /// <summary>
  /// Two-way by default, so a user's tick changes Text here and flows straight back to the bound
  /// source without extra binding setup.
  /// </summary>
  public static readonly DependencyProperty TextProperty =
      DependencyProperty.Register(
          "Text",
          typeof(string),
          typeof(LandFormsPickerBox),
          new FrameworkPropertyMetadata(
              "",
              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
              OnTextChanged));

  public string Text
  {
   get { return (string)GetValue(TextProperty); }
   set { SetValue(TextProperty, value); }
  }

  private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
  {
  }

  /// <summary>
  /// Guards CreateLandForms so the sections are built once per control instance; later openings
  /// reuse the same row view models.
  /// </summary>
  bool LandFormsCreated = false;

  public BindingList<LandFormPickerBox_Section_ViewModel> LandFormSections { get; set; }

  public LandFormsPickerBox()
  {
   InitializeComponent();

   LandFormSections = new BindingList<LandFormPickerBox_Section_ViewModel>();
  }

  /// <summary>
  /// The rows must exist before the popup opens and before their checkboxes are synced. Syncing
  /// runs on every opening, so changes made to Text from outside while the popup was closed are
  /// reflected.
  /// </summary>
  private void ButtonShowDropDown_Click(object sender, RoutedEventArgs e)
  {
   if (!LandFormsCreated)
   {
    CreateLandForms();
    LandFormsCreated = true;
   }
   LandformDropDownPopup.IsOpen = true;
   SetLandFormCheckBoxes();
  }

  /// <summary>
  /// Clears any existing sections, then adds the four categories in a fixed order. Each row points
  /// back to this control, so its ticks edit Text.
  /// </summary>
  private void CreateLandForms()
  {
   ViewModelBase_Manager.ClearBindingList(LandFormSections);

   var section = new LandFormPickerBox_Section_ViewModel("Topography Based");
   foreach (var landFormType in LandFormType_Manager.TopographyBasedLandFormTypes())
   {
    var row = new LandFormPickerBox_Row_ViewModel(this, landFormType);
    section.AddRow(row);
   }
   LandFormSections.Add(section);

   section = new LandFormPickerBox_Section_ViewModel("Elevation Based");
   foreach (var landFormType in LandFormType_Manager.ElevationBasedLandFormTypes())
   {
    var row = new LandFormPickerBox_Row_ViewModel(this, landFormType);
    section.AddRow(row);
   }
   LandFormSections.Add(section);

   section = new LandFormPickerBox_Section_ViewModel("Problematic Soils");
   foreach (var landFormType in LandFormType_Manager.ProblematicSoilsLandFormTypes())
   {
    var row = new LandFormPickerBox_Row_ViewModel(this, landFormType);
    section.AddRow(row);
   }
   LandFormSections.Add(section);

   section = new LandFormPickerBox_Section_ViewModel("Climatic Region");
   foreach (var landFormType in LandFormType_Manager.ClimaticRegionLandFormTypes())
   {
    var row = new LandFormPickerBox_Row_ViewModel(this, landFormType);
    section.AddRow(row);
   }
   LandFormSections.Add(section);

   PropertyChanged(this, new PropertyChangedEventArgs("LandFormSections"));
  }

  /// <summary>
  /// Turn on/off as appropriate the checkboxes next to each landform identifier in the dropdown.
  /// Done when the dropdown is opened.
  /// </summary>
  void SetLandFormCheckBoxes()
  {
   foreach (var section in LandFormSections)
   {
    foreach (var vm in section.LandFormRows)
    {
     vm.ResetRowSelected(false);
    }
   }

   // Each piece is trimmed before comparison, so "3M, 4M" splits into "3M" and " 4M", and both
   // match rows whose identifiers are "3M" and "4M". Every row is first cleared, so identifiers
   // absent from Text end up unticked.
   var zs = Text.Split(',').ToList();  // eg ""   or "3M"  or  "3M,4M"  (always trimmed first)
   foreach (var z in zs)
   {
    var checkbox = z.Trim();

    foreach (var section in LandFormSections)
    {
     foreach (var vm in section.LandFormRows)
     {
      // Matching is exact and case-sensitive; an identifier that appears in several sections ticks
      // every such row.
      if (vm.LandFormIdentifier == checkbox)
      {
       vm.ResetRowSelected(true);
      }
     }
    }
   }
  }

  /// <summary>
  /// Text is written only when the helper returns something different, which avoids redundant
  /// property changes and binding updates when the identifier is already present.
  /// </summary>
  public void AddLandForm(string id)
  {
   var dataIn = Text;
   var dataOut = LandForm_Helper.AddLandFormID(dataIn, id);
   if (dataIn != dataOut)
    Text = dataOut;
  }

  /// <summary>
  /// As with adding, Text is written only if the helper actually changed the string.
  /// </summary>
  public void RemoveLandForm(string id)
  {
   var dataIn = Text;
   var dataOut = LandForm_Helper.RemoveLandFormID(dataIn, id);
   if (dataIn != dataOut)
    Text = dataOut;
  }

 }
}
