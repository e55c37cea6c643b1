/*
 * Holds the rate text for one product in one zone and passes user edits to the parent editor,
 * using zero-based product and zone indexes. DisplayValue calls the parent's UpdateZoneRate when
 * its value changes. SetDisplayValue changes the text and notifies bindings without calling the
 * parent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;


using CropRecordsPCL;
using CropRecordsWPF;
using CropRecordsClientDB;

namespace DalbeZo.Views.VariableRate.VariableRateLayerDefaultEditorDialogWPF
{
	public class ZoneRateViewModel : ViewModelBase
	{
		private readonly VariableRateLayerDefaultEditorDialog_Selected_ViewModel _parent;
		private readonly int _productIndex;
		private readonly int _zoneIndex;
		private string _displayValue = "0";

		public ZoneRateViewModel(VariableRateLayerDefaultEditorDialog_Selected_ViewModel parent, int productIndex, int zoneIndex)
		{
			_parent = parent;
			_productIndex = productIndex;
			_zoneIndex = zoneIndex;
		}

		public string DisplayValue
		{
			get => _displayValue;
			set
			{
				if (_displayValue != value)
				{
					_displayValue = value;
					_parent.UpdateZoneRate(_productIndex, _zoneIndex, value);
					RaisePropertyChanged(nameof(DisplayValue));
				}
			}
		}

		public void SetDisplayValue(string displayValue)
		{
			_displayValue = displayValue;
			RaisePropertyChanged(nameof(DisplayValue));
		}

		/// <summary>
		/// Shows one-based numbers: a zone index of 0 is displayed as 1.
		/// </summary>
		public int ZoneIndex => _zoneIndex + 1;
		public int ProductIndex => _productIndex + 1;
		public override Type WPFViewType()
		{
			return typeof(ZoneRateViewModel);
		}
	}
}
