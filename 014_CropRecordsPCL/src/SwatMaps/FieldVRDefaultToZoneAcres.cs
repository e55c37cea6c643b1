/*
 * Reads the per-zone acreage of a field's variable-rate default. When the prescription data is
 * version 1, its first ten ZoneAcres values are copied in order into a new list; any other data
 * type gives an empty list.
 */
using System.Collections.Generic;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Field;

namespace CropRecordsPCL.SwatMaps
{
    public static class FieldVRDefaultToZoneAcres
    {
        public static List<double> GetZoneAcres(this IFieldVRDefault fieldVrDefault)
        {
            var acres = new List<double>();
            var prescriptionData = CropRecordsPCL.Models.Field.FieldVRDefault.IFieldVRDefault_Manager.GetPrescriptionData(fieldVrDefault);
            if (prescriptionData is VariableRatePrescription_Data_V1)
            {
                var prescriptionDataV1 = (VariableRatePrescription_Data_V1)prescriptionData;
                for (int i = 0; i < 10; i++)
                {
                    acres.Add(prescriptionDataV1.ZoneAcres[i]);
                }
                return acres;
            }

            return acres;
        }
    }
}
