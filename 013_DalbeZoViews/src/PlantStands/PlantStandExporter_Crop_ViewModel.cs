/*
 * Represents one crop as a selectable row in the plant stand export screen: SetApp stores the Crop
 * and copies its name into CropName, Selected holds the row's tick, and CompareTo orders rows by
 * name so the parent list can be sorted.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Windows.Controls;

namespace DalbeZo.Views.PlantStands
{
	public class PlantStandExporter_Crop_ViewModel : ViewModelBase, IComparable<PlantStandExporter_Crop_ViewModel>
	{
		public Crop Crop;

		private string _cropName = "";

		private bool _selected;

		public PlantStandExporter_Crop_ViewModel() { }

		public override Type WPFViewType()
		{
			return typeof(PlantStandExporter_Crop_View);
		}

		public bool Selected
		{
			get
			{
				return _selected;
			}
			set
			{
				_selected = value;
				RaisePropertyChanged("Selected");
			}
		}
		public string CropName
		{
			get
			{
				return _cropName;
			}
			set
			{
				_cropName = value;
				RaisePropertyChanged("CropName");
			}
		}


		public void SetApp(CropRecordsApp app, Crop crop)
		{
			App = app;
			Crop = crop;
			CropName = crop.CropName;
		}

		public int CompareTo(PlantStandExporter_Crop_ViewModel other)
		{
			// A row that was never given a crop keeps the empty name and sorts before every named
			// row.
			return _cropName.CompareTo(other.CropName);
		}
	}
}
