/*
 * Lists a farm's blends as row view models and holds a detail view model for the one selected
 * blend. SetFarm must run first, because it supplies App and the farm that loading, adding and
 * event filtering all read. Adding a blend only saves a new record and notes its ID; the row
 * appears when the matching Blend_Event Create notification arrives, and that handler then selects
 * it. Update and Destroy notifications reload or remove rows, and dispose of the detail view model
 * when its blend goes away.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.FarmView.FarmBlends
{
    [CropRecordsPCL.SRDITransient()]
    public class FarmBlends_ViewModel : ViewModelBase
    {
        // view model for FarmBlends_View
        private CropRecordsClientDB.ClientDeviceUser clientDeviceUser;
        private IServiceProvider serviceProvider;
        private CropRecordsClientDB.Farm_Desktop farm1;
        private FarmBlend_Selected_View_ViewModel selectedBlend;
        private string farmName;

        /// <summary>
        /// DelayedSelectBlendID starts as Guid.Empty, meaning no newly added blend is waiting to be
        /// selected.
        /// </summary>
        public FarmBlends_ViewModel(CropRecordsClientDB.ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            this.clientDeviceUser = clientDeviceUser;
            this.serviceProvider = serviceProvider;
            Blends = new BindingList<FarmBlendRow_ViewModel>();
            farmName = "";
            DelayedSelectBlendID = Guid.Empty;
        }
        public override Type WPFViewType() { return typeof(FarmBlends_View); }
        public BindingList<FarmBlendRow_ViewModel> Blends { get; set; }
        public FarmBlend_Selected_View_ViewModel SelectedBlend
        {
            get { return selectedBlend; }
            set
            {
                selectedBlend = value;
                RaisePropertyChanged("SelectedBlend");
            }
        }
        public string FarmName
        {
            get { return farmName; }
            set
            {
                farmName = value;
                RaisePropertyChanged("FarmName");
            }

        }
        /// <summary>
        /// Sets App and farm1 before LoadBlends, which reads both to build the rows.
        /// </summary>
        public void SetFarm(CropRecordsApp app, CropRecordsClientDB.Farm_Desktop farm1)
        {
            this.App = app;
            this.farm1 = farm1;
            this.FarmName = farm1.FarmName;
            this.HeaderText = "Blends";

            this.LoadBlends();
        }

        private void LoadBlends()
        {
            // Clears existing rows first, so calling SetFarm again replaces the list instead of
            // appending to it.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(this.Blends);
            var blends = CropRecordsClientDB.Farm_Manager.Blends(this.farm1);
            var rowVMs = new System.Collections.Generic.List<FarmBlendRow_ViewModel>();
            foreach (var blend in blends)
            {
                var rowVM = new FarmBlendRow_ViewModel();
                rowVM.SetBlend(this.App, blend);
                rowVMs.Add(rowVM);
            }
            // Sorted with the row type's default comparison before anything is added, so the bound
            // list receives rows already in order; rows added later by On_Blend_Event go to the
            // end instead.
            rowVMs.Sort();
            foreach (var rowVM in rowVMs)
            {
                this.Blends.Add(rowVM);
            }
            rowVMs.Clear();
        }
        private ICommand addBlendCommand;
        public ICommand AddBlendCommand
        {
            get
            {
                // The command is built on first read and cached, so bindings always receive the
                // same instance.
                return this.addBlendCommand ??
                    (this.addBlendCommand = new CropRecordsWPF.DelegateCommand(
                    () =>
                    {
                        this.AddBlendAction();
                    }));
            }
        }
        /// <summary>
        /// Saves a new blend named "New Blend" for this farm without touching Blends; the row comes
        /// from the Create event. The ID is recorded before Save so it is already pending if that
        /// event is handled during the save.
        /// </summary>
        private void AddBlendAction()
        {
            var blend = new CropRecordsClientDB.Blend(this.farm1.DBInfo);
            blend.BlendID = Guid.NewGuid();
            blend.FarmID = this.farm1.FarmID;
            blend.Description = "New Blend";
            this.DelayedSelectBlendID = blend.BlendID;
            blend.Save();
        }


        private CropRecordsWPF.RelayCommand<FarmBlendRow_ViewModel> selectBlendCommand;
        public CropRecordsWPF.RelayCommand<FarmBlendRow_ViewModel> SelectBlendCommand
        {
            get
            {
                return this.selectBlendCommand ??
                       (this.selectBlendCommand = new CropRecordsWPF.RelayCommand<FarmBlendRow_ViewModel>(this.SelectBlendAction));
            }
        }
        /// <summary>
        /// Disposes any previous detail view model, resolves a fresh one from the service provider
        /// and gives it a Blend reloaded by ID from the same DBInfo. It then marks the chosen row
        /// selected and clears the flag on every other row.
        /// </summary>
        private async Task SelectBlendAction(FarmBlendRow_ViewModel blendToSelect)
        {
            if (this.selectedBlend != null)
            {
                this.selectedBlend.Dispose();
                this.selectedBlend = null;
            }

            // set the selectedBlend (Blend_Selected_View)
            var blendSelectedView = this.serviceProvider.GetRequiredService<FarmBlend_Selected_View_ViewModel>();
            var blend = new CropRecordsClientDB.Blend(blendToSelect.blend.DBInfo, blendToSelect.blend.BlendID);
            blendSelectedView.SetBlend(this.App, this.clientDeviceUser, blend);
            blendSelectedView.TabbedView = this.TabbedView;
            this.SelectedBlend = blendSelectedView;
            blendToSelect.IsSelected = true;

            this.UnSelectAllOtherBlends(blendToSelect.BlendID);
        }

        /// <summary>
        /// Clears IsSelected on every row whose ID differs, leaving any row with the given ID
        /// selected.
        /// </summary>
        private void UnSelectAllOtherBlends(Guid blendID)
        {
            foreach (var b in this.Blends)
            {
                if (b.IsSelected && b.BlendID != blendID)
                {
                    b.IsSelected = false;
                }
            }
        }


        /// <summary>
        /// The handler is added only while SubscribedToEvents is false, so repeated calls do not
        /// register it twice. WeakEventManager keeps the notification source from holding this view
        /// model alive.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!this.SubscribedToEvents)
            {
                System.Windows.WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.Blend_EventArgs>.AddHandler(this.App.crNotificationSource, "Blend_Event", On_Blend_Event);
            }
            base.SubscribeEvents();
        }

        /// <summary>
        /// Removes the handler only while SubscribedToEvents is true, mirroring SubscribeEvents.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (this.SubscribedToEvents)
            {
                System.Windows.WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.Blend_EventArgs>.RemoveHandler(this.App.crNotificationSource, "Blend_Event", On_Blend_Event);
            }
            base.UnsubscribeEvents();
        }


        /// <summary>
        /// ID of a blend added here whose Create event has not yet arrived; Guid.Empty means none
        /// is pending.
        /// </summary>
        Guid DelayedSelectBlendID;
        /// <summary>
        /// Notifications for other farms are ignored. Create appends a row and, if it matches the
        /// pending ID, selects it and clears that ID. Update reloads the blend and treats an
        /// Obsolete one as deleted. Destroy drops the rows outright.
        /// </summary>
        public void On_Blend_Event(object Source, CropRecordsClientDB.Blend_EventArgs args)
        {
            if (args.FarmID == this.farm1.FarmID) // this is to check if the message is for this view
            {
                if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Create)
                {
                    var blend = new CropRecordsClientDB.Blend(this.farm1.DBInfo, args.BlendID);
                    var blendRow = new FarmBlendRow_ViewModel();
                    blendRow.SetBlend(this.App, blend);
                    this.Blends.Add(blendRow);

                    if (this.DelayedSelectBlendID != Guid.Empty)
                    {
                        if (this.DelayedSelectBlendID == args.BlendID)
                        {
                            this.SelectBlendAction(blendRow);
                            this.DelayedSelectBlendID = Guid.Empty;
                        }
                    }
                }
                else if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Update)
                {
                    var blend = new CropRecordsClientDB.Blend(this.farm1.DBInfo, args.BlendID);
                    // Obsolete is how DeleteCustomProductRowVM-style soft deletes arrive, so this
                    // branch removes the row and closes the detail view model if it showed this
                    // blend.
                    if (blend.Obsolete)
                    {
                        // the user has deleted the blend so remove it
                        if (this.selectedBlend != null)
                        {
                            // the blend was the selected view
                            if (this.selectedBlend.BlendID == args.BlendID)
                            {
                                this.selectedBlend.Dispose();
                                this.SelectedBlend = null;
                            }
                        }
                        this.RemoveItemsFromBlendsList(args.BlendID);
                    }
                    else
                    {
                        // update the individul .Blends list item
                        this.UpdateItemsInBlendsList(args.BlendID);
                    }
                }
                else if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Destroy)
                {
                    if (this.selectedBlend != null)
                    {
                        // the blend was the selected view
                        if (this.selectedBlend.BlendID == args.BlendID)
                        {
                            this.selectedBlend.Dispose();
                            this.SelectedBlend = null;
                        }
                    }
                    // remove the item from the blends list
                    this.RemoveItemsFromBlendsList(args.BlendID);
                }
            }
        }
        /// <summary>
        /// Matching rows are gathered first and removed afterwards, because changing a BindingList
        /// while enumerating it throws; every row with the ID is removed and disposed, duplicates
        /// included.
        /// </summary>
        private void RemoveItemsFromBlendsList(Guid BlendID)
        {
            var list = new System.Collections.Generic.List<FarmBlendRow_ViewModel>();
            foreach (var item in this.Blends)
            {
                if (item.BlendID == BlendID)
                {
                    list.Add(item);
                }
            }
            foreach (var item in list)
            {
                this.Blends.Remove(item);
                item.Dispose();
            }

        }

        /// <summary>
        /// Reloads every row with the given ID in place, leaving list order unchanged.
        /// </summary>
        private void UpdateItemsInBlendsList(Guid BlendID)
        {
            foreach (var item in this.Blends)
            {
                if (item.BlendID == BlendID)
                {
                    item.Reload();
                }
            }
        }

        /// <summary>
        /// Passes the current TabbedView down to the detail view model, which received it when it
        /// was selected.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            if (this.SelectedBlend != null)
            {
                this.SelectedBlend.TabbedView = this.TabbedView;
            }
        }

        /// <summary>
        /// Disposes the detail view model and clears the rows before the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            if (this.selectedBlend != null) { this.selectedBlend.Dispose(); }
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(this.Blends);
            base.Dispose();
        }
    }
}
