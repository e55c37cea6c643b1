/*
 * Edits one selected layer default: its description, five products with ten zone rates each, and
 * ten zone colour swatches. SetVariableRateLayerDefault must run first; it loads everything with
 * change tracking suppressed and then clears NeedsSaved. Child ProductViewModel and
 * ZoneRateViewModel objects call back into UpdateProductName and UpdateZoneRate. Those methods
 * rewrite the layer data on the record and set NeedsSaved, and only SaveCommand persists the
 * record. Save and delete are reported to the parent dialog view model through a weak reference.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.VariableRate.VariableRateLayerDefaultEditorDialogWPF
{
	[SRDITransient]
	public class VariableRateLayerDefaultEditorDialog_Selected_ViewModel : ViewModelBase
	{
		/// <summary>
		/// While true, Description, UpdateZoneRate and UpdateProductName do not write to the
		/// record, so putting loaded values into the view does not count as an edit.
		/// </summary>
		private bool _inhibitEvents = false;
		private string _description = "";
		private bool _needsSaved = false;
		/// <summary>
		/// A weak reference, so this view model does not keep the parent dialog view model alive;
		/// once that parent is collected, the notifications are skipped.
		/// </summary>
		private System.WeakReference<VariableRateLayerDefaultEditorDialog_ViewModel>? _parent;

		public override System.Type WPFViewType()
		{
			return typeof(VariableRateLayerDefaultEditorDialog_Selected_View);
		}

		public VariableRateLayerDefault VariableRateLayerDefault { get; private set; }

		public System.Collections.ObjectModel.ObservableCollection<ProductViewModel> Products { get; set; } = new System.Collections.ObjectModel.ObservableCollection<ProductViewModel>();
		public System.Collections.ObjectModel.ObservableCollection<ZoneColorViewModel> ZoneColors { get; set; } = new System.Collections.ObjectModel.ObservableCollection<ZoneColorViewModel>();

		public string Description
		{
			get => _description;
			set
			{
				// Writes through to the record and marks it unsaved only after loading has
				// finished, a record is set and the text has really changed; otherwise it only
				// updates the displayed value.
				if (!_inhibitEvents && VariableRateLayerDefault != null && _description != value)
				{
					_description = value;
					VariableRateLayerDefault.Description = value;
					NeedsSaved = true;
					RaisePropertyChanged(nameof(Description));
				}
				else
				{
					_description = value;
					RaisePropertyChanged(nameof(Description));
				}
			}
		}

		public bool NeedsSaved
		{
			get => _needsSaved;
			private set
			{
				_needsSaved = value;
				RaisePropertyChanged(nameof(NeedsSaved));
			}
		}

		public System.Windows.Input.ICommand SaveCommand
		{
			get
			{
				// Each get builds a new command. After the save, NeedsSaved is cleared and the
				// parent dialog is told, so it can refresh its list.
				return new DelegateCommand(() =>
				{
					if (VariableRateLayerDefault == null)
						return;

					VariableRateLayerDefault.Save();
					NeedsSaved = false;

					// Notify parent to refresh the main list
					if (_parent?.TryGetTarget(out VariableRateLayerDefaultEditorDialog_ViewModel? parentViewModel) == true)
					{
						parentViewModel?.OnLayerDefaultUpdated(VariableRateLayerDefault);
					}
				});
			}
		}

		public System.Windows.Input.ICommand DeleteCommand
		{
			get
			{
				return new DelegateCommand(() =>
				{
					if (VariableRateLayerDefault == null)
						return;

					if (System.Windows.MessageBox.Show("Are you sure you want to delete this layer default?", "Confirm Delete", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
					{
						// The ID is captured before Delete and passed to the parent afterwards to
						// identify the entry to remove.
						System.Guid deletedID = VariableRateLayerDefault.VariableRateLayerDefaultID;
						VariableRateLayerDefault.Delete();

						// Notify this view to close itself
						OnLayerDefaultDeleted?.Invoke();

						// Notify parent to remove from list
						if (_parent?.TryGetTarget(out VariableRateLayerDefaultEditorDialog_ViewModel? parentViewModel) == true)
						{
							parentViewModel?.OnLayerDefaultDeleted(deletedID);
						}
					}
				});
			}
		}

		/// <summary>
		/// Set by whatever hosts this view model; it is invoked after a confirmed delete and before
		/// the parent is notified.
		/// </summary>
		public System.Action? OnLayerDefaultDeleted { get; set; }

		public void SetVariableRateLayerDefault(VariableRateLayerDefault variableRateLayerDefault, VariableRateLayerDefaultEditorDialog_ViewModel parent)
		{
			// Order matters here. The parent reference and the record are set before LoadData so
			// that child callbacks have a target. _inhibitEvents stays true until loading ends, so
			// any callbacks made during loading are ignored. NeedsSaved is then forced to false.
			_inhibitEvents = true;
			_parent = new System.WeakReference<VariableRateLayerDefaultEditorDialog_ViewModel>(parent);
			VariableRateLayerDefault = variableRateLayerDefault;
			Description = variableRateLayerDefault.Description;

			LoadData();
			InitializeZoneColors();

			_inhibitEvents = false;
			NeedsSaved = false;
		}

		private void LoadData()
		{
			Products.Clear();

			if (VariableRateLayerDefault == null)
				return;

			VariableRateLayerDefault_Data_V1 data = VariableRateLayerDefault_Manager.GetLayerDefaultData(VariableRateLayerDefault) as VariableRateLayerDefault_Data_V1;
			if (data != null)
			{
				// Load product names and zone rates for all 5 products
				for (int productIndex = 0; productIndex < 5; productIndex++)
				{
					ProductViewModel product = new ProductViewModel(this, productIndex);
					product.SetProductName(data.Products[productIndex].ProductName);

					// Load zone rates for this product
					for (int zoneIndex = 0; zoneIndex < 10; zoneIndex++)
					{
						ZoneRateViewModel zoneRate = new ZoneRateViewModel(this, productIndex, zoneIndex);
						double rate = data.Products[productIndex].ZoneRates[zoneIndex];

						// Convert special values to display strings
						if (rate == -10000)
							zoneRate.SetDisplayValue("Off");
						else if (rate == -10001)
							zoneRate.SetDisplayValue("On");
						else
							zoneRate.SetDisplayValue(rate.ToString());

						product.ZoneRates.Add(zoneRate);
					}

					Products.Add(product);
				}

				// Calculate initial averages
				RefreshAllAverages();
			}
		}

		private void InitializeZoneColors()
		{
			ZoneColors.Clear();

			// Hardcoded zone colors
			string[] hexColors = new string[]
			{
				"#EC3400",  // zone1
				"#F16B00",  // zone2
				"#F7A400",  // zone3
				"#FCE000",  // zone4
				"#FFFF00",  // zone5
				"#B0E300",  // zone6
				"#6EC700",  // zone7
				"#52B800",  // zone8
				"#239C00",  // zone9
				"#008000"   // zone10
			};

			// ZoneIndex is 1-based for display while hexColors is 0-based, so zone 1 takes
			// hexColors[0]. The cast expects BrushConverter to return a SolidColorBrush for each
			// string.
			for (int zoneIndex = 0; zoneIndex < 10; zoneIndex++)
			{
				ZoneColorViewModel zoneColor = new ZoneColorViewModel
				{
					ZoneIndex = zoneIndex + 1,
					Color = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFrom(hexColors[zoneIndex])
				};
				ZoneColors.Add(zoneColor);
			}
		}

		/// <summary>
		/// Turns edited text back into a stored rate: null or empty gives 0, "Off" gives -10000,
		/// "On" gives -10001, and anything else is parsed as a double. Text that does not parse is
		/// dropped and the data stays unchanged. For example, "12.5" stores 12.5 and refreshes that
		/// product's average.
		/// </summary>
		public void UpdateZoneRate(int productIndex, int zoneIndex, string newValue)
		{
			if (_inhibitEvents || VariableRateLayerDefault == null)
				return;

			VariableRateLayerDefault_Data_V1 data = VariableRateLayerDefault_Manager.GetLayerDefaultData(VariableRateLayerDefault) as VariableRateLayerDefault_Data_V1;
			if (data != null)
			{
				double newRate = 0;

				// Handle special string values
				if (string.IsNullOrEmpty(newValue))
				{
					newRate = 0;
				}
				else if (newValue == "Off")
				{
					newRate = -10000;
				}
				else if (newValue == "On")
				{
					newRate = -10001;
				}
				else if (!double.TryParse(newValue, out newRate))
				{
					// If parsing fails, ignore the input
					return;
				}

				// Only a real change writes back and marks the record unsaved, so entering the
				// same value again leaves NeedsSaved untouched.
				if (data.Products[productIndex].ZoneRates[zoneIndex] != newRate)
				{
					data.Products[productIndex].ZoneRates[zoneIndex] = newRate;

					// Store changes on the layer default
					VariableRateLayerDefault_Manager.SetLayerDefaultData(VariableRateLayerDefault, data);

					// Refresh the Average for the specific product
					Products[productIndex].RefreshAverage();
					RaisePropertyChanged(nameof(Products));

					NeedsSaved = true;
				}
			}
		}

		/// <summary>
		/// Uses the same guards as UpdateZoneRate. An unchanged name neither rewrites the data nor
		/// marks the record unsaved.
		/// </summary>
		public void UpdateProductName(int productIndex, string newName)
		{
			if (_inhibitEvents || VariableRateLayerDefault == null)
				return;

			VariableRateLayerDefault_Data_V1 data = VariableRateLayerDefault_Manager.GetLayerDefaultData(VariableRateLayerDefault) as VariableRateLayerDefault_Data_V1;
			if (data != null && data.Products[productIndex].ProductName != newName)
			{
				data.Products[productIndex].ProductName = newName;
				VariableRateLayerDefault_Manager.SetLayerDefaultData(VariableRateLayerDefault, data);
				NeedsSaved = true;
			}
		}

		private void RefreshAllAverages()
		{
			for (int i = 0; i < Products.Count; i++)
			{
				Products[i].RefreshAverage();
			}
			RaisePropertyChanged(nameof(Products));
		}

		public override void Dispose()
		{
			base.Dispose();
		}
	}
}
