/*
 * Presents one field as an expandable row with three separately loaded child lists: map layer
 * summaries, field operations and field boundaries. SetApp stores the field object and its name.
 * Each child list is fetched only when its own expander flag is set to true, through a background
 * refresh of the field object followed by a continuation on the captured context that builds one
 * child view model per item. Children receive this row's TabbedView when they are created and
 * again through RefreshChildTabbedViews. Setting Expanded alone loads nothing.
 */
using CropRecordsClientDB;
using CropRecordsPCL.JohnDeere;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection.Extensions;
using System.ComponentModel;

namespace DalbeZo.Views.JD.MyJohnDeereBrowser
{
    public class MyJohnDeere_Browser_View_Organization_Farm_Field_ViewModel
        : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser = null;
        private Company _company = null;

        /// <summary>
        /// Each of the three lists is emptied when its fetch starts and is refilled only after a
        /// successful refresh.
        /// </summary>
        public BindingList<MyJohnDeere_Browser_View_Organization_Farm_Field_MapLayerSummary_ViewModel> MapLayerSummaries { get; set; }
            = new BindingList<MyJohnDeere_Browser_View_Organization_Farm_Field_MapLayerSummary_ViewModel>();

        public BindingList<MyJohnDeere_Browser_View_Organization_Farm_Field_FieldOperation_ViewModel> FieldOperations { get; set; }
            = new BindingList<MyJohnDeere_Browser_View_Organization_Farm_Field_FieldOperation_ViewModel>();

        public BindingList<MyJohnDeere_Browser_View_Organization_Farm_Field_FieldBoundary_ViewModel> FieldBoundaries { get; set; }
            = new BindingList<MyJohnDeere_Browser_View_Organization_Farm_Field_FieldBoundary_ViewModel>();

        private string _fieldName = "";
        public string FieldName
        {
            get { return _fieldName; }
            set
            {
                _fieldName = value;
                RaisePropertyChanged("FieldName");
            }
        }


