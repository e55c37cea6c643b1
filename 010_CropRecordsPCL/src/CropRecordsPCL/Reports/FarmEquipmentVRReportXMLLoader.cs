/*
 * Fills the air seeder equipment report for one farm. LoadReport resolves the consultant logo and
 * footer, then walks the farm's air seeders. For each seeder it copies air cart and air drill
 * details onto one seeding unit, calling LoadControllerinfo per cart and LoadAirdrillConfigInfo
 * per drill. LoadControllerinfo reads the cart's controllers and tank configurations and turns
 * five-slot tank arrays into display strings, blanking sizes, percentages and tank names for an
 * X30 controller or a John Deere cart. Because each loop overwrites the seeding unit's scalar
 * properties, the last cart, controller, drill and drill configuration read are the ones reported.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System.IO;

namespace CropRecordsPCL.Reports
{
    /// <summary>
    /// class to load the FarmEquipmentVRReport report
    /// </summary>
    /// tag::FarmEquipmentReportLoader[]
    [CropRecordsPCL.SRDISingleton]
    public class FarmEquipmentVRReportXMLLoader
    {
        /// <summary>
        /// Injected through the constructor: the repository supplies the farm's air seeders and the
        /// helper supplies a placeholder logo.
        /// </summary>
        private ITempDirectoryPaths _tempDirectoryPaths;
        private IFarmRepository _farmRepository;
        private ReportsHelper _reportsHelper;
   
        public FarmEquipmentVRReportXMLLoader(
                ITempDirectoryPaths tempDirectoryPaths,
                IFarmRepository farmRepository,
                 ReportsHelper reportsHelper)
        {
            _tempDirectoryPaths = tempDirectoryPaths;
            _farmRepository = farmRepository;
            _reportsHelper = reportsHelper;
        }

        /// <summary>
        /// Expects a non-null farm and user, since the farm's name and the user's contact are read
        /// directly.
        /// </summary>
        public FarmEquipmentVRReportXML LoadReport(IFarm farm, IClientDeviceUser clientDeviceUser)
        {
            var value = new FarmEquipmentVRReportXML();
            // The temp directory paths are handed to the report before TempDirectoryPath is read
            // below for the logo copy and the placeholder.
            value.TempDirectoryPaths = _tempDirectoryPaths;
            IContact iConsultant = clientDeviceUser.IContact();
            IFileReference iFileReference = iConsultant.ILogoFileReference();
           
            if (iFileReference != null && iFileReference.ExistsInDatabase == true)
                value.Header.ConsultantLogo = iFileReference.CopyToTemporaryFile(value.TempDirectoryPath);
            // Falls back to a placeholder JPG when there is no stored logo or the copy left no
            // file.
            if (System.IO.File.Exists(value.Header.ConsultantLogo) == false)
                value.Header.ConsultantLogo = _reportsHelper.GetPlaceholderJPG(new FilePathApp(value.TempDirectoryPath));
            // Normalises separators to forward slashes, e.g. C:\Temp\logo.jpg becomes
            // C:/Temp/logo.jpg.
            value.Header.ConsultantLogo = value.Header.ConsultantLogo.Replace(@"\", "/");

            value.Header.FarmName = farm.FarmName;

            // Long date in the current culture, taken at load time.
            value.Footer.DatePrinted = System.DateTime.Now.ToLongDateString();
            value.Footer.ConsultantInfoLine1 = iConsultant.FullName;
            value.Footer.ConsultantInfoLine2 = "cell:" + iConsultant.Cellular;
          
            // Each air seeder returned becomes one seeding unit, even one with no carts or drills,
            // whose details then keep their empty defaults.
            foreach (IEquipment equipment in _farmRepository.AirSeeders(farm))
            {
                FarmEquipmentVRReportSeedingUnit SeedingUnit = new FarmEquipmentVRReportSeedingUnit();
                SeedingUnit.SeedingUnitName = equipment.EquipmentName;
                // With several carts, manufacturer, model and description end up as the last
                // cart's, while tank configurations from every cart accumulate on the unit.
                foreach (IAirCart aircart in equipment.IAirCarts())
                {
                    SeedingUnit.SeedingUnitAirCartsManufacturer = aircart.Manufacturer;
                    SeedingUnit.SeedingUnitAirCartsModel = aircart.Model;
                    SeedingUnit.SeedingUnitAirCartsDescription = aircart.Description;
                    LoadControllerinfo(aircart, SeedingUnit);
                  
                }

                foreach (IAirDrill airdrill in equipment.IAirDrills())
                {
                    SeedingUnit.AirDrillManufacturer = airdrill.Manufacturer;
                    SeedingUnit.AirDrillModel = airdrill.Model;
                    SeedingUnit.AirDrillDrillWidth = airdrill.AirDrillWidth;
                    // Row spacing uses default ToString formatting, unlike the 0.## rates.
                    SeedingUnit.AirDrillRowSpacing = airdrill.RowSpacing.ToString();
                    LoadAirdrillConfigInfo(airdrill, SeedingUnit);
                }

                value.SeedingUnits.Add(SeedingUnit);
            }
            return value;
        }

        /// <summary>
        /// Method to load controller info
        /// </summary>
        /// <param name="aircart"></param>
        /// <param name="SeedingUnit"></param>
        private void LoadControllerinfo(IAirCart aircart, FarmEquipmentVRReportSeedingUnit SeedingUnit)
        {
            // Each controller overwrites the previous one, so the last description wins. A cart
            // with no controllers leaves whatever an earlier cart on this unit set, or the empty
            // default.
            foreach (IAirCartMachineController aircartmachinecontroller in aircart.IAirCartMachineControllers(false))
            {
                SeedingUnit.SeedingUnitAirCartsController = aircartmachinecontroller.Description;
            }
            // All three flags come from one test, made after the controller is resolved: a
            // controller described as X30, or a cart made by John Deere, hides tank names, sizes
            // and percentages. Example: a John Deere cart gives hide1 true and both show flags
            // false. The controller value may come from an earlier cart on the same unit.
            var hide1 = (SeedingUnit.SeedingUnitAirCartsController == "X30") || (aircart.Manufacturer == "John Deere");
            var showTankWeightsRate = (SeedingUnit.SeedingUnitAirCartsController == "X30") || (aircart.Manufacturer == "John Deere") ? false : true;
            var showPercentages = (SeedingUnit.SeedingUnitAirCartsController == "X30") || (aircart.Manufacturer == "John Deere") ? false : true;

            if (hide1)
            {
                // The blanking is stored on the seeding unit, so one hidden cart blanks the names
                // for the whole unit and later carts do not restore them.
                SeedingUnit.Tank1Name = "";
                SeedingUnit.Tank2Name = "";
                SeedingUnit.Tank3Name = "";
                SeedingUnit.Tank4Name = "";
                SeedingUnit.Tank5Name = "";
            }

            // Load AirCartTankConfiguration
            foreach (IAirCartTankConfiguration aircarttankconfiguration in aircart.IAirCartTankConfigurations())
            {
                // One report row per tank configuration of this cart.
                FarmEquipmentVRReportSeedingUnitTankconfigs SeedingUnitTankconfigs = new FarmEquipmentVRReportSeedingUnitTankconfigs();
                SeedingUnitTankconfigs.TankConfigurationType = aircarttankconfiguration.ConfigurationType;
                
                // Everything below indexes slots 0 to 4 of each tank array, so every array must
                // hold at least five entries.
                var showInoculantperagentrate = false;
                
                for (int i = 0; i < 5; i++)
                {
                    // A single Inoculant tank is enough to switch ShowRates on for the whole
                    // configuration.
                    if (aircarttankconfiguration.TankOperations[i] == "Inoculant") showInoculantperagentrate = true;
                }

                if (showTankWeightsRate)
                {
                    // Size is blank for an unused tank (None) or a Liquid or NH3 tank. For
                    // example, operations Seed and None with sizes 150 and 80 give 150 and an
                    // empty string.
                    SeedingUnitTankconfigs.TankConfigTank1 = (aircarttankconfiguration.TankOperations[0] == "None" || aircarttankconfiguration.TankOperations[0] == "Liquid or NH3")  ? "" : aircarttankconfiguration.TankSizes[0].ToString();
                    SeedingUnitTankconfigs.TankConfigTank2 = (aircarttankconfiguration.TankOperations[1] == "None" || aircarttankconfiguration.TankOperations[1] == "Liquid or NH3")  ? "" : aircarttankconfiguration.TankSizes[1].ToString();
                    SeedingUnitTankconfigs.TankConfigTank3 = (aircarttankconfiguration.TankOperations[2] == "None" || aircarttankconfiguration.TankOperations[2] == "Liquid or NH3")  ? "" : aircarttankconfiguration.TankSizes[2].ToString();
                    SeedingUnitTankconfigs.TankConfigTank4 = (aircarttankconfiguration.TankOperations[3] == "None" || aircarttankconfiguration.TankOperations[3] == "Liquid or NH3")  ? "" : aircarttankconfiguration.TankSizes[3].ToString();
                    SeedingUnitTankconfigs.TankConfigTank5 = (aircarttankconfiguration.TankOperations[4] == "None" || aircarttankconfiguration.TankOperations[4] == "Liquid or NH3")  ? "" : aircarttankconfiguration.TankSizes[4].ToString();
                }
                else
                {
                    SeedingUnitTankconfigs.TankConfigTank1 = "";
                    SeedingUnitTankconfigs.TankConfigTank2 = "";
                    SeedingUnitTankconfigs.TankConfigTank3 = "";
                    SeedingUnitTankconfigs.TankConfigTank4 = "";
                    SeedingUnitTankconfigs.TankConfigTank5 = "";
                }
               
                // None shows as empty; any other operation text passes through unchanged.
                SeedingUnitTankconfigs.Tank1Operation = aircarttankconfiguration.TankOperations[0] == "None" ? "" : aircarttankconfiguration.TankOperations[0];
                SeedingUnitTankconfigs.Tank2Operation = aircarttankconfiguration.TankOperations[1] == "None" ? "" : aircarttankconfiguration.TankOperations[1];
                SeedingUnitTankconfigs.Tank3Operation = aircarttankconfiguration.TankOperations[2] == "None" ? "" : aircarttankconfiguration.TankOperations[2];
                SeedingUnitTankconfigs.Tank4Operation = aircarttankconfiguration.TankOperations[3] == "None" ? "" : aircarttankconfiguration.TankOperations[3];
                SeedingUnitTankconfigs.Tank5Operation = aircarttankconfiguration.TankOperations[4] == "None" ? "" : aircarttankconfiguration.TankOperations[4];

                // Products and, further down, fertilizer placements are copied without any
                // blanking.
                SeedingUnitTankconfigs.Tank1Product = aircarttankconfiguration.TankProducts[0];
                SeedingUnitTankconfigs.Tank2Product = aircarttankconfiguration.TankProducts[1];
                SeedingUnitTankconfigs.Tank3Product = aircarttankconfiguration.TankProducts[2];
                SeedingUnitTankconfigs.Tank4Product = aircarttankconfiguration.TankProducts[3];
                SeedingUnitTankconfigs.Tank5Product = aircarttankconfiguration.TankProducts[4];

                // Unlike sizes, percentages are blanked for Blank rather than for Liquid or NH3,
                // and for every tank when percentages are hidden.
                SeedingUnitTankconfigs.Tank1Pct = (aircarttankconfiguration.TankOperations[0] == "None" || aircarttankconfiguration.TankOperations[0] == "Blank" || !showPercentages) ? "" : aircarttankconfiguration.TankPcts[0].ToString();
                SeedingUnitTankconfigs.Tank2Pct = (aircarttankconfiguration.TankOperations[1] == "None" || aircarttankconfiguration.TankOperations[1] == "Blank" || !showPercentages) ? "" : aircarttankconfiguration.TankPcts[1].ToString();
                SeedingUnitTankconfigs.Tank3Pct = (aircarttankconfiguration.TankOperations[2] == "None" || aircarttankconfiguration.TankOperations[2] == "Blank" || !showPercentages) ? "" : aircarttankconfiguration.TankPcts[2].ToString();
                SeedingUnitTankconfigs.Tank4Pct = (aircarttankconfiguration.TankOperations[3] == "None" || aircarttankconfiguration.TankOperations[3] == "Blank" || !showPercentages) ? "" : aircarttankconfiguration.TankPcts[3].ToString();
                SeedingUnitTankconfigs.Tank5Pct = (aircarttankconfiguration.TankOperations[4] == "None" || aircarttankconfiguration.TankOperations[4] == "Blank" || !showPercentages) ? "" : aircarttankconfiguration.TankPcts[4].ToString();

                SeedingUnitTankconfigs.Tank1FertPlacement = aircarttankconfiguration.TankFertPlacements[0];
                SeedingUnitTankconfigs.Tank2FertPlacement = aircarttankconfiguration.TankFertPlacements[1];
                SeedingUnitTankconfigs.Tank3FertPlacement = aircarttankconfiguration.TankFertPlacements[2];
                SeedingUnitTankconfigs.Tank4FertPlacement = aircarttankconfiguration.TankFertPlacements[3];
                SeedingUnitTankconfigs.Tank5FertPlacement = aircarttankconfiguration.TankFertPlacements[4];

                // A zero rate shows as empty; other rates use at most two decimals, so 112.5 stays
                // 112.5 and 100.0 prints 100.
                SeedingUnitTankconfigs.Tank1Rate = aircarttankconfiguration.TankRates[0] != 0 ? aircarttankconfiguration.TankRates[0].ToString("0.##") : "";
                SeedingUnitTankconfigs.Tank2Rate = aircarttankconfiguration.TankRates[1] != 0 ? aircarttankconfiguration.TankRates[1].ToString("0.##") : "";
                SeedingUnitTankconfigs.Tank3Rate = aircarttankconfiguration.TankRates[2] != 0 ? aircarttankconfiguration.TankRates[2].ToString("0.##") : "";
                SeedingUnitTankconfigs.Tank4Rate = aircarttankconfiguration.TankRates[3] != 0 ? aircarttankconfiguration.TankRates[3].ToString("0.##") : "";
                SeedingUnitTankconfigs.Tank5Rate = aircarttankconfiguration.TankRates[4] != 0 ? aircarttankconfiguration.TankRates[4].ToString("0.##") : "";

                // Written as lower-case true or false strings, computed per configuration from the
                // flags above.
                SeedingUnitTankconfigs.ShowRates = showInoculantperagentrate ? "true" : "false";
                SeedingUnitTankconfigs.ShowPercentages = showPercentages ? "true" : "false";
                SeedingUnitTankconfigs.ShowTankSizes = showTankWeightsRate ? "true" : "false";
                SeedingUnit.TankConfigurations.Add(SeedingUnitTankconfigs);
            }
        }

        /// <summary>
        /// Method to load AirDrill configuration
        /// </summary>
        /// <param name="airdrill"></param>
        /// <param name="SeedingUnit"></param>
        private void LoadAirdrillConfigInfo(IAirDrill airdrill, FarmEquipmentVRReportSeedingUnit SeedingUnit)
        {
            // Load AirDrillConfig
            foreach (IAirDrillConfig airdrillconfig in airdrill.IAirDrillConfigs())
            {
                // Each drill configuration overwrites the previous one, so the last is reported;
                // with none, opener and packer keep their empty defaults.
                SeedingUnit.AirDrillOpenerType = airdrillconfig.OpenerType;
                SeedingUnit.AirDrillOpenerWidth = airdrillconfig.OpenerWidth.ToString();
                SeedingUnit.AirDrillPacker = airdrillconfig.Packer;
            }
        }
    }
    // end::FarmEquipmentReportLoader[]
}
