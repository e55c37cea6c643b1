/*
 * Loads a variable rate prescription's product names and averages, then builds two lists of
 * editable rate rows. The first list holds the blends and fertilizers from the fertility plans
 * linked to the prescription's crop planting, grouped into one row per plan. The second holds the
 * blends and fertilizers on the prescription's field work order. SetVariableRatePrescription must
 * run first, because it stores the prescription that RefreshData and every loader read. Each row
 * keeps its loaded rate text in OriginalRate, and Save is enabled while any row's Rate text
 * differs from it. ApplyCommand writes only those differing rates before closing; CancelCommand
 * closes without writing.
 */
using System.ComponentModel;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.VariableRate;

/// <remarks>
/// This page is used to update totals / rates of fertilizer products included on a VRMR's fertilizer plan
/// AND totals / rates on any products added to the work order.
/// THis is driven off the fertilizer plan or the work order.
/// So, the totals shown here may differ from those on the fertility plan
/// because changes may have been made to the work order or the fertility plan since this VRMR was generated /  sent.
/// <br />
/// User has the option to make changes to some of the rates.
/// Whenever they change, the save button is enabled so the changes can be saved.
/// </remarks>
[SRDITransient]
public class VariableRateUpdateFertilityPlanTotals_ViewModel : ViewModelBase
{
    private readonly IServiceProvider _serviceProvider;
    private readonly CRDataContext _crDataContext;
    /// <summary>
    /// Null until SetVariableRatePrescription runs; RefreshData stops after the prescription loader
    /// while it is null, so the later loaders can read it without checks.
    /// </summary>
    private VariableRatePrescription? _variableRatePrescription;
    /// <summary>
    /// Filled only from version-one prescription data; entries 0 to 4 feed Product1 to Product5 and
    /// AverageP1 to AverageP5.
    /// </summary>
    private VRMRProduct[]? _variableRateProducts;
    private double[]? _variableRateProductAverages;

    /// <summary>
    /// The loader writes these fields directly rather than through the setters, so the setters'
    /// change check does not run during a load.
    /// </summary>
    private string _averageP1;
    private string _averageP2;
    private string _averageP3;
    private string _averageP4;
    private string _averageP5;

    private string _product1;
    private string _product2;
    private string _product3;
    private string _product4;
    private string _product5;

    /// <summary>
    /// True while at least one row's Rate text differs from its OriginalRate;
    /// CheckForUnSavedChanges recomputes it.
    /// </summary>
    private bool _saveButtonEnabled;

    public VariableRateUpdateFertilityPlanTotals_ViewModel(IServiceProvider serviceProvider,
        CRDataContext crDataContext)
    {
        _serviceProvider = serviceProvider;
        _crDataContext = crDataContext;

        // Created empty so bindings and the change checks can iterate them before any prescription
        // is loaded.
        FieldWorkOrderBlendRows = [];
        FertilityPlanRows = [];

        _averageP1 = "";
        _averageP2 = "";
        _averageP3 = "";
        _averageP4 = "";
        _averageP5 = "";

        _product1 = "";
        _product2 = "";
        _product3 = "";
        _product4 = "";
        _product5 = "";
    }

    /// <summary>
    /// One row per field work order blend and one per field work order fertilizer, filled by
    /// LoadWorkOrderBlendRows.
    /// </summary>
    public BindingList<VariableRateUpdateFertilityPlanTotals_WorkOrderBlendRow_ViewModel> FieldWorkOrderBlendRows
    {
        get;
        set;
    }

    /// <summary>
    /// One row per distinct fertility plan; each row holds the crop planting blend rows for that
    /// plan.
    /// </summary>
    public BindingList<VariableRateUpdateFertilityPlanTotals_FertilityPlanRow_ViewModel> FertilityPlanRows
    {
        get;
        set;
    }

    /// <summary>
    /// The AverageP setters rerun CheckForUnSavedChanges, but that check compares only row rates,
    /// so its result does not depend on these values.
    /// </summary>
    public string AverageP1
    {
        get => _averageP1;
        set
        {
            _averageP1 = value;
            RaisePropertyChanged("AverageP1");
            CheckForUnSavedChanges();
        }
    }

    public string AverageP2
    {
        get => _averageP2;
        set
        {
            _averageP2 = value;
            RaisePropertyChanged("AverageP2");
            CheckForUnSavedChanges();
        }
    }

    public string AverageP3
    {
        get => _averageP3;
        set
        {
            _averageP3 = value;
            RaisePropertyChanged("AverageP3");
            CheckForUnSavedChanges();
        }
    }

