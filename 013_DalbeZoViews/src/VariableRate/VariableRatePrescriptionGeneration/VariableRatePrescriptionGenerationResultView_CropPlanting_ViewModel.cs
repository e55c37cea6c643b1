/*
 * Builds one row of the prescription-generation results: a crop planting with its field label,
 * acreage text, crop-type flags and one child view model per generated prescription.
 * setCropPlanting is the only method that fills it. It copies values from the generator's crop
 * planting into private fields and bound properties, then resolves each prescription child from
 * the current user's service provider and passes down the app, tabbed view and farm. Acres is
 * computed from two of those copied fields, so its change is raised by hand once they are set.
 * Dispose releases the child list before the base class runs.
 */
using CropRecordsClientDB;
using CropRecordsClientDB.Models.VariableRate;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.ComponentModel;
using System.Linq;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionGeneration
{
    public class VariableRatePrescriptionGenerationResultView_CropPlanting_ViewModel : ViewModelBase
    {
        #region Constructors
        public VariableRatePrescriptionGenerationResultView_CropPlanting_ViewModel()
        {
            Crop = string.Empty;
            // Created up front so setCropPlanting can append prescription rows without a null
            // check.
            PrescriptionViewModels = new BindingList<VariableRatePrescriptionGenerationResultView_Prescription_ViewModel>();
        }
        #endregion

        #region Public Variables
        public string FieldName
        {
            get => _fieldName;
            set
            {
                _fieldName = value;
                OnPropertyChanged("FieldName");
            }
        }
        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }
        public string Crop
        {
            get => _crop;
            set
            {
                _crop = value;
                OnPropertyChanged("Crop");
            }
        }
        /// <summary>
        /// A plain property: unlike the text properties above, its setter raises no change
        /// notification.
        /// </summary>
        public CropPlanting CropPlanting
        {
            get => _cropPlanting;
            set => _cropPlanting = value;
        }
        public bool IsCanola
        {
            get => _isCanola;
            set
            {
                _isCanola = value;
                OnPropertyChanged("IsCanola");
            }
        }
        public bool IsCereal
        {
            get => _isCereal;
            set
            {
                _isCereal = value;
                OnPropertyChanged("IsCereal");
            }
        }
        public Guid CropPlantingID => _cropPlantingID;
        public Guid FieldID => _fieldID;
        /// <summary>
        /// The comparison promotes the long nominal acres to double. For example, 80.5 planted
        /// acres on a 160-acre field gives "80.5 of 160", while 160 on 160 gives "160". The "0.##"
        /// format rounds to at most two decimals and drops trailing zeros, so 80.456 shows as
        /// "80.46".
        /// </summary>
        public string Acres
        {
            get
            {
                if (_cropPlantingAcres != _fieldAcresNominal)
                    return string.Format("{0} of {1}", _cropPlantingAcres.ToString("0.##"), _fieldAcresNominal.ToString("0.##"));
                else
                    return string.Format("{0}", _fieldAcresNominal.ToString("0.##"));
            }
        }
        #endregion

        #region Private Variables
        private string _fieldName = string.Empty;
        private string _description = string.Empty;
        private string _crop = string.Empty;
        private double _cropPlantingAcres;
        /// <summary>
        /// A whole-number field size, mixed with the double planting acres only inside Acres.
        /// </summary>
        long _fieldAcresNominal;
        private CropPlanting _cropPlanting;
        private Guid _cropPlantingID = Guid.Empty;
        private Guid _fieldID = Guid.Empty;
        private bool _isCanola = false;
        private bool _isCereal = false;
        private VariableRatePrescriptionGenerator_CropPlanting _vrpg_CropPlanting;
        #endregion

        #region Functions
        /// <summary>
        /// Meant to be called once after construction. The prescription list is never cleared here,
        /// so a second call appends another full set of rows.
        /// </summary>
        public void setCropPlanting(CropRecordsApp app, ClientDeviceUser clientDeviceUser, TabbedView_ViewModel tabbedView, VariableRatePrescriptionGenerator_CropPlanting vrpg_CropPlanting)
        {
            App = app;
            TabbedView = tabbedView;
            _cropPlanting = vrpg_CropPlanting.CropPlanting;

            Description = _cropPlanting.PlantingDescription;

            // For example, field "North" with description "East half" becomes "North(East half)",
            // with no space before the bracket.
            if (Description != string.Empty)
                FieldName = _cropPlanting.Field.FieldName + "(" + Description + ")";
            else
                FieldName = _cropPlanting.Field.FieldName;

            _cropPlantingAcres = _cropPlanting.Acres;
            _fieldAcresNominal = _cropPlanting.Field.AcresNominal;
            _cropPlantingID = _cropPlanting.CropPlantingID;
            _fieldID = _cropPlanting.FieldID;

            Crop = _cropPlanting.CropsAndVarietiesPlantedString();

            // Acres has no setter, and its inputs were written straight to fields, so its change
            // must be raised here or the bound text keeps its old value.
            RaisePropertyChanged("Acres");

            // This is a case-insensitive substring test on the whole crop string, so any planted
            // crop whose text contains "canola" sets the flag.
            if (Crop.ToLower().Contains("canola"))
                IsCanola = true;
            else
                IsCanola = false;

            // This uses the same substring test against six names. For example, "Spring Wheat,
            // Peas" lowers to text containing "wheat", so IsCereal becomes true. Both flags can be
            // true for a mixed planting.
            if (Crop.ToLower().Contains("wheat") || Crop.ToLower().Contains("barley") || Crop.ToLower().Contains("durum") ||
                Crop.ToLower().Contains("rye") || Crop.ToLower().Contains("corn") || Crop.ToLower().Contains("oats"))
                IsCereal = true;
            else
                IsCereal = false;

            // Create Prescriptions
            foreach (var vrpg_ClPlPrescription in vrpg_CropPlanting.Prescriptions)
            {
                // Resolved from the current user's container so that the prescription row gets its
                // injected navigator and provider. GetRequiredService throws if the type is not
                // registered.
                var item = clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<VariableRatePrescriptionGenerationResultView_Prescription_ViewModel>();
                // Each prescription row receives the planting's farm, which it later hands to its
                // error rows for their edit targets.
                item.setPrescription(App, clientDeviceUser, TabbedView, vrpg_ClPlPrescription, vrpg_CropPlanting.Farm);
                PrescriptionViewModels.Add(item);
            }
        }

        public override void Dispose()
        {
            // The child rows are handed to ViewModelBase_Manager before the base disposal runs.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(PrescriptionViewModels);

            base.Dispose();
        }
        #endregion

        #region Public Children
        public BindingList<VariableRatePrescriptionGenerationResultView_Prescription_ViewModel>? PrescriptionViewModels { get; set; }
        public VariableRatePrescriptionGenerator_CropPlanting VRPG_CropPlanting
        {
            get => _vrpg_CropPlanting;
            set 
            { 
                _vrpg_CropPlanting = value;
                RaisePropertyChanged(nameof(VRPG_CropPlanting));
            }
        }
        #endregion
    }
}
