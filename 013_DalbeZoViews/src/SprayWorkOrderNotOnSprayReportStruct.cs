/*
 * Carries one row of field, planting, work-order and product data for a spray work order report;
 * IDs start as Guid.Empty and text fields as empty strings, not null, until they are set.
 */
using System;

namespace DalbeZo.Views
{
    public class SprayWorkOrderNotOnSprayReportStruct
    {
        public bool IsFieldRow;
        public Guid FieldID = Guid.Empty;
        public string FieldName = "";
        public Guid CropPlantingID = Guid.Empty;
        public string CropAndVarietyPlantedString = "";
        public Guid FieldWorkOrderID = Guid.Empty;
        public string SprayWorkOrderWindow = "";
        public Guid FieldWorkOrderProductID = Guid.Empty;
        public string RecommendedDate = "";
        public string Herbicide = "";
        public string Rate = "";
        public Guid SprayReportWorkOrderID = Guid.Empty;
        public int CropPlantingGroup;
        public int FieldWorkOrderGroup;
    }
}
