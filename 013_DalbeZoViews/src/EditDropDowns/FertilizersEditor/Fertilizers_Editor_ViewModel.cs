/*
 * Keeps an editable list of all fertilizers, with one row view model per record from the database,
 * plus fixed lists of default rate unit strings for imperial and metric. SetApp stores the app and
 * loads the rows. After that, the list is kept current from Fertilizer notifications instead of
 * being reloaded. Creations add a row, while updates that make a record obsolete, and destroy
 * events, remove rows with that ID. The add button only creates and saves a new record; its row
 * comes from the Create notification.
 */
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection.Metadata.Ecma335;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.FertilizersEditor
{
    [CropRecordsPCL.SRDITransient()]
    public class Fertilizers_Editor_ViewModel : ViewModelBase
    {
        CropRecordsClientDB.CRDataContext glp;
        public Fertilizers_Editor_ViewModel(CropRecordsClientDB.CRDataContext dataContext) {

            glp = dataContext;

            AllFertilizers = new BindingList<Fertilizers_Editor_Row_ViewModel>();
            // Fixed choices offered for default units; they are set once here and not changed
            // elsewhere in this class.
            DefaultUnitsImperialList = new ObservableCollection<string>(new[] { "lbs/ac","lbs/ac Actual N","gal/ac US", "gal/ac IMP" });
            DefaultUnitsMetricList =new ObservableCollection<string>(new[] { "kg/ha","L/ha","t/ha" });
        }

        public override Type WPFViewType() {
            return typeof(Fertilizers_Editor_View);
        }

        public BindingList<Fertilizers_Editor_Row_ViewModel> AllFertilizers { get; set; }
        public ObservableCollection<string> DefaultUnitsImperialList { get; set; }
        public ObservableCollection<string> DefaultUnitsMetricList { get; set; }
        public void SetApp(CropRecordsApp app)
        {
            // App is assigned before LoadData because every row receives it through SetFertilizer.
            App = app;
            LoadData();
            this.HeaderText = "Fertilizers";
        }

        public void LoadData() {
            AllFertilizers.Clear();
            var fertilizers = CropRecordsClientDB.Common.Fertilizers(glp.UserDBInfo);
            foreach (var f in fertilizers) {

                var vm = new Fertilizers_Editor_Row_ViewModel();
                vm.SetFertilizer(f, App);
                AllFertilizers.Add(vm);
            }

        }
        #region Buttons
        private ICommand addCommand;
        public ICommand AddCommand {
         get {
                if (addCommand == null) {
                    addCommand = new DelegateCommand(AddButtonCommand);
                }
                return addCommand;
            }
        }

        private void AddButtonCommand() {
            CropRecordsClientDB.Fertilizer fertilizer = new CropRecordsClientDB.Fertilizer(glp.UserDBInfo);
            // No row is added here; AllFertilizers gains a row only through On_Fertilizer_Event
            // handling a Create notification.
            fertilizer.Save();
        }


        #endregion
        public override void SubscribeEvents() {

            // Guarded by SubscribedToEvents, and App must be set first since its notification
            // source is used.
            if (SubscribedToEvents == false) {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.Fertilizer_EventArgs>.AddHandler(App.crNotificationSource, "Fertilizer_Event", On_Fertilizer_Event);

            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents() {

            if (SubscribedToEvents == true) {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.Fertilizer_EventArgs>.RemoveHandler(App.crNotificationSource, "Fertilizer_Event", On_Fertilizer_Event);

            }
            base.UnsubscribeEvents();

        }

        /// <summary>
        /// Create loads the record by ID and adds a row only if the record is not obsolete. Update
        /// removes the rows once the record is obsolete and otherwise leaves the list as it is, and
        /// Destroy removes the rows. Example: an Update for a fertilizer whose Obsolete flag was
        /// just set drops its row, while an Update to its name changes nothing here.
        /// </summary>
        public void On_Fertilizer_Event(object Source, CropRecordsClientDB.Fertilizer_EventArgs args) {

            if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Create) {
                var fertilizer = new CropRecordsClientDB.Fertilizer(glp.UserDBInfo, args.FertilizerID);
                if (!fertilizer.Obsolete) {
                    var vm = new Fertilizers_Editor_Row_ViewModel();
                    vm.SetFertilizer(fertilizer,App);
                    AllFertilizers.Add(vm);
                    return;

                }else return;


            }
            if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Update) {

                var fertilizer = new CropRecordsClientDB.Fertilizer(glp.UserDBInfo, args.FertilizerID);
                if (fertilizer.Obsolete) {
                    RemoveFertilizerFromList(args.FertilizerID);
                    return;
                }
                return;

            }
            if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Destroy) {
                RemoveFertilizerFromList(args.FertilizerID);
            }
        }

        private void RemoveFertilizerFromList(Guid fertilizerID) {
            // Matches are collected first and removed afterwards, because removing from
            // AllFertilizers inside its own foreach would invalidate the enumerator; every row
            // with the ID is removed.
            List<Fertilizers_Editor_Row_ViewModel> removeFertilizers = new List<Fertilizers_Editor_Row_ViewModel>();
            foreach (var f in AllFertilizers) {

                if (f.FertilizerID == fertilizerID) {
                    removeFertilizers.Add(f);
                }
            }
            foreach (var fe in removeFertilizers) {
                AllFertilizers.Remove(fe);
            }
        }

        /// <summary>
        /// Empties the row list through ViewModelBase_Manager before base disposal.
        /// </summary>
        public override void Dispose() {
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<Fertilizers_Editor_Row_ViewModel>(this.AllFertilizers);
            base.Dispose();
        }

    }    
}
