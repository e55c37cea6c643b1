/*
 * Presents one map layer summary as an expandable row whose children are map layer view models.
 * Expanding the row asks the summary object to refresh its map layers, and a continuation on the
 * captured context fills MapLayers. Refreshes here are chained through _refreshTask and stamped
 * with _refreshVersion, so overlapping expands run one after another and only the newest one fills
 * the list. Children are resolved from the current user's service provider rather than constructed
 * directly.
 */
using CropRecordsClientDB;
using CropRecordsPCL.JohnDeere;
using Microsoft.Extensions.DependencyInjection;
using System.ComponentModel;

namespace DalbeZo.Views.JD.MyJohnDeereBrowser
{
    public class MyJohnDeere_Browser_View_Organization_Farm_Field_MapLayerSummary_ViewModel
        : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser = null;
        private MJD_MapLayerSummary _mjdMaplayersummary = null;
        private Company _company = null;
        /// <summary>
        /// Holds the most recently started refresh, and each new refresh awaits it first. It starts
        /// completed, so the first refresh has nothing to wait for.
        /// </summary>
        private Task _refreshTask = Task.CompletedTask;
        /// <summary>
        /// Incremented each time a refresh starts; a continuation fills the list only if its own
        /// stamp still equals this value.
        /// </summary>
        private int _refreshVersion = 0;
        public BindingList<MyJohnDeere_Browser_View_Organization_Farm_Field_MapLayer_ViewModel> MapLayers { get; set; }
        = new BindingList<MyJohnDeere_Browser_View_Organization_Farm_Field_MapLayer_ViewModel>();
        private string _title;
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged("Title");
            }
        }

        private bool _expanded = false;
        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                _expanded = value;
                RaisePropertyChanged("Expanded");
                if(_expanded == true)
                {
                    GetMapLayers();
                }
            }
        }

        public void SetApp
            (
            CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            Company company,
            MJD_MapLayerSummary mjd_maplayersummary
            )
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _mjdMaplayersummary = mjd_maplayersummary;
            _company = company;
            Title = mjd_maplayersummary.Title;
        }

        private void GetMapLayers()
        {
            try
            {
                TryGetMapLayers();
            }
            catch (Exception e)
            {

            }
        }

        private void TryGetMapLayers()
        {
            bool refreshedSuccessfully = false;
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(MapLayers);
            var previousRefresh = _refreshTask;
            // Example: two quick expands take versions 1 and 2. Refresh 2 waits for refresh 1;
            // continuation 1 then sees 1 != 2 and returns, and only continuation 2 adds layers, so
            // each layer appears once.
            var version = ++_refreshVersion;
            _refreshTask = Task.Run(async () => {
                // A failure of the previous refresh is swallowed so that it can't stop this one
                // from running.
                try { await previousRefresh.ConfigureAwait(false); } catch { }
                var result = await _mjdMaplayersummary.RefreshMapLayers().ConfigureAwait(true);
                refreshedSuccessfully = result;
            });
            _refreshTask.ContinueWith(t =>
            {
                if (refreshedSuccessfully == false || version != _refreshVersion)
                {
                    return;
                }
                foreach(var mjd_maplayer in _mjdMaplayersummary.MapLayers)
                {
                    // Resolved from the user's service provider so the constructor's navigator
                    // dependency is supplied. GetRequiredService throws if the type isn't
                    // registered.
                    var newmaplayer = _clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<MyJohnDeere_Browser_View_Organization_Farm_Field_MapLayer_ViewModel>();
                    newmaplayer.SetApp(App, _clientDeviceUser, _company, mjd_maplayer);
                    newmaplayer.TabbedView = TabbedView;
                    MapLayers.Add(newmaplayer);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public override void RefreshChildTabbedViews()
        {
            foreach (var mjd_maplayer in MapLayers)
            {
                mjd_maplayer.TabbedView = TabbedView;
            }
        }

        public System.Windows.Input.ICommand UploadMapLayerCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {

                });
            }
        }

        public override void Dispose()
        {
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(MapLayers);
            base.Dispose();
        }

    }
}
