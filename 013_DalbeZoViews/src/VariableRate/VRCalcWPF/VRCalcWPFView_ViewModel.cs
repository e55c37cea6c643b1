/*
 * Shows a saved variable-rate calculation record as bound text fields plus an embedded
 * prescription result. SetVRCalc is the entry point. It loads the farm, field and crop planting
 * that the record refers to and fills the name properties from them. It also formats the creation
 * time, then hands the calculation and the crop planting to the child prescription-result view
 * model, which the view reaches through PrescriptionResultViewModel.
 */
using System;
using CropRecordsClientDB;
using CropRecordsClientDB.Models.VariableRate;
using CropRecordsWPF;

namespace DalbeZo.Views.VariableRate.VRCalcWPF
{
    /// <summary>
	/// View model of the VR calc view
	/// </summary>
	public class VRCalcWPFView_ViewModel : ViewModelBase
	{
        private string dateCreated = "";
        private string farmName = "";
        private string fieldName = "";
	    private string crop = "";

	    private VRCalc vrCalc;
	    private VR_Calculation vrCalculation;
	    /// <summary>
	    /// Created together with this view model so the bound child exists before SetVRCalc runs;
	    /// SetVRCalc fills this instance rather than replacing it.
	    /// </summary>
	    private VariableRatePrescriptionCalculationResultView_ViewModel prescriptionResultViewModel = new VariableRatePrescriptionCalculationResultView_ViewModel();
        
		#region Events And Event Handlers
		#endregion

		#region Constructors
		/// <summary>
		/// constructor
		/// </summary>
		public VRCalcWPFView_ViewModel()
		{}

		public override Type WPFViewType()
		{
            return typeof(VRCalcWPFView);
		}
        #endregion

        #region Calculated Gettes And Setters
        /// <summary>
        /// DateCreated
        /// </summary>
        public string DateCreated
        {
	        get { return dateCreated; }
	        set
	        {
                dateCreated = value;
                RaisePropertyChanged("DateCreated");
	        }
        }

        public string FarmName
        {
	        get { return farmName; }
	        set
	        {
                farmName = value;
                RaisePropertyChanged("FarmName");
	        }
        }

        public string FieldName
        {
	        get { return fieldName; }
	        set
	        {
                fieldName = value;
                RaisePropertyChanged("FieldName");
	        }
        }

        public string Crop
        {
	        get { return crop; }
	        set
	        {
                crop = value;
                RaisePropertyChanged("Crop");
	        }
        }

        public VariableRatePrescriptionCalculationResultView_ViewModel PrescriptionResultViewModel => prescriptionResultViewModel;
        #endregion

        /// <summary>
        /// Call after construction and before the view shows data. App is assigned first because it
        /// is passed on to the child view model at the end.
        /// </summary>
        public void SetVRCalc(CropRecordsApp app, CropRecordsClientDB.VRCalc vrCalc)
		{
            this.App = app;
            this.vrCalc = vrCalc;

            // Each related record is loaded through the calculation's own database info, using the
            // farm, field and crop planting IDs that the calculation stores.
            Farm_Desktop farm = new Farm_Desktop(vrCalc.DBInfo, vrCalc.FarmID);
            Field field = new Field(vrCalc.DBInfo, vrCalc.FieldID);
            CropPlanting cropPlanting = new CropPlanting(vrCalc.DBInfo, vrCalc.CropPlantingID);

            FarmName = farm.FarmName;
            FieldName = field.FieldName;
            Crop = cropPlanting.CropsAndVarietiesPlantedString();
            HeaderText = "VR Calc";
            // The stored ticks are read as UTC, converted to local time, then formatted as
            // abbreviated month, day, year and 12-hour clock time with AM/PM.
            dateCreated = (new DateTime(vrCalc.DateCreatedTicks, DateTimeKind.Utc).ToLocalTime()).ToString("MMM d, yyyy h:mm tt");
            
            vrCalculation = vrCalc.VR_Calculation;
            // The same crop planting loaded above is shared with the result view model, so both
            // views describe the same planting.
            prescriptionResultViewModel.SetApp(App, cropPlanting, vrCalculation);
		}
        
	    #region Functions
	    public override void Dispose()
		{
			base.Dispose();
		}
		#endregion
	}
}
