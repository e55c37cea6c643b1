/*
 * Fills VRZones with one row for each observation of the crop planting's field, taken from
 * FieldManager.VRZoneObservations. Each observation's UTC ticks are converted to the farm's local
 * time, and only the row whose ID matches the preselected observation is marked Selected. Dispose
 * drains the list and disposes each row.
 */
using System;
using System.ComponentModel;

using CropRecordsClientDB;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.VRZones
{
    public class VRZones_SelectByDate_ViewModel : ViewModelBase
    {
        private CropPlanting _CropPlanting = null;

        public VRZones_SelectByDate_ViewModel()
        {
            
        }
        public BindingList<VRZones_SelectByDate_Item> VRZones { get; set; } = new BindingList<VRZones_SelectByDate_Item>();
        
        /// <summary>
        /// The list is cleared before filling, so calling this again replaces the rows rather than
        /// appending. Rows keep the order in which FieldManager returns the observations.
        /// </summary>
        public void SetCropPlanting(CropRecordsApp app, CropPlanting cropPlanting, VRZoneObservation selectedVRZoneObservation)
        {
            App = app;
            _CropPlanting = cropPlanting;

            Farm_Desktop farm = _CropPlanting.Farm;
            // Observations are looked up by the planting's Field, and this code adds no further
            // filtering by planting.
            System.Collections.Generic.List<VRZoneObservation> obsList = FieldManager.VRZoneObservations(_CropPlanting.Field);
            VRZones.Clear();
            foreach (VRZoneObservation obs in obsList)
            {
                VRZones_SelectByDate_Item item = new VRZones_SelectByDate_Item();
                item.LocalDateTime = new DateTime(obs.ObservationDateTicks, DateTimeKind.Utc).ToFarmLocalTime(farm);
                item.VRZoneObservationID = obs.VRZoneObservationID;
                // With no preselected observation, every row starts unselected; otherwise a row is
                // selected when its ID equals the preselected one.
                if (selectedVRZoneObservation != null)
                {
                    item.Selected = (selectedVRZoneObservation.VRZoneObservationID == obs.VRZoneObservationID);
                }
                else
                {
                    item.Selected = false;
                }
                VRZones.Add(item);
            }
        }

        /// <summary>
        /// Rows are removed from the front one at a time and each is disposed before the base
        /// cleanup runs.
        /// </summary>
        public override void Dispose()
        {
            while(this.VRZones.Count > 0)
            {
                VRZones_SelectByDate_Item item = this.VRZones[0];
                this.VRZones.RemoveAt(0);
                item.Dispose();
            }
            base.Dispose();
        }
    }
}
