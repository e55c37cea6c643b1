/*
 * Request DTO that carries an int Serial in addition to the inherited Action.
 */
namespace CropRecordsPCL.ServerConnection.QualeVexDigitalMatterIOT;

public class GetAllSensorInfoForSystemSerialNumberRequestDTO : BaseRequestDTO
{
	public int Serial { get; set; }
}
