/*
 * A list control that shows a field's weed observations by date and reports which one the user
 * picks. SetCropPlanting disposes any previous view model, builds a new one from the planting's
 * field, marks the row matching the given observation, and makes it the DataContext. On a ListBox
 * selection change, the handler clears every Selected flag and marks the chosen row. It then loads
 * that observation from the database by ID and raises onWeedObservationSelected, passing null when
 * nothing is selected. Each item formats its farm-local date as a year string and a "MMM d"
 * string.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;

namespace DalbeZo.Views.Observations.WeedObservationEditorWPF
{
    public partial class WeedObservation_SelectByDate_List : UserControl
    {
        private WeedObservation_SelectByDate_ViewModel _ViewModel = null;
        private CropRecordsApp _App = null;

        public delegate void WeedObservationSelectedEvent(WeedObservation weedObservation);
        public event WeedObservationSelectedEvent onWeedObservationSelected;

        public WeedObservation_SelectByDate_List()
        {
            InitializeComponent();
        }

        public void SetCropPlanting(CropRecordsApp App, CropPlanting cropPlanting, WeedObservation selectedWeedObservation)
        {
            this._App = App;

            // The old view model is disposed before it is replaced, and its Dispose in turn
            // disposes every row.
            if(_ViewModel != null)
            {
                _ViewModel.Dispose();
                _ViewModel = null;
            }
            this._ViewModel = new WeedObservation_SelectByDate_ViewModel();
            this._ViewModel.SetCropPlanting(App, cropPlanting, selectedWeedObservation);

            this.DataContext = _ViewModel;
        }

        private void RaiseWeedObservationSelectedEvent(WeedObservation weedObservation)
        {
            if (this.onWeedObservationSelected != null) this.onWeedObservationSelected(weedObservation);
        }


        /// <summary>
        /// Maps the ListBox's SelectedIndex straight onto WeedObservations, so the displayed order
        /// has to match the list order.
        /// </summary>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox lb = (ListBox)sender;

            //first deselect all previous ones
            foreach(WeedObservation_SelectByDate_Item observation in this._ViewModel.WeedObservations)
            {
                if (observation.Selected == true)
                {
                    observation.Selected = false;
                }
            }

            // SelectedIndex is -1 when the selection is cleared, for example while the list is
            // being refilled.
            if (lb.SelectedIndex >= 0)
            {
                WeedObservation_SelectByDate_Item item = this._ViewModel.WeedObservations[lb.SelectedIndex];
                
                if(item.Selected == false)
                {
                    item.Selected = true;
                }

                // A fresh WeedObservation is loaded by ID each time. Subscribers get a database
                // object rather than the list item.
                WeedObservation weedObservation = new WeedObservation(_App.NavigationState.dbinfo, item.WeedObservationID);
                RaiseWeedObservationSelectedEvent(weedObservation);
            }
            else
            {
                // Null tells subscribers that no observation is selected.
                RaiseWeedObservationSelectedEvent(null);
            }
        }

        /// <summary>
        /// Disposes the DataContext when it is disposable, then clears it. Any exception is
        /// swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (this != null && this.DataContext != null)
                {
                    if ((this.DataContext) is IDisposable) ((IDisposable)this.DataContext).Dispose();
                    this.DataContext = null;
                }
            }
            catch (Exception)
            {

            }
        }
    }

    public class WeedObservation_SelectByDate_ViewModel : ViewModelBase
    {
        // Public ==========================================
        public System.ComponentModel.BindingList<WeedObservation_SelectByDate_Item> WeedObservations { get; set; } = new System.ComponentModel.BindingList<WeedObservation_SelectByDate_Item>();

        // Private =========================================

        private CropPlanting _CropPlanting;
        
        public void SetCropPlanting(CropRecordsApp app, CropPlanting cropPlanting, WeedObservation selectedWeedObservation)
        {
            App = app;
            _CropPlanting = cropPlanting;

            // The farm is needed to convert each observation date into farm local time.
            Farm_Desktop farm = _CropPlanting.Farm;
            // Observations are fetched for the planting's field, not filtered by the planting
            // itself.
            var observations = CropRecordsClientDB.FieldManager.WeedObservations(_CropPlanting.Field);

            WeedObservations.Clear();

            foreach(var observation in observations)
            {
                var item = new WeedObservation_SelectByDate_Item();
                item.LocalDateTime = CropRecordsPCL.Models.IFarm_Manager.ToFarmLocalTime(observation.ObservationDate, farm);
                item.WeedObservationID = observation.WeedObservationID;

                if (selectedWeedObservation != null)
                {
                    // Matches by ID, so a separate object instance of the same observation still
                    // counts as selected.
                    item.Selected = (selectedWeedObservation.WeedObservationID == observation.WeedObservationID);
                }
                else
                {
                    item.Selected = false;
                }

                WeedObservations.Add(item);
            }
        }

        public override void Dispose()
        {


            // Removes rows from the front one at a time and disposes each one before the base
            // class cleans up.
            while (this.WeedObservations.Count > 0)
            {
                var saved = this.WeedObservations[0];
                this.WeedObservations.RemoveAt(0);

                saved.Dispose();
            }

            base.Dispose();
        }

    }

    public class WeedObservation_SelectByDate_Item : ViewModelBase
    {
        /// <summary>
        /// Defaults to the current UTC time until SetCropPlanting sets the farm-local date.
        /// </summary>
        public DateTime LocalDateTime { get; set; } = DateTime.UtcNow;
        public Guid WeedObservationID { get; set; } = Guid.Empty;

        public string Year { 
            get {  
                // Derived on read without a change notification, so LocalDateTime must be set
                // before the item is bound.
                return this.LocalDateTime.Year.ToString(); 
            } 
        }

        public string MonthAndDay { 
            get {  
                // Abbreviated month name followed by the day without padding, using the current
                // culture.
                return this.LocalDateTime.ToString("MMM d"); 
            } 
        }

        private bool _selected = false;

        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                SetProperty(ref _selected, value, () => Selected);
            }
        }

    }
}
