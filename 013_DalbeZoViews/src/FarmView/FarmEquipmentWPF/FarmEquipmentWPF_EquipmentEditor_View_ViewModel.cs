/*
 * Edits one equipment record. Load copies each field of the record into a backing field and raises
 * change notices without saving. After that, each property setter writes a changed value back to
 * the record and saves it straight away. Changing the equipment type re-checks its category: it
 * builds the seeding or fertilizing sub-editor, or it deletes that sub-editor's child records when
 * the category no longer matches. Maintenance and fuel entries are shown as row view models
 * resolved from the service provider. The add commands save a new entry and select its row; the
 * delete commands ask for confirmation, delete the entry and reload the list. Load must run before
 * any setter or command, because all of them dereference the equipment record.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CropRecordsPCL;
using CropRecordsWPF;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.FarmView.FarmEquipmentWPF;
using DalbeZo.Views.FarmView.SeedingEquipment;
using DalbeZo.Views.FarmView.FertilizingEquipment;

namespace DalbeZo.Views.FarmView.FarmEquipmentWPF
{
	[SRDITransient]
	public class FarmEquipmentWPF_EquipmentEditor_View_ViewModel : ViewModelBase
	{
		/// <summary>
		/// Gives the database info used for lookups and new records, and the contact whose name and
		/// farm contact are stamped on new maintenance and fuel entries.
		/// </summary>
		ClientDeviceUser _clientDeviceUser;
		/// <summary>
		/// Used to resolve a new row view model for each maintenance or fuel entry.
		/// </summary>
		private readonly IServiceProvider _serviceProvider;
		/// <summary>
		/// Set only by Load and null until then, so EquipmentID, every saving setter and every
		/// command throw a NullReferenceException if used before Load.
		/// </summary>
		private Farm_Desktop _farm;
		private Equipment _equipment;

		public override Type WPFViewType()
		{
			return typeof(FarmEquipmentWPF_EquipmentEditor_View);
		}

		/// <summary>
		/// Comes from RowID() on the record, while new maintenance and fuel entries are linked
		/// through _equipment.EquipmentID instead.
		/// </summary>
		public Guid EquipmentID => _equipment.RowID();

		/// <summary>
		/// Only stored and announced; nothing in this class reads it.
		/// </summary>
		private int _selectedTabIndex = 0;
		public int SelectedTabIndex
		{
			get => _selectedTabIndex;
			set
			{
				_selectedTabIndex = value;
				RaisePropertyChanged();
			}
		}


		/// <summary>
		/// The category checks write this backing field directly and raise the notice themselves,
		/// so setting the property from outside neither builds nor removes the fertilizing
		/// sub-editor.
		/// </summary>
		private bool _isFertilizerEquipment = false;
		public bool IsFertilizerEquipment
		{
			get => _isFertilizerEquipment;
			set
			{
				_isFertilizerEquipment = value;
				RaisePropertyChanged();
			}
		}


		private bool _isSeedingEquipment = false;
		public bool IsSeedingEquipment
		{
			get => _isSeedingEquipment;
			set
			{
				_isSeedingEquipment = value;
				RaisePropertyChanged();
			}
		}


		/// <summary>
		/// The same pattern is used by every record-backed property below. The backing field and
		/// the notice always update, but the record is changed and saved only when the value
		/// differs. For example, if the record holds "Tractor" and the user enters "Tractor 2",
		/// Save runs once; entering "Tractor 2" again saves nothing. Each changed property gives
		/// its own immediate Save.
		/// </summary>
		string _equipmentName = "";
		public string EquipmentName
		{
			get => _equipmentName;
			set
			{
				_equipmentName = value;
				if (_equipment.EquipmentName != _equipmentName)
				{
					_equipment.EquipmentName = _equipmentName;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// GetEquipmentTypes clears and refills this same instance, so bindings keep a live
		/// reference.
		/// </summary>
		BindingList<string> _equipmentTypes = new BindingList<string>();
		public BindingList<string> EquipmentTypes
		{
			get => _equipmentTypes;
			set
			{
				_equipmentTypes = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Unlike the other setters, this one re-runs the category checks on every set, even when
		/// the value is unchanged. The record is saved before the checks. For example, moving from
		/// a seeder type to a type in another category deletes every air cart and air drill of this
		/// equipment and drops the seeding sub-editor.
		/// </summary>
		string _equipmentType = "";
		public string EquipmentType
		{
			get => _equipmentType;
			set
			{
				_equipmentType = value;
				if (_equipment.EquipmentType != _equipmentType)
				{
					_equipment.EquipmentType = _equipmentType;
					_equipment.Save();
				}
				ShowAdditionalEditorTab();
				RaisePropertyChanged();
			}
		}

		bool _active = false;
		public bool Active
		{
			get => _active;
			set
			{
				_active = value;
				if (_equipment.Active != _active)
				{
					_equipment.Active = _active;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// The string comparison is by value, and null is not equal to an empty string. A record
		/// value of null edited to "" therefore still counts as a change and triggers Save.
		/// </summary>
		string _description;
		public string Description
		{
			get => _description;
			set
			{
				_description = value;
				if (_equipment.Description != _description)
				{
					_equipment.Description = _description;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}


		string _condition;
		public string Condition
		{
			get => _condition;
			set
			{
				_condition = value;
				if (_equipment.Condition != _condition)
				{
					_equipment.Condition = _condition;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _manufacturer;
		public string Manufacturer
		{
			get => _manufacturer;
			set
			{
				_manufacturer = value;
				if (_equipment.Manufacturer != _manufacturer)
				{
					_equipment.Manufacturer = _manufacturer;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// This auto-property raises no notice when replaced; GetManufacturers refills the existing
		/// instance instead.
		/// </summary>
		public BindingList<string> Manufacturers { get; set; } = new BindingList<string>();

		string _model;
		public string Model
		{
			get => _model;
			set
			{
				_model = value;
				if (_equipment.Model != _model)
				{
					_equipment.Model = _model;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Whatever int the binding produces is copied to the record as is, with no range applied
		/// here.
		/// </summary>
		int _mfgYear = 0;
		public int MfgYear
		{
			get => _mfgYear;
			set
			{
				_mfgYear = value;
				if (_equipment.MfgYear != _mfgYear)
				{
					_equipment.MfgYear = _mfgYear;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}


		string _engine;
		public string Engine
		{
			get => _engine;
			set
			{
				_engine = value;
				if (_equipment.Engine != _engine)
				{
					_equipment.Engine = _engine;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _engineSize;
		public string EngineSize
		{
			get => _engineSize;
			set
			{
				_engineSize = value;
				if (_equipment.EngineSize != _engineSize)
				{
					_equipment.EngineSize = _engineSize;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _transmission;
		public string Transmission
		{
			get => _transmission;
			set
			{
				_transmission = value;
				if (_equipment.Transmission != _transmission)
				{
					_equipment.Transmission = _transmission;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _tires;
		public string Tires
		{
			get => _tires;
			set
			{
				_tires = value;
				if (_equipment.Tires != _tires)
				{
					_equipment.Tires = _tires;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _axles;
		public string Axles
		{
			get => _axles;
			set
			{
				_axles = value;
				if (_equipment.Axles != _axles)
				{
					_equipment.Axles = _axles;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _engineOil;
		public string EngineOil
		{
			get => _engineOil;
			set
			{
				_engineOil = value;
				if (_equipment.EngineOil != _engineOil)
				{
					_equipment.EngineOil = _engineOil;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _transmissionFluid;
		public string TransmissionFluid
		{
			get => _transmissionFluid;
			set
			{
				_transmissionFluid = value;
				if (_equipment.TransmissionFluid != _transmissionFluid)
				{
					_equipment.TransmissionFluid = _transmissionFluid;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _coolant;
		public string Coolant
		{
			get => _coolant;
			set
			{
				_coolant = value;
				if (_equipment.Coolant != _coolant)
				{
					_equipment.Coolant = _coolant;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _fuel;
		public string Fuel
		{
			get => _fuel;
			set
			{
				_fuel = value;
				if (_equipment.Fuel != _fuel)
				{
					_equipment.Fuel = _fuel;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _ownership;
		public string Ownership
		{
			get => _ownership;
			set
			{
				_ownership = value;
				if (_equipment.Ownership != _ownership)
				{
					_equipment.Ownership = _ownership;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _serialNumber;
		public string SerialNumber
		{
			get => _serialNumber;
			set
			{
				_serialNumber = value;
				if (_equipment.SerialNumber != _serialNumber)
				{
					_equipment.SerialNumber = _serialNumber;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _plateNumber;
		public string PlateNumber
		{
			get => _plateNumber;
			set
			{
				_plateNumber = value;
				if (_equipment.PlateNumber != _plateNumber)
				{
					_equipment.PlateNumber = _plateNumber;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _vin;
		public string VIN
		{
			get => _vin;
			set
			{
				_vin = value;
				if (_equipment.VIN != _vin)
				{
					_equipment.VIN = _vin;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _meter1;
		public string Meter1
		{
			get => _meter1;
			set
			{
				_meter1 = value;
				if (_equipment.Meter1 != _meter1)
				{
					_equipment.Meter1 = _meter1;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _meter2;
		public string Meter2
		{
			get => _meter2;
			set
			{
				_meter2 = value;
				if (_equipment.Meter2 != _meter2)
				{
					_equipment.Meter2 = _meter2;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _oilFilter;
		public string OilFilter
		{
			get => _oilFilter;
			set
			{
				_oilFilter = value;
				if (_equipment.OilFilter != _oilFilter)
				{
					_equipment.OilFilter = _oilFilter;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _airFilter;
		public string AirFilter
		{
			get => _airFilter;
			set
			{
				_airFilter = value;
				if (_equipment.AirFilter != _airFilter)
				{
					_equipment.AirFilter = _airFilter;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _fuelFilter;
		public string FuelFilter
		{
			get => _fuelFilter;
			set
			{
				_fuelFilter = value;
				if (_equipment.FuelFilter != _fuelFilter)
				{
					_equipment.FuelFilter = _fuelFilter;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _length;
		public string Length
		{
			get => _length;
			set
			{
				_length = value;
				if (_equipment.Length != _length)
				{
					_equipment.Length = _length;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _width;
		public string Width
		{
			get => _width;
			set
			{
				_width = value;
				if (_equipment.Width != _width)
				{
					_equipment.Width = _width;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _height;
		public string Height
		{
			get => _height;
			set
			{
				_height = value;
				if (_equipment.Height != _height)
				{
					_equipment.Height = _height;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _weight;
		public string Weight
		{
			get => _weight;
			set
			{
				_weight = value;
				if (_equipment.Weight != _weight)
				{
					_equipment.Weight = _weight;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _wheelBase;
		public string WheelBase
		{
			get => _wheelBase;
			set
			{
				_wheelBase = value;
				if (_equipment.WheelBase != _wheelBase)
				{
					_equipment.WheelBase = _wheelBase;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		string _notes;
		public string Notes
		{
			get => _notes;
			set
			{
				_notes = value;
				if (_equipment.Notes != _notes)
				{
					_equipment.Notes = _notes;
					_equipment.Save();
				}
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Holds one row view model per stored maintenance entry. GetMaintenanceRows rebuilds it;
		/// AddMaintenanceRow appends to the end without re-sorting.
		/// </summary>
		public BindingList<FarmEquipmentWPF_EquipmentEditor_Maintenance_View_ViewModel> MaintenanceRows { get; set; } = new BindingList<FarmEquipmentWPF_EquipmentEditor_Maintenance_View_ViewModel>();

		public BindingList<FarmEquipmentWPF_EquipmentEditor_Fuel_View_ViewModel> FuelRows { get; set; } = new BindingList<FarmEquipmentWPF_EquipmentEditor_Fuel_View_ViewModel>();

		/// <summary>
		/// Also announces CanDeleteMaintenance, so anything bound to it follows the selection.
		/// </summary>
		FarmEquipmentWPF_EquipmentEditor_Maintenance_View_ViewModel _selectedMaintenance;
		public FarmEquipmentWPF_EquipmentEditor_Maintenance_View_ViewModel SelectedMaintenance
		{
			get => _selectedMaintenance;
			set
			{
				_selectedMaintenance = value;
				RaisePropertyChanged();
				RaisePropertyChanged(nameof(CanDeleteMaintenance));
			}
		}
		public bool CanDeleteMaintenance => SelectedMaintenance is not null;

		/// <summary>
		/// Works like SelectedMaintenance, but for the fuel list.
		/// </summary>
		FarmEquipmentWPF_EquipmentEditor_Fuel_View_ViewModel _selectedFuel;
		public FarmEquipmentWPF_EquipmentEditor_Fuel_View_ViewModel SelectedFuel
		{
			get => _selectedFuel;
			set
			{
				_selectedFuel = value;
				RaisePropertyChanged();
				RaisePropertyChanged(nameof(CanDeleteFuel));
			}
		}
		public bool CanDeleteFuel => SelectedFuel is not null;

		/// <summary>
		/// Only stores its dependencies; the record and farm come later through Load.
		/// </summary>
		public FarmEquipmentWPF_EquipmentEditor_View_ViewModel(
			CropRecordsApp app, 
			ClientDeviceUser clientDeviceUser,
			IServiceProvider serviceProvider)
		: base()
		{
			this.App = app;
			this._clientDeviceUser = clientDeviceUser;
			this._serviceProvider = serviceProvider;
			HeaderText = "";
			
		}

		/// <summary>
		/// Populates from the record without saving, then fills the lookup lists and entry rows,
		/// then shows or hides the category sub-editors. The sub-editors are handled last because
		/// they need _equipmentType, _equipment and _farm already set.
		/// </summary>
		public void Load(Farm_Desktop farm, Equipment equipment)
		{
			_farm = farm;
			_equipment = equipment;
			
			// Fields are assigned directly rather than through the setters. This way no comparison
			// or Save runs, and the EquipmentType setter's category checks don't fire once per
			// field.
			_equipmentName = equipment.EquipmentName;
			RaisePropertyChanged(nameof(EquipmentName));
			_equipmentType = equipment.EquipmentType;
			RaisePropertyChanged(nameof(EquipmentType));
			_active = equipment.Active;
			RaisePropertyChanged(nameof(Active));
			_description = equipment.Description;
			RaisePropertyChanged(nameof(Description));
			_condition = equipment.Condition;
			RaisePropertyChanged(nameof(Condition));
			_manufacturer = equipment.Manufacturer;
			RaisePropertyChanged(nameof(Manufacturer));
			_model = equipment.Model;
			RaisePropertyChanged(nameof(Model));
			_mfgYear = equipment.MfgYear;
			RaisePropertyChanged(nameof(MfgYear));
			_engine = equipment.Engine;
			RaisePropertyChanged(nameof(Engine));
			_engineSize = equipment.EngineSize;
			RaisePropertyChanged(nameof(EngineSize));
			_transmission = equipment.Transmission;
			RaisePropertyChanged(nameof(Transmission));
			_tires = equipment.Tires;
			RaisePropertyChanged(nameof(Tires));
			_axles = equipment.Axles;
			RaisePropertyChanged(nameof(Axles));
			_engineOil = equipment.EngineOil;
			RaisePropertyChanged(nameof(EngineOil));
			_transmissionFluid = equipment.TransmissionFluid;
			RaisePropertyChanged(nameof(TransmissionFluid));
			_coolant = equipment.Coolant;
			RaisePropertyChanged(nameof(Coolant));
			_fuel = equipment.Fuel;
			RaisePropertyChanged(nameof(Fuel));
			_ownership = equipment.Ownership;
			RaisePropertyChanged(nameof(Ownership));
			_serialNumber = equipment.SerialNumber;
			RaisePropertyChanged(nameof(SerialNumber));
			_plateNumber = equipment.PlateNumber;
			RaisePropertyChanged(nameof(PlateNumber));
			_vin = equipment.VIN;
			RaisePropertyChanged(nameof(VIN));
			_meter1 = equipment.Meter1;
			RaisePropertyChanged(nameof(Meter1));
			_meter2 = equipment.Meter2;
			RaisePropertyChanged(nameof(Meter2));
			_oilFilter = equipment.OilFilter;
			RaisePropertyChanged(nameof(OilFilter));
			_airFilter = equipment.AirFilter;
			RaisePropertyChanged(nameof(AirFilter));
			_fuelFilter = equipment.FuelFilter;
			RaisePropertyChanged(nameof(FuelFilter));
			_length = equipment.Length;
			RaisePropertyChanged(nameof(Length));
			_width = equipment.Width;
			RaisePropertyChanged(nameof(Width));
			_height = equipment.Height;
			RaisePropertyChanged(nameof(Height));
			_weight = equipment.Weight;
			RaisePropertyChanged(nameof(Weight));
			_wheelBase = equipment.WheelBase;
			RaisePropertyChanged(nameof(WheelBase));
			_notes = equipment.Notes;
			RaisePropertyChanged(nameof(Notes));

			GetEquipmentTypes();
			GetManufacturers();
			GetMaintenanceRows();
			GetFuelRows();
			ShowAdditionalEditorTab();
		}

		/// <summary>
		/// Checks the seeding category first and then the fertilizing one, each on its own, against
		/// the current _equipmentType.
		/// </summary>
		private void ShowAdditionalEditorTab()
		{
			UpdateSeedingEquipmentTab();
			UpdateFertilizerEquipmentTab();
		}


		/// <summary>
		/// When the type is a fertilizer category, this builds a new sub-editor on every call and
		/// drops any earlier one. Otherwise, it deletes child records only if a sub-editor existed.
		/// An item loaded as non-fertilizer therefore never has its fertilizing units deleted here.
		/// </summary>
		void UpdateFertilizerEquipmentTab()
		{
			_isFertilizerEquipment = DalbeZo.Views.FarmView.FarmEquipmentWPF.FarmEquipmentWpfViewExtensisons.GetEquipmentCategory(_equipmentType) == FarmEquipmentCatergory.Fertlizer;
			
			if (_isFertilizerEquipment)
			{
				_fertilizingEquipmentViewModel = new FertilizingEquipment.FertilizingEquipment_Equipment_ViewModel();
				_fertilizingEquipmentViewModel.SetFertilizerApplicator(App, _equipment, _farm, _clientDeviceUser.dbinfo);
			}
			else if (_fertilizingEquipmentViewModel != null)
			{
				_fertilizingEquipmentViewModel = null;
				// Each fertilizing unit of this equipment is deleted from the store through its
				// own Delete call.
				foreach (var fertilizingUnit in Equipment_Manager.FertilizingUnits(_equipment))
				{
					fertilizingUnit.Delete();
				}
			}

			// Both notices are raised by hand, because the field and the sub-editor reference were
			// written without going through their setters.
			RaisePropertyChanged(nameof(IsFertilizerEquipment));
			RaisePropertyChanged(nameof(FertilizingEquipmentViewModel));

		}

		/// <summary>
		/// Follows the same rules as the fertilizer check: it rebuilds the sub-editor on each
		/// matching call, and deletes the air carts and air drills only when a sub-editor was
		/// present.
		/// </summary>
		void UpdateSeedingEquipmentTab()
		{
			_isSeedingEquipment = DalbeZo.Views.FarmView.FarmEquipmentWPF.FarmEquipmentWpfViewExtensisons.GetEquipmentCategory(_equipmentType) == FarmEquipmentCatergory.Seeder;
			
			if (_isSeedingEquipment)
			{
				_seedingEquipmnetViewModel = new SeedingEquipmentListView_Equipment_ViewModel();
				_seedingEquipmnetViewModel.SetEquipment(App, _equipment, _farm);
			}
			else if (_seedingEquipmnetViewModel != null)
			{
				foreach (var airCart in Equipment_Manager.AirCarts(_equipment))
				{
					airCart.Delete();
				}
				foreach (var airDrill in Equipment_Manager.AirDrills(_equipment))
				{
					airDrill.Delete();
				}
				_seedingEquipmnetViewModel = null;
			}
			
			RaisePropertyChanged(nameof(IsSeedingEquipment));
			RaisePropertyChanged(nameof(SeedingEquipmentViewModel));
		}
		

		/// <summary>
		/// Lists type names in alphabetical order. The list is cleared through the property and
		/// filled through the field, which are the same instance. Two types with the same name both
		/// appear.
		/// </summary>
		private void GetEquipmentTypes()
		{
		
			EquipmentTypes.Clear();
				
			foreach (var equipmentType in 
				Common.EquipmentTypes(_clientDeviceUser.dbinfo)
				.OrderBy(x => x.EquipmentTypeName)
			)
			{
				_equipmentTypes.Add(equipmentType.EquipmentTypeName);
			}
			
		}

		/// <summary>
		/// Same approach as GetEquipmentTypes, ordered by manufacturer name.
		/// </summary>
		private void GetManufacturers()
		{
			
			Manufacturers.Clear();
								
			foreach (var manufacturer in Common.EquipmentManufacturers(_clientDeviceUser.dbinfo).OrderBy(x => x.Manufacturer))
			{
				Manufacturers.Add(manufacturer.Manufacturer);
			}
			
		}

		/// <summary>
		/// Rebuilds the list from the store. The selection is reset because the previously selected
		/// row object is no longer in the list.
		/// </summary>
		void GetMaintenanceRows()
		{
			CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(MaintenanceRows);
			
			if (_selectedMaintenance is not null)
			{
				_selectedMaintenance = null;
				RaisePropertyChanged(nameof(SelectedMaintenance));
			}
				
			foreach (var maintenance in Equipment_Manager.EquipmentMaintenances(_equipment))
			{
				AddMaintenanceRow(maintenance);
			}
		}

		/// <summary>
		/// GetRequiredService throws if the row view model type is not registered. The row is
		/// returned so that the caller can select it.
		/// </summary>
		FarmEquipmentWPF_EquipmentEditor_Maintenance_View_ViewModel  AddMaintenanceRow(EquipmentMaintenance maintenance)
		{
			var vm = _serviceProvider.GetRequiredService<FarmEquipmentWPF_EquipmentEditor_Maintenance_View_ViewModel >();
			vm.Load(maintenance);
			MaintenanceRows.Add(vm);
			return vm;
		}

		void GetFuelRows()
		{
			CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(FuelRows);

			if (_selectedFuel is not null)
			{
				_selectedFuel = null;
				RaisePropertyChanged(nameof(SelectedFuel));
			}

			foreach (var fuel in Equipment_Manager.EquipmentFuels(_equipment))
			{
				AddFuelRow(fuel);
			}
		}

		FarmEquipmentWPF_EquipmentEditor_Fuel_View_ViewModel  AddFuelRow(EquipmentFuel equipmentFuelfuel)
		{
			var vm = _serviceProvider.GetRequiredService<FarmEquipmentWPF_EquipmentEditor_Fuel_View_ViewModel >();
			vm.Load(equipmentFuelfuel);
			FuelRows.Add(vm);
			return vm;
		}

		/// <summary>
		/// A new command object is built on every read of this property. The entry is saved before
		/// its row is added, so the row loads a stored record; the new row then becomes the only
		/// selected one.
		/// </summary>
		public ICommand AddMaintenanceCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					var maintenance = new EquipmentMaintenance(_clientDeviceUser.dbinfo);
					// The farm contact is looked up for the current user on this farm.
					maintenance.FarmContactID = Farm_Manager.GetFarmContact(_farm, _clientDeviceUser.Contact).FarmContactID;
					maintenance.EquipmentID = _equipment.EquipmentID;
					maintenance.PerformedBy = _clientDeviceUser.Contact.FullName;
					maintenance.Save();

					var newRow = AddMaintenanceRow(maintenance);
					await SelectMaintenanceAction(newRow);

				});

			}
		}

		/// <summary>
		/// Does nothing without a selection or without a Yes answer.
		/// </summary>
		public ICommand DeleteMaintenanceCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					
					if (_selectedMaintenance is not null)
					{
						if (MessageBox.Show("Are you sure you wish to delete this maintenance?", "Delete Maintenance",  MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
						{
							// Deleting before the reload keeps the removed entry out of the
							// rebuilt list. Clearing the selection through the property also
							// refreshes CanDeleteMaintenance.
							_selectedMaintenance.Maintenance.Delete();
							SelectedMaintenance = null;
							GetMaintenanceRows();
						}
					}
				});
			}
		}

		/// <summary>
		/// Mirrors AddMaintenanceCommand, with FilledBy set to the current contact's full name.
		/// </summary>
		public ICommand AddFuelCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{
					var fuel = new EquipmentFuel(_clientDeviceUser.dbinfo);
					fuel.FarmContactID = Farm_Manager.GetFarmContact(_farm, _clientDeviceUser.Contact).FarmContactID;
					fuel.EquipmentID = _equipment.EquipmentID;
					fuel.FilledBy = _clientDeviceUser.Contact.FullName;
					fuel.Save();

					var newRow = AddFuelRow(fuel);
					await SelectFuelAction(newRow);

				});

			}
		}


		/// <summary>
		/// Mirrors DeleteMaintenanceCommand for the selected fuel entry.
		/// </summary>
		public ICommand DeleteFuelCommand
		{
			get
			{
				return new DelegateCommand(async () =>
				{

					if (_selectedFuel is not null)
					{
						if (MessageBox.Show("Are you sure you wish to delete this fuel?", "Delete Fuel", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
						{
							_selectedFuel.Fuel.Delete();
							SelectedFuel = null;
							GetFuelRows();
						}
					}
				});
			}
		}


		/// <summary>
		/// Created once on first read and cached with ??=, unlike the add and delete commands,
		/// which are rebuilt on every read.
		/// </summary>
		RelayCommand<FarmEquipmentWPF_EquipmentEditor_Fuel_View_ViewModel > _selectFuelCommand;
		public RelayCommand<FarmEquipmentWPF_EquipmentEditor_Fuel_View_ViewModel > SelectFuelCommand
		{
			get
			{
				return _selectFuelCommand ??= new RelayCommand<FarmEquipmentWPF_EquipmentEditor_Fuel_View_ViewModel >(SelectFuelAction);
			}
		}

		/// <summary>
		/// A null row is ignored. Otherwise this marks the chosen row selected, clears the flag on
		/// every other row, and sets SelectedFuel through its setter so that CanDeleteFuel is
		/// announced.
		/// </summary>
		private async Task SelectFuelAction(FarmEquipmentWPF_EquipmentEditor_Fuel_View_ViewModel  fuelRowToSelect)
		{
			if (fuelRowToSelect is not null)
			{
				if (_selectedFuel is not null)
				{
					_selectedFuel = null;
				}

				fuelRowToSelect.IsSelected = true;

				foreach (var fuelRow in FuelRows)
				{
					if (fuelRow != fuelRowToSelect)
					{
						fuelRow.IsSelected = false;
					}
				}

				SelectedFuel = fuelRowToSelect;
			}
		}

		RelayCommand<FarmEquipmentWPF_EquipmentEditor_Maintenance_View_ViewModel > _selectMaintenanceCommand;
		public RelayCommand<FarmEquipmentWPF_EquipmentEditor_Maintenance_View_ViewModel > SelectMaintenanceCommand
		{
			get
			{
				return _selectMaintenanceCommand ??= new RelayCommand<FarmEquipmentWPF_EquipmentEditor_Maintenance_View_ViewModel >(SelectMaintenanceAction);
			}
		}

		/// <summary>
		/// Same single-selection rule as SelectFuelAction, applied to the maintenance rows.
		/// </summary>
		private async Task SelectMaintenanceAction(FarmEquipmentWPF_EquipmentEditor_Maintenance_View_ViewModel  maintenanceRowToSelect)
		{
			if (maintenanceRowToSelect is not null)
			{
				if (_selectedMaintenance is not null)
				{
					_selectedMaintenance = null;
				}

				maintenanceRowToSelect.IsSelected = true;

				foreach (var maintenanceRow in MaintenanceRows)
				{
					if (maintenanceRow != maintenanceRowToSelect)
					{
						maintenanceRow.IsSelected = false;
					}
				}

				SelectedMaintenance = maintenanceRowToSelect;
			}
		}

		/// <summary>
		/// All subscription work is left to the base class.
		/// </summary>
		public override void SubscribeEvents()
		{
			var x = SubscribedToEvents;

			base.SubscribeEvents();
		}

		public override void UnsubscribeEvents()
		{
			var x = SubscribedToEvents;
			
			base.UnsubscribeEvents();
		}



		

		/// <summary>
		/// Only stored and announced here.
		/// </summary>
		bool _isPrinting;
		public bool IsPrinting
		{
			get => _isPrinting;
			set
			{
				_isPrinting = value;
				RaisePropertyChanged();
			}
		}


		/// <summary>
		/// UpdateSeedingEquipmentTab normally replaces this through its field. Setting it from
		/// outside leaves IsSeedingEquipment unchanged.
		/// </summary>
		SeedingEquipmentListView_Equipment_ViewModel  _seedingEquipmnetViewModel;
		public SeedingEquipmentListView_Equipment_ViewModel  SeedingEquipmentViewModel
		{
			get => _seedingEquipmnetViewModel;
			set
			{
				_seedingEquipmnetViewModel = value;
				RaisePropertyChanged();
			}
		}


		/// <summary>
		/// Managed through its field by UpdateFertilizerEquipmentTab, in the same way as
		/// SeedingEquipmentViewModel.
		/// </summary>
		FertilizingEquipment_Equipment_ViewModel  _fertilizingEquipmentViewModel;
		public FertilizingEquipment_Equipment_ViewModel  FertilizingEquipmentViewModel
		{
			get => _fertilizingEquipmentViewModel;
			set
			{
				_fertilizingEquipmentViewModel = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Runs the base cleanup first, then clears both row lists and disposes the currently
		/// selected maintenance and fuel rows, if any.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(MaintenanceRows);

			if (_selectedMaintenance is not null)
				_selectedMaintenance.Dispose();

			CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(FuelRows);
			if (_selectedFuel is not null)
				_selectedFuel.Dispose();
		}
	}
}
