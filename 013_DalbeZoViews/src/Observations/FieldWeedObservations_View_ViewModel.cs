/*
 * Lists a field's weed observations as child view models for display. SetField records the app,
 * farm, field and the farm's DBInfo, and sets the header to "Field Notes " plus the field name. It
 * then empties Observations and refills it with one child per observation, in the order
 * FieldManager.WeedObservations returns them. Each child is resolved from the service provider and
 * filled through SetWeedObservation before it is added, so the list only ever holds complete
 * entries. Dispose empties the list before the base cleanup.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.ComponentModel;

namespace DalbeZo.Views.Observations
{
    [SRDITransient]
    public class FieldWeedObservations_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Bound list for the view; SetField and Dispose empty it through ViewModelBase_Manager
        /// instead of replacing the instance.
        /// </summary>
        public BindingList<FieldWeedObservations_Observation_View_ViewModel> Observations { get; set; }
        private IServiceProvider ServiceProvider;
        private DBInfo dbinfo;
        private Farm_Desktop farm;
        private Field _field;

        private string noteType = "";
        public string NoteType
        {
            get { return noteType; }
            set
            {
                noteType = value;
                RaisePropertyChanged("NoteType");
            }
        }


        public FieldWeedObservations_View_ViewModel(NoteEditor_View_Tab_Navigator noteEditorViewTabNavigator, IServiceProvider serviceProvider)
        {
            ServiceProvider = serviceProvider;
            // Created once here, so the same list instance lives as long as the view model and
            // SetField only clears and refills it.
            this.Observations = new BindingList<FieldWeedObservations_Observation_View_ViewModel>();
        }
        public override Type WPFViewType()
        {
            return typeof(FieldWeedObservations_View);
        }
        public void SetField(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, Field field)
        {
            App = app;
            this.farm = farm;
            _field = field;
            dbinfo = farm.DBInfo;
            HeaderText = "Field Notes " + this._field.FieldName;

            ViewModelBase_Manager.ClearBindingList(Observations);
            foreach (WeedObservation weedObservation in FieldManager.WeedObservations(_field))
            {
                // GetRequiredService throws if the child view model type is not registered with
                // the container.
                FieldWeedObservations_Observation_View_ViewModel weedObservationView = ServiceProvider.GetRequiredService<FieldWeedObservations_Observation_View_ViewModel>();
                weedObservationView.SetWeedObservation(App,clientDeviceUser,farm, weedObservation);
            this.Observations.Add(weedObservationView);
            }


        }
        public override void RefreshChildTabbedViews()
        {
            base.RefreshChildTabbedViews();
        }
        public override void SubscribeEvents()
        {
            bool isSubscribed = SubscribedToEvents;
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents()
        {
            bool isSubscribed = SubscribedToEvents;
            base.UnsubscribeEvents();
        }
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Observations);
            base.Dispose();
        }


    }
}