    public string AverageP4
    {
        get => _averageP4;
        set
        {
            _averageP4 = value;
            RaisePropertyChanged("AverageP4");
            CheckForUnSavedChanges();
        }
    }

    public string AverageP5
    {
        get => _averageP5;
        set
        {
            _averageP5 = value;
            RaisePropertyChanged("AverageP5");
            CheckForUnSavedChanges();
        }
    }

    /// <summary>
    /// Product1 to Product5 hold the prescription's product names; their setters behave like the
    /// AverageP setters.
    /// </summary>
    public string Product1
    {
        get => _product1;
        set
        {
            _product1 = value;
            RaisePropertyChanged("Product1");
            CheckForUnSavedChanges();
        }
    }

    public string Product2
    {
        get => _product2;
        set
        {
            _product2 = value;
            RaisePropertyChanged("Product2");
            CheckForUnSavedChanges();
        }
    }

    public string Product3
    {
        get => _product3;
        set
        {
            _product3 = value;
            RaisePropertyChanged("Product3");
            CheckForUnSavedChanges();
        }
    }

    public string Product4
    {
        get => _product4;
        set
        {
            _product4 = value;
            RaisePropertyChanged("Product4");
            CheckForUnSavedChanges();
        }
    }

    public string Product5
    {
        get => _product5;
        set
        {
            _product5 = value;
            RaisePropertyChanged("Product5");
            CheckForUnSavedChanges();
        }
    }

    public bool SaveButtonEnabled
    {
        get => _saveButtonEnabled;
        set
        {
            _saveButtonEnabled = value;
            RaisePropertyChanged("SaveButtonEnabled");
        }
    }

    /// <summary>
    /// Set to true by ApplyCommand and to false by CancelCommand just before the window closes, so
    /// it records which command closed it.
    /// </summary>
    public bool Success
    {
        get;
        set;
    }

    public override Type WPFViewType()
    {
        return typeof(VariableRateUpdateFertilityPlanTotals_View);
    }

    /// <remarks>
    /// Called after this VM is created.
    /// </remarks>
    public void SetVariableRatePrescription(CropRecordsApp app, VariableRatePrescription variableRatePrescription)
    {
        // App and the prescription must be set before RefreshData, because the row view models
        // receive App and the loaders read the prescription.
        App = app;
        HeaderText = "Update Product Rates";
        _variableRatePrescription = variableRatePrescription;

        RefreshData();
    }

    /// <summary>
    /// Rebuilds the view from the stored prescription in a fixed order: header values first, then
    /// fertility plan rows, then work order rows. The new rows read their rates from the stored
    /// records again.
    /// </summary>
    public void RefreshData()
    {
        // A false result means no prescription is stored, and the fertility plan loader
        // dereferences it without a null check, so loading must stop here.
        if (!LoadPrescriptionAveragesAndProducts())
        {
            return;
        }

        LoadTheFertilityPlanCropPlantings();

        LoadWorkOrderBlendRows();
    }

    private void LoadTheFertilityPlanCropPlantings()
    {
        // GetExistingOrNewFertilityPlanRow searches this list, so any row left in it from an
        // earlier load would be reused rather than recreated.
        ViewModelBase_Manager.ClearBindingList(FertilityPlanRows);

        // Several links to the same fertility plan all add their blend rows under that plan's
        // single row.
        var fpcps =
            CropPlantingManager.FertilityPlanCropPlantings(_variableRatePrescription.CropPlanting);

        foreach (var oneFertilityPlanCropPlanting in fpcps)
        {
            LoadOneFertilityPlanCropPlanting(oneFertilityPlanCropPlanting);
        }
    }

    private void LoadOneFertilityPlanCropPlanting(FertilityPlanCropPlanting
        fertilityPlanCropPlanting)
    {
        var fertilityPlan = fertilityPlanCropPlanting.FertilityPlan;
        // Each blend entry of the plan is loaded separately; an entry that names neither a blend
        // nor a fertilizer adds no row.
        var blends = FertilityPlan_Manager.FertilityPlanBlends(fertilityPlan);
        foreach (var fertilityPlanBlend in blends)
        {
            LoadOneFertilityPlanBlend(fertilityPlanCropPlanting, fertilityPlanBlend, fertilityPlan);
        }
    }

