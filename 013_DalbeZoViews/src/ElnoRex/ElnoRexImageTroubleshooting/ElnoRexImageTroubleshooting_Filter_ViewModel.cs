/*
 * Holds the filter state for the image troubleshooting screen: the lists to pick from (farms,
 * fields, crop groups, operation dates and SWAT zones), the current choices, and several on/off
 * criteria. Each setter stores its value and then calls one of four callbacks that the owner
 * assigns. Farm, field and operation date each have their own async callback, and the other
 * criteria share OnFilterPropertyChanged. Zone checkboxes reach that shared callback through their
 * PropertyChanged event, which is wired when SwatZones is assigned.
 */
using DalbeZo.Views.FarmAndFieldPicker;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace DalbeZo.Views.ElnoRex.ElnoRexImageTroubleshooting
{
	public class ElnoRexImageTroubleshooting_Filter_ViewModel: ViewModelBase
	{
		//####################################################################
		public class FieldInfo
		{
			/// <summary>
			/// Pairs a field's display name with its id; the view model's initial Field holds an
			/// empty name and Guid.Empty until a field is assigned.
			/// </summary>
			public FieldInfo(string fieldName, Guid fieldId)
			{
				FieldName = fieldName;
				FieldId = fieldId;
			}
			public string FieldName { get; set; }
			public Guid FieldId { get; set; }
		}
		//####################################################################
		public class SwatZoneItem : INotifyPropertyChanged
		{
			private int _zone;
			private bool _isChecked;

			/// <summary>
			/// Set by whoever creates the item; IsChecked calls it after raising its own
			/// PropertyChanged, so one change notifies both this callback and any PropertyChanged
			/// subscriber.
			/// </summary>
			public Action OnSwatZonePropertyChanged { get; set; }

			public SwatZoneItem(int zone, bool isChecked, Action onSwatZonePropertyChanged)
			{
				this._zone = zone;
				this._isChecked = isChecked;
				this.OnSwatZonePropertyChanged = onSwatZonePropertyChanged;
			}
			/// <summary>
			/// Joins the number with its label, e.g. zone 3 gives "3 - SWAT Zone 3" and zone -5
			/// gives "-5 - File size threshold".
			/// </summary>
			public string ZoneRowText
			{
				get
				{
					return $"{ this._zone} - {GetZoneDescription(this._zone)}";
				}
				
			}
			public int Zone
			{
				get { return this._zone; }
				set
				{
					if (this._zone != value)
					{
						this._zone = value;
					}
				}
			}

			public bool IsChecked
			{
				get { return this._isChecked; }
				set
				{
					// The equality guard means assigning the current value again fires neither the
					// event nor the callback.
					if (this._isChecked != value)
					{
						this._isChecked = value;
						OnPropertyChanged("IsChecked");
						OnSwatZonePropertyChanged?.Invoke();
					}
				}
			}

			public event PropertyChangedEventHandler? PropertyChanged;

			private void OnPropertyChanged(string propertyName)
			{
				this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
			/// <summary>
			/// Codes not listed here, such as -1, -9 or 11, fall through to the default label.
			/// </summary>
			private string GetZoneDescription(int zone)
			{
				switch (zone)
				{
					case -11:
						return "Transport Image";
					case -10:
						return "No SWAT MAP";
					case -8:
						return "Image mapped to field with no SWAT CAM";
					case -7:
						return "Can't find boundary at lat/lon";
					case -6:
						return "Blank 1x1 Pixel Image";
					case -5:
						return "File size threshold";
					case -4:
						return "Crop for FieldID not found";
					case -3:
						return "No Crop Planting found for field or year";
					case -2:
						return "Boundary overlap";
					case 0:
						return "Transparent Pixel in SWAT MAP/Boundary";
					case 1:
						return "SWAT Zone 1";
					case 2:
						return "SWAT Zone 2";
					case 3:
						return "SWAT Zone 3";
					case 4:
						return "SWAT Zone 4";
					case 5:
						return "SWAT Zone 5";
					case 6:
						return "SWAT Zone 6";
					case 7:
						return "SWAT Zone 7";
					case 8:
						return "SWAT Zone 8";
					case 9:
						return "SWAT Zone 9";
					case 10:
						return "SWAT Zone 10";
					default:
						return "Unknown SWAT Zone";
				}
			}
		}
		//####################################################################
		public Func<Task> OnFarmPropertyChanged { get; set; }
		/// <summary>
		/// The three Func&lt;Task&gt; callbacks are invoked without being awaited, so a setter
		/// returns before the returned task completes.
		/// </summary>
		public Func<Task> OnFieldPropertyChanged { get; set; }
		public Func<Task> OnOperationDatePropertyChanged { get; set; }
		/// <summary>
		/// Used by every criterion except farm, field and operation date, and also reached from
		/// zone checkbox changes through SwatZoneItem_PropertyChanged.
		/// </summary>
		public Action OnFilterPropertyChanged { get; set; }

		/// <summary>
		/// Computed from AllImages and has no backing field, so the AllImages setter raises its
		/// change notification by name.
		/// </summary>
		public bool ShowSubFilters { get { return !AllImages; } }

		private ObservableCollection<FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID> _farms;
		public ObservableCollection<FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID> Farms
		{
			get
			{
				return this._farms;
			}
			set
			{
				SetProperty(ref this._farms, value);
			}
		}
		private ObservableCollection<FieldInfo>? _fields;
		public ObservableCollection<FieldInfo>? Fields
		{
			get
			{
				return this._fields;
			}
			set
			{
				SetProperty(ref this._fields, value);
			}
		}
		private ObservableCollection<string>? _cropGroups;
		public ObservableCollection<string>? CropGroups
		{
			get
			{
				return this._cropGroups;
			}
			set
			{
				SetProperty(ref this._cropGroups, value);
			}
		}
		private ObservableCollection<DateTime>? _operationDates;
		public ObservableCollection<DateTime>? OperationDates
		{
			get
			{
				return this._operationDates;
			}
			set
			{
				SetProperty(ref this._operationDates, value);
			}
		}

		private ObservableCollection<SwatZoneItem> _swatZones = new ObservableCollection<SwatZoneItem>();
		public ObservableCollection<SwatZoneItem> SwatZones
		{
			get
			{
				return this._swatZones;
			}
			set
			{
				// Detaches the handler from the outgoing collection's items before replacing it,
				// so those items no longer trigger filter updates.
				if (_swatZones.Count > 0)
				{
					foreach (SwatZoneItem _swatZone in _swatZones)
					{
						_swatZone.PropertyChanged -= SwatZoneItem_PropertyChanged;
					}
				}

				SetProperty(ref this._swatZones, value);

				// Only the items in the new collection at assignment time get the handler; items
				// added to that collection later are not wired here.
				foreach (SwatZoneItem _swatZone in _swatZones)
				{
					_swatZone.PropertyChanged += SwatZoneItem_PropertyChanged;
				}
			}
		}
		private void SwatZoneItem_PropertyChanged(object? sender, PropertyChangedEventArgs e)
		{
			OnFilterPropertyChanged?.Invoke();
		}

		private FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID _farm = new FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID();
		public FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID Farm
		{
			get
			{
				return this._farm;
			}
			set
			{
				// The result of SetProperty is ignored, so the callback runs on every assignment,
				// even when the same farm is set again.
				SetProperty(ref this._farm, value);
				OnFarmPropertyChanged?.Invoke();
			}
		}
		private FieldInfo _field = new FieldInfo(string.Empty, Guid.Empty);
		public FieldInfo Field
		{
			get
			{
				return this._field;
			}
			set
			{
				SetProperty(ref this._field, value);
				OnFieldPropertyChanged?.Invoke();
			}
		}
		private DateTime _operationDate = DateTime.MinValue;
		public DateTime OperationDate
		{
			get
			{
				return this._operationDate;
			}
			set
			{
				SetProperty(ref this._operationDate, value);
				OnOperationDatePropertyChanged?.Invoke();
			}
		}
		/// <summary>
		/// Starts at the ALL_CROPS constant of the main troubleshooting view model, not at null or
		/// empty.
		/// </summary>
		private string _cropGroup = ElnoRexImageTroubleshooting_ViewModel.ALL_CROPS;
		public string CropGroup
		{
			get
			{
				return this._cropGroup;
			}
			set
			{
				SetProperty(ref this._cropGroup, value);
				OnFilterPropertyChanged?.Invoke();
			}
		}
		private bool _allImages = false;
		public bool AllImages
		{
			get
			{
				return this._allImages;
			}
			set
			{
				SetProperty(ref this._allImages, value);
				RaisePropertyChanged("ShowSubFilters");
				OnFilterPropertyChanged?.Invoke();

			}
		}
		/// <summary>
		/// The allocation, crop planting and size criteria start as true, while AllImages and
		/// BlankImages start as false.
		/// </summary>
		private bool _allocatedToField = true;
		public bool AllocatedToField
		{
			get
			{
				return this._allocatedToField;
			}
			set
			{
				SetProperty(ref this._allocatedToField, value);
				OnFilterPropertyChanged?.Invoke();
			}
		}
		private bool _allocatedToFarm = true;
		public bool AllocatedToFarm
		{
			get
			{
				return this._allocatedToFarm;
			}
			set
			{
				SetProperty(ref this._allocatedToFarm, value);
				OnFilterPropertyChanged?.Invoke();
			}
		}
		private bool _cropPlanting = true;
		public bool CropPlanting
		{
			get
			{
				return this._cropPlanting;
			}
			set
			{
				SetProperty(ref this._cropPlanting, value);
				OnFilterPropertyChanged?.Invoke();
			}
		}
		private bool _validSize = true;
		public bool ValidSize
		{
			get
			{
				return this._validSize;
			}
			set
			{
				SetProperty(ref this._validSize, value);
				OnFilterPropertyChanged?.Invoke();
			}
		}
		private bool _blankImages = false;
		public bool BlankImages
		{
			get
			{
				return this._blankImages;
			}
			set
			{
				SetProperty(ref this._blankImages, value);
				OnFilterPropertyChanged?.Invoke();
			}
		}
		/// <summary>
		/// Returns the view type paired with this view model.
		/// </summary>
		public override Type WPFViewType()
		{
			return typeof(ElnoRexImageTroubleshooting_FilterView);
		}
	}
}
