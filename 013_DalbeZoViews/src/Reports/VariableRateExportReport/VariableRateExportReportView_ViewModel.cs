/*
 * Tab view model for the variable rate export report. Load must run first: it stores the farm,
 * picks a default crop year, fills the list of selectable years and names the tab after the farm.
 * The print command runs on a background task. It turns the chosen crop year into a number,
 * gathers the farm's crop plantings for that year, builds the report XML and opens it as a PDF,
 * with IsPrinting set for the duration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.Reports;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Reports;
using CropRecordsWPF;

namespace DalbeZo.Views.Reports.VariableRateExportReport;

[SRDITransient]
public class VariableRateExportReportView_ViewModel : ViewModelBase
{
    /// <summary>
    /// Declared with null! and assigned only in Load, so printing before Load has no farm to read.
    /// </summary>
    private Farm_Desktop _farm = null!;
    private ClientDeviceUser _clientDeviceUser;
    private readonly VariableRateExportReportXMLLoader _variableRateExportReportXmlLoader;
    private readonly ReportsLauncher _reportsLauncher;

    public override Type WPFViewType()
    {
        return typeof(VariableRateExportReportView);
    }

    public List<string> CropYears { get; set; } = new List<string>();
    private string cropYear = "";

    public VariableRateExportReportView_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, VariableRateExportReportXMLLoader variableRateExportReportXmlLoader, ReportsLauncher reportsLauncher)
    {
        HeaderText = "VR Export Report";
        App = app;
        _clientDeviceUser = clientDeviceUser;
        _variableRateExportReportXmlLoader = variableRateExportReportXmlLoader;
        _reportsLauncher = reportsLauncher;
    }

    public void Load(Farm_Desktop farm)
    {
        _farm = farm;
        var date = DateTime.Now;
        cropYear = $"{date.Year}";
        // Months after July roll into the next crop year. August of year Y gives Y+1, while July
        // of year Y stays Y.
        if (date.Month > 7)
        {
            cropYear = $"{date.Year + 1}";
        }

        CropYears.Clear();
        var year = DateTime.Now.Year;
        // Counts down from year+1 while i > year-10, giving eleven entries: Y+1, Y, …, Y-9.
        for (int i = year + 1; i > year - 10; i--)
        {
            CropYears.Add(i.ToString());
        }

        HeaderText = $"VR Export Report-{farm.FarmName}";
    }

    public string CropYear
    {
        get
        {
            return cropYear;
        }

        // The setter raises no property-changed notification, so the view does not learn of
        // changes made from code.
        set
        {
            cropYear = value;
        }
    }


    public ICommand PrintCommand => printCommand ??= new DelegateCommand(PrintAction);
    private ICommand? printCommand;

    public bool IsPrinting
    {
        get => isPrinting; 
        set
        {
            isPrinting = value;
            RaisePropertyChanged(nameof(IsPrinting));
        }
    }

    private bool isPrinting ;

    void PrintAction()
    {
        Task task = new Task (() =>
        {
            try
            {

                IsPrinting = true;
                var date = DateTime.Now;
                int year = date.Year;
                // On text that is not a number, TryParse writes 0 into year, replacing the
                // current-year value set just above.
                int.TryParse(cropYear, out year);

                // Cast converts each planting to ICropPlanting, so any item that does not
                // implement that interface throws InvalidCastException when the list is built.
                var cropPlantings = Farm_Manager.GetCropPlantingsForCropYear(_farm, year).Cast<CropRecordsPCL.Models.ICropPlanting>().ToList();
                VariableRateExportReportXML report = _variableRateExportReportXmlLoader.LoadReport(_farm, cropPlantings, year);
                _reportsLauncher.PrintAndLaunchPDF(report);
            }
            finally
            {
                IsPrinting = false;
            }
            
        });
        
        task.Start();
    }

    /// <summary>
    /// Adds nothing to the base cleanup.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
    }
}
