/*
 * A list control for picking one VRZone observation by date. SetCropPlanting swaps in a new
 * VRZones_SelectByDate_ViewModel as the DataContext. When the selection changes, the handler
 * clears every row's Selected flag, marks the chosen row, loads that observation from the database
 * by ID and raises onVRZoneObservationSelected with it. When the selection is cleared, it raises
 * the event with null instead. Dispose disposes the DataContext when it is IDisposable and then
 * unbinds it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CropRecordsPCL.Models;
using DalbeZo;
using CropRecordsClientDB;

namespace DalbeZo.Views.VRZones
{
    public partial class VRZones_SelectByDate_List : UserControl
    {
        /// <summary>
        /// Subscribers receive null when the list selection is cleared, so handlers must accept
        /// null.
        /// </summary>
        public delegate void VRZoneObservationSelectedEvent(VRZoneObservation vrZoneObservation);
        public event VRZoneObservationSelectedEvent onVRZoneObservationSelected;

        VRZones_SelectByDate_ViewModel _ViewModel = null;
        private CropRecordsApp _App = null;

        public VRZones_SelectByDate_List()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The previous view model is disposed before the new one is built and bound, so repeated
        /// calls never leave two view models alive.
        /// </summary>
        public void SetCropPlanting(CropRecordsApp app, CropPlanting cropPlanting, VRZoneObservation selectedVRZoneObservation)
        {
            _App = app;
            if (_ViewModel != null)
            {
                _ViewModel.Dispose();
                _ViewModel = null;
            }

            _ViewModel = new VRZones_SelectByDate_ViewModel();
            _ViewModel.SetCropPlanting(app, cropPlanting, selectedVRZoneObservation);
            this.DataContext = _ViewModel;
        }

        private void RaiseVRZoneObservationSelectedEvent(VRZoneObservation vrZoneObservation)
        {
            if (onVRZoneObservationSelected != null)
            {
                onVRZoneObservationSelected(vrZoneObservation);
            }
        }

        /// <summary>
        /// SetCropPlanting must have run before any selection change, because _ViewModel and _App
        /// are used without checks. The ListBox index is used directly as an index into VRZones, so
        /// the list's items must be in the same order as that collection.
        /// </summary>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox listBox = sender as ListBox;

            // Every flag is cleared first, so after this handler at most one row is marked
            // Selected.
            foreach(VRZones_SelectByDate_Item obs in _ViewModel.VRZones)
            {
                if (obs.Selected)
                {
                    obs.Selected = false;
                }
            }

            if (listBox.SelectedIndex >= 0)
            {
                // For example, a SelectedIndex of 2 picks the third row of VRZones.
                VRZones_SelectByDate_Item obs = _ViewModel.VRZones[listBox.SelectedIndex];
                if (!obs.Selected)
                {
                    obs.Selected = true;
                }

                // A new VRZoneObservation is loaded from the database on each selection, so each
                // listener gets a current instance rather than one shared with the list.
                VRZoneObservation nextObs = new VRZoneObservation(_App.NavigationState.dbinfo, obs.VRZoneObservationID);
                this.RaiseVRZoneObservationSelectedEvent(nextObs);
            }
            else
            {
                RaiseVRZoneObservationSelectedEvent(null);
            }
        }

        /// <summary>
        /// Exceptions during disposal are swallowed. The DataContext is set to null whether or not
        /// it was disposable.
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
                            (this.DataContext as IDisposable).Dispose();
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
