/*
 * Singleton that builds Yield Potential Program reports and hands them to the reports launcher to
 * print and open as a PDF. Each public method creates a Task that loads the report with the
 * current user's contact and then launches it. The method starts that task and returns at once
 * without exposing it, so callers cannot await completion or see exceptions from loading or
 * printing.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsPCL.Reports.YieldPotentialProgramReport;
using CropRecordsWPF;
using System.Threading.Tasks;

namespace DalbeZo.Views.YieldPotentialProgram
{
    [SRDISingleton]
    public class YieldPotentialReportPrinter
    {
        readonly IClientDeviceUser _clientDeviceUser;
        readonly ReportsLauncher _reportsLauncher;
        readonly YieldPotentialProgramFarmReportXMLLoader _yieldPotentialProgramFarmReportXMLLoader;
        readonly YPPReportLoader _yppReportLoader;

        public YieldPotentialReportPrinter(IClientDeviceUser clientDeviceUser, ReportsLauncher reportsLauncher, YieldPotentialProgramFarmReportXMLLoader yieldPotentialProgramFarmReportXMLLoader, YPPReportLoader yppReportLoader)
        {
            _clientDeviceUser = clientDeviceUser;
            _reportsLauncher = reportsLauncher;
            _yieldPotentialProgramFarmReportXMLLoader = yieldPotentialProgramFarmReportXMLLoader;
            _yppReportLoader = yppReportLoader;
        }

        /// <summary>
        /// dpi defaults to 96 and is passed to the report loader along with the planting and the
        /// user's contact.
        /// </summary>
        public void PrintReport(ICropPlanting cropPlanting, int dpi = 96)
        {
            // just run this in the background
            Task printReportTask = new(delegate ()
            {
                YieldPotentialProgramReportXML theReport = _yppReportLoader.LoadReport(cropPlanting, _clientDeviceUser.IContact(), dpi);
                _reportsLauncher.PrintAndLaunchPDF(theReport);
            });
            // Start queues the task on the current task scheduler, and the method returns without
            // waiting.
            printReportTask.Start();
        }

        /// <summary>
        /// Farm-wide variant: the loader takes the farm, the contact and the crop year instead of a
        /// planting and a dpi.
        /// </summary>
        public void PrintFarmReport(IFarm farm, int cropYear)
        {
            // just run this in the background
            Task printReportTask = new(delegate ()
            {
                YieldPotentialProgramFarmReportXML theReport = _yieldPotentialProgramFarmReportXMLLoader.LoadReport(farm, _clientDeviceUser.IContact(), cropYear);
                _reportsLauncher.PrintAndLaunchPDF(theReport);
            });
            printReportTask.Start();
        }
    }
}
