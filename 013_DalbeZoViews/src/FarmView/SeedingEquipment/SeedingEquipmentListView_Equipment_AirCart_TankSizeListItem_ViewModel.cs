/*
 * Represents one tank-size preset in a choice list. It keeps the raw sizes in TanksSizes, which
 * the tank configuration view model reads when the preset is chosen. The constructor builds a
 * display string by formatting each size with "0.##" and joining them with "/", so {150, 62.5, 0}
 * shows as "150/62.5/0".
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using static CropRecordsClientDB.AirCartTemplate_Manager;
namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    public class SeedingEquipmentListView_Equipment_AirCart_TankSizeListItem_ViewModel : ViewModelBase
    {

        #region Fields

        public AirCartTemplate aircarttemplate;
        public double[] TanksSizes;

        #endregion

        #region Properties

        private string tankSize;
        public string TankSize
        {
            get
            {
                return tankSize;
            }
            set
            {
                tankSize = value;
                OnPropertyChanged("TankSize");
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SeedingEquipmentListView_Equipment_AirCart_TankSizeListItem_ViewModel"/> class.
        /// </summary>
        public SeedingEquipmentListView_Equipment_AirCart_TankSizeListItem_ViewModel(double[] tankSizes)
        {
            TanksSizes = tankSizes;
            string[] stringTankSizes = new string[tankSizes.Length];
            for (int i = 0; i < stringTankSizes.Length; i++)
            {
                stringTankSizes[i] = tankSizes[i].ToString("0.##");
            }
            tankSize = string.Join("/", stringTankSizes);
            OnPropertyChanged("TankSize");
        }

        /// <summary>
        /// Replaces the display string only; TanksSizes is left unchanged and no change
        /// notification is raised.
        /// </summary>
        public void SetTanksSize(string[] tankSizes)
        {
            tankSize = string.Join("/", tankSizes);
        }

        #endregion

        #region Disposal

        /// <summary>
        /// Invoked when this object is being removed from the application
        /// and will be subject to garbage collection.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        #endregion

    }
}
