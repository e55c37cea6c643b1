/*
 * Backs one zone row of a variable-rate prescription screen: it shows the zone's acres, yield goal
 * and five product-layer rates, and writes edits back into the shared prescription object. SetApp
 * must run before any editable property is set, because it stores the prescription, farm and zone
 * number, loads the zone's values, computes nutrient totals and builds a blend solver driven by a
 * one-second timer. Each edit reloads the prescription, changes this zone's slot (or every zone's
 * slot in flat-rate mode) and saves only when the value differs. Layer edits also recompute
 * per-layer, total and crop-year NPKS. The blend solver sends rates back through SetRates, which
 * uses the same layer setters, so solver results are saved the same way as typed values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using JalmeDor.Core.Domain.BlendSolver;
using JalmeDor.Core.Domain.BlendCalculatorViewModelSupport;
using CropRecordsWPF;
using CropRecordsPCL.Models;
using CropRecordsPCL.Nutrients;
using CropRecordsClientDB;
using DalbeZo.Views.BlendSolver;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF.VariableRatePrescriptionValidator;
using CropRecordsPCL;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF
{
    [SRDITransient]
    public class VariableRatePrescriptionWPFView_Zone_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Injected collaborators. The product calculator and the prescription manager are both
        /// passed into the NPKS calculations in RecalculateNPKS. The tab navigator is used only by
        /// CalculatorInformationCommand.
        /// </summary>
        VRMRProductCalculator gar;
        IVariableRatePrescription_Manager gas;
        BlendSolverHelpView_TabNavigator gat;

        /// <summary>
        /// One-based zone number set by SetApp. Every per-zone array is indexed with zonenum - 1,
        /// so zone 1 reads element 0, and a zonenum of 0 would index -1 and throw.
        /// </summary>
        int zonenum;

        Farm_Desktop farm;
        VariableRatePrescription prescription;
        ClientDeviceUser clientDeviceUser;

        /// <summary>
        /// Lazy loaders are stored by SetApp and passed unchanged into every nutrient calculation,
        /// and back into SetApp by Reload.
        /// </summary>
        IFertilizer_LazyLoader _fertilizerLazyLoader;
        IBlend_LazyLoader _blendLazyLoader;

        /// <summary>
        /// Set in SetApp from the farm's acres unit, then passed to the NPKS calculations.
        /// </summary>
        bool _isMetric;
        /// <summary>
        /// When true, yield-goal and layer edits are written to every zone of the prescription, not
        /// just this one.
        /// </summary>
        bool _isFlatRate;

        public VariableRatePrescriptionWPFView_Zone_ViewModel(
            VRMRProductCalculator vrmrProductCalculator,
            IVariableRatePrescription_Manager variableRatePrescriptionManager,
            BlendSolverHelpView_TabNavigator blendSolverHelpViewTabNavigator
        )
        {
            gar = vrmrProductCalculator;
            gas = variableRatePrescriptionManager;
            gat = blendSolverHelpViewTabNavigator;
        }

        public BlendSolver_ViewModel BlendSolver_ViewModel { get; set; }

        public int ZoneNum { get { return zonenum; } }

        /// <summary>
        /// The setter raises a change notification only when the value actually differs. Changing
        /// the mode does not rewrite any stored rates by itself; it only affects later edits.
        /// </summary>
        public bool IsFlatRate
        {
            get
            {
                return _isFlatRate;
            }
            set
            {
                if (_isFlatRate == value)
                {
                    return;
                }

                _isFlatRate = value;
                RaisePropertyChanged("IsFlatRate");
            }
        }

        /// <summary>
        /// Alert statuses for the acres and layer inputs. This class only holds them and raises
        /// change notifications when they are replaced; nothing here sets them.
        /// </summary>
        ValidationAlertStatus _acresAlertStatus = new();
        ValidationAlertStatus _layer1AlertStatus = new();
        ValidationAlertStatus _layer2AlertStatus = new();
        ValidationAlertStatus _layer3AlertStatus = new();
        ValidationAlertStatus _layer4AlertStatus = new();
        ValidationAlertStatus _layer5AlertStatus = new();

        public ValidationAlertStatus AcresAlertStatus
        {
            get
            {
                return _acresAlertStatus;
            }
            set
            {
                _acresAlertStatus = value;
                RaisePropertyChanged("AcresAlertStatus");
            }
        }

        public ValidationAlertStatus Layer1AlertStatus
        {
            get
            {
                return _layer1AlertStatus;
            }
            set
            {
                _layer1AlertStatus = value;
                RaisePropertyChanged("Layer1AlertStatus");
            }
        }

        public ValidationAlertStatus Layer2AlertStatus
        {
            get
            {
                return _layer2AlertStatus;
            }
            set
            {
                _layer2AlertStatus = value;
                RaisePropertyChanged("Layer2AlertStatus");
            }
        }

        public ValidationAlertStatus Layer3AlertStatus
        {
            get
            {
                return _layer3AlertStatus;
            }
            set
            {
                _layer3AlertStatus = value;
                RaisePropertyChanged("Layer3AlertStatus");
            }
        }

        public ValidationAlertStatus Layer4AlertStatus
        {
            get
            {
                return _layer4AlertStatus;
            }
            set
            {
                _layer4AlertStatus = value;
                RaisePropertyChanged("Layer4AlertStatus");
            }
        }

        public ValidationAlertStatus Layer5AlertStatus
        {
            get
            {
                return _layer5AlertStatus;
            }
            set
            {
                _layer5AlertStatus = value;
                RaisePropertyChanged("Layer5AlertStatus");
            }
        }

        /// <summary>
        /// Display text for the zone's acres. SetApp assigns the field directly so that loading
        /// does not trigger the save path in the setter.
        /// </summary>
        string acres = "";
        public string Acres
        {
            get { return acres; }
            set
            {
                // The raw text is kept even when it does not parse, so the box shows what was
                // typed while the stored acres stay unchanged.
                acres = value;
                // The prescription is reloaded before it is read, so the edit is applied on top of
                // the latest stored data rather than a stale copy.
                prescription.Reload();

                double dblAcres = 0;
                if (double.TryParse(acres, out dblAcres))
                {
                    var data = prescription.ToData();
                    if (data is VariableRatePrescription_Data_V1)
                    {
                        VariableRatePrescription_Data_V1 prescriptionData = (VariableRatePrescription_Data_V1)data;
                        // The exact comparison means retyping the same number, such as "40" over
                        // 40, skips both the save and the property notification.
                        if (prescriptionData.ZoneAcres[zonenum - 1] != dblAcres)
                        {
                            prescriptionData.ZoneAcres[zonenum - 1] = dblAcres;
                            VariableRatePrescription_Manager.SetPrescriptionData(prescription, prescriptionData);
                            prescription.Save(SourceScreen);
                            RaisePropertyChanged("Acres");
                        }
                    }
                }

                // AcresChanged is raised on every set, even when the text did not parse or the
                // value was unchanged, so listeners can recompute totals unconditionally.
                OnAcresChanged();
            }
        }

        /// <summary>
        /// Display text for the zone's yield goal. As with acres, SetApp assigns this field
        /// directly and does not go through the setter.
        /// </summary>
        private string yieldGoal = "0";
        public string YieldGoal
        {
            get { return yieldGoal; }
            set
            {
                yieldGoal = value;
                prescription.Reload();

                double dblYieldGoal;
                // Requires Initialize to have supplied GetYieldGoalUnits; otherwise this delegate
                // call throws.
                var units = GetYieldGoalUnits();
                // Weight and bale units are rounded to one decimal place, so 2.46 becomes 2.5.
                // Every other unit is rounded to a whole number, so 180.6 becomes 181.
                if (units == "bales/ha" || units == "tonnes/ha" || units == "tons/ac" || units == "tonnes/ac" || units == "bales/ac")
                {
                    if (double.TryParse(yieldGoal, out dblYieldGoal))
                    {
                        dblYieldGoal = Math.Round(dblYieldGoal, 1);
                    }
                    // If the text does not parse, TryParse leaves dblYieldGoal at 0, and that 0 is
                    // passed on and compared like any other value.
                    AssignYieldGoal(dblYieldGoal);
                    return;
                }

                if (double.TryParse(yieldGoal, out dblYieldGoal))
                {
                    dblYieldGoal = Math.Round(dblYieldGoal, 0);
                }
                AssignYieldGoal(dblYieldGoal);
            }

        }

        /// <summary>
        /// Writes a yield goal into the prescription and saves only when it differs by more than
        /// 0.01 from what is stored. For example, a stored 180.004 against a new 180 is treated as
        /// unchanged.
        /// </summary>
        private void AssignYieldGoal(double dblYieldGoal)
        {
            var data = prescription.ToData();
            if (data is VariableRatePrescription_Data_V1)
            {
                VariableRatePrescription_Data_V1 prescriptionData = (VariableRatePrescription_Data_V1)data;

                // In flat-rate mode every zone up to NumberOfZones gets the same goal, and one
                // save covers all the zones that changed.
                if (_isFlatRate)
                {
                    var rateChanged = false;

                    for (int i = 0; i < prescriptionData.NumberOfZones; i++)
                    {
                        if (Math.Abs(prescriptionData.YieldGoals[i] - dblYieldGoal) > 0.01)
                        {
                            prescriptionData.YieldGoals[i] = dblYieldGoal;
                            rateChanged = true;
                        }
                    }

                    if (rateChanged)
                    {
                        VariableRatePrescription_Manager.SetPrescriptionData(prescription, prescriptionData);
                        prescription.Save(SourceScreen);
                    }
                }
                else
                {
                    if (Math.Abs(prescriptionData.YieldGoals[zonenum - 1] - dblYieldGoal) > .01)
                    {
                        prescriptionData.YieldGoals[zonenum - 1] = dblYieldGoal;
                        VariableRatePrescription_Manager.SetPrescriptionData(prescription, prescriptionData);
                        prescription.Save(SourceScreen);
                    }
                }
            }
        }

        /// <summary>
        /// Each layer setter forwards the text to LayerValueChanged with its one-based layer number
        /// before notifying, so the prescription is updated before the binding is told.
        /// </summary>
        string layer1 = "";
        public string Layer1
        {
            get { return layer1; }
            set
            {
                layer1 = value;
                LayerValueChanged(1, layer1);
                RaisePropertyChanged("Layer1");
            }
        }

        string layer2 = "";
        public string Layer2
        {
            get { return layer2; }
            set
            {
                layer2 = value;
                LayerValueChanged(2, layer2);
                RaisePropertyChanged("Layer2");
            }
        }

        string layer3 = "";
        public string Layer3
        {
            get { return layer3; }
            set
            {
                layer3 = value;
                LayerValueChanged(3, layer3);
                RaisePropertyChanged("Layer3");
            }
        }

        string layer4 = "";
        public string Layer4
        {
            get { return layer4; }
            set
            {
                layer4 = value;
                LayerValueChanged(4, layer4);
                RaisePropertyChanged("Layer4");
            }
        }

        string layer5 = "";
        public string Layer5
        {
            get { return layer5; }
            set
            {
                layer5 = value;
                LayerValueChanged(5, layer5);
                RaisePropertyChanged("Layer5");
            }
        }

        /// <summary>
        /// Per-layer and total NPKS values are replaced on each RecalculateNPKS run. totalNPKSYear
        /// stays null until the first run.
        /// </summary>
        NPKS_lbsPerAcre layer1NPKSlbsPerAcre = new NPKS_lbsPerAcre();
        NPKS_lbsPerAcre layer2NPKSlbsPerAcre = new NPKS_lbsPerAcre();
        NPKS_lbsPerAcre layer3NPKSlbsPerAcre = new NPKS_lbsPerAcre();
        NPKS_lbsPerAcre layer4NPKSlbsPerAcre = new NPKS_lbsPerAcre();
        NPKS_lbsPerAcre layer5NPKSlbsPerAcre = new NPKS_lbsPerAcre();
        NPKS_lbsPerAcre totalNPKS = new NPKS_lbsPerAcre();
        NPKS_lbsPerAcre totalNPKSYear;

        public string Layer1NPKS
        {
            get
            {
                return layer1NPKSlbsPerAcre.ToString();
            }
        }

        public string Layer2NPKS
        {
            get
            {
                return layer2NPKSlbsPerAcre.ToString();
            }
        }

        public string Layer3NPKS
        {
            get
            {
                return layer3NPKSlbsPerAcre.ToString();
            }
        }

        public string Layer4NPKS
        {
            get
            {
                return layer4NPKSlbsPerAcre.ToString();
            }
        }

        public string Layer5NPKS
        {
            get
            {
                return layer5NPKSlbsPerAcre.ToString();
            }
        }

        public string TotalNPKS
        {
            get
            {
                return totalNPKS.ToString();
            }
        }

        /// <summary>
        /// Returns an empty string until RecalculateNPKS has produced a crop-year total.
        /// </summary>
        public string TotalNPKSYear
        {
            get
            {
                if (totalNPKSYear == null)
                {
                    return string.Empty;
                }
                return totalNPKSYear.ToString();
            }
        }

        public NPKS_lbsPerAcre TotalNPKSYearlbsPerAcre
        {
            get
            {
                return totalNPKSYear;
            }
        }

        /// <summary>
        /// Only an exact empty string is turned into "0". A null argument compares as not equal to
        /// "" and is returned as null.
        /// </summary>
        private string ReplaceEmptyStringWithZero(string str)
        {
            if (String.Compare(str, "") == 0)
            {
                return "0";
            }
            return str;
        }
        public bool acresIsFocused;
        /// <summary>
        /// The setter first publishes the opposite value and then the requested one, raising two
        /// notifications, so bound views see a transition even when the same value is set twice in
        /// a row. Every focus property below follows this pattern.
        /// </summary>
        public bool AcresIsFocused
        {
            get
            {
                return acresIsFocused;
            }
            set
            {
                acresIsFocused = !value;
                RaisePropertyChanged("AcresIsFocused");
                acresIsFocused = value;
                RaisePropertyChanged("AcresIsFocused");
            }
        }

        public bool yieldGoalIsFocused;
        public bool YieldGoalIsFocused
        {
            get
            {
                return yieldGoalIsFocused;
            }
            set
            {
                yieldGoalIsFocused = !value;
                RaisePropertyChanged("YieldGoalIsFocused");
                yieldGoalIsFocused = value;
                RaisePropertyChanged("YieldGoalIsFocused");
            }
        }

        public bool layer1IsFocused;
        public bool Layer1IsFocused
        {
            get
            {
                return layer1IsFocused;
            }
            set
            {
                layer1IsFocused = !value;
                RaisePropertyChanged("Layer1IsFocused");
                layer1IsFocused = value;
                RaisePropertyChanged("Layer1IsFocused");
            }
        }

        public bool layer2IsFocused;
        public bool Layer2IsFocused
        {
            get
            {
                return layer2IsFocused;
            }
            set
            {
                layer2IsFocused = !value;
                RaisePropertyChanged("Layer2IsFocused");
                layer2IsFocused = value;
                RaisePropertyChanged("Layer2IsFocused");
            }
        }

        public bool layer3IsFocused;
        public bool Layer3IsFocused
        {
            get
            {
                return layer3IsFocused;
            }
            set
            {
                layer3IsFocused = !value;
                RaisePropertyChanged("Layer3IsFocused");
                layer3IsFocused = value;
                RaisePropertyChanged("Layer3IsFocused");
            }
        }

        public bool layer4IsFocused;
        public bool Layer4IsFocused
        {
            get
            {
                return layer4IsFocused;
            }
            set
            {
                layer4IsFocused = !value;
                RaisePropertyChanged("Layer4IsFocused");
                layer4IsFocused = value;
                RaisePropertyChanged("Layer4IsFocused");
            }
        }

        public bool layer5IsFocused;
        public bool Layer5IsFocused
        {
            get
            {
                return layer5IsFocused;
            }
            set
            {
                layer5IsFocused = !value;
                RaisePropertyChanged("Layer5IsFocused");
                layer5IsFocused = value;
                RaisePropertyChanged("Layer5IsFocused");
            }
        }

        /// <summary>
        /// Raised with the one-based layer number on every layer edit, before the value is parsed
        /// or saved.
        /// </summary>
        public event EventHandler<int> LayerChanged;

        /// <summary>
        /// Raised from the Acres setter after any save, whether or not the acres changed.
        /// </summary>
        public event EventHandler AcresChanged;

        protected virtual void OnLayerChanged(int layerIndex)
        {
            LayerChanged?.Invoke(this, layerIndex);
        }

        protected virtual void OnAcresChanged()
        {
            AcresChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Turns a layer's text into a stored rate for this zone. An empty string is stored as 0,
        /// "On" as -10001 and "Off" as -10000, and any other text must parse as a double, or
        /// nothing is saved.
        /// </summary>
        private void LayerValueChanged(int layernum, string newValue)
        {
            prescription.Reload();

            // LayerChanged fires before parsing, so it is raised even for text that is rejected.
            OnLayerChanged(layernum);

            var haveValue = false;
            double rate = 0;

            if (newValue == "")
            {
                rate = 0;
                haveValue = true;
            }
            else if (newValue == "On")
            {
                rate = -10001.0;
                haveValue = true;
            }
            else if (newValue == "Off")
            {
                rate = -10000.0;
                haveValue = true;
            }
            else
            {
                haveValue = double.TryParse(newValue, out rate);
            }

            if (haveValue)
            {
                var data = prescription.ToData();
                if (data is VariableRatePrescription_Data_V1)
                {
                    VariableRatePrescription_Data_V1 prescriptionData = (VariableRatePrescription_Data_V1)data;

                    // Products is indexed by layernum - 1, so Layer1 edits product slot 0. The
                    // product is assumed to be non-null here.
                    VRMRProduct product = prescriptionData.Products[layernum - 1];

                    if (_isFlatRate)
                    {
                        var rateChanged = false;

                        // Flat-rate mode copies the rate into every zone's slot for this product.
                        // A single save and a single NPKS recalculation follow only if at least
                        // one zone changed.
                        for (int i = 0; i < prescriptionData.NumberOfZones; i++)
                        {
                            if (product.ZoneRates[i] != rate)
                            {
                                product.ZoneRates[i] = rate;
                                rateChanged = true;
                            }
                        }

                        if (rateChanged)
                        {
                            VariableRatePrescription_Manager.SetPrescriptionData(prescription, prescriptionData);
                            prescription.Save(SourceScreen);
                            RecalculateNPKS(prescriptionData);
                        }
                    }
                    else
                    {
                        // Rates are compared exactly, so re-entering the stored value causes no
                        // save and no recalculation.
                        if (product.ZoneRates[zonenum - 1] != rate)
                        {
                            prescriptionData.Products[layernum - 1].ZoneRates[zonenum - 1] = rate;
                            VariableRatePrescription_Manager.SetPrescriptionData(prescription, prescriptionData);
                            prescription.Save(SourceScreen);
                            RecalculateNPKS(prescriptionData);
                        }
                    }
                }
            }
        }

        bool vrEnabled = false;
        /// <summary>
        /// VRDisabled is derived from the same field, so both notifications are raised on each set.
        /// </summary>
        public bool VREnabled
        {
            get { return vrEnabled; }
            set { vrEnabled = value; OnPropertyChanged("VREnabled"); OnPropertyChanged("VRDisabled"); }
        }

        public bool VRDisabled
        {
            get { return !vrEnabled; }
        }

        private System.Windows.Media.Color zoneColor = System.Windows.Media.Colors.White;
        public System.Windows.Media.Color ZoneColor
        {
            get { return zoneColor; }
        }

        private Func<string> GetYieldGoalUnits;
        private DispatcherTimer refreshTimer;

        /// <summary>
        /// Must be called before YieldGoal is set, because the setter reads GetYieldGoalUnits. The
        /// parent tab view is later used by CalculatorInformationCommand.
        /// </summary>
        public void Initialize(TabbedView_ViewModel parentTabbedView, Func<string> getYieldGoalUnits)
        {
            TabbedView = parentTabbedView;
            GetYieldGoalUnits = getYieldGoalUnits;
        }

        /// <summary>
        /// Runs once a second on the dispatcher thread. A pending forced solution is run once and
        /// its flag cleared; otherwise any pending solver update is applied.
        /// </summary>
        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            if (BlendSolver_ViewModel.IsForcingSolution)
            {
                BlendSolver_ViewModel.ForceSolution();
                BlendSolver_ViewModel.IsForcingSolution = false;
            }
            else
            {
                BlendSolver_ViewModel.ApplyPendingUpdate();
            }
        }

        /// <summary>
        /// Opening the calculator refreshes the solver's product list from the current
        /// prescription.
        /// </summary>
        private void BlendSolver_ViewModel_BlendCalculatorOpened(object sender, EventArgs e)
        {
            SetSolverProducts();
        }

        /// <summary>
        /// Callback from the blend solver. rates is indexed by product slot, so rates[2] goes to
        /// Layer3. Slots whose product has neither a fertilizer nor a blend ID are skipped and keep
        /// their current value.
        /// </summary>
        internal void SetRates(List<double> rates, List<string> percentages, string totalNutrients)
        {
            var data = prescription.ToData();
            if (data is VariableRatePrescription_Data_V1)
            {
                VariableRatePrescription_Data_V1 prescriptionData = (VariableRatePrescription_Data_V1)data;

                int ct = 0;
                foreach (var product in prescriptionData.Products)
                {
                    if (!(product.FertilizerID == Guid.Empty && product.BlendID == Guid.Empty))
                    {
                        switch (ct)
                        {
                            case 0:
                                // Assigning through the Layer properties runs LayerValueChanged,
                                // so solver rates are saved and NPKS recalculated. The "0.##"
                                // format keeps at most two decimals, so 12.3456 becomes "12.35"
                                // and 40 becomes "40".
                                Layer1 = rates[ct].ToString("0.##");
                                break;
                            case 1:
                                Layer2 = rates[ct].ToString("0.##");
                                break;
                            case 2:
                                Layer3 = rates[ct].ToString("0.##");
                                break;
                            case 3:
                                Layer4 = rates[ct].ToString("0.##");
                                break;
                            case 4:
                                Layer5 = rates[ct].ToString("0.##");
                                break;
                        }
                        RaisePropertyChanged("Layer" + (ct + 1).ToString());
                    }

                    ct++;
                }
            }
        }

        /// <summary>
        /// Builds one solver entry per prescription product slot, in slot order, and does nothing
        /// unless the solver is currently solving.
        /// </summary>
        private void SetSolverProducts()
        {
            if (!BlendSolver_ViewModel.IsSolving)
            {
                return;
            }

            List<BlendSolverProduct> products = new List<BlendSolverProduct>();

            var data = prescription.ToData();
            if (data is VariableRatePrescription_Data_V1)
            {
                VariableRatePrescription_Data_V1 prescriptionData = (VariableRatePrescription_Data_V1)data;

                int ct = 0;
                foreach (var product in prescriptionData.Products)
                {
                    if (product is null || (product.FertilizerID == Guid.Empty && product.BlendID == Guid.Empty))
                    {
                        // A null placeholder is added for an empty slot, so list positions keep
                        // matching the product slots that SetRates indexes into.
                        products.Add(null);
                    }
                    else
                    {
                        GetFertilizerForBlendCalculator(product, out var blend, out var fertilizer);

                        var solverProduct = BlendCalculatorSolverProductManager.GetBlendSolverProduct(farm, fertilizer, blend);
                        if (fertilizer is not null)
                        {
                            solverProduct.Name = fertilizer.ColDescLine1 + " " + fertilizer.ColDescLine2;
                            solverProduct.Fertilizer = fertilizer;
                        }
                        else if (blend is not null)
                        {
                            solverProduct.Name = blend.ColDescLine1 + " " + blend.ColDescLine2;
                            solverProduct.Blend = blend;
                        }
                        else
                        {
                            // Reached when the IDs point to records not found in the database, so
                            // the entry gets a generic one-based name, such as "Product 3" for
                            // slot 2.
                            solverProduct.Name = "Product " + (ct + 1);
                        }

                        products.Add(solverProduct);
                    }

                    ct++;
                }
            }

            BlendSolver_ViewModel.SetSolverProducts(products);
        }

        /// <summary>
        /// A fertilizer ID takes precedence over a blend ID. Whichever record is loaded is kept
        /// only if it exists in the database; otherwise both outputs stay null.
        /// </summary>
        private void GetFertilizerForBlendCalculator(VRMRProduct product, out Blend blend, out Fertilizer fertilizer)
        {
            fertilizer = null;
            blend = null;
            if (product.FertilizerID != Guid.Empty)
            {
                fertilizer = new Fertilizer(prescription.DBInfo, product.FertilizerID);
                fertilizer = fertilizer?.ExistsInDatabase ?? false ? fertilizer : null;
            }
            else if (product.BlendID != Guid.Empty)
            {
                blend = new Blend(prescription.DBInfo, product.BlendID);
                blend = blend?.ExistsInDatabase ?? false ? blend : null;
            }
        }

        /// <summary>
        /// Rebuilds everything from stored state by re-running SetApp with the saved arguments. No
        /// prescription list is passed, so the crop-year total is computed without one, and a new
        /// solver and timer are created.
        /// </summary>
        public void Reload()
        {
            prescription.Reload();
            SetApp(App, clientDeviceUser, farm, prescription, zonenum, VREnabled, SourceScreen, _fertilizerLazyLoader, _blendLazyLoader);
        }

        /// <summary>
        /// Assignment order matters here. The farm must be set before _isMetric is computed. The
        /// prescription and zonenum must be set before the Layer setters run, because those setters
        /// reload, compare and possibly save through this prescription.
        /// </summary>
        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, VariableRatePrescription prescription, int zonenum, bool vrEnabled, Guid sourceScreen, IFertilizer_LazyLoader fertilizerLazyLoader, IBlend_LazyLoader blendLazyLoader, List<VariableRatePrescription> variableRatePrescriptions = null)
        {
            SourceScreen = sourceScreen;
            App = app;
            this.clientDeviceUser = clientDeviceUser;
            this.farm = farm;

            _isMetric = IFertilizer_Manager.IsMetric(this.farm.AcresUnit);

            this.prescription = prescription;

            _fertilizerLazyLoader = fertilizerLazyLoader;
            _blendLazyLoader = blendLazyLoader;

            VREnabled = vrEnabled;
            this.zonenum = zonenum;

            var data = prescription.ToData();
            if (data is VariableRatePrescription_Data_V1)
            {
                VariableRatePrescription_Data_V1 prescriptionData = (VariableRatePrescription_Data_V1)data;

                // Acres and yield goal go straight into their fields, bypassing the setters, so
                // loading neither saves nor raises AcresChanged.
                acres = prescriptionData.ZoneAcres[zonenum - 1].ToString();
                yieldGoal = prescriptionData.YieldGoals[zonenum - 1].ToString();

                // These go through the Layer setters, so each raises LayerChanged and runs the
                // save check. Because the loaded values are unchanged, nothing is saved unless
                // reloading produced different data.
                Layer1 = ZoneRateToString(prescriptionData.Products[0].ZoneRates[zonenum - 1]);
                Layer2 = ZoneRateToString(prescriptionData.Products[1].ZoneRates[zonenum - 1]);
                Layer3 = ZoneRateToString(prescriptionData.Products[2].ZoneRates[zonenum - 1]);
                Layer4 = ZoneRateToString(prescriptionData.Products[3].ZoneRates[zonenum - 1]);
                Layer5 = ZoneRateToString(prescriptionData.Products[4].ZoneRates[zonenum - 1]);

                OnPropertyChanged("Acres");
                OnPropertyChanged("YieldGoal");

                OnPropertyChanged("TotalNPKS");
                OnPropertyChanged("TotalNPKSYear");

                // The optional prescription list is used only for the crop-year NPKS total.
                RecalculateNPKS(prescriptionData, variableRatePrescriptions);

                var legendData = VariableRateLegend_Data_V1.Load(prescriptionData.LegendColors);
                // Legend colors are indexed from zero, hence zonenum - 1.
                zoneColor = CRWPFColors.WPFColor(legendData.GetZoneColor(zonenum - 1));
                OnPropertyChanged("ZoneColor");
            }

            // The solver is rebuilt before products are pushed, so SetSolverProducts works with
            // the new solver instance.
            LoadBlendCalculator();
            SetSolverProducts();
        }

        private void LoadBlendCalculator()
        {
            // Every call creates a new solver and a new one-second timer. The earlier timer is
            // stopped here.
            refreshTimer?.Stop();
            // SetRates is passed in as the solver's callback for writing computed rates back into
            // the layers.
            BlendSolver_ViewModel = new BlendSolver_ViewModel(SetRates, farm.AcresUnit);
            refreshTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            refreshTimer.Tick += RefreshTimer_Tick;
            refreshTimer.Start();

            // The handler is attached to the new solver only. The previous solver instance is
            // replaced but its subscription is not removed.
            BlendSolver_ViewModel.BlendCalculatorOpened += BlendSolver_ViewModel_BlendCalculatorOpened;
        }

        /// <summary>
        /// With no data passed in, the current prescription is read. If its data is not the V1
        /// format, the method returns and every displayed NPKS value is left as it was.
        /// </summary>
        public void RecalculateNPKS(VariableRatePrescription_Data_V1 prescriptionData = null, List<VariableRatePrescription> variableRatePrescriptions = null)
        {
            if (prescriptionData is null)
            {
                var data = prescription.ToData();
                if (data is VariableRatePrescription_Data_V1)
                {
                    prescriptionData = (VariableRatePrescription_Data_V1)data;
                }
                else
                {
                    return;
                }
            }

            // Per-layer values come from the manager as a list that is read at indexes 0 to 4, one
            // entry per layer.
            var npksList = gas.GetZoneNPKS_LbsPerAcre(gar, prescriptionData, zonenum, _isMetric, _fertilizerLazyLoader, _blendLazyLoader);
            layer1NPKSlbsPerAcre = npksList[0];
            layer2NPKSlbsPerAcre = npksList[1];
            layer3NPKSlbsPerAcre = npksList[2];
            layer4NPKSlbsPerAcre = npksList[3];
            layer5NPKSlbsPerAcre = npksList[4];
            var nutrientTotal = new NutrientQuantitySet(new UnknownWeightUnit());
            // The zone total sums nutrients from at most the first five product slots, skipping
            // null slots and slots with neither a fertilizer nor a blend ID.
            for (var ct = 0; ct < prescriptionData.Products.Length && ct < 5; ct++)
            {
                var product = prescriptionData.Products[ct];
                if (product is not null)
                {
                    if (product.FertilizerID != Guid.Empty || product.BlendID != Guid.Empty)
                    {
                        var nQSet = gar.GetNutrientQuantitySet_AtRate(product, zonenum, _isMetric, _fertilizerLazyLoader, _blendLazyLoader);
                        nutrientTotal.AddNutrientQuantitySet(nQSet);
                    }
                }
            }
            totalNPKS = new NPKS_lbsPerAcre(nutrientTotal);

            RaisePropertyChanged("Layer1NPKS");
            RaisePropertyChanged("Layer2NPKS");
            RaisePropertyChanged("Layer3NPKS");
            RaisePropertyChanged("Layer4NPKS");
            RaisePropertyChanged("Layer5NPKS");
            RaisePropertyChanged("TotalNPKS");

            // The crop-year total is computed from the field, crop planting and crop year on the
            // prescription, and is published with its own notification after the zone values.
            totalNPKSYear = FieldManager.GetVrZoneNpksTotal(prescription.Field, prescription.CropPlantingID, prescription.NPKSTotalsCropYear, zonenum, gar, _fertilizerLazyLoader, _blendLazyLoader, variableRatePrescriptions);

            RaisePropertyChanged("TotalNPKSYear");
        }

        /// <summary>
        /// Reverses the sentinel encoding used by LayerValueChanged: -10000 is shown as "Off",
        /// -10001 as "On", and every other rate is shown as its plain string.
        /// </summary>
        private string ZoneRateToString(double rate)
        {
            var tempString = rate.ToString();
            if (tempString == "-10000")
            {
                tempString = "Off";
            }
            if (tempString == "-10001")
            {
                tempString = "On";
            }
            return tempString;
        }

        /// <summary>
        /// A new command object is created on each read; executing it opens the blend solver help
        /// view in the parent tab view.
        /// </summary>
        public System.Windows.Input.ICommand CalculatorInformationCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    gat.DisplayBlendSolverHelpView(TabbedView);
                });
            }

        }

        /// <summary>
        /// Stops the current refresh timer so it no longer ticks into this view model after
        /// disposal.
        /// </summary>
        public override void Dispose()
        {
            refreshTimer?.Stop();
            base.Dispose();

        }

        /// <summary>
        /// Updates only this zone's color from new legend data, reading the legend by zero-based
        /// zone index.
        /// </summary>
        internal void UpdateLegend(VariableRateLegend_Data_V1 legendDataV1)
        {
            var colorString = legendDataV1.GetZoneColor(zonenum - 1);
            zoneColor = CRWPFColors.WPFColor(colorString);
            OnPropertyChanged("ZoneColor");
        }
    }
}
