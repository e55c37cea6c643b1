/*
 * Holds planting data that is shaped for display and for lists, with no database access. The stub
 * sets its six values through a primary constructor. In that constructor fieldName comes before
 * fieldId, which differs from the order of the properties. The summary uses fixed defaults:
 * CropYear 1900, dates at DateOnly.MinValue, and acre figures kept as preformatted strings.
 */
namespace CropRecordsClientDB
{
    public class CropPlanting_Stub(Guid cropPlantingId, string cropPlantingDescription, string fieldName, Guid fieldId, string cropDescription, int cropYear)
    {
        public Guid CropPlantingID { get; set; } = cropPlantingId;
        public string CropPlantingDescription { get; set; } = cropPlantingDescription;
        public Guid FieldID { get; set; } = fieldId;
        public string FieldName { get; set; } = fieldName;
        public string CropDescription { get; set; } = cropDescription;
        public int CropYear { get; set; } = cropYear;
    }
    public class CropPlanting_Summary
    {
        public Guid CropPlantingID { set; get; } = Guid.Empty;
        public string PlantingDescription { set; get; } = "";
        public string FieldName { set; get; } = "";
        public Guid FieldID { set; get; } = Guid.Empty;
        public string CropDescription { set; get; } = "";
        public int CropYear { set; get; } = 1900;
        public string LandLocation { set; get; } = "";
        public string AcresNominal { set; get; } = "";
        public string AcresGPS { set; get; } = "";
        public string Acres { set; get; } = "";
        public string CurrentCrop { set; get; } = "";
        public string AcresUnit { set; get; } = "";
        public DateOnly StartDate { set; get; } = DateOnly.MinValue;
        public DateOnly EndDate { set; get; } = DateOnly.MinValue;
    }
}
