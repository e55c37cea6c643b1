/*
 * Holds a field's default variable-rate prescription: a field abbreviation and ID, a map file
 * reference, and the prescription as JSON with a format tag. FallbackDefaults builds a default
 * that is not tied to any field. Its IDs are empty and its JSON is that of a fresh version-1
 * prescription. The extensions copy values between implementations and parse the JSON back into
 * version-1 data.
 */
namespace CropRecordsPCL.Models.Field.FieldVRDefault;

public interface IFieldVRDefaultProperties
{
    string FieldAbbrev { get; set; }
    Guid FieldID { get; set; }
    Guid MapFileReferenceID { get; set; }
    string PrescriptionFormat { get; set; }
    string PrescriptionJson { get; set; }
}

public class FieldVRDefaultDto : IFieldVRDefaultProperties
{
    #region IFieldVRDefaultProperties Properties

    public string FieldAbbrev { get; set; }
    public Guid FieldID { get; set; }
    public Guid MapFileReferenceID { get; set; }
    public string PrescriptionFormat { get; set; }
    public string PrescriptionJson { get; set; }

    #endregion

    public static IFieldVRDefaultProperties FallbackDefaults()
    {
        var temp = new VariableRatePrescriptionDto();
        temp.PrescriptionJSON = new VariableRatePrescription_Data_V1().ToJson();

        return new FieldVRDefaultDto()
        {
            FieldAbbrev = "",
            FieldID = Guid.Empty,
            MapFileReferenceID = Guid.Empty,
            PrescriptionFormat = "1.0.0.0",
            PrescriptionJson = temp.PrescriptionJSON,
        };
    }

}

public static class FieldVRDefaultPropertiesExtensions
{
    public static FieldVRDefaultDto ToDto(this IFieldVRDefaultProperties source)
    {
        return new FieldVRDefaultDto()
        {
            FieldAbbrev = source.FieldAbbrev,
            FieldID = source.FieldID,
            MapFileReferenceID = source.MapFileReferenceID,
            PrescriptionFormat = source.PrescriptionFormat,
            PrescriptionJson = source.PrescriptionJson,
        };
    }

    /// <summary>
    /// FieldID serves as the identity here and is copied only when includeId is true.
    /// MapFileReferenceID and the prescription are always overwritten.
    /// </summary>
    public static void FromDto(this IFieldVRDefaultProperties target, IFieldVRDefaultProperties source,
        bool includeId = false)
    {
        target.FieldAbbrev = source.FieldAbbrev;
        target.MapFileReferenceID = source.MapFileReferenceID;
        target.PrescriptionFormat = source.PrescriptionFormat;
        target.PrescriptionJson = source.PrescriptionJson;

        if (includeId)
        {
            target.FieldID = source.FieldID;
        }
    }

    /// <summary>
    /// Parses the JSON as version-1 data without looking at PrescriptionFormat. GetPrescriptionData
    /// is the variant that switches on the format.
    /// </summary>
    public static VariableRatePrescription_Data_V1 ToData(this IFieldVRDefaultProperties source)
    {
        return VariableRatePrescription_Data_V1_Manager.FromJson(source.PrescriptionJson);
    }

}
