/*
 * Request DTO holding field ids, with the list starting empty rather than null.
 */
namespace CropRecordsPCL.ServerConnection.ElnoRexFieldImageCount;

public class ElnoRexFieldImageCountRequestsDto
{
	public List<Guid> FieldIds { get; set; } = new List<Guid>();
}
