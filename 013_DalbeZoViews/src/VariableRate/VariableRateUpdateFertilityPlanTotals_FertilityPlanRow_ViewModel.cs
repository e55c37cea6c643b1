/*
 * Groups the rate rows of one fertility plan under the plan's name and passes change checks and
 * blend edits up to the owning totals view model. SetFertilityPlan must run before
 * EditBlendsCommand executes, because the command reads the stored plan with a null-forgiving
 * access and refreshes through the parent link set there. Child rows call CheckForUnSavedChanges
 * here, and it is forwarded to the parent. Dispose clears the child rows before the base cleanup.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsWPF;
using ReactiveUI;
using System.ComponentModel;
using System.Windows.Input;
using CropRecordsPCL;

namespace DalbeZo.Views.VariableRate
{

    [SRDITransient]
    public class VariableRateUpdateFertilityPlanTotals_FertilityPlanRow_ViewModel : ViewModelBase
    {

        public Guid FertilityPlanID { get; set; }

        /// <summary>
        /// Created in the constructor with a null target, so the null-forgiving uses never meet a
        /// null reference. SetFertilityPlan supplies the target.
        /// </summary>
        private readonly WeakReference<VariableRateUpdateFertilityPlanTotals_ViewModel>? _parent;

        private DalbeZo.Views.MainWPF.TabbedView.FertilityPlanBlendPicker_TabNavigator fertilityPlanBlendPickerTabNavigator;

        private string _fertilityPlanName;
        public string FertilityPlanName
        {
            get
            {
                return _fertilityPlanName;
            }
            set
            {
                _fertilityPlanName = value;
                this.RaisePropertyChanged(nameof(FertilityPlanName));
            }
        }

        /// <summary>
        /// A BindingList, so controls bound to it are notified when rows are added or removed.
        /// Dispose clears it.
        /// </summary>
        public BindingList<VariableRateUpdateFertilityPlanTotals_CropPlantingBlendRow_ViewModel> FertilityPlanCropPlantingBlendRows { get; set; }

        private CropRecordsClientDB.FertilityPlan? _fertilityPlan;

        public VariableRateUpdateFertilityPlanTotals_FertilityPlanRow_ViewModel(DalbeZo.Views.MainWPF.TabbedView.FertilityPlanBlendPicker_TabNavigator fertilityPlanBlendPickerTabNavigator)
        {
            this.fertilityPlanBlendPickerTabNavigator = fertilityPlanBlendPickerTabNavigator;

            _parent = new WeakReference<VariableRateUpdateFertilityPlanTotals_ViewModel>(null);

            this.FertilityPlanID = Guid.Empty;
            _fertilityPlanName = "";
            this.FertilityPlanCropPlantingBlendRows = new BindingList<VariableRateUpdateFertilityPlanTotals_CropPlantingBlendRow_ViewModel>();
        }

        public override Type? WPFViewType()
        {
            return typeof(VariableRateUpdateFertilityPlanTotals_View);
        }

        public void SetFertilityPlan(CropRecordsApp app, FertilityPlan fertilityPlan, VariableRateUpdateFertilityPlanTotals_ViewModel parent)
        {
            this.App = app;
            _fertilityPlan = fertilityPlan;

            this.FertilityPlanID = fertilityPlan.FertilityPlanID;
            FertilityPlanName = fertilityPlan.Description;
            // Holds the parent weakly, so this row does not keep the totals view model alive.
            _parent!.SetTarget(parent);
        }

        /// <summary>
        /// Each read returns a new DelegateCommand, and the lambda reads _fertilityPlan and the
        /// parent only when it runs. If the dialog returns false, nothing is refreshed.
        /// </summary>
        public ICommand? EditBlendsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    bool bSuccess = fertilityPlanBlendPickerTabNavigator.DisplayFertilityPlanBlendPickerDialog(_fertilityPlan!);

                    if (!bSuccess)
                    {
                        return;
                    }

                    // A successful edit reloads the whole totals view through the parent. If the
                    // parent has been collected, the refresh is skipped.
                    if (_parent!.TryGetTarget(out VariableRateUpdateFertilityPlanTotals_ViewModel? parent))
                    {
                        parent.RefreshData();
                    }
                });
            }
        }

        /// <summary>
        /// Does nothing when no parent is set or the parent has been collected.
        /// </summary>
        public void CheckForUnSavedChanges()
        {
            if (!_parent!.TryGetTarget(out VariableRateUpdateFertilityPlanTotals_ViewModel? parent))
            {
                return;
            }

            parent.CheckForUnSavedChanges();
        }

        public override void Dispose()
        {
            // Clears the child rows through the shared helper before the base disposal runs.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<VariableRateUpdateFertilityPlanTotals_CropPlantingBlendRow_ViewModel>(FertilityPlanCropPlantingBlendRows);

            base.Dispose();
        }
    }
}
