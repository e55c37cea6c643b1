/*
 * Builds the legend for one soil survey chart. Load maps a chart-type string to a predefined chart
 * and empties the Groups and Links lists. When a chart is found, it copies the chart's name and
 * description, wraps each link in a link view model and gathers the chart entries into one group
 * view model per distinct category. ChartName and ChartDescription raise change notifications, and
 * both lists are binding lists, so additions reach bound views. Dispose empties both lists again
 * before the base cleanup.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DalbeZo.Views.SoilSurvey.SoilSurveyViewerControl;
using CropRecordsPCL.SoilSurvey;
using CropRecordsWPF;

namespace DalbeZo.Views.SoilSurvey.SoilSurveyViewerControl
{
    public class SoilSurveyLegendView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Chart chosen by the last Load call, or null when the chart-type string matched no case.
        /// </summary>
        private SoilSurvey_Chart? chart;

        public override Type WPFViewType()
        {
            return typeof(SoilSurveyLegendView);
        }

        private string _chartName = "";
        public string ChartName
        {
            get { return _chartName; }
            set { _chartName = value; RaisePropertyChanged("ChartName"); }
        }

        private string _chartDescription = "";
        public string ChartDescription
        {
            get { return _chartDescription; }
            set { _chartDescription = value; RaisePropertyChanged("ChartDescription"); }
        }

        public BindingList<SoilSurveyLegendView_Group_ViewModel> Groups { set; get; } = new BindingList<SoilSurveyLegendView_Group_ViewModel>();
        public BindingList<SoilSurveyLegendView_Link_ViewModel> Links { set; get; } = new BindingList<SoilSurveyLegendView_Link_ViewModel>();

        public SoilSurveyLegendView_ViewModel()
        {
            HeaderText = "Soil Survey Legend";
        }

        /// <summary>
        /// Can be called again to switch charts, because both lists are cleared each time before
        /// they are refilled.
        /// </summary>
        public void Load(CropRecordsApp app, string chartType)
        {
            App = app;

            // Matching is exact and case-sensitive, so "SGROUP3" and "HZNSUF" must arrive in
            // capitals; "SGroup3" would hit the default case and leave the legend empty.
            switch (chartType)
            {
                case "ComponentNumber": chart = SoilSurvey_Charts.ComponentNumber; break;
                case "ComponentPercent": chart = SoilSurvey_Charts.ComponentPercent; break;
                case "Chem": chart = SoilSurvey_Charts.Chem; break;
                case "SoilName": chart = SoilSurvey_Charts.SoilName; break;
                case "Drainage": chart = SoilSurvey_Charts.Drainage; break;
                case "SGROUP3": chart = SoilSurvey_Charts.SGroup3; break;
                case "HorizonMasterCode": chart = SoilSurvey_Charts.HorizonMasterCode; break;
                case "HZNSUF": chart = SoilSurvey_Charts.HznSuf; break;
                case "ModeOfDeposition": chart = SoilSurvey_Charts.ModeOfDeposition; break;
                case "PMTexture": chart = SoilSurvey_Charts.PMTexture; break;
                case "RootRestriction": chart = SoilSurvey_Charts.RootRestriction; break;
                case "RootRestrictionType": chart = SoilSurvey_Charts.RootRestrictionType; break;
                case "SoilGreatGroup": chart = SoilSurvey_Charts.SoilGreatGroup; break;
                case "SoilOrder": chart = SoilSurvey_Charts.SoilOrder; break;
                case "Slope": chart = SoilSurvey_Charts.Slope; break;
                case "Stone": chart = SoilSurvey_Charts.Stone; break;
                case "WaterTable": chart = SoilSurvey_Charts.WaterTable; break;
                default: chart = null; break;
            }

            //Clear all displayed charts
            ViewModelBase_Manager.ClearBindingList<SoilSurveyLegendView_Group_ViewModel>(Groups);
            // Clearing comes before the null check so that an unknown chart type also removes the
            // previous chart's rows.
            ViewModelBase_Manager.ClearBindingList<SoilSurveyLegendView_Link_ViewModel>(Links);

            // With no chart, the name and description are blanked and both lists stay empty.
            if (chart is null)
            {
                ChartName = "";
                ChartDescription = "";
                return;
            }

            //Load the requested chart
            ChartName = chart.ChartName;
            ChartDescription = chart.ChartDescription;

            //Add all of the links from the chart
            foreach (var value in chart.Links)
            {
                // Each link is a pair, and its first and second items are passed straight to the
                // link view model's Load.
                var addModel = new SoilSurveyLegendView_Link_ViewModel();
                addModel.Load(app, value.Item1, value.Item2);
                Links.Add(addModel);
            }

            //Add all of the groups from the chart
            var entries = chart.Entries;
            // One group is made per distinct category. For example, entries with categories A, B,
            // A give two groups, with A holding two entries and B holding one.
            foreach (var category in entries.Select(t => t.Category).Distinct().ToList())
            {
                // Entries are scanned once for each category, so the work grows with the number of
                // categories times the number of entries.
                var categoryValues = entries.Where(t => t.Category == category).ToList();
                var addModel = new SoilSurveyLegendView_Group_ViewModel();
                addModel.Load(app, category, categoryValues);
                Groups.Add(addModel);
            }

        }

        /// <summary>
        /// Clears both lists before base disposal, matching the clearing done at the start of Load.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList<SoilSurveyLegendView_Group_ViewModel>(Groups);
            ViewModelBase_Manager.ClearBindingList<SoilSurveyLegendView_Link_ViewModel>(Links);

            base.Dispose();
        }
    }
}
