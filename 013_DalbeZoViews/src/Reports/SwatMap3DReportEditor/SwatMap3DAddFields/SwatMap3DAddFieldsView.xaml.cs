/*
 * Backs one row of the dialog that picks 3D maps to add to a report. LoadSwatMap3DObsCheckedList
 * receives the map, the farm and the IDs of the maps already on the report. It sets the row's
 * check state and enablement from whether the map is in that list, then fills the field, crop and
 * date text that the row shows.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
namespace DalbeZo.Views.Reports.SwatMap3DReportEditor.SwatMap3DAddFields
{
	/// <summary>
	/// Interaction logic for SwatMap3DAddFieldsView.xaml
	/// </summary>
	public partial class SwatMap3DAddFieldsView : UserControl
	{
		public SwatMap3DAddFieldsView()
		{
			InitializeComponent();
		}
	}

	/// <summary>
	/// Each setter raises a change notification under its own property name, so bound controls
	/// refresh whenever a value is assigned.
	/// </summary>
	public class SwatMap3DAddFieldsView_Row_ViewModel : ViewModelBase
	{
		/// <summary>
		/// Kept so the row still refers to the map it was loaded from after
		/// LoadSwatMap3DObsCheckedList returns.
		/// </summary>
		public Map3D map3D;

		private Boolean checkBoxIsEnbable;

		public Boolean CheckBoxIsEnbable
		{
			get { return checkBoxIsEnbable; }
			set
			{
				checkBoxIsEnbable = value;
				OnPropertyChanged("CheckBoxIsEnbable");
			}
		}
		private bool swatMap3DObsIsSelected;

		public bool SwatMap3DObsIsSelected
		{
			get { return swatMap3DObsIsSelected; }
			set
			{
				swatMap3DObsIsSelected = value;
				OnPropertyChanged("SwatMap3DObsIsSelected");
			}
		}

		private string fieldName;

		public string FieldName
		{
			get { return fieldName; }
			set
			{
				fieldName = value;
				OnPropertyChanged("FieldName");
			}
		}

		private string cropName;

		public string CropName
		{
			get { return cropName; }
			set
			{
				cropName = value;
				OnPropertyChanged("CropName");
			}
		}

		private string observationDate;

		public string ObservationDate
		{
			get { return observationDate; }
			set
			{
				observationDate = value;
				OnPropertyChanged("ObservationDate");
			}
		}

		private string allReadyExistText;

		public string AllReadyExistText
		{
			get { return allReadyExistText; }
			set
			{
				allReadyExistText = value;
				OnPropertyChanged("AllReadyExistText");
			}
		}
		/// <summary>
		/// A map already on the report comes out unchecked, disabled and labelled "Already Added",
		/// so it cannot be picked a second time. Any other map comes out checked and enabled, and
		/// AllReadyExistText is left as it was.
		/// </summary>
		public void LoadSwatMap3DObsCheckedList(Map3D map3D, Farm_Desktop farm1, List<Guid> map3DIDsOnReport)
		{
			this.map3D = map3D;
			if (map3DIDsOnReport.Contains(map3D.Map3DID))
			{
				SwatMap3DObsIsSelected = false;
				CheckBoxIsEnbable = false;
				AllReadyExistText = "Already Added";
				LoadSwatMap3DObsData(map3D, farm1);
			}
			else
			{
				SwatMap3DObsIsSelected = true;
				CheckBoxIsEnbable = true;
				LoadSwatMap3DObsData(map3D, farm1);
			}
		}
		private void LoadSwatMap3DObsData(Map3D map3D, Farm_Desktop farm1)
		{
			#region  Get SwatMap3DObs Detail
			FieldName = map3D.Field.FieldName;
			CropName = map3D.CropPlanting.CropsAndVarietiesPlantedString();
			long createdDateTicks = map3D.DateCreatedTicks;
			// DateCreatedTicks is read as UTC and converted to local time, so the shown day
			// follows the machine's time zone. The format gives the full weekday name, the short
			// month name, a two-digit day and a four-digit year.
			DateTime createdDate = new DateTime(createdDateTicks, DateTimeKind.Utc);
			ObservationDate = createdDate.ToLocalTime().ToString("dddd MMM dd, yyyy");
			#endregion  Get SwatMap3DObs Detail
		}
	}
}
