/*
 * A read-only display control for one VRZone observation. Each SetVRZoneObservation call disposes
 * the previous view model, builds a new VRZoneObservationViewOnly_ViewModel for the given
 * observation and binds it as the DataContext. Dispose releases the current view model.
 */
using System.Windows;
using System.Windows.Controls;
using DalbeZo;
using CropRecordsClientDB;

namespace DalbeZo.Views.VRZones
{
    public partial class VRZoneObservationViewOnly : UserControl
    {
        private CropRecordsApp _App = null;
        private VRZoneObservation _VRZoneObservation = null;
        private VRZoneObservationViewOnly_ViewModel _ViewModel = null;

        public VRZoneObservationViewOnly()
        {
            InitializeComponent();
        }

        public void SetVRZoneObservation(CropRecordsApp app, VRZoneObservation vrZoneObservation)
        {
            _App = app;
            _VRZoneObservation = vrZoneObservation;

            // The earlier view model's Dispose runs before its reference is dropped, so each
            // observation shown gets its own view model and only one is live at a time.
            if(_ViewModel != null)
            {
                _ViewModel.Dispose();
                _ViewModel = null;
            }

            _ViewModel = new VRZoneObservationViewOnly_ViewModel();
            _ViewModel.SetVRZoneObservation(_App, vrZoneObservation);
            this.DataContext = _ViewModel;
        }

        private void OnNewJobClicked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Safe to repeat: the second call finds _ViewModel null and does nothing.
        /// </summary>
        public void Dispose()
        {
            if (_ViewModel != null)
            {
                _ViewModel.Dispose();
                _ViewModel = null;
            }
        }
    }
}
