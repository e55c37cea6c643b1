/*
 * Hosts a season picker and one child row view model for a single field, and builds a new child
 * each time the field or the season is set. It listens for field work order and field operation
 * notifications. When a notification concerns this field and came from another screen, it
 * refreshes the child. SetField must run before a notification arrives, because the handlers read
 * the field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL;
using CropRecordsWPF;
using CropRecordsClientDB;

namespace DalbeZo.Views.SwatMapsLogistics
{
    [SRDITransient]
    public class SwatMapsLogisticsView_Field_ViewModel : ViewModelBase
    {
        #region Init
        private readonly IServiceProvider _serviceProvider;
        private Company _company;
        private Company _grower;
        private Farm_Desktop _farm;
        private Field _field;
        private ClientDeviceUser _clientDeviceUser;

        private SwatMapsLogisticsView_Row_ViewModel _fieldViewModel;
        public SwatMapsLogisticsView_Row_ViewModel FieldViewModel
        {
            get => _fieldViewModel;
            set
            {
                _fieldViewModel = value;
                RaisePropertyChanged(nameof(FieldViewModel));
            }
        }

        public SwatMapsLogisticsView_Field_ViewModel(
            IServiceProvider serviceProvider, CropRecordsApp app, ClientDeviceUser clientDeviceUser)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
            // The handlers below ignore notifications whose SourceScreen equals this id, and the
            // same id is copied into each child.
            SourceScreen = Guid.NewGuid();
            _fieldViewModel = _serviceProvider.GetRequiredService<SwatMapsLogisticsView_Row_ViewModel>();

            // GetSeasons writes _season by reference and bypasses the Season setter, so no child
            // is built here while the field data are still null.
            GetSeasons();
        }
        #endregion

        public override Type WPFViewType() => typeof(SwatMapsLogisticsViewField);


        #region Properties
        public BindingList<string> Seasons { get; set; } = new();

        private string _season = "";
        /// <summary>
        /// Each assignment, even of the same value, builds a new child. Before SetField runs, that
        /// child receives null company, grower, farm and field.
        /// </summary>
        public string Season
        {
            get => _season;
            set
            {
                _season = value;
                RaisePropertyChanged(nameof(Season));
                CreateFieldViewModel();
            }
        }

        #endregion

        #region Get List of Available Seasons
        private void GetSeasons()
        {
            var preferedSeason = string.Empty;

            ViewModelHelpers.SetSeasonData(
                Seasons: Seasons,
                season: ref _season,
                cropYear: ref preferedSeason);

            // Needed because the value changed through the ref argument, which raises no
            // notification.
            RaisePropertyChanged(nameof(Season));
        }
        #endregion

        /// <summary>
        /// SourceScreen and TabbedView are copied before SetField is called on the new child.
        /// Assigning FieldViewModel notifies the view so it binds the new instance.
        /// </summary>
        private void CreateFieldViewModel()
        {
            FieldViewModel = _serviceProvider.GetRequiredService<SwatMapsLogisticsView_Row_ViewModel>();
            FieldViewModel.SourceScreen = SourceScreen;
            FieldViewModel.TabbedView = TabbedView;
            FieldViewModel.SetField(_company, _grower, _farm, _field, _season);
        }

        public void SetField(Company clientDeviceUserContactCompany, Company grower, Farm_Desktop farm, Field field)
        {
            _company = clientDeviceUserContactCompany;
            _grower = grower;
            _farm = farm;
            _field = field;

            // Farm and field are dereferenced here, so neither may be null; a farm named North and
            // a field named F1 give the header Swat Maps Logistics-North-F1.
            HeaderText = $"Swat Maps Logistics-{farm.FarmName}-{field.FieldName}";
            CreateFieldViewModel();

        }


        /// <summary>
        /// The SubscribedToEvents check stops a second call from adding the handlers twice.
        /// WeakEventManager holds only weak references, so the notification source does not keep
        /// this view model alive.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FieldWorkOrder_EventArgs>.AddHandler(App.crNotificationSource, "FieldWorkOrder_Event", On_FieldWorkOrder_Event);
                WeakEventManager<CREventSource, FieldOperation_EventArgs>.AddHandler(App.crNotificationSource, "FieldOperation_Event", On_FieldOperation_Event);

            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FieldWorkOrder_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldWorkOrder_Event", On_FieldWorkOrder_Event);
                WeakEventManager<CREventSource, FieldOperation_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldOperation_Event", On_FieldOperation_Event);

            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Refreshes the current child only for this field, and only when the notification's
        /// SourceScreen differs from this screen's id.
        /// </summary>
        public void On_FieldWorkOrder_Event(object Source, FieldWorkOrder_EventArgs args)
        {
            if (args.SourceScreen != SourceScreen && args.FieldID == _field.FieldID)
            {
                FieldViewModel.Refresh();
            }
        }
        public void On_FieldOperation_Event(object Source, FieldOperation_EventArgs args)
        {
            if (args.SourceScreen != SourceScreen && args.FieldID == _field.FieldID)
            {
                FieldViewModel.Refresh();
            }
        }

        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList<string>(Seasons);
            base.Dispose();
        }
        public override void RefreshChildTabbedViews()
        {
            FieldViewModel.TabbedView = TabbedView;
        }

    }

}
