/*
 * Shows one soil-test import result as a detail row, turning the raw result into display text. The
 * view model is filled once by SetApp from an ImportAandLSoilTestResult. SetApp maps two known
 * status codes to readable labels and joins the candidate samples into one description string; the
 * bound properties raise change notifications so the view updates.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace DalbeZo.Views.UserView.CompanyAandL
{
    public partial class CompanyAandLImportDetailSoilTestView : System.Windows.Controls.UserControl
    {
        public CompanyAandLImportDetailSoilTestView()
        {
            InitializeComponent();
        }
    }
    

    /// <summary>
    /// Has no constructor arguments, so SetApp must be called before the bound properties hold
    /// anything but empty strings and false.
    /// </summary>
    public class CompanyAandLImportDetailSoilTestView_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(CompanyAandLImportDetailSoilTestView);
        }

        string sampleName = "";
        public string SampleName
        {
            get => sampleName;
            set
            {
                sampleName = value;
                RaisePropertyChanged(nameof(SampleName));
            }
        }

        string status = "";
        public string Status
        {
            get => status;
            set
            {
                status = value;
                RaisePropertyChanged(nameof(Status));
            }
        }

        string extendedDescription = "";
        public string ExtendedDescription
        {
            get => extendedDescription;
            set
            {
                extendedDescription = value;
                RaisePropertyChanged(nameof(ExtendedDescription));
            }
        }

        bool downloaded = false;
        public bool Downloaded
        {
            get => downloaded;
            set
            {
                downloaded = value;
                RaisePropertyChanged(nameof(Downloaded));
            }
        }

        public CompanyAandLImportDetailSoilTestView_ViewModel()
        {
            
        }

        /// <summary>
        /// The result's status and matching sample names are copied into properties at this point;
        /// later changes to importError are not reflected.
        /// </summary>
        public void SetApp(CropRecordsApp app, ImportAandLSoilTestResult importError)
        {
            App = app;

            SampleName = importError.SoilTestSampleName;

            // Only these two status codes get a friendly label; any other status text is shown
            // exactly as received.
            if (importError.Status == "NoMatchingSampleNameFound")
            {
                Status = "No Matching Sample Name";
            }
            else if (importError.Status == "DuplicateSampleNameFound")
            {
                Status = "Duplicate Sample Name";
            }
            else
            {
                Status = importError.Status;
            }

            // Each candidate becomes "Field - (Farms)"; for example, field "North 40" with farms
            // "Smith" gives "North 40 - (Smith)".
            List<string> matchingNames = new List<string>();
            foreach (ImportAandLSoilTestResult_SampleName sn in importError.MatchingSampleNames)
            {
                matchingNames.Add($"{sn.FieldName} - ({sn.FarmNames})");
            }
            // Entries are joined with a bare comma and no space; with no matching names the
            // description is an empty string.
            ExtendedDescription = String.Join(",", matchingNames);
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
