/*
 * Shows one farm's row of company mapping statistics. SetApp copies the fields of a server result
 * into read-only string properties, formatting counts and acreages, and raises a change
 * notification after each one so a bound view refreshes. The properties have no setters, so
 * calling SetApp again is the only way to change them.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsWPF;

using System;

using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Mapping.MappingStatsScreen
{
    /// <summary>
    /// Interaction logic for MappingStats_Farm_View.xaml
    /// </summary>
    public partial class MappingStats_Farm_View : UserControl
    {
        public MappingStats_Farm_View()
        {
            InitializeComponent();
        }
    }

    public class MappingStats_Farm_ViewModel : ViewModelBase
    {
        CropRecordsClientDB.Company company;
        CropRecordsPCL.Sync.ServerSync_GetCompanyMappingStats_Farm_V1 _farm;

        public override Type WPFViewType()
        {
            return typeof(MappingStats_Farm_View);
        }

        /// <summary>
        /// Each backing string starts empty, so bindings show blank text until SetApp runs.
        /// </summary>
        private String _farmName = "";
        public String FarmName { get { return _farmName; } }
        private String _town = "";
        public String Town { get { return _town; } }
        private String state = "";
        public String State { get { return state; } }
        private String _country = "";
        public String Country { get { return _country; } }
        private String _fieldsToBeMapped = "";
        public String FieldsToBeMapped { get { return _fieldsToBeMapped; } }
        private String _acresToBeMapped = "";
        public String AcresToBeMapped { get { return _acresToBeMapped; } }
        private String remainingToBeMapped = "";
        public String RemainingToBeMapped { get { return remainingToBeMapped; } }
        private String _remainingToBeMappedAcres = "";
        public String RemainingToBeMappedAcres { get { return _remainingToBeMappedAcres; } }
        private String _fieldsMapped = "";
        public String FieldsMapped { get { return _fieldsMapped; } } 
        private String _mappedAcres = "";
        public String MappedAcres { get { return _mappedAcres; } } 
        private String _assignedTo = "";
        public String AssignedTo { get { return _assignedTo; } }
        private String _truckLorbeBex = "";
        public String TruckLorbeBex { get { return _truckLorbeBex; } }
        private String _notes = "";
        public String Notes { get { return _notes; } }

        public void SetApp(CropRecordsApp app, CropRecordsClientDB.Company company, String season, ClientDeviceUser clientDeviceUser, CropRecordsPCL.Sync.ServerSync_GetCompanyMappingStats_Farm_V1 farm)
        {
            this.App = app;
            this.company = company;
            this._farm = farm;

            _farmName = farm.FarmName;
            this.RaisePropertyChanged("FarmName");

            _town = farm.Town;
            this.RaisePropertyChanged("Town");

            state = farm.State;
            this.RaisePropertyChanged("State");

            _country = farm.Country;
            this.RaisePropertyChanged("Country");

            _fieldsToBeMapped = farm.FieldsToBeMapped.ToString();
            this.RaisePropertyChanged("FieldsToBeMapped");

            // The total acreage is mapped plus remaining, rounded to two places, then shown with
            // one decimal and no forced leading digit: 10.2 + 5.53 = 15.73 gives "15.7", and 0.4
            // gives ".4".
            _acresToBeMapped = String.Format("{0:.0}", Math.Round((decimal)(farm.MappedAcres + farm.RemainingMapAcres), 2));
            this.RaisePropertyChanged("AcresToBeMapped");

            //calculate remaining stuff
            var remainingFields = farm.FieldsToBeMapped - farm.Mapped;
            // With no fields left the count text is blank; otherwise FieldsToBeMapped 12, Mapped 9
            // and ReadyToBeMapped 2 give "3 (2 Ready)", and the acreage text shows the remaining
            // and ready acres in the same form.
            if (remainingFields == 0)
                remainingToBeMapped = "";
            else
            {
                remainingToBeMapped = $"{remainingFields} ({farm.ReadyToBeMapped.ToString()} Ready)";
                var remainingArea = farm.RemainingMapAcres;
                var remainingAreaReady = farm.ReadyToMapAcres;
                _remainingToBeMappedAcres = $"{remainingArea} ({remainingAreaReady} Ready)";
            }
            this.RaisePropertyChanged("RemainingToBeMapped");

            _fieldsMapped = farm.Mapped.ToString();
            this.RaisePropertyChanged("FieldsMapped");

            // Uses the same rounding and one-decimal format as the total acreage.
            _mappedAcres = String.Format("{0:.0}", Math.Round((decimal)farm.MappedAcres, 2));
            this.RaisePropertyChanged("MappedAcres");

            _assignedTo = farm.AssignedTo;
            this.RaisePropertyChanged("AssignedTo");

            _truckLorbeBex = farm.TruckLorbeBex;
            this.RaisePropertyChanged("TruckLorbeBex");

            _notes = farm.Notes;
            this.RaisePropertyChanged("Notes");
        }
    }
}
