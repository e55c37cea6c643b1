/*
 * Fills the fertilizer equipment report for one farm. LoadReport sets the logo and footer, then
 * creates one entry per fertilizer applicator returned by the repository and copies each of its
 * fertilizing units onto that entry. LoadFertilizerUnitConfigInfo appends one two-tank row per
 * unit configuration. Scalar details reflect the last fertilizing unit read, while configuration
 * rows from all of them accumulate.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System.IO;

namespace CropRecordsPCL.Reports
{
    /// <summary>
    /// class to load the FertilizerEquipmentVRReport report
    /// </summary>
    /// tag::FarmEquipmentReportLoader[]
    [CropRecordsPCL.SRDISingleton]
    public class FertilizerEquipmentVRReportXMLLoader
    {
        /// <summary>
        /// Injected through the constructor: the repository supplies the farm's fertilizer
        /// applicators and the helper supplies a placeholder logo.
        /// </summary>
        private ITempDirectoryPaths _tempDirectoryPaths;
        private IFarmRepository _farmRepository;
        private ReportsHelper _reportsHelper;
        public FertilizerEquipmentVRReportXMLLoader(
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
        public FertilizerEquipmentVRReportXML LoadReport(IFarm farm, IClientDeviceUser clientDeviceUser)
        {
            var value = new FertilizerEquipmentVRReportXML();
            // The temp directory paths are handed to the report before TempDirectoryPath is read
            // below.
            value.TempDirectoryPaths = _tempDirectoryPaths;
            IContact iConsultant = clientDeviceUser.IContact();
            IFileReference iFileReference = iConsultant.ILogoFileReference();
            
            if (iFileReference != null && iFileReference.ExistsInDatabase == true)
                value.ReportHeader.ConsultantLogo = iFileReference.CopyToTemporaryFile(value.TempDirectoryPath);
            // Falls back to a placeholder JPG when there is no stored logo or the copy left no
            // file.
            if (System.IO.File.Exists(value.ReportHeader.ConsultantLogo) == false)
                value.ReportHeader.ConsultantLogo = _reportsHelper.GetPlaceholderJPG(new FilePathApp(value.TempDirectoryPath));
            // Normalises separators to forward slashes, e.g. C:\Temp\logo.jpg becomes
            // C:/Temp/logo.jpg.
            value.ReportHeader.ConsultantLogo = value.ReportHeader.ConsultantLogo.Replace(@"\", "/");

            value.ReportHeader.FarmName = farm.FarmName;

            value.ReportFooter.DatePrinted = System.DateTime.Now.ToLongDateString();
            value.ReportFooter.ConsultantInfoLine1 = iConsultant.FullName;
            value.ReportFooter.ConsultantInfoLine2 = "cell:" + iConsultant.Cellular;
           
            // Each applicator becomes one entry, even one with no fertilizing units, which then
            // keeps its empty defaults.
            foreach (IEquipment equipment in _farmRepository.FertilizerApplicators(farm))
            {
               
                FarmEquipmentVRReportFertilizingUnits fertilizingunit = new FarmEquipmentVRReportFertilizingUnits();
                fertilizingunit.FertilizingUnitName = equipment.EquipmentName;

                foreach (IFertilizingUnit fertilizingUnit in equipment.IFertilizingUnits())
                {

                    fertilizingunit.FertilizingUnitManufacturer = fertilizingUnit.Manufacturer;
                    fertilizingunit.FertilizingUnitModel = fertilizingUnit.Model;
                    fertilizingunit.FertilizingUnitOperation = fertilizingUnit.FertilizerOperation;
                    fertilizingunit.FertilizingUnitController = fertilizingUnit.MachineControllerName;
                    fertilizingunit.FertilizingUnitMetertype = fertilizingUnit.MeterType;
                    fertilizingunit.FertilizingUnitMeterbrand = fertilizingUnit.MeterBrand;
                    fertilizingunit.FertilizingUnitMeterModel = fertilizingUnit.MeterModel;
                    fertilizingunit.FertilizingUnitApplicatortype = fertilizingUnit.ApplicatorType;
                    // Width uses default ToString formatting.
                    fertilizingunit.FertilizingUnitApplicatorwidth = fertilizingUnit.ApplicatorWidth.ToString();
                    fertilizingunit.FertilizingUnitSectionalControl = fertilizingUnit.SectionalControl ? "Yes" : "No";
                    // Appends this unit's configuration rows to the shared entry, so rows from
                    // earlier units stay.
                    LoadFertilizerUnitConfigInfo(fertilizingUnit, fertilizingunit);

                }
                   // Added after the inner loop, so the entry shows the last fertilizing unit
                   // read.
                   value.FertilizingUnits.Add(fertilizingunit);
            }
            return value;
        }

        /// <summary>
        /// Method to load fertilizing unit configuration
        /// </summary>
        /// <param name="fertilizingUnit"></param>
        /// <param name="fertilizingunit"></param>
        private void LoadFertilizerUnitConfigInfo(IFertilizingUnit fertilizingUnit, FarmEquipmentVRReportFertilizingUnits fertilizingunit)
        {
          
            // A unit with no configurations adds no rows; each configuration adds exactly one.
            foreach (IFertilizingUnitConfig fertilizingunitconfig in fertilizingUnit.IFertilizingUnitConfigs())
            {

                // Percentages get a percent sign, e.g. 60 becomes 60%; products, min and max are
                // copied unformatted.
                FarmEquipmentVRReportFertilizingUnitConfigs FertilizingUnits = new FarmEquipmentVRReportFertilizingUnitConfigs
                {
                    FertilizingUnitConfigTank1product = fertilizingunitconfig.Tank1Product,
                    FertilizingUnitConfigTank1min = fertilizingunitconfig.Tank1Min,
                    FertilizingUnitConfigTank1max = fertilizingunitconfig.Tank1Max,
                    FertilizingUnitConfigTank2product = fertilizingunitconfig.Tank2Product,
                    FertilizingUnitConfigTank2min = fertilizingunitconfig.Tank2Min,
                    FertilizingUnitConfigTank2max = fertilizingunitconfig.Tank2Max,
                    FertilizingUnitConfigTank1productpct = fertilizingunitconfig.Tank1ProductPct.ToString()+"%",
                    FertilizingUnitConfigTank2productpct = fertilizingunitconfig.Tank2ProductPct.ToString() + "%"
                };
                fertilizingunit.FertilizingUnitConfigs.Add(FertilizingUnits);
            }
        }
    }
    // end::FarmEquipmentReportLoader[]


}