        /// <summary>
        /// Source of all three child lists. It is set in SetApp, which must run before any section
        /// is expanded.
        /// </summary>
        MJD_Field _mjd_field;
        private bool _expanded = false;
        /// <summary>
        /// Only shows or hides the row's sections; the section flags below do the loading.
        /// </summary>
        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                _expanded = value;
                RaisePropertyChanged("Expanded");
                
            }
        }

        private bool _mapLayerSummariesExpanded = false;
        public bool MapLayerSummariesExpanded
        {
            get { return _mapLayerSummariesExpanded; }
            set
            {
                _mapLayerSummariesExpanded = value;
                RaisePropertyChanged("MapLayerSummariesExpanded");
                // Each true assignment fetches again, even if the flag was already true; setting
                // it to false leaves the list as it is.
                if (_mapLayerSummariesExpanded == true)
                {
                    GetMapLayerSummaries();
                }
            }
        }

        private bool _fieldOperationsExpanded = false;
        public bool FieldOperationsExpanded
        {
            get { return _fieldOperationsExpanded; }
            set
            {
                _fieldOperationsExpanded = value;
                RaisePropertyChanged("FieldOperationsExpanded");
                if (_fieldOperationsExpanded == true)
                {
                    GetFieldOperations();
                }
            }
        }

        private bool _fieldBoundariesExpanded = false;
        public bool FieldBoundariesExpanded
        {
            get { return _fieldBoundariesExpanded; }
            set
            {
                _fieldBoundariesExpanded = value;
                RaisePropertyChanged("FieldBoundariesExpanded");
                if (_fieldBoundariesExpanded == true)
                {
                    GetFieldBoundaries();
                }
            }
        }

        public void SetApp
            (
            CropRecordsApp app, 
            ClientDeviceUser clientDeviceUser, 
            Company company,
            MJD_Field mjd_field
            )
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _mjd_field = mjd_field;
            FieldName = mjd_field.JDFieldName;
            _company = company;
        }

        private void GetMapLayerSummaries()
        {
            // Exceptions thrown while starting the fetch stop here. Failures inside the background
            // task don't reach this catch; they show only as refreshedSuccessfully staying false.
            try
            {
                TryGetMapLayerSummaries();
            }
            catch (Exception e)
            {
               
            }
        }

        private void TryGetMapLayerSummaries()
        {
            bool refreshedSuccessfully = false;
            // Clearing up front shows an empty section while loading and removes children left
            // from an earlier expand.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(MapLayerSummaries);
            Task.Run(async () => {

                // Awaited off the UI thread; the bool result tells the continuation whether to
                // rebuild.
                var result = await _mjd_field.RefreshMapLayerSummaries().ConfigureAwait(true);
                refreshedSuccessfully = result;
            }).ContinueWith(t =>
            {
                // ContinueWith also runs after a fault, so a failed or false refresh leaves the
                // section empty.
                if (refreshedSuccessfully == false)
                {
                    return;
                }
                // The second clear covers overlapping expands. Two continuations both read
                // _mjd_field.MapLayerSummaries, and without this clear the later one would add
                // every summary a second time.
                CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(MapLayerSummaries);
                foreach(var mjd_maplayersummary in _mjd_field.MapLayerSummaries)
                {
                    // Created directly, not through the service provider; its own map layer
                    // children are resolved from the service provider.
                    var newmaplayersummary = new MyJohnDeere_Browser_View_Organization_Farm_Field_MapLayerSummary_ViewModel();
                    newmaplayersummary.SetApp(App, _clientDeviceUser, _company, mjd_maplayersummary);
                    newmaplayersummary.TabbedView = TabbedView;
                    MapLayerSummaries.Add(newmaplayersummary);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void GetFieldOperations()
        {
            try
            {
                TryGetFieldOperations();
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Follows the same clear, refresh, check and rebuild sequence as the map layer summaries,
        /// applied to the field's operations.
        /// </summary>
        private void TryGetFieldOperations()
        {
            bool refreshedSuccessfully = false;
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(FieldOperations);
            Task.Run(async () => {

                var result = await _mjd_field.RefreshFieldOperations().ConfigureAwait(true);
                refreshedSuccessfully = result;
            }).ContinueWith(t =>
            {
                if (refreshedSuccessfully == false)
                {
                    return;
                }
                // Cleared again for the same reason as above: the last continuation to run leaves
                // exactly one copy of each operation.
                CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(FieldOperations);
                foreach (var mjd_fieldoperation in _mjd_field.FieldOperations)
                {
                    var newfieldoperation = new MyJohnDeere_Browser_View_Organization_Farm_Field_FieldOperation_ViewModel();
                    newfieldoperation.SetApp(App, _clientDeviceUser, _company, mjd_fieldoperation);
                    newfieldoperation.TabbedView = TabbedView;
                    FieldOperations.Add(newfieldoperation);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        private void GetFieldBoundaries()
        {
            try
            {
                TryGetFieldBoundaries();
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Follows the same sequence again for boundaries; each boundary row offers a shapefile
        /// download.
        /// </summary>
        private void TryGetFieldBoundaries()
        {
            bool refreshedSuccessfully = false;
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(FieldBoundaries);
            Task.Run(async () => {

                var result = await _mjd_field.RefreshFieldBoundaries().ConfigureAwait(true);
                refreshedSuccessfully = result;
            }).ContinueWith(t =>
            {
                if (refreshedSuccessfully == false)
                {
                    return;
                }
                // The second clear guards against duplicate rows when two boundary fetches
                // overlap.
                CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(FieldBoundaries);
                foreach (var mjd_fieldboundary in _mjd_field.FieldBoundaries)
                {
                    var newfieldboundary = new MyJohnDeere_Browser_View_Organization_Farm_Field_FieldBoundary_ViewModel();
                    newfieldboundary.SetApp(App, _clientDeviceUser, _company, mjd_fieldboundary);
                    newfieldboundary.TabbedView = TabbedView;
                    FieldBoundaries.Add(newfieldboundary);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        /// <summary>
        /// Copies this row's TabbedView into every existing child of all three lists; children
        /// created later receive it when they are built.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (var mjd_maplayersummary in MapLayerSummaries)
            {
                mjd_maplayersummary.TabbedView = TabbedView;
            }
            foreach (var mjd_fieldoperation in FieldOperations)
            {
                mjd_fieldoperation.TabbedView = TabbedView;
            }
            foreach (var mjd_fieldboundary in FieldBoundaries)
            {
                mjd_fieldboundary.TabbedView = TabbedView;
            }
        }

        public override void Dispose()
        {
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(MapLayerSummaries);
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(FieldOperations);
            base.Dispose();
        }

    }
}
