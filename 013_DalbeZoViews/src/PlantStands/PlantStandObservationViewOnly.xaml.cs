/*
 * Hosts a read-only display of one plant stand observation. SetPlantStandObservation builds a
 * fresh view model for the given observation, disposes any previous one first, and makes the new
 * one the DataContext so the bindings switch to the new data. Dispose releases the current view
 * model.
 */
using System.Windows;
using System.Windows.Controls;

using CropRecordsClientDB;

namespace DalbeZo.Views.PlantStands
{
    public partial class PlantStandObservationViewOnly : UserControl
    {
        private CropRecordsApp _App;
        private PlantStandObservation _PlantStandObservation;
        private PlantStandObservationViewOnly_ViewModel _ViewModel = null;

        public PlantStandObservationViewOnly()
        {
            InitializeComponent();
        }

        public void SetPlantStandObservation(CropRecordsApp app, PlantStandObservation plantStandObservation)
        {
            _App = app;
            _PlantStandObservation = plantStandObservation;

            // The old view model is disposed before it is replaced, so each call leaves only one
            // live view model behind the DataContext.
            if (this._ViewModel != null)
            {
                this._ViewModel.Dispose();
                this._ViewModel = null;
            }

            _ViewModel = new PlantStandObservationViewOnly_ViewModel();
            _ViewModel.SetPlantStandObservation(this._App, plantStandObservation);

            this.DataContext = _ViewModel;
        }

        #region EVENT HANDLERS
        void OnNewJobClicked(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        #region Dispose
        public void Dispose()
        {
            if (this._ViewModel != null)
            {
                this._ViewModel.Dispose();
                this._ViewModel = null;
            }
        }
        #endregion
    }
}
