/*
 * Drives the plant stand CSV export screen: the user picks a crop year, then either all farms or a
 * ticked subset, and either all crops or a ticked subset, and ExportCSVCommand hands those choices
 * to PlantStandCSVExporter. SetApp builds the farm rows and then the crop rows. The crop rows are
 * rebuilt whenever CropYear changes, from the plantings of every farm row, not only the ticked
 * ones. A second type, PlantStandObservationList_SelectByDate_Item, is a selectable row holding an
 * observation ID and its date.
 */
using CropRecordsClientDB;
using CropRecordsClientDB.Models;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.PlantStands
{
	[SRDITransient]
	public class PlantStandExporter_ViewModel : ViewModelBase
	{
		private DBInfo dbinfo;
		private ClientDeviceUser clientDeviceUser;

		public BindingList<string> CropYears { get; set; } = new BindingList<string>();

		private bool showFarms;

		public BindingList<PlantStandExporter_Farm_ViewModel> Farms { get; set; } = new BindingList<PlantStandExporter_Farm_ViewModel>();

		private bool _showCrops;
		public BindingList<PlantStandExporter_Crop_ViewModel> Crops { get; set; } = new BindingList<PlantStandExporter_Crop_ViewModel>();

		public PlantStandExporter_ViewModel(ClientDeviceUser clientDeviceUser)
		{
			this.clientDeviceUser = clientDeviceUser;
			CropYears.Clear();
			// With current year Y the loop adds Y+1 down to Y-9, eleven strings, newest first.
			int thisYear = DateTime.Now.Year;
			for (int i = thisYear + 1; i > thisYear - 10; i--)
				CropYears.Add(i.ToString());
		}
		public void SetApp(CropRecordsApp app)
		{
			App = app;
			dbinfo = app.NavigationState.dbinfo;
			HeaderText = "Export Plant Stands";

			// Sets the backing field rather than CropYear so no crop load runs before the farm
			// rows below exist.
			cropYear = DateTime.Now.Year.ToString();

			ViewModelBase_Manager.ClearBindingList(Farms);
			foreach (Farm_Desktop farm in ClientDeviceUserManager.Farms(clientDeviceUser, true, false, true))
			{
				PlantStandExporter_Farm_ViewModel vml = new PlantStandExporter_Farm_ViewModel();
				vml.SetApp(App, farm);
				Farms.Add(vml);
			}
			// Must run after Farms is filled, because crops are gathered from those farms'
			// plantings.
			LoadDataForCropYear();
		}

		private string cropYear = "";
		public string CropYear
		{
			get
			{
				return cropYear;
			}
			set
			{
				// No change notification is raised here; setting the year only rebuilds the crop
				// rows.
				cropYear = value;
				LoadDataForCropYear();
			}
		}
		private string farmsSelector = "All Farms";
		public string FarmsSelector
		{
			get
			{
				return farmsSelector;
			}
			set
			{
				farmsSelector = value;
				RaisePropertyChanged("FarmsSelector");
				// Any selector value other than the exact text "All Farms" shows the farm list.
				ShowFarms = farmsSelector != "All Farms";
			}
		}
		public bool ShowFarms
		{
			get
			{
				return showFarms;
			}
			set
			{
				showFarms = value;
				RaisePropertyChanged("ShowFarms");
			}
		}
		private string _cropsSelector = "All Crops";
		public string CropsSelector
		{
			get
			{
				return _cropsSelector;
			}
			set
			{
				_cropsSelector = value;
				RaisePropertyChanged("CropsSelector");
				ShowCrops = _cropsSelector != "All Crops";
			}
		}
		public bool ShowCrops
		{
			get
			{
				return _showCrops;
			}
			set
			{
				_showCrops = value;
				RaisePropertyChanged("ShowCrops");
			}
		}

		private void LoadDataForCropYear()
		{
			// int.Parse throws if cropYear is not a whole number.
			int cropyear = int.Parse(cropYear);

			ViewModelBase_Manager.ClearBindingList(Crops);
			List<Guid> CropIDs = new List<Guid>();
			foreach(PlantStandExporter_Farm_ViewModel farmVml in Farms)
			{
				foreach (CropPlanting cropplanting in Farm_Manager.GetCropPlantingsForCropYear(farmVml.Farm, cropyear))
				{
					foreach (CropPlantingVariety cropplantingvariety in CropPlantingManager.Varieties(cropplanting))
					{
						CropVariety? variety = cropplantingvariety.CropVariety;
						if (variety != null)
						{
							// Crops are deduplicated by CropID across all farms and plantings; the
							// ID is recorded before the null check, so if the first variety seen
							// for an ID has no Crop, that crop gets no row at all.
							if (!CropIDs.Contains(variety.CropID))
							{
								CropIDs.Add(variety.CropID);
								Crop? crop = variety.Crop;
								if (crop != null)
								{
									PlantStandExporter_Crop_ViewModel vml = new PlantStandExporter_Crop_ViewModel();
									vml.SetApp(App, crop);
									Crops.Add(vml);
								}
							}
						}
					}
				}
			}
			// Sorts by crop name through the row's CompareTo.
			BindingListHelper.Sort<PlantStandExporter_Crop_ViewModel>(Crops);
		}

		public ICommand ExportCSVCommand
		{
			get
			{
				return new DelegateCommand(() =>
				{
					var con = new SaveFileDialog();
					// The file name stamp uses the local clock in yyyyMMdd_HHmmss form.
					DateTime utcNow = DateTime.Now;
					con.FileName = $"PlantStandExport_{utcNow:yyyyMMdd_HHmmss}.csv";
					// ShowDialog returns a nullable bool, so comparing to true treats cancel and
					// null alike.
					if (true == con.ShowDialog())
					{
						List<Farm_Desktop> farms = new List<Farm_Desktop>();
						// With "All Farms" the farm list stays empty and Export receives true for
						// the all-farms flag instead; crops follow the same pattern below.
						if (farmsSelector != "All Farms")
						{
							foreach (PlantStandExporter_Farm_ViewModel farmVml in Farms)
							{
								if (farmVml.Selected)
								{
									farms.Add(farmVml.Farm);
								}
							}
						}
						List<Crop> crops = new List<Crop>();
						if (_cropsSelector != "All Crops")
						{
							foreach (PlantStandExporter_Crop_ViewModel cropVml in Crops)
							{
								if (cropVml.Selected)
								{
									crops.Add(cropVml.Crop);
								}
							}
						}
						int CropYear = int.Parse(cropYear);

						PlantStandCSVExporter export = new PlantStandCSVExporter(clientDeviceUser, dbinfo);
						export.Export(con.FileName, CropYear, (farmsSelector == "All Farms"), (_cropsSelector == "All Crops"), farms, crops);
					}
				});
			}
		}

		public override Type WPFViewType()
		{
			return typeof(PlantStandExporter_View);
		}

		public override void Dispose()
		{
			// Only the farm rows are cleared here, not the crop rows.
			ViewModelBase_Manager.ClearBindingList(Farms);
			base.Dispose();
		}
	}
	public class PlantStandObservationList_SelectByDate_Item : ViewModelBase
	{
		private bool _selected;
		public DateTime LocalDateTime { get; set; }
		public Guid PlantStandObservationID { get; set; }
		public bool Selected
		{
			get
			{
				return _selected;
			}
			set
			{
				SetProperty(ref _selected, value, () => Selected);
			}
		}

		public string Year
		{
			get
			{
				return LocalDateTime.Year.ToString();
			}
		}

		public string MonthAndDay
		{
			get
			{
				// Abbreviated month name then unpadded day, formatted in the current culture.
				return LocalDateTime.ToString("MMM d");
			}
		}

		public PlantStandObservationList_SelectByDate_Item()
		{
			LocalDateTime = DateTime.UtcNow;
			PlantStandObservationID = Guid.Empty;
			Selected = false;
		}
	}
}
