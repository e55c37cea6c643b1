/*
 * Backs a soil test CSV export screen: the user control only loads its XAML, and the view-model
 * does the work. SetFarm must run before the export command is used, because it stores the farm
 * and its DBInfo. The command then reads that stored state to name the file, asks the user for a
 * save path, and passes the path, farm and DBInfo to SoilTestCSVExporter to write the file.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using OxyPlot;
using OxyPlot.Annotations;
using System;
using System.Diagnostics;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using XCT = Xceed.Wpf.Toolkit;
using CropRecordsPCL.Models;
using CropRecordsPCL;

namespace DalbeZo.Views.SoilTests.SoilTestsExportWPF
{
    /// <summary>
    /// Interaction logic for SoilTestsExport_View.xaml
    /// </summary>
    public partial class SoilTestsExport_View : System.Windows.Controls.UserControl
    {
        public SoilTestsExport_View() 
        {  
            InitializeComponent();
        }

    }
   /// <summary>
   /// Holds the farm and database info that the export command depends on, plus the client device
   /// user passed in at construction.
   /// </summary>
   [BRAMETORTransient]
    public class SoilTestsExport_ViewModel : ViewModelBase
    {
        private readonly ClientDeviceUser _clientDeviceUser;
        public string FarmName { get { return farmName; } set { farmName = value; RaisePropertyChanged("FarmName"); } }
        private string farmName = "";


        public SoilTestsExport_ViewModel(ClientDeviceUser clientDeviceUser)
        {
            _clientDeviceUser = clientDeviceUser;
            this.HeaderText = "Soil Tests Export";
        }
        DBInfo dbinfo;
        Farm_Desktop farm;

        public ICommand ExportCSVCommand
        {
            get
            {
                // Each read of the property builds a new command, so the action reads whatever
                // farm SetFarm stored last.
                return new DelegateCommand(() =>
                {
                    // Configure save file dialog box
                    var dlg = new Microsoft.Win32.SaveFileDialog();
                    DateTime now = DateTime.Now;
                    // The default name joins the farm name with an eight-digit date and six-digit
                    // time, such as SoilTestExport_{farm}_yyyyMMdd_HHmmss.csv, so repeated exports
                    // in different seconds don't share a name.
                    dlg.FileName = "SoilTestExport_" + farm.FarmName + "_" + now.ToString("yyyyMMdd_HHmmss") + ".csv"; // Default file name

                    // Show save file dialog box
                    bool? result = dlg.ShowDialog();

                    // Process save file dialog box results
                    if (result == true)
                    {
                        // Save document
                        string filePath = dlg.FileName;

                        // The exporter works only with the DBInfo taken from the farm in SetFarm,
                        // so the export reads from that farm's database.
                        SoilTestCSVExporter exporter = new SoilTestCSVExporter(_clientDeviceUser, dbinfo);

                        exporter.Export(filePath, farm);
                    }

                });
            }
        }
        public override Type WPFViewType() { return typeof(SoilTestsExport_View); }
        /// <summary>
        /// Must be called before the export command runs, since farm and dbinfo stay unset until
        /// then.
        /// </summary>
        public void SetFarm(CropRecordsApp app, Farm_Desktop farm)
        {
            this.App = app;
            this.farm = farm;
            FarmName = farm.FarmName;
            dbinfo = farm.DBInfo;
        }
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
