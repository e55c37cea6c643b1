/*
 * Result listing farms, each with a FarmID and FarmName, and an empty list by default.
 */
namespace CropRecordsPCL.StandardHub.User.Farms;

public class CRFarms_Result_V1
{
    public List<CRFarm> Farms { get; set; } = new();



}


public class CRFarm
{
    public Guid FarmID { get; set; } = Guid.Empty;
    public string FarmName { get; set; } = "";
   
}
