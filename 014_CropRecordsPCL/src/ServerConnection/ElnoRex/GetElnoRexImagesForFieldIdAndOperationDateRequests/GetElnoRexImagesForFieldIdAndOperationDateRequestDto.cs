/*
 * Request for images on one field and one operation date. FieldId starts as Guid.Empty until it is
 * set.
 */
using System;

namespace CropRecordsPCL.ServerConnection.ElnoRex.GetElnoRexImagesForFieldIdAndOperationDateRequests;

public class GetElnoRexImagesForFieldIdAndOperationDateRequestDto
{
    public Guid FieldId = Guid.Empty;
    public DateTime OperationDate;
}
