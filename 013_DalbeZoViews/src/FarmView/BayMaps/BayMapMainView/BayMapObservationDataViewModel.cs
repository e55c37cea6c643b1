/*
 * Backs one row of the observation list for a loaded bay-map report. BayMaps_ViewModel builds it
 * through SetBayMapDetail, which copies display text from a bay map and the farm's fields, and its
 * delete command removes the linking report-field record and then the row itself.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.FarmView.BayMaps.BayMapMainView
{
	public class BayMapObservationDataViewModel : ViewModelBase
	{
		private BayMap bayMap;
		private Farm_Desktop farm1;
		private BayMapReportField bayMapReportField;
		private BayMaps_ViewModel bayMaps_MainViewModel;
		public BayMapObservationDataViewModel()
		{
        }

		public Guid BayMapID 
		{
			get { return bayMapID; }
			set 
			{
				bayMapID = value;
				OnPropertyChanged("BayMapID");
			}
		}
		public string FieldName 
		{
			get { return fieldName; }
			set 
			{
				fieldName = value;
				OnPropertyChanged("FieldName");
			}
		}
		public string BayMapCropName 
		{
			get { return bayMapCropName; }
			set 
			{
				bayMapCropName = value;
				OnPropertyChanged("BayMapCropName"); 
			}
		}
		public string BayMapObservationDate 
		{
			get { return bayMapObservationDate; }
			set 
			{
				bayMapObservationDate = value;
				OnPropertyChanged("BayMapObservationDate");
			}
		}
		/// <summary>
		/// The field scan does not stop at a match, so the last match wins; with none, FieldName
		/// keeps its earlier value. The shown date comes from DateCreatedTicks.
		/// </summary>
		public void SetBayMapDetail(BayMap bayMap, Farm_Desktop farm1, BayMapReportField bayMapReportField, BayMaps_ViewModel bayMaps_ViewModel)
		{
			this.bayMap = bayMap;
			this.farm1 = farm1;
			this.bayMapReportField = bayMapReportField;
			this.bayMaps_MainViewModel = bayMaps_ViewModel;
			BayMapID = bayMap.BayMapID;
			foreach (var field in farm1.Fields())
			{
				if (field.FieldID == bayMap.FieldID)
				{
					FieldName = field.FieldName;
				}
			}
			BayMapCropName = bayMap.CropPlanting.CropsAndVarietiesPlantedString();
			long dateTicks = bayMap.DateCreatedTicks;
			DateTime dt = new DateTime(dateTicks);
			// Abbreviated month, two-digit day and four-digit year, in the current culture.
			BayMapObservationDate = dt.ToString("MMM dd yyyy");
		}

		private Guid bayMapID;
		private string fieldName;
		private string bayMapCropName;
		private string bayMapObservationDate;

		private ICommand deleteBayObsPressed;
		public ICommand DeleteBayObsPressed
		{
			get
			{
				if (deleteBayObsPressed == null)
				{
					deleteBayObsPressed = new DelegateCommand(DeleteBayObs);
				}
				return deleteBayObsPressed;
			}
		}

		/// <summary>
		/// After a Yes, only the BayMapReportField linking the map to the report is deleted; the
		/// map record stays, and removing this row from the parent's list updates the view without
		/// a reload.
		/// </summary>
		private void DeleteBayObs()
		{
			MessageBoxResult result = MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo);
			if (result == MessageBoxResult.Yes)
			{
				bayMapReportField.Delete();
				bayMaps_MainViewModel.RemoveChildViewModel(this);
			}
		}
	}
}
