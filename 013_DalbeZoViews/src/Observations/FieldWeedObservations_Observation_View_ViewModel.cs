/*
 * Turns one weed observation into display text for a list entry. SetWeedObservation stores the
 * app, user, farm and observation, copies the observation's ID into ID, and splits the observation
 * date into a day label and a year label after converting it to farm local time. Refresh reloads
 * the same observation and reruns SetWeedObservation with the stored arguments. SetWeedObservation
 * must therefore run before Refresh, ID or CompareTo are used. CompareTo orders entries newest
 * first.
 */
using DalbeZo.Views.MainWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;


namespace DalbeZo.Views.Observations
{
    [SRDITransient]
    public class FieldWeedObservations_Observation_View_ViewModel : ViewModelBase, IComparable<FieldWeedObservations_Observation_View_ViewModel>
    {
        /// <summary>
        /// Stays Guid.Empty until SetWeedObservation copies in the observation's ID.
        /// </summary>
        public override Guid ID
        {
            get { return weedObservationID; }
        }
        private Guid weedObservationID = Guid.Empty;

        private string observationDay ="";
        public string ObservationDay
        {
            get { return observationDay; }
            set
            {
                observationDay = value;
                RaisePropertyChanged("ObservationDay");
            }
        }
        private string observationYear = "";
        public string ObservationYear
        {
            get { return observationYear; }
            set
            {
                observationYear = value;
                RaisePropertyChanged("ObservationYear");
            }
        }

        private bool selected = false;
        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                RaisePropertyChanged("Selected");
            }
        }

        private ClientDeviceUser clientDeviceUser;
        private Farm_Desktop farm;
        private WeedObservation weedObservation;

        public FieldWeedObservations_Observation_View_ViewModel(NoteEditor_View_Tab_Navigator noteEditorViewTabNavigator)
        {

        }
        public void SetWeedObservation(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, WeedObservation weedObservation)
        {
            App = app;
            this.clientDeviceUser = clientDeviceUser;
            this.farm = farm;
            this.weedObservation = weedObservation;
            weedObservationID = weedObservation.WeedObservationID;

            DateTime observationDate = IFarm_Manager.ToFarmLocalTime(weedObservation.ObservationDate,farm);
            // The format gives the abbreviated month and the day without a leading zero in the
            // current culture. For example, 5 March becomes "Mar 5" in an English culture, and the
            // year goes into its own property.
            ObservationDay = observationDate.ToString("MMM d");
            ObservationYear = observationDate.Year.ToString();

        }
        public override void Refresh()
        {
            // Reloads the held observation in place, then rebuilds the labels from it using the
            // arguments kept from the last SetWeedObservation call.
            weedObservation.Reload();
            SetWeedObservation(App, clientDeviceUser, farm, weedObservation);

        }
        public System.Windows.Input.ICommand WeedObservationPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                   
                });
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public int CompareTo(FieldWeedObservations_Observation_View_ViewModel other)
        {
            // Compares other against this, reversing the usual order so later dates sort first. If
            // this is dated 1 May and other 3 May, the result is positive and this sorts after
            // other.
            return other.weedObservation.ObservationDate.CompareTo(this.weedObservation.ObservationDate);
        }
    }
}
