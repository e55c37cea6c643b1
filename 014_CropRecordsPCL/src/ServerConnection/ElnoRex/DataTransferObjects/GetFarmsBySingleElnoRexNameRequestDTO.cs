/*
 * Request carrying one ElnoRex name, sent by GetFarmsBySingleElnoRexNameAsync.
 */
namespace CropRecordsPCL.ServerConnection.ElnoRex.DataTransferObjects;

public class GetFarmsBySingleElnoRexNameRequestDTO : BaseRequestDTO
{
    public string ElnoRexName;
}