    private void LoadOneFertilityPlanBlend(FertilityPlanCropPlanting fertilityPlanCropPlanting,
        FertilityPlanBlend fertilityPlanBlend, FertilityPlan fertilityPlan)
    {
        // BlendID is tested first, so an entry with both IDs set is treated as a blend and its
        // FertilizerID is ignored.
        if (fertilityPlanBlend.BlendID != Guid.Empty)
        {
            LoadOneAFertilityPlanBlendWhereItsABlend(fertilityPlanCropPlanting, fertilityPlanBlend,
                fertilityPlan);
            return;
        }

        if (fertilityPlanBlend.FertilizerID != Guid.Empty)
        {
            LoadOnFertilityPlanBlendWhereItsAFertilizer(fertilityPlanCropPlanting, fertilityPlanBlend,
                fertilityPlan);
        }
    }

    /// <summary>
    /// Prefers the crop planting's own blend record for this fertilizer and application period.
    /// When no such record exists, the row is built from the plan entry instead.
    /// </summary>
    private void LoadOnFertilityPlanBlendWhereItsAFertilizer(FertilityPlanCropPlanting fertilityPlanCropPlanting,
        FertilityPlanBlend blend, FertilityPlan fertilityPlan)
    {
        var realBlends = FertilityPlanCropPlanting_Manager.FertilityPlanCropPlantingBlends_ForFertilizer(
            fertilityPlanCropPlanting, blend.FertilizerID, blend.ApplicationPeriod);

        if (realBlends.Count > 0)
        {
            // Only the first match gets a row; any further records for the same fertilizer and
            // period are ignored.
            var plantingBlend = realBlends[0];

            var blendRow = _serviceProvider.GetRequiredService<VariableRateUpdateFertilityPlanTotals_CropPlantingBlendRow_ViewModel>();
            // The fertilizer variants also receive the prescription; the blend variants do not.
            blendRow.SetFertilityPlanCropPlantingBlend_ForFertilizer(App, fertilityPlan,
                _variableRatePrescription,
                plantingBlend);
            AddFertilityPlanBlendRow(blendRow, fertilityPlan);
            return;
        }

        var blendRow2 = _serviceProvider.GetRequiredService<VariableRateUpdateFertilityPlanTotals_CropPlantingBlendRow_ViewModel>();
        blendRow2.SetFertilityPlanBlend_ForFertilizer(App, fertilityPlan,
            _variableRatePrescription,
            fertilityPlanCropPlanting,
            blend);
        AddFertilityPlanBlendRow(blendRow2, fertilityPlan);
    }

    /// <summary>
    /// Places a blend row under the row for its fertility plan, creating that plan row on first
    /// use, and points the blend row's Parent at the plan row.
    /// </summary>
    private void AddFertilityPlanBlendRow(VariableRateUpdateFertilityPlanTotals_CropPlantingBlendRow_ViewModel
        blendRow,
        FertilityPlan fertilityPlan)
    {
        var planRow = GetExistingOrNewFertilityPlanRow(fertilityPlan);

        blendRow.Parent.SetTarget(planRow);

        planRow.FertilityPlanCropPlantingBlendRows.Add(blendRow);
    }

    private VariableRateUpdateFertilityPlanTotals_FertilityPlanRow_ViewModel
        GetExistingOrNewFertilityPlanRow(
            FertilityPlan fertilityPlan)
    {
        // Linear search by FertilityPlanID. For example, a plan with three blend entries gets one
        // plan row: it is created for the first entry and reused for the next two.
        var existing = FertilityPlanRows.FirstOrDefault(t =>
            t.FertilityPlanID == fertilityPlan.FertilityPlanID);

        if (existing != null)
        {
            return existing;
        }

        var newBlendRow = _serviceProvider.GetRequiredService<VariableRateUpdateFertilityPlanTotals_FertilityPlanRow_ViewModel>();
        newBlendRow.SetFertilityPlan(App, fertilityPlan, this);

        FertilityPlanRows.Add(newBlendRow);

        return newBlendRow;
    }

