/*
 * Wraps one EquipmentManufacturer record as an editable grid row. EquipmentManufacturerLoadData
 * copies the record's ID, manufacturer and category into fields and raises change notices. The
 * Manufacturer and Category setters write edited text back to the record and save it when the text
 * differs. Selection changes go to the parent EquipmentManufacturersView_ViewModel through
 * RefreshButtonIsEnabled, so EquipmentManufacturerLoadData has to run before any setter is used.
 */
using System;
using System.ComponentModel;

using CropRecordsClientDB;

using CropRecordsWPF;


using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.EquipmentManufacturers
{
    public class EquipmentManufacturersView_Row_ViewModel : ViewModelBase
    {
        #region private and public fields
        /// <summary>
        /// Assigned only by EquipmentManufacturerLoadData; the IsSelected setter dereferences it,
        /// so a row must be loaded before it can be selected.
        /// </summary>
        private EquipmentManufacturersView_ViewModel parentViewModel;

        /// <summary>
        /// The backing record that the Manufacturer and Category setters compare against and call
        /// Save on.
        /// </summary>
        private EquipmentManufacturer equipmentManufacturer;
        private Guid equipmentManufacturerID = Guid.Empty;
        private string manufacturer;
        private string category;

        private bool isSelected;

        #endregion


        public EquipmentManufacturersView_Row_ViewModel()
        {
        }


        #region public parameters

        public EquipmentManufacturer EquipmentManufacturer
        {
            get { return equipmentManufacturer; }
        }

        public Guid EquipmentManufacturerID
        {
            get { return equipmentManufacturerID; }
        }

        public string Manufacturer
        {
            get { return manufacturer; }
            set
            {
                manufacturer = value;
                OnPropertyChanged("Manufacturer");

                // save everything to the Database

                if (equipmentManufacturer.Manufacturer != manufacturer)
                {
                    // A Save happens only when the new text differs from the record's, so a
                    // binding that pushes back the same text raises the notice but writes nothing.
                    equipmentManufacturer.Manufacturer = manufacturer;
                    equipmentManufacturer.Save();
                }
            }
        }

        public string Category
        {
            get { return category; }
            set
            {
                category = value;
                OnPropertyChanged("Category");

                // save everything to the Database

                if (equipmentManufacturer.Category != category)
                {
                    // Same rule as Manufacturer: an unchanged category causes no Save.
                    equipmentManufacturer.Category = category;
                    equipmentManufacturer.Save();
                }
            }
        }

        #endregion


        public void EquipmentManufacturerLoadData(EquipmentManufacturer equipmentManufacturer,
                                               EquipmentManufacturersView_ViewModel parentViewModel)
        {
            this.parentViewModel = parentViewModel;

            this.equipmentManufacturer = equipmentManufacturer;
            equipmentManufacturerID = this.equipmentManufacturer.EquipmentManufacturerID;
            // Fields are assigned directly instead of through the setters, so loading a record
            // never triggers a Save.
            manufacturer = this.equipmentManufacturer.Manufacturer;
            category = this.equipmentManufacturer.Category;

            //SignalPropertyChanges all the Field Variables

            OnPropertyChanged("Manufacturer");
            OnPropertyChanged("Category");
        }

        #region IsSelected has to do with being able to drag the mouse to select all the different rows

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                // The field is stored first because the parent recomputes ButtonIsEnabled by
                // scanning every row, including this one.
                parentViewModel.RefreshButtonIsEnabled();
                OnPropertyChanged("IsSelected");
            }
        }
        #endregion
    }
}
