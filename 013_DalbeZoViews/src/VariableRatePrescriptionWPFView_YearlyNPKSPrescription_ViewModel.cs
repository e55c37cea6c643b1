/*
 * Backs one variable rate prescription row, showing its date, author, crop, planting and product
 * names, with an IsIncluded checkbox tied to the prescription's NPKSTotalsCropYear. Ticking the
 * box writes the row's crop year into the prescription and saves it at once; clearing it writes 0
 * and saves. SetVariableRatePrescription loads all values, Refresh reruns it with the stored
 * arguments, and CompareTo orders rows by descending prescription date.
 */
using CropRecordsClientDB;
using DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;
using System;
using System.Windows.Threading;

namespace DalbeZo.Views;

[SRDITransient]
public class VariableRatePrescriptionWPFView_YearlyNPKSPrescription_ViewModel : ViewModelBase, IComparable<VariableRatePrescriptionWPFView_YearlyNPKSPrescription_ViewModel>
{
    private DBInfo _dbinfo;
    private Farm_Desktop _farm;
    private Field _field;
    public VariableRatePrescription _variableRatePrescription;
    private ClientDeviceUser _clientDeviceUser;
    private readonly VRMRProductCalculator _vrmrProductCalculator;

    public override Type WPFViewType() => typeof(FieldVariableRatePrescriptions_Prescription_View);

    private Guid variableRatePrescriptionID = Guid.Empty; public override Guid ID => variableRatePrescriptionID;
    private string prescriptionDate = ""; public string PrescriptionDate { get => prescriptionDate; set { prescriptionDate = value; RaisePropertyChanged(nameof(PrescriptionDate)); } }
    private string createdBy = ""; public string CreatedBy { get => createdBy; set { createdBy = value; RaisePropertyChanged(nameof(CreatedBy)); } }
    private string crop = ""; public string Crop { get => crop; set { crop = value; RaisePropertyChanged(nameof(Crop)); } }
    /// <summary>
    /// A plain auto-property without change notification; it holds the year written into the
    /// prescription when the row is included.
    /// </summary>
    public int CropYear { get; set; }
    private string plantingDescription = ""; public string PlantingDescription { get => plantingDescription; set { plantingDescription = value; RaisePropertyChanged(nameof(PlantingDescription)); } }
    private string productList = ""; public string ProductList { get => productList; set { productList = value; RaisePropertyChanged(nameof(ProductList)); } }
    private bool isIncluded; // backing field

    public bool IsIncluded
    {
        get => isIncluded;
        // Ticking stores CropYear and clearing stores 0, and each is followed by Save only when
        // the stored value differs. For example, CropYear 2024 with a stored 0 becomes 2024 and
        // saves; clearing then writes 0 and saves again. Requires a prescription set by
        // SetVariableRatePrescription.
        set
        {
            isIncluded = value;

            // Handle the logic on state change
            if (isIncluded)
            {
                // Only update if necessary to avoid unnecessary saves
                if (_variableRatePrescription.NPKSTotalsCropYear != this.CropYear)
                {
                    _variableRatePrescription.NPKSTotalsCropYear = this.CropYear;
                    _variableRatePrescription.Save();
                }
            }
            else
            {
                // Restore to original value (0)
                // Only update if necessary to avoid unnecessary saves
                if (_variableRatePrescription.NPKSTotalsCropYear != 0)
                {
                    _variableRatePrescription.NPKSTotalsCropYear = 0;
                    _variableRatePrescription.Save();
                }
            }

            RaisePropertyChanged(nameof(IsIncluded));
        }
    }

    public VariableRatePrescriptionWPFView_YearlyNPKSPrescription_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, VRMRProductCalculator vrmrProductCalculator)
    {
        App = app;
        _clientDeviceUser = clientDeviceUser;
        _vrmrProductCalculator = vrmrProductCalculator;
    }

    public void SetVariableRatePrescription(Farm_Desktop farm, Field field, VariableRatePrescription variableRatePrescription, int cropYear)
    {
        _farm = farm;
        _field = field;
        // The farm's area unit decides the metric flag passed to the product calculator below.
        var isMetric = IFertilizer_Manager.IsMetric(farm.AcresUnit);

        _variableRatePrescription = variableRatePrescription;
        variableRatePrescriptionID = variableRatePrescription.VariableRatePrescriptionID;
        HeaderText = string.Format($"Prescription " + field.FieldName);

        // CropYear is set before IsIncluded below, since that setter writes CropYear into the
        // prescription when the user ticks the row.
        CropYear = cropYear;

        // The stored date is converted to local time and formatted as a long date in the current
        // culture.
        PrescriptionDate = variableRatePrescription.PrescriptionDate.ToLocalTime().ToLongDateString();
        CreatedBy = variableRatePrescription.FarmContact.Contact.FullName;
        Crop = variableRatePrescription.CropPlanting.CropsAndVarietiesPlantedString();

        // The backing field is used so that loading the row never changes or saves the stored year.
        isIncluded = variableRatePrescription.NPKSTotalsCropYear != 0;
        // Any nonzero stored year shows the row as ticked, whether or not it equals this row's
        // CropYear.
        RaisePropertyChanged(nameof(IsIncluded));

        productList = string.Empty;
        // Only version-1 prescription data yields products; any other form leaves the list empty.
        // Products with a name, fertilizer ID or blend ID are joined with ", ", so "A", an empty
        // product and "B" give "A, B".
        if (variableRatePrescription.ToData() is VariableRatePrescription_Data_V1 data)
        {
            foreach (var product in data.Products)
            {
                if (!string.IsNullOrWhiteSpace(product.ProductName) || product.FertilizerID != Guid.Empty || product.BlendID != Guid.Empty)
                {
                    var (productName, _) = _vrmrProductCalculator.GetProductInformation(product, isMetric);
                    if (!string.IsNullOrWhiteSpace(productList))
                        productList += ", ";
                    productList += productName;
                }
            }
        }

        PlantingDescription = variableRatePrescription.CropPlanting.PlantingDescription;
    }

    public override void Refresh()
    {
        // Reloads from the stored prescription object with the current CropYear; requires an
        // earlier SetVariableRatePrescription call.
        SetVariableRatePrescription(_farm, _field, _variableRatePrescription, CropYear);
    }

    public override void RefreshChildTabbedViews()
    {
        base.RefreshChildTabbedViews();
    }

    public override void Dispose()
    {
        base.Dispose();
    }


    public int CompareTo(VariableRatePrescriptionWPFView_YearlyNPKSPrescription_ViewModel other)
    {
        // Compares other against this, so later dates sort first: a row dated April sorts before
        // one dated March. other must not be null.
        return other._variableRatePrescription.PrescriptionDate.CompareTo(this._variableRatePrescription.PrescriptionDate);
    }
}
