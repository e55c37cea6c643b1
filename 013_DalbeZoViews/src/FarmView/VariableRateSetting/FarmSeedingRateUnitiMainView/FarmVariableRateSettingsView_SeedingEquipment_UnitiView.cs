/*
 * Three small display rows that the fertilizer rate limit row builds for each air seeder: the
 * equipment name, a drill's row spacing and opener data, and where the chosen product sits in an
 * air cart's tanks. Each one only copies values from the passed objects into change-notifying
 * string properties.
 */
using CropRecordsClientDB;
using System.Collections.Generic;
using System.Windows.Controls;
using CropRecordsWPF;
using System.Windows;


namespace DalbeZo.Views.FarmView.VariableRateSetting.FarmSeedingRateUnitiMainView
{
    public class LoadSeedingEqFertPlacementListViewModel : ViewModelBase
    {
        private string fertPlacement;
        public string FertPlacement
        {
            get { return fertPlacement; }
            set
            {
                fertPlacement = value;
                OnPropertyChanged("FertPlacement");
            }
        }
        public LoadSeedingEqFertPlacementListViewModel()
        {

        }
        /// <summary>
        /// Checks the first five tanks, so TankProducts and TankFertPlacements need at least five
        /// entries each. Each tank whose product equals FertilizerBlend adds its placement plus a
        /// comma. For matches in tanks 0 and 2 with placements P0 and P2 this builds "P0,P2,", and
        /// the trailing comma is cut to give "P0,P2".
        /// </summary>
        public void LoadFertPlacementdata(AirCartTankConfiguration aircarttankconfig, string FertilizerBlend)
        {
            string placement1 = (aircarttankconfig.TankProducts[0] == FertilizerBlend) ? (aircarttankconfig.TankFertPlacements[0] + ",") : "";
            string placement2 = (aircarttankconfig.TankProducts[1] == FertilizerBlend) ? (aircarttankconfig.TankFertPlacements[1] + ",") : "";
            string placement3 = (aircarttankconfig.TankProducts[2] == FertilizerBlend) ? (aircarttankconfig.TankFertPlacements[2] + ",") : "";
            string placement4 = (aircarttankconfig.TankProducts[3] == FertilizerBlend) ? (aircarttankconfig.TankFertPlacements[3] + ",") : "";
            string placement5 = (aircarttankconfig.TankProducts[4] == FertilizerBlend) ? (aircarttankconfig.TankFertPlacements[4] + ",") : "";
            string WaterPlacement = "";

            WaterPlacement = placement1 + placement2 + placement3 + placement4 + placement5;

            // With no match FertPlacement is left as it was, so a later configuration without the
            // product does not blank an earlier result.
            if(WaterPlacement != "")
            {
                FertPlacement = WaterPlacement.Remove(WaterPlacement.Length - 1);
            }            
        }
    }

    public class LoadSeedingEqRowSpacingViewModel : ViewModelBase
    {
        private string rowSpacing;
        private string openerWidth;
        private string openerType;

        public LoadSeedingEqRowSpacingViewModel()
        {

        }
        public string RowSpacing
        {
            get { return rowSpacing; }
            set
            {
                rowSpacing = value;
                OnPropertyChanged("RowSpacing");
            }
        }
        public string OpenerWidth
        {
            get { return openerWidth; }
            set
            {
                openerWidth = value;
                OnPropertyChanged("OpenerWidth");
            }
        }
        public string OpenerType
        {
            get { return openerType; }
            set
            {
                openerType = value;
                OnPropertyChanged("OpenerType");
            }
        }
        public void LoadSeedingEquipmentRowSpacingData(AirDrill airdrill, AirDrillConfig airdrillconfig)
        {
            // Row spacing comes from the drill, and opener width and type from the configuration;
            // the numbers become text through ToString.
            RowSpacing = airdrill.RowSpacing.ToString();
            OpenerWidth = airdrillconfig.OpenerWidth.ToString();
            OpenerType = airdrillconfig.OpenerType;
        }
    }

    public class LoadSeedingEquipmentInfoViewModel : ViewModelBase
    {
        private string drill;

        public LoadSeedingEquipmentInfoViewModel()
        {

        }
        public string Drill
        {
            get { return drill; }
            set
            {
                drill = value;
                OnPropertyChanged("Drill");
            }
        }
        public void LoadSeedingEquipmentData(Equipment equipment)
        {
            // Drill is just the equipment's name.
            Drill = equipment.EquipmentName;
        }
    }
}
