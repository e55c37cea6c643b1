/*
 * Holds one observation date of a Pessl station so it can be shown as a row. The station view
 * model resolves an instance from the service provider for each date string in the server reply
 * and then calls LoadData. LoadData stores the location ID and the date through their setters, and
 * each setter raises a property-change notice for the bindings. WPFViewType names the control that
 * renders this view model.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System.ComponentModel;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.AdminQualeVex
{
    [SRDITransient]
    public class AdminPesslStation_ObservationDate_ViewModel : ViewModelBase
    {
        private readonly MELLAREXServerConnection _srServerConnection;

        /// <summary>
        /// Returns the observation date view type.
        /// </summary>
        public override Type WPFViewType() 
        { 
            return typeof(AdminPesslStation_ObservationDate_View); 
        }


        private Guid _PesslLocationsID = Guid.Empty;
        public Guid PesslLocationsID { get { return _PesslLocationsID; } set { _PesslLocationsID = value; RaisePropertyChanged("PesslLocationsID"); } }

        private string _observation_dt = "";
        public string Observation_DT { get { return _observation_dt; } set { _observation_dt = value; RaisePropertyChanged("Observation_DT"); } }

        public BindingList<string> ObservationDates { get; set; } = new BindingList<string>();

        /// <summary>
        /// The server connection is kept in a field, and the app is assigned to the base class's
        /// App property.
        /// </summary>
        public AdminPesslStation_ObservationDate_ViewModel(CropRecordsApp app, MELLAREXServerConnection srServerConnection)
        {
            _srServerConnection = srServerConnection;
            App = app;
        }

        /// <summary>
        /// Nothing is fetched here. The parent passes the location ID it was asked to load together
        /// with one date string from the reply, for example "ABC1" and one entry from
        /// ObservationDates.
        /// </summary>
        public void LoadData(Guid pesslLocationsID, string observation_DT)
        {
            PesslLocationsID = pesslLocationsID;
            Observation_DT = observation_DT;
        }

        public ICommand ViewObservationCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                });
            }
        }

        public override void Dispose()
        {

            base.Dispose();
        }
    }
}
