/*
 * Builds the date list behind the observation picker. SetCropPlanting fetches the observations for
 * the crop planting's field and turns each one into an item holding its farm-local date and its
 * ID. It also marks the item matching the given selection. Dispose empties the list and disposes
 * each item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using CropRecordsClientDB;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.PlantStands
{
    public class PlantStands_SelectByDate_ViewModel : ViewModelBase
    {
        #region Data
        public BindingList<PlantStands_SelectByDate_Item> PlantStands { get; set; } = new BindingList<PlantStands_SelectByDate_Item>();
        private CropPlanting _CropPlanting;
        #endregion

        #region Methods
        public void SetCropPlanting(CropRecordsApp app, CropPlanting cropPlanting, PlantStandObservation selectedPlantStandObservation)
        {
            this.App = app;
            _CropPlanting = cropPlanting;

            Farm_Desktop farm = _CropPlanting.Farm;

            // Observations are fetched per field, not per crop planting, and are listed in the
            // order FieldManager returns them.
            List<PlantStandObservation> plantStandObservations = FieldManager.PlantStandObservations(_CropPlanting.Field);

            // Clearing first lets a repeat call replace the list instead of appending to it.
            this.PlantStands.Clear();
            foreach (PlantStandObservation plantStandObservation in plantStandObservations)
            {
                PlantStands_SelectByDate_Item item = new PlantStands_SelectByDate_Item();
                item.LocalDateTime = IFarm_Manager.ToFarmLocalTime(new DateTime(plantStandObservation.ObservationDateTicks, DateTimeKind.Utc), farm);
                item.PlantStandObservationID = plantStandObservation.PlantStandObservationID;
                // With no selection every item starts unselected; otherwise only the item whose ID
                // matches is marked.
                if (selectedPlantStandObservation != null)
                {
                    item.Selected = (selectedPlantStandObservation.PlantStandObservationID == plantStandObservation.PlantStandObservationID);
                }
                else
                {
                    item.Selected = false;
                }

                this.PlantStands.Add(item);
            }
        }
        #endregion

        #region Cleanup
        public override void Dispose()
        {
            // Items are removed from the front and disposed after removal, then the base class is
            // disposed.
            while (this.PlantStands.Count > 0)
            {
                PlantStands_SelectByDate_Item item = this.PlantStands[0];
                this.PlantStands.RemoveAt(0);
                item.Dispose();
            }

            base.Dispose();
        }
        #endregion
    }

    /// <summary>
    /// One row of the picker: a farm-local date, the observation ID and a bindable Selected flag.
    /// </summary>
    public class PlantStands_SelectByDate_Item : ViewModelBase
    {
        /// <summary>
        /// LocalDateTime raises no change notification, and Year and MonthAndDay are computed from
        /// it on each read, so set it before the item is bound.
        /// </summary>
        public DateTime LocalDateTime { get; set; }
        public Guid PlantStandObservationID { get; set; }

        private bool _Selected;
        public bool Selected
        {
            get
            {
                return _Selected;
            }
            set
            {
                SetProperty(ref _Selected, value, () => this.Selected);
            }
        }

        // View-Bound Props
        public string Year
        {
            get
            {
                return this.LocalDateTime.Year.ToString();
            }
        }

        public string MonthAndDay
        {
            get
            {
                // Abbreviated month and the day without a leading zero; the year is shown
                // separately through Year.
                return this.LocalDateTime.ToString("MMM d");
            }
        }

        /// <summary>
        /// Empty plant stand item
        /// </summary>
        public PlantStands_SelectByDate_Item()
        {
            // Defaults are the current UTC time and an empty ID, which SetCropPlanting overwrites
            // for every listed item.
            this.LocalDateTime = DateTime.UtcNow;
            this.PlantStandObservationID = Guid.Empty;

            this.Selected = false;
        }
    }
}
