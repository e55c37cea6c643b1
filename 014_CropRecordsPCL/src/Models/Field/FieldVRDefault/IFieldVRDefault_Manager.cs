/*
 * Converts between the stored prescription JSON of a field VR default and prescription data
 * objects. The PrescriptionFormat tag decides how the JSON is read.
 */
using NLog;

namespace CropRecordsPCL.Models.Field.FieldVRDefault;

public static class IFieldVRDefault_Manager
{
    public static IVariableRatePrescription_Data GetPrescriptionData(this IFieldVRDefault fieldVRDefault)
    {
        var prescriptionData = (IVariableRatePrescription_Data)null;

        try
        {
            switch (fieldVRDefault.PrescriptionFormat)
            {
                case "1.0.0.0":
                    prescriptionData = VariableRatePrescription_Data_V1_Manager.FromJson(fieldVRDefault.PrescriptionJson);
                    break;
                case "":
                    prescriptionData = new VariableRatePrescription_Data_V1();
                    break;
                default:
                    break;
            }
        }
        catch (Exception ex)
        {
            NLog.LogManager.GetCurrentClassLogger().Error(ex);
            prescriptionData = null;
        }

        return prescriptionData;
    }

    /// <summary>
    /// Only version-1 data is stored. Any other implementation leaves both the format and the JSON
    /// unchanged, and nothing is saved here.
    /// </summary>
    public static void SetPrescriptionData(this IFieldVRDefault fieldVRDefault, IVariableRatePrescription_Data PrescriptionData)
    {
        if (PrescriptionData is VariableRatePrescription_Data_V1)
        {
            fieldVRDefault.PrescriptionFormat = "1.0.0.0";
            fieldVRDefault.PrescriptionJson = PrescriptionData.ToJson();
        }
    }
}
