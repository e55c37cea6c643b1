/*
 * Holds the display text for one soil test import result. SetApp copies the sample name, turns the
 * result's status code into a readable label and joins the matching sample names into one
 * description line.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DalbeZo.Views.UserView.CompanyEldafen
{
    public class CompanyEldafenExportDetailSoilTestView_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(CompanyEldafenExportDetailSoilTestView);
        }

        private string _sampleName = "";
        public string SampleName
        {
            get { return _sampleName; }
            set
            {
                _sampleName = value;
                RaisePropertyChanged("SampleName");
            }
        }

        private string _status = "";
        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
                RaisePropertyChanged("Status");
            }
        }
        private string _extendedDescription = "";
        public string ExtendedDescription
        {
            get { return _extendedDescription; }
            set
            {
                _extendedDescription = value;
                RaisePropertyChanged("ExtendedDescription");
            }
        }

        private bool _downloaded = false;
        public bool Downloaded
        {
            get { return _downloaded; }
            set
            {
                _downloaded = value;
                RaisePropertyChanged("Downloaded");
            }
        }

        public void SetApp(CropRecordsApp app, ImportEldafenSoilTestResult importError)
        {
            App = app;
            SampleName = importError.SoilTestSampleName;

            // Any status other than the two known codes shows "Unknown Error".
            string status = "Unknown Error";
            if(importError.Status == "NoMatchingSampleNameFound")
            {
                status = "No Matching Sample Name";
            }
            else if (importError.Status == "DuplicateSampleNameFound")
            {
                status = "Duplicate Sample Name";
            }
            Status = status;


            List<string> strs = new List<string>();
            foreach(ImportEldafenSoilTestResult_SampleName sampleName in importError.MatchingSampleNames)
            {
                // Each match reads as the field name followed by the farm names, so field North
                // with farms Home gives "North - (Home)"; the entries are joined by commas with no
                // space.
                strs.Add(sampleName.FieldName + " - (" + sampleName.FarmNames + ")");
            }
            ExtendedDescription = string.Join(",", strs);
        }
    }
}
