/*
 * View model for a single field's mapping logistics screen. It is resolved from the service
 * provider and then configured by SetApp with the app, company, grower, farm and field. SetApp
 * loads the company's standard soil sample packages, starts loading lorbebexes, and builds a new
 * row view model for the current season; any later change to Season builds another one. Once
 * subscribed, app notifications refresh the row view model when other screens change this field,
 * and keep StandardPackages in step with the company's package creates, updates and deletes.
 * Dispose clears the lists and disposes the row view model.
 */
using DalbeZo.Views;
using DalbeZo.Views.Mapping;
using CropRecordsClientDB;
using CropRecordsWPF;
using GongSolutions.Wpf.DragDrop;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace DalbeZo.Views.Mapping
{
    [CropRecordsPCL.SRDITransient]
    public class MappingLogistics_View_Field_ViewModel : ViewModelBase
    {
        /// <summary>
        /// The context fields stay null until SetApp runs; CreateFieldViewModel and the event
        /// handlers read them, so SetApp must come first.
        /// </summary>
        private CropRecordsClientDB.Company _company;
        private CropRecordsClientDB.Company _grower;
        private CropRecordsClientDB.Farm_Desktop _farm;
        private CropRecordsClientDB.Field _field;

        /// <summary>
        /// Backing field for Season. GetSeasons fills it by reference, which bypasses the setter
        /// and so does not build a row view model.
        /// </summary>
        private string season = "";
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
        private MappingLogistics_View_Row_ViewModel fieldViewModel;

        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// Replaced by a new instance on every CreateFieldViewModel call, and raises a change so
        /// the view rebinds to the new instance.
        /// </summary>
        public MappingLogistics_View_Row_ViewModel FieldViewModel
        {
            get { return fieldViewModel; }
            set
            {
                fieldViewModel = value;
                RaisePropertyChanged("FieldViewModel");
            }
        }

        /// <summary>
        /// Names the WPF control that displays this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(MappingLogisticsViewField);
        }

        /// <summary>
        /// Every assignment, even of an unchanged value, raises a change and rebuilds
        /// FieldViewModel for the new season.
        /// </summary>
        public string Season
        {
            get { return season; }
            set
            {
                season = value;
                RaisePropertyChanged("Season");
                CreateFieldViewModel();
            }
        }

        public System.ComponentModel.BindingList<string> Seasons { get; set; } = new BindingList<string>();

        public BindingList<UnLinkedComboBoxTextAndIDViewModel> StandardPackages { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>() { };
        public BindingList<MappingLogistics_View_LorbeBex_ViewModel> LorbeBexes { get; set; } = new BindingList<MappingLogistics_View_LorbeBex_ViewModel>() { };

        public MappingLogistics_View_Field_ViewModel(CropRecordsClientDB.ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            this._serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
            // Resolved here so FieldViewModel is non-null from construction; SetApp replaces it
            // with one bound to the field.
            this.fieldViewModel = this._serviceProvider.GetRequiredService<MappingLogistics_View_Row_ViewModel>();

            // Identifies this screen. Events carrying the same SourceScreen came from this screen
            // and are skipped by the field handlers. Each row view model is given this value too.
            SourceScreen = Guid.NewGuid();
            GetSeasons();
        }

        private void GetSeasons()
        {
            string tempSeason = string.Empty;
            // SetSeasonData fills Seasons and may write the season through the ref. The change
            // notification is therefore raised by hand, since the setter was not used.
            ViewModelHelpers.SetSeasonData(Seasons, ref season, ref tempSeason);
            RaisePropertyChanged("Season");
        }

        /// <summary>
        /// An async void method: SetApp continues without waiting, and LorbeBexes is filled only
        /// once the awaited fetch completes.
        /// </summary>
        private async void GetLorbeBexes()
        {
            var items = await MappingLogistics_View_Shared.GetLorbeBexes(App, _clientDeviceUser);

            // The list is cleared only after the fetch returns, so bound controls keep the old
            // entries while loading.
            ViewModelBase_Manager.ClearBindingList(LorbeBexes);
            foreach (var option in items)
            {
                LorbeBexes.Add(option);
            }
        }

        /// <summary>
        /// Always resolves a fresh row view model rather than reusing the current one. It copies
        /// this screen's SourceScreen and TabbedView into the new instance and hands it the stored
        /// context and season.
        /// </summary>
        private void CreateFieldViewModel()
        {
            FieldViewModel = _serviceProvider.GetRequiredService<MappingLogistics_View_Row_ViewModel>();
            FieldViewModel.SourceScreen = SourceScreen;
            FieldViewModel.TabbedView = TabbedView;
            FieldViewModel.SetField(this.App, _clientDeviceUser, _company, _grower, _farm, _field, this.season);
        }

        /// <summary>
        /// The assignments come first because the steps after them read App, _company and the other
        /// context fields. The row view model is built last, once the context is in place.
        /// </summary>
        public void SetApp(CropRecordsApp app, CropRecordsClientDB.Company company, CropRecordsClientDB.Company grower,
            CropRecordsClientDB.Farm_Desktop farm, CropRecordsClientDB.Field field)
        {
            this.App = app;
            _company = company;
            _grower = grower;
            _farm = farm;
            _field = field;

            // A farm named North and a field named F1 give the header "Mapping
            // Logistics-North-F1"; farm and field must be non-null here.
            this.HeaderText = "Mapping Logistics-" + farm.FarmName + "-" + field.FieldName;

            GetStandardPackages();
            GetLorbeBexes();
            CreateFieldViewModel();

        }

        /// <summary>
        /// Handlers are attached only while SubscribedToEvents is false, so a repeat call does not
        /// attach them twice. WeakEventManager lets the event source hold them without keeping this
        /// view model alive. App must already be set.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.CompanySoilSamplePackage_EventArgs>.AddHandler(App.crNotificationSource, "CompanySoilSamplePackage_Event", On_CompanySoilSamplePackage_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.SoilTestSampleName_EventArgs>.AddHandler(App.crNotificationSource, "SoilTestSampleName_Event", On_SoilTestSampleName_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.FieldWorkOrderSoilTest_EventArgs>.AddHandler(App.crNotificationSource, "FieldWorkOrderSoilTest_Event", On_FieldWorkOrderSoilTest_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.FieldWorkOrder_EventArgs>.AddHandler(App.crNotificationSource, "FieldWorkOrder_Event", On_FieldWorkOrder_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.FieldOperation_EventArgs>.AddHandler(App.crNotificationSource, "FieldOperation_Event", On_FieldOperation_Event);

            }
            base.SubscribeEvents();
        }


        /// <summary>
        /// Detaches the same handlers SubscribeEvents attached, and only while SubscribedToEvents
        /// is true.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.CompanySoilSamplePackage_EventArgs>.RemoveHandler(App.crNotificationSource, "CompanySoilSamplePackage_Event", On_CompanySoilSamplePackage_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.SoilTestSampleName_EventArgs>.RemoveHandler(App.crNotificationSource, "SoilTestSampleName_Event", On_SoilTestSampleName_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.FieldWorkOrderSoilTest_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldWorkOrderSoilTest_Event", On_FieldWorkOrderSoilTest_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.FieldWorkOrder_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldWorkOrder_Event", On_FieldWorkOrder_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.FieldOperation_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldOperation_Event", On_FieldOperation_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Refreshes only for changes to this field made by other screens; a change from this
        /// screen carries its own SourceScreen and is skipped.
        /// </summary>
        public void On_FieldWorkOrder_Event(object? Source, CropRecordsClientDB.FieldWorkOrder_EventArgs args)
        {
            if (args.SourceScreen != SourceScreen && args.FieldID == this._field.FieldID)
            {
                FieldViewModel.Refresh();
            }
        }

        /// <summary>
        /// Same filter as the work order handler: other screens, this field only.
        /// </summary>
        public void On_FieldOperation_Event(object? Source, CropRecordsClientDB.FieldOperation_EventArgs args)
        {
            if (args.SourceScreen != SourceScreen && args.FieldID == this._field.FieldID)
            {
                FieldViewModel.Refresh();
            }
        }


        /// <summary>
        /// Same filter as the work order handler: other screens, this field only.
        /// </summary>
        public void On_FieldWorkOrderSoilTest_Event(object? Source, CropRecordsClientDB.FieldWorkOrderSoilTest_EventArgs args)
        {
            if (args.SourceScreen != SourceScreen && args.FieldID == this._field.FieldID)
            {
                FieldViewModel.Refresh();
            }
        }

        /// <summary>
        /// Filters by company only, not by SourceScreen, so changes made from this screen are
        /// applied as well. Create adds an entry, Update renames every entry with the package ID,
        /// and Destroy removes every entry with that ID.
        /// </summary>
        public void On_CompanySoilSamplePackage_Event(object? Source, CropRecordsClientDB.CompanySoilSamplePackage_EventArgs args)
        {
            if (args.CompanyID == this._company.CompanyID)
            {
                if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Create)
                {
                    StandardPackages.Add(new UnLinkedComboBoxTextAndIDViewModel(args.SoilSamplePackageName, args.CompanySoilSamplePackageID));
                }
                else if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Update)
                {
                    // ToList takes the matching entries before any of them are touched, and every
                    // duplicate with the ID is renamed.
                    foreach (UnLinkedComboBoxTextAndIDViewModel oldItem in StandardPackages.Where(t => t.ID == args.CompanySoilSamplePackageID).ToList())
                    {
                        oldItem.Text = args.SoilSamplePackageName;
                    }
                }
                else if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Destroy)
                {
                    // The matches are copied first because removing from StandardPackages while
                    // enumerating it directly would throw.
                    foreach (UnLinkedComboBoxTextAndIDViewModel oldItem in StandardPackages.Where(t => t.ID == args.CompanySoilSamplePackageID).ToList())
                    {
                        StandardPackages.Remove(oldItem);
                    }
                }

                // Re-sorts after any event for the company, so a renamed or new package lands in
                // its sorted position.
                CropRecordsWPF.Helper.BindingListHelper.Sort(StandardPackages);
            }

        }

        public void On_SoilTestSampleName_Event(object? Source, CropRecordsClientDB.SoilTestSampleName_EventArgs args)
        {
            if (args.SourceScreen != SourceScreen && args.FieldID == this._field.FieldID)
            {
                FieldViewModel.Refresh();
            }
        }

        /// <summary>
        /// Rebuilds StandardPackages from the packages stored for _company, then sorts the list
        /// once.
        /// </summary>
        private void GetStandardPackages()
        {
            ViewModelBase_Manager.ClearBindingList(StandardPackages);
            {
                foreach (CropRecordsClientDB.CompanySoilSamplePackage package in CropRecordsClientDB.Company_Manager.CompanySoilSamplePackages(this._company))
                {
                    StandardPackages.Add(new UnLinkedComboBoxTextAndIDViewModel(package.SoilSamplePackageName, package.CompanySoilSamplePackageID));
                }
            }
            CropRecordsWPF.Helper.BindingListHelper.Sort(StandardPackages);
        }

        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Seasons);
            // With RaiseListChangedEvents off, clearing LorbeBexes sends no ListChanged
            // notifications to bound controls.
            this.LorbeBexes.RaiseListChangedEvents = false;
            ViewModelBase_Manager.ClearBindingList(LorbeBexes);
            if (FieldViewModel != null)
            {
                FieldViewModel.Dispose();
                // Setting the property rather than the field raises a change, so the view lets go
                // of the disposed row view model.
                FieldViewModel = null;
            }
            ViewModelBase_Manager.ClearBindingList(StandardPackages);

            base.Dispose();
        }

        /// <summary>
        /// CreateFieldViewModel copies TabbedView only when the row view model is created, so later
        /// changes are pushed down here.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            this.FieldViewModel.TabbedView = this.TabbedView;
        }
    }
}
