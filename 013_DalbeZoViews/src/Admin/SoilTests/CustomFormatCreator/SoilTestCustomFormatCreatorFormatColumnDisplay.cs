/*
 * Backs one column row of the custom soil test format editor with bindable state: the column's raw
 * lab description (a role, or a nutrient/method/unit picked from validator lists) and the target
 * it maps to (a role option, or a nutrient plus one of its database method/unit columns). Changing
 * the raw nutrient rebuilds the method options, which cascades into the unit options and then into
 * automatic matching of a database column. Changing the role/nutrient selection resets the raw
 * nutrient and rebuilds both option sets. Setters raise notifications for dependent properties and
 * call the optional mapping callback so the owner can react. Header colour and status text change
 * only when RevalidateStatus is called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilTest.ImportSoftCoded;
using CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Schema;

namespace DalbeZo.Views.Admin.SoilTests.CustomFormatCreator;

public class SoilTestCustomFormatCreatorFormatColumnDisplay : INotifyPropertyChanged
{
  /// <summary>
  /// Shared static brushes for the header states, so every row hands out the same instances and
  /// HeaderBrush's reference comparison detects real state changes.
  /// </summary>
  private static readonly SolidColorBrush GreenBrush = CreateFrozenBrush(46, 125, 50);   // #2E7D32
  private static readonly SolidColorBrush OrangeBrush = CreateFrozenBrush(204, 122, 0); // #CC7A00
  private static readonly SolidColorBrush RedBrush = CreateFrozenBrush(198, 40, 40);    // #C62828
  private static readonly SolidColorBrush DefaultBrush = CreateFrozenBrush(0, 0, 0);    // #000000
  private static SolidColorBrush CreateFrozenBrush(byte r, byte g, byte b)
  {
    var brush = new SolidColorBrush(Color.FromRgb(r, g, b));
    // A frozen brush can no longer be modified, which lets WPF use one static instance from any
    // thread and skip change tracking.
    brush.Freeze();
    return brush;
  }

  private SolidColorBrush _headerBrush = DefaultBrush;
  /// <summary>
  /// Held by reference, not copied, and exposed unchanged through RoleAndNutrientOptions;
  /// AutoSelectFromRaw searches it.
  /// </summary>
  private readonly List<RoleOrNutrientOption> _allRoleAndNutrientOptions;
  /// <summary>
  /// Invoked after raw method/unit, role/nutrient or method/unit selection changes; RawNutrient's
  /// setter does not call it directly and reaches it only through the cascade it starts.
  /// </summary>
  private readonly Action? _onMappingChanged;
  private RoleOrNutrientOption? _selectedRoleOrNutrient;
  private NutrientMethodUnit? _selectedMethodUnit;
  private string _validationMessage = "";
  private string _statusMessage = "";
  private string _duplicateError = "";

  public string Header { get; set; } = "";
  public string RawRole { get; set; } = "";
  public string RawMapsTo { get; set; } = "";

  private string _selectedRawNutrient = "";
  private string _selectedRawMethod = "";
  private string _selectedRawUnit = "";

  public ObservableCollection<string> RawMethodOptions { get; } = [];
  public ObservableCollection<string> RawUnitOptions { get; } = [];

  public SoilTestCustomFormatCreatorFormatColumnDisplay(List<RoleOrNutrientOption> roleAndNutrientOptions, Action? onMappingChanged = null)
  {
    _allRoleAndNutrientOptions = roleAndNutrientOptions;
    _onMappingChanged = onMappingChanged;
    MethodUnitOptions = [];
  }

  public int Index { get; set; }

  public IEnumerable<string> RawNutrientOptions
  {
    get
    {
      // The "n/a" entry is listed first; UpdateRawMethodOptions and RawDisplay treat it like an
      // empty nutrient. The validator is queried again on every enumeration.
      yield return "n/a";
      foreach (var n in NutrientMethodUnitValidator.Instance.GetNutrients())
        yield return n;
    }
  }

  public string RawNutrient
  {
    get => _selectedRawNutrient;
    set
    {
      if (_selectedRawNutrient != value)
      {
        // A null value is stored as empty, and because null differs from "" even null over an
        // empty value raises the notifications.
        _selectedRawNutrient = value ?? "";
        OnPropertyChanged(nameof(RawNutrient));
        OnPropertyChanged(nameof(RawDisplay));
        // Rebuilding methods may reset RawMethod, which in turn rebuilds the units and attempts
        // the automatic column match.
        UpdateRawMethodOptions();
      }
    }
  }

  public string RawMethod
  {
    get => _selectedRawMethod;
    set
    {
      if (_selectedRawMethod != value)
      {
        _selectedRawMethod = value ?? "";
        OnPropertyChanged(nameof(RawMethod));
        OnPropertyChanged(nameof(RawDisplay));
        UpdateRawUnitOptions();
        // Units are rebuilt before matching, so a unit that does not belong to the new method has
        // already been replaced by the first valid one when FindMatch runs.
        TryAutoUpdateMethodUnit();
        _onMappingChanged?.Invoke();
      }
    }
  }

  public string RawUnit
  {
    get => _selectedRawUnit;
    set
    {
      if (_selectedRawUnit != value)
      {
        _selectedRawUnit = value ?? "";
        OnPropertyChanged(nameof(RawUnit));
        OnPropertyChanged(nameof(RawDisplay));
        TryAutoUpdateMethodUnit();
        _onMappingChanged?.Invoke();
      }
    }
  }

  private void UpdateRawMethodOptions()
  {
    RawMethodOptions.Clear();

    if (!string.IsNullOrEmpty(_selectedRawNutrient) && _selectedRawNutrient != "n/a")
    {
      var methods = NutrientMethodUnitValidator.Instance.GetMethodsForNutrient(_selectedRawNutrient);
      foreach (var m in methods)
        RawMethodOptions.Add(m);
    }

    // A method still offered is kept; otherwise the first option, or empty when there are none, is
    // assigned through the setter so the unit cascade runs.
    if (!RawMethodOptions.Contains(_selectedRawMethod))
      RawMethod = RawMethodOptions.FirstOrDefault() ?? "";
    else
      // Ensure units are populated even when method was already selected
      UpdateRawUnitOptions();

    OnPropertyChanged(nameof(HasRawMethodOptions));
  }

  private void UpdateRawUnitOptions()
  {
    RawUnitOptions.Clear();

    if (!string.IsNullOrEmpty(_selectedRawNutrient) && !string.IsNullOrEmpty(_selectedRawMethod))
    {
      var units = NutrientMethodUnitValidator.Instance.GetUnitsFor(_selectedRawNutrient, _selectedRawMethod);
      foreach (var u in units)
        RawUnitOptions.Add(u);
    }

    // Keeps the current unit if still offered, else assigns the first unit or empty through the
    // setter, which re-runs matching and the mapping callback.
    if (!RawUnitOptions.Contains(_selectedRawUnit))
      RawUnit = RawUnitOptions.FirstOrDefault() ?? "";

    OnPropertyChanged(nameof(HasRawUnitOptions));
  }

  public bool HasRawMethodOptions => RawMethodOptions.Count > 0;
  public bool HasRawUnitOptions => RawUnitOptions.Count > 0;

  /// <summary>
  /// Chooses the database method/unit option whose column FindMatch returns for the selected
  /// nutrient and raw method/unit. A role, an empty option list or an empty raw method leaves
  /// everything unchanged, and when the match is already selected the validation message is left as
  /// it was.
  /// </summary>
  private void TryAutoUpdateMethodUnit()
  {
    if (_selectedRoleOrNutrient is null || _selectedRoleOrNutrient.IsRole)
      return;

    if (MethodUnitOptions.Count == 0 || string.IsNullOrEmpty(_selectedRawMethod))
      return;

    var dbColumn = SoilTestDBColumnParser.FindMatch(_selectedRoleOrNutrient.Value, _selectedRawMethod, _selectedRawUnit);

    if (dbColumn is not null)
    {
      var matchingMethodUnit = MethodUnitOptions.FirstOrDefault(mu => mu.Column == dbColumn);
      if (matchingMethodUnit is not null && _selectedMethodUnit != matchingMethodUnit)
      {
        // The field is set directly, so no mapping callback fires here; the setters that call this
        // method invoke it themselves.
        _selectedMethodUnit = matchingMethodUnit;
        OnPropertyChanged(nameof(SelectedMethodUnit));
        OnPropertyChanged(nameof(MappedColumn));
        // Example: raw A/ppm matched to an option with method B and unit mg/kg gives "Mapped:
        // A/ppm -> B/mg/kg", while an exact method and unit pair clears the message.
        ValidationMessage = matchingMethodUnit.Method == _selectedRawMethod && matchingMethodUnit.Unit == _selectedRawUnit
          ? ""
          : $"Mapped: {_selectedRawMethod}/{_selectedRawUnit} -> {matchingMethodUnit.Method}/{matchingMethodUnit.Unit}";
      }
    }
    else
    {
      // No match - user must manually select
      ValidationMessage = $"No match: {_selectedRawMethod}/{_selectedRawUnit}";
    }
  }

  /// <summary>
  /// A raw role wins over any nutrient: RawRole "SampleName" shows "[SampleName]"; with no role, an
  /// empty or "n/a" nutrient shows "(n/a)".
  /// </summary>
  public string RawDisplay
  {
    get
    {
      if (!string.IsNullOrEmpty(RawRole))
        return $"[{RawRole}]";
      if (string.IsNullOrEmpty(RawNutrient) || RawNutrient == "n/a")
        return "(n/a)";
      return $"{RawNutrient} / {RawMethod} / {RawUnit}";
    }
  }

  public List<RoleOrNutrientOption> RoleAndNutrientOptions => _allRoleAndNutrientOptions;

  public ObservableCollection<NutrientMethodUnit> MethodUnitOptions { get; }

  public RoleOrNutrientOption? SelectedRoleOrNutrient
  {
    get => _selectedRoleOrNutrient;
    set
    {
      if (_selectedRoleOrNutrient != value)
      {
        _selectedRoleOrNutrient = value;
        OnPropertyChanged(nameof(SelectedRoleOrNutrient));
        OnPropertyChanged(nameof(IsNutrientSelected));
        OnPropertyChanged(nameof(MappedColumn));
        // When a role is selected, reset raw nutrient so no stale nutrient is shown
        if (_selectedRoleOrNutrient is null || _selectedRoleOrNutrient.IsRole)
        {
          _selectedRawNutrient = "n/a";
        }
        else
        {
          // Non-role: ensure raw nutrient matches what was selected in dropdown
          _selectedRawNutrient = _selectedRoleOrNutrient.Value;
        }
        // The field was set directly, bypassing RawNutrient's setter, so its notifications are
        // raised here by hand.
        OnPropertyChanged(nameof(RawNutrient));
        OnPropertyChanged(nameof(RawDisplay));
        // Order matters: method/unit options are rebuilt after the raw lists and default to their
        // first entry, and only then does TryAutoUpdateMethodUnit replace that default with the
        // column matching the raw method and unit.
        UpdateRawMethodOptions();
        UpdateMethodUnitOptions();
        TryAutoUpdateMethodUnit();
        _onMappingChanged?.Invoke();
      }
    }
  }

  public bool IsNutrientSelected => _selectedRoleOrNutrient is not null && !_selectedRoleOrNutrient.IsRole;

  public NutrientMethodUnit? SelectedMethodUnit
  {
    get => _selectedMethodUnit;
    set
    {
      if (_selectedMethodUnit != value)
      {
        _selectedMethodUnit = value;
        OnPropertyChanged(nameof(SelectedMethodUnit));
        OnPropertyChanged(nameof(MappedColumn));
        _onMappingChanged?.Invoke();
      }
    }
  }

  /// <summary>
  /// Empty with no selection, the role's value for a role, the selected column as text for a
  /// nutrient, or "?" when a nutrient has no method/unit chosen.
  /// </summary>
  public string MappedColumn
  {
    get
    {
      if (_selectedRoleOrNutrient is null)
        return "";
      if (_selectedRoleOrNutrient.IsRole)
        return _selectedRoleOrNutrient.Value;
      return _selectedMethodUnit?.Column.ToString() ?? "?";
    }
  }

  public string ValidationMessage
  {
    get => _validationMessage;
    set
    {
      if (_validationMessage != value)
      {
        _validationMessage = value;
        OnPropertyChanged(nameof(ValidationMessage));
        OnPropertyChanged(nameof(HasValidationWarning));
      }
    }
  }

  public bool HasValidationWarning => !string.IsNullOrEmpty(_validationMessage);

  public string DuplicateError
  {
    get => _duplicateError;
    set
    {
      if (_duplicateError != value)
      {
        _duplicateError = value;
        OnPropertyChanged(nameof(DuplicateError));
        OnPropertyChanged(nameof(HasDuplicateError));
      }
    }
  }

  public bool HasDuplicateError => !string.IsNullOrEmpty(_duplicateError);

  public SolidColorBrush HeaderBrush
  {
    get => _headerBrush;
    private set
    {
      if (_headerBrush != value)
      {
        _headerBrush = value;
        OnPropertyChanged(nameof(HeaderBrush));
      }
    }
  }

  public string StatusMessage
  {
    get => _statusMessage;
    private set
    {
      if (_statusMessage != value)
      {
        _statusMessage = value;
        OnPropertyChanged(nameof(StatusMessage));
      }
    }
  }

  /// <summary>
  /// Sets the mapping from the raw description: first a role option equal to RawRole ignoring case,
  /// otherwise a nutrient option equal to RawNutrient. An unmatched role falls through to the
  /// nutrient attempt, and nothing is selected when neither matches.
  /// </summary>
  public void AutoSelectFromRaw()
  {
    // Try to select role first
    if (!string.IsNullOrEmpty(RawRole))
    {
      var roleOption = _allRoleAndNutrientOptions.FirstOrDefault(o =>
          o.IsRole && string.Equals(o.Value, RawRole, StringComparison.OrdinalIgnoreCase));
      if (roleOption is not null)
      {
        SelectedRoleOrNutrient = roleOption;
        return;
      }

      // Try known role names
      var roleAliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
      {
        ["NotImported"] = "NotImported",
        ["SampleName"] = "SampleName",
        ["LabNumber"] = "LabNumber",
        ["SampleDepth"] = "SampleDepth",
        ["SampleDepthStart"] = "SampleDepthStart",
        ["SampleDepthEnd"] = "SampleDepthEnd",
        ["SamplingDate"] = "SamplingDate"
      };
      if (roleAliases.TryGetValue(RawRole, out var mappedRole))
      {
        var roleOption2 = _allRoleAndNutrientOptions.FirstOrDefault(o =>
                  o.IsRole && string.Equals(o.Value, mappedRole, StringComparison.OrdinalIgnoreCase));
        if (roleOption2 is not null)
        {
          SelectedRoleOrNutrient = roleOption2;
          return;
        }
      }
    }

    // Try to match nutrient directly
    if (!string.IsNullOrEmpty(RawNutrient))
    {
      var nutrientOption = _allRoleAndNutrientOptions.FirstOrDefault(o =>
          !o.IsRole && string.Equals(o.Value, RawNutrient, StringComparison.OrdinalIgnoreCase));
      if (nutrientOption is not null)
      {
        // The setter overwrites RawNutrient with the option's value and already fills
        // MethodUnitOptions and auto-matches, so the code below works with those refreshed values.
        SelectedRoleOrNutrient = nutrientOption;

        // Also select matching method unit if possible
        if (MethodUnitOptions.Count > 0 && !string.IsNullOrEmpty(RawMethod))
        {
          // Unlike TryAutoUpdateMethodUnit, a failed match here clears the selection instead of
          // keeping the first option, so the row needs a manual choice.
          var dbColumn = SoilTestDBColumnParser.FindMatch(RawNutrient, RawMethod, RawUnit);
          if (dbColumn is not null)
          {
            var methodUnit = MethodUnitOptions.FirstOrDefault(mu => mu.Column == dbColumn);
            if (methodUnit is not null)
            {
              SelectedMethodUnit = methodUnit;
              // Show warning if the selected method/unit doesn't match raw values exactly
              ValidationMessage = methodUnit.Method == RawMethod && methodUnit.Unit == RawUnit
                  ? ""
                  : $"Mapped: {RawMethod}/{RawUnit} -> {methodUnit.Method}/{methodUnit.Unit}";
            }
          }
          else
          {
            // No match - must manually select (don't auto-select wrong unit)
            SelectedMethodUnit = null;
            ValidationMessage = $"NO MATCH: {RawMethod}/{RawUnit} - select manually";
          }
        }
      }
      else
      {
        // Nutrient not found in enum at all
        ValidationMessage = $"Nutrient '{RawNutrient}' not found in enum";
      }
    }
  }

  /// <summary>
  /// The field is cleared without notification so the next assignment through SelectedMethodUnit
  /// always counts as a change and fires its events and callback; the final notification covers a
  /// nutrient with no options, where the selection stays null.
  /// </summary>
  private void UpdateMethodUnitOptions()
  {
    MethodUnitOptions.Clear();
    _selectedMethodUnit = null;

    if (_selectedRoleOrNutrient is not null && !_selectedRoleOrNutrient.IsRole)
    {
      var options = SoilTestDBColumnParser.GetOptionsForNutrient(_selectedRoleOrNutrient.Value);
      foreach (var opt in options)
        MethodUnitOptions.Add(opt);

      if (MethodUnitOptions.Count > 0)
        SelectedMethodUnit = MethodUnitOptions[0];
    }

    OnPropertyChanged(nameof(SelectedMethodUnit));
  }

  /// <summary>
  /// Re-evaluates header color and status message based on current state.
  /// Used when DuplicateError changes after initial setup.
  /// </summary>
  public void RevalidateStatus()
  {
    // Checks run in priority order and stop at the first hit: duplicate error, missing selection,
    // role state, missing method/unit, then unknown raw values. No setter in this class calls this
    // method, so colour and status stay as they were until it is called.
    if (!string.IsNullOrEmpty(_duplicateError))
    {
      HeaderBrush = RedBrush;
      StatusMessage = _duplicateError;
      return;
    }

    if (_selectedRoleOrNutrient is null)
    {
      HeaderBrush = RedBrush;
      StatusMessage = "No selection";
      return;
    }

    if (_selectedRoleOrNutrient.IsRole)
    {
      // Role mapping (SampleName, SampleDepth, etc.)
      // Orange border if NotImported (warning state)
      if (_selectedRoleOrNutrient.Value == "NotImported")
      {
        HeaderBrush = OrangeBrush;
        StatusMessage = "Not imported";
      }
      else
      {
        HeaderBrush = GreenBrush;
        StatusMessage = "";
      }
      return;
    }

    // Nutrient mapping validation
    if (_selectedMethodUnit is null)
    {
      HeaderBrush = RedBrush;
      StatusMessage = "Select method/unit";
      return;
    }

    // Example: raw method "unk" and unit "UNK" both match case-insensitively, giving orange with
    // "Unknown method, Unknown unit"; with a method/unit chosen and neither unknown the header
    // turns green.
    var warnings = new List<string>();

    // Check for "Unknown" method or unit
    if (string.Equals(_selectedRawMethod, "UNK", StringComparison.OrdinalIgnoreCase))
      warnings.Add("Unknown method");
    if (string.Equals(_selectedRawUnit, "UNK", StringComparison.OrdinalIgnoreCase))
      warnings.Add("Unknown unit");
    if (warnings.Count > 0)
    {
      HeaderBrush = OrangeBrush;
      StatusMessage = string.Join(", ", warnings);
      return;
    }

    HeaderBrush = GreenBrush;
    StatusMessage = "";
  }

  public event PropertyChangedEventHandler? PropertyChanged;
  /// <summary>
  /// Every call in this class passes a name explicitly, because setters also notify dependent
  /// properties; CallerMemberName only supplies the caller's name when none is given.
  /// </summary>
  protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
      => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
