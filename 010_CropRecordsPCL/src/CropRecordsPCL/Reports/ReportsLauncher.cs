/*
 * Prints a report to PDF through GenericReportPrinter and opens the file with the system's default
 * handler. A missing PDF is skipped silently, and launch errors are logged, not thrown.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Diagnostics;
using System.IO;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports;

[SRDISingleton]
public class ReportsLauncher
{
    private ILogger<ReportsLauncher> _logger;
    private GenericReportPrinter _genericReportPrinter;

    public ReportsLauncher(ILogger<ReportsLauncher> logger, GenericReportPrinter genericReportPrinter)
    {
        _logger = logger;
        _genericReportPrinter = genericReportPrinter;
    }

    public void PrintAndLaunchPDF(GenericReport genericReport)
    {
        string pdfPath = _genericReportPrinter.PrintPDF(genericReport);

        LaunchPDF(pdfPath);
    }

    public void LaunchPDF(string pdfPath)
    {
        if (!File.Exists(pdfPath))
            return;

        try
        {
            Process pdfLauncher = new Process();
            ProcessStartInfo info = new ProcessStartInfo(pdfPath);
            // A document path is not an executable, so it can only be opened through the shell,
            // which picks the registered viewer.
            info.UseShellExecute = true;
            info.WindowStyle = ProcessWindowStyle.Normal;
            pdfLauncher.StartInfo = info;
            pdfLauncher.Start();
        }
        catch (Exception Ex)
        {
            _logger.LogError(Ex.ToString());
        }
    }
}
