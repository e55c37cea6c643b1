/*
 * Represents one selectable bay map in a list of candidates to add to a report.
 * LoadBayMapObsCheckedList decides from the report's existing fields whether the map can still be
 * chosen, then fills the field, crop and date text from the map. A map already linked to the
 * report is shown unchecked, with its check box disabled and an "Already Added" label; any other
 * map starts checked and enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsClientDB;
using CropRecordsWPF;
using System.Windows;

namespace DalbeZo.Views.Reports.BayMapReports
{
    public class BayMapObservationDataViewModel : ViewModelBase
    {
        /// <summary>
        /// Set by LoadBayMapObsCheckedList; it is public, so code outside the class can read which
        /// map the row shows.
        /// </summary>
        public BayMap bayMap;

        private bool checkBoxIsEnbable;
        public bool CheckBoxIsEnbable
        {
            get { return checkBoxIsEnbable; }
            set { checkBoxIsEnbable = value; OnPropertyChanged("CheckBoxIsEnbable"); }
        }

        private bool bayMapObsIsSelected;
        public bool BayMapObsIsSelected
        {
            get { return bayMapObsIsSelected; }
            set { bayMapObsIsSelected = value; OnPropertyChanged("BayMapObsIsSelected"); }
        }

        private string fieldName;
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; OnPropertyChanged("FieldName"); }
        }

        private string cropName;
        public string CropName
        {
            get { return cropName; }
            set { cropName = value; OnPropertyChanged("CropName"); }
        }

        private string observationDate;
        public string ObservationDate
        {
            get { return observationDate; }
            set { observationDate = value; OnPropertyChanged("ObservationDate"); }
        }

        private string allReadyExistText;
        public string AllReadyExistText
        {
            get { return allReadyExistText; }
            set { allReadyExistText = value; OnPropertyChanged("AllReadyExistText"); }
        }

        public void LoadBayMapObsCheckedList(BayMap mostRecentBayMap, Farm_Desktop farm1, List<BayMapReportField> bayMapReportFields)
        {
            bayMap = mostRecentBayMap;
            
            // Matching is by BayMapID only, so a single existing link locks the row; an empty
            // field list leaves every row selectable.
            if (bayMapReportFields.Any(p => p.BayMapID == bayMap.BayMapID))
            {
                BayMapObsIsSelected = false;
                CheckBoxIsEnbable = false;
                AllReadyExistText = "Already Added";
                // Both branches load the same display text; only the selection state and label
                // differ.
                LoadBayMapObsData(bayMap, farm1);
            }
            else
            {
                BayMapObsIsSelected = true;
                CheckBoxIsEnbable = true;
                LoadBayMapObsData(bayMap, farm1);
            }
        }

        private void LoadBayMapObsData(BayMap bayMap, Farm_Desktop farm1)
        {
            FieldName = bayMap.Field.FieldName;
            CropName = bayMap.CropPlanting.CropsAndVarietiesPlantedString();
            DateTime obsDate = new DateTime(bayMap.DateCreatedTicks);
            // Uses the full weekday name, whereas the report list rows use the short one; ticks
            // are again shown as stored, with no farm-local conversion.
            ObservationDate = obsDate.ToString("dddd MMM dd, yyyy");

        }

    }
}
