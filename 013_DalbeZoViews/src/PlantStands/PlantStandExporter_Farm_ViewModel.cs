/*
 * Represents one farm as a selectable row in the plant stand export screen, paired with its WPF
 * view through WPFViewType. SetApp stores the app, the navigation state's database info and the
 * Farm, and copies the farm name into FarmName; Selected holds the row's tick and CompareTo orders
 * rows by farm name.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Windows.Controls;

namespace DalbeZo.Views.PlantStands
{
	public class PlantStandExporter_Farm_ViewModel : ViewModelBase, IComparable<PlantStandExporter_Farm_ViewModel>
	{
		public Farm_Desktop Farm;

		private string _farmName = "";

		private bool _selected;

		private DBInfo dbinfo;

		public PlantStandExporter_Farm_ViewModel() { }

		public override Type WPFViewType()
		{
			return typeof(PlantStandExporter_Farm_View);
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
		public string FarmName
		{
			get
			{
				return _farmName;
			}
			set
			{
				_farmName = value;
				RaisePropertyChanged("FarmName");
			}
		}


		public void SetApp(CropRecordsApp app, Farm_Desktop farm)
		{
			App = app;
			dbinfo = app.NavigationState.dbinfo;
			Farm = farm;
			FarmName = farm.FarmName;
		}

		public int CompareTo(PlantStandExporter_Farm_ViewModel other)
		{
			return _farmName.CompareTo(other.FarmName);
		}
	}
}
