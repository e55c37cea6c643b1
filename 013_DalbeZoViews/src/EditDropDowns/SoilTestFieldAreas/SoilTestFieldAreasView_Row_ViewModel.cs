/*
 * Wraps one soil test field area record as a list row. SoilTestFieldAreaLoadData has to be called
 * first to attach the record and the parent, because the FieldArea and IsSelected setters use
 * both. Editing FieldArea writes the new text to the record and saves it straight away when it
 * differs. Changing the selection asks the parent to refresh its button states.
 */
using System;
using CropRecordsPCL;
using CropRecordsWPF;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;

namespace DalbeZo.Views.EditDropDowns.SoilTestFieldAreas
{
	public class SoilTestFieldAreasView_Row_ViewModel : ViewModelBase
	{
		private SoilTestFieldAreasView_ViewModel parentViewModel;
		private SoilTestFieldArea soilTestFieldArea;
		/// <summary>
		/// Stays Guid.Empty until SoilTestFieldAreaLoadData copies the record's id.
		/// </summary>
		private System.Guid soilTestFieldAreaID = Guid.Empty;
		private string fieldArea;

		//IsSelected
		private bool isSelected;

        // constructor
        public SoilTestFieldAreasView_Row_ViewModel()
		{
		}

		// SoilTestFieldArea EF Model
		public SoilTestFieldArea SoilTestFieldArea
		{
			get { return soilTestFieldArea; }
		}

		public System.Guid SoilTestFieldAreaID
		{
			get { return soilTestFieldAreaID; }
		}

		public string FieldArea
		{
			get { return fieldArea; }
			set
			{
				fieldArea = value;
				OnPropertyChanged("FieldArea");

				// Skips the save when the text is unchanged, for example when a binding writes
				// back the same value.
				if (soilTestFieldArea.FieldArea != fieldArea)
				{
					soilTestFieldArea.FieldArea = fieldArea;
					soilTestFieldArea.Save();
				}
			}
		}

		// data methods
		public void SoilTestFieldAreaLoadData(SoilTestFieldArea soilTestFieldArea, SoilTestFieldAreasView_ViewModel parentViewModel)
		{
			this.parentViewModel = parentViewModel;
			this.soilTestFieldArea = soilTestFieldArea;
			this.soilTestFieldAreaID = this.soilTestFieldArea.SoilTestFieldAreaID;
			// Setting the field directly instead of through FieldArea avoids saving the record
			// while it is being loaded.
			this.fieldArea = this.soilTestFieldArea.FieldArea;
			OnPropertyChanged("FieldArea");
		}


		public bool IsSelected
		{
			get { return isSelected; }
			set
			{
				isSelected = value;
				// The parent refreshes its buttons before this row raises its own change
				// notification.
				parentViewModel.RefreshButtonIsEnabled();
				OnPropertyChanged("IsSelected");
			}
		}

	}
}