    /// <summary>
    /// Works like the fertilizer case but matches on BlendID and application period: the first
    /// existing crop planting blend record wins, otherwise the plan entry is used.
    /// </summary>
    private void LoadOneAFertilityPlanBlendWhereItsABlend(FertilityPlanCropPlanting fertilityPlanCropPlanting,
        FertilityPlanBlend blend,
        FertilityPlan fertilityPlan)
    {
        var realBlends = FertilityPlanCropPlanting_Manager.FertilityPlanCropPlantingBlends_ForBlend(
            fertilityPlanCropPlanting,
            blend.BlendID,
            blend.ApplicationPeriod);

        if (realBlends.Count > 0)
        {
            var plantingBlend = realBlends[0];

            var newBlendRow = _serviceProvider.GetRequiredService<VariableRateUpdateFertilityPlanTotals_CropPlantingBlendRow_ViewModel>();
            newBlendRow.SetFertilityPlanCropPlantingBlend_ForBlend(App, fertilityPlan, plantingBlend);
            AddFertilityPlanBlendRow(newBlendRow, fertilityPlan);
        }
        else
        {
            var newBlendRow = _serviceProvider.GetRequiredService<VariableRateUpdateFertilityPlanTotals_CropPlantingBlendRow_ViewModel>();
            newBlendRow.SetFertilityPlanBlend_ForBlend(App, fertilityPlan, fertilityPlanCropPlanting,
                blend);
            AddFertilityPlanBlendRow(newBlendRow, fertilityPlan);
        }
    }

    /// <summary>
    /// Blanks the ten header fields and notifies the bindings first, so values from an earlier
    /// prescription disappear even when loading stops early. Returns false only when no
    /// prescription is stored. Data in any form other than version one leaves the fields blank but
    /// still returns true, so the row loaders still run.
    /// </summary>
    private bool LoadPrescriptionAveragesAndProducts()
    {
        _averageP1 = "";
        _averageP2 = "";
        _averageP3 = "";
        _averageP4 = "";
        _averageP5 = "";

        _product1 = "";
        _product2 = "";
        _product3 = "";
        _product4 = "";
        _product5 = "";

        RaisePropertyChanged("AverageP1");
        RaisePropertyChanged("AverageP2");
        RaisePropertyChanged("AverageP3");
        RaisePropertyChanged("AverageP4");
        RaisePropertyChanged("AverageP5");

        RaisePropertyChanged("Product1");
        RaisePropertyChanged("Product2");
        RaisePropertyChanged("Product3");
        RaisePropertyChanged("Product4");
        RaisePropertyChanged("Product5");

        if (_variableRatePrescription == null)
        {
            return false;
        }

        var data = _variableRatePrescription.ToData();

        if (data is VariableRatePrescription_Data_V1 dataV1)
        {
            // Indexes 0 to 4 are read from both arrays, so version-one data must carry at least
            // five products and five averages.
            _variableRateProducts = dataV1.Products;
            _variableRateProductAverages = dataV1.ProductAverages;

            _product1 = _variableRateProducts[0].ProductName;
            _product2 = _variableRateProducts[1].ProductName;
            _product3 = _variableRateProducts[2].ProductName;
            _product4 = _variableRateProducts[3].ProductName;
            _product5 = _variableRateProducts[4].ProductName;

            // The format "0.#" keeps at most one decimal and drops a trailing zero: 12.34 becomes
            // "12.3", 12.0 becomes "12", and 0.04 becomes "0".
            _averageP1 = _variableRateProductAverages[0].ToString("0.#");
            _averageP2 = _variableRateProductAverages[1].ToString("0.#");
            _averageP3 = _variableRateProductAverages[2].ToString("0.#");
            _averageP4 = _variableRateProductAverages[3].ToString("0.#");
            _averageP5 = _variableRateProductAverages[4].ToString("0.#");

            // Notified again because the fields were assigned directly, bypassing the setters.
            RaisePropertyChanged("AverageP1");
            RaisePropertyChanged("AverageP2");
            RaisePropertyChanged("AverageP3");
            RaisePropertyChanged("AverageP4");
            RaisePropertyChanged("AverageP5");

            RaisePropertyChanged("Product1");
            RaisePropertyChanged("Product2");
            RaisePropertyChanged("Product3");
            RaisePropertyChanged("Product4");
            RaisePropertyChanged("Product5");
        }
        return true;
    }

