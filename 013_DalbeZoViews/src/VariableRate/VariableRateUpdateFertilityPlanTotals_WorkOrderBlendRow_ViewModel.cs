/*
 * Holds one editable rate for either a field work order blend or a field work order fertilizer.
 * One of the two Set methods copies in the record's ID, rate text, unit and display name. It also
 * sets OriginalRate to the loaded text, so the row starts unchanged. Each later Rate edit asks the
 * parent page view model to recheck all rows. The parent compares Rate with OriginalRate and uses
 * the stored ID when writing.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.VariableRate;

[SRDITransient]
public class VariableRateUpdateFertilityPlanTotals_WorkOrderBlendRow_ViewModel : ViewModelBase
{
    /// <summary>
    /// Weak, so the row does not keep the page alive; it starts with no target, so edits made
    /// before a Set method runs do nothing.
    /// </summary>
    private readonly WeakReference<VariableRateUpdateFertilityPlanTotals_ViewModel> _parent = new(null);
    public Guid FieldWorkOrderBlendID { get; set; } = Guid.Empty;
    public Guid FieldWorkOrderFertilizerID { get; set; } = Guid.Empty;
    private string _blendName = "";

    public string BlendName
    {
        get => _blendName;
        set
        {
            _blendName = value;
            RaisePropertyChanged("BlendName");
        }
    }

    private string _rate = "";

    public string Rate
    {
        get => _rate;
        set
        {
            _rate = value;
            RaisePropertyChanged("Rate");
            CheckForUnSavedChanges();
        }
    }

    private string _originalRate = "";

    public string OriginalRate
    {
        get => _originalRate;
        set
        {
            _originalRate = value;
            RaisePropertyChanged("OriginalRate");
        }
    }

    private string _rateUnit = "";

    public string RateUnit
    {
        get => _rateUnit;
        set
        {
            _rateUnit = value;
            RaisePropertyChanged("RateUnit");
        }
    }

    public override Type WPFViewType()
    {
        return typeof(VariableRateUpdateFertilityPlanTotals_View);
    }

    public void SetFieldWorkOrderBlend(CropRecordsApp app, FieldWorkOrderBlend fieldWorkOrderBlend,
        VariableRateUpdateFertilityPlanTotals_ViewModel parent)
    {
        App = app;

        FieldWorkOrderBlendID = fieldWorkOrderBlend.FieldWorkOrderBlendID;
        // Written to the field so the Rate setter's check does not run mid-load; the format
        // "0.###" turns 2.5 into "2.5" and 0.12345 into "0.123".
        _rate = fieldWorkOrderBlend.Rate.ToString("0.###");
        RaisePropertyChanged("Rate");
        OriginalRate = Rate;
        RateUnit = fieldWorkOrderBlend.RateUnit;
        BlendName = fieldWorkOrderBlend.Blend.Description;

        _parent.SetTarget(parent);
    }

    public void SetFieldWorkOrderFertilizer(CropRecordsApp app,FieldWorkOrderFertilizer fieldWorkOrderFertilizer,
        VariableRateUpdateFertilityPlanTotals_ViewModel parent)
    {
        App = app;

        FieldWorkOrderFertilizerID = fieldWorkOrderFertilizer.FieldWorkOrderFertilizerID;
        _rate = fieldWorkOrderFertilizer.Rate.ToString("0.###");
        RaisePropertyChanged("Rate");
        OriginalRate = Rate;
        RateUnit = fieldWorkOrderFertilizer.RateUnit;
        BlendName = fieldWorkOrderFertilizer.Fertilizer.FertilizerName;

        _parent.SetTarget(parent);
    }

    public void CheckForUnSavedChanges()
    {
        if (!_parent.TryGetTarget(out var parent))
        {
            return;
        }

        parent.CheckForUnSavedChanges();
    }
}
