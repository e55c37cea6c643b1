/*
 * Holds the display values for one selectable prescription row. LoadPrescriptionData keeps the
 * prescription and copies its field name, crop text, file name and a local date string into
 * properties. Each property setter raises a change notification so bound controls update. The
 * add-prescriptions dialog later reads IsSelected together with the kept prescription to decide
 * what to add.
 */
using DalbeZo.Views.Reports.VariableRateMapReportWPF;
using CropRecordsClientDB;
using System;

namespace DalbeZo.Views.Reports.VariableRateMapReportWPF;
/// <summary>
/// ViewModel for individual prescription rows in the add prescriptions dialog
/// </summary>
public class VariableRateMapReport_AddPrescriptions_Row_ViewModel : ViewModelBase
{
    public VariableRateMapReport_AddPrescriptions_Row_ViewModel()
    {
        
    }
    /// <summary>
    /// A public field rather than a property, so it raises no change notification. It stays null
    /// until LoadPrescriptionData runs, and rows whose field is still null are skipped when
    /// prescriptions are added.
    /// </summary>
    public VariableRatePrescription? vrPrescription;

    /// <summary>
    /// Rows start selected, so accepting the dialog without touching any checkbox adds every listed
    /// prescription.
    /// </summary>
    bool isSelected = true;  // Default value
    public bool IsSelected
    {
        get { return isSelected; }
        set
        {
            isSelected = value;
            OnPropertyChanged(nameof(IsSelected));
        }
    }

    /// <summary>
    /// False until LoadPrescriptionData sets it to true.
    /// </summary>
    bool checkBoxIsEnabled;
    public bool CheckBoxIsEnabled
    {
        get { return checkBoxIsEnabled; }
        set
        {
            checkBoxIsEnabled = value;
            OnPropertyChanged(nameof(CheckBoxIsEnabled));
        }
    }

    string fieldName;
    public string FieldName
    {
        get { return fieldName; }
        set { fieldName = value; OnPropertyChanged(nameof(FieldName)); }
    }

    string cropName;
    public string CropName
    {
        get { return cropName; }
        set { cropName = value; OnPropertyChanged(nameof(CropName)); }
    }

    string prescriptionDate;
    public string PrescriptionDate
    {
        get { return prescriptionDate; }
        set { prescriptionDate = value; OnPropertyChanged(nameof(PrescriptionDate)); }
    }

    string prescriptionFileName;
    public string PrescriptionFileName
    {
        get { return prescriptionFileName; }
        set { prescriptionFileName = value; OnPropertyChanged(nameof(PrescriptionFileName)); }
    }

    string allReadyExistText;
    public string AllReadyExistText
    {
        get { return allReadyExistText; }
        set { allReadyExistText = value; OnPropertyChanged(nameof(AllReadyExistText)); }
    }

    /// <summary>
    /// Dereferences vrPrescription, its CropPlanting and that planting's Field without null checks,
    /// so all three must be present.
    /// </summary>
    public void LoadPrescriptionData(VariableRatePrescription vrPrescription)
    {
        CheckBoxIsEnabled = true;
        this.vrPrescription = vrPrescription;
        var cropPlanting = vrPrescription.CropPlanting;
        FieldName = cropPlanting.Field.FieldName;
        CropName = cropPlanting.CropsAndVarietiesPlantedString();
        PrescriptionFileName = vrPrescription.PrescriptionFileName;
        // The stored date is treated as UTC and shifted to the machine's local zone.
        // ToLongDateString formats it with the current culture's long date pattern and drops the
        // time of day.
        DateTime dateUTC = vrPrescription.PrescriptionDate;
        DateTime dateLocal = dateUTC.ToLocalTime();
        PrescriptionDate = dateLocal.ToLongDateString();
    }
}