    private void LoadWorkOrderBlendRows()
    {
        ViewModelBase_Manager.ClearBindingList(FieldWorkOrderBlendRows);

        // The null-conditional passes null on to the manager calls when no prescription is stored,
        // although RefreshData does not reach this step in that case.
        var fieldWorkOrder = _variableRatePrescription?.FieldWorkOrder;

        // Within each load, blend rows are appended before fertilizer rows.
        var blends = FieldWorkOrder_Manager.FieldWorkOrderBlends(fieldWorkOrder);

        foreach (var fieldWorkOrderBlend in blends)
        {
            var newBlendRow = _serviceProvider.GetRequiredService<VariableRateUpdateFertilityPlanTotals_WorkOrderBlendRow_ViewModel>();
            // Each row receives this view model so that its Rate edits can call
            // CheckForUnSavedChanges.
            newBlendRow.SetFieldWorkOrderBlend(App, fieldWorkOrderBlend, this);
            FieldWorkOrderBlendRows.Add(newBlendRow);
        }

        var fertilizers = FieldWorkOrder_Manager.FieldWorkOrderFertilizers(fieldWorkOrder);

        foreach (var fieldWorkOrderFertilizer in fertilizers)
        {
            var newBlendRow = _serviceProvider.GetRequiredService<VariableRateUpdateFertilityPlanTotals_WorkOrderBlendRow_ViewModel>();
            newBlendRow.SetFieldWorkOrderFertilizer(App, fieldWorkOrderFertilizer, this);
            FieldWorkOrderBlendRows.Add(newBlendRow);
        }
    }

    public ICommand ApplyCommand
    {
        get
        {
            // A new command object is built on each read. The save runs before Success is set and
            // the window closes.
            return new DelegateCommand(() =>
            {
                SaveChanges();
                Success = true;
                CloseParentWindow();
            });
        }
    }

