/*
 * Represents one selectable bay map in the list shown when adding map observations. BayMapLists
 * stores the context and checks whether the bay map is already among the existing observation
 * items. If it is, the row is unchecked, disabled and labelled; otherwise it is checked and
 * enabled. In both cases SetRestofBayMapData fills in the field name, crops and creation date
 * text.
 */
using System;
using System.Linq;

namespace DalbeZo.Views.FarmView.BayMaps.BayMapAddNewReport
{
    using global::DalbeZo.Views.MainWPF.TabbedView;
    using global::DalbeZo.Views.FarmView.BayMaps.BayMapMainView;


    using global::CropRecordsClientDB;
    using global::CropRecordsWPF;
    using global::CropRecordsClientDB.Models;
    using System.Windows;
    using static Newtonsoft.Json.Linq.JObject;
    using System.ComponentModel;

    public class BayMaplistViewModel:ViewModelBase
    {

        public BayMap bayMap;
        private AddNewBayMapObservationReportViewModel addNewBayMapObservationReportViewModel;
        CropRecordsApp app;
        Farm_Desktop farm1;
        private bool checkBoxIsEnbable;
        public bool CheckBoxIsEnbable
        {
            get { return checkBoxIsEnbable; }
            set
            {
                checkBoxIsEnbable = value;
                OnPropertyChanged(nameof(CheckBoxIsEnbable));
            }
        }

        private bool bayMapIsSelected;
        public bool BayMapIsSelected
        {
            get { return bayMapIsSelected; }
            set
            {
                bayMapIsSelected = value;
                OnPropertyChanged(nameof(BayMapIsSelected));
            }
        }
        
        private string bayMapField;
        public string BayMapField
        {
            get { return bayMapField; }
            set
            {
                bayMapField = value;
                OnPropertyChanged(nameof(BayMapField));
            }
        }

        private string bayMapCrops;
        public string BayMapCrops
        {
            get { return bayMapCrops; }
            set
            {
                bayMapCrops = value;
                OnPropertyChanged(nameof(BayMapCrops));
            }
        }

        private string bayMapObsDate;
        public string BayMapObsDate
        {
            get { return bayMapObsDate; }
            set
            {
                bayMapObsDate = value;
                OnPropertyChanged(nameof(BayMapObsDate));
            }
        }

        private string allReadyExistText;
        public string AllReadyExistText
        {
            get { return allReadyExistText; }
            set
            {
                allReadyExistText = value;
                OnPropertyChanged(nameof(AllReadyExistText));
            }
        }

        public BayMaplistViewModel()
        {
        }
        /// <summary>
        /// Items are matched on BayMapID. For a new bay map, AllReadyExistText is never assigned,
        /// so it stays null.
        /// </summary>
        public void BayMapLists(BayMap bayMap, AddNewBayMapObservationReportViewModel addNewBayMapObservationReportViewModel, CropRecordsApp app, Farm_Desktop farm1, BindingList<BayMapObservationDataViewModel> ItemLists)
        {
            this.app = app;
            this.farm1 = farm1;
            this.bayMap = bayMap;
            this.addNewBayMapObservationReportViewModel = addNewBayMapObservationReportViewModel;
            if (ItemLists.Any(p => p.BayMapID == bayMap.BayMapID))
            {
                BayMapIsSelected = false;
                CheckBoxIsEnbable = false;
                AllReadyExistText = "Already added";
                SetRestofBayMapData(farm1, bayMap);
            }
            else
            {
                BayMapIsSelected = true;
                CheckBoxIsEnbable = true;
                SetRestofBayMapData(farm1,bayMap);
            }


        }

        /// <summary>
        /// If several fields match, the last one wins. If none match, BayMapField keeps its
        /// previous value, which is null on first use.
        /// </summary>
        public void SetRestofBayMapData(Farm_Desktop farm1, BayMap bayMap)
        {
            //Get Field Name
            foreach (Field f in farm1.Fields())
            {
                if (f.FieldID == bayMap.FieldID)
                {
                    BayMapField = f.FieldName;
                }
            }
            BayMapCrops = bayMap.CropPlanting.CropsAndVarietiesPlantedString();
            // The value is passed to the DateTime(long) constructor, which reads it as
            // 100-nanosecond ticks.
            long milliSecondsBayMapObsDate = bayMap.DateCreatedTicks;
            DateTime obsDate = new DateTime(milliSecondsBayMapObsDate);
            // Produces an abbreviated month name, a two-digit day and a four-digit year, formatted
            // in the current culture.
            BayMapObsDate = obsDate.ToString("MMM dd yyyy");

        }
    }
}
