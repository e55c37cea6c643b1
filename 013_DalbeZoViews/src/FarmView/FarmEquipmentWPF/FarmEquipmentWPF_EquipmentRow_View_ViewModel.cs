/*
 * Holds one farm's equipment entry as a selectable row. Load takes the farm and its FarmEquipment
 * link, keeps the linked Equipment, and copies its name and type into bindable properties. Reload
 * re-reads that Equipment and runs Load again with the same farm and link, so Load must have run
 * before Reload is called. IsSelected is set from outside, by the farm equipment list, when the
 * user picks a row.
 */
using CropRecordsClientDB;
using System;
using CropRecordsPCL;

namespace DalbeZo.Views.FarmView.FarmEquipmentWPF
{
    [SRDITransient]
    public class FarmEquipmentWPF_EquipmentRow_View_ViewModel : ViewModelBase
    {
        Farm_Desktop? farm;
        FarmEquipment? farmEquipment;
        /// <summary>
        /// Public so that the list view model can match rows by EquipmentID and pass the record to
        /// the editor.
        /// </summary>
        public Equipment equipment;
        public override Type WPFViewType()
        {
            return typeof(FarmEquipmentWPF_EquipmentRow_View);
        }
        public string EquipmentName { 
            get { return equipmentName; } 
            set { equipmentName = value; RaisePropertyChanged("EquipmentName"); } }

        private string equipmentName = "";
        public string EquipmentType {
            get { return equipmentType; }
            set { equipmentType = value; RaisePropertyChanged("EquipmentType"); }
        }

        private string equipmentType = "";

        bool isSelected = false;
        public bool IsSelected { get { return isSelected; } set { isSelected = value; RaisePropertyChanged("IsSelected"); } }

        /// <summary>
        /// The app comes from the constructor instead of a setter, so each row resolved from the
        /// service provider has App already set.
        /// </summary>
        public FarmEquipmentWPF_EquipmentRow_View_ViewModel(CropRecordsApp app) {
            HeaderText = "";
            this.App = app;
        }

        /// <summary>
        /// The equipment object is taken from the link here; the row does not look it up by ID
        /// itself.
        /// </summary>
        public void Load(Farm_Desktop farm, FarmEquipment farmEquipment) {
            this.farm = farm;
            this.farmEquipment = farmEquipment;
            
            equipment = farmEquipment.Equipment;

            this.EquipmentName = equipment.EquipmentName;
            this.EquipmentType = equipment.EquipmentType;
        }

        /// <summary>
        /// Relies on farm and farmEquipment from an earlier Load.
        /// </summary>
        public void Reload() {
            equipment.Reload();
            Load(farm, farmEquipment);
        }

        private bool isPrinting = false;
        public bool IsPrinting { get { return isPrinting; } set { isPrinting = value; RaisePropertyChanged("IsPrinting"); } }

        #region IDisposable Support
        public override void SubscribeEvents() {
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents() {
            base.UnsubscribeEvents();
        }

        public override void Dispose() {
            base.Dispose();
        }
        #endregion
    }
}
