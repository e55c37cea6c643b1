/*
 * Lists the plant stand observations of one field by farm local date and shows the selected one in
 * a read-only child view model. SetApp stores the app, farm, field and planting, fills the header
 * texts, and calls GetPlantStandObservations, which rebuilds PlantStands and picks an item.
 * Setting SelectedItem loads that observation from the database by ID and hands it to
 * SelectPlantStandObservation, which replaces the child view model. The Add, Edit and Delete
 * commands create, open in an editor, or remove the selected observation, reloading the list after
 * Add and Delete. SetApp must run before any command, since they use App, the farm and the
 * planting.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DalbeZo.Views.PlantStands.PlantStandObservationList
{
    [SRDITransient]
    public class PlantStandObservationList_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Used by EditAction to open the editor in a tab when this view model sits in a tabbed
        /// view.
        /// </summary>
        private PlantStandObservationEditor_TabNavigator plantStandObservationEditorTabNavigator;
        private IServiceProvider ServiceProvider;
        private Farm_Desktop _farm;
        private Field _field;
        private ClientDeviceUser _clientDeviceUser;
        private Company _company;
        private CropPlanting _cropPlanting;
        /// <summary>
        /// When set, GetPlantStandObservations marks the item with the same ID as selected. While
        /// it is null, every rebuilt item starts unselected.
        /// </summary>
        private PlantStandObservation selectedPlantStandObservation;
        private bool _vrEnabled;
        public bool VREnabled
        { get { return _vrEnabled; }
        set
            {
                _vrEnabled = value;
                OnPropertyChanged();
            }
        }
        private string _farmName = "";
        public string FarmName
        {
            get { return _farmName; }
            set
            {
                _farmName = value;
                OnPropertyChanged();
            }
        }

        private string _fieldName = "";
        public string FieldName
        {
            get { return _fieldName; }
            set
            {
                _fieldName = value;
                OnPropertyChanged();
            }
        }
        private string _cropYear = "";
        public string CropYear
        {
            get { return _cropYear; }
            set
            {
                _cropYear = value;
                OnPropertyChanged();
            }
        }
        private string _crop = "";
        public string Crop
        {
            get { return _crop; }
            set
            {
                _crop = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// A new instance is made on each selection and the previous one is disposed first. Edit
        /// and Delete act on its PlantStandObservation.
        /// </summary>
        public PlantStandObservationViewOnly_ViewModel SelectedPlantStandObservationViewModel { get; set; }
        public PlantStands_SelectByDate_List SelectByDateListViewModel { get; set; } 
        public BindingList<PlantStandObservationList_SelectByDate_Item> PlantStands { get; set; }
        private PlantStandObservationList_SelectByDate_Item _selectedItem = null;
        public PlantStandObservationList_SelectByDate_Item SelectedItem
        {
        get { return _selectedItem; }
        set
            {
                // Returning early on the same item stops the nested call from
                // SelectPlantStandObservation, which sets SelectedItem back to this item, from
                // loading the observation a second time.
                if (_selectedItem == value) { return; }
                _selectedItem = value;
                // Null clears the selection without loading anything or raising SelectedItem, and
                // leaves the current child view model in place.
                if (_selectedItem == null) { return; }

                // Reads the observation fresh from the database by its ID rather than reusing an
                // earlier object.
                PlantStandObservation plantStandObservation = new PlantStandObservation(App.NavigationState.dbinfo,value.PlantStandObservationID);

                SelectPlantStandObservation(plantStandObservation);
                RaisePropertyChanged("SelectedItem");
            }
        }
        public PlantStandObservationList_View_ViewModel(PlantStandObservationEditor_TabNavigator plantStandObservationEditorTabNavigator, ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            this.plantStandObservationEditorTabNavigator = plantStandObservationEditorTabNavigator;
            ServiceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
            SelectByDateListViewModel = new PlantStands_SelectByDate_List();
            this.PlantStands = new BindingList<PlantStandObservationList_SelectByDate_Item>();
        }
        public override Type WPFViewType()
        {
            return typeof(PlantStandObservationList_View);
        }
        public void SetApp(CropRecordsApp app, Farm_Desktop farm, Field field, CropPlanting cropPlanting)
        {
            this.App = app;
            // App is assigned first because the VR flag here, and the commands later, read its
            // NavigationState.
            this.VREnabled = this.App.NavigationState.VREnabled;
            _company = _clientDeviceUser.Contact.Company;
            _farm = farm;

            // Farm and field must be stored before GetPlantStandObservations, which converts dates
            // with _farm and queries by _field.
            _cropPlanting = cropPlanting;
            FarmName = farm.FarmName;
            _field = field;
            FieldName = field.FieldName;
            HeaderText = "Plant Stands- " + this.FieldName;
            
            GetPlantStandObservations();
        }
        private void GetPlantStandObservations()
        {
            List<PlantStandObservation> plantStandObservationList = FieldManager.PlantStandObservations( _field);
            PlantStands.Clear();
            foreach (PlantStandObservation plantStandObservation in plantStandObservationList)
            {
                PlantStandObservationList_SelectByDate_Item plantStandItem = new PlantStandObservationList_SelectByDate_Item();
                // ObservationDateTicks is taken as UTC ticks and converted to the farm's local
                // time for display.
                plantStandItem.LocalDateTime = IFarm_Manager.ToFarmLocalTime(new DateTime(plantStandObservation.ObservationDateTicks, DateTimeKind.Utc), _farm);
                plantStandItem.PlantStandObservationID = plantStandObservation.PlantStandObservationID;

                if (selectedPlantStandObservation != null)
                {
                    plantStandItem.Selected = (selectedPlantStandObservation.PlantStandObservationID == plantStandObservation.PlantStandObservationID);
                }
                else
                { plantStandItem.Selected = false; }
                PlantStands.Add(plantStandItem);
            }
            // Prefers the item marked selected, otherwise the first. For example, three rebuilt
            // items with none marked selects the first, which loads its observation. An empty list
            // sets SelectedItem to null, so the old child view model stays.
            SelectedItem = PlantStands.FirstOrDefault(x => x.Selected) ?? PlantStands.FirstOrDefault();
        }
        private void SelectPlantStandObservation(PlantStandObservation plantStandObservation)
        {
            // Syncing SelectedItem first may itself build a child view model through the setter.
            // The steps below then dispose it and build the final one from the object passed in.
            PlantStandObservationList_SelectByDate_Item _item = PlantStands.FirstOrDefault(x => x.PlantStandObservationID == plantStandObservation.PlantStandObservationID);
            if(_item != null) { SelectedItem=_item;}
            if (SelectedPlantStandObservationViewModel != null) { SelectedPlantStandObservationViewModel.Dispose(); }
            SelectedPlantStandObservationViewModel = new PlantStandObservationViewOnly_ViewModel();
            SelectedPlantStandObservationViewModel.SetPlantStandObservation(App,plantStandObservation);
            // The property raises no change notification of its own, so it is raised here after
            // the swap.
            RaisePropertyChanged("SelectedPlantStandObservationViewModel");
        }

        public System.Windows.Input.ICommand AddCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // The new record gets the planting and the planting's field, the farm contact
                    // from navigation state, no field operation, and a stand unit derived from the
                    // planting and the user's company.
                    PlantStandObservation plantStandObservation = new PlantStandObservation(App.NavigationState.dbinfo);
                    plantStandObservation.CropPlantingID = _cropPlanting.CropPlantingID;
                    plantStandObservation.FarmContactID = App.NavigationState.FarmContactID;
                    plantStandObservation.FieldID = _cropPlanting.FieldID;
                    plantStandObservation.FieldOperationID = Guid.Empty;
                    plantStandObservation.PlantStandUnit = IPlantStandObservation_Manager.GetPlantStandUnit(_cropPlanting, App.NavigationState.ClientDeviceUser.Contact.Company);

                    // Saved before the list reload, so the new record is among the observations
                    // returned for the field.
                    plantStandObservation.Save();
                    GetPlantStandObservations();

                    // Selecting the in-memory object makes it, not the copy reloaded through
                    // SelectedItem, the one the editor opens next.
                    SelectPlantStandObservation(plantStandObservation);
                    EditAction();
                });
            }
        }
        public System.Windows.Input.ICommand EditCommand
        {
            get
            {
                return new DelegateCommand(() => { EditAction(); });
            }
        }
        private void EditAction()
        {
            // In a tabbed view the editor opens as a tab; otherwise it opens in a separate window
            // 40 smaller in width and height than the main form. Both paths expect a selected
            // observation.
            if (this.TabbedView != null)
            {
                plantStandObservationEditorTabNavigator.DisplayPlantStandObservationEditor(this.TabbedView, this._farm, this._field, SelectedPlantStandObservationViewModel.PlantStandObservation);

            }
            else
            { 
                PlantStandObservationEditor_ViewModel plantStandObservationEditor = ServiceProvider.GetRequiredService<PlantStandObservationEditor_ViewModel>();
                plantStandObservationEditor.SetPlantStandObservation(App,SelectedPlantStandObservationViewModel.PlantStandObservation);
                App.DisplayWPFWindow(null, "Edit Plant Stand Observation", System.Windows.ResizeMode.CanResizeWithGrip, new PlantStandObservationEditor(), plantStandObservationEditor, App.MainForm.Width - 40, App.MainForm.Height - 40);

            }
        }
        public System.Windows.Input.ICommand DeleteCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    var Result = System.Windows.MessageBox.Show("Are you sure you want to delete this plant stand observation?", "Confirm Delete!", System.Windows.MessageBoxButton.YesNo);
                    // Any answer but Yes leaves the record untouched.
                    if (Result != System.Windows.MessageBoxResult.Yes) { return; }
                    if(SelectedPlantStandObservationViewModel != null)
                    {
                        // Deletes the stored record, then disposes and clears the child view model
                        // before the reload. If the list ends up empty, no stale view model
                        // remains; otherwise the reload selects the first remaining item.
                        SelectedPlantStandObservationViewModel.PlantStandObservation.Delete();
                        SelectedPlantStandObservationViewModel.Dispose();
                        SelectedPlantStandObservationViewModel = null;
                        RaisePropertyChanged("SelectedPlantStandObservationViewModel");
                        GetPlantStandObservations();
                    }
                });
            }
        }

        /// <summary>
        /// Releases what this class owns, the child view model and the item list, before the base
        /// class cleans up.
        /// </summary>
        public override void Dispose()
        {
            if (SelectedPlantStandObservationViewModel != null)
            {
                SelectedPlantStandObservationViewModel.Dispose();
            }
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(PlantStands);
            base.Dispose();
        }

    }
}
