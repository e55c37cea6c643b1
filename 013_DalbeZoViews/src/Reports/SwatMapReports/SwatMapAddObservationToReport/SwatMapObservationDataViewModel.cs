/*
 * Represents one SWAT map as a row in the observation picker. LoadSwatMap3DObsCheckedList stores
 * the map, checks the parent report view to see whether the map is already part of the report, and
 * fills the field name, planted crops and creation date shown in the row. The public swatMap field
 * and SwatMapObsIsSelected are what the picker's Select command reads when it saves report fields.
 */
using System;
using System.Linq;
using CropRecordsClientDB;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.Reports.SwatMapReports.SwatMapReportMainViews;

namespace DalbeZo.Views.Reports.SwatMapReports.SwatMapAddObservationToReport
{
    public class SwatMapObservationDataViewModel : ViewModelBase
    {
        /// <summary>
        /// Public field that the picker reads when it saves a report field; null until
        /// LoadSwatMap3DObsCheckedList runs.
        /// </summary>
        public SwatMap swatMap;

        bool checkBoxIsEnbable;

        bool swatMapObsIsSelected;
        string fieldName;
        string cropName;
        string observationDate;
        string allReadyExistText;

        public bool CheckBoxIsEnbable
        {
            get { return checkBoxIsEnbable; }
            set
            {
                checkBoxIsEnbable = value;
                OnPropertyChanged("CheckBoxIsEnbable");
            }
        }

        public bool SwatMapObsIsSelected
        {
            get { return swatMapObsIsSelected; }
            set
            {
                swatMapObsIsSelected = value;
                OnPropertyChanged("SwatMapObsIsSelected");
            }
        }

        public string FieldName
        {
            get { return fieldName; }
            set
            {
                fieldName = value;
                OnPropertyChanged("FieldName");
            }
        }

        public string CropName
        {
            get { return cropName; }
            set
            {
                cropName = value;
                OnPropertyChanged("CropName");
            }
        }

        public string ObservationDate
        {
            get { return observationDate; }
            set
            {
                observationDate = value;
                OnPropertyChanged("ObservationDate");
            }
        }

        public string AllReadyExistText
        {
            get { return allReadyExistText; }
            set
            {
                allReadyExistText = value;
                OnPropertyChanged("AllReadyExistText");
            }
        }

        public void LoadSwatMap3DObsCheckedList(SwatMap swatMap, CropRecordsClientDB.Farm_Desktop farm1, SwatMapReportMainView_ViewModel parentSwatMapReportMainView_ViewModel)
        {
            this.swatMap = swatMap;



            // A SwatMapID match in the parent's ObservationMapListInfo means the map is already in
            // the report, so the row starts unchecked, with CheckBoxIsEnbable false, and shows
            // "Already Added". Any other map starts checked and editable, so Select adds it unless
            // the user clears it.
            if (parentSwatMapReportMainView_ViewModel.ObservationMapListInfo.Any(p => p.SwatMapID == swatMap.SwatMapID))
            {
                SwatMapObsIsSelected = false;
                CheckBoxIsEnbable = false;
                AllReadyExistText = "Already Added";
                LoadSwatMapObsData(swatMap, farm1);
            }
            else
            {
                // AllReadyExistText is not set on this path, so a new row keeps it null.
                SwatMapObsIsSelected = true;
                CheckBoxIsEnbable = true;
                LoadSwatMapObsData(swatMap, farm1);
            }
        }

        void LoadSwatMapObsData(SwatMap swatMap, Farm_Desktop farm1)
        {
            FieldName = swatMap.Field.FieldName;
            CropName = swatMap.CropPlanting.CropsAndVarietiesPlantedString();
            // The ticks are used without any time-zone conversion and shown with the full weekday
            // name, unlike the abbreviated form in the report header.
            ObservationDate = new DateTime(swatMap.DateCreatedTicks).ToString("dddd MMM dd, yyyy");
        }
    }
}
