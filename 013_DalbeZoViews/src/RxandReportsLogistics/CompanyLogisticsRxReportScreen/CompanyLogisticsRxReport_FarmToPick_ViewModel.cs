/*
 * Holds one farm's name, ID and selection flag as a bindable row for the logistics report's farm
 * picker. SetApp fills the row and stores the parent view model. After that, flipping Selected
 * tells the parent through SelectFarm or DeselectFarm.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;

namespace DalbeZo.Views.RxandReportsLogistics.CompanyLogisticsRxReportScreen
{
    public class CompanyLogisticsRxReport_FarmToPick_ViewModel : ViewModelBase
    {
        private string _farmName = "";
        public string FarmName { get { return _farmName; } }
        private Guid _farmID = Guid.Empty;
        public Guid FarmID { get { return _farmID; } }

        private bool _selected = false;
        /// <summary>
        /// Setting this before SetApp fails, because the parent reference it calls is still null
        /// then.
        /// </summary>
        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {

                // Setting the same value again returns here, so the parent is not asked to select
                // or deselect the farm twice.
                if (_selected != value)
                {
                    _selected = value;
                    RaisePropertyChanged("Selected");

                    if (_selected)
                    {
                        _parentViewModel.SelectFarm(this);
                    }
                    else
                    {
                        _parentViewModel.DeselectFarm(this);
                    }
                }
            }
        }

        public void SetApp(CropRecordsApp app, string farmName, Guid farmID, bool selected, CompanyLogisticsRxReport_View_ViewModel parentViewModel)
        {
            App = app;
            _farmID = farmID;
            _farmName = farmName;
            RaisePropertyChanged("FarmName");
            // Writes the field rather than the property, so the starting state does not call back
            // into the parent, which is not stored until two lines below.
            _selected = selected;
            RaisePropertyChanged("Selected");
            _parentViewModel = parentViewModel;
        }

        private CompanyLogisticsRxReport_View_ViewModel _parentViewModel = null;
    }
}