    public ICommand CancelCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                Success = false;
                CloseParentWindow();
            });
        }
    }

    /// <summary>
    /// Save any changes.
    /// </summary>
    /// <remarks>
    /// returns true if there were any changes.
    /// </remarks>
    private bool SaveChanges()
    {
        // Both results are stored before they are combined, so the work order save runs even when
        // the plan save reports changes; a direct || would skip it.
        bool changesMade1 = SaveFertilityPlanChanges();
        bool changesMade2 = SaveFieldWorkOrderChanges();

        return changesMade1 || changesMade2;
    }

    /// <summary>
    /// A row counts as changed when its Rate text differs from OriginalRate, even if both parse to
    /// the same number. For example, an original "5" edited to "5.0" counts as a change, but the
    /// parsed 5.0 equals the stored rate, so nothing is written.
    /// </summary>
    private bool SaveFieldWorkOrderChanges()
    {
        var changesMade = false;

        foreach (var workOrderBlendRow in FieldWorkOrderBlendRows)
        {
            if (workOrderBlendRow.Rate != workOrderBlendRow.OriginalRate)
            {
                changesMade = true;
                
                // The blend ID is checked before the fertilizer ID; a row with neither ID set
                // still counts as changed but writes nothing.
                if (workOrderBlendRow.FieldWorkOrderBlendID != Guid.Empty)
                {
                    var blend = new FieldWorkOrderBlend(_crDataContext.UserDBInfo, workOrderBlendRow.FieldWorkOrderBlendID);

                    if (blend.ExistsInDatabase)
                    {
                        var rate = 0.0;

                        // Text that does not parse, such as an empty box, leaves the stored rate
                        // untouched, while the row has already counted toward the returned flag.
                        if (double.TryParse(workOrderBlendRow.Rate, out rate))
                        {
                            if (blend.Rate != rate)
                            {
                                blend.Rate = rate;
                                blend.Save();
                            }
                        }
                    }
                }
                else if(workOrderBlendRow.FieldWorkOrderFertilizerID != Guid.Empty)
                {
                    var fertilizer = new FieldWorkOrderFertilizer(_crDataContext.UserDBInfo, workOrderBlendRow.FieldWorkOrderFertilizerID);

                    if (fertilizer.ExistsInDatabase)
                    {
                        var rate = 0.0;

                        if (double.TryParse(workOrderBlendRow.Rate, out rate))
                        {
                            if (fertilizer.Rate != rate)
                            {
                                fertilizer.Rate = rate;
                                fertilizer.Save();
                            }
                        }
                    }
                }
            }
        }
        return changesMade;
    }

    private bool SaveFertilityPlanChanges()
    {
        var changesMade = false;

        foreach (var fertilityPlanRow in FertilityPlanRows)
        {
            foreach (var fertilizerPlanCropPlantingBlendRow in fertilityPlanRow.FertilityPlanCropPlantingBlendRows)
            {
                // The |= operator on bools does not short-circuit, so every row is saved even
                // after an earlier row reports a change.
                changesMade |=
                    SaveFertilityPlanChangesForOneCropPlantingBlendRow(fertilizerPlanCropPlantingBlendRow);
            }
        }

        return changesMade;
    }

    /// <summary>
    /// Returns true whenever the row's Rate text differs from OriginalRate, whether or not anything
    /// is written. When the texts are equal it returns false at once, without touching the
    /// database.
    /// </summary>
    private bool SaveFertilityPlanChangesForOneCropPlantingBlendRow(
        VariableRateUpdateFertilityPlanTotals_CropPlantingBlendRow_ViewModel fertilityplancropplantingblendrow)
    {
        if (fertilityplancropplantingblendrow.Rate == fertilityplancropplantingblendrow.OriginalRate)
        {
            return false;
        }

        // Built from the row's FertilityPlanCropPlantingBlendID. ExistsInDatabase then decides
        // between updating that record and creating a new one with the same ID.
        var fertilityPlanCropPlantingBlend = new FertilityPlanCropPlantingBlend(_crDataContext.UserDBInfo, fertilityplancropplantingblendrow.FertilityPlanCropPlantingBlendID);

        if (fertilityPlanCropPlantingBlend.ExistsInDatabase)
        {
            var rate = 0.0;

            if (double.TryParse(fertilityplancropplantingblendrow.Rate, out rate))
            {
                if (fertilityPlanCropPlantingBlend.Rate != rate)
                {
                    fertilityPlanCropPlantingBlend.Rate = rate;
                    fertilityPlanCropPlantingBlend.Save();
                }
            }
        }
        else
        {
            // Creation path: unparsable text leaves rate at 0.0, and a zero rate creates no
            // record. For example, entering "0" or "abc" for a missing record writes nothing.
            var rate = 0.0;

            if (double.TryParse(fertilityplancropplantingblendrow.Rate, out rate))
            {
                fertilityPlanCropPlantingBlend.Rate = rate;
            }

            if (rate != 0.0)
            {
                fertilityPlanCropPlantingBlend.FertilityPlanCropPlantingBlendID =
                    fertilityplancropplantingblendrow.FertilityPlanCropPlantingBlendID;
                fertilityPlanCropPlantingBlend.FertilityPlanCropPlantingID =
                    fertilityplancropplantingblendrow.FertilityPlanCropPlantingID;
                fertilityPlanCropPlantingBlend.BlendID = fertilityplancropplantingblendrow.BlendID;
                fertilityPlanCropPlantingBlend.FertilizerID = fertilityplancropplantingblendrow.FertilizerID;
                fertilityPlanCropPlantingBlend.RateUnit = fertilityplancropplantingblendrow.RateUnit;

                // A new record starts with a zero total and a blank total unit; only the rate and
                // the identifying fields come from the row.
                fertilityPlanCropPlantingBlend.TotalQuantityOfProduct = 0.0;
                fertilityPlanCropPlantingBlend.TotalQuantityUnit= "";

                fertilityPlanCropPlantingBlend.ApplicationPeriod =
                    fertilityplancropplantingblendrow.ApplicationPeriod;

                fertilityPlanCropPlantingBlend.Save();
            }
        }

        return true;
    }

    /// <summary>
    /// Work order rows call this from their Rate setter, and this class's header setters call it
    /// too. SaveButtonEnabled is recomputed from every row each time.
    /// </summary>
    public void CheckForUnSavedChanges()
    {
        var unSavedChanges = UnChangedChangesExist();
        SaveButtonEnabled = unSavedChanges;
    }

    /// <summary>
    /// Both checks run before their results are combined; each check stops at the first row that
    /// differs.
    /// </summary>
    private bool UnChangedChangesExist()
    {
        var changesExist1 = CheckForFertilityPlanChanges();

        var changesExist2 = CheckForFieldWorkOrderChanges();

        return changesExist1 || changesExist2;
    }

    private bool CheckForFieldWorkOrderChanges()
    {
        foreach (var workOrderBlendRow in FieldWorkOrderBlendRows)
        {
            if (workOrderBlendRow.Rate != workOrderBlendRow.OriginalRate)
            {
                return true;
            }
        }

        return false;
    }

    private bool CheckForFertilityPlanChanges()
    {
        foreach (var fertilityPlanRow in FertilityPlanRows)
        {
            foreach (var fertilityplancropplantingblendrow in fertilityPlanRow
                         .FertilityPlanCropPlantingBlendRows)
            {
                if (fertilityplancropplantingblendrow.Rate != fertilityplancropplantingblendrow.OriginalRate)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public override void Dispose()
    {
        ViewModelBase_Manager.ClearBindingList(FieldWorkOrderBlendRows);
        ViewModelBase_Manager.ClearBindingList(FertilityPlanRows);
        base.Dispose();
    }
}
