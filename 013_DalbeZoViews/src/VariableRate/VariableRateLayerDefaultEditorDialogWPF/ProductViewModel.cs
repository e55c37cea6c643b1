/*
 * Holds one product's name, its zone rate rows and a formatted average for the layer default
 * editor. Name edits go back through the parent view model by product index. SetProductName only
 * updates the display, and the parent uses it while loading. The average is recomputed from the
 * parent's stored layer data, not from ZoneRates.
 */
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.VariableRate.VariableRateLayerDefaultEditorDialogWPF
{
	public class ProductViewModel : ViewModelBase
	{
		private readonly VariableRateLayerDefaultEditorDialog_Selected_ViewModel _parent;
		/// <summary>
		/// Position of this product in the layer data's product list; it indexes both name writes
		/// and rate reads.
		/// </summary>
		private readonly int _productIndex;
		private string _productName = "";
		private string _average = "0";

		public System.Collections.ObjectModel.ObservableCollection<ZoneRateViewModel> ZoneRates { get; set; } = new System.Collections.ObjectModel.ObservableCollection<ZoneRateViewModel>();

		public ProductViewModel(VariableRateLayerDefaultEditorDialog_Selected_ViewModel parent, int productIndex)
		{
			_parent = parent;
			_productIndex = productIndex;
		}

		public string ProductName
		{
			get => _productName;
			set
			{
				if (_productName != value)
				{
					_productName = value;
					// Update the product name in the data
					_parent.UpdateProductName(_productIndex, value);
					RaisePropertyChanged(nameof(ProductName));
				}
			}
		}

		/// <summary>
		/// Skips the parent callback, so filling in the loaded name does not mark the layer default
		/// as changed.
		/// </summary>
		public void SetProductName(string productName)
		{
			_productName = productName;
			RaisePropertyChanged(nameof(ProductName));
		}

		public string Average
		{
			get => _average;
			private set
			{
				_average = value;
				RaisePropertyChanged(nameof(Average));
			}
		}

		/// <summary>
		/// Refresh the average calculation based on current ZoneRates
		/// </summary>
		public void RefreshAverage()
		{
			if (_parent.VariableRateLayerDefault == null)
			{
				Average = "0.0";
				return;
			}

			VariableRateLayerDefault_Data_V1 data = VariableRateLayerDefault_Manager.GetLayerDefaultData(_parent.VariableRateLayerDefault) as VariableRateLayerDefault_Data_V1;
			if (data != null)
			{
				try
				{
					double sum = 0;
					// Always averages ten zones and divides by 10 whatever the values. For
					// example, rates 100, 200, Off and seven zeros give 300 / 10 = "30". A product
					// or zone index outside the data throws, and the catch shows that as "Error".
					for (int i = 0; i < 10; i++)
					{
						double rate = data.Products[_productIndex].ZoneRates[i];
						// Treat 1, Off (-10000) and On (-10001) as 0 for average calculation
						if (rate == 1 || rate == -10000 || rate == -10001)
							rate = 0;
						sum += rate;
					}
					double average = sum / 10.0;
					Average = average.ToString("0.##");
				}
				catch (System.Exception)
				{
					Average = "Error";
				}
			}
			else
			{
				Average = "No Data";
			}
		}

		public override System.Type WPFViewType()
		{
			return typeof(ProductViewModel);
		}
	}
}
