/*
 * Holds view models for a prescription modification and its layers, used for data binding and JSON
 * storage. Each setter stores the value and raises PropertyChanged only when the value differs.
 * Only members marked JsonProperty are written, so the NameExceedsMaxCharacters flag is computed
 * and not stored. The Layers collection reports added and removed items through its own collection
 * events; PropertyChanged fires for Layers only when the whole collection is replaced.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace CropRecordsPCL.Models
{
    [JsonObject(MemberSerialization.OptIn)]
	public class VariableRatePrescriptionModLayer_ViewModel : INotifyPropertyChanged
	{
		private int _layerNumber;
		private bool _modApplied;

        /// <summary>
        /// Sets the fields directly, so no change event fires during construction.
        /// </summary>
        public VariableRatePrescriptionModLayer_ViewModel(int layerNumber, bool modApplied)
        {
		    _layerNumber = layerNumber;
		    _modApplied = modApplied;
        }
		
        [JsonProperty]
        public int LayerNumber
		{
			get { return _layerNumber; }
			set
			{
				// Raising the event only on a real change means that setting the same value leaves
				// subscribers untouched.
				if (_layerNumber != value)
				{
					_layerNumber = value;
					OnPropertyChanged("LayerNumber");
				}
			}
		}

        [JsonProperty]
        public bool ModApplied
		{
			get { return _modApplied; }
			set
			{
				if (_modApplied != value)
				{
					_modApplied = value;
					OnPropertyChanged("ModApplied");
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The handler is checked for null and then invoked, so subscribers run synchronously on
		/// the thread that called the setter.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class VariableRatePrescriptionMod_ViewModel : INotifyPropertyChanged
	{
        /// <summary>
        /// Field defaults are empty strings, a rate of 0, interpolation on, zero rates not enforced
        /// and an empty layer collection, so a new instance serializes without nulls.
        /// </summary>
        private string _name = String.Empty;
		private string _file = String.Empty;
		private string _operation = String.Empty;
        private double _rate = 0.0;
		private string _unit = String.Empty;
		private bool _interpolated = true;
        private bool _enforceZeroRates = false;
        private ObservableCollection<VariableRatePrescriptionModLayer_ViewModel> _layers = new ObservableCollection<VariableRatePrescriptionModLayer_ViewModel>();
		private bool _nameExceedsMaxCharacters;
		/// <summary>
		/// Derived from Name and not serialized. Bindings can watch it to flag names longer than 15
		/// characters.
		/// </summary>
		public bool NameExceedsMaxCharacters
        {
            get => _nameExceedsMaxCharacters;
            set
            {
                if (_nameExceedsMaxCharacters != value)
                {
                    _nameExceedsMaxCharacters = value;
                    OnPropertyChanged(nameof(NameExceedsMaxCharacters));
                }
            }
        }

        [JsonProperty]
        public string Name
		{
			get { return _name; }
			set
			{
				if (_name != value)
                {
	                _name = value;
                    OnPropertyChanged("Name");
                }

				// Runs outside the change check, so the flag is refreshed even when the name is
				// unchanged. For example, a 16-character name sets it to true, and a 15-character
				// name sets it to false.
				NameExceedsMaxCharacters = _name.Length > 15;
			}
		}

        [JsonProperty]
		public string File
		{
			get { return _file; }
			set
			{
				if (_file != value)
				{
					_file = value;
					OnPropertyChanged("File");
				}
			}
		}

        [JsonProperty]
		public string Operation
		{
			get { return _operation; }
			set
			{
				if (_operation != value)
				{
					_operation = value;
					OnPropertyChanged("Operation");
                }
            }
		}

        [JsonProperty]
		public double Rate
        {
            get { return _rate; }
			set
			{
				// The comparison is an exact double comparison, so any difference, however small,
				// counts as a change.
				if (_rate != value)
				{
					_rate = value;
					OnPropertyChanged("Rate");
                }
            }
		}

        [JsonProperty]
		public string Unit
		{
			get { return _unit; }
			set
			{
				if (_unit != value)
				{
					_unit = value;
					OnPropertyChanged("Unit");
                }
            }
		}

        [JsonProperty]
        public bool Interpolated
		{
			get { return _interpolated; }
			set
			{
				if (_interpolated != value)
				{
					_interpolated = value;
					OnPropertyChanged("Interpolated");
                }
            }
		}

        [JsonProperty]
		public bool EnforceZeroRates
		{
			get { return _enforceZeroRates; }
			set
			{
				if (_enforceZeroRates != value)
				{
					_enforceZeroRates = value;
					OnPropertyChanged("EnforceZeroRates");
                }
            }
		}

        [JsonProperty]
		public ObservableCollection<VariableRatePrescriptionModLayer_ViewModel> Layers
		{
			get { return _layers; }
			set
			{
				// The comparison is by reference: assigning the same collection instance does
				// nothing, while a different instance with equal items still raises Layers.
				if (_layers != value)
				{
					_layers = value;
					OnPropertyChanged("Layers");
                }
            }
		}

		// property changed event

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
