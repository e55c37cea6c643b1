/*
 * Lists a crop planting's plant stand observations by date and reports the one the user picks.
 * SetCropPlanting replaces the view model. A selection change resets the items' Selected flags,
 * loads the chosen observation by ID and passes it to the onPlantStandObservationSelected
 * subscribers, or passes null when nothing is selected.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;

namespace DalbeZo.Views.PlantStands
{
    public partial class PlantStands_SelectByDate_List : UserControl
    {
        PlantStands_SelectByDate_ViewModel _ViewModel;
        CropRecordsApp _App;

        public PlantStands_SelectByDate_List()
        {
            InitializeComponent();
        }

        #region Setup
        public void SetCropPlanting(CropRecordsApp App, CropPlanting cropPlanting,
            PlantStandObservation selectedPlantStandObservation)
        {
            _App = App;

            // The previous view model is disposed before the new one is built, so repeated calls
            // leave one live view model.
            if (this._ViewModel != null)
            {
                this._ViewModel.Dispose();
                this._ViewModel = null;
            }

            _ViewModel = new PlantStands_SelectByDate_ViewModel();
            _ViewModel.SetCropPlanting(App, cropPlanting, selectedPlantStandObservation);

            this.DataContext = _ViewModel;
        }
        #endregion

        #region Events
        public delegate void PlantStandObservationSelectedEvent(PlantStandObservation plantStandObservation);
        public event PlantStandObservationSelectedEvent onPlantStandObservationSelected;
        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        private void RaisePlantStandObservationSelectedEvent(PlantStandObservation plantStandObservation)
        {
            if (onPlantStandObservationSelected != null)
            {
                this.onPlantStandObservationSelected(plantStandObservation);
            }
        }
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox listBox = sender as ListBox;

            // Every Selected flag is cleared first, so at most one item ends up marked.
            foreach (PlantStands_SelectByDate_Item item in this._ViewModel.PlantStands)
            {
                if (item.Selected)
                {
                    item.Selected = false;
                }
            }

            // SelectedIndex is -1 when the selection is cleared, which sends null to subscribers.
            // Indexing PlantStands by SelectedIndex assumes the list box shows the items in the
            // same order.
            if (listBox.SelectedIndex >= 0)
            {
                var selectedItem = _ViewModel.PlantStands[listBox.SelectedIndex];
                if (selectedItem.Selected == false)
                {
                    selectedItem.Selected = true;
                }

                // A new observation object is loaded from the database by ID, because the list
                // item carries only the ID and the date.
                PlantStandObservation plantStandObservation = new PlantStandObservation(
                    _App.NavigationState.dbinfo, selectedItem.PlantStandObservationID);

                RaisePlantStandObservationSelectedEvent(plantStandObservation);
            }
            else
            {
                RaisePlantStandObservationSelectedEvent(null);
            }
        }
        #endregion

        /// <summary>
        /// Disposes the DataContext when it implements IDisposable and then detaches it; any
        /// exception is swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (this != null)
                {
                    if (this.DataContext != null)
                    {
                        if (this.DataContext is IDisposable)
                        {
                            ((IDisposable)this.DataContext).Dispose();
                        }
                        this.DataContext = null;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
