/*
 * Request shape for one ElnoRex name, one farm ID and a crop-name flag.
 */
namespace CropRecordsPCL.ServerConnection;

public class GetElnoRexFarmFieldsBySingleFarmRequestDTO
{
    public string ElnoRexName { get; set; }
    public Guid FarmId { get; set; }
    public bool ResultIncludesCropNames { get; set; }
}
