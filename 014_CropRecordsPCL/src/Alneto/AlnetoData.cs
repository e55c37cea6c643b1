/*
 * Holds all export rows for one grower; the list starts empty.
 */
namespace CropRecordsPCL.Alneto;

public class AlnetoData
{
    public List<AlnetoDataRow> CertesDataRows { get; set; } = new();
}
