/*
 * View model that moves a farm's blends onto and off a fertility plan and reorders the blends on
 * it. SetFertilityPlan must be called first. It stores the plan and calls RefreshData, which fills
 * SelectedBlends from the plan's blends and then UnSelectedBlends from the farm's other blends.
 * Each command writes its change to storage at once, through Save, Delete or the plan manager. The
 * command then rebuilds the lists and sets BlendsChanged so that the caller can see the plan was
 * edited.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace DalbeZo.Views.VariableRate
{
    using CropRecordsClientDB;
    using CropRecordsWPF;

    [SRDITransient]
    public class FertilityPlanBlendPicker_ViewModel : ViewModelBase
    {
        IServiceProvider serviceProvider;
        CRDataContext crDataContext;
        /// <summary>
        /// Both lists are created once here. Later refreshes clear them in place and never replace
        /// them, so bindings made to them stay attached.
        /// </summary>
        public FertilityPlanBlendPicker_ViewModel(IServiceProvider serviceProvider, CRDataContext crDataContext)
        {
            this.serviceProvider = serviceProvider;
            this.crDataContext = crDataContext;
            UnSelectedBlends = new BindingList<FertilityPlanBlendPicker_Blend_ViewModel>();
            SelectedBlends = new BindingList<FertilityPlanBlendPicker_Blend_ViewModel>();
        }

        public override Type WPFViewType()
        {
            return typeof(VariableRateUpdateFertilityPlanTotals_View);
        }

        /// <summary>
        /// Every command sets this to true. No code in this class ever resets it.
        /// </summary>
        public bool BlendsChanged { get; set; }
        public BindingList<FertilityPlanBlendPicker_Blend_ViewModel> UnSelectedBlends { get; set; }
        public BindingList<FertilityPlanBlendPicker_Blend_ViewModel> SelectedBlends { get; set; }

        public void SetFertilityPlan(CropRecordsApp app, FertilityPlan fertilityPlan)
        {
            this.App = app;
            _fertilityPlan = fertilityPlan;
            HeaderText = "Pick Blends On Fertility Plan";
            RefreshData();
        }


        /// <summary>
        /// The order matters because the unselected list is filtered against SelectedBlends. If
        /// that list were stale, a blend could show in both lists or in neither.
        /// </summary>
        public void RefreshData()
        {
            PopulateSelectedBlends();
            PopulateUnSelectedBlends();
        }
        private FertilityPlan _fertilityPlan;
        private void PopulateSelectedBlends()
        {
            SelectedBlends.ClearBindingList();
            // With no plan, or a plan that has an empty ID, the list stays empty.
            if (_fertilityPlan == null)
            {
                return;
            }
            if (_fertilityPlan.FertilityPlanID == Guid.Empty)
            {
                return;
            }
            List<FertilityPlanBlend> fertilityPlanBlends = FertilityPlan_Manager.FertilityPlanBlends(_fertilityPlan);
            foreach (FertilityPlanBlend fpb in fertilityPlanBlends)
            {
                // Plan rows with an empty BlendID are not shown.
                if (fpb.BlendID == Guid.Empty) { continue; }
                // A new item view model is resolved from the service provider for each row.
                FertilityPlanBlendPicker_Blend_ViewModel vm = serviceProvider.GetRequiredService<FertilityPlanBlendPicker_Blend_ViewModel>();
                vm.SetFertilityPlanBlend(fpb);
                SelectedBlends.Add(vm);
            }
        }

        private void PopulateUnSelectedBlends()
        {
            UnSelectedBlends.ClearBindingList();
            if (_fertilityPlan == null)
            {
                return;
            }
            // A plan with an empty FarmID gets no unselected blends, because the farm's blends are
            // looked up through that ID.
            if (_fertilityPlan.FarmID == Guid.Empty)
            {
                return;
            }
            Farm_Desktop farm = new Farm_Desktop(crDataContext.UserDBInfo, 
                _fertilityPlan.FarmID);

            List<Blend> blends = Farm_Manager.Blends(farm);
            foreach (Blend blend in blends)
            {
                if (blend.BlendID == Guid.Empty) { continue; }
                // Matching is by BlendID. For example, if the farm has blends A, B and C and the
                // plan holds B, the unselected list gets A and C.
                if (!SelectedBlends.Any(t => t.FertilityPlanBlend.BlendID == blend.BlendID))
                {
                    FertilityPlanBlendPicker_Blend_ViewModel vm = serviceProvider.GetRequiredService<FertilityPlanBlendPicker_Blend_ViewModel>();
                    vm.SetBlend(blend);
                    UnSelectedBlends.Add(vm);
                }
            }
            
        }

        public ICommand AddAllCommand
        {
            get
            {
                return new DelegateCommand(new Action(() =>
                {
                    // The sort order starts at the current UTC tick count and steps 10000 ticks
                    // (one millisecond) per blend. Three blends added at tick t therefore get t,
                    // t+10000 and t+20000, which keeps them in list order.
                    long ticks = DateTime.UtcNow.Ticks;
                    // The loop only reads UnSelectedBlends. The list is rebuilt by RefreshData
                    // once every row has been saved.
                    foreach (FertilityPlanBlendPicker_Blend_ViewModel vm in UnSelectedBlends)
                    {
                        FertilityPlanBlend fpb = new FertilityPlanBlend(crDataContext.UserDBInfo);
                        fpb.FertilityPlanID = _fertilityPlan.FertilityPlanID;
                        fpb.BlendID = vm.Blend.BlendID;
                        fpb.SortOrder = ticks; ticks += 10000L;
                        fpb.Save();
                    }
                    RefreshData();
                    BlendsChanged = true;
                }));
            }
        }
        public ICommand AddCommand
        {
            get
            {
                return new DelegateCommand(new Action(() =>
                {
                    long ticks = DateTime.UtcNow.Ticks;
                    // Only checked rows are added. If none are checked, nothing is saved, but the
                    // lists are still rebuilt and BlendsChanged is still set.
                    List<FertilityPlanBlendPicker_Blend_ViewModel> selected = UnSelectedBlends.Where(t => t.IsSelected).ToList();
                    foreach (FertilityPlanBlendPicker_Blend_ViewModel vm in selected)
                    {
                        FertilityPlanBlend fpb = new FertilityPlanBlend(crDataContext.UserDBInfo);
                        fpb.FertilityPlanID = _fertilityPlan.FertilityPlanID;
                        fpb.BlendID = vm.Blend.BlendID;
                        fpb.SortOrder = ticks; ticks += 10000L;
                        fpb.Save();
                    }
                    RefreshData();
                    BlendsChanged = true;
                }));
            }
        }
        public ICommand RemoveCommand
        {
            get
            {
                return new DelegateCommand(new Action(() =>
                {
                    // Removal acts on the FertilityPlanBlend that each row was built from. Delete
                    // and then Save are called on each of those rows before the lists are rebuilt.
                    List<FertilityPlanBlendPicker_Blend_ViewModel> selected = SelectedBlends.Where(t => t.IsSelected).ToList();
                    foreach (FertilityPlanBlendPicker_Blend_ViewModel vm in selected)
                    {
                        FertilityPlanBlend fpb = vm.FertilityPlanBlend;
                        fpb.Delete();
                        fpb.Save();
                    }
                    RefreshData();
                    BlendsChanged = true;
                }));
            }
        }
        public ICommand RemoveAllCommand
        {
            get
            {
                return new DelegateCommand(new Action(() =>
                {
                    // SelectedBlends is only read during the loop. RefreshData replaces its
                    // contents afterwards.
                    foreach (FertilityPlanBlendPicker_Blend_ViewModel vm in SelectedBlends)
                    {
                        FertilityPlanBlend fpb = vm.FertilityPlanBlend;
                        fpb.Delete();
                        fpb.Save();
                    }
                    RefreshData();
                    BlendsChanged = true;
                }));
            }
        }
        public ICommand MoveUpCommand
        {
            get
            {
                return new DelegateCommand(new Action(() =>
                {
                    // Checked rows are taken in their current list order, top first.
                    List<FertilityPlanBlendPicker_Blend_ViewModel> selected = SelectedBlends.Where(t => t.IsSelected).ToList();
                    
                    // Plan blend IDs are captured before moving because the manager works by plan blend ID,
                    // not by row.
                    List<Guid> lst = new List<Guid>();
                    foreach (FertilityPlanBlendPicker_Blend_ViewModel vm in selected)
                    {
                        Guid blendId = vm.FertilityPlanBlend.FertilityPlanBlendID;
                        lst.Add(blendId);
                    }
                    // IDs are moved top first. This is the counterpart of the reversed order used
                    // when moving down.
                    foreach (Guid blendId in lst)
                    {
                        FertilityPlan_Manager.MoveBlendUp(_fertilityPlan, blendId);
                    }
                    // Only the selected list is rebuilt, because reordering does not change which
                    // farm blends are on the plan.
                    PopulateSelectedBlends();
                    BlendsChanged = true;
                }));
            }
        }
        public ICommand MoveDownCommand
        {
            get
            {
                return new DelegateCommand(new Action(() =>
                {
                    // Checked IDs are collected top first, then walked bottom first below.
                    List<FertilityPlanBlendPicker_Blend_ViewModel> selected = SelectedBlends.Where(t => t.IsSelected).ToList();
                    List<Guid> lst = new List<Guid>();
                    foreach (FertilityPlanBlendPicker_Blend_ViewModel vm in selected)
                    {
                        Guid blendId = vm.FertilityPlanBlend.FertilityPlanBlendID;
                        lst.Add(blendId);
                    }
                    foreach (Guid blendId in Enumerable.Reverse(lst))
                    {
                        // Same per-ID stepping as moving up, in reverse list order so checked
                        // neighbours keep their relative order.
                        FertilityPlan_Manager.MoveBlendDown(_fertilityPlan, blendId);
                    }
                    PopulateSelectedBlends();
                    BlendsChanged = true;
                }));
            }
        }

        /// <summary>
        /// Adds nothing beyond the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
