/*
 * Backs the editor window for one plant stand observation. The constructor seeds display defaults.
 * SetPlantStandObservation then loads a stored observation into the backing fields, and from that
 * point nearly every setter writes its changed value back to that observation and saves it at
 * once. Count text for each of five zones is validated, normalized and turned into a per-area zone
 * average, and the five zone averages feed CalculateAverageCommand, which produces the overall
 * average. Commands toggle popups, attach, rotate or remove images, add notes, take a GPS reading
 * and reassign the crop planting. Saving setters dereference the loaded observation, so
 * SetPlantStandObservation must run before any bound control writes a value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using System.Windows.Media;
using CropRecordsWPF;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Field.FieldVRDefault;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using Microsoft.Win32;

namespace DalbeZo.Views.PlantStands
{
    [SRDITransient()]
    public class PlantStandObservationEditor_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Injected observation manager. Only AttachImageAction uses it, to store a chosen image
        /// file against the loaded observation.
        /// </summary>
        private CropRecordsClientDB.PlantStandObservationManager2 fgj;

        /// <summary>
        /// Fills the backing fields directly rather than through the property setters, because most
        /// setters read and save the observation, which stays null until SetPlantStandObservation
        /// is called. The defaults only cover the window before loading: empty strings, a 24-inch
        /// count length, inch units for both lengths, light gray borders on all five count boxes
        /// and empty comment and crop planting lists.
        /// </summary>
        public PlantStandObservationEditor_ViewModel(CropRecordsClientDB.PlantStandObservationManager2 plantStandObservationManager2)
        {
            fgj = plantStandObservationManager2;
            this.ObservationDateString = "";
            // Choice lists for the unit pickers. The plant stand unit strings must match the text
            // that CalculateAverageCommand compares against, because plants/acre and
            // plants/hectare are the two units it rounds to whole plants.
            this.PlantStandUnits = new BindingList<string>() { "plants/ft2", "plants/acre", "plants/m2", "plants/hectare" };
            this.LengthUnits = new BindingList<string>() { "inches", "centimeters" };
            // Written to the field, not through the ObservationDate setter, so no save is
            // attempted here. SetPlantStandObservationInfo later replaces it with the farm-local
            // time of the stored ticks.
            _observationDate = DateTime.UtcNow;
            _notes = "";
            _FieldImagePath = "";
            _rowSpacingUnit = "inches";
            _countLength = 24.0;
            _countLengthUnit = "inches";
            _PlantStandCountsZone1 = "";
            plantStandCountsZone1BorderColor = Brushes.LightGray;
            _Zone1ImagePath = "";
            _PlantStandCountsZone2 = "";
            plantStandCountsZone2BorderColor = Brushes.LightGray;
            _Zone2ImagePath = "";
            _PlantStandCountsZone3 = "";
            plantStandCountsZone3BorderColor = Brushes.LightGray;
            _Zone3ImagePath = "";
            _PlantStandCountsZone4 = "";
            plantStandCountsZone4BorderColor = Brushes.LightGray;
            _Zone4ImagePath = "";
            _PlantStandCountsZone5 = "";
            plantStandCountsZone5BorderColor = Brushes.LightGray;
            _Zone5ImagePath = "";
            // Lower-case none is also the text SetPlantStandObservationInfo shows when the
            // observation has an empty GPSLocationID, so an unloaded editor and an observation
            // without a location look the same.
            _GPSLocation = "none";
            _ImagePath = "";
            CreatedBy = "";
            this.Comments = new BindingList<PlantStandObservationEditor_Note_ViewModel>();
            this.ReportTypes = new List<string>();
            this.OverallRatings = new List<string>();
            _CurrentCropPlantingCrops = "";
            this.CropPlantings = new BindingList<PlantStandObservationEditor_CropPlanting_ViewModel>();
        }

        /// <summary>
        /// Tells the base view model which WPF view class pairs with this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(PlantStandObservationEditor);
        }

        /// <summary>
        /// Display text for the observation date. SetPlantStandObservationInfo fills it with an
        /// abbreviated month, the day without padding and a four-digit year. As an auto-property it
        /// raises no change notification of its own, so that method raises it by hand.
        /// </summary>
        public string ObservationDateString { get; set; }
        public string FieldName { get; set; }
        public BindingList<string> PlantStandUnits { get; set; }
        public BindingList<string> LengthUnits { get; set; }

        private DateTime _observationDate;
        /// <summary>
        /// Edited in farm-local time but stored on the observation as UTC ticks. The getter returns
        /// the local value as held in the backing field.
        /// </summary>
        public DateTime ObservationDate
        {
            get { return _observationDate; }
            set
            {
                // Rebuilds the chosen value with Kind Unspecified and without fractional seconds,
                // so whatever Kind the picker supplied is dropped and the stored ticks always fall
                // on a whole second.
                DateTime temp = new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second, DateTimeKind.Unspecified);
                SetProperty(ref _observationDate, temp);
                // Naively convert to what Universal time would have been if the chosen date had been in 
                // the local time for the originally saved value
                var newUniversalTime = _observationDate.ToUniversalTime();
                // ToUniversalTime treats an Unspecified value as machine local time. That result
                // is only the fallback for when the farm is unknown; with a farm, its time zone
                // converts the value instead.
                if (farm != null)
                {
                    // Convert to correct Universal time by figuring out the farm timezone UTC offset
                    newUniversalTime = IFarm_Manager.FarmLocalTimeToUtc(_observationDate, farm);
                }
                // Only save if value has changed
                if (_PlantStandObservation.ObservationDateTicks != newUniversalTime.Ticks)
                {
                    // Comparing ticks first means that writing back a date equal to the stored one
                    // performs no save.
                    _PlantStandObservation.ObservationDateTicks = newUniversalTime.Ticks;
                    _PlantStandObservation.Save();
                }
            }
        }

        private string _notes;
        /// <summary>
        /// Notes text. Each assigned value that differs from the observation's stored notes is
        /// saved at once, and an equal value is not written again.
        /// </summary>
        public string Notes
        {
            get { return _notes; }
            set
            {
                SetProperty(ref _notes, value);
                // Only save if notes have changed
                if (_PlantStandObservation.Notes != _notes)
                {
                    _PlantStandObservation.Notes = _notes;
                    _PlantStandObservation.Save();
                }
            }
        }

        private bool _ShowNotesPopup;
        /// <summary>
        /// Visibility flags for the popups. ShowNotesPopupCommand and the other Show…Command
        /// properties flip them, and the view binds to them.
        /// </summary>
        public bool ShowNotesPopup
        {
            get { return _ShowNotesPopup; }
            set
            {
                SetProperty(ref _ShowNotesPopup, value);
            }
        }

        private bool _ShowDatePopup;
        public bool ShowDatePopup
        {
            get { return _ShowDatePopup; }
            set
            {
                SetProperty(ref _ShowDatePopup, value);
            }
        }

        /// <summary>
        /// Overall stand average. CalculateAverageCommand writes it, and the setter saves it only
        /// when it differs from the stored value.
        /// </summary>
        private double _PlantStandAvg;
		public double PlantStandAvg
		{
            get { return _PlantStandAvg; }
			set
			{
				SetProperty(ref _PlantStandAvg, value);
				// Only save if value has changed
				if (_PlantStandObservation.PlantStandAvg != _PlantStandAvg)
				{
					_PlantStandObservation.PlantStandAvg = _PlantStandAvg;
					_PlantStandObservation.Save();
				}
			}
		}

        private string _plantStandUnit;
		/// <summary>
		/// Changing the unit saves it, then recomputes every zone average in the new unit and after
		/// that the overall average. SetPlantStandObservationInfo writes the backing field directly
		/// instead, so loading an observation does not start this chain.
		/// </summary>
		public string PlantStandUnit
		{
			get { return _plantStandUnit; }
			set
			{
				SetProperty(ref _plantStandUnit, value);
				// Only save if value has changed
				if (_PlantStandObservation.PlantStandUnit != value)
				{
					_PlantStandObservation.PlantStandUnit = value;
					_PlantStandObservation.Save();
					
                    // Zone averages depend on the unit, so they have to be recomputed before the
                    // overall average reads them.
                    RecalulateAllPlantStandZoneAvgs();
					CalculateAverageCommand.Execute(null);
				}
			}
		}		
		
		/// <summary>
		/// Local file path of the field image as returned by FileReference_Manager, or empty when
		/// the field file reference is not stored in the database.
		/// </summary>
		private string _FieldImagePath;
        public string FieldImagePath
        {
            get { return _FieldImagePath; }
            set
            {
                SetProperty(ref _FieldImagePath, value);
            }
        }

		private bool _FieldImageIsAttached;
		public bool FieldImageIsAttached
		{
			get { return _FieldImageIsAttached; }
			set
			{
				SetProperty(ref _FieldImageIsAttached, value);
			}
		}

        private bool _ShowFieldImagePopup;
        public bool ShowFieldImagePopup
        {
            get { return _ShowFieldImagePopup; }
            set
            {
                SetProperty(ref _ShowFieldImagePopup, value);
            }
        }

		/// <summary>
		/// Row spacing is kept here as a number. On the observation it is stored as a single text
		/// value that joins the number and the unit; see SaveRowSpacing.
		/// </summary>
		private double _rowSpacing;
		public double RowSpacing
		{
			get { return _rowSpacing; }
			set
			{
				// Assigned and raised by hand without a change check, so SaveRowSpacing runs on
				// every assignment. SaveRowSpacing does its own comparison against the stored
				// text.
				_rowSpacing = value;
				this.RaisePropertyChanged("RowSpacing");
				SaveRowSpacing();
			}
		}

		/// <summary>
		/// The unit is stored in two places: in the observation's own RowSpacingUnit value and
		/// inside the combined RowSpacing text. The setter updates the first, then SaveRowSpacing
		/// rewrites the second.
		/// </summary>
		private string _rowSpacingUnit;
		public string RowSpacingUnit
		{
			get { return _rowSpacingUnit; }
			set
			{
				// SetProperty runs before the comparison, so the displayed unit changes even when
				// the stored unit already matches.
				SetProperty(ref _rowSpacingUnit, value);
                if (_PlantStandObservation.RowSpacingUnit != value)
                {
				    _PlantStandObservation.RowSpacingUnit = value;
				    _PlantStandObservation.Save();
                    RecalulateAllPlantStandZoneAvgs();
				}

                SaveRowSpacing();
			}
		}

		/// <summary>
		/// Formats the spacing with at most two decimals and appends the unit. For example, 30.0
		/// with inches gives "30 inches", and 15.256 gives "15.26 inches". The observation is
		/// reloaded first, so the comparison is made against the stored text rather than an
		/// in-memory copy. Only a real difference saves and recomputes the zone averages.
		/// </summary>
		private void SaveRowSpacing()
		{
			string theValue = $"{this.RowSpacing:0.##} {this.RowSpacingUnit}";
            _PlantStandObservation.Reload();
            if (_PlantStandObservation.RowSpacing != theValue)
            {
                _PlantStandObservation.RowSpacing = theValue;
                _PlantStandObservation.Save();
                RecalulateAllPlantStandZoneAvgs();
            }
		}

		/// <summary>
		/// Count length passed to GetAveragePlantsPerArea for every zone. It defaults to 24 inches
		/// and is stored as combined text the same way as row spacing.
		/// </summary>
		private double _countLength;
		public double CountLength
		{
			get { return _countLength; }
			set
			{
				// Assigned without a change check, like RowSpacing. SaveCountLength decides
				// whether anything is stored.
				_countLength = value;
				this.RaisePropertyChanged("CountLength");
				SaveCountLength();
			}
		}

		private string _countLengthUnit;
		public string CountLengthUnit
		{
			get { return _countLengthUnit; }
			set
			{
				// A unit change alone also triggers SaveCountLength, because the stored text
				// carries both the number and the unit.
				_countLengthUnit = value;
				this.RaisePropertyChanged("CountLengthUnit");
				SaveCountLength();
			}
		}

        /// <summary>
        /// Same steps as SaveRowSpacing: 24 with inches becomes "24 inches", the observation is
        /// reloaded, and only a different stored text is saved and followed by a recompute of every
        /// zone average.
        /// </summary>
        private void SaveCountLength()
		{
			string theValue = $"{_countLength:0.##} {_countLengthUnit}";
            _PlantStandObservation.Reload();
            if (_PlantStandObservation.PlantStandCountLength != theValue)
            {
                _PlantStandObservation.PlantStandCountLength = theValue;
                _PlantStandObservation.Save();
                RecalulateAllPlantStandZoneAvgs();
            }
		}

		private string _PlantStandCountsZone1;
        /// <summary>
        /// Raw count text for zone 1. The text is stored and raised even when invalid, so the box
        /// keeps what was typed. Only text passing IsListOfNumbers is normalized with
        /// FormatAsListOfNumbers, compared against the reloaded stored value, saved when different
        /// and used to recompute the zone average. Invalid text only turns the border red and
        /// leaves the stored counts untouched.
        /// </summary>
        public string PlantStandCountsZone1
        {
            get { return _PlantStandCountsZone1; }
            set
            {
                _PlantStandCountsZone1 = value;
                RaisePropertyChanged("PlantStandCountsZone1");
                if (_PlantStandCountsZone1.IsListOfNumbers())
                {
                    // Reloads before comparing, so the normalized text is checked against the
                    // stored counts rather than a possibly older in-memory copy.
                    _PlantStandObservation.Reload();

                    string plantStandCountsZone1 = _PlantStandCountsZone1.FormatAsListOfNumbers();
                    if (_PlantStandObservation.PlantStandCountsZone1 != plantStandCountsZone1)
                    {
                        _PlantStandObservation.PlantStandCountsZone1 = plantStandCountsZone1;
                        _PlantStandObservation.Save();
                    }

                    // A valid entry resets a border that an earlier invalid entry turned red.
                    PlantStandCountsZone1BorderColor = Brushes.LightGray;
                    RecalculatePlantStandZone1Avg();
                }
                else
                {
                    PlantStandCountsZone1BorderColor = Brushes.Red;
                }
            }
        }

        /// <summary>
        /// Border brush for the zone 1 count box: light gray while the text parses as a list of
        /// numbers, red when it does not.
        /// </summary>
        private Brush plantStandCountsZone1BorderColor;
        public Brush PlantStandCountsZone1BorderColor
        {
            get { return plantStandCountsZone1BorderColor; }
            set
            {
                plantStandCountsZone1BorderColor = value;
                this.OnPropertyChanged("PlantStandCountsZone1BorderColor");
            }
        }

        /// <summary>
        /// Writes the new zone average only when it is non-zero and differs from the current one. A
        /// zero result from GetAveragePlantsPerArea never overwrites an earlier zone average, and
        /// it never triggers a save.
        /// </summary>
        private void RecalculatePlantStandZone1Avg()
		{
			double newZoneAvg = RecalculatePlantStandZoneAvg(this._PlantStandCountsZone1);
			if (newZoneAvg != 0 && PlantStandZone1 != newZoneAvg)
			{
				PlantStandZone1 = newZoneAvg;
			}
		}

        /// <summary>
        /// Zone 2 version of the zone 1 recompute. It reads the zone 2 count text and applies the
        /// same non-zero and changed checks.
        /// </summary>
        private void RecalculatePlantStandZone2Avg()
		{
			double newZoneAvg = RecalculatePlantStandZoneAvg(this._PlantStandCountsZone2);
			if (newZoneAvg != 0 && PlantStandZone2 != newZoneAvg)
			{
				PlantStandZone2 = newZoneAvg;
			}
		}

        /// <summary>
        /// Zone 3 version of the zone 1 recompute, reading the zone 3 count text.
        /// </summary>
        private void RecalculatePlantStandZone3Avg()
		{
			double newZoneAvg = RecalculatePlantStandZoneAvg(this._PlantStandCountsZone3);
			if (newZoneAvg != 0 && PlantStandZone3 != newZoneAvg)
			{
				PlantStandZone3 = newZoneAvg;
			}
		}

        /// <summary>
        /// Zone 4 version of the zone 1 recompute, reading the zone 4 count text.
        /// </summary>
        private void RecalculatePlantStandZone4Avg()
		{
			double newZoneAvg = RecalculatePlantStandZoneAvg(this._PlantStandCountsZone4);
			if (newZoneAvg != 0 && PlantStandZone4 != newZoneAvg)
			{
				PlantStandZone4 = newZoneAvg;
			}
		}

        /// <summary>
        /// Zone 5 version of the zone 1 recompute, reading the zone 5 count text.
        /// </summary>
        private void RecalculatePlantStandZone5Avg()
		{
			double newZoneAvg = RecalculatePlantStandZoneAvg(this._PlantStandCountsZone5);
			if (newZoneAvg != 0 && PlantStandZone5 != newZoneAvg)
			{
				PlantStandZone5 = newZoneAvg;
			}
		}

        /// <summary>
        /// Recomputes all five zone averages from the current count text and units, then runs the
        /// overall average. The order matters because CalculateAverageCommand reads the zone
        /// backing fields these calls update.
        /// </summary>
        public void RecalulateAllPlantStandZoneAvgs()
        {
            RecalculatePlantStandZone1Avg();
			RecalculatePlantStandZone2Avg();
			RecalculatePlantStandZone3Avg();
			RecalculatePlantStandZone4Avg();
			RecalculatePlantStandZone5Avg();
            CalculateAverageCommand.Execute(null);
        }

		/// <summary>
		/// Hands the zone's count text to the manager together with the current plant stand unit,
		/// count length unit, row spacing unit, count length and row spacing, and returns its
		/// per-area result. Every zone shares the same five inputs, so changing any of them affects
		/// all zones.
		/// </summary>
		private double RecalculatePlantStandZoneAvg(string plantStandCountsZone)
		{
			return IPlantStandObservation_Manager.GetAveragePlantsPerArea(plantStandCountsZone, this.PlantStandUnit, this.CountLengthUnit, this.RowSpacingUnit, this.CountLength, this.RowSpacing);
		}

		/// <summary>
		/// Per-area average for zone 1. The setter saves it when it differs from the stored value.
		/// CalculateAverageCommand averages these zone backing fields.
		/// </summary>
		private double _PlantStandZone1;
        public double PlantStandZone1
        {
            get { return _PlantStandZone1; }
			set
			{
				SetProperty(ref _PlantStandZone1, value);
				// Only save if value has changed
				if (_PlantStandObservation.PlantStandZone1 != _PlantStandZone1)
				{
					_PlantStandObservation.PlantStandZone1 = _PlantStandZone1;
					_PlantStandObservation.Save();
				}
			}
        }

        /// <summary>
        /// Display path of the zone 1 image. The stored image itself is the observation's
        /// FileReferenceZone1.
        /// </summary>
        private string _Zone1ImagePath;
        public string Zone1ImagePath
        {
            get { return _Zone1ImagePath; }
            set
            {
                SetProperty(ref _Zone1ImagePath, value);
            }
        }

        /// <summary>
        /// Whether zone 1 has an image. It is set on load, set after an attach and cleared by
        /// RemoveZone1ImageCommand.
        /// </summary>
        private bool _Zone1IImageIsAttached;
        public bool Zone1ImageIsAttached
        {
            get { return _Zone1IImageIsAttached; }
            set
            {
                SetProperty(ref _Zone1IImageIsAttached, value);
            }
        }

        private bool _ShowZone1ImagePopup;
        public bool ShowZone1ImagePopup
        {
            get { return _ShowZone1ImagePopup; }
            set
            {
                SetProperty(ref _ShowZone1ImagePopup, value);
            }
        }

		private string _PlantStandCountsZone2;
        /// <summary>
        /// Zone 2 count text, handled exactly like zone 1: it is always kept, validated,
        /// normalized, saved when changed and recomputed, and the border turns red on invalid
        /// input.
        /// </summary>
        public string PlantStandCountsZone2
        {
            get { return _PlantStandCountsZone2; }
            set
            {
                _PlantStandCountsZone2 = value;
                RaisePropertyChanged("PlantStandCountsZone2");
                if (_PlantStandCountsZone2.IsListOfNumbers())
                {
                    _PlantStandObservation.Reload();

                    string plantStandCountsZone2 = _PlantStandCountsZone2.FormatAsListOfNumbers();
                    if (_PlantStandObservation.PlantStandCountsZone2 != plantStandCountsZone2)
                    {
                        _PlantStandObservation.PlantStandCountsZone2 = plantStandCountsZone2;
                        _PlantStandObservation.Save();
                    }

                    PlantStandCountsZone2BorderColor = Brushes.LightGray;
                    RecalculatePlantStandZone2Avg();
                }
                else
                {
                    PlantStandCountsZone2BorderColor = Brushes.Red;
                }
            }
        }

        private Brush plantStandCountsZone2BorderColor;
        public Brush PlantStandCountsZone2BorderColor
        {
            get { return plantStandCountsZone2BorderColor; }
            set
            {
                plantStandCountsZone2BorderColor = value;
                this.OnPropertyChanged("PlantStandCountsZone2BorderColor");
            }
        }

        private double _PlantStandZone2;
        /// <summary>
        /// Zone 2 per-area average. It is saved only when it differs from the stored value.
        /// </summary>
        public double PlantStandZone2
        {
            get { return _PlantStandZone2; }
			set
			{
				SetProperty(ref _PlantStandZone2, value);
				// Only save if value has changed
				if (_PlantStandObservation.PlantStandZone2 != _PlantStandZone2)
				{
					_PlantStandObservation.PlantStandZone2 = _PlantStandZone2;
					_PlantStandObservation.Save();
				}
			}
        }

        private string _Zone2ImagePath;
        /// <summary>
        /// Display path of the zone 2 image, stored as FileReferenceZone2.
        /// </summary>
        public string Zone2ImagePath
        {
            get { return _Zone2ImagePath; }
            set
            {
                SetProperty(ref _Zone2ImagePath, value);
            }
        }

        private bool _Zone2IImageIsAttached;
        public bool Zone2ImageIsAttached
        {
            get { return _Zone2IImageIsAttached; }
            set
            {
                SetProperty(ref _Zone2IImageIsAttached, value);
            }
        }

        private bool _ShowZone2ImagePopup;
        public bool ShowZone2ImagePopup
        {
            get { return _ShowZone2ImagePopup; }
            set
            {
                SetProperty(ref _ShowZone2ImagePopup, value);
            }
        }

		private string _PlantStandCountsZone3;
        /// <summary>
        /// Zone 3 count text, following the same validate, normalize, save and recompute steps as
        /// zone 1.
        /// </summary>
        public string PlantStandCountsZone3
        {
            get { return _PlantStandCountsZone3; }
            set
            {
                _PlantStandCountsZone3 = value;
                RaisePropertyChanged("PlantStandCountsZone3");
                if (_PlantStandCountsZone3.IsListOfNumbers())
                {
                    _PlantStandObservation.Reload();

                    string plantStandCountsZone3 = _PlantStandCountsZone3.FormatAsListOfNumbers();
                    if (_PlantStandObservation.PlantStandCountsZone3 != plantStandCountsZone3)
                    {
                        _PlantStandObservation.PlantStandCountsZone3 = plantStandCountsZone3;
                        _PlantStandObservation.Save();
                    }

                    PlantStandCountsZone3BorderColor = Brushes.LightGray;
                    RecalculatePlantStandZone3Avg();
                }
                else
                {
                    PlantStandCountsZone3BorderColor = Brushes.Red;
                }
            }
        }

        private Brush plantStandCountsZone3BorderColor;
        public Brush PlantStandCountsZone3BorderColor
        {
            get { return plantStandCountsZone3BorderColor; }
            set
            {
                plantStandCountsZone3BorderColor = value;
                this.OnPropertyChanged("PlantStandCountsZone3BorderColor");
            }
        }

        private double _PlantStandZone3;
        /// <summary>
        /// Zone 3 per-area average. It is saved only when it differs from the stored value.
        /// </summary>
        public double PlantStandZone3
        {
            get { return _PlantStandZone3; }
			set
			{
				SetProperty(ref _PlantStandZone3, value);
				// Only save if value has changed
				if (_PlantStandObservation.PlantStandZone3 != _PlantStandZone3)
				{
					_PlantStandObservation.PlantStandZone3 = _PlantStandZone3;
					_PlantStandObservation.Save();
				}
			}
        }

        private string _Zone3ImagePath;
        /// <summary>
        /// Display path of the zone 3 image, stored as FileReferenceZone3.
        /// </summary>
        public string Zone3ImagePath
        {
            get { return _Zone3ImagePath; }
            set
            {
                SetProperty(ref _Zone3ImagePath, value);
            }
        }

        private bool _Zone3IImageIsAttached;
        public bool Zone3ImageIsAttached
        {
            get { return _Zone3IImageIsAttached; }
            set
            {
                SetProperty(ref _Zone3IImageIsAttached, value);
            }
        }

        private bool _ShowZone3ImagePopup;
        public bool ShowZone3ImagePopup
        {
            get { return _ShowZone3ImagePopup; }
            set
            {
                SetProperty(ref _ShowZone3ImagePopup, value);
            }
        }

		private string _PlantStandCountsZone4;
        /// <summary>
        /// Zone 4 count text, following the same validate, normalize, save and recompute steps as
        /// zone 1.
        /// </summary>
        public string PlantStandCountsZone4
        {
            get { return _PlantStandCountsZone4; }
            set
            {
                _PlantStandCountsZone4 = value;
                RaisePropertyChanged("PlantStandCountsZone4");
                if (_PlantStandCountsZone4.IsListOfNumbers())
                {
                    _PlantStandObservation.Reload();

                    string plantStandCountsZone4 = _PlantStandCountsZone4.FormatAsListOfNumbers();
                    if (_PlantStandObservation.PlantStandCountsZone4 != plantStandCountsZone4)
                    {
                        _PlantStandObservation.PlantStandCountsZone4 = plantStandCountsZone4;
                        _PlantStandObservation.Save();
                    }

                    PlantStandCountsZone4BorderColor = Brushes.LightGray;
                    RecalculatePlantStandZone4Avg();
                }
                else
                {
                    PlantStandCountsZone4BorderColor = Brushes.Red;
                }
            }
        }

        private Brush plantStandCountsZone4BorderColor;
        public Brush PlantStandCountsZone4BorderColor
        {
            get { return plantStandCountsZone4BorderColor; }
            set
            {
                plantStandCountsZone4BorderColor = value;
                this.OnPropertyChanged("PlantStandCountsZone4BorderColor");
            }
        }

        private double _PlantStandZone4;
        /// <summary>
        /// Zone 4 per-area average. It is saved only when it differs from the stored value.
        /// </summary>
        public double PlantStandZone4
        {
            get { return _PlantStandZone4; }
			set
			{
				SetProperty(ref _PlantStandZone4, value);
				// Only save if value has changed
				if (_PlantStandObservation.PlantStandZone4 != _PlantStandZone4)
				{
					_PlantStandObservation.PlantStandZone4 = _PlantStandZone4;
					_PlantStandObservation.Save();
				}
			}
        }

        private string _Zone4ImagePath;
        /// <summary>
        /// Display path of the zone 4 image, stored as FileReferenceZone4.
        /// </summary>
        public string Zone4ImagePath
        {
            get { return _Zone4ImagePath; }
            set
            {
                SetProperty(ref _Zone4ImagePath, value);
            }
        }

        private bool _Zone4IImageIsAttached;
        public bool Zone4ImageIsAttached
        {
            get { return _Zone4IImageIsAttached; }
            set
            {
                SetProperty(ref _Zone4IImageIsAttached, value);
            }
        }

        private bool _ShowZone4ImagePopup;
        public bool ShowZone4ImagePopup
        {
            get { return _ShowZone4ImagePopup; }
            set
            {
                SetProperty(ref _ShowZone4ImagePopup, value);
            }
        }

		private string _PlantStandCountsZone5;
        /// <summary>
        /// Zone 5 count text, following the same validate, normalize, save and recompute steps as
        /// zone 1.
        /// </summary>
        public string PlantStandCountsZone5
        {
            get { return _PlantStandCountsZone5; }
            set
            {
                _PlantStandCountsZone5 = value;
                RaisePropertyChanged("PlantStandCountsZone5");
                if (_PlantStandCountsZone5.IsListOfNumbers())
                {
                    _PlantStandObservation.Reload();

                    string plantStandCountsZone5 = _PlantStandCountsZone5.FormatAsListOfNumbers();
                    if (_PlantStandObservation.PlantStandCountsZone5 != plantStandCountsZone5)
                    {
                        _PlantStandObservation.PlantStandCountsZone5 = plantStandCountsZone5;
                        _PlantStandObservation.Save();
                    }

                    PlantStandCountsZone5BorderColor = Brushes.LightGray;
                    RecalculatePlantStandZone5Avg();
                }
                else
                {
                    PlantStandCountsZone5BorderColor = Brushes.Red;
                }
            }
        }

        private Brush plantStandCountsZone5BorderColor;
        public Brush PlantStandCountsZone5BorderColor
        {
            get { return plantStandCountsZone5BorderColor; }
            set
            {
                plantStandCountsZone5BorderColor = value;
                this.OnPropertyChanged("PlantStandCountsZone5BorderColor");
            }
        }

        private double _PlantStandZone5;
        /// <summary>
        /// Zone 5 per-area average. It is saved only when it differs from the stored value.
        /// </summary>
        public double PlantStandZone5
        {
            get { return _PlantStandZone5; }
			set
			{
				SetProperty(ref _PlantStandZone5, value);
				// Only save if value has changed
				if (_PlantStandObservation.PlantStandZone5 != _PlantStandZone5)
				{
					_PlantStandObservation.PlantStandZone5 = _PlantStandZone5;
					_PlantStandObservation.Save();
				}
			}
        }

        private string _Zone5ImagePath;
        /// <summary>
        /// Display path of the zone 5 image, stored as FileReferenceZone5.
        /// </summary>
        public string Zone5ImagePath
        {
            get { return _Zone5ImagePath; }
            set
            {
                SetProperty(ref _Zone5ImagePath, value);
            }
        }

        private bool _Zone5IImageIsAttached;
        public bool Zone5ImageIsAttached
        {
            get { return _Zone5IImageIsAttached; }
            set
            {
                SetProperty(ref _Zone5IImageIsAttached, value);
            }
        }

        private bool _ShowZone5ImagePopup;
        public bool ShowZone5ImagePopup
        {
            get { return _ShowZone5ImagePopup; }
            set
            {
                SetProperty(ref _ShowZone5ImagePopup, value);
            }
        }

        private string _GPSLocation;
        /// <summary>
        /// Short text of the observation's GPS location, or none. The setter only changes what is
        /// displayed; the stored location is changed by GetGPSLocationCommand.
        /// </summary>
        public string GPSLocation
        {
            get { return _GPSLocation; }
            set
            {
                SetProperty(ref _GPSLocation, value);
            }
        }

        private string _ImagePath;
        public string ImagePath
        {
            get { return _ImagePath; }
            set
            {
                SetProperty(ref _ImagePath, value);
            }
        }

        private bool _CropPlantingDeleted;
        /// <summary>
        /// True when the observation's crop planting is not in the database or is marked deleted,
        /// as worked out in SetPlantStandObservationInfo.
        /// </summary>
        public bool CropPlantingDeleted
        {
            get { return _CropPlantingDeleted; }
            set
            {
                SetProperty(ref _CropPlantingDeleted, value);
            }
        }

        private bool _ShowAssignCropPlantingPopup;
        public bool ShowAssignCropPlantingPopup
        {
            get { return _ShowAssignCropPlantingPopup; }
            set
            {
                SetProperty(ref _ShowAssignCropPlantingPopup, value);
            }
        }

        /// <summary>
        /// Full name of the contact who created the observation, taken from its farm contact when
        /// it is loaded.
        /// </summary>
        public string CreatedBy { get; set; }

        /// <summary>
        /// Note view models for the observation. Dispose disposes them.
        /// </summary>
        public BindingList<PlantStandObservationEditor_Note_ViewModel> Comments { get; set; }

        public List<string> ReportTypes { get; set; }

        public List<string> OverallRatings { get; set; }

        private string _CurrentCropPlantingCrops;
        /// <summary>
        /// Crops and varieties text of the observation's current crop planting. It is refreshed
        /// when EditCropPlantingCommand assigns a different planting.
        /// </summary>
        public string CurrentCropPlantingCrops
        {
            get { return _CurrentCropPlantingCrops; }
            set
            {
                SetProperty(ref _CurrentCropPlantingCrops, value);
            }
        }

        private bool _ShowCommentPopup;
        public bool ShowCommentPopup
        {
            get { return _ShowCommentPopup; }
            set
            {
                SetProperty(ref _ShowCommentPopup, value);
            }
        }

        private PlantStandObservationEditor_Note_ViewModel _SelectedComment;
        /// <summary>
        /// Note currently open for editing. EditNote and AddCommentCommand set it.
        /// </summary>
        public PlantStandObservationEditor_Note_ViewModel SelectedComment
        {
            get { return _SelectedComment; }
            set
            {
                SetProperty(ref _SelectedComment, value);
            }
        }

        /// <summary>
        /// One view model for each crop planting of the field, listed in the crop plantings popup
        /// and rebuilt by GetCropPlantings.
        /// </summary>
        public BindingList<PlantStandObservationEditor_CropPlanting_ViewModel> CropPlantings { get; set; }

        /// <summary>
        /// Field of the observation's crop planting. It is captured on load and used to list that
        /// field's crop plantings.
        /// </summary>
        private CropRecordsClientDB.Field _field;

        private bool _ShowCropPlantingsPopup;
        /// <summary>
        /// Unlike the SetProperty-based flags, this setter raises the notification on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public bool ShowCropPlantingsPopup
        {
			get => _ShowCropPlantingsPopup;
			set
            {
                _ShowCropPlantingsPopup = value;
                this.RaisePropertyChanged("ShowCropPlantingsPopup");
            }
        }

        /// <summary>
        /// Call this once after construction and before the view edits anything. It stores the app
        /// and database info, loads every value from the observation and builds the comment list.
        /// Comments is added to here without being cleared first, so each call appends the notes
        /// again.
        /// </summary>
        public void SetPlantStandObservation(CropRecordsApp app, PlantStandObservation plantStandObservation)
        {
            this.App = app;
            dbinfo = app.NavigationState.dbinfo;
            _PlantStandObservation = plantStandObservation;

            SetPlantStandObservationInfo(_PlantStandObservation);
            // The header text is built from the observation's own field, not from the crop
            // planting's field used elsewhere.
            HeaderText = string.Format("Edit Plant Stand - {0}", plantStandObservation.Field.FieldName);

            // Build out Comments
			var notes = PlantStandObservationManager.Notes(_PlantStandObservation);
            // Reverses the order returned by PlantStandObservationManager.Notes before the view
            // models are created, so the view lists them in the opposite order.
            notes.Reverse();
            foreach (var note in notes)
            {
                PlantStandObservationEditor_Note_ViewModel noteviewmodel = new PlantStandObservationEditor_Note_ViewModel(this, note);
                this.Comments.Add(noteviewmodel);
            }
        }

        /// <summary>
        /// The loaded observation that every saving setter and command reads and writes. It is null
        /// until SetPlantStandObservation runs.
        /// </summary>
        private PlantStandObservation _PlantStandObservation;
        /// <summary>
        /// Farm of the crop planting, which supplies the time zone for both date conversions. When
        /// it is null, ObservationDate falls back to the machine's local time.
        /// </summary>
        private CropRecordsClientDB.Farm_Desktop farm;
        private DBInfo dbinfo;

        /// <summary>
        /// Copies each stored value into the view model. Most values go straight to the backing
        /// field with a manual RaisePropertyChanged, so the setters' save and recompute logic does
        /// not run during load. The average and zone values go through their setters, but because
        /// they are the observation's own values, the setters' change checks find them equal and
        /// nothing is saved.
        /// </summary>
        private void SetPlantStandObservationInfo(PlantStandObservation plantStandObservation)
        {
            // Reads from the stored observation field rather than the parameter.
            // SetPlantStandObservation passes the same object in both places.
            var cropPlanting = _PlantStandObservation.CropPlanting;
            this._field = cropPlanting.Field;
            // _field must be assigned first, because GetCropPlantings reads it.
            this.GetCropPlantings();
            this.CurrentCropPlantingCrops = cropPlanting.CropsAndVarietiesPlantedString();

            // The farm must be known before the date conversions below, which take it as their
            // time zone source.
            farm = cropPlanting.Farm;

            FieldName = _field.FieldName;

            CropPlantingDeleted = !cropPlanting.ExistsInDatabase || cropPlanting.Deleted;

            // The stored ticks are UTC. Converting them to farm-local time gives the display date,
            // which is raised only when it changed.
            var date = IFarm_Manager.ToFarmLocalTime(new DateTime(plantStandObservation.ObservationDateTicks, DateTimeKind.Utc), farm).ToString("MMM d, yyyy");
            if (this.ObservationDateString != date)
            {
                this.ObservationDateString = IFarm_Manager.ToFarmLocalTime(new DateTime(plantStandObservation.ObservationDateTicks, DateTimeKind.Utc), farm).ToString("MMM d, yyyy");
                this.RaisePropertyChanged("ObservationDateString");
            }

            var theTime = IFarm_Manager.ToFarmLocalTime(new DateTime(plantStandObservation.ObservationDateTicks, DateTimeKind.Utc), farm);
            // Writing the field instead of using the ObservationDate setter avoids converting back
            // to UTC and saving during load.
            if (this._observationDate != theTime)
            {
                this._observationDate = IFarm_Manager.ToFarmLocalTime(new DateTime(plantStandObservation.ObservationDateTicks, DateTimeKind.Utc), farm);
                this.RaisePropertyChanged("ObservationDate");
            }

            if (this._notes != plantStandObservation.Notes)
            {
                this._notes = plantStandObservation.Notes;
                this.RaisePropertyChanged("Notes");
            }

            var gpsLocation = "None";
            // Only a non-empty GPSLocationID is turned into short text through the observation's
            // GPSLocation. Otherwise the display is none.
            if (plantStandObservation.GPSLocationID != Guid.Empty)
            {
                gpsLocation = plantStandObservation.GPSLocation.ToShortText();
            }
            else
            {
                gpsLocation = "none";
            }
            if (this._GPSLocation != gpsLocation)
            {
                this._GPSLocation = gpsLocation;
                this.RaisePropertyChanged("GPSLocation");
            }

            CreatedBy = plantStandObservation.FarmContact.Contact.FullName;

            // Goes through the setter. The setter finds the value equal to the stored one and
            // skips saving.
            PlantStandAvg = plantStandObservation.PlantStandAvg;
            // The unit goes to the backing field because its setter would recompute zone averages
            // before row spacing and count length below have been loaded.
            this._plantStandUnit = plantStandObservation.PlantStandUnit;
            RaisePropertyChanged("PlantStandUnit");

            // The attached flag comes from the manager. The path is resolved only when the field
            // file reference exists in the database and stays empty otherwise.
            FieldImageIsAttached = PlantStandObservationManager.FieldImageIsAttached(plantStandObservation);
			string fieldImagePath = "";
			var fieldFileReference = plantStandObservation.FieldFileReference;
			if (fieldFileReference.ExistsInDatabase)
			{
				fieldImagePath = FileReference_Manager.GetLocalFilePath(fieldFileReference);
			}
	        if (this._FieldImagePath != fieldImagePath)
	        {
		        this._FieldImagePath = fieldImagePath;
		        this.RaisePropertyChanged("FieldImagePath");
	        }


			// The observation provides the stored spacing as a number and unit pair. Both go
			// straight to the fields so that SaveRowSpacing does not run.
			var rs = plantStandObservation.RowSpacingAndUnit;
			_rowSpacing = rs.Item1;
			_rowSpacingUnit = rs.Item2;
			RaisePropertyChanged("RowSpacing");
			RaisePropertyChanged("RowSpacingUnit");
			
			// Count length and unit are loaded the same way, bypassing SaveCountLength.
			var rl = plantStandObservation.PlantStandCountLengthAndUnit;
			_countLength = rl.Item1;
			_countLengthUnit = rl.Item2;
			RaisePropertyChanged("CountLength");
			RaisePropertyChanged("CountLengthUnit");


            // Zone count text is loaded as stored, without validation, normalization or recompute.
            // The zone average is taken from the observation rather than recalculated.
            _PlantStandCountsZone1 = plantStandObservation.PlantStandCountsZone1;
            RaisePropertyChanged("PlantStandCountsZone1");
            PlantStandZone1 = plantStandObservation.PlantStandZone1;

            // Zone image flags and paths follow the field image rule: a path only when the zone's
            // file reference exists in the database.
            Zone1ImageIsAttached = PlantStandObservationManager.Zone1ImageIsAttached(plantStandObservation);
			string zone1ImagePath = "";
			var zone1FileReference = plantStandObservation.FileReferenceZone1;
			if (zone1FileReference.ExistsInDatabase)
			{
				zone1ImagePath = FileReference_Manager.GetLocalFilePath(zone1FileReference);
			}
	        if (this._Zone1ImagePath != zone1ImagePath)
	        {
		        this._Zone1ImagePath = zone1ImagePath;
		        this.RaisePropertyChanged("Zone1ImagePath");
	        }

            _PlantStandCountsZone2 = plantStandObservation.PlantStandCountsZone2;
            RaisePropertyChanged("PlantStandCountsZone2");
            PlantStandZone2 = plantStandObservation.PlantStandZone2;

            Zone2ImageIsAttached = PlantStandObservationManager.Zone2ImageIsAttached(plantStandObservation);
			string zone2ImagePath = "";
			var zone2FileReference = plantStandObservation.FileReferenceZone2;
			if (zone2FileReference.ExistsInDatabase)
			{
				zone2ImagePath = FileReference_Manager.GetLocalFilePath(zone2FileReference);
			}
	        if (this._Zone2ImagePath != zone2ImagePath)
	        {
		        this._Zone2ImagePath = zone2ImagePath;
		        this.RaisePropertyChanged("Zone2ImagePath");
	        }

            _PlantStandCountsZone3 = plantStandObservation.PlantStandCountsZone3;
            RaisePropertyChanged("PlantStandCountsZone3");
            PlantStandZone3 = plantStandObservation.PlantStandZone3;

            Zone3ImageIsAttached = PlantStandObservationManager.Zone3ImageIsAttached(plantStandObservation);
			string zone3ImagePath = "";
			var zone3FileReference = plantStandObservation.FileReferenceZone3;
			if (zone3FileReference.ExistsInDatabase)
			{
				zone3ImagePath = FileReference_Manager.GetLocalFilePath(zone3FileReference);
			}
	        if (this._Zone3ImagePath != zone3ImagePath)
	        {
		        this._Zone3ImagePath = zone3ImagePath;
		        this.RaisePropertyChanged("Zone3ImagePath");
	        }

            _PlantStandCountsZone4 = plantStandObservation.PlantStandCountsZone4;
            RaisePropertyChanged("PlantStandCountsZone4");
            PlantStandZone4 = plantStandObservation.PlantStandZone4;

            Zone4ImageIsAttached = PlantStandObservationManager.Zone4ImageIsAttached(plantStandObservation);
			string zone4ImagePath = "";
			var zone4FileReference = plantStandObservation.FileReferenceZone4;
			if (zone4FileReference.ExistsInDatabase)
			{
				zone4ImagePath = FileReference_Manager.GetLocalFilePath(zone4FileReference);
			}
	        if (this._Zone4ImagePath != zone4ImagePath)
	        {
		        this._Zone4ImagePath = zone4ImagePath;
		        this.RaisePropertyChanged("Zone4ImagePath");
	        }

            _PlantStandCountsZone5 = plantStandObservation.PlantStandCountsZone5;
            RaisePropertyChanged("PlantStandCountsZone5");
            PlantStandZone5 = plantStandObservation.PlantStandZone5;

            Zone5ImageIsAttached = PlantStandObservationManager.Zone5ImageIsAttached(plantStandObservation);
			string zone5ImagePath = "";
			var zone5FileReference = plantStandObservation.FileReferenceZone5;
			if (zone5FileReference.ExistsInDatabase)
			{
				zone5ImagePath = FileReference_Manager.GetLocalFilePath(zone5FileReference);
			}
	        if (this._Zone5ImagePath != zone5ImagePath)
	        {
		        this._Zone5ImagePath = zone5ImagePath;
		        this.RaisePropertyChanged("Zone5ImagePath");
	        }
        }

        /// <summary>
        /// Clears the list with the shared helper, then adds one view model for each crop planting
        /// that FieldManager returns for _field.
        /// </summary>
        private void GetCropPlantings()
        {
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(this.CropPlantings);
            var cropPlantings = FieldManager.CropPlantings(_field);
            foreach (CropPlanting cropPlanting in cropPlantings)
            {
                var viewModel = new PlantStandObservationEditor_CropPlanting_ViewModel(cropPlanting);
                this.CropPlantings.Add(viewModel);
            }
        }

        /// <summary>
        /// Matches on NoteID. If any view model already shows the note, the first match is
        /// refreshed with UpdateData. Otherwise a new view model is appended. Either way, the
        /// return value is the view model now showing the note, so it is never null.
        /// </summary>
        public PlantStandObservationEditor_Note_ViewModel UpdateOrAddNote(Note note)
        {
            PlantStandObservationEditor_Note_ViewModel justUpdatedOrAdded = null;

            bool found = false;
            var viewModels = this.Comments.Where(t => t.NoteID == note.NoteID).ToList();

            if (viewModels != null && viewModels.Count > 0)
            {
                // Update the first matching viewModel
                var viewModel = viewModels[0];
                viewModel.UpdateData(note);
                found = true;
                justUpdatedOrAdded = viewModel;
            }

            if (!found)
            {
                PlantStandObservationEditor_Note_ViewModel viewModel = new PlantStandObservationEditor_Note_ViewModel(this, note);
                this.Comments.Add(viewModel);
                justUpdatedOrAdded = viewModel;
            }

            return justUpdatedOrAdded;
        }

        /// <summary>
        /// Only selects the note. Opening the comment popup is left to its own command.
        /// </summary>
        public void EditNote(PlantStandObservationEditor_Note_ViewModel noteviewmodel)
        {
            this.SelectedComment = noteviewmodel;
        }

        /// <summary>
        /// Each command getter builds a new DelegateCommand on every access. The popup commands
        /// flip their flag, so a second invocation closes what the first one opened.
        /// </summary>
        public ICommand ShowDatePopupCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        ShowDatePopup = !ShowDatePopup;
                    }
                );
            }
        }

        public ICommand ShowNotesPopupCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        ShowNotesPopup = !ShowNotesPopup;
                    }
                );
            }
        }

        public ICommand ShowFieldImagePopupCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        ShowFieldImagePopup = !ShowFieldImagePopup;
                    }
                );
            }
        }

        /// <summary>
        /// The field image uses the Field image type, which also selects the larger image size
        /// limit in AttachImageAction.
        /// </summary>
        public ICommand AttachFieldImageCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        AttachImageAction(PlantStandObserationImageType.Field);
                    }
                );
            }
        }
		
		/// <summary>
		/// Runs only when an image is attached. RotateRight returns a file reference, which
		/// replaces the old one on the observation and is saved, and then the displayed path is
		/// refreshed from it. A null result leaves the observation and the display as they were.
		/// </summary>
		public ICommand RotateFieldImageRightCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
                        if (PlantStandObservationManager.FieldImageIsAttached(_PlantStandObservation))
                        {
                            var rotateRightFileReference = FileReference_Manager.RotateRight(_PlantStandObservation.FieldFileReference);
					        if (rotateRightFileReference != null)
					        {
						        _PlantStandObservation.FieldFileReference = rotateRightFileReference;
						        _PlantStandObservation.Save();
						        // Set through the backing field with an explicit raise, so the
						        // view reloads the image even if the new path equals the old one.
						        _FieldImagePath = FileReference_Manager.GetLocalFilePath(rotateRightFileReference);
						        this.RaisePropertyChanged("FieldImagePath");
					        }
                        }
					}
				);
			}
		}

		/// <summary>
		/// Mirror of RotateFieldImageRightCommand, using RotateLeft with the same null check, save
		/// and path refresh.
		/// </summary>
		public ICommand RotateFieldImageLeftCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
						if (PlantStandObservationManager.FieldImageIsAttached(_PlantStandObservation))
                        {
                            var rotateLeftFileReference = FileReference_Manager.RotateLeft(_PlantStandObservation.FieldFileReference);
					        if (rotateLeftFileReference != null)
					        {
						        _PlantStandObservation.FieldFileReference = rotateLeftFileReference;
						        _PlantStandObservation.Save();
						        _FieldImagePath = FileReference_Manager.GetLocalFilePath(rotateLeftFileReference);
						        this.RaisePropertyChanged("FieldImagePath");
					        }
                        }
					}
				);
			}
		}

		/// <summary>
		/// Detaches the image by replacing the reference with a new FileReference built from the
		/// observation's DBInfo and saving, then clears the displayed path and the attached flag.
		/// Nothing happens when no image is attached.
		/// </summary>
		public ICommand RemoveFieldImageCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
						if (PlantStandObservationManager.FieldImageIsAttached(_PlantStandObservation))
                        {
                            _PlantStandObservation.FieldFileReference = new FileReference(_PlantStandObservation.DBInfo);
                            _PlantStandObservation.Save();

				            FieldImagePath = "";
				            FieldImageIsAttached = false;
                        }
					}
				);
			}
		}

		/// <summary>
		/// Toggles the zone 1 image popup. Zones 2 to 5 have matching toggle commands.
		/// </summary>
		public ICommand ShowZone1ImagePopupCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
						ShowZone1ImagePopup = !ShowZone1ImagePopup;
					}
				);
			}
		}

		/// <summary>
		/// Zone images are stored under paired image types: zone 1 uses Zone1_2, and in general
		/// zone N uses types 2N-1 and 2N. For example, zone 3 uses Zone5_6.
		/// </summary>
		public ICommand AttachZone1ImageCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
                        AttachImageAction(PlantStandObserationImageType.Zone1_2);
					}
				);
			}
		}
		
		/// <summary>
		/// Zone 1 rotation follows the same steps as the field image on FileReferenceZone1: it
		/// requires an attached image, a null result changes nothing, and otherwise it saves and
		/// refreshes the path.
		/// </summary>
		public ICommand RotateZone1ImageRightCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
                        if (PlantStandObservationManager.Zone1ImageIsAttached(_PlantStandObservation))
                        {
                            var rotateRightFileReference = FileReference_Manager.RotateRight(_PlantStandObservation.FileReferenceZone1);
					        if (rotateRightFileReference != null)
					        {
						        _PlantStandObservation.FileReferenceZone1 = rotateRightFileReference;
						        _PlantStandObservation.Save();
						        _Zone1ImagePath = FileReference_Manager.GetLocalFilePath(rotateRightFileReference);
						        this.RaisePropertyChanged("Zone1ImagePath");
					        }
                        }
					}
				);
			}
		}

		/// <summary>
		/// Left rotation for zone 1, mirroring the right rotation.
		/// </summary>
		public ICommand RotateZone1ImageLeftCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
						if (PlantStandObservationManager.Zone1ImageIsAttached(_PlantStandObservation))
                        {
                            var rotateLeftFileReference = FileReference_Manager.RotateLeft(_PlantStandObservation.FileReferenceZone1);
					        if (rotateLeftFileReference != null)
					        {
						        _PlantStandObservation.FileReferenceZone1 = rotateLeftFileReference;
						        _PlantStandObservation.Save();
						        _Zone1ImagePath = FileReference_Manager.GetLocalFilePath(rotateLeftFileReference);
						        this.RaisePropertyChanged("Zone1ImagePath");
					        }
                        }
					}
				);
			}
		}

		/// <summary>
		/// Detaches the zone 1 image by saving a new FileReference in FileReferenceZone1 and
		/// clearing the path and flag.
		/// </summary>
		public ICommand RemoveZone1ImageCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
						if (PlantStandObservationManager.Zone1ImageIsAttached(_PlantStandObservation))
                        {
                            _PlantStandObservation.FileReferenceZone1 = new FileReference(_PlantStandObservation.DBInfo);
                            _PlantStandObservation.Save();

				            Zone1ImagePath = "";
				            Zone1ImageIsAttached = false;
                        }
					}
				);
			}
		}

		public ICommand ShowZone2ImagePopupCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
						ShowZone2ImagePopup = !ShowZone2ImagePopup;
					}
				);
			}
		}

		/// <summary>
		/// Zone 2 attaches under the Zone3_4 image type.
		/// </summary>
		public ICommand AttachZone2ImageCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
                        AttachImageAction(PlantStandObserationImageType.Zone3_4);
					}
				);
			}
		}
		
		/// <summary>
		/// Zone 2 rotations and removal repeat the zone 1 steps on FileReferenceZone2.
		/// </summary>
		public ICommand RotateZone2ImageRightCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
                        if (PlantStandObservationManager.Zone2ImageIsAttached(_PlantStandObservation))
                        {
                            var rotateRightFileReference = FileReference_Manager.RotateRight(_PlantStandObservation.FileReferenceZone2);
					        if (rotateRightFileReference != null)
					        {
						        _PlantStandObservation.FileReferenceZone2 = rotateRightFileReference;
						        _PlantStandObservation.Save();
						        _Zone2ImagePath = FileReference_Manager.GetLocalFilePath(rotateRightFileReference);
						        this.RaisePropertyChanged("Zone2ImagePath");
					        }
                        }
					}
				);
			}
		}

		public ICommand RotateZone2ImageLeftCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
						if (PlantStandObservationManager.Zone2ImageIsAttached(_PlantStandObservation))
                        {
                            var rotateLeftFileReference = FileReference_Manager.RotateLeft(_PlantStandObservation.FileReferenceZone2);
					        if (rotateLeftFileReference != null)
					        {
						        _PlantStandObservation.FileReferenceZone2 = rotateLeftFileReference;
						        _PlantStandObservation.Save();
						        _Zone2ImagePath = FileReference_Manager.GetLocalFilePath(rotateLeftFileReference);
						        this.RaisePropertyChanged("Zone2ImagePath");
					        }
                        }
					}
				);
			}
		}

		public ICommand RemoveZone2ImageCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
						if (PlantStandObservationManager.Zone2ImageIsAttached(_PlantStandObservation))
                        {
                            _PlantStandObservation.FileReferenceZone2 = new FileReference(_PlantStandObservation.DBInfo);
                            _PlantStandObservation.Save();

				            Zone2ImagePath = "";
				            Zone2ImageIsAttached = false;
                        }
					}
				);
			}
		}

		public ICommand ShowZone3ImagePopupCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
						ShowZone3ImagePopup = !ShowZone3ImagePopup;
					}
				);
			}
		}

		/// <summary>
		/// Zone 3 attaches under the Zone5_6 image type.
		/// </summary>
		public ICommand AttachZone3ImageCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
                        AttachImageAction(PlantStandObserationImageType.Zone5_6);
					}
				);
			}
		}
		
		/// <summary>
		/// Zone 3 rotations and removal repeat the zone 1 steps on FileReferenceZone3.
		/// </summary>
		public ICommand RotateZone3ImageRightCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
                        if (PlantStandObservationManager.Zone3ImageIsAttached(_PlantStandObservation))
                        {
                            var rotateRightFileReference = FileReference_Manager.RotateRight(_PlantStandObservation.FileReferenceZone3);
					        if (rotateRightFileReference != null)
					        {
						        _PlantStandObservation.FileReferenceZone3 = rotateRightFileReference;
						        _PlantStandObservation.Save();
						        _Zone3ImagePath = FileReference_Manager.GetLocalFilePath(rotateRightFileReference);
						        this.RaisePropertyChanged("Zone3ImagePath");
					        }
                        }
					}
				);
			}
		}

		public ICommand RotateZone3ImageLeftCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
						if (PlantStandObservationManager.Zone3ImageIsAttached(_PlantStandObservation))
                        {
                            var rotateLeftFileReference = FileReference_Manager.RotateLeft(_PlantStandObservation.FileReferenceZone3);
					        if (rotateLeftFileReference != null)
					        {
						        _PlantStandObservation.FileReferenceZone3 = rotateLeftFileReference;
						        _PlantStandObservation.Save();
						        _Zone3ImagePath = FileReference_Manager.GetLocalFilePath(rotateLeftFileReference);
						        this.RaisePropertyChanged("Zone3ImagePath");
					        }
                        }
					}
				);
			}
		}

		public ICommand RemoveZone3ImageCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
						if (PlantStandObservationManager.Zone3ImageIsAttached(_PlantStandObservation))
                        {
                            _PlantStandObservation.FileReferenceZone3 = new FileReference(_PlantStandObservation.DBInfo);
                            _PlantStandObservation.Save();

				            Zone3ImagePath = "";
				            Zone3ImageIsAttached = false;
                        }
					}
				);
			}
		}

		public ICommand ShowZone4ImagePopupCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
						ShowZone4ImagePopup = !ShowZone4ImagePopup;
					}
				);
			}
		}

		/// <summary>
		/// Zone 4 attaches under the Zone7_8 image type.
		/// </summary>
		public ICommand AttachZone4ImageCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
                        AttachImageAction(PlantStandObserationImageType.Zone7_8);
					}
				);
			}
		}
		
		/// <summary>
		/// Zone 4 rotations and removal repeat the zone 1 steps on FileReferenceZone4.
		/// </summary>
		public ICommand RotateZone4ImageRightCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
                        if (PlantStandObservationManager.Zone4ImageIsAttached(_PlantStandObservation))
                        {
                            var rotateRightFileReference = FileReference_Manager.RotateRight(_PlantStandObservation.FileReferenceZone4);
					        if (rotateRightFileReference != null)
					        {
						        _PlantStandObservation.FileReferenceZone4 = rotateRightFileReference;
						        _PlantStandObservation.Save();
						        _Zone4ImagePath = FileReference_Manager.GetLocalFilePath(rotateRightFileReference);
						        this.RaisePropertyChanged("Zone4ImagePath");
					        }
                        }
					}
				);
			}
		}

		public ICommand RotateZone4ImageLeftCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
						if (PlantStandObservationManager.Zone4ImageIsAttached(_PlantStandObservation))
                        {
                            var rotateLeftFileReference = FileReference_Manager.RotateLeft(_PlantStandObservation.FileReferenceZone4);
					        if (rotateLeftFileReference != null)
					        {
						        _PlantStandObservation.FileReferenceZone4 = rotateLeftFileReference;
						        _PlantStandObservation.Save();
						        _Zone4ImagePath = FileReference_Manager.GetLocalFilePath(rotateLeftFileReference);
						        this.RaisePropertyChanged("Zone4ImagePath");
					        }
                        }
					}
				);
			}
		}

		public ICommand RemoveZone4ImageCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
						if (PlantStandObservationManager.Zone4ImageIsAttached(_PlantStandObservation))
                        {
                            _PlantStandObservation.FileReferenceZone4 = new FileReference(_PlantStandObservation.DBInfo);
                            _PlantStandObservation.Save();

				            Zone4ImagePath = "";
				            Zone4ImageIsAttached = false;
                        }
					}
				);
			}
		}

		public ICommand ShowZone5ImagePopupCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
						ShowZone5ImagePopup = !ShowZone5ImagePopup;
					}
				);
			}
		}

		/// <summary>
		/// Zone 5 attaches under the Zone9_10 image type.
		/// </summary>
		public ICommand AttachZone5ImageCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
                        AttachImageAction(PlantStandObserationImageType.Zone9_10);
					}
				);
			}
		}
		
		/// <summary>
		/// Zone 5 rotations and removal repeat the zone 1 steps on FileReferenceZone5.
		/// </summary>
		public ICommand RotateZone5ImageRightCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
                        if (PlantStandObservationManager.Zone5ImageIsAttached(_PlantStandObservation))
                        {
                            var rotateRightFileReference = FileReference_Manager.RotateRight(_PlantStandObservation.FileReferenceZone5);
					        if (rotateRightFileReference != null)
					        {
						        _PlantStandObservation.FileReferenceZone5 = rotateRightFileReference;
						        _PlantStandObservation.Save();
						        _Zone5ImagePath = FileReference_Manager.GetLocalFilePath(rotateRightFileReference);
						        this.RaisePropertyChanged("Zone5ImagePath");
					        }
                        }
					}
				);
			}
		}

		public ICommand RotateZone5ImageLeftCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
						if (PlantStandObservationManager.Zone5ImageIsAttached(_PlantStandObservation))
                        {
                            var rotateLeftFileReference = FileReference_Manager.RotateLeft(_PlantStandObservation.FileReferenceZone5);
					        if (rotateLeftFileReference != null)
					        {
						        _PlantStandObservation.FileReferenceZone5 = rotateLeftFileReference;
						        _PlantStandObservation.Save();
						        _Zone5ImagePath = FileReference_Manager.GetLocalFilePath(rotateLeftFileReference);
						        this.RaisePropertyChanged("Zone5ImagePath");
					        }
                        }
					}
				);
			}
		}

		public ICommand RemoveZone5ImageCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
						if (PlantStandObservationManager.Zone5ImageIsAttached(_PlantStandObservation))
                        {
                            _PlantStandObservation.FileReferenceZone5 = new FileReference(_PlantStandObservation.DBInfo);
                            _PlantStandObservation.Save();

				            Zone5ImagePath = "";
				            Zone5ImageIsAttached = false;
                        }
					}
				);
			}
		}

        /// <summary>
        /// Opens a file picker that filters to bmp and jpeg images by default, with an all-files
        /// option. A cancelled dialog does nothing. For a chosen file that exists, the manager
        /// stores it on the observation for the given image type. The matching attached flag is
        /// then set, and the displayed path is refreshed from the observation's file reference.
        /// </summary>
        private void AttachImageAction(PlantStandObserationImageType plantStandObservationImageType)	
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "Image Files|*.bmp;*.jpg;*.jpeg|All Files(*.*)|*.*";
            fileDialog.FileName = "";
            if (fileDialog.ShowDialog() == true)
            {
                string imagefilename = fileDialog.FileName;

                FileInfo fileinfo = new FileInfo(imagefilename);
                if (fileinfo.Exists)
                {
                    FileReference fileReference = new FileReference(_PlantStandObservation.DBInfo);
                    // Field images get a main size limit of 1024 and a thumbnail limit of 576.
                    // Zone images get the two values swapped.
                    long maximagesize = (plantStandObservationImageType == PlantStandObserationImageType.Field) ? 1024 : 576;
                    long maxthumbnailsize = (plantStandObservationImageType == PlantStandObserationImageType.Field) ? 576 : 1024;

                    fgj.SetZoneImage(_PlantStandObservation, plantStandObservationImageType, imagefilename, fileinfo.Length, 400*1024, maximagesize, maxthumbnailsize);

                    // Update view if needed
                    if (plantStandObservationImageType == PlantStandObserationImageType.Field)
                    {
                        // Each type sets only its own flag, using the same zone pairing as the
                        // attach commands, with Zone3_4 belonging to zone 2 and so on.
                        if (!FieldImageIsAttached)
                        {
                            FieldImageIsAttached = true;
                        }
                    }
                    else if (plantStandObservationImageType == PlantStandObserationImageType.Zone1_2)
                    {
                        if (!Zone1ImageIsAttached)
                        {
                            Zone1ImageIsAttached = true;
                        }
                    }
                    else if (plantStandObservationImageType == PlantStandObserationImageType.Zone3_4)
                    {
                        if (!Zone2ImageIsAttached)
                        {
                            Zone2ImageIsAttached = true;
                        }
                    }
                    else if (plantStandObservationImageType == PlantStandObserationImageType.Zone5_6)
                    {
                        if (!Zone3ImageIsAttached)
                        {
                            Zone3ImageIsAttached = true;
                        }
                    }
                    else if (plantStandObservationImageType == PlantStandObserationImageType.Zone7_8)
                    {
                        if (!Zone4ImageIsAttached)
                        {
                            Zone4ImageIsAttached = true;
                        }
                    }
                    else if (plantStandObservationImageType == PlantStandObserationImageType.Zone9_10)
                    {
                        if (!Zone5ImageIsAttached)
                        {
                            Zone5ImageIsAttached = true;
                        }
                    }
                    // Reads back from the observation the file reference for the chosen type, as
                    // it stands after SetZoneImage.
                    FileReference fileRef = null;
                    if (plantStandObservationImageType == PlantStandObserationImageType.Field)
                    {
                        fileRef = _PlantStandObservation.FieldFileReference;
                    }
                    else if (plantStandObservationImageType == PlantStandObserationImageType.Zone1_2)
                    {
                        fileRef = _PlantStandObservation.FileReferenceZone1;
                    }
                    else if (plantStandObservationImageType == PlantStandObserationImageType.Zone3_4)
                    {
                        fileRef = _PlantStandObservation.FileReferenceZone2;
                    }
                    else if (plantStandObservationImageType == PlantStandObserationImageType.Zone5_6)
                    {
                        fileRef = _PlantStandObservation.FileReferenceZone3;
                    }
                    else if (plantStandObservationImageType == PlantStandObserationImageType.Zone7_8)
                    {
                        fileRef = _PlantStandObservation.FileReferenceZone4;
                    }
                    else if (plantStandObservationImageType == PlantStandObserationImageType.Zone9_10)
                    {
                        fileRef = _PlantStandObservation.FileReferenceZone5;
                    }
                    // The path is shown only when that reference exists in the database. Otherwise
                    // the previous path stays on screen even though the attached flag is already
                    // set.
                    if (fileRef != null && fileRef.ExistsInDatabase)
                    {
                        string theImagePath = FileReference_Manager.GetLocalFilePath(fileRef);
                        if (plantStandObservationImageType == PlantStandObserationImageType.Field)
                        {
                            if (FieldImagePath != theImagePath)
                            {
                                FieldImagePath = theImagePath;
                            }
                        }
                        else if (plantStandObservationImageType == PlantStandObserationImageType.Zone1_2)
                        {
                            if (Zone1ImagePath != theImagePath)
                            {
                                Zone1ImagePath = theImagePath;
                            }
                        }
                        else if (plantStandObservationImageType == PlantStandObserationImageType.Zone3_4)
                        {
                            if (Zone2ImagePath != theImagePath)
                            {
                                Zone2ImagePath = theImagePath;
                            }
                        }
                        else if (plantStandObservationImageType == PlantStandObserationImageType.Zone5_6)
                        {
                            if (Zone3ImagePath != theImagePath)
                            {
                                Zone3ImagePath = theImagePath;
                            }
                        }
                        else if (plantStandObservationImageType == PlantStandObserationImageType.Zone7_8)
                        {
                            if (Zone4ImagePath != theImagePath)
                            {
                                Zone4ImagePath = theImagePath;
                            }
                        }
                        else if (plantStandObservationImageType == PlantStandObserationImageType.Zone9_10)
                        {
                            if (Zone5ImagePath != theImagePath)
                            {
                                Zone5ImagePath = theImagePath;
                            }
                        }
                    }

                }
                else
                {
                    // Shown when the chosen path does not exist on disk at the time it is checked.
                    // Nothing is stored.
                    System.Windows.Forms.MessageBox.Show("Could Not Find File: " + imagefilename);
                }
            }
        }

        /// <summary>
        /// Creates and saves an empty note for the current farm contact, tied to this observation
        /// through its ID and the plant stand note type. It then adds the note through
        /// UpdateOrAddNote, selects it and toggles the comment popup so the user can fill it in.
        /// </summary>
        public ICommand AddCommentCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        Note note = new Note(_PlantStandObservation.DBInfo);
                        note.FarmContactID = App.NavigationState.FarmContactID;
                        note.NoteType = NoteType.PlantStandObservationNote;
                        note.ParentRowID = _PlantStandObservation.PlantStandObservationID;
                        note.Save();

                        PlantStandObservationEditor_Note_ViewModel viewModel = this.UpdateOrAddNote(note);
                        if (viewModel != null)
                        {
                            this.SelectedComment = viewModel;
                            this.ShowCommentPopup = !this.ShowCommentPopup;
                        }
                    }
                );
            }
        }

        /// <summary>
        /// Removes the view model only when it is in the list. The note record itself is not
        /// touched here.
        /// </summary>
        public void RemoveComment(PlantStandObservationEditor_Note_ViewModel note)
        {
            if (this.Comments.Contains(note))
            {
                this.Comments.Remove(note);
            }
        }

        public ICommand ShowCommentPopupCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        ShowCommentPopup = !ShowCommentPopup;
                    }
                );
            }
        }

        /// <summary>
        /// Takes a reading through the Windows GPS helper. A null result leaves the stored location
        /// and the display unchanged. On success, the observation keeps only the location's ID, and
        /// the display shows its short text.
        /// </summary>
        public ICommand GetGPSLocationCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        GPSLocation gpsLocation = DalbeZo.GPS.CRGPS_Windows.getGPSLocation(this._PlantStandObservation.DBInfo);
                        if (gpsLocation != null)
                        {
                            _PlantStandObservation.GPSLocationID = gpsLocation.GPSLocationID;
                            _PlantStandObservation.Save();

                            GPSLocation = gpsLocation.ToShortText();
                        }
                    }
                );
            }
        }

        /// <summary>
        /// Unlike the toggle commands, this pair sets the crop plantings popup flag explicitly to
        /// open or closed.
        /// </summary>
        public ICommand ShowCropPlantingsPopupCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        this.ShowCropPlantingsPopup = true;
                    }
                );
            }
        }
		
		public ICommand HideCropPlantingsPopupCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
						this.ShowCropPlantingsPopup = false;
					}
				);
			}
		}

        /// <summary>
        /// Reassigns the observation to the chosen crop planting when the planting has a non-empty
        /// ID that differs from the current one, saves, and refreshes the crops text. The popup
        /// closes whether or not anything changed.
        /// </summary>
        public RelayCommand<PlantStandObservationEditor_CropPlanting_ViewModel> EditCropPlantingCommand
        {
            get
            {
                return new RelayCommand<PlantStandObservationEditor_CropPlanting_ViewModel>(
                    async (viewModel) =>
                    {
                        if (viewModel.CropPlanting != null)
                        {
                            if (viewModel.CropPlantingID != Guid.Empty && _PlantStandObservation.CropPlantingID != viewModel.CropPlantingID)
                            {
                                _PlantStandObservation.CropPlantingID = viewModel.CropPlantingID;
                                _PlantStandObservation.Save();

                                this.CurrentCropPlantingCrops = viewModel.CropPlanting.CropsAndVarietiesPlantedString();
                            }
                        }
                        this.ShowCropPlantingsPopup = false;
                    }
                );
            }
        }

        /// <summary>
        /// Closes the window through the base view model. The setters and commands have already
        /// saved each edit, so nothing further is committed here.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        CloseParentWindow();
                    }
                );
            }
        }

		/// <summary>
		/// Runs the average calculation. The steps and a worked example are on the lines below.
		/// </summary>
		public ICommand CalculateAverageCommand
		{
			get
			{
				return new DelegateCommand(
					async () =>
					{
                        double theCalculatedAvg = 0;
			            // Plain mean: the sum is always divided by 5, including zones whose
			            // average is still zero. For example, zones 30000, 32000, 34000, 36000 and
			            // 38000 give 34000.
			            theCalculatedAvg = (_PlantStandZone1 +_PlantStandZone2 + _PlantStandZone3 + _PlantStandZone4 + _PlantStandZone5) / 5;

                        // FieldManager looks up the field's variable-rate default. When that
                        // default is not in the database, the plain mean stands.
                        FieldVRDefault fieldVRDefault = FieldManager.FieldVRDefault(_PlantStandObservation.Field);
                        if (fieldVRDefault.ExistsInDatabase)
                        {
                            var theData = fieldVRDefault.GetPrescriptionData();
                            // Only version 1 prescription data is read. Any other data type keeps
                            // the plain mean.
                            if (theData is VariableRatePrescription_Data_V1)
                            {
                                var data = (VariableRatePrescription_Data_V1)theData;
                                // ZoneAcres entries are summed in order-based pairs into five
                                // zones, matching the Zone1_2 to Zone9_10 pairing. The array must
                                // hold at least ten values. With the zones above and acreages 10,
                                // 10, 10, 10 and 20, the weighted result is 2080000 / 60 =
                                // 34666.67, shown as 34667 for plants/acre.
                                double zoneacres1 = data.ZoneAcres[0] + data.ZoneAcres[1];
                                double zoneacres2 = data.ZoneAcres[2] + data.ZoneAcres[3];
                                double zoneacres3 = data.ZoneAcres[4] + data.ZoneAcres[5];
                                double zoneacres4 = data.ZoneAcres[6] + data.ZoneAcres[7];
                                double zoneacres5 = data.ZoneAcres[8] + data.ZoneAcres[9];
                                var totalAcreage = zoneacres1 + zoneacres2 + zoneacres3 + zoneacres4 + zoneacres5;
                                // If any zone has zero acreage, the plain mean is kept, so the
                                // weighted division never uses a zero total.
                                if (zoneacres1 != 0 && zoneacres2 != 0 && zoneacres3 != 0 && zoneacres4 != 0 && zoneacres5 != 0 && totalAcreage != 0)
                                {
                                    theCalculatedAvg = (_PlantStandZone1 * zoneacres1 + _PlantStandZone2 * zoneacres2 + _PlantStandZone3 * zoneacres3 + _PlantStandZone4 * zoneacres4 + _PlantStandZone5 * zoneacres5 ) / totalAcreage;
                                }
                            }
                        }
                        

						// We should not show any partial plants.  We should round our answer
						PlantStandAvg = this.PlantStandUnit == "plants/acre" || this.PlantStandUnit == "plants/hectare" ? Math.Round(theCalculatedAvg) : theCalculatedAvg;
					}
				);
			}
		}

        /// <summary>
        /// Adds the weak handler only while SubscribedToEvents is false, so repeated calls do not
        /// stack handlers, then defers to the base. A weak handler does not keep this view model
        /// alive through the notification source.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!this.SubscribedToEvents)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.PlantStandObservation_EventArgs>.AddHandler(App.crNotificationSource, "PlantStandObservation_Event", this.On_PlantStandObservation_Event);
            }
            base.SubscribeEvents();
        }

        /// <summary>
        /// Removes the handler only while subscribed, matching the guard in SubscribeEvents, then
        /// defers to the base.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (this.SubscribedToEvents)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.PlantStandObservation_EventArgs>.RemoveHandler(App.crNotificationSource, "PlantStandObservation_Event", this.On_PlantStandObservation_Event);
            }
            base.UnsubscribeEvents();
        }

        public void On_PlantStandObservation_Event(Object Source, CropRecordsClientDB.PlantStandObservation_EventArgs args)
        {
        }

        /// <summary>
        /// Takes each note view model from the front of Comments, removes it and then disposes it,
        /// until the list is empty. After that the base dispose runs.
        /// </summary>
        public override void Dispose()
        {
            while (this.Comments.Count > 0)
            {
                PlantStandObservationEditor_Note_ViewModel theitem = this.Comments[0];
                this.Comments.RemoveAt(0);
                ((IDisposable)theitem).Dispose();
            }
            base.Dispose();
        }
    }
}
