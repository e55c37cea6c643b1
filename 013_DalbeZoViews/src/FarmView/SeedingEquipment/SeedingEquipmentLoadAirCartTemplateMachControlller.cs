/*
 * View model that wraps one air-cart template machine controller so that its description can be
 * bound with change notification.
 */
namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    public class SeedingEquipmentLoadAirCartTemplateMachControlller : ViewModelBase
    {
        private string description;
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }
        public CropRecordsClientDB.AirCartTemplateMachineController aircarttemplatemachinecontroller;
        public SeedingEquipmentLoadAirCartTemplateMachControlller()
        {

        }
        /// <summary>
        /// Keeps the controller reference and copies its Description once, so later changes to the
        /// controller are not shown until this method is called again.
        /// </summary>
        public void SetAirCartTemplateMachineControllerInfo(CropRecordsClientDB.AirCartTemplateMachineController aircarttemplatemachinecontroller)
        {
            this.aircarttemplatemachinecontroller = aircarttemplatemachinecontroller;
            Description = aircarttemplatemachinecontroller.Description;
        }
    }
}
