/*
 * Drives one row of the fertility plan editor: a field's planting, one rate cell per plan column,
 * a total nutrient string and a blend solver for the row. SetFertilityPlanBlend or
 * ResetFertilityPlanBlend builds the cells from a FertilityPlanCropPlantingRow, totals their
 * nutrients, creates a new BlendSolver_ViewModel with a one-second polling timer, and sends it the
 * cells' products. Edits come back through ChildCellChangedCommand, which every cell fires. Solver
 * results come in through SetRates, which writes each cell's rate and recomputes the totals. Move,
 * delete and blend-change requests act on the database record identified by the row.
 */
using DalbeZo.Views.BlendSolver;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Farm.Farm;
using CropRecordsWPF;
using JalmeDor.Core.Domain.BlendCalculatorViewModelSupport;
using JalmeDor.Core.Domain.BlendSolver;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace DalbeZo.Views.FertilityPlanWPF.FertilityPlanEditor
{
    /// <summary>
    /// Rows sort by SortOrder only, ascending, and rows with equal orders compare as equal.
    /// </summary>
    [SRDITransient]
    public class FertilityPlanEditor_Row_ViewModel : ViewModelBase, IComparable<FertilityPlanEditor_Row_ViewModel>
    {
        private BlendSolverHelpView_TabNavigator _blendSolverHelpViewTabNavigator;

        private DBInfo _dbinfo;
        private Farm_Desktop _farm;
        private FertilityPlanCropPlantingRow _fertilityPlanCropPlantingRow;
        private long _sortOrder;
        private string _farmUnits;
        private string _fieldName;
        private string _acres;
        private string _crop;
        private string _previousCrop;
        private string _totalNPKS;
        /// <summary>
        /// Polls the solver once a second while the row is loaded. Each LoadBlendCalculator call
        /// replaces it, and Dispose stops it.
        /// </summary>
        private DispatcherTimer _refreshTimer;

        public FertilityPlanEditor_Row_ViewModel(BlendSolverHelpView_TabNavigator blendSolverHelpViewTabNavigator)
        {
            _blendSolverHelpViewTabNavigator = blendSolverHelpViewTabNavigator;
            _farmUnits = "";
            _fieldName = "";
            _acres = "";
            _crop = "crop 1";
            _previousCrop  = "previous crop";
            _totalNPKS = "0-0-0-0";
        }

        /// <summary>
        /// Recreated on every Set or Reset call. RefreshTimer_Tick and SetSolverProducts
        /// dereference it, so it must exist before they run.
        /// </summary>
        public BlendSolver_ViewModel BlendSolver_ViewModel { get; set; }

        /// <summary>
        /// Holds one cell per plan column, in the row's BlendStructs order. SetRates and
        /// SetSolverProducts match cells to solver entries by this index.
        /// </summary>
        public BindingList<FertilityPlanEditor_BlendCell_ViewModel> BlendCells { get; set; }

        public long SortOrder
        {
            get
            {
                return _sortOrder;
            }
        }

        public string FarmUnits { get =>
                _farmUnits;
            set
            {
                _farmUnits = value;
                RaisePropertyChanged("FarmUnits");
                RaisePropertyChanged("TargetLabel");
            }
        }

        /// <summary>
        /// Recomputed from FarmUnits, whose setter also raises this name; a metric farm shows
        /// "Target (kg)".
        /// </summary>
        public string TargetLabel
        {
            get => $"Target ({FarmUnits})";
        }

        public Guid FertilityPlanCropPlantingID
        {
            get
            {
                if (_fertilityPlanCropPlantingRow is null)
                {
                    return Guid.Empty;
                }
                return _fertilityPlanCropPlantingRow.FertilityPlanCropPlantingID;
            }
        }

        public Guid CropPlantingID
        {
            get
            {
                if (_fertilityPlanCropPlantingRow is null)
                {
                    return Guid.Empty;
                }
                return _fertilityPlanCropPlantingRow.CropPlantingID;
            }
        }

        public string FieldName { get => _fieldName; 
            set
            {
                _fieldName = value;
                OnPropertyChanged("FieldName");
            }
        }

        /// <summary>
        /// The solver calls this with its results. rates[i] goes to BlendCells[i] through
        /// SetRateAndProperty, so no cell command fires, and the totals are recalculated once at
        /// the end. There must be no more rates than cells, or the index runs past the list.
        /// </summary>
        internal void SetRates(List<double> rates, List<string> percentages, string totalNutrients)
        {
            for (int i = 0; i < rates.Count; i++)
            {
                BlendCells[i].SetRateAndProperty(rates[i], _farm.AcresUnit);
            }
            CalculateNPKS();
        }

        public string Acres { get => _acres;
            set
            {
                _acres = value;
                OnPropertyChanged("Acres");
            }
        }

        public string Crop { get => _crop;
            set
            {
                _crop = value;
                OnPropertyChanged("Crop");
            }
        }

        public string PreviousCrop
        {
            get => _previousCrop;
            set
            {
                _previousCrop = value;
                OnPropertyChanged("PreviousCrop");
            }
        }

        public string TotalNPKS
        {
            get => _totalNPKS; 
            set
            {
                _totalNPKS = value;
                OnPropertyChanged("TotalNPKS");
            }
        }

        public bool IsDebug
        {
            get => GlobalFlags.IsDebug();
        }

        public int CompareTo(FertilityPlanEditor_Row_ViewModel row2)
        {
            return this.SortOrder.CompareTo(row2.SortOrder);
        }

        /// <summary>
        /// Runs on the UI dispatcher every second. A pending forced solve runs once and its flag is
        /// cleared; otherwise any pending solver update is applied.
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
        /// Gives the solver the current products whenever its calculator opens.
        /// </summary>
        private void BlendSolver_ViewModel_BlendCalculatorOpened(object sender, EventArgs e)
        {
            SetSolverProducts();
        }

        /// <summary>
        /// Builds the row without reloading the cell structs from the database.
        /// </summary>
        public void SetFertilityPlanBlend(CropRecordsApp app, Farm_Desktop farm, FertilityPlanCropPlantingRow fertilityPlanCropPlantingRow)
        {
            SetFertilityPlanBlend2(app, farm, fertilityPlanCropPlantingRow, false);
        }

        /// <summary>
        /// Same as SetFertilityPlanBlend, except each blend struct is reloaded first so changes to
        /// stored rates and blend data are picked up.
        /// </summary>
        public void ResetFertilityPlanBlend(CropRecordsApp app, Farm_Desktop farm, FertilityPlanCropPlantingRow fertilityPlanCropPlantingRow)
        {
            SetFertilityPlanBlend2(app, farm, fertilityPlanCropPlantingRow, true);
        }

        /// <summary>
        /// Order matters here. The cells must exist before CalculateNPKS runs, and
        /// LoadBlendCalculator must create the solver before SetSolverProducts reads its IsSolving
        /// flag.
        /// </summary>
        private void SetFertilityPlanBlend2(CropRecordsApp app, Farm_Desktop farm, FertilityPlanCropPlantingRow fertilityPlanCropPlantingRow, bool reloadBlendStructs)
        {
            App = app;
            _farm = farm;
            _dbinfo = fertilityPlanCropPlantingRow.DBInfo;
            _fertilityPlanCropPlantingRow = fertilityPlanCropPlantingRow;
            this.FieldName = fertilityPlanCropPlantingRow.FieldName;
            this.Acres = fertilityPlanCropPlantingRow.Acres.ToString("0.##");
            // Acres shows a unit only when it differs from the farm's unit: "12.5" in the farm's
            // unit, or "12.5" followed by the other unit's abbreviation.
            if (farm.AcresUnit != fertilityPlanCropPlantingRow.AcresUnit)
            {
                this.Acres += " " + AcresConverter.AcresUnitAbbreviation(fertilityPlanCropPlantingRow.AcresUnit);
            }
            this.BlendCells = new BindingList<FertilityPlanEditor_BlendCell_ViewModel>();
            this.PreviousCrop = fertilityPlanCropPlantingRow.LastCrop;
            this.Crop = string.IsNullOrEmpty(fertilityPlanCropPlantingRow.PlantingDescription) ? fertilityPlanCropPlantingRow.Crop : fertilityPlanCropPlantingRow.Crop + " - " + fertilityPlanCropPlantingRow.PlantingDescription;
            this.FarmUnits = farm.IsMetric() ? "kg" : "lbs";
            this._sortOrder = fertilityPlanCropPlantingRow.SortOrder;
            this.BlendCells.ClearBindingList<FertilityPlanEditor_BlendCell_ViewModel>();
            foreach (var blendStruct in fertilityPlanCropPlantingRow.BlendStructs)
            {
                if (reloadBlendStructs)
                {
                    blendStruct.Reload(_dbinfo);
                }
                var blendCell = new FertilityPlanEditor_BlendCell_ViewModel();
                blendCell.SetBlend(this.App, this._dbinfo, blendStruct);
                // All cells share the row's single cached command, so any cell edit recalculates
                // the whole row.
                blendCell.OnCellChangedCommand = this.ChildCellChangedCommand;
                this.BlendCells.Add(blendCell);
            }
            CalculateNPKS();
            LoadBlendCalculator();
            SetSolverProducts();
        }

        private void LoadBlendCalculator()
        {
            // Each call creates a new solver and a new timer; the earlier timer is stopped first, so
            // only one runs.
            _refreshTimer?.Stop();
            // The solver is given SetRates as its callback, together with the farm's area unit.
            BlendSolver_ViewModel = new BlendSolver_ViewModel(SetRates, _farm.AcresUnit);

            // Set a timer
            _refreshTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            _refreshTimer.Tick += RefreshTimer_Tick;
            _refreshTimer.Start();

            // Events
            BlendSolver_ViewModel.BlendCalculatorOpened += BlendSolver_ViewModel_BlendCalculatorOpened;
        }

        /// <summary>
        /// Sums nutrients over the cells whose rate text parses; empty or non-numeric cells add
        /// nothing. Metric is decided from the farm's area unit, and the summed value's ToString
        /// becomes TotalNPKS.
        /// </summary>
        private void CalculateNPKS()
        {
            var totalNutrients = new NPKS_lbsPerAcre();
            var isMetric = IFertilizer_Manager.IsMetric(_farm.AcresUnit);
            foreach (var blendCell in BlendCells)
            {
                double rate = 0;
                if (!double.TryParse(blendCell.Rate, out rate))
                {
                    continue;
                }
                totalNutrients += blendCell.NPKS(isMetric);
            }
            TotalNPKS = totalNutrients.ToString();
        }

        /// <summary>
        /// Needs an earlier Set call. Copies the new sort order onto the stored row, then rebuilds
        /// the row with every cell struct reloaded.
        /// </summary>
        public void Reload(FertilityPlanCropPlanting fertilityPlanCropPlanting)
        {

            this._fertilityPlanCropPlantingRow.SortOrder = fertilityPlanCropPlanting.SortOrder;
            ResetFertilityPlanBlend(this.App, this._farm, this._fertilityPlanCropPlantingRow);
        }

        /// <summary>
        /// Reloads only the cells that use the given blend and recomputes totals if any matched;
        /// Guid.Empty skips the cell pass. Using |= instead of || means every cell is visited even
        /// after a match. Solver products are refreshed in every case.
        /// </summary>
        public void BlendChanged(Guid blendID)
        {
            if (blendID != Guid.Empty)
            {
                var changed = false;
                foreach (var blendCell in BlendCells)
                {
                    changed |= blendCell.BlendChanged(blendID);
                }
                if (changed)
                {
                    CalculateNPKS();
                }
            }
            SetSolverProducts();
        }

        /// <summary>
        /// Each read of these command properties builds a new command. The record is loaded by ID
        /// from the database before it is moved.
        /// </summary>
        public ICommand MoveUpCommand => new DelegateCommand(
        async () =>
        {
            FertilityPlanCropPlanting_Manager.MoveUp(new FertilityPlanCropPlanting(this._dbinfo, this._fertilityPlanCropPlantingRow.FertilityPlanCropPlantingID));
        });

        public ICommand MoveDownCommand => new DelegateCommand(
            async () =>
            {
                FertilityPlanCropPlanting_Manager.MoveDown(new FertilityPlanCropPlanting(this._dbinfo, this._fertilityPlanCropPlantingRow.FertilityPlanCropPlantingID));
            });

        /// <summary>
        /// Deletes only after the user answers Yes.
        /// </summary>
        public ICommand DeleteRowCommand => new DelegateCommand(
            async () =>
            {
                var result = MessageBox.Show("Are you sure you want to remove this field from the fertility plan?", "Confirm Delete!", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    DeleteRow();
                }
            });

        /// <summary>
        /// Deletes the database record by ID without asking; the row view model itself is left
        /// unchanged.
        /// </summary>
        public void DeleteRow()
        {
            var fertilityPlanCropPlanting = new FertilityPlanCropPlanting(this._dbinfo, this._fertilityPlanCropPlantingRow.FertilityPlanCropPlantingID);
            fertilityPlanCropPlanting.Delete();
        }

        private DelegateCommand _childCellChangedCommand;
        /// <summary>
        /// Created once and then reused, so every cell wired to it holds the same instance.
        /// </summary>
        public DelegateCommand ChildCellChangedCommand
        {
            get
            {
                return _childCellChangedCommand ?? (_childCellChangedCommand = new DelegateCommand(ChildCellChangedAction));
            }
        }

        /// <summary>
        /// Each cell edit recomputes the totals and, while the solver is solving, resends the
        /// products.
        /// </summary>
        private void ChildCellChangedAction()
        {
            CalculateNPKS();
            SetSolverProducts();
        }

        public ICommand CalculatorInformationCommand => new DelegateCommand(async () =>
        {
            _blendSolverHelpViewTabNavigator.DisplayBlendSolverHelpView(this.TabbedView);
        });

        /// <summary>
        /// Stops the polling timer before releasing the cells. BlendCells must already have been
        /// created by a Set call.
        /// </summary>
        public override void Dispose()
        {
            _refreshTimer?.Stop();
            BlendCells.ClearBindingList<FertilityPlanEditor_BlendCell_ViewModel>();
            base.Dispose();
        }

        /// <summary>
        /// Does nothing unless the solver is currently solving. Otherwise it sends one product per
        /// cell, in cell order. Each product is named from the blend's or fertilizer's two
        /// description lines, or "Product n" by 1-based position when the cell has neither; the
        /// third such cell becomes "Product 3". A null cell adds a null entry so that positions
        /// still line up with the cells.
        /// </summary>
        private void SetSolverProducts()
        {
            if (!BlendSolver_ViewModel.IsSolving)
            {
                return;
            }
            var blendSolverProducts = new List<BlendSolverProduct>();
            for (int i = 0; i < BlendCells.Count; i++)
            {
                if (BlendCells[i] is not null)
                {
                    var blendProduct = BlendCells[i].GetBlendSolverProduct(_farm);
                    var fertilizerOrgBlend = BlendCells[i].fertilityPlanCropPlantingBlendStruct;
                    // A blend takes precedence when both IDs are set, matching the order the
                    // cell's NPKS uses.
                    if (fertilizerOrgBlend.BlendID != Guid.Empty)
                    {
                        blendProduct.Name = fertilizerOrgBlend.Blend.ColDescLine1 + " " + fertilizerOrgBlend.Blend.ColDescLine2;
                        blendProduct.Blend = fertilizerOrgBlend.Blend;
                    }
                    else if (fertilizerOrgBlend.FertilizerID != Guid.Empty)
                    {
                        blendProduct.Name = fertilizerOrgBlend.Fertilizer.ColDescLine1 + " " + fertilizerOrgBlend.Fertilizer.ColDescLine2;
                        blendProduct.Fertilizer = fertilizerOrgBlend.Fertilizer;
                    }
                    else
                    {
                        blendProduct.Name = "Product " + (i + 1).ToString();
                    }
                    blendSolverProducts.Add(blendProduct);
                }
                else
                {
                    blendSolverProducts.Add(null);
                }
            }
            BlendSolver_ViewModel.SetSolverProducts(blendSolverProducts);
        }
    }
}
